// Stand-in for the Unity engine API (UnityEngine), not the engine itself: only the types and members
// that the scripts in src/ and the example's scene and host call (EngineLoop, RegisterResource, the
// colliders' settings among them). Drawing, sound and animation draw and play nothing; they keep the
// values the scripts set. Objects, hierarchy, messages, coroutines, destroy, triggers and
// PlayerPrefs act as Unity does. EngineLoop is the host's side: it loads a scene, runs the frames
// and quits.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute {}

	public enum RuntimePlatform { LinuxPlayer, Android }
	public enum SystemLanguage { English, Japanese }
	public enum KeyCode { Escape }

	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public static Vector3 one => new Vector3(1, 1, 1);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this * (1f / m) : zero; } }
		public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
		public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion(0, 0, 0, 1);
		static Quaternion Axis(Vector3 a, float deg)
		{
			double h = deg * Math.PI / 360.0, s = Math.Sin(h);
			return new Quaternion((float)(a.x * s), (float)(a.y * s), (float)(a.z * s), (float)Math.Cos(h));
		}
		// Unity's order: z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z) => Axis(Vector3.up, y) * Axis(new Vector3(1, 0, 0), x) * Axis(Vector3.forward, z);
		public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
		public Vector3 eulerAngles
		{
			get
			{
				double m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y), m12 = 2 * (y * z - w * x);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				double r = 180.0 / Math.PI;
				return new Vector3((float)(Math.Asin(Math.Clamp(-m12, -1, 1)) * r), (float)(Math.Atan2(m02, m22) * r), (float)(Math.Atan2(m10, m11) * r));
			}
		}
		public static Quaternion Inverse(Quaternion q) => new Quaternion(-q.x, -q.y, -q.z, q.w);
		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Vector3 u = new Vector3(q.x, q.y, q.z);
			Vector3 t = Vector3.Cross(u, v) * 2f;
			return v + t * q.w + Vector3.Cross(u, t);
		}
		public static Quaternion LookRotation(Vector3 forward, Vector3 up)
		{
			Vector3 f = forward.normalized, r = Vector3.Cross(up, f).normalized, u = Vector3.Cross(f, r);
			float m00 = r.x, m11 = u.y, m22 = f.z, trace = m00 + m11 + m22;
			if (trace > 0)
			{
				float s = (float)Math.Sqrt(trace + 1f) * 2f;
				return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, 0.25f * s);
			}
			if (m00 > m11 && m00 > m22)
			{
				float s = (float)Math.Sqrt(1f + m00 - m11 - m22) * 2f;
				return new Quaternion(0.25f * s, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
			}
			if (m11 > m22)
			{
				float s = (float)Math.Sqrt(1f + m11 - m00 - m22) * 2f;
				return new Quaternion((u.x + r.y) / s, 0.25f * s, (f.y + u.z) / s, (f.x - r.z) / s);
			}
			float s2 = (float)Math.Sqrt(1f + m22 - m00 - m11) * 2f;
			return new Quaternion((f.x + r.z) / s2, (f.y + u.z) / s2, 0.25f * s2, (r.y - u.x) / s2);
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow => new Color(1f, 0.92156863f, 0.015686275f, 1f);
		public static Color white => new Color(1f, 1f, 1f, 1f);
		public static Color Lerp(Color x, Color y, float t) => new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
	}

	public struct Color32
	{
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
	}

	public class AnimationCurve
	{
		/// <summary>
		/// Ignores all four arguments and returns an empty curve, unlike Unity, which builds a
		/// curve with keys at the two given points.
		/// </summary>
		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) => new AnimationCurve();
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Random
	{
		internal static System.Random rng = new System.Random();
		public static int Range(int min, int max) => max <= min ? min : rng.Next(min, max);
	}

	public static class Input
	{
		/// <summary>
		/// Always false here, unlike Unity, which reports whether the key went down this frame.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => false;
	}

	public static class Application
	{
		/// <summary>
		/// Always LinuxPlayer here, unlike Unity, which reports the platform the game actually runs
		/// on.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
		/// <summary>
		/// Gives only Japanese or English, read from the current UI culture. Unity reports the
		/// system's own language, which may be any other.
		/// </summary>
		public static SystemLanguage systemLanguage =>
			CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English;
		/// <summary>
		/// Prints the URL instead of opening it, as Unity would.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> registry = new Dictionary<string, Object>();
		/// <summary>
		/// Looks only among objects registered through EngineLoop.RegisterResource, not in
		/// Resources folders as Unity does.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance) =>
			registry.TryGetValue(path, out Object o) && systemTypeInstance.IsInstanceOfType(o) ? o : null;
		public static T[] LoadAll<T>(string path) where T : Object =>
			registry.Where(e => e.Key.StartsWith(path + "/") && e.Value is T).Select(e => (T)e.Value).ToArray();
	}

	/// <summary>
	/// Kept in a text file outside the checkout: $SHOP_PLAYERPREFS, or ~/.config/shop/playerprefs.txt.
	/// Read when a scene loads and written when the game quits.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		internal static string path => Environment.GetEnvironmentVariable("SHOP_PLAYERPREFS")
			?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "shop", "playerprefs.txt");
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
		static string Unescape(string s) => System.Text.RegularExpressions.Regex.Replace(s, @"\\(.)", m => m.Groups[1].Value == "t" ? "\t" : m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
		internal static void Load()
		{
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
			}
		}
		internal static void Write()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(path));
			File.WriteAllLines(path, values.OrderBy(e => e.Key, StringComparer.Ordinal).Select(e => Escape(e.Key) + "\t" + Escape(e.Value)));
		}
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void SetInt(string key, int value) => values[key] = value.ToString(CultureInfo.InvariantCulture);
		public static int GetInt(string key) => values.TryGetValue(key, out string v) && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i) ? i : 0;
		public static void SetFloat(string key, float value) => values[key] = value.ToString("R", CultureInfo.InvariantCulture);
		public static float GetFloat(string key) => values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0f;
		public static void SetString(string key, string value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out string v) ? v : "";
	}

	public class Object
	{
		string object_name = "";
		internal bool destroyed;
		public virtual string name { get => object_name; set => object_name = value; }
		public static void Destroy(Object obj) => Destroy(obj, 0f);
		public static void Destroy(Object obj, float t) { if (obj != null) EngineLoop.destroy_queue.Add((obj, Time.time + t)); }
		/// <summary>
		/// Any object other than a GameObject is returned as it is. Unity returns a copy instead.
		/// </summary>
		public static Object Instantiate(Object original) => original is GameObject g ? g.Clone() : original;
	}

	public class Sprite : Object { public Sprite(string name) { this.name = name; } }
	public class Material : Object { public Material(string name) { this.name = name; } }
	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active_self = true;
		internal bool is_prefab;
		public Transform transform { get; private set; }
		public string tag = "Untagged";

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			EngineLoop.roots.Add(this);
			foreach (Type t in components) if (t != typeof(RectTransform)) AddComponent(t);
		}
		public GameObject gameObject => this;
		public bool activeSelf => active_self;
		public bool activeInHierarchy => active_self && !destroyed && (transform.parent == null ? !is_prefab : transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value)
		{
			if (active_self == value) return;
			active_self = value;
			EngineLoop.Refresh(this);
		}
		public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			for (Type t = type; t != typeof(Component); t = t.BaseType)
			{
				// Unity's serializer makes public or [SerializeField] fields of [Serializable] classes.
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && f.FieldType.IsClass && f.FieldType.IsDefined(typeof(SerializableAttribute), false)
						&& f.FieldType.GetConstructor(Type.EmptyTypes) != null && f.GetValue(c) == null)
						f.SetValue(c, Activator.CreateInstance(f.FieldType));
				}
			}
			components.Add(c);
			if (c is Behaviour b) EngineLoop.Refresh(b);
			return c;
		}
		/// <summary>
		/// Compares the whole name only. Unity also accepts a path containing '/' and walks the
		/// hierarchy along it.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject root in EngineLoop.roots.ToList())
			{
				if (!root.activeInHierarchy) continue;
				GameObject found = EngineLoop.Tree(root).FirstOrDefault(g => g.name == name && g.activeInHierarchy);
				if (found != null) return found;
			}
			return null;
		}

		internal GameObject Clone()
		{
			var map = new Dictionary<object, object>();
			GameObject copy = CloneTree(this, null, map);
			foreach (Component c in EngineLoop.Tree(copy).SelectMany(g => g.components).ToList())
				for (Type t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c);
						if (v != null && map.TryGetValue(v, out object nv)) f.SetValue(c, nv);
						else if (v is Events.UnityEventBase e) f.SetValue(c, e.Copy());
					}
			foreach (GameObject g in EngineLoop.Tree(copy)) EngineLoop.Refresh(g);
			return copy;
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(parent == null ? src.name + "(Clone)" : src.name, src.transform is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			g.active_self = src.active_self;
			g.tag = src.tag;
			map[src] = g;
			map[src.transform] = g.transform;
			src.transform.CopyTo(g.transform);
			if (parent != null) { EngineLoop.roots.Remove(g); g.transform.parent_transform = parent; parent.children.Add(g.transform); }
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component nc = c.CloneFor(g);
				map[c] = nc;
				g.components.Add(nc);
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, g.transform, map);
			return g;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
		internal virtual Component CloneFor(GameObject g)
		{
			Component c = (Component)MemberwiseClone();
			c.gameObject = g;
			if (c is Behaviour b) { b.on = false; b.started = false; }
			return c;
		}
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parent_transform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void CopyTo(Transform t)
		{
			t.localPosition = localPosition; t.localRotation = localRotation; t.localScale = localScale;
			if (this is RectTransform r && t is RectTransform tr) { tr.anchoredPosition = r.anchoredPosition; tr.sizeDelta = r.sizeDelta; }
		}
		public Transform parent { get => parent_transform; set => SetParent(value); }
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position; Quaternion rot = rotation;
			if (parent_transform != null) parent_transform.children.Remove(this); else EngineLoop.roots.Remove(gameObject);
			parent_transform = p;
			if (p != null) p.children.Add(this); else EngineLoop.roots.Add(gameObject);
			if (worldPositionStays) { position = pos; rotation = rot; }
			EngineLoop.Refresh(gameObject);
		}
		Vector3 lossyScale => parent_transform == null ? localScale : Vector3.Scale(parent_transform.lossyScale, localScale);
		static Vector3 Inv(Vector3 s) => new Vector3(s.x == 0 ? 0 : 1 / s.x, s.y == 0 ? 0 : 1 / s.y, s.z == 0 ? 0 : 1 / s.z);
		public Vector3 position
		{
			get => parent_transform == null ? localPosition : parent_transform.position + parent_transform.rotation * Vector3.Scale(parent_transform.lossyScale, localPosition);
			set => localPosition = parent_transform == null ? value : Vector3.Scale(Inv(parent_transform.lossyScale), Quaternion.Inverse(parent_transform.rotation) * (value - parent_transform.position));
		}
		public Quaternion rotation
		{
			get => parent_transform == null ? localRotation : parent_transform.rotation * localRotation;
			set => localRotation = parent_transform == null ? value : Quaternion.Inverse(parent_transform.rotation) * value;
		}
		public Vector3 forward => rotation * Vector3.forward;
		public void LookAt(Transform target) => LookAt(target.position);
		public void LookAt(Vector3 worldPosition)
		{
			Vector3 dir = worldPosition - position;
			if (dir.magnitude > 1e-5f) rotation = Quaternion.LookRotation(dir, Vector3.up);
		}
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string n) => Find(n);
		public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}

	public static class RectTransformUtility
	{
		/// <summary>
		/// Ignores the camera and returns the point's x and y. Unity projects the point through the
		/// camera.
		/// </summary>
		public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) => new Vector2(worldPoint.x, worldPoint.y);
	}

	public class Behaviour : Component
	{
		bool is_enabled = true;
		internal bool on, started;
		public bool enabled { get => is_enabled; set { is_enabled = value; EngineLoop.Refresh(this); } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine c = new Coroutine { owner = this, routine = routine };
			if (EngineLoop.Step(c)) EngineLoop.coroutines.Add(c);
			return c;
		}
		public void StopCoroutine(IEnumerator routine) => EngineLoop.coroutines.RemoveAll(c => c.routine == routine);
	}

	public class YieldInstruction {}
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal float resume_at;
	}
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public static Camera main => EngineLoop.Scene().FirstOrDefault(g => g.tag == "MainCamera" && g.activeInHierarchy)?.GetComponent<Camera>();
	}

	public class Renderer : Component
	{
		public Material material;
		public int sortingOrder;
	}
	public class MeshRenderer : Renderer {}
	public class SkinnedMeshRenderer : Renderer {}
	public class SpriteRenderer : Renderer { public Sprite sprite; }

	public class Animator : Behaviour
	{
		public void SetBool(string name, bool value) {}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public void Play() {}
		public void PlayOneShot(AudioClip clip) {}
	}

	public static class AudioListener
	{
		public static float volume = 1f;
	}

	/// <summary>A trigger or a moving body; OnTriggerEnter is sent once per entry.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
	}
	public class SphereCollider : Collider
	{
		public float radius = 0.5f;
	}

	/// <summary>
	/// The host's side of the engine: scene load, frame loop and quit. Not part of Unity's API.
	/// </summary>
	public static class EngineLoop
	{
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<(Object obj, float at)> destroy_queue = new List<(Object, float)>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool loading, quitting;
		static DateTime last_frame;
		public static readonly float maximumDeltaTime = 1f / 3f;

		internal static IEnumerable<GameObject> Tree(GameObject g)
		{
			yield return g;
			foreach (Transform c in g.transform.children.ToList())
				foreach (GameObject d in Tree(c.gameObject)) yield return d;
		}
		/// <summary>Every object of the loaded scene, in hierarchy order.</summary>
		public static IEnumerable<GameObject> Scene() => roots.ToList().Where(r => !r.is_prefab).SelectMany(Tree);

		internal static bool Send(Component c, string message, params object[] args)
		{
			var key = (c.GetType(), message);
			if (!methods.TryGetValue(key, out MethodInfo m))
				methods[key] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null);
			if (m == null) return false;
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		internal static void Refresh(GameObject g)
		{
			foreach (GameObject d in Tree(g).ToList())
				foreach (Behaviour b in d.components.OfType<Behaviour>().ToList()) Refresh(b);
		}
		/// <summary>Sends OnEnable or OnDisable when a behaviour's active and enabled state changes.</summary>
		internal static void Refresh(Behaviour b)
		{
			if (loading || b.gameObject.is_prefab) return;
			bool now = b.enabled && b.gameObject.activeInHierarchy && !quitting;
			if (now == b.on || (quitting && now)) return;
			b.on = now;
			if (!now && !b.gameObject.activeInHierarchy) coroutines.RemoveAll(c => c.owner == b);
			Send(b, now ? "OnEnable" : "OnDisable");
		}

		/// <summary>Loads a scene: PlayerPrefs are read, build makes the objects, then every active behaviour gets OnEnable.</summary>
		public static void Load(Action build)
		{
			roots.Clear(); destroy_queue.Clear(); coroutines.Clear(); touching.Clear(); Resources.registry.Clear();
			quitting = false;
			Time.time = 0f; Time.deltaTime = 0f;
			PlayerPrefs.Load();
			loading = true;
			try { build(); } finally { loading = false; }
			foreach (GameObject g in Scene().ToList()) Refresh(g);
			last_frame = DateTime.Now;
		}

		/// <summary>Registers an object that Resources.Load returns; a GameObject becomes a prefab outside the scene.</summary>
		public static void RegisterResource(string path, Object obj)
		{
			if (obj is GameObject g) { g.is_prefab = true; roots.Remove(g); }
			Resources.registry[path] = obj;
		}

		/// <summary>Runs one frame: Start, triggers, Update, coroutines, then the destroys that are due.</summary>
		public static void Frame()
		{
			DateTime now = DateTime.Now;
			Time.deltaTime = Math.Min((float)(now - last_frame).TotalSeconds, maximumDeltaTime);
			Time.time += Time.deltaTime;
			last_frame = now;
			List<MonoBehaviour> live = Scene().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
			foreach (MonoBehaviour b in live)
				if (b.on && !b.started && !b.destroyed) { b.started = true; Send(b, "Start"); }
			Physics();
			foreach (MonoBehaviour b in live)
				if (b.on && b.started && !b.destroyed) Send(b, "Update");
			foreach (Coroutine c in coroutines.ToList())
				if (coroutines.Contains(c) && Time.time >= c.resume_at && !Step(c)) coroutines.Remove(c);
			foreach (var d in destroy_queue.Where(d => d.at <= Time.time).ToList())
			{
				destroy_queue.Remove(d);
				// Only GameObjects are destroyed here. A queued component is dropped without
				// effect, whereas Unity removes it. No OnDestroy is sent either, only OnDisable,
				// while Unity sends both.
				if (d.obj is GameObject g && !g.destroyed)
				{
					foreach (GameObject x in Tree(g).ToList()) { x.destroyed = true; foreach (Behaviour b in x.components.OfType<Behaviour>()) Refresh(b); }
					if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform); else roots.Remove(g);
					coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
				}
			}
		}

		/// <summary>Runs a coroutine to its next yield; false when it has ended.</summary>
		internal static bool Step(Coroutine c)
		{
			// A yielded Coroutine is waited on for a single frame here. Unity resumes the caller
			// only when the nested coroutine finishes.
			if (!c.routine.MoveNext()) return false;
			// A WaitForSeconds resumes that much later; anything else on the next frame.
			c.resume_at = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : Time.time + 1e-6f;
			return true;
		}

		static float Radius(Collider c) => c is SphereCollider s ? s.radius : 0f;

		/// <summary>
		/// Only sphere radii count, unscaled, and any other collider counts as radius 0. Pairs need
		/// no Rigidbody, which Unity requires on one side for trigger messages. OnTriggerStay and
		/// OnTriggerExit are never sent, though Unity sends both.
		/// </summary>
		static void Physics()
		{
			List<Collider> all = Scene().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (Collider body in all.Where(c => !c.isTrigger))
				foreach (Collider trigger in all.Where(c => c.isTrigger))
					if (Vector3.Distance(body.transform.position, trigger.transform.position) <= Radius(body) + Radius(trigger)) now.Add((body, trigger));
			foreach (var pair in now.Where(p => !touching.Contains(p)).ToList())
			{
				// Only enabled behaviours receive OnTriggerEnter here. Unity also sends trigger
				// messages to disabled MonoBehaviours.
				foreach (MonoBehaviour b in pair.Item1.gameObject.components.OfType<MonoBehaviour>().ToList()) if (b.on) Send(b, "OnTriggerEnter", pair.Item2);
				foreach (MonoBehaviour b in pair.Item2.gameObject.components.OfType<MonoBehaviour>().ToList()) if (b.on) Send(b, "OnTriggerEnter", pair.Item1);
			}
			touching = now;
		}

		/// <summary>Quits as Unity does: OnApplicationQuit, then OnDisable everywhere, then PlayerPrefs are written.</summary>
		public static void Quit()
		{
			// No OnDestroy follows on quit, unlike Unity, which sends it after OnDisable.
			List<MonoBehaviour> live = Scene().SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => b.on).ToList();
			foreach (MonoBehaviour b in live) Send(b, "OnApplicationQuit");
			quitting = true;
			foreach (GameObject g in Scene().ToList()) Refresh(g);
			PlayerPrefs.Write();
		}
	}
}
