// Stand-in for Unity's static services (Time, Input, Physics2D, PlayerPrefs, Resources, Application, Debug,
// Social) and their small types. Not Unity: the host (Host) feeds time and input; the rest is kept in memory.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {

public static class Time {
	public static float deltaTime, time, timeScale = 1;
	public const float fixedDeltaTime = 0.02f;
}

public sealed class WaitForSeconds {
	internal readonly float seconds;
	public WaitForSeconds(float seconds) { this.seconds = seconds; }
}

public enum KeyCode { None, Escape }
public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public struct Touch {
	public int fingerId;
	public Vector2 position;
	public TouchPhase phase;
}

public static class Input {
	public static bool GetKeyDown(KeyCode key) { return Host.keyDown == key; }
	/// <summary>
	/// Only button 0 can read as pressed here, whereas Unity also reports buttons 1 and 2.
	/// </summary>
	public static bool GetMouseButtonDown(int button) { return button == 0 && Host.mouseDown; }
	public static bool GetMouseButtonUp(int button) { return button == 0 && Host.mouseUp; }
	public static Vector3 mousePosition { get { return Host.mousePosition; } }
	public static Touch[] touches { get { return Host.touches; } }
}

public struct RaycastHit2D {
	public Collider2D collider;
	public Transform transform { get { return collider == null ? null : collider.transform; } }
}

public static class Physics2D {
	internal static readonly HashSet<int> ignored = new HashSet<int>();
	public static void IgnoreLayerCollision(int layer1, int layer2) { ignored.Add(layer1 * 32 + layer2); ignored.Add(layer2 * 32 + layer1); }
	// a point cast: the first collider on a layer of the mask whose box holds the point
	public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) {
		// Direction and distance are ignored here, whereas Unity sweeps the ray along direction
		// for up to distance.
		return new RaycastHit2D { collider = Host.Colliders().FirstOrDefault(c => (layerMask & 1 << c.gameObject.layer) != 0 && c.Holds(origin)) };
	}
}

public static class PlayerPrefs {
	/// <summary>
	/// Values live only in memory for the run, whereas Unity's PlayerPrefs persist them on disk
	/// between runs.
	/// </summary>
	internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
	public static bool HasKey(string key) { return values.ContainsKey(key); }
	public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
	public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
	public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
	public static void SetInt(string key, int value) { values[key] = value; }
	public static void SetFloat(string key, float value) { values[key] = value; }
	public static void SetString(string key, string value) { values[key] = value; }
}

// loads the PNG files of the Resources folder copied beside the program, as sprites named after the file
public static class Resources {
	static string Folder(string path) { return Path.Combine(AppContext.BaseDirectory, "Resources", path); }
	static Sprite Sprite(string file) { return new Sprite { name = Path.GetFileNameWithoutExtension(file) }; }
	/// <summary>
	/// The type argument is ignored: any existing PNG is returned as a Sprite, so Load&lt;T&gt; for
	/// another type gives null.
	/// </summary>
	public static Object Load(string path, Type type) { return File.Exists(Folder(path) + ".png") ? Sprite(path) : null; }
	public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	public static T[] LoadAll<T>(string path) where T : Object {
		return Directory.GetFiles(Folder(path), "*.png").OrderBy(f => f, StringComparer.Ordinal).Select(f => Sprite(f) as T).ToArray();
	}
}

public static class Application {
	public static void LoadLevel(int index) { Host.pendingLevel = index; }
	public static void Quit() { Host.quit = true; }
	// opening a browser is the system's part: the address is printed
	public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
}

public static class Debug {
	public static void Log(object message) { Console.WriteLine(message); }
}

public static class Social {
	public static ISocialPlatform Active { get; set; }
	public static ILocalUser localUser { get { return Active.localUser; } }
	public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
	public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
}

namespace SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
		string userName { get; }
		string id { get; }
		bool underage { get; }
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
	}
}

}
