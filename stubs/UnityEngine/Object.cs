// Stand-in for the Unity engine's object model (Object, GameObject, Component, Transform, MonoBehaviour).
// Not Unity: a plain replacement with only the members the game's scripts call, run by Host.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

public class Object {
	public virtual string name { get; set; }
	internal bool destroyed;

	static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
	// a destroyed object equals null, as in Unity
	public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
	public static bool operator !=(Object a, Object b) { return !(a == b); }
	public static implicit operator bool(Object o) { return !Gone(o); }
	public override bool Equals(object o) { return o == null ? destroyed : ReferenceEquals(this, o); }
	public override int GetHashCode() { return base.GetHashCode(); }

	/// <summary>
	/// Only GameObjects can be destroyed here; passing a component fails the cast with
	/// InvalidCastException, whereas Unity removes just that component.
	/// </summary>
	public static void Destroy(Object o) { Host.destroyQueue.Add((GameObject)o); }
	/// <summary>
	/// As with Destroy, only a GameObject original works here, whereas Unity also clones from a
	/// component.
	/// </summary>
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone((GameObject)original, position, rotation); }
	public static Object FindObjectOfType(System.Type type) { return FindObjectsOfType(type).FirstOrDefault(); }
	public static Object[] FindObjectsOfType(System.Type type) {
		var found = Host.Active().SelectMany(g => type == typeof(GameObject) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType).ToArray<Object>()).ToArray();
		var result = System.Array.CreateInstance(type, found.Length);
		found.CopyTo(result, 0);
		return (Object[])result;
	}
}

public sealed class GameObject : Object {
	/// <summary>
	/// Any string is accepted, unlike Unity, which throws for a tag not defined in the tag manager.
	/// </summary>
	public string tag = "Untagged";
	public int layer;
	public readonly Transform transform = new Transform();
	internal readonly List<Component> components = new List<Component>();
	internal bool activeSelf = true;

	public GameObject(string name) {
		this.name = name;
		Attach(transform);
		Host.objects.Add(this);
	}

	public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
	public void SetActive(bool value) {
		activeSelf = value;
		if (value) Host.Wake(this);
	}

	internal void Attach(Component c) { c.gameObject = this; components.Add(c); }
	public T AddComponent<T>() where T : Component, new() {
		var c = new T();
		Attach(c);
		Host.Wake(this);
		return c;
	}
	public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }
	public T[] GetComponents<T>() where T : Component { return components.OfType<T>().ToArray(); }
	public void SendMessage(string message) { Host.Send(this, message, null); }

	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public ParticleSystem particleSystem { get { return GetComponent<ParticleSystem>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }

	public static GameObject FindGameObjectWithTag(string tag) { return Host.Active().FirstOrDefault(g => g.tag == tag); }
	public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Active().Where(g => g.tag == tag).ToArray(); }
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public Transform transform { get { return gameObject.transform; } }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	public T[] GetComponents<T>() where T : Component { return gameObject.GetComponents<T>(); }
	public Renderer renderer { get { return gameObject.renderer; } }
	public ParticleSystem particleSystem { get { return gameObject.particleSystem; } }
	public AudioSource audio { get { return gameObject.audio; } }
	public Rigidbody2D rigidbody2D { get { return gameObject.rigidbody2D; } }
}

public class MonoBehaviour : Component {
	internal bool awoken, started;
	public void StartCoroutine(IEnumerator routine) { Host.StartCoroutine(this, routine); }
}

// position is world; rotation keeps Euler angles; parent rotation and scale are ignored
public class Transform : Component, IEnumerable {
	public Vector3 localPosition;
	public Vector3 localScale = new Vector3(1, 1, 1);
	public Vector3 localEulerAngles;
	internal readonly List<Transform> children = new List<Transform>();
	Transform parentTransform;

	public Transform parent {
		get { return parentTransform; }
		set {
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null) value.children.Add(this);
		}
	}
	public Vector3 position {
		get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
		set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
	}
	public Quaternion rotation {
		get { return Quaternion.Euler(localEulerAngles.x, localEulerAngles.y, localEulerAngles.z); }
		set { localEulerAngles = value.eulerAngles; }
	}
	public void Rotate(Vector3 eulerAngles) { localEulerAngles = localEulerAngles + eulerAngles; }
	// moves in the object's own space, turned by its z angle
	public void Translate(Vector3 translation) {
		double a = localEulerAngles.z * System.Math.PI / 180;
		float cos = (float)System.Math.Cos(a), sin = (float)System.Math.Sin(a);
		position = position + new Vector3(translation.x * cos - translation.y * sin, translation.x * sin + translation.y * cos, translation.z);
	}
	/// <summary>
	/// Only a direct child's name matches here, whereas Unity also takes a slash-separated path to
	/// deeper children.
	/// </summary>
	public Transform FindChild(string name) { return children.FirstOrDefault(c => c.name == name); }
	public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
}

}
