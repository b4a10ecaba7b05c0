// Stand-in for Unity's player loop (UnityEngine): the host's handle on the headless engine. Fixed frames of FrameSeconds,
// no real waiting. Each frame: FixedUpdate steps, Start for new components, Update, LateUpdate, Invoke timers,
// coroutines, frame hooks, the RunOnMainThread queue, OnGUI, end-of-frame coroutines, then the deferred Destroys.
// Messages (Awake, OnEnable, Start, Update, ...) are called by name through reflection, public or private, as Unity does.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public const float FrameSeconds = 1f / 30f;

		// Everything logged through Debug: "Log: ...", "Warning: ...", "Error: ...".
		public static readonly List<string> Log = new List<string>();

		// When true (the default), AddComponent gives the component's empty inspector references blank placeholders.
		public static bool AutoFillReferences = true;

		// The Resources folder; null means <AppContext.BaseDirectory>/Resources.
		public static string ResourcesFolder;

		// Raised by Reset after the engine's own state is cleared, for the other stand-ins' static state.
		public static event Action OnReset;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<InvokeTimer> invokes = new List<InvokeTimer>();
		static readonly List<Action> hooks = new List<Action>();
		static readonly ConcurrentQueue<Action> mainQueue = new ConcurrentQueue<Action>();
		static readonly List<KeyValuePair<Object, double>> destroyQueue = new List<KeyValuePair<Object, double>>();
		static readonly HashSet<Object> dying = new HashSet<Object>();

		internal static double time, unscaledTime, fixedAccum;
		internal static int frameCount;
		internal static bool inFixedUpdate;
		internal static float timeScale = 1f, fixedDeltaTime = 0.02f;
		const double Eps = 1e-6;

		class InvokeTimer
		{
			public MonoBehaviour owner;
			public string name;
			public double due;
			public float rate;
			public bool cancelled;
		}

		// ---- the host's side ----

		public static void SetDataFolder(string path) => Application.SetDataFolder(path);

		// Runs whole frames covering the given seconds (at least one frame for any positive time).
		public static void Step(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / (double)FrameSeconds - 1e-4);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void AddFrameHook(Action hook) { if (hook != null) hooks.Add(hook); }
		public static void RemoveFrameHook(Action hook) => hooks.Remove(hook);

		// Thread-safe: the action runs on the engine's thread during the next frame.
		public static void RunOnMainThread(Action a) { if (a != null) mainQueue.Enqueue(a); }

		// Sends a message (OnApplicationFocus, OnApplicationPause, OnApplicationQuit, ...) to every awake script of the active objects.
		public static void SendToAll(string message, object arg = null)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.awakened && mb.owner.activeInHierarchy)
					CallMessage(mb, message, arg, arg != null);
		}

		// A blank asset of the given type named name: for GameObject (or a component type) an inactive prefab
		// (carrying that component), for art types (Sprite, AudioClip, ...) a new instance; null for abstract types.
		public static Object Placeholder(Type type, string name)
		{
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				var prefab = new GameObject(name);
				prefab.isTemplate = true;
				if (!typeof(Component).IsAssignableFrom(type)) return prefab;
				if (type.IsAbstract) return null;
				return prefab.AddComponent(type);
			}
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			var art = (Object)Activator.CreateInstance(type, true);
			art.name = name;
			return art;
		}

		// Gives a component's still-empty inspector references their placeholders (see References).
		public static void FillReferences(Component c) => References.Fill(c);

		public static void Reset()
		{
			foreach (GameObject g in objects)
			{
				g.destroyed = true;
				foreach (Component c in g.components) c.destroyed = true;
			}
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			hooks.Clear();
			while (mainQueue.TryDequeue(out _)) { }
			destroyQueue.Clear();
			dying.Clear();
			time = unscaledTime = fixedAccum = 0;
			frameCount = 0;
			inFixedUpdate = false;
			timeScale = 1f;
			fixedDeltaTime = 0.02f;
			lock (Log) Log.Clear();
			AutoFillReferences = true;
			ResourcesFolder = null;
			Resources.ClearCache();
			PlayerPrefs.ClearCache();
			Application.ResetState();
			// Reseeds with 0 on every Reset, so random sequences repeat from run to run, whereas
			// Unity starts its generator from a varying seed.
			Random.InitState(0);
			OnReset?.Invoke();
		}

		// Finds a type by simple or full name in the loaded assemblies (and those they reference), preferring components.
		public static Type FindType(string name)
		{
			lock (typeCache)
			{
				if (typeCache.TryGetValue(name, out Type cached)) return cached;
				Type found = null;
				foreach (Assembly a in AllAssemblies())
				{
					Type[] types;
					try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = Array.FindAll(e.Types, t => t != null); }
					foreach (Type t in types)
						if (t.FullName == name || t.Name == name)
						{
							if (found == null || (!typeof(Component).IsAssignableFrom(found) && typeof(Component).IsAssignableFrom(t))) found = t;
							if (t.FullName == name) { found = t; break; }
						}
				}
				if (found != null) typeCache[name] = found;
				return found;
			}
		}
		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();

		static List<Assembly> AllAssemblies()
		{
			var seen = new Dictionary<string, Assembly>();
			var queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
			while (queue.Count > 0)
			{
				Assembly a = queue.Dequeue();
				string n = a.GetName().Name;
				if (seen.ContainsKey(n)) continue;
				seen[n] = a;
				if (n.StartsWith("System") || n.StartsWith("Microsoft") || n == "mscorlib" || n == "netstandard") continue;
				foreach (AssemblyName r in a.GetReferencedAssemblies())
					if (!seen.ContainsKey(r.Name))
						try { queue.Enqueue(Assembly.Load(r)); } catch (Exception) { }
			}
			return new List<Assembly>(seen.Values);
		}

		// ---- the frame ----

		static void Frame()
		{
			frameCount++;
			unscaledTime = frameCount * (1.0 / 30.0);
			time += (1.0 / 30.0) * timeScale;

			fixedAccum += (1.0 / 30.0) * timeScale;
			// With the 1/30 s frame and the 0.02 s step, FixedUpdate runs 1, 2, 2 times over three
			// frames, five steps per 0.1 s. There is no cap like Unity's Time.maximumDeltaTime, so
			// a large timeScale runs every owed step in one frame.
			while (fixedDeltaTime > 0 && fixedAccum + Eps >= fixedDeltaTime)
			{
				fixedAccum -= fixedDeltaTime;
				inFixedUpdate = true;
				try { ForEachRunning("FixedUpdate"); } finally { inFixedUpdate = false; }
				ResumeCoroutines(Phase.Fixed);
			}

			// Start runs only after this frame's FixedUpdate steps, and ForEachRunning skips
			// unstarted scripts, so a new script gets its first FixedUpdate a frame later; Unity
			// calls Start before the first FixedUpdate.
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && !mb.started && mb.awakened && mb.isActiveAndEnabled)
				{
					mb.started = true;
					if (CallMessage(mb, "Start") is IEnumerator e) StartCoroutine(mb, e, "Start");
				}
			ForEachRunning("Update");
			ForEachRunning("LateUpdate");
			RunInvokes();
			// Coroutines waiting on null or WaitForSeconds resume here, after LateUpdate and the
			// Invoke timers; Unity resumes them after Update and before LateUpdate.
			ResumeCoroutines(Phase.Normal);
			foreach (Action h in hooks.ToArray())
				try { h(); } catch (Exception e) { Debug.LogException(e); }
			for (int n = mainQueue.Count; n > 0 && mainQueue.TryDequeue(out Action a); n--)
				try { a(); } catch (Exception e) { Debug.LogException(e); }
			// Called once per frame with no event, whereas Unity calls OnGUI several times a
			// frame, at least for layout and repaint, and once per input event.
			ForEachRunning("OnGUI");
			ResumeCoroutines(Phase.EndOfFrame);

			// Objects queued by Destroy stay alive through OnGUI and the end-of-frame coroutines
			// and go only here; Unity destroys them before rendering, so before WaitForEndOfFrame
			// resumes.
			foreach (var d in destroyQueue.ToArray())
				if (time + Eps >= d.Value)
				{
					destroyQueue.Remove(d);
					DestroyNow(d.Key);
				}
			objects.RemoveAll(g => g.destroyed);
			behaviours.RemoveAll(b => b.destroyed);
		}

		static void ForEachRunning(string message)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (!mb.destroyed && mb.started && mb.isActiveAndEnabled && HasMessage(mb, message))
					CallMessage(mb, message);
		}

		// ---- objects ----

		internal static void Register(GameObject g) => objects.Add(g);
		internal static void Register(Component c) { if (c is MonoBehaviour mb) behaviours.Add(mb); }

		internal static IEnumerable<GameObject> LiveObjects()
		{
			foreach (GameObject g in objects.ToArray()) if (!g.destroyed) yield return g;
		}

		internal static IEnumerable<Object> SceneObjects(Type type)
		{
			foreach (GameObject g in LiveObjects())
			{
				if (!g.activeInHierarchy) continue;
				if (type.IsInstanceOfType(g)) yield return g;
				foreach (Component c in g.components.ToArray()) if (type.IsInstanceOfType(c)) yield return c;
			}
		}

		// The object and all its descendants, parents before children.
		internal static List<GameObject> Subtree(GameObject root)
		{
			var list = new List<GameObject>();
			void Walk(Transform t) { list.Add(t.owner); foreach (Transform c in t.children) Walk(c); }
			Walk(root.transform);
			return list;
		}

		// Runs a change of activity or parenting and sends Awake/OnEnable/OnDisable where activeInHierarchy changed.
		internal static void ChangeHierarchy(GameObject root, Action change)
		{
			List<GameObject> sub = Subtree(root);
			var was = new bool[sub.Count];
			for (int i = 0; i < sub.Count; i++) was[i] = sub[i].activeInHierarchy;
			change();
			for (int i = 0; i < sub.Count; i++)
			{
				GameObject g = sub[i];
				if (g.destroyed || g.activeInHierarchy == was[i]) continue;
				bool now = !was[i];
				foreach (Component c in g.components.ToArray())
				{
					if (g.activeInHierarchy != now) break;
					if (now) Activate(c); else Deactivate(c);
				}
			}
		}

		internal static void Activate(Component c)
		{
			if (!(c is MonoBehaviour mb) || c.destroyed) return;
			if (!c.awakened)
			{
				c.awakened = true;
				CallMessage(c, "Awake");
			}
			if (mb.m_enabled && !c.destroyed && c.owner.activeInHierarchy) CallMessage(c, "OnEnable");
		}

		static void Deactivate(Component c)
		{
			if (!(c is MonoBehaviour mb) || c.destroyed) return;
			if (mb.awakened && mb.m_enabled) CallMessage(c, "OnDisable");
			StopCoroutines(mb, co => true);
		}

		internal static void QueueDestroy(Object obj, float t) => destroyQueue.Add(new KeyValuePair<Object, double>(obj, time + Math.Max(0f, t)));

		internal static void DestroyNow(Object o)
		{
			if (Object.IsNull(o) || !dying.Add(o)) return;
			try
			{
				if (o is GameObject go)
				{
					List<GameObject> sub = Subtree(go);
					var active = sub.FindAll(g => g.activeInHierarchy);
					foreach (GameObject g in active)
						foreach (Component c in g.components.ToArray())
							if (c is MonoBehaviour mb && mb.awakened && mb.m_enabled && !c.destroyed) CallMessage(c, "OnDisable");
					foreach (GameObject g in sub)
						foreach (Component c in g.components.ToArray())
							if (c.awakened && !c.destroyed) CallMessage(c, "OnDestroy");
					go.transform.SetParentRaw(null);
					foreach (GameObject g in sub)
					{
						g.destroyed = true;
						foreach (Component c in g.components) Kill(c);
					}
				}
				else if (o is Transform)
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
				else if (o is Component c)
				{
					if (c is MonoBehaviour mb && mb.awakened && mb.m_enabled && c.owner.activeInHierarchy) CallMessage(c, "OnDisable");
					if (c.awakened) CallMessage(c, "OnDestroy");
					c.owner.components.Remove(c);
					Kill(c);
				}
				else o.destroyed = true;
			}
			finally { dying.Remove(o); }
		}

		static void Kill(Component c)
		{
			c.destroyed = true;
			if (c is MonoBehaviour mb)
			{
				StopCoroutines(mb, co => true);
				foreach (InvokeTimer t in invokes) if (t.owner == (object)mb) t.cancelled = true;
			}
		}

		// ---- messages ----

		static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

		static MethodInfo[] Candidates(Type type, string name)
		{
			lock (methodCache)
			{
				if (methodCache.TryGetValue((type, name), out MethodInfo[] found)) return found;
				var list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
					&& t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1 && !m.IsGenericMethodDefinition
							&& !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
							list.Add(m);
				found = list.ToArray();
				methodCache[(type, name)] = found;
				return found;
			}
		}

		internal static bool HasMessage(object target, string name) => Candidates(target.GetType(), name).Length > 0;

		// Calls the named method (no parameter, or one parameter given the argument converted); returns its result.
		internal static object CallMessage(object target, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo[] ms = Candidates(target.GetType(), name);
			if (ms.Length == 0) return null;
			MethodInfo chosen = null;
			object[] args = null;
			if (hasArg)
			{
				foreach (MethodInfo m in ms)
				{
					ParameterInfo[] ps = m.GetParameters();
					if (ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg)))
					{ chosen = m; args = new[] { arg }; break; }
				}
				if (chosen == null)
					foreach (MethodInfo m in ms)
					{
						ParameterInfo[] ps = m.GetParameters();
						if (ps.Length == 1 && TryConvert(arg, ps[0].ParameterType, out object v)) { chosen = m; args = new[] { v }; break; }
					}
			}
			if (chosen == null) chosen = Array.Find(ms, m => m.GetParameters().Length == 0);
			if (chosen == null)
			{
				chosen = ms[0];
				Type pt = chosen.GetParameters()[0].ParameterType;
				if (hasArg)
				{
					Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": the argument does not convert to " + pt.Name);
					return null;
				}
				args = new[] { pt.IsValueType ? Activator.CreateInstance(pt) : null };
			}
			try { return chosen.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { Debug.LogException(e); }
			return null;
		}

		static bool TryConvert(object arg, Type type, out object value)
		{
			value = null;
			try
			{
				if (arg == null) { value = type.IsValueType ? Activator.CreateInstance(type) : null; return true; }
				if (type.IsInstanceOfType(arg)) { value = arg; return true; }
				if (type.IsEnum)
				{
					value = arg is string s ? Enum.Parse(type, s, true) : Enum.ToObject(type, Convert.ToInt64(arg, CultureInfo.InvariantCulture));
					return true;
				}
				if (type == typeof(string)) { value = Convert.ToString(arg, CultureInfo.InvariantCulture); return true; }
				if (arg is IConvertible && typeof(IConvertible).IsAssignableFrom(type))
				{
					value = Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
					return true;
				}
				if (arg is Vector2 v2 && type == typeof(Vector3)) { value = (Vector3)v2; return true; }
				if (arg is Vector3 v3 && type == typeof(Vector2)) { value = (Vector2)v3; return true; }
			}
			catch (Exception) { }
			return false;
		}

		// ---- Invoke timers ----

		internal static void AddInvoke(MonoBehaviour mb, string name, float delay, float rate) =>
			invokes.Add(new InvokeTimer { owner = mb, name = name, due = time + Math.Max(0f, delay), rate = rate });

		internal static void CancelInvoke(MonoBehaviour mb, string name)
		{
			foreach (InvokeTimer t in invokes)
				if (t.owner == (object)mb && (name == null || t.name == name)) t.cancelled = true;
		}

		internal static bool IsInvoking(MonoBehaviour mb, string name) =>
			invokes.Exists(t => !t.cancelled && t.owner == (object)mb && (name == null || t.name == name));

		static void RunInvokes()
		{
			foreach (InvokeTimer t in invokes.ToArray())
			{
				if (t.cancelled || t.owner.destroyed || time + Eps < t.due) continue;
				if (t.rate > 0f) t.due += t.rate; else t.cancelled = true;
				if (!Array.Exists(Candidates(t.owner.GetType(), t.name), m => m.GetParameters().Length == 0))
					Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.name + " couldn't be called.");
				else CallMessage(t.owner, t.name);
			}
			invokes.RemoveAll(t => t.cancelled || t.owner.destroyed);
		}

		// ---- coroutines ----

		enum Phase { Normal, Fixed, EndOfFrame }
		static Phase currentPhase = Phase.Normal;

		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine, string methodName)
		{
			if (routine == null) return null;
			if (mb.destroyed || !mb.owner.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine(mb, routine, methodName);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb, Predicate<Coroutine> which)
		{
			foreach (Coroutine co in coroutines)
				if (co.owner == (object)mb && which(co)) co.done = true;
		}

		// Runs the coroutine until it yields something to wait for (a yielded IEnumerator runs nested).
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (co.done) return;
				if (!moved)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { co.stack.Push(nested); continue; }
				if (y is CustomYieldInstruction cy && !cy.keepWaiting) continue;
				co.wait = y;
				co.waitFrame = frameCount;
				co.waitPhase = (int)currentPhase;
				if (y is WaitForSeconds ws) co.waitUntil = time + ws.seconds;
				return;
			}
		}

		static bool Ready(Coroutine co, Phase phase)
		{
			object w = co.wait;
			if (phase == Phase.Fixed) return w is WaitForFixedUpdate && (co.waitFrame < frameCount || co.waitPhase != (int)Phase.Fixed);
			if (phase == Phase.EndOfFrame) return w is WaitForEndOfFrame;
			if (w is WaitForEndOfFrame || w is WaitForFixedUpdate) return false;
			if (w is Coroutine other) return other.done;
			if (co.waitFrame >= frameCount) return false;
			switch (w)
			{
				case null: return true;
				case WaitForSeconds _: return time + Eps >= co.waitUntil;
				case CustomYieldInstruction c: return !c.keepWaiting;
				case AsyncOperation a: return a.isDone;
			}
			// Any other yielded object is polled through a bool isDone property until it is true,
			// and one without such a property resumes a frame later; Unity waits one frame for any
			// yielded object it does not recognise.
			PropertyInfo isDone = w.GetType().GetProperty("isDone", typeof(bool));
			return isDone == null || (bool)isDone.GetValue(w);
		}

		static void ResumeCoroutines(Phase phase)
		{
			Phase old = currentPhase;
			currentPhase = phase;
			try
			{
				foreach (Coroutine co in coroutines.ToArray())
				{
					if (co.done) continue;
					if (co.owner.destroyed) { co.done = true; continue; }
					bool ready;
					try { ready = Ready(co, phase); }
					catch (Exception e) { Debug.LogException(e); co.done = true; continue; }
					if (ready) Advance(co);
				}
			}
			finally { currentPhase = old; }
			coroutines.RemoveAll(c => c.done);
		}
	}
}
