// Stand-in for iTween and iTweenPath (asset-store plug-in, not on any registry): MoveTo along a path only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInSine }

	Vector3[] path;
	float time, elapsed;
	bool easeIn;

	public static Hashtable Hash(params object[] args) {
		var table = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	// moves the object from where it stands through the path's points over "time" seconds
	public static void MoveTo(GameObject target, Hashtable args) {
		var tween = target.AddComponent<iTween>();
		tween.path = new[] { target.transform.position }.Concat((Vector3[])args["path"]).ToArray();
		tween.time = Convert.ToSingle(args["time"]);
		// Only easeInSine is eased here; iTween offers many eases and defaults to easeOutExpo.
		tween.easeIn = args["easetype"] is EaseType && (EaseType)args["easetype"] == EaseType.easeInSine;
	}

	void Update() {
		if (elapsed >= time) return;
		elapsed += Time.deltaTime;
		float t = Math.Min(elapsed / time, 1);
		if (easeIn) t = 1 - (float)Math.Cos(t * Math.PI / 2);
		float[] lengths = path.Zip(path.Skip(1), (a, b) => Length(b - a)).ToArray();
		float along = t * lengths.Sum();
		int i = 0;
		while (i < lengths.Length - 1 && along > lengths[i]) along -= lengths[i++];
		// Straight segments join the points, unlike iTween, which curves its path through them.
		transform.position = lengths[i] == 0 ? path[i + 1] : path[i] + (path[i + 1] - path[i]) * (along / lengths[i]);
	}

	static float Length(Vector3 v) { return (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z); }
}

public class iTweenPath : MonoBehaviour {
	public string pathName = "";
	public List<Vector3> nodes = new List<Vector3>();

	public static Vector3[] GetPath(string requestedName) {
		return FindObjectsOfType(typeof(iTweenPath)).Cast<iTweenPath>().First(p => p.pathName == requestedName).nodes.ToArray();
	}
}
