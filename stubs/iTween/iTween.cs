// Stand-in for iTween: ValueTo (a value sent to a callback over the frames), shakes and Stop, run by a component on the target.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class iTween : MonoBehaviour
{
	/// <summary>
	/// How the value moves from start to end over the time.
	/// </summary>
	public enum EaseType
	{
		easeInExpo,
		easeOutExpo,
		easeInOutExpo,
		linear,
	}

	/// <summary>
	/// none runs once; loop starts over; pingPong runs forth and back. Looping tweens run until Stop.
	/// </summary>
	public enum LoopType
	{
		none,
		loop,
		pingPong,
	}

	enum Kind
	{
		Value,
		ShakePosition,
		ShakeRotation,
	}

	Kind kind;
	Dictionary<string, object> args;
	float time = 1f;
	float delayLeft;
	EaseType easeType = EaseType.easeOutExpo;
	LoopType loopType = LoopType.none;
	bool ignoreTimeScale;
	float elapsed;
	bool reverse;
	bool stopped;

	// ValueTo
	object from;
	object to;
	GameObject onUpdateTarget;
	string onUpdate;
	GameObject onCompleteTarget;
	string onComplete;
	object onCompleteParams;

	// shakes
	Vector3 amount;
	bool world;
	bool haveOrigin;
	Vector3 origin;

	/// <summary>
	/// Sends onupdate (to onupdatetarget, default the target) each frame with the value between "from" and "to"
	/// (float, int, double, Vector2, Vector3 or Color, as given) eased over "time" seconds after "delay"; at the end
	/// sends oncomplete (to oncompletetarget, default the target) with oncompleteparams. Other keys: "easetype",
	/// "looptype", "ignoretimescale", "name". Keys are read in any letter case.
	/// </summary>
	public static void ValueTo(GameObject target, Hashtable args)
	{
		iTween tween = Launch(target, args, Kind.Value);
		if (tween == null) return;
		tween.from = tween.Arg("from", null);
		tween.to = tween.Arg("to", null);
		if (tween.from == null || tween.to == null)
		{
			Debug.LogError("iTween.ValueTo needs \"from\" and \"to\"");
			tween.Dispose();
			return;
		}
		tween.onUpdate = tween.Arg("onupdate", null) as string;
		tween.onUpdateTarget = (tween.Arg("onupdatetarget", null) as GameObject) ?? target;
		tween.onComplete = tween.Arg("oncomplete", null) as string;
		tween.onCompleteTarget = (tween.Arg("oncompletetarget", null) as GameObject) ?? target;
		tween.onCompleteParams = tween.Arg("oncompleteparams", null);
	}

	/// <summary>
	/// Jolts the target's position randomly by up to "amount" (Vector3) on each axis, the jolts dying down over
	/// "time"; at the end it is back where it started.
	/// </summary>
	public static void ShakePosition(GameObject target, Hashtable args)
	{
		Shake(target, args, Kind.ShakePosition);
	}

	/// <summary>
	/// Jolts the target's rotation randomly by up to "amount" degrees (Vector3) on each axis, the jolts dying down
	/// over "time"; at the end it is back where it started. "space" Space.World works in world angles.
	/// </summary>
	public static void ShakeRotation(GameObject target, Hashtable args)
	{
		Shake(target, args, Kind.ShakeRotation);
	}

	/// <summary>
	/// Stops every tween on the target at once (no more callbacks) and puts shaken objects back where they started.
	/// </summary>
	public static void Stop(GameObject target)
	{
		if (target == null) return;
		iTween[] tweens = target.GetComponents<iTween>();
		for (int i = 0; i < tweens.Length; ++i)
		{
			tweens[i].RestoreOrigin();
			tweens[i].Dispose();
		}
	}

	static void Shake(GameObject target, Hashtable args, Kind kind)
	{
		iTween tween = Launch(target, args, kind);
		if (tween == null) return;
		object a = tween.Arg("amount", null);
		tween.amount = (a is Vector3) ? (Vector3)a : Vector3.zero;
		object space = tween.Arg("space", null);
		tween.world = (space is Space) && (Space)space == Space.World;
	}

	static iTween Launch(GameObject target, Hashtable args, Kind kind)
	{
		if (target == null) return null;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = new Dictionary<string, object>();
		if (args != null)
		{
			foreach (DictionaryEntry e in args)
				tween.args[e.Key.ToString().ToLowerInvariant()] = e.Value;
		}
		tween.time = ToFloat(tween.Arg("time", 1f));
		tween.delayLeft = ToFloat(tween.Arg("delay", 0f));
		object ease = tween.Arg("easetype", null);
		if (ease is EaseType) tween.easeType = (EaseType)ease;
		else if (ease is string) Enum.TryParse((string)ease, true, out tween.easeType);
		object loop = tween.Arg("looptype", null);
		if (loop is LoopType) tween.loopType = (LoopType)loop;
		else if (loop is string) Enum.TryParse((string)loop, true, out tween.loopType);
		object ignore = tween.Arg("ignoretimescale", false);
		tween.ignoreTimeScale = (ignore is bool) && (bool)ignore;
		return tween;
	}

	object Arg(string key, object fallback)
	{
		object v;
		return args.TryGetValue(key, out v) && v != null ? v : fallback;
	}

	static float ToFloat(object o)
	{
		if (o is float) return (float)o;
		if (o is int) return (int)o;
		if (o is double) return (float)(double)o;
		if (o is long) return (long)o;
		return 0f;
	}

	void Update()
	{
		if (stopped) return;
		float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		if (delayLeft > 0f)
		{
			delayLeft -= dt;
			if (delayLeft > 0f) return;
			dt = -delayLeft;
			delayLeft = 0f;
		}
		if (!haveOrigin) TakeOrigin();

		elapsed += dt;
		float percent = (time > 0f) ? Mathf.Clamp01(elapsed / time) : 1f;
		Apply(reverse ? 1f - percent : percent, percent);
		if (stopped || percent < 1f) return;

		if (loopType == LoopType.none)
		{
			RestoreOrigin();
			stopped = true;
			if (kind == Kind.Value && onCompleteTarget != null && !string.IsNullOrEmpty(onComplete))
			{
				if (onCompleteParams != null)
					onCompleteTarget.SendMessage(onComplete, onCompleteParams, SendMessageOptions.DontRequireReceiver);
				else
					onCompleteTarget.SendMessage(onComplete, SendMessageOptions.DontRequireReceiver);
			}
			Dispose();
			return;
		}
		RestoreOrigin();
		elapsed = 0f;
		if (loopType == LoopType.pingPong) reverse = !reverse;
	}

	/// <summary>
	/// position: the eased point between from and to; percent: how much of the time has gone (shakes die down with it).
	/// </summary>
	void Apply(float position, float percent)
	{
		if (kind == Kind.Value)
		{
			if (onUpdateTarget == null || string.IsNullOrEmpty(onUpdate)) return;
			object value = Lerp(Ease(easeType, position));
			onUpdateTarget.SendMessage(onUpdate, value, SendMessageOptions.DontRequireReceiver);
			return;
		}

		float strength = 1f - percent;
		Vector3 jolt = new Vector3(
			amount.x * UnityEngine.Random.Range(-1f, 1f) * strength,
			amount.y * UnityEngine.Random.Range(-1f, 1f) * strength,
			amount.z * UnityEngine.Random.Range(-1f, 1f) * strength);
		Transform t = transform;
		if (kind == Kind.ShakePosition)
		{
			if (world) t.position = origin + jolt;
			else t.localPosition = origin + jolt;
		}
		else
		{
			if (world) t.eulerAngles = origin + jolt;
			else t.localEulerAngles = origin + jolt;
		}
	}

	object Lerp(float k)
	{
		if (from is Vector3 && to is Vector3) return (Vector3)from + ((Vector3)to - (Vector3)from) * k;
		if (from is Vector2 && to is Vector2)
		{
			Vector2 a = (Vector2)from, b = (Vector2)to;
			return new Vector2(a.x + (b.x - a.x) * k, a.y + (b.y - a.y) * k);
		}
		if (from is Color && to is Color)
		{
			Color a = (Color)from, b = (Color)to;
			return new Color(a.r + (b.r - a.r) * k, a.g + (b.g - a.g) * k, a.b + (b.b - a.b) * k, a.a + (b.a - a.a) * k);
		}
		float f = ToFloat(from), g = ToFloat(to);
		float v = f + (g - f) * k;
		if (from is int && to is int) return Mathf.RoundToInt(v);
		return v;
	}

	static float Ease(EaseType type, float t)
	{
		switch (type)
		{
			case EaseType.linear:
				return t;
			case EaseType.easeInExpo:
				return (t <= 0f) ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			case EaseType.easeOutExpo:
				return (t >= 1f) ? 1f : 1f - Mathf.Pow(2f, -10f * t);
			default:
				if (t <= 0f) return 0f;
				if (t >= 1f) return 1f;
				if (t < 0.5f) return 0.5f * Mathf.Pow(2f, 20f * t - 10f);
				return 1f - 0.5f * Mathf.Pow(2f, -20f * t + 10f);
		}
	}

	void TakeOrigin()
	{
		haveOrigin = true;
		Transform t = transform;
		if (kind == Kind.ShakePosition) origin = world ? t.position : t.localPosition;
		else if (kind == Kind.ShakeRotation) origin = world ? t.eulerAngles : t.localEulerAngles;
	}

	void RestoreOrigin()
	{
		if (!haveOrigin || kind == Kind.Value) return;
		Transform t = transform;
		if (kind == Kind.ShakePosition)
		{
			if (world) t.position = origin;
			else t.localPosition = origin;
		}
		else
		{
			if (world) t.eulerAngles = origin;
			else t.localEulerAngles = origin;
		}
	}

	void Dispose()
	{
		stopped = true;
		enabled = false;
		UnityEngine.Object.Destroy(this);
	}
}
