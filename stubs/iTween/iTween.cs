// Stand-in for iTween (global class): the static tween calls the scripts make, driven by a Hashtable
// of arguments ("time", "delay", "x"/"y"/"z", "position", "scale", "amount", "easetype",
// "looptype", "islocal", "from"/"to", "onupdate", "oncomplete", ...). Tweens run on the frame loop
// through one frame hook (Engine.AddFrameHook); "onupdate" and "oncomplete" name methods called
// by SendMessage on their target object (or "onupdatetarget"/"oncompletetarget").
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Tweens are kept in one static list and stepped by a single frame hook. In iTween, each tween is
/// instead an iTween MonoBehaviour added to its target object. A job here reads its start values
/// only once its delay runs out, and it then ends any running job of the same kind on that object.
/// </summary>
public class iTween
{
	public enum EaseType
	{
		/// <summary>
		/// iTween has more ease types than these, such as spring, bounce, elastic and easeInQuart.
		/// A "looptype" or "easetype" naming one of those is not known here.
		/// </summary>
		easeInQuad, easeOutQuad, easeInOutQuad,
		easeInCubic, easeOutCubic, easeInOutCubic,
		easeInSine, easeOutSine, easeInOutSine,
		easeInExpo, easeOutExpo, easeInOutExpo,
		linear, punch
	}

	public enum LoopType { none, loop, pingPong }

	private enum Kind { Move, MoveAdd, Rotate, Scale, PunchScale, Shake, Color, Value }

	private class Job
	{
		public GameObject target;
		public Kind kind;
		public Hashtable args;
		public float time;
		public float delay;
		public float elapsed;
		public string ease;
		public LoopType loop;
		public bool backwards;
		public bool started;
		public bool done;
		public bool local;
		// per axis: which of x, y, z are set by the call
		public bool[] axes = new bool[3];
		public Vector3 from, to, amount;
		public Color colorFrom, colorTo;
		public object valueFrom, valueTo;
	}

	private static readonly List<Job> jobs = new List<Job>();
	private static readonly Action hook = Update;
	private static bool inHook;

	static iTween()
	{
		// Engine.Reset destroys every object: their tweens go with them
		Engine.OnReset += () => jobs.Clear();
	}

	// ---- argument table ----

	public static Hashtable Hash(params object[] args)
	{
		// With an odd count of arguments, the last one is dropped and a table is still returned.
		// iTween instead logs an error and returns null.
		Hashtable table = new Hashtable(args.Length / 2);
		for (int i = 0; i + 1 < args.Length; i += 2)
			table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
		return table;
	}

