// Stand-in for the UnityEngine player services the game calls (Time, Input, Screen, Application, PlayerPrefs,
// Resources, Physics, render and lightmap settings) and for the player's frame loop itself (Host), which the
// host program drives: it registers the scenes, sets the input and runs frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime => Host.frameTime;
		public static float time { get; internal set; }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}
	public enum KeyCode { None = 0, Escape = 27, UpArrow = 273 }

	// Input as the host sets it for the coming frame
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition;
		public static Vector3 acceleration;
		public static bool[] mouseButtons = new bool[3], mouseButtonsDown = new bool[3];
		public static HashSet<string> keys = new HashSet<string>(), keysDown = new HashSet<string>();
		public static float horizontal;
		public static bool GetMouseButton(int button) => mouseButtons[button];
		public static bool GetMouseButtonDown(int button) => mouseButtonsDown[button];
		public static bool GetKey(string name) => keys.Contains(name);
		public static bool GetKeyDown(string name) => keysDown.Contains(name);
		public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key == KeyCode.Escape ? "escape" : key == KeyCode.UpArrow ? "up" : key.ToString());
		public static float GetAxis(string axisName) => axisName == "Horizontal" ? horizontal : 0;
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
	public static class Screen
	{
		public static int width = 960, height = 640;
		public static float dpi = 160;
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public enum RuntimePlatform { WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }
	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		// the services are stand-ins on this machine, so they are always reachable
		public static NetworkReachability internetReachability => NetworkReachability.ReachableViaLocalAreaNetwork;
		public static void LoadLevel(int index) => Host.pendingLevel = index;
		public static void Quit()
		{
			if (Host.quit) return;
			Host.quit = true;
			Host.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
		}
	}

	// Kept in a file (Host.prefsPath), one "key=value" line each, so a restart keeps the data
	public static class PlayerPrefs
	{
		static Dictionary<string, int> values;
		static Dictionary<string, int> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, int>();
				if (Host.prefsPath != null && File.Exists(Host.prefsPath))
					foreach (string line in File.ReadAllLines(Host.prefsPath))
					{
						int eq = line.LastIndexOf('=');
						if (eq > 0) values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
					}
				return values;
			}
		}
		internal static void Reload() => values = null;
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Values[key] = value;
		public static void DeleteAll() => Values.Clear();
		public static void Save()
		{
			if (Host.prefsPath != null) File.WriteAllLines(Host.prefsPath, Values.Select(p => p.Key + "=" + p.Value));
		}
	}

	// The art and sound files are not in the project: each load gives a blank placeholder of its kind
	public static class Resources
	{
		public static Object Load(string path) =>
			path.StartsWith("Audio/") ? new AudioClip { name = path } : (Object)new Texture2D { name = path };
		public static void UnloadUnusedAssets() { }
	}

	public static class Physics
	{
		// Tests the capsule's bounding box against the boxes of live colliders on the masked layers
		public static bool CheckCapsule(Vector3 start, Vector3 end, float radius, int layerMask)
		{
			var probe = new Vector3(radius, radius, radius);
			Vector3 lo = new Vector3(Math.Min(start.x, end.x), Math.Min(start.y, end.y), Math.Min(start.z, end.z)) - probe;
			Vector3 hi = new Vector3(Math.Max(start.x, end.x), Math.Max(start.y, end.y), Math.Max(start.z, end.z)) + probe;
			foreach (Collider c in Host.Colliders())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
				c.Box(out Vector3 m, out Vector3 h);
				if (m.x + h.x >= lo.x && m.x - h.x <= hi.x && m.y + h.y >= lo.y && m.y - h.y <= hi.y && m.z + h.z >= lo.z && m.z - h.z <= hi.z) return true;
			}
			return false;
		}
	}

	public enum FogMode { Linear = 1, Exponential, ExponentialSquared }
	public static class RenderSettings
	{
		public static bool fog;
		public static Color fogColor, ambientLight;
		public static float fogEndDistance;
		public static FogMode fogMode;
	}
	public class LightmapData
	{
		public Texture2D lightmapFar;
	}
	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps = new LightmapData[0];
	}

	// The Unity player's part: scenes, the frame loop, script callbacks, coroutines, triggers, visibility, destroy
	public static class Host
	{
		public static List<Action> scenes = new List<Action>();
		public static float frameTime = 1f / 30;
		public static string prefsPath;
		public static int seed { set => Random.rnd = new System.Random(value); }
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<(Object target, float when)> destroyQueue = new List<(Object, float)>();
		internal static int? pendingLevel;
		internal static bool loading, assetMode, quit;
		public static bool quitRequested => quit;
		public static int loadedLevel { get; private set; } = -1;
		static List<Coroutine> coroutines = new List<Coroutine>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		// Objects made inside this call are assets (prefabs): outside the scene, only copied by Instantiate
		public static T Asset<T>(Func<T> make)
		{
			bool outer = assetMode;
			assetMode = true;
			try { return make(); } finally { assetMode = outer; }
		}

		public static IEnumerable<GameObject> SceneObjects => objects.Where(g => g.InScene).ToArray();

		public static void LoadLevel(int index)
		{
			foreach (var go in objects.ToArray())
				if (go.InScene && !go.transform.root.gameObject.keptOnLoad) DestroyNow(go);
			objects.RemoveAll(g => g.destroyed);
			loading = true;
			int before = objects.Count;
			try { scenes[index](); } finally { loading = false; }
			loadedLevel = index;
			foreach (var go in objects.Skip(before).ToArray())
				if (go.transform.parent == null && go.InScene && go.activeInHierarchy) Wake(go);
			Broadcast("OnLevelWasLoaded", index);
		}

		public static void Frame()
		{
			if (pendingLevel is int level) { pendingLevel = null; LoadLevel(level); }
			float dt = frameTime;
			StartNew();
			foreach (var b in Behaviours()) if (b.enabled) Call(b, "FixedUpdate");
			foreach (var go in objects.ToArray())
				if (go.InScene && go.activeInHierarchy) { go.GetComponent<Rigidbody>()?.Step(dt); go.GetComponent<Animation>()?.Step(dt); }
			Triggers();
			// the scripts made last are updated first (Unity sets no order; the game relies on this one: the runner's
			// update comes before that of the loop that clears it at game over)
			foreach (var b in Behaviours().Reverse()) if (b.enabled && b.started) Call(b, "Update");
			RunCoroutines();
			StartNew(); // as in Unity, scripts switched on during the frame start before it is drawn
			Visibility();
			foreach (var d in destroyQueue.ToArray())
				if (d.when <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.target); }
			objects.RemoveAll(g => g.destroyed);
			Time.time += dt;
		}

		static void StartNew()
		{
			foreach (var b in Behaviours()) if (!b.started && b.enabled) { b.started = true; Call(b, "Start"); }
		}

		public static void Pause(bool paused) => Broadcast("OnApplicationPause", paused);

		internal static IEnumerable<MonoBehaviour> Behaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (var go in objects.ToArray())
				if (go.InScene && go.activeInHierarchy)
					foreach (var c in go.components) if (c is MonoBehaviour b && b.awoken) list.Add(b);
			return list.Where(b => !b.destroyed && b.gameObject.activeInHierarchy);
		}

		internal static IEnumerable<Collider> Colliders()
		{
			foreach (var go in objects.ToArray())
				if (go.InScene && go.activeInHierarchy)
					foreach (var c in go.components) if (c is Collider col && col.Live) yield return col;
		}

		// Awake and OnEnable for the new scripts of an object tree that is active, or for all of them when it was just activated
		internal static void Wake(GameObject root, bool activated = false)
		{
			var list = new List<MonoBehaviour>();
			root.CollectBehaviours(list);
			foreach (var b in list)
			{
				if (!b.gameObject.activeInHierarchy || b.destroyed || (b.awoken && !activated)) continue;
				if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
				if (b.enabled && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "OnEnable");
			}
		}

		internal static void Broadcast(string method, params object[] args)
		{
			foreach (var b in Behaviours()) Call(b, method, args);
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				if ((found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) != null) break;
			return methods[(type, name)] = found;
		}

		internal static void Call(MonoBehaviour b, string method, params object[] args)
		{
			MethodInfo m = FindMethod(b.GetType(), method);
			if (m == null) return;
			object result;
			try { result = m.Invoke(b, m.GetParameters().Length == 0 ? null : args); }
			catch (TargetInvocationException e) { Report(e); return; }
			if (result is IEnumerator routine) StartCoroutine(b, routine);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			Advance(co);
			if (!co.done) coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (var co in coroutines) if (co.owner == owner) co.done = true;
		}

		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
				if (co.waitingFor is float until && Time.time < until - 1e-4f) continue;
				if (co.waitingFor is Coroutine inner && !inner.done) continue;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		// Runs the coroutine up to its next wait
		static void Advance(Coroutine co)
		{
			co.waitingFor = null;
			while (co.stack.Count > 0)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); break; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) co.waitingFor = Time.time + w.seconds;
				else if (y is Coroutine c) { if (c.done) continue; co.waitingFor = c; }
				else if (y is WWW) continue;
				return;
			}
			co.done = true;
		}

		// As in Unity, a script's exception ends only that call (or coroutine); it is logged and the frame goes on
		static void Report(Exception e)
		{
			if (e is TargetInvocationException t) e = t.InnerException;
			Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static void Triggers()
		{
			var live = Colliders().Select(c => { c.Box(out Vector3 center, out Vector3 half); return (c, lo: center - half, hi: center + half); }).ToList();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < live.Count; i++)
				for (int j = i + 1; j < live.Count; j++)
				{
					var (a, p, q) = live[i];
					var (b, r, s) = live[j];
					if (!(a.isTrigger || b.isTrigger) || p.x > s.x || r.x > q.x || p.y > s.y || r.y > q.y || p.z > s.z || r.z > q.z || a.gameObject == b.gameObject) continue;
					now.Add((a, b));
					string message = touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
					Contact(a, message, b); Contact(b, message, a);
				}
			foreach (var pair in touching)
				if (!now.Contains(pair) && pair.Item1 && pair.Item2)
				{ Contact(pair.Item1, "OnTriggerExit", pair.Item2); Contact(pair.Item2, "OnTriggerExit", pair.Item1); }
			touching.Clear();
			touching.UnionWith(now);
		}

		// A contact reaches the collider's object and, as in Unity, the object of the rigidbody it is attached to
		static void Contact(Collider c, string method, Collider other)
		{
			Send(c.gameObject, method, other);
			Transform body = c.transform;
			while (body != null && body.GetComponent<Rigidbody>() == null) body = body.parent;
			if (body != null && body != c.transform) Send(body.gameObject, method, other);
		}

		static void Send(GameObject go, string method, object arg, bool evenInactive = false)
		{
			if (go.destroyed || !(go.activeInHierarchy || evenInactive)) return;
			foreach (var c in go.components.ToArray()) if (c is MonoBehaviour b && b.enabled && b.awoken && !b.destroyed) Call(b, method, arg);
		}

		static void Visibility()
		{
			Camera cam = Camera.main;
			Vector3 eye = cam == null ? Vector3.zero : cam.transform.position, ahead = cam == null ? Vector3.zero : cam.transform.forward;
			foreach (var go in objects.ToArray())
			{
				bool active = go.InScene && go.activeInHierarchy;
				foreach (var c in go.components.ToArray())
					if (c is Renderer r && go.InScene && (active || r.visible))
					{
						bool seen = false;
						if (cam != null && r.enabled && active)
						{
							// any point of its mesh (or its place when it has none) in front of the camera, within its far distance
							Vector3[] points = go.GetComponent<MeshFilter>() is MeshFilter f && f.mesh.vertices.Length > 0 ? f.mesh.vertices : new[] { Vector3.zero };
							foreach (Vector3 p in points)
							{
								float depth = Vector3.Dot(go.transform.TransformPoint(p) - eye, ahead);
								seen |= depth >= 0 && depth <= cam.farClipPlane;
							}
						}
						if (seen == r.visible) continue;
						r.visible = seen;
						// as in Unity, a renderer switched off or taken out with its object is no longer seen, and its scripts hear it
						Send(go, seen ? "OnBecameVisible" : "OnBecameInvisible", null, !seen);
					}
			}
		}

		internal static void DestroyNow(Object target)
		{
			if (target.destroyed) return;
			if (target is GameObject go)
			{
				var list = new List<MonoBehaviour>();
				if (go.activeInHierarchy) go.CollectBehaviours(list);
				foreach (var b in list) { StopCoroutines(b); if (b.enabled && b.awoken) Call(b, "OnDisable"); }
				foreach (var b in list) if (b.awoken) Call(b, "OnDestroy");
				MarkDestroyed(go);
				go.transform.SetParentRaw(null);
			}
			else if (target is Component c && !(c is Transform))
			{
				if (c is MonoBehaviour b && b.awoken && c.gameObject.activeInHierarchy)
				{
					StopCoroutines(b);
					if (b.enabled) Call(b, "OnDisable");
					Call(b, "OnDestroy");
				}
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else target.destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (var c in go.components) c.destroyed = true;
			foreach (var child in go.transform.children.ToArray()) MarkDestroyed(child.gameObject);
		}
	}
}
