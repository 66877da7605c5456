// Stand-in for NGUI 2.x: UITweener, the base of the tweens that move a value from "from" to "to" over the frames.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	/// <summary>
	/// Once stops at the end (and reports it); Loop starts over; PingPong runs back and forth until disabled.
	/// </summary>
	public Style style = Style.Once;

	/// <summary>
	/// Seconds to wait after starting before the value begins to move.
	/// </summary>
	public float delay = 0f;

	/// <summary>
	/// Seconds from one end to the other.
	/// </summary>
	public float duration = 1f;

	/// <summary>
	/// When a Once tween ends, callWhenFinished is sent to eventReceiver with this tween as the argument.
	/// </summary>
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor = 0f;
	float mDirection = 1f;
	bool mStarted = false;
	float mDelayLeft = 0f;

	protected void Update()
	{
		float delta = Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= delta;
			if (mDelayLeft > 0f) return;
			delta = -mDelayLeft;
			mDelayLeft = 0f;
		}

		float step = (duration > 0f) ? delta / duration : 1000f;
		mFactor += step * mDirection;

		bool finished = false;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
			else if (mFactor < 0f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mDirection = -mDirection;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mDirection = -mDirection;
			}
		}
		else if (mFactor >= 1f || mFactor <= 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			finished = true;
		}

		OnUpdate(mFactor);

		if (finished)
		{
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// Applies the value at that point between "from" (0) and "to" (1).
	/// </summary>
	protected abstract void OnUpdate(float factor);

	/// <summary>
	/// Runs the tween towards "to" (forward) or back towards "from". The delay counts again only after a Reset.
	/// </summary>
	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	/// <summary>
	/// Puts the tween back at the start of its current direction ("from" when playing forward, "to" when playing
	/// back) and applies that value; the delay will be waited again.
	/// </summary>
	public void Reset()
	{
		mStarted = false;
		mFactor = (mDirection < 0f) ? 1f : 0f;
		OnUpdate(mFactor);
	}

	/// <summary>
	/// Gets (or adds) the tween of that type on the object and starts it forward from the beginning.
	/// </summary>
	protected static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.duration = duration;
		comp.enabled = true;
		return comp;
	}

	/// <summary>
	/// A tween with no duration jumps to its end at once, without waiting or reporting.
	/// </summary>
	protected void FinishNow()
	{
		mFactor = 1f;
		OnUpdate(1f);
		enabled = false;
	}
}
