// Stand-in for Unity's engine: only what src/, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal List<Routine> routines = new List<Routine>();
		internal class Routine { public string name; public IEnumerator it; public float wake; }

		public void StartCoroutine (string methodName, object value) {
			var r = new Routine { name = methodName, it = (IEnumerator)Engine.Call(this, methodName, value) };
			routines.Add(r);
			Resume(r);
		}
		public void StopCoroutine (string methodName) {
			routines.RemoveAll(r => r.name == methodName);
		}
		internal void Resume (Routine r) {
			// Only WaitForSeconds is handled here: a coroutine that yields null or any other
			// object throws, while Unity takes yield return null as a wait of one frame.
			if (r.it.MoveNext()) r.wake = Time.time + ((WaitForSeconds)r.it.Current).seconds;
			else routines.Remove(r);
		}
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }
	}

	public class Transform : Component {
		public Vector3 position;
		public System.Numerics.Quaternion rotation = System.Numerics.Quaternion.Identity;
		public Vector3 TransformDirection (Vector3 v) {
			var t = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(v.x, v.y, v.z), rotation);
			return new Vector3(t.X, t.Y, t.Z);
		}
	}

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero = new Vector3(0, 0, 0);
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator * (Vector3 v, float f) { return new Vector3(v.x * f, v.y * f, v.z * f); }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public override string ToString () { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public enum KeyCode { Escape }

	// State that the host sets for each frame; cleared at the end of the frame.
	public static class Input {
		public static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static HashSet<string> buttons = new HashSet<string>();
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static Vector2? click;
		public static bool GetKeyDown (KeyCode key) { return keys.Contains(key); }
		public static bool GetButton (string name) { return buttons.Contains(name); }
		/// <summary>
		/// An axis that was not set this frame reads 0 here; Unity throws for an axis name that is
		/// not configured.
		/// </summary>
		public static float GetAxis (string name) { float v; axes.TryGetValue(name, out v); return v; }
		internal static void Clear () { keys.Clear(); buttons.Clear(); axes.Clear(); click = null; }
	}

	public static class Screen {
		public static bool showCursor = true;
	}

	public static class Time {
		/// <summary>
		/// Every frame here lasts exactly 0.02 s, unlike Unity, where deltaTime is measured each
		/// frame.
		/// </summary>
		public static float deltaTime = 0.02f, time;
		public static int frameCount;
	}

	public static class Application {
		public static bool quit;
		public static void Quit () { quit = true; }
	}

	// Notes what was drawn this frame; a button is pressed when this frame's click lies inside it.
	public static class GUI {
		public static List<string> drawn = new List<string>();
		public static void Box (Rect r, string text) { drawn.Add(text); }
		public static bool Button (Rect r, string text) {
			drawn.Add(text);
			return Input.click.HasValue && r.Contains(Input.click.Value);
		}
	}

	public class Texture : Object {}
	public class Texture2D : Texture {}
	public class AudioClip : Object {}
	public class AudioSource : Behaviour {}
	public class Camera : Behaviour {}

	public class Material : Object {
		Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public void SetTexture (string name, Texture texture) { textures[name] = texture; }
		public Texture GetTexture (string name) { Texture t; textures.TryGetValue(name, out t); return t; }
	}

	public class Renderer : Component {
		/// <summary>
		/// A plain shared field here; in Unity, reading material gives the renderer its own copy.
		/// </summary>
		public Material material = new Material();
	}

	// The world is a flat floor at y = 0.
	public class CharacterController : Component {
		public bool isGrounded;
		public void Move (Vector3 motion) {
			var p = transform.position + motion;
			isGrounded = p.y < 0;
			if (isGrounded) p.y = 0;
			transform.position = p;
		}
	}

	// The frame loop, as Unity runs it over every GameObject made.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject>();

		static List<MonoBehaviour> Scripts () {
			return objects.SelectMany(o => o.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList();
		}

		internal static object Call (object o, string method, params object[] args) {
			var m = o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			return m == null ? null : m.Invoke(o, args);
		}

		public static void Frame () {
			Time.time += Time.deltaTime;
			Time.frameCount++;
			foreach (var b in Scripts()) {
				if (!b.started) { b.started = true; Call(b, "Start"); }
				Call(b, "Update");
			}
			foreach (var b in Scripts())
				foreach (var r in b.routines.ToList())
					if (b.routines.Contains(r) && r.wake <= Time.time) b.Resume(r);
			GUI.drawn.Clear();
			// OnGUI runs once per frame here; Unity may call it several times per frame, once for
			// each GUI event.
			foreach (var b in Scripts()) Call(b, "OnGUI");
			Input.Clear();
		}

		public static void Reset () {
			objects.Clear();
			Time.time = 0;
			Time.frameCount = 0;
			Input.Clear();
			Screen.showCursor = true;
			Application.quit = false;
		}
	}
}
