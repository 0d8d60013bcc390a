// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.EventSystems and the
// Standard Assets' Bloom), not the engine: only the members that the game's scripts call, plus the
// host's part (Host, AddComponent, Collider, Resources.Add) that the example and tests use to build
// a scene and run frames. Nothing is rendered; transforms keep world values only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		string objectName;
		internal bool destroyed;
		public virtual string name { get { return objectName; } set { objectName = value; } }
		public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

		/// <summary>
		/// Builds a blank GameObject with only the original's name and tag at the given pose, and
		/// copies no components. It also casts original to GameObject. Unity clones every component
		/// and adds a (Clone) suffix to the name.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject copy = new GameObject(original.name) { tag = ((GameObject)original).tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}
		public static void DestroyImmediate(Object o) {
			o.destroyed = true;
			if(o is GameObject g) {
				GameObject.scene.Remove(g);
				g.transform.parent = null;
				foreach(Transform child in g.transform)
					DestroyImmediate(child.gameObject);
			}
		}
		/// <summary>
		/// Empty body: no scene is ever loaded here, so nothing needs keeping. Unity marks the
		/// object to survive scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) {}
	}

	public class GameObject : Object {
		internal static List<GameObject> scene = new List<GameObject>();
		internal List<Component> components = new List<Component>();
		public string tag = "Untagged";
		public Transform transform;
		public bool activeSelf { get; private set; } = true;
		public bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			scene.Add(this);
		}
		/// <summary>
		/// Matches the whole name only. Unity's Find also accepts a slash-separated path through
		/// the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return scene.Find(g => g.name == name && g.activeInHierarchy); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return scene.Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public T GetComponentInParent<T>() where T : Component { return GetComponent<T>() ?? transform.parent?.gameObject.GetComponentInParent<T>(); }

		// The host's part: Awake, then OnEnable when the object is active.
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			if(c is MonoBehaviour m) {
				// Awake is sent even when the object is inactive. Unity holds Awake back until the
				// object first becomes active.
				m.Send("Awake");
				if(activeInHierarchy) m.Send("OnEnable");
			}
			return c;
		}
		public void SetActive(bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if(was != activeInHierarchy) Toggle(value);
		}
		void Toggle(bool on) {
			foreach(MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
				if(m.enabled) m.Send(on ? "OnEnable" : "OnDisable");
			foreach(Transform child in transform)
				if(child.gameObject.activeSelf) child.gameObject.Toggle(on);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		internal void Send(string message) {
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(this, null);
		}
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine c = new Coroutine(routine);
			if(!c.done) Host.running.Add(c);
			return c;
		}
	}

	public class Coroutine {
		IEnumerator routine;
		object wait;
		internal bool done;
		internal Coroutine(IEnumerator routine) { this.routine = routine; Run(); }
		internal bool Ready() { return wait is WaitForSeconds w ? Time.time >= w.until : !(wait is Coroutine c) || c.done; }
		internal void Run() {
			if(routine.MoveNext()) wait = routine.Current;
			else done = true;
		}
	}

	public class WaitForSeconds {
		internal float until;
		public WaitForSeconds(float seconds) { until = Time.time + seconds; }
	}

	// The host's part: runs frames and clears the scene and every static state between runs.
	public static class Host {
		internal static List<Coroutine> running = new List<Coroutine>();

		public static void Frame(float deltaTime) {
			Time.time += deltaTime;
			Time.realtimeSinceStartup += deltaTime;
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> live = GameObject.scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			Func<MonoBehaviour, bool> on = m => m.enabled && m.gameObject.activeInHierarchy;
			foreach(MonoBehaviour m in live.Where(m => !m.started))
				if(on(m)) { m.started = true; m.Send("Start"); }
			foreach(MonoBehaviour m in live) if(on(m)) m.Send("Update");
			// Backwards: a coroutine stands after the one that started it, so one that waits on
			// another goes on in the frame that the other ends.
			foreach(Coroutine c in running.AsEnumerable().Reverse().ToList()) if(c.Ready()) c.Run();
			running.RemoveAll(c => c.done);
			foreach(MonoBehaviour m in live) if(on(m)) m.Send("LateUpdate");
			foreach(MonoBehaviour m in live) if(on(m) && m.GetComponent<Camera>()) m.Send("OnPreRender");
			Input.keysDown.Clear();
		}

		public static void Reset() {
			GameObject.scene.Clear();
			running.Clear();
			PlayerPrefs.prefs.Clear();
			Resources.assets.Clear();
			Input.keysDown.Clear();
			Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0;
			Application.loadedLevel = 0;
			Application.quit = false;
			Screen.sleepTimeout = 0;
			RenderTexture.active = null;
			RenderSettings.ambientIntensity = 1;
			RenderSettings.skybox = new Material();
			Prime31.AdMob.receivedAdEvent = null;
			Prime31.AdMob.failedToReceiveAdEvent = null;
			Prime31.AdMob.interstitialReceivedAdEvent = null;
			Prime31.AdMob.interstitialFailedToReceiveAdEvent = null;
			Prime31.AdMob.banner = null;
			Prime31.AdMob.interstitialReady = false;
			Prime31.AdMob.interstitialsDisplayed = 0;
			Prime31.GoogleIABManager.billingSupportedEvent = null;
			Prime31.GoogleIABManager.billingNotSupportedEvent = null;
			Prime31.GoogleIABManager.queryInventorySucceededEvent = null;
			Prime31.GoogleIABManager.queryInventoryFailedEvent = null;
			Prime31.GoogleIABManager.purchaseSucceededEvent = null;
			Prime31.GoogleIABManager.purchaseFailedEvent = null;
			Prime31.GoogleIAB.catalogue.Clear();
			Prime31.GoogleIAB.purchases.Clear();
			Prime31.PlayGameServices.signedIn = false;
			Prime31.PlayGameServices.scores.Clear();
		}
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		List<Transform> children = new List<Transform>();
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		/// <summary>
		/// Reads and writes the world rotation. Unity's localRotation is relative to the parent and
		/// equals rotation only for a root object.
		/// </summary>
		public Quaternion localRotation { get { return rotation; } set { rotation = value; } }
		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}
		public void Rotate(Vector3 eulers) { rotation = rotation * Quaternion.Euler(eulers); }
		public Transform FindChild(string path) {
			Transform t = this;
			foreach(string part in path.Split('/'))
				t = t?.children.Find(c => c.name == part);
			return t;
		}
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Mathf.Clamp01(t); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) { return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y)); }
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		public static Quaternion operator *(Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		static Quaternion Axis(float degrees, float ax, float ay, float az) {
			double h = degrees * Math.PI / 360;
			float s = (float)Math.Sin(h);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(h));
		}
		// Z first, then X, then Y, as the engine does.
		public static Quaternion Euler(float x, float y, float z) { return Axis(y, 0, 1, 0) * Axis(x, 1, 0, 0) * Axis(z, 0, 0, 1); }
		public static Quaternion Euler(Vector3 e) { return Euler(e.x, e.y, e.z); }
		public Vector3 eulerAngles {
			get {
				double sx = Math.Clamp(-2 * (y * z - w * x), -1, 1);
				return new Vector3(Degrees(Math.Asin(sx)), Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
					Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
			}
		}
		static float Degrees(double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }
		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) {
			t = Mathf.Clamp01(t);
			float sign = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w < 0 ? -1 : 1;
			Quaternion q = new Quaternion(a.x + (sign * b.x - a.x) * t, a.y + (sign * b.y - a.y) * t, a.z + (sign * b.z - a.z) * t, a.w + (sign * b.w - a.w) * t);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
	}

	public static class Mathf {
		internal static float Clamp01(float t) { return Math.Clamp(t, 0, 1); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
	}

	public static class Random {
		public static int Range(int min, int max) { return System.Random.Shared.Next(min, max); }
	}

	public static class Time {
		public static float time, deltaTime, realtimeSinceStartup;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, object> prefs = new Dictionary<string, object>();
		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { return prefs.TryGetValue(key, out object v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { prefs[key] = value; }
		public static void SetString(string key, string value) { prefs[key] = value; }
	}

	// The host's part: a surface given as a profile of points in the x-y plane, in world space.
	public class Collider : Component {
		public Vector3[] points;
	}

	public struct RaycastHit {
		public Vector3 point;
		public Transform transform;
	}

	public static class Physics {
		/// <summary>
		/// Works only in the x-y plane, with z ignored. Each pair of neighbouring profile points is
		/// a segment, and lowering maxDistance at each hit keeps the nearest one. The direction is
		/// not normalised, so t counts multiples of it rather than distance. Unity normalises the
		/// direction and casts against 3D collider shapes.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			foreach(GameObject g in GameObject.scene.Where(g => g.activeInHierarchy))
				foreach(Collider c in g.components.OfType<Collider>())
					for(int i = 1; i < c.points.Length; i++) {
						Vector3 w = c.points[i - 1] - origin, e = c.points[i] - c.points[i - 1];
						float den = direction.x * e.y - direction.y * e.x;
						if(den == 0) continue;
						float t = (w.x * e.y - w.y * e.x) / den, s = (w.x * direction.y - w.y * direction.x) / den;
						if(t >= 0 && t <= maxDistance && s >= 0 && s <= 1) {
							maxDistance = t;
							hit.point = origin + direction * t;
							hit.transform = c.transform;
						}
					}
			return hit.transform != null;
		}
	}

	public static class Resources {
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) { return assets.TryGetValue(path, out Object o) ? o : null; }
		// The host's part: a blank placeholder prefab, kept outside the scene.
		public static void Add(string path, string tag) {
			GameObject prefab = new GameObject(path) { tag = tag };
			GameObject.scene.Remove(prefab);
			assets[path] = prefab;
		}
	}

	public static class Screen {
		public static int sleepTimeout;
	}

	public enum KeyCode { Escape }

	public static class Input {
		public static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
	}

	public static class Application {
		public static int loadedLevel;
		public static bool quit;
		public static void Quit() {
			quit = true;
			foreach(MonoBehaviour m in GameObject.scene.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
				m.Send("OnApplicationQuit");
		}
		// Nothing is rendered, so there is nothing to capture.
		public static void CaptureScreenshot(string filename, int superSize) {}
	}

	public class RenderTexture : Object {
		public static RenderTexture active;
		public Color color;
	}

	public static class Graphics {
		public static void SetRenderTarget(RenderTexture rt) { RenderTexture.active = rt; }
	}

	public static class GL {
		/// <summary>
		/// Only records the colour on the active texture, and only when clearColor is set; depth is
		/// ignored. Unity clears the real buffers.
		/// </summary>
		public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) {
			if(clearColor && RenderTexture.active != null) RenderTexture.active.color = backgroundColor;
		}
	}

	public class Camera : Behaviour {
		public RenderTexture targetTexture;
	}

	public class Light : Behaviour {
		public float intensity = 1;
	}

	public class Material : Object {
		Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color color) { colors[name] = color; }
		public Color GetColor(string name) { return colors[name]; }
	}

	public static class RenderSettings {
		public static float ambientIntensity = 1;
		public static Material skybox = new Material();
	}

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
	}

	public class Animator : Behaviour {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) { bools[name] = value; }
		public bool GetBool(string name) { return bools[name]; }
	}

	public class Sprite : Object {}
}

namespace UnityEngine.Events {
	public class UnityEvent {
		Action listeners;
		public void AddListener(Action call) { listeners += call; }
		public void Invoke() { listeners?.Invoke(); }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}

	public class Button : Behaviour {
		public Events.UnityEvent onClick = new Events.UnityEvent();
	}

	public class Image : Behaviour {
		public Color color = new Color(1, 1, 1);
		public Sprite sprite;
	}

	public class Slider : Behaviour {
		public float value;
	}

	public class Outline : Behaviour {}
}

namespace UnityEngine.EventSystems {
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

	public struct RaycastResult {
		public GameObject gameObject;
	}

	public class PointerEventData {
		public Vector2 position;
		public RaycastResult pointerCurrentRaycast;
	}
}

namespace UnityStandardAssets.ImageEffects {
	public class Bloom : UnityEngine.Behaviour {}
}
