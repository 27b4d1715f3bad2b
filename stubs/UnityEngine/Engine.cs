// Stand-in for the Unity engine: the player loop with its input, time, prefs, level loading and
// immediate GUI, kept plain for a console host. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { W, A, S, D, UpArrow, DownArrow, RightArrow, LeftArrow, LeftControl, RightControl, Escape }

	/// <summary>What the host drives: scenes, frames and input.</summary>
	public static class Engine {
		internal class Call {
			public MonoBehaviour owner;
			public string method;
			public float due, repeat;
		}

		/// <summary>Scene names in build order, and what builds a scene's objects by name.</summary>
		public static string[] scenes;
		public static Action<string> build;
		public static bool quit;
		/// <summary>What the last OnGUI drew, a line each.</summary>
		public static List<string> drawn = new List<string>();
		public static List<GameObject> objects = new List<GameObject>();

		internal static float time;
		internal static int frame;
		internal static int? pendingLevel;
		internal static string pressed;
		internal static List<(MonoBehaviour owner, IEnumerator routine, int frame)> routines = new List<(MonoBehaviour, IEnumerator, int)>();
		internal static List<Call> invokes = new List<Call>();
		internal static List<(Object target, float due)> destroys = new List<(Object, float)>();

		/// <summary>Destroys every object of the scene and builds the one at index, then runs Awake.</summary>
		public static void Load(int index) {
			foreach (GameObject g in objects.ToList()) g.Remove();
			routines.Clear();
			invokes.Clear();
			destroys.Clear();
			pendingLevel = null;
			Application.loadedLevel = index;
			build(scenes[index]);
			foreach (MonoBehaviour b in Behaviours()) Send(b, "Awake");
		}

		/// <summary>Start, Update, coroutines, invokes, OnGUI, destroys, then a level load asked for.</summary>
		public static void Frame() {
			frame++;
			time += Time.deltaTime;
			for (bool any = true; any; ) {
				any = false;
				foreach (MonoBehaviour b in Behaviours().Where(b => !b.started)) {
					b.started = any = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) Send(b, "Update");
			foreach (var r in routines.ToList()) {
				if (r.frame < frame && (!r.owner || !Step(r.routine))) routines.Remove(r);
			}
			foreach (Call c in invokes.ToList()) {
				if (!invokes.Contains(c) || c.due > time) continue;
				if (c.repeat > 0) c.due += c.repeat;
				else invokes.Remove(c);
				Send(c.owner, c.method);
			}
			drawn.Clear();
			foreach (MonoBehaviour b in Behaviours()) Send(b, "OnGUI");
			pressed = null;
			foreach (var d in destroys.ToList()) {
				if (d.due > time) continue;
				destroys.Remove(d);
				d.target.Remove();
			}
			Input.held.Clear();
			Input.mouseDown = false;
			if (pendingLevel != null) Load(pendingLevel.Value);
		}

		/// <summary>The key is held, or the left button goes down over point, for the next frame.</summary>
		public static void Hold(KeyCode key) { Input.held.Add(key); }

		public static void Click(Vector3 point) {
			Input.mouseDown = true;
			Input.mousePosition = point;
		}

		/// <summary>The GUI button with this label is pressed on the next OnGUI.</summary>
		public static void Press(string label) { pressed = label; }

		internal static List<GameObject> Live() { return objects.FindAll(g => g.active); }

		static List<MonoBehaviour> Behaviours() { return Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList(); }

		/// <summary>Calls the message, public or private, on a live behaviour of an active object.</summary>
		internal static void Send(MonoBehaviour b, string message) {
			MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m == null || !b || !b.gameObject.active) return;
			try {
				m.Invoke(b, null);
			}
			catch (TargetInvocationException e) {
				Console.WriteLine("Exception in " + b.GetType().Name + "." + message + ": " + e.InnerException);
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine) {
			if (Step(routine)) routines.Add((owner, routine, frame));
		}

		static bool Step(IEnumerator routine) {
			try {
				return routine.MoveNext();
			}
			catch (Exception e) {
				Console.WriteLine("Exception in coroutine: " + e);
				return false;
			}
		}
	}

	public static class Input {
		internal static List<KeyCode> held = new List<KeyCode>();
		internal static bool mouseDown;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return held.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public static class Time {
		public static float timeScale = 1;

		/// <summary>A fixed step of 1/32 s, an exact binary fraction.</summary>
		public static float deltaTime { get { return timeScale / 32f; } }
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static int seed { set { random = new System.Random(value); } }

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return values.TryGetValue(key, out object v) && v is int ? (int)v : 0; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key) { return values.TryGetValue(key, out object v) && v is string ? (string)v : ""; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		/// <summary>The level loads at the end of this frame.</summary>
		public static void LoadLevel(int index) { Engine.pendingLevel = index; }
		public static void LoadLevel(string name) { LoadLevel(Array.IndexOf(Engine.scenes, name)); }
		public static void Quit() { Engine.quit = true; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Screen {
		public static int width { get { return 800; } }
		public static int height { get { return 600; } }
	}

	public static class GUI {
		/// <summary>Inside an area, positions are relative to its corner.</summary>
		internal static Rect area;

		public static void DrawTexture(Rect position, Texture image) { Engine.drawn.Add("texture " + image.name + " " + image.width + "x" + image.height + " at " + new Rect(area.x + position.x, area.y + position.y, position.width, position.height)); }
	}

	/// <summary>Draws a line for each button; no layout is worked out but the area's corner.</summary>
	public static class GUILayout {
		public static void BeginArea(Rect screenRect) { GUI.area = screenRect; }
		public static void EndArea() { GUI.area = new Rect(); }
		public static void BeginVertical(string style) { }
		public static void EndVertical() { }

		public static bool Button(string text) {
			Engine.drawn.Add("button " + text);
			if (Engine.pressed != text) return false;
			Engine.pressed = null;
			return true;
		}
	}
}
