// Working replacement for the iTween tween library (the calls the game makes): each tween runs on the engine's frame loop and calls back by name.
using System;
using System.Collections;
using System.Globalization;
using UnityEngine;

/// <summary>One tween, added to the object it moves. It waits out its delay, eases from start to end over its time
/// (game time, or unscaled time where ignoretimescale is true), sets the end value, then sends onupdate/oncomplete.</summary>
public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeOutExpo, easeOutBack }

	enum Kind { Rotate, Scale, Value, Shake, Look }

	static readonly System.Random shakeRandom = new System.Random(1);

	Kind kind;
	Hashtable args;
	float time, delay, clock;
	bool ignoreTimeScale, running, stopped;
	EaseType ease;
	Vector3 from, to, amount;
	Vector2 fromValue, toValue;
	Quaternion fromRotation, toRotation;

	public static Hashtable Hash(params object[] args)
	{
		if (args.Length % 2 != 0) throw new ArgumentException("iTween.Hash takes key, value pairs");
		var table = new Hashtable(args.Length / 2);
		for (int i = 0; i < args.Length; i += 2) table[args[i]] = args[i + 1];
		return table;
	}

	/// <summary>Turns the object to "rotation" (Euler angles) at once, then back to where it was.</summary>
	public static void RotateFrom(GameObject target, Hashtable args)
	{
		var t = target.transform;
		var tween = Launch(target, Kind.Rotate, args);
		tween.toRotation = t.rotation;
		tween.to = t.eulerAngles;
		tween.from = (Vector3)args["rotation"];
		t.eulerAngles = tween.from;
	}

	public static void ScaleTo(GameObject target, Hashtable args)
	{
		Launch(target, Kind.Scale, args).to = (Vector3)args["scale"];
	}

	/// <summary>Sends onupdate the Vector2 between "from" and "to" every frame.</summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		var tween = Launch(target, Kind.Value, args);
		tween.fromValue = (Vector2)args["from"];
		tween.toValue = (Vector2)args["to"];
	}

	/// <summary>Shakes the position by up to "amount" (or "x", "y", "z"), less as it goes, and puts it back at the end.</summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		var a = args.Contains("amount") ? (Vector3)args["amount"] : Vector3.zero;
		Launch(target, Kind.Shake, args).amount = new Vector3(Number(args, "x", a.x), Number(args, "y", a.y), Number(args, "z", a.z));
	}

	/// <summary>Turns the object to face a point.</summary>
	public static void LookTo(GameObject target, Vector3 looktarget, float time)
	{
		Launch(target, Kind.Look, Hash("time", time)).to = looktarget;
	}

	static float Number(Hashtable args, string key, float otherwise)
	{
		return args.Contains(key) ? Convert.ToSingle(args[key], CultureInfo.InvariantCulture) : otherwise;
	}

	static iTween Launch(GameObject target, Kind kind, Hashtable args)
	{
		var tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		tween.time = Number(args, "time", 1f);
		tween.delay = Number(args, "delay", 0f);
		tween.ignoreTimeScale = args["ignoretimescale"] is bool b && b;
		tween.ease = args["easetype"] is EaseType e ? e : EaseType.easeOutExpo;
		return tween;
	}

	void Update()
	{
		if (stopped) return;
		clock += ignoreTimeScale ? Engine.frameTime : Time.deltaTime;
		if (clock < delay - 1e-4f) return;
		if (!running) BeginTween();
		float elapsed = clock - delay;
		if (elapsed >= time - 1e-4f) { FinishTween(); return; }
		float p = Ease(Mathf.Max(elapsed, 0f) / time);
		ApplyTween(p);
		Callback("onupdate", kind == Kind.Value ? (object)(fromValue + (toValue - fromValue) * p) : null);
	}

	/// <summary>Takes the start values now, after the delay; a newer tween of the same kind on the object stops the older one.</summary>
	void BeginTween()
	{
		running = true;
		if (kind != Kind.Value)
			foreach (var c in gameObject.components.ToArray())
				if (c is iTween other && other != this && other.running && !other.stopped && other.kind == kind)
				{
					other.stopped = true;
					Destroy(other);
				}
		var t = transform;
		if (kind == Kind.Scale) from = t.localScale;
		else if (kind == Kind.Shake) from = t.position;
		else if (kind == Kind.Look)
		{
			fromRotation = t.rotation;
			var dir = to - t.position;
			toRotation = dir.sqrMagnitude > 1e-10f ? Quaternion.LookRotation(dir) : fromRotation;
		}
	}

	void ApplyTween(float p)
	{
		var t = transform;
		switch (kind)
		{
			case Kind.Rotate:
				t.eulerAngles = new Vector3(Angle(from.x, to.x, p), Angle(from.y, to.y, p), Angle(from.z, to.z, p));
				break;
			case Kind.Scale: t.localScale = from + (to - from) * p; break;
			case Kind.Shake:
				float left = 1f - p;
				t.position = from + new Vector3(Shake(amount.x * left), Shake(amount.y * left), Shake(amount.z * left));
				break;
			case Kind.Look: t.rotation = Quaternion.Slerp(fromRotation, toRotation, p); break;
		}
	}

	void FinishTween()
	{
		stopped = true;
		var t = transform;
		switch (kind)
		{
			case Kind.Rotate: t.rotation = toRotation; break;
			case Kind.Scale: t.localScale = to; break;
			case Kind.Shake: t.position = from; break;
			case Kind.Look: t.rotation = toRotation; break;
		}
		Destroy(this);
		Callback("onupdate", kind == Kind.Value ? (object)toValue : null);
		Callback("oncomplete", null);
	}

	void Callback(string key, object value)
	{
		if (!(args[key] is string method)) return;
		var target = args[key + "target"] as GameObject ?? gameObject;
		if (target) target.SendMessage(method, value);
	}

	/// <summary>Between two angles the short way round; p may pass 1 (easeOutBack overshoots).</summary>
	static float Angle(float a, float b, float p)
	{
		float d = ((b - a) % 360f + 540f) % 360f - 180f;
		return a + d * p;
	}

	static float Shake(float range) { return range * (float)(shakeRandom.NextDouble() * 2 - 1); }

	float Ease(float p)
	{
		switch (ease)
		{
			case EaseType.linear: return p;
			case EaseType.easeOutBack:
				const float s = 1.70158f;
				p -= 1f;
				return p * p * ((s + 1f) * p + s) + 1f;
			default: return p >= 1f ? 1f : 1f - (float)Math.Pow(2, -10 * p);
		}
	}
}
