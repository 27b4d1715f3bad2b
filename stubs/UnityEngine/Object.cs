// Stand-in for the Unity engine: objects, components and the raycast that the game's scripts call. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }
		internal bool destroyed;

		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>Copies a GameObject and its components into the scene at position, then runs their Awake.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Unlike Unity, which also clones a component's object and returns the component's
			// copy, this cast throws unless original is a GameObject; rotation is ignored and no
			// children are copied.
			GameObject source = (GameObject)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.tag = source.tag;
			copy.active = source.active;
			copy.components = source.components.Select(c => c.CopyTo(copy)).ToList();
			copy.transform = copy.GetComponent<Transform>();
			copy.transform.position = position;
			foreach (MonoBehaviour b in copy.components.OfType<MonoBehaviour>()) Engine.Send(b, "Awake");
			return copy;
		}

		public static void Destroy(Object obj, float t) { Engine.destroys.Add((obj, Engine.time + t)); }

		public static void DestroyImmediate(Object obj, bool allowDestroyingAssets) { obj.Remove(); }

		internal void Remove() {
			destroyed = true;
			GameObject g = this as GameObject;
			if (g == null) return;
			Engine.objects.Remove(g);
			foreach (Component c in g.components) c.destroyed = true;
		}

		/// <summary>The components of active scene objects that are of type, in an array of that type.</summary>
		public static Object[] FindObjectsOfType(Type type) {
			Component[] found = Engine.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
			Array result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public bool active = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		/// <summary>A new object of the loaded scene.</summary>
		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return components.OfType<T>().FirstOrDefault(); }

		public static GameObject Find(string name) { return Engine.Live().Find(g => g.name == name); }
		/// <summary>
		/// A tag that is not defined gives null here, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag) { return Engine.Live().Find(g => g.tag == tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.Live().FindAll(g => g.tag == tag).ToArray(); }
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public GUIText guiText { get { return gameObject.GetComponent<GUIText>(); } }

		internal Component CopyTo(GameObject owner) {
			Component c = (Component)MemberwiseClone();
			c.gameObject = owner;
			return c;
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Transform parent;

		/// <summary>Local to world space; the stand-in has no rotation or scale.</summary>
		public Vector3 TransformPoint(Vector3 point) { return position + point; }
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public void StartCoroutine(IEnumerator routine) { Engine.StartCoroutine(this, routine); }
		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.invokes.Add(new Engine.Call { owner = this, method = methodName, due = Engine.time + time, repeat = repeatRate }); }
		public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(c => c.owner == this && c.method == methodName); }
	}

	public class Renderer : Component {
		public Vector3 size;

		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class GUIText : Component {
		public string text = "";
	}

	public class Light : Component {
	}

	/// <summary>Looks along +z; a screen point is the world point with the same x and y.</summary>
	public class Camera : Component {
		public static Camera main {
			get {
				GameObject g = GameObject.FindWithTag("MainCamera");
				return g == null ? null : g.GetComponent<Camera>();
			}
		}

		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, transform.position.z), new Vector3(0, 0, 1)); }
	}

	public class Texture : Object {
		public int width, height;
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
		}
	}

	public static class Physics {
		/// <summary>Hits the nearest active object ahead of the ray whose renderer bounds hold the ray's x and y.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) {
			// Unity hits colliders, not renderers, and casts along the ray's direction; this stub
			// ignores the direction, looks only along +z and hits any active object that has a
			// renderer.
			hitInfo = new RaycastHit();
			float nearest = float.MaxValue;
			foreach (GameObject g in Engine.Live()) {
				if (g.renderer == null) continue;
				Bounds b = g.renderer.bounds;
				float ahead = b.center.z - ray.origin.z;
				if (Math.Abs(ray.origin.x - b.center.x) <= b.size.x / 2 && Math.Abs(ray.origin.y - b.center.y) <= b.size.y / 2 && ahead >= 0 && ahead < nearest) {
					nearest = ahead;
					hitInfo.transform = g.transform;
				}
			}
			return hitInfo.transform != null;
		}
	}
}
