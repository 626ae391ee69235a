// Stand-in for the Unity engine: input, GUI and screen, cameras, lights, renderers, levels, the log and the
// player loop. The host (the example or a test) sets the input and drives the frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine {

	public enum KeyCode { E, P, LeftShift, RightShift }

	/// A device: the host sets the keys pressed (and so held) and the mouse axes for the next frame.
	public static class Input {
		public static HashSet<string> keysDown = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();

		static string keyName(KeyCode key) {
			return key == KeyCode.LeftShift ? "left shift" : key == KeyCode.RightShift ? "right shift" : key.ToString().ToLower();
		}
		public static bool GetKeyDown(string name) { return keysDown.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return GetKeyDown(keyName(key)); }
		public static bool GetKey(KeyCode key) { return GetKeyDown(key); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0; }

		internal static void endFrame() { keysDown.Clear(); axes.Clear(); }
	}

	public class GUIStyle {}

	/// What the GUI drew in the last frame; a button is true in the frame the host clicks its label, and
	/// the text field returns what the host typed.
	public static class GUI {
		public static List<string> drawn = new List<string>();
		public static string click;
		public static string typed;

		public static void Box(Rect position, string text, GUIStyle style) { drawn.Add("[" + string.Join(" ", text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)) + "]"); }
		public static bool Button(Rect position, string text) {
			drawn.Add("<" + text + ">");
			return click == text;
		}
		public static string TextField(Rect position, string text) {
			if (typed != null) text = typed;
			drawn.Add("{" + text + "}");
			return text;
		}
	}

	public class GUIText : Behaviour {
		public string text = "";
	}

	public static class Screen {
		public static int width = 800;
		public static bool lockCursor;
		public static bool showCursor = true;
	}

	public class Camera : Behaviour {
		/// The first active camera tagged MainCamera.
		public static Camera main {
			get {
				foreach (Camera c in Physics.active<Camera>()) if (c.enabled && c.tag == "MainCamera") return c;
				return null;
			}
		}
	}

	public enum LightType { Point, Spot }

	public class Light : Behaviour {
		public LightType type = LightType.Point;
		public float range = 10;
		public float spotAngle = 30;
	}

	public class Material {
		public Color color = Color.white;
	}

	public class Renderer : Component {
		Material own;
		/// Each renderer has a material of its own.
		public Material material { get { return own ?? (own = new Material()); } }
	}

	public class MeshRenderer : Renderer {}

	public class Animation : Behaviour {
		public bool Play() { return true; }
	}

	public static class Application {
		/// The host's scene builders by level name.
		public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
		internal static string pending;
		/// The scene is replaced at the end of the frame.
		public static void LoadLevel(string name) { pending = name; }
	}

	public static class Debug {
		public static TextWriter log = TextWriter.Null;
		public static TextWriter errors = Console.Error;
		public static void Log(object message) { log.WriteLine(message); }
		internal static HashSet<string> shownThisFrame = new HashSet<string>();
		/// The same error is printed once a frame.
		public static void LogError(object message) { if (shownThisFrame.Add(message.ToString())) errors.WriteLine(message); }
		public static void DrawRay(Vector3 start, Vector3 dir) {}
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) {}
	}

	/// The engine's part of a frame: Start once before a behaviour's first Update, Update, a physics step,
	/// OnGUI, then a pending level load. A script's exception is printed and the frame goes on.
	public static class PlayerLoop {
		public static List<GameObject> objects = new List<GameObject>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		public static int frameCount;

		/// Makes a prefab: an asset, out of the scene, that only Instantiate copies.
		public static GameObject Asset(GameObject prefab) {
			foreach (Transform t in prefab.GetComponentsInChildren<Transform>()) objects.Remove(t.gameObject);
			return prefab;
		}

		public static void Reset() {
			objects.Clear();
			Physics.reset();
			Network.reset();
			Input.endFrame();
			GUI.drawn.Clear();
			GUI.click = GUI.typed = Application.pending = null;
			Screen.lockCursor = false;
			Screen.showCursor = true;
		}

		static List<MonoBehaviour> behaviours() { return Physics.active<MonoBehaviour>(); }

		/// Start on each enabled behaviour that has not started, again until Starts create no more.
		static void start() {
			for (bool any = true; any; ) {
				any = false;
				foreach (MonoBehaviour b in behaviours())
					if (b.enabled && !b.started && !b.destroyed) {
						b.started = any = true;
						call(b, "Start", null);
					}
			}
		}

		/// Calls the message on each started, enabled behaviour whose object is still active.
		static void run(string message) {
			foreach (MonoBehaviour b in behaviours())
				if (b.enabled && b.started && b.gameObject.activeInHierarchy) call(b, message, null);
		}

		public static void Frame() {
			Debug.shownThisFrame.Clear();
			start();
			run("Update");
			Physics.step();
			GUI.drawn.Clear();
			run("OnGUI");
			GUI.click = GUI.typed = null;
			Input.endFrame();
			frameCount++;
			if (Application.pending != null) {
				string level = Application.pending;
				Application.pending = null;
				foreach (GameObject go in objects.ToArray()) go.destroy();
				Application.levels[level]();
				start();
			}
		}

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

		/// The text of every active GUIText.
		public static List<string> Texts() {
			var texts = new List<string>();
			foreach (GUIText t in Physics.active<GUIText>()) texts.Add(t.text);
			return texts;
		}

		internal static void broadcast(string message) {
			foreach (GameObject go in objects.ToArray()) if (go.activeInHierarchy) send(go, message, null);
		}

		/// Calls the named method, private ones too, on each script of the object.
		internal static void send(GameObject go, string message, object argument) {
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b) call(b, message, argument);
		}

		static void call(MonoBehaviour b, string name, object argument) {
			MethodInfo m;
			var key = (b.GetType(), name);
			if (!methods.TryGetValue(key, out m))
				methods[key] = m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return;
			try {
				m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { argument });
			} catch (TargetInvocationException e) {
				Exception inner = e.InnerException;
				Debug.LogError(b.GetType().Name + "." + name + ": " + inner.GetType().Name + ": " + inner.Message);
			}
		}
	}
}
