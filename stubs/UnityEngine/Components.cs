// Stand-in for Unity's built-in components (Renderer, SpriteRenderer, ParticleSystem, AudioSource, Camera,
// Rigidbody2D, Collider2D) and Sprite. Not Unity: rendering and sound are kept as state only.
using System;
using System.Linq;

namespace UnityEngine {

// marks a non-public field that Instantiate copies, as Unity's serializer does
[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute { }

public class Sprite : Object { }

public class Renderer : Component {
	public string sortingLayerName = "Default";
	public int sortingOrder;
}

public class SpriteRenderer : Renderer {
	public Sprite sprite;
	public Color color = new Color(1, 1, 1, 1);
}

public class ParticleSystem : Component {
	public bool isPlaying { get; private set; }
	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
}

public class AudioSource : Component {
	public bool isPlaying { get; private set; }
	public void Play() { isPlaying = true; }
	public void Stop() { isPlaying = false; }
}

public class Camera : Component {
	public int cullingMask = -1;
	public static Camera main { get { return Host.Active().Where(g => g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null); } }
	// the screen is laid over the world one to one
	public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
}

// a mass of 1 and no gravity; Host moves the body by its velocity every fixed step
public class Rigidbody2D : Component {
	public Vector2 velocity;
	public float angularVelocity;
	public void AddForce(Vector2 force) { velocity = new Vector2(velocity.x + force.x * Time.fixedDeltaTime, velocity.y + force.y * Time.fixedDeltaTime); }
	public void Sleep() { velocity = Vector2.zero; angularVelocity = 0; }
}

// a box of the given size around the object's position
public class Collider2D : Component {
	public Vector2 size = new Vector2(1, 1);
	public bool isTrigger;
	internal bool Holds(Vector2 p) {
		Vector3 c = transform.position;
		return Math.Abs(p.x - c.x) <= size.x / 2 && Math.Abs(p.y - c.y) <= size.y / 2;
	}
	internal bool Overlaps(Collider2D o) {
		Vector3 a = transform.position, b = o.transform.position;
		return Math.Abs(a.x - b.x) * 2 < size.x + o.size.x && Math.Abs(a.y - b.y) * 2 < size.y + o.size.y;
	}
}

}
