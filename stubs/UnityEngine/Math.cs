// Stand-in for Unity's value types and maths (Vector2, Vector3, Quaternion, Color, Mathf, Random, LayerMask).
// Not Unity: only the members the game's scripts call.
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
	public Vector2(float x, float y) { this.x = x; this.y = y; }
	public static Vector2 zero { get { return new Vector2(0, 0); } }
	public static Vector2 operator *(Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }
	public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
	public override string ToString() { return string.Format("({0:0.00}, {1:0.00})", x, y); }
}

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 down { get { return new Vector3(0, -1, 0); } }
	public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
	public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
		Vector3 d = target - current;
		float length = (float)Math.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		if (length <= maxDistanceDelta || length == 0) return target;
		return current + d * (maxDistanceDelta / length);
	}
	/// <summary>
	/// Prints x and y only, with two decimals, whereas Unity's Vector3 also prints z.
	/// </summary>
	public override string ToString() { return string.Format("({0:0.00}, {1:0.00})", x, y); }
}

// keeps the Euler angles only
public struct Quaternion {
	public Vector3 eulerAngles;
	public static Quaternion identity { get { return new Quaternion(); } }
	public static Quaternion Euler(float x, float y, float z) { return new Quaternion { eulerAngles = new Vector3(x, y, z) }; }
}

public struct Color {
	public float r, g, b, a;
	public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
}

public static class Mathf {
	public static float Abs(float f) { return Math.Abs(f); }
	public static float Repeat(float t, float length) { return t - (float)Math.Floor(t / length) * length; }
}

public static class Random {
	internal static System.Random generator = new System.Random();
	public static int Range(int min, int max) { return generator.Next(min, max); }
	public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
}

public struct LayerMask {
	public int value;
	public static implicit operator int(LayerMask mask) { return mask.value; }
	public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

	static string table;
	// reads the layer table of ProjectSettings/TagManager.asset, copied beside the program
	public static int NameToLayer(string layerName) {
		if (table == null) table = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "TagManager.asset"));
		Match m = Regex.Match(table, @"Layer (\d+): " + Regex.Escape(layerName) + @"\s*$", RegexOptions.Multiline);
		return m.Success ? int.Parse(m.Groups[1].Value) : -1;
	}
}

}