	// ---- the tweens ----

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void MoveAdd(GameObject target, Hashtable args) { Launch(target, Kind.MoveAdd, args); }
	public static void RotateTo(GameObject target, Hashtable args) { Launch(target, Kind.Rotate, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, Kind.PunchScale, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.Shake, args); }
	public static void ColorTo(GameObject target, Hashtable args) { Launch(target, Kind.Color, args); }
	public static void FadeTo(GameObject target, Hashtable args) { Launch(target, Kind.Color, args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

	/// <summary>Stops every tween of the object where it stands.</summary>
	public static void Stop(GameObject target)
	{
		foreach (Job j in jobs)
		{
			if (ReferenceEquals(j.target, target))
				j.done = true;
		}
		if (!inHook)
			jobs.RemoveAll(j => j.done);
	}

	private static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		if (target == null)
			return;
		args = Lower(args);
		Job j = new Job();
		j.target = target;
		j.kind = kind;
		j.args = args;
		// Only "time" sets a tween's length here. iTween's "speed", "ignoretimescale", "onstart",
		// "path", "looktarget" and "orienttopath" arguments are never read.
		j.time = args.ContainsKey("time") ? Num(args["time"]) : 1f;
		j.delay = args.ContainsKey("delay") ? Num(args["delay"]) : 0f;
		j.ease = args.ContainsKey("easetype") ? args["easetype"].ToString() : (kind == Kind.PunchScale || kind == Kind.Shake ? "linear" : "easeOutExpo");
		j.loop = args.ContainsKey("looptype") ? (LoopType)Enum.Parse(typeof(LoopType), args["looptype"].ToString(), true) : LoopType.none;
		j.local = args.ContainsKey("islocal") && Convert.ToBoolean(args["islocal"]);
		if (!inHook)
			jobs.RemoveAll(x => x.done || x.target == null);
		jobs.Add(j);
		TweenPaint.EnsureHook(hook, inHook);
	}

	private static Hashtable Lower(Hashtable args)
	{
		Hashtable table = new Hashtable();
		if (args != null)
		{
			foreach (DictionaryEntry e in args)
				table[e.Key.ToString().ToLowerInvariant()] = e.Value;
		}
		return table;
	}

	private static float Num(object o)
	{
		return Convert.ToSingle(o);
	}

	// ---- frame loop ----

	private static void Update()
	{
		inHook = true;
		try
		{
			float dt = Time.deltaTime;
			foreach (Job j in jobs.ToArray())
			{
				if (!j.done)
					Step(j, dt);
			}
			jobs.RemoveAll(j => j.done);
		}
		finally
		{
			inHook = false;
		}
	}

	private static void Step(Job j, float dt)
	{
		if (j.target == null)
		{
			j.done = true;
			return;
		}
		if (!j.started)
		{
			if (j.delay > 0f)
			{
				j.delay -= dt;
				if (j.delay > 0f)
					return;
				dt = -j.delay;
			}
			// a newer tween of the same kind takes over the object
			foreach (Job other in jobs)
			{
				if (other != j && other.started && !other.done && other.kind == j.kind && ReferenceEquals(other.target, j.target))
					other.done = true;
			}
			j.started = true;
			Begin(j);
		}
		j.elapsed += dt;
		bool finished = false;
		while (!finished && (j.time <= 0f || j.elapsed >= j.time))
		{
			if (j.loop == LoopType.none || j.time <= 0f)
				finished = true;
			else
			{
				j.elapsed -= j.time;
				if (j.loop == LoopType.pingPong)
					j.backwards = !j.backwards;
			}
		}
		float t = finished ? 1f : Mathf.Clamp01(j.elapsed / j.time);
		if (j.backwards)
			t = 1f - t;
		Apply(j, t, finished);
		if (finished)
		{
			j.done = true;
			Call(j, "oncomplete", j.args.ContainsKey("oncompleteparams") ? j.args["oncompleteparams"] : null);
		}
	}

	private static Transform Tr(Job j) { return j.target.transform; }

	private static Vector3 Axes(Job j, Vector3 current, string vectorKey)
	{
		Hashtable a = j.args;
		Vector3 v = current;
		if (vectorKey != null && a.ContainsKey(vectorKey))
		{
			object o = a[vectorKey];
			if (o is Transform)
				v = vectorKey == "position" ? ((Transform)o).position : ((Transform)o).localScale;
			else
				v = (Vector3)o;
			j.axes[0] = j.axes[1] = j.axes[2] = true;
		}
		if (a.ContainsKey("x")) { v.x = Num(a["x"]); j.axes[0] = true; }
		if (a.ContainsKey("y")) { v.y = Num(a["y"]); j.axes[1] = true; }
		if (a.ContainsKey("z")) { v.z = Num(a["z"]); j.axes[2] = true; }
		return v;
	}

	private static void Begin(Job j)
	{
		Transform tr = Tr(j);
		Hashtable a = j.args;
		switch (j.kind)
		{
			case Kind.Move:
				j.from = j.local ? tr.localPosition : tr.position;
				j.to = Axes(j, j.from, "position");
				break;
			case Kind.MoveAdd:
				j.from = j.local ? tr.localPosition : tr.position;
				j.to = j.from + Axes(j, Vector3.zero, "amount");
				break;
			case Kind.Rotate:
				j.from = (j.local ? tr.localRotation : tr.rotation).eulerAngles;
				j.to = Axes(j, j.from, "rotation");
				// turn the short way round
				j.to = new Vector3(j.from.x + Turn(j.from.x, j.to.x), j.from.y + Turn(j.from.y, j.to.y), j.from.z + Turn(j.from.z, j.to.z));
				break;
			case Kind.Scale:
				j.from = tr.localScale;
				j.to = Axes(j, j.from, "scale");
				break;
			case Kind.PunchScale:
			case Kind.Shake:
				j.from = j.kind == Kind.Shake ? (j.local ? tr.localPosition : tr.position) : tr.localScale;
				j.amount = Axes(j, Vector3.zero, "amount");
				break;
			case Kind.Color:
				j.colorFrom = TweenPaint.GetColor(j.target);
				Color c = a.ContainsKey("color") ? (Color)a["color"] : j.colorFrom;
				if (a.ContainsKey("r")) c.r = Num(a["r"]);
				if (a.ContainsKey("g")) c.g = Num(a["g"]);
				if (a.ContainsKey("b")) c.b = Num(a["b"]);
				if (a.ContainsKey("a")) c.a = Num(a["a"]);
				if (a.ContainsKey("alpha")) c.a = Num(a["alpha"]);
				if (a.ContainsKey("amount")) c.a = Num(a["amount"]);
				j.colorTo = c;
				break;
			case Kind.Value:
				j.valueFrom = a["from"];
				j.valueTo = a["to"];
				break;
		}
	}

	private static void Apply(Job j, float t, bool finished)
	{
		Transform tr = Tr(j);
		float e = TweenEase.Eval(j.ease, t);
		switch (j.kind)
		{
			case Kind.Move:
			case Kind.MoveAdd:
			{
				Vector3 now = j.local ? tr.localPosition : tr.position;
				Vector3 v = j.from + (j.to - j.from) * e;
				if (j.kind == Kind.Move)
					v = Keep(j, now, v);
				if (j.local) tr.localPosition = v; else tr.position = v;
				break;
			}
			case Kind.Rotate:
			{
				Vector3 now = (j.local ? tr.localRotation : tr.rotation).eulerAngles;
				Vector3 v = Keep(j, now, j.from + (j.to - j.from) * e);
				if (j.local) tr.localRotation = Quaternion.Euler(v); else tr.rotation = Quaternion.Euler(v);
				break;
			}
			case Kind.Scale:
				tr.localScale = Keep(j, tr.localScale, j.from + (j.to - j.from) * e);
				break;
			case Kind.PunchScale:
				tr.localScale = j.from + j.amount * TweenEase.Punch(t);
				break;
			case Kind.Shake:
			{
				// shakes less and less, and stands back where it started at the end
				Vector3 v = j.from;
				if (!finished)
				{
					float left = 1f - t;
					v += new Vector3(j.amount.x * UnityEngine.Random.Range(-1f, 1f), j.amount.y * UnityEngine.Random.Range(-1f, 1f), j.amount.z * UnityEngine.Random.Range(-1f, 1f)) * left;
				}
				if (j.local) tr.localPosition = v; else tr.position = v;
				break;
			}
			case Kind.Color:
			{
				Color c = Mix(j.colorFrom, j.colorTo, e);
				bool children = !j.args.ContainsKey("includechildren") || Convert.ToBoolean(j.args["includechildren"]);
				Paint(j.target.transform, c, children);
				break;
			}
			case Kind.Value:
			{
				object v = Between(j.valueFrom, j.valueTo, e);
				Call(j, "onupdate", v);
				return;
			}
		}
		if (!finished)
			Call(j, "onupdate", null);
	}

	/// <summary>The shortest signed turn, in degrees, from one angle to another.</summary>
	private static float Turn(float from, float to)
	{
		float d = (to - from) % 360f;
		if (d > 180f) d -= 360f;
		if (d < -180f) d += 360f;
		return d;
	}

	private static Color Mix(Color a, Color b, float e)
	{
		return new Color(a.r + (b.r - a.r) * e, a.g + (b.g - a.g) * e, a.b + (b.b - a.b) * e, a.a + (b.a - a.a) * e);
	}

	private static Vector3 Keep(Job j, Vector3 now, Vector3 v)
	{
		if (!j.axes[0]) v.x = now.x;
		if (!j.axes[1]) v.y = now.y;
		if (!j.axes[2]) v.z = now.z;
		return v;
	}

	private static void Paint(Transform t, Color c, bool children)
	{
		TweenPaint.SetColor(t.gameObject, c, false);
		if (!children)
			return;
		for (int i = 0; i < t.childCount; i++)
			Paint(t.GetChild(i), c, true);
	}

	private static object Between(object from, object to, float e)
	{
		if (from is Vector3 && to is Vector3)
			return (Vector3)from + ((Vector3)to - (Vector3)from) * e;
		if (from is Color && to is Color)
			return Mix((Color)from, (Color)to, e);
		float a = Num(from), b = Num(to);
		return a + (b - a) * e;
	}

	/// <summary>Sends the named callback ("onupdate", "oncomplete") to its target object.</summary>
	private static void Call(Job j, string key, object value)
	{
		if (!j.args.ContainsKey(key))
			return;
		string method = j.args[key] as string;
		if (string.IsNullOrEmpty(method))
			return;
		GameObject receiver = j.args[key + "target"] as GameObject;
		if (receiver == null)
			receiver = j.target;
		if (receiver == null)
			return;
		TweenPaint.SafeCall(() =>
		{
			if (value == null)
				receiver.SendMessage(method, SendMessageOptions.DontRequireReceiver);
			else
				receiver.SendMessage(method, value, SendMessageOptions.DontRequireReceiver);
		});
	}
}
