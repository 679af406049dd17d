// Stands in for the Unity engine's player loop: lifecycle messages, coroutines, Invoke, Instantiate/Destroy,
// frame stepping (EngineHost, the host-facing entry), Time and Debug.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static void Reset() => Engine.Reset();
		public static void MakePrefab(GameObject root) { root.isPrefab = true; Engine.Sync(root); }
		public static void Step() => Engine.Step();
		public static void RunFrames(int n) { for (int i = 0; i < n; i++) Engine.Step(); }
		public static void RunSeconds(float s) => RunFrames((int)Math.Round(s * 60));
		public static IEnumerable<MonoBehaviour> AllBehaviours => Engine.behaviours.Where(b => !b.destroyed && !Engine.InPrefab(b.go)).ToArray();
		public static IEnumerable<GameObject> AllObjects => Engine.objects.Where(g => !g.destroyed && !Engine.InPrefab(g)).ToArray();
		public static void PressKey(KeyCode key) => Input.Queue(key);
		public static void AddTouch(Vector2 pos, TouchPhase phase) => Input.Queue(pos, phase);

		// Work the stand-ins run on other threads (backend calls, downloads). Each frame waits for it to end and,
		// where the game's continuations post back through Loom (posts), for that post, so a run is repeatable
		// however fast frames go.
		static readonly List<(System.Threading.Tasks.Task task, bool posts)> tracked = new List<(System.Threading.Tasks.Task, bool)>();
		public static T Track<T>(T task, bool posts = false) where T : System.Threading.Tasks.Task { lock (tracked) tracked.Add((task, posts)); return task; }

		internal static void Settle()
		{
			var clock = System.Diagnostics.Stopwatch.StartNew();
			bool awaiting = false;
			long graceFrom = -1;
			while (clock.ElapsedMilliseconds < 10000)
			{
				int open;
				lock (tracked)
				{
					awaiting |= tracked.Any(t => t.task.IsCompleted && t.posts);
					tracked.RemoveAll(t => t.task.IsCompleted);
					open = tracked.Count;
				}
				if (open == 0)
				{
					if (!awaiting || Loom.Pending) return;
					if (graceFrom < 0) graceFrom = clock.ElapsedMilliseconds;
					if (clock.ElapsedMilliseconds - graceFrom > 1500) return;
				}
				System.Threading.Thread.Sleep(1);
			}
		}
	}

	public static class Time
	{
		internal const double Frame = 1.0 / 60;
		internal static double gameTime, realTime;
		public static float timeScale { get; set; } = 1;
		/// <summary>
		/// A fixed 1/60 s times timeScale, not the measured frame time Unity gives. At timeScale
		/// 0.5 it is about 0.00833 every frame, however fast frames really run.
		/// </summary>
		public static float deltaTime => (float)(Frame * timeScale);
		/// <summary>
		/// Advances by exactly 1/60 per stepped frame, not with the wall clock as in Unity.
		/// </summary>
		public static float realtimeSinceStartup => (float)realTime;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Out.WriteLine(message);
		/// <summary>
		/// Prints to standard output exactly like Log, with none of the error marking Unity's
		/// console gives.
		/// </summary>
		public static void LogError(object message) => Log(message);
		/// <summary>
		/// Strips TargetInvocationException wrappers and prints one line with only the first stack
		/// frame, not the full trace Unity logs.
		/// </summary>
		public static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			string top = e.StackTrace?.Split('\n')[0].Trim();
			Log(e.GetType().Name + ": " + e.Message + (top != null ? "  (" + top + ")" : ""));
		}
	}

	internal sealed class Inv { internal MonoBehaviour owner; internal string name; internal double at; internal float rate; internal bool dead; }

	internal static class Engine
	{
		internal static long nextId;
		internal static int frame;
		static bool inStep;
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Camera> cameras = new List<Camera>();
		internal static List<MonoBehaviour> starts = new List<MonoBehaviour>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static List<Inv> invokes = new List<Inv>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		internal static void Reset()
		{
			behaviours.Clear(); objects.Clear(); cameras.Clear(); starts.Clear(); coroutines.Clear(); invokes.Clear();
			frame = 0; Time.gameTime = Time.realTime = 0; Time.timeScale = 1;
			Input.Clear(); PlayerPrefs.Load(); Application.Load(); Social.Reset(); Loom.Clear();
		}

		internal static MethodInfo Find(Type t, string name, int argc)
		{
			var key = (t, name, argc);
			lock (methods)
			{
				if (methods.TryGetValue(key, out var m)) return m;
				for (var k = t; k != null && m == null; k = k.BaseType)
					foreach (var x in k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (x.Name == name && x.GetParameters().Length == argc && !x.ContainsGenericParameters) { m = x; break; }
				return methods[key] = m;
			}
		}

		internal static object Call(object target, MethodInfo m, object[] args = null)
		{
			try { return m.Invoke(target, args); }
			catch (Exception e) { Debug.LogException(e); return null; }
		}

		static void Message(MonoBehaviour b, string name)
		{
			var m = Find(b.GetType(), name, 0);
			if (m == null) return;
			var r = Call(b, m);
			if (r is IEnumerator e && !b.destroyed) StartCo(b, e);
		}

		internal static bool Live(MonoBehaviour b) => !b.destroyed && b.go != null && b.go.activeInHierarchy;
		internal static bool InPrefab(GameObject g) { for (Transform t = g.tr; t != null; t = t.parentT) if (t.go.isPrefab) return true; return false; }

		internal static void Attach(GameObject g, Component c) { c.go = g; c.id = ++nextId; g.comps.Add(c); }

		internal static void Added(Component c)
		{
			if (c is Camera cam) cameras.Add(cam);
			if (!(c is MonoBehaviour b)) return;
			behaviours.Add(b);
			Activate(b);
		}

		// Brings every behaviour in the tree in line with its object's active state.
		internal static void Sync(GameObject root)
		{
			var list = new List<MonoBehaviour>();
			Collect(root, list);
			list.Sort((a, b) => a.id.CompareTo(b.id));
			foreach (var b in list) if (!Live(b)) { StopCos(b, c => true); if (b.on) { b.on = false; Message(b, "OnDisable"); } }
			foreach (var b in list) Activate(b);
		}

		static void Collect(GameObject g, List<MonoBehaviour> l)
		{
			foreach (var c in g.comps) if (c is MonoBehaviour b) l.Add(b);
			foreach (var k in g.tr.kids) Collect(k.go, l);
		}

		static void Activate(MonoBehaviour b)
		{
			if (!Live(b)) return;
			if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
			if (Live(b) && b.isEnabled && !b.on) TurnOn(b);
		}

		static void TurnOn(MonoBehaviour b)
		{
			b.on = true;
			if (!b.started && !b.startQueued) { b.startQueued = true; starts.Add(b); }
			Message(b, "OnEnable");
		}

		internal static void EnabledChanged(MonoBehaviour b)
		{
			if (!Live(b) || !b.awoken) return;
			if (b.isEnabled && !b.on) TurnOn(b);
			else if (!b.isEnabled && b.on) { b.on = false; Message(b, "OnDisable"); }
		}

		/// <summary>
		/// Destruction happens at once here, while Unity defers Destroy until after the current
		/// Update loop. No OnDestroy message is ever sent, unlike Unity.
		/// </summary>
		internal static void Destroy(Object o)
		{
			if (o is null || o.destroyed) return;
			if (o is GameObject g)
			{
				var list = new List<MonoBehaviour>();
				Collect(g, list);
				foreach (var b in list) Kill(b);
				g.tr.parentT?.kids.Remove(g.tr);
				g.tr.parentT = null;
				MarkDestroyed(g);
			}
			else if (o is Transform) Debug.LogError("Can't destroy Transform component of '" + o.name + "'.");
			else if (o is Component c)
			{
				if (c is MonoBehaviour b) Kill(b);
				c.go.comps.Remove(c);
				c.destroyed = true;
				if (c is Camera cam) cameras.Remove(cam);
			}
			else o.destroyed = true;
		}

		static void MarkDestroyed(GameObject g)
		{
			g.destroyed = true;
			objects.Remove(g);
			foreach (var c in g.comps) { c.destroyed = true; if (c is Camera cam) cameras.Remove(cam); }
			foreach (var k in g.tr.kids) MarkDestroyed(k.go);
		}

		static void Kill(MonoBehaviour b)
		{
			StopCos(b, c => true);
			CancelInvokes(b, null);
			if (b.on) { b.on = false; Message(b, "OnDisable"); }
			b.destroyed = true;
			behaviours.Remove(b);
		}

		// ---- Instantiate: clone the tree, then point fields inside the tree at the clone's own objects.
		internal static Object Clone(Object original, Transform parent)
		{
			GameObject g = original is GameObject og ? og : (original as Component)?.go;
			if (g == null) { var o = original.CloneRaw(); o.destroyed = false; return o; }
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var root = CloneTree(g, map);
			root.name = g.name + "(Clone)";
			foreach (var c in map.Values.OfType<Component>().ToArray()) RemapFields(c, map);
			if (parent != null) root.tr.SetParent(parent, false); else Sync(root);
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject g, Dictionary<object, object> map)
		{
			var n = (GameObject)g.CloneRaw();
			n.comps = new List<Component>(); n.isPrefab = false; n.destroyed = false;
			objects.Add(n);
			map[g] = n;
			foreach (var c in g.comps)
			{
				var k = (Component)c.CloneRaw();
				k.go = n; k.id = ++nextId; k.destroyed = false;
				n.comps.Add(k);
				map[c] = k;
				if (k is RectTransform t) { t.kids = new List<Transform>(); t.parentT = null; n.tr = t; }
				if (k is MonoBehaviour b) { b.awoken = b.on = b.started = b.startQueued = false; behaviours.Add(b); }
				if (k is Camera cam) cameras.Add(cam);
			}
			foreach (var kid in g.tr.kids)
			{
				var nc = CloneTree(kid.go, map);
				nc.tr.parentT = n.tr;
				n.tr.kids.Add(nc.tr);
			}
			return n;
		}

		/// <summary>
		/// Only references held directly in a field, in an array or in a List&lt;T&gt; are pointed
		/// at the clone's objects. References inside nested objects or struct fields keep pointing
		/// at the original's objects, whereas Unity remaps them anywhere in serialized data.
		/// </summary>
		static void RemapFields(Component c, Dictionary<object, object> map)
		{
			for (var t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Transform); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.FieldType.IsValueType) continue;
					var v = f.GetValue(c);
					var nv = Remap(v, map);
					if (!ReferenceEquals(v, nv)) f.SetValue(c, nv);
				}
		}

		static object Remap(object v, Dictionary<object, object> map)
		{
			switch (v)
			{
				case null: return null;
				case Object o: return map.TryGetValue(o, out var n) ? n : o;
				case Array a:
					var na = (Array)a.Clone();
					for (int i = 0; i < a.Length; i++) na.SetValue(Remap(a.GetValue(i), map), i);
					return na;
				case IList l when v.GetType().IsGenericType && v.GetType().GetGenericTypeDefinition() == typeof(List<>):
					var nl = (IList)Activator.CreateInstance(v.GetType());
					foreach (var x in l) nl.Add(Remap(x, map));
					return nl;
				default: return v;
			}
		}

		// ---- Coroutines
		internal static Coroutine StartCo(MonoBehaviour b, IEnumerator e)
		{
			if (e == null) return null;
			if (!Live(b)) { Debug.LogError("Coroutine couldn't be started because the the game object '" + b.name + "' is inactive!"); return null; }
			var c = new Coroutine { owner = b, routine = e };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			c.running = true;
			try
			{
				while (!c.done)
				{
					bool more;
					try { more = c.routine.MoveNext(); } catch (Exception x) { Debug.LogException(x); more = false; }
					if (c.done) return;
					if (!more) { Finish(c); return; }
					object y = c.routine.Current;
					c.wait = y; c.waitFrame = inStep ? frame : frame - 1; c.child = null;
					if (y is Coroutine sub)
					{
						if (sub.done) continue;
						sub.waiters.Add(c);
						return;
					}
					if (y is IEnumerator ie)
					{
						var s = new Coroutine { owner = c.owner, routine = ie };
						coroutines.Add(s);
						s.waiters.Add(c); c.wait = s; c.child = s;
						Advance(s);
						if (s.done) continue;
						return;
					}
					if (y is WaitForSeconds w) c.until = Time.gameTime + w.seconds;
					return;
				}
			}
			finally { c.running = false; }
		}

		static void Finish(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
			foreach (var w in c.waiters) if (!w.done && !w.running && w.wait == c) Advance(w);
		}

		internal static void StopCos(MonoBehaviour b, Func<Coroutine, bool> which)
		{
			foreach (var c in coroutines.ToArray()) if (c.owner == (object)b && !c.done && which(c)) Stop(c);
		}

		static void Stop(Coroutine c)
		{
			c.done = true;
			coroutines.Remove(c);
			if (c.child != null && !c.child.done) Stop(c.child);
		}

		static bool Ready(Coroutine c)
		{
			if (c.running || c.done || frame <= c.waitFrame) return false;
			switch (c.wait)
			{
				case WaitForEndOfFrame _: case Coroutine _: return false;
				case WaitForSeconds _: return Time.gameTime >= c.until - 1e-6;
				case WWW w: return w.isDone;
				default: return true;
			}
		}

		// ---- Invoke
		internal static void AddInvoke(MonoBehaviour b, string name, float time, float rate) =>
			invokes.Add(new Inv { owner = b, name = name, at = Time.gameTime + time, rate = rate });

		internal static void CancelInvokes(MonoBehaviour b, string name)
		{
			foreach (var i in invokes) if (i.owner == (object)b && (name == null || i.name == name)) i.dead = true;
			invokes.RemoveAll(i => i.dead);
		}

		// ---- One frame
		internal static void Step()
		{
			inStep = true;
			Input.BeginFrame();
			EngineHost.Settle();
			for (int guard = 0; starts.Count > 0 && guard < 100; guard++)
			{
				var batch = starts.ToArray();
				starts.Clear();
				foreach (var b in batch)
				{
					b.startQueued = false;
					if (b.started || !Live(b) || !b.isEnabled) continue;
					b.started = true;
					Message(b, "Start");
				}
			}
			Loom.Drain();
			// Update is the only per-frame message here, so FixedUpdate and LateUpdate, which
			// Unity also calls, never run.
			Each("Update");
			foreach (var i in invokes.ToArray())
			{
				if (i.dead || i.owner.destroyed || Time.gameTime + 1e-6 < i.at) continue;
				if (i.rate > 0) i.at += i.rate; else { i.dead = true; invokes.Remove(i); }
				var m = Find(i.owner.GetType(), i.name, 0);
				if (m == null) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.name + " couldn't be called.");
				else Call(i.owner, m);
			}
			foreach (var c in coroutines.ToArray()) if (Ready(c)) Advance(c);
			foreach (var c in coroutines.ToArray()) if (!c.done && !c.running && c.wait is WaitForEndOfFrame) Advance(c);
			inStep = false;
			frame++;
			Time.gameTime += Time.Frame * Time.timeScale;
			Time.realTime += Time.Frame;
			Input.EndFrame();
		}

		static void Each(string message)
		{
			foreach (var b in behaviours.ToArray())
			{
				if (!b.started || !b.on || !b.isEnabled || !Live(b)) continue;
				var m = Find(b.GetType(), message, 0);
				if (m != null) Call(b, m);
			}
		}
	}
}
