// Stand-in for the iTween plug-in: tween components that move, scale, punch, shake or count a value to its end over game time, then send "oncomplete" to their object.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { easeInOutQuad, easeOutExpo, easeInOutCubic, spring }

	private enum Kind { MoveTo, MoveBy, Scale, Punch, Shake, Value }

	private static readonly List<iTween> running = new List<iTween>();

	private Kind kind;
	private Hashtable args;
	private float time = 1f, delay, elapsed, from, to;
	private EaseType ease = EaseType.easeOutExpo;
	private bool isLocal, pingPong, paused, started, done;
	private Vector3[] points;
	private Vector3 origin, amount, shakeOffset;

	// Keys are read without regard to case ("easeType" = "easetype").
	public static Hashtable Hash(params object[] args)
	{
		Hashtable h = new Hashtable(StringComparer.OrdinalIgnoreCase);
		// An odd trailing argument is dropped here; iTween's Hash logs an error and returns null
		// instead.
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.MoveTo, args); }
	public static void MoveBy(GameObject target, Hashtable args) { Launch(target, Kind.MoveBy, args); }
	public static void ScaleTo(GameObject target, Hashtable args) { Launch(target, Kind.Scale, args); }
	public static void PunchScale(GameObject target, Hashtable args) { Launch(target, Kind.Punch, args); }
	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }

	public static void ShakePosition(GameObject target, Vector3 amount, float time)
	{
		Launch(target, Kind.Shake, Hash("amount", amount, "time", time));
	}

	// Called each frame: one step of a damped move toward position, reaching it in about `time` seconds.
	public static void MoveUpdate(GameObject target, Vector3 position, float time)
	{
		Transform t = target.transform;
		t.position = Vector3.Lerp(t.position, position, time > 0f ? Math.Min(1f, Time.deltaTime / time) : 1f);
	}

	public static void Stop()
	{
		foreach (iTween t in running.ToArray()) t.End();
	}

	public static void Stop(GameObject target)
	{
		foreach (iTween t in running.ToArray()) if (t.gameObject == target) t.End();
	}

	public static void Pause(GameObject target)
	{
		foreach (iTween t in running) if (t.gameObject == target) t.paused = true;
	}

	public static void Resume(GameObject target)
	{
		foreach (iTween t in running) if (t.gameObject == target) t.paused = false;
	}

	// A new tween replaces one of the same kind running on the object (MoveTo and MoveBy are one kind).
	private static void Launch(GameObject target, Kind kind, Hashtable args)
	{
		foreach (iTween old in running.ToArray())
			if (old.gameObject == target && (old.kind == kind || (old.kind <= Kind.MoveBy && kind <= Kind.MoveBy))) old.End();
		iTween t = target.AddComponent<iTween>();
		t.kind = kind;
		t.args = args;
		if (args.Contains("time")) t.time = Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) t.delay = Convert.ToSingle(args["delay"]);
		// Only an EaseType value is read: iTween also takes the ease as a string, which this cast
		// rejects with an InvalidCastException.
		if (args.Contains("easetype")) t.ease = (EaseType)args["easetype"];
		t.isLocal = args.Contains("islocal") && (bool)args["islocal"];
		// Only the string "pingpong" loops here: iTween also takes its LoopType enum and the
		// "loop" type, and both of these run once in this stub.
		t.pingPong = "pingpong".Equals(args["looptype"] as string, StringComparison.OrdinalIgnoreCase);
		running.Add(t);
	}

	private float Arg(string key, float current)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key]) : current;
	}

	private Vector3 Position
	{
		get { return isLocal ? transform.localPosition : transform.position; }
		set { if (isLocal) transform.localPosition = value; else transform.position = value; }
	}

	// Start values are taken when the tween starts, after its delay.
	private void Begin()
	{
		Vector3 now = kind == Kind.Scale ? transform.localScale : Position;
		switch (kind)
		{
		case Kind.MoveTo:
		case Kind.Scale:
			string key = kind == Kind.Scale ? "scale" : "position";
			if (args["path"] is Vector3[] path)
			{
				points = new Vector3[path.Length + 1];
				points[0] = now;
				path.CopyTo(points, 1);
			}
			else
				points = new[] { now, args.Contains(key) ? (Vector3)args[key] : new Vector3(Arg("x", now.x), Arg("y", now.y), Arg("z", now.z)) };
			break;
		case Kind.MoveBy:
			points = new[] { now, now + new Vector3(Arg("x", 0f), Arg("y", 0f), Arg("z", 0f)) };
			break;
		case Kind.Punch:
			origin = transform.localScale;
			amount = (Vector3)args["amount"];
			break;
		case Kind.Shake:
			amount = (Vector3)args["amount"];
			break;
		case Kind.Value:
			from = Convert.ToSingle(args["from"]);
			to = Convert.ToSingle(args["to"]);
			break;
		}
	}

	void Update()
	{
		if (paused || done) return;
		if (delay > 0f) { delay -= Time.deltaTime; return; }
		if (!started) { Begin(); started = true; }
		elapsed += Time.deltaTime;
		float p = time > 0f ? Math.Min(1f, elapsed / time) : 1f;
		Apply(p);
		if (p < 1f) return;
		if (pingPong && points != null) { Array.Reverse(points); elapsed = 0f; return; }
		GameObject target = gameObject;
		End();
		// The message goes only to the tween's own object, with no argument: iTween's
		// oncompletetarget and oncompleteparams keys are ignored here.
		if (args["oncomplete"] is string method) target.SendMessage(method, SendMessageOptions.DontRequireReceiver);
	}

	private void Apply(float p)
	{
		float e = Ease(ease, p);
		switch (kind)
		{
		case Kind.MoveTo:
		case Kind.MoveBy:
			Position = PathPoint(e);
			break;
		case Kind.Scale:
			transform.localScale = PathPoint(e);
			break;
		case Kind.Punch:
			transform.localScale = origin + amount * (MathF.Sin(p * MathF.PI * 2f) * (1f - p));
			break;
		case Kind.Shake:
			Vector3 offset = new Vector3(amount.x * UnityEngine.Random.Range(-1f, 1f), amount.y * UnityEngine.Random.Range(-1f, 1f), amount.z * UnityEngine.Random.Range(-1f, 1f)) * (1f - p);
			Position = Position - shakeOffset + offset;
			shakeOffset = offset;
			break;
		case Kind.Value:
			float v = from + (to - from) * e;
			if (args["onupdate"] is string method)
			{
				if (args["from"] is int && args["to"] is int) gameObject.SendMessage(method, (int)MathF.Round(v), SendMessageOptions.DontRequireReceiver);
				else gameObject.SendMessage(method, v, SendMessageOptions.DontRequireReceiver);
			}
			break;
		}
	}

	// The point at eased progress e along the path, by length; a spring's overshoot runs on past the ends.
	private Vector3 PathPoint(float e)
	{
		if (points.Length == 2) return points[0] + (points[1] - points[0]) * e;
		float total = 0f;
		for (int i = 1; i < points.Length; i++) total += Vector3.Distance(points[i - 1], points[i]);
		float left = Math.Clamp(e, 0f, 1f) * total;
		for (int i = 1; i < points.Length; i++)
		{
			float seg = Vector3.Distance(points[i - 1], points[i]);
			if (left <= seg && seg > 0f) return points[i - 1] + (points[i] - points[i - 1]) * (left / seg);
			left -= seg;
		}
		return points[points.Length - 1];
	}

	private static float Ease(EaseType type, float p)
	{
		if (p >= 1f) return 1f;
		switch (type)
		{
		case EaseType.easeInOutQuad: return p < 0.5f ? 2f * p * p : 1f - 2f * (1f - p) * (1f - p);
		case EaseType.easeInOutCubic: return p < 0.5f ? 4f * p * p * p : 1f - 4f * (1f - p) * (1f - p) * (1f - p);
		case EaseType.spring: return 1f - MathF.Cos(p * MathF.PI * 2.5f) * MathF.Exp(-6f * p);
		default: return 1f - MathF.Pow(2f, -10f * p);
		}
	}

	private void End()
	{
		done = true;
		running.Remove(this);
		Destroy(this);
	}

	void OnDestroy()
	{
		running.Remove(this);
	}
}
