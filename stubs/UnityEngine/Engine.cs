// Stand-in for Unity's engine (Unity is not rebuilt): the host API the example and tests drive (scenes, frames,
// input, taps, log) and the engine's inner work: messages, activation, Destroy, Instantiate and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
		internal static readonly List<GameObject> objects = new List<GameObject>(); // scene objects, creation order
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static string pendingScene;
		static string prefsFile;
		static int building, frame;
		static bool inFrame;
		static double fixedAccumulated;
		internal static Vector2? tap, pendingTap;
		internal static string typed, pendingTyped;
		internal static int screenWidth = 960, screenHeight = 640;

		public static string CurrentScene { get; private set; }
		public static List<string> Lines { get; } = new List<string>();
		public static List<string> Gui { get; } = new List<string>();

		// ---- host API ----
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		public static void LoadScene(string name)
		{
			if (inFrame) { pendingScene = name; return; }
			if (!scenes.TryGetValue(name, out var build)) { Log("no builder registered for scene " + name); return; }
			foreach (var go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null && !go.keep) DestroyNow(go);
			CurrentScene = name;
			building++;
			try { build(); }
			finally { building--; }
			if (building == 0) foreach (var go in objects.ToArray()) if (!go.destroyed && go.activeInHierarchy) Activate(go);
		}

		public static GameObject Prefab(GameObject go) { MakeAsset(go); return go; }

		/// <summary>
		/// A step always advances exactly 1/60 s of unscaled time, and that times timeScale of
		/// scaled time, whatever the wall clock does; in Unity the frame time follows the real time
		/// each frame takes.
		/// </summary>
		public static void Step()
		{
			inFrame = true;
			frame++;
			Time.frameDelta = 1f / 60f * Time.timeScale;
			Time.now += Time.frameDelta;
			Time.unscaled += 1.0 / 60.0;
			Time.unscaledDelta = 1f / 60f;
			Input.BeginFrame();
			RunStarts();
			fixedAccumulated += Time.frameDelta;
			while (Time.fixedDeltaTime > 0 && fixedAccumulated >= Time.fixedDeltaTime - 1e-6)
			{
				fixedAccumulated -= Time.fixedDeltaTime;
				Time.inFixed = true;
				Broadcast("FixedUpdate");
				Physics2D.Simulate(Time.fixedDeltaTime);
				Resume(w => w is WaitForFixedUpdate);
				Time.inFixed = false;
				RunStarts();
			}
			Broadcast("Update");
			Resume(null);
			RunStarts();
			Broadcast("LateUpdate");
			tap = pendingTap; typed = pendingTyped; pendingTap = null; pendingTyped = null;
			Gui.Clear();
			Broadcast("OnGUI");
			tap = null; typed = null;
			Resume(w => w is WaitForEndOfFrame);
			while (destroyQueue.Count > 0)
			{
				var list = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (var o in list) DestroyNow(o);
			}
			inFrame = false;
			Input.EndFrame();
			if (pendingScene != null) { var s = pendingScene; pendingScene = null; LoadScene(s); }
		}

		public static void Run(float seconds)
		{
			double end = Time.unscaled + seconds - 1e-6;
			while (Time.unscaled < end) Step();
		}

		public static void Reset()
		{
			// OnDestroy may create objects (a singleton's Instance): a few passes, then the rest is dropped as destroyed.
			for (int pass = 0; pass < 3 && objects.Count > 0; pass++)
				foreach (var go in objects.ToArray()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			foreach (var go in objects) { go.destroyed = true; foreach (var c in go.comps) c.destroyed = true; }
			objects.Clear(); destroyQueue.Clear(); coroutines.Clear(); resources.Clear(); toStart.Clear(); version++;
			PlayerPrefs.ints.Clear(); prefsFile = null;
			Input.held.Clear(); Input.EndFrame(); Input.nextDown.Clear(); Input.nextUp.Clear();
			Time.now = Time.unscaled = 0; Time.frameDelta = Time.unscaledDelta = 0; Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
			fixedAccumulated = 0; frame = 0; building = 0; inFrame = false;
			SetScreen(960, 640); Screen.fullScreen = false;
			pendingScene = null; CurrentScene = null;
			tap = pendingTap = null; typed = pendingTyped = null;
			Physics2D.contacts.Clear();
			Random.rng = new System.Random(0);
			Lines.Clear(); Gui.Clear();
		}

		public static string PrefsFile
		{
			get { return prefsFile; }
			set
			{
				prefsFile = value;
				if (value == null || !File.Exists(value)) return;
				PlayerPrefs.ints.Clear();
				foreach (var line in File.ReadAllLines(value))
				{
					int i = line.LastIndexOf('=');
					if (i > 0 && int.TryParse(line.Substring(i + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out var v))
						PlayerPrefs.ints[line.Substring(0, i)] = v;
				}
			}
		}

		// The stored PlayerPrefs by key (for the example's `prefs`).
		public static IEnumerable<KeyValuePair<string, int>> Prefs { get { return PlayerPrefs.ints.OrderBy(kv => kv.Key, StringComparer.Ordinal).ToList(); } }

		// A GameObject registered here is made an asset (a prefab), as Resources hold.
		public static void RegisterResource(string path, Object obj)
		{
			if (obj is GameObject go) MakeAsset(go);
			else if (string.IsNullOrEmpty(obj.name)) obj.name = path;
			resources[path] = obj;
		}

		public static void Press(KeyCode key) { if (Input.held.Add(key)) Input.nextDown.Add(key); }
		public static void Release(KeyCode key) { if (Input.held.Remove(key)) Input.nextUp.Add(key); }
		public static void Tap(float x, float y) { pendingTap = new Vector2(x, y); }
		public static void Type(string text) { pendingTyped = text; }
		public static void SetScreen(int w, int h) { screenWidth = w; screenHeight = h; }

		public static void Log(string line)
		{
			Console.Out.WriteLine(line);
			Lines.Add(line);
		}

		// ---- scene objects and messages ----
		internal static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed && g.activeInHierarchy).ToArray(); }

		internal static IEnumerable<Object> FindAll(Type type)
		{
			foreach (var go in Live())
			{
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (var c in go.comps.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		static readonly Dictionary<Type, Dictionary<string, Func<object, object, object>>> methods = new Dictionary<Type, Dictionary<string, Func<object, object, object>>>();
		// A message method by name, public or not, declared in the type or a base class, as a compiled call
		// (target, argument) -> result; null when there is none.
		internal static Func<object, object, object> Method(Type type, string name)
		{
			if (!methods.TryGetValue(type, out var table)) methods[type] = table = new Dictionary<string, Func<object, object, object>>();
			if (table.TryGetValue(name, out var found)) return found;
			MethodInfo m = null;
			for (var t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			if (m == null) return table[name] = null;
			var target = Expression.Parameter(typeof(object));
			var arg = Expression.Parameter(typeof(object));
			Expression call = Expression.Call(Expression.Convert(target, m.DeclaringType), m,
				m.GetParameters().Select(p => Expression.Convert(arg, p.ParameterType)));
			call = m.ReturnType == typeof(void) ? Expression.Block(call, Expression.Constant(null)) : (Expression)Expression.Convert(call, typeof(object));
			return table[name] = Expression.Lambda<Func<object, object, object>>(call, target, arg).Compile();
		}

		internal static void Send(Component c, string name, object arg = null)
		{
			var mb = c as MonoBehaviour;
			if (mb == null) return;
			var call = Method(c.GetType(), name);
			if (call != null) Call(mb, call, arg);
		}

		static void Call(Component c, Func<object, object, object> call, object arg)
		{
			try
			{
				if (call(c, arg) is IEnumerator e) StartCo((MonoBehaviour)c, e, null);
			}
			catch (Exception ex) { LogException(ex); }
		}

		static void LogException(Exception e)
		{
			// Only the exception's type, message and first stack line are logged, where Unity logs
			// the whole stack trace.
			var at = (e.StackTrace ?? "").Split('\n')[0].Trim();
			Log("Exception: " + e.GetType().Name + ": " + e.Message + " " + at);
		}

		// Lists of what runs each frame, rebuilt when something was added, enabled, activated or destroyed.
		static int version;
		static readonly Dictionary<string, (int, (Component, Func<object, object, object>)[])> running = new Dictionary<string, (int, (Component, Func<object, object, object>)[])>();
		static readonly Dictionary<Type, (int, IList)> actives = new Dictionary<Type, (int, IList)>();
		static readonly List<Component> toStart = new List<Component>();

		static void Broadcast(string name)
		{
			if (!running.TryGetValue(name, out var entry) || entry.Item1 != version)
			{
				var list = new List<(Component, Func<object, object, object>)>();
				foreach (var go in objects)
					foreach (var c in go.comps)
						if (c.live && c.started && c is MonoBehaviour && Method(c.GetType(), name) is Func<object, object, object> f) list.Add((c, f));
				running[name] = entry = (version, list.ToArray());
			}
			foreach (var (c, f) in entry.Item2) if (c.live) Call(c, f, null);
		}

		static void RunStarts()
		{
			while (toStart.Count > 0)
			{
				var list = toStart.ToArray();
				toStart.Clear();
				foreach (var c in list) if (c.live && !c.started) { c.started = true; version++; Send(c, "Start"); }
			}
		}

		// The components of type T on active scene objects.
		internal static List<T> Active<T>() where T : Component
		{
			if (actives.TryGetValue(typeof(T), out var entry) && entry.Item1 == version) return (List<T>)entry.Item2;
			var list = new List<T>();
			foreach (var go in objects)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var c in go.comps) if (c is T t) list.Add(t);
			actives[typeof(T)] = (version, list);
			return list;
		}

		// Sends the message to every MonoBehaviour of an active object, enabled or not (physics messages).
		internal static void SendAll(GameObject go, string name, object arg)
		{
			foreach (var c in go.comps.ToArray())
				if (!go.destroyed && go.activeInHierarchy && c.awoken && !c.destroyed) Send(c, name, arg);
		}

		// ---- activation ----
		static void Activate(GameObject go)
		{
			foreach (var c in go.comps.ToArray())
			{
				if (go.destroyed || !go.activeInHierarchy) return;
				if (!c.awoken) { c.awoken = true; Send(c, "Awake"); }
				Refresh(c);
			}
		}

		// OnEnable/OnDisable when a component's enabled-and-active state changes.
		internal static void Refresh(Component c)
		{
			bool on = c.awoken && !c.destroyed && c is Behaviour b && b.enabled && !c.go.asset && c.go.activeInHierarchy;
			if (on == c.live) return;
			c.live = on;
			version++;
			if (on && !c.started && c is MonoBehaviour) toStart.Add(c);
			Send(c, on ? "OnEnable" : "OnDisable");
		}

		internal static void Added(Component c)
		{
			version++;
			if (building > 0 || c.go.asset || !c.go.activeInHierarchy) return;
			c.awoken = true;
			Send(c, "Awake");
			Refresh(c);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			version++;
			if (building > 0 || go.asset || go.destroyed || was == go.activeInHierarchy) return;
			foreach (var g in Subtree(go))
			{
				if (was) { foreach (var c in g.comps.ToArray()) Refresh(c); StopCo(g); }
				else if (g.activeInHierarchy) Activate(g);
			}
		}

		internal static List<GameObject> Subtree(GameObject go)
		{
			var list = new List<GameObject> { go };
			for (int i = 0; i < list.Count; i++) foreach (var k in list[i].transform.kids) list.Add(k.go);
			return list;
		}

		internal static void MakeAsset(GameObject go)
		{
			version++;
			foreach (var g in Subtree(go))
			{
				g.asset = true;
				objects.Remove(g);
				foreach (var c in g.comps) Refresh(c);
				StopCo(g);
			}
		}

		// ---- Destroy ----
		internal static void QueueDestroy(Object o)
		{
			// Destroying a Transform is ignored here without a message, where Unity refuses it
			// with a logged error.
			if (!o || o is Transform) return;
			if (!(o is GameObject) && !(o is Component)) { o.destroyed = true; return; }
			var go = o as GameObject ?? ((Component)o).go;
			if (!go.asset) destroyQueue.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			version++;
			if (o is Component comp) { Kill(comp); comp.go.comps.Remove(comp); return; }
			var root = (GameObject)o;
			var all = Subtree(root);
			foreach (var g in all) foreach (var c in g.comps.ToArray()) Kill(c);
			foreach (var g in all) { g.destroyed = true; objects.Remove(g); StopCo(g); }
			if (root.transform.par != null) root.transform.par.kids.Remove(root.transform);
		}

		static void Kill(Component c)
		{
			if (c.live) { c.live = false; version++; Send(c, "OnDisable"); }
			if (c.awoken) Send(c, "OnDestroy");
			c.destroyed = true;
			if (c is MonoBehaviour mb) StopCo(mb, null);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original)
		{
			var src = original as GameObject ?? (original as Component)?.go;
			// Only a GameObject or a Component can be copied here; Unity's Instantiate also copies
			// other objects, such as a texture or a material.
			if (src == null) throw new ArgumentException("Instantiate needs a GameObject or a Component");
			var map = new Dictionary<Object, Object>();
			var root = CopyTree(src, null, map);
			version++;
			root.name = src.name + "(Clone)";
			root.transform.localPosition = src.transform.position;
			root.transform.localRotation = src.transform.rotation;
			foreach (var kv in map.ToArray())
				if (kv.Key is Component c && !(c is Transform)) CopyFields(c, kv.Value, map, 0);
			if (building == 0 && root.activeInHierarchy)
				foreach (var g in Subtree(root)) if (!g.destroyed && g.activeInHierarchy) Activate(g);
			return map[original];
		}

		static GameObject CopyTree(GameObject s, Transform parent, Dictionary<Object, Object> map)
		{
			var g = new GameObject(s.name) { tag = s.tag, layer = s.layer };
			g.self = s.self;
			var t = g.transform;
			map[s] = g; map[s.transform] = t;
			t.par = parent;
			if (parent != null) parent.kids.Add(t);
			t.localPosition = s.transform.localPosition;
			t.localRotation = s.transform.localRotation;
			t.localScale = s.transform.localScale;
			foreach (var c in s.comps)
			{
				if (c is Transform) continue;
				var n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.go = g;
				g.comps.Add(n);
				map[c] = n;
			}
			foreach (var k in s.transform.kids) CopyTree(k.go, t, map);
			return g;
		}

		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();
		// Unity's serialized fields: public or [SerializeField], not readonly or [NonSerialized], base classes too.
		static FieldInfo[] Serialized(Type type)
		{
			if (fieldCache.TryGetValue(type, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in Serialized(src.GetType()))
				if (CopyValue(f.GetValue(src), map, depth, out var v)) f.SetValue(dst, v);
		}

		// References into the copied tree point at the copies; arrays, lists and [Serializable] classes are copied.
		static bool CopyValue(object v, Dictionary<Object, Object> map, int depth, out object r)
		{
			r = v;
			if (v == null || v is string || v.GetType().IsValueType) return true;
			if (v is Object o) { if (map.TryGetValue(o, out var m)) r = m; return true; }
			if (depth > 7) return false;
			var type = v.GetType();
			if (v is Array a)
			{
				var n = Array.CreateInstance(type.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) if (CopyValue(a.GetValue(i), map, depth + 1, out var e)) n.SetValue(e, i);
				r = n;
				return true;
			}
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				var n = (IList)Activator.CreateInstance(type);
				foreach (var e in (IList)v) { CopyValue(e, map, depth + 1, out var x); n.Add(x); }
				r = n;
				return true;
			}
			if (type.IsSerializable && !type.FullName.StartsWith("System.") && !typeof(Delegate).IsAssignableFrom(type))
			{
				r = Activator.CreateInstance(type, true);
				CopyFields(v, r, map, depth + 1);
				return true;
			}
			return false;
		}

		// ---- coroutines ----
		internal static Coroutine StartCo(MonoBehaviour mb, IEnumerator routine, string name)
		{
			if (routine == null) return null;
			if (mb.go.asset || mb.destroyed || !mb.go.activeInHierarchy)
			{
				Log("Coroutine couldn't be started because the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb, routine = routine, name = name };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			co.lastFrame = frame;
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { LogException(e); more = false; }
			if (co.done) return; // stopped while it ran
			if (!more)
			{
				co.done = true;
				coroutines.Remove(co);
				if (co.waiter != null && !co.waiter.done) Advance(co.waiter);
				return;
			}
			co.wait = co.routine.Current;
			if (co.wait is WaitForSeconds w) co.until = Time.now + w.seconds;
			else if (co.wait is Coroutine sub) { if (sub.done) Advance(co); else sub.waiter = co; }
		}

		// Resumes the coroutines whose wait is over: kind selects fixed-step or end-of-frame waits, null the Update phase.
		static void Resume(Func<object, bool> kind)
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done) continue;
				var w = co.wait;
				bool due = kind != null ? kind(w)
					: w is WaitForSeconds ? Time.now >= co.until - 1e-6
					: !(w is WaitForFixedUpdate || w is WaitForEndOfFrame || w is Coroutine) && co.lastFrame < frame;
				if (due) Advance(co);
			}
		}

		internal static void StopCo(MonoBehaviour mb, string name)
		{
			foreach (var co in coroutines.ToArray())
				if (ReferenceEquals(co.owner, mb) && (name == null || co.name == name)) { co.done = true; coroutines.Remove(co); }
		}

		static void StopCo(GameObject go)
		{
			foreach (var co in coroutines.ToArray())
				if (ReferenceEquals(co.owner.go, go)) { co.done = true; coroutines.Remove(co); }
		}
	}
}
