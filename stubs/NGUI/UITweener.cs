// Stands in for NGUI's UITweener: the base of the tweens, moving a factor from 0 to 1 over the engine's frames.
using UnityEngine;

public abstract class UITweener : IgnoreTimeScale
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
		BounceIn,
		BounceOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	bool mStarted = false;
	float mStartTime = 0f;
	float mDuration = 0f;
	float mAmountPerDelta = 1f;
	float mFactor = 0f;

	public float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs((duration > 0f) ? 1f / duration : 1000f) * Mathf.Sign(mAmountPerDelta);
			}
			return mAmountPerDelta;
		}
	}

	public float tweenFactor { get { return mFactor; } }

	protected virtual void Update()
	{
		float fDelta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		float fTime = ignoreTimeScale ? Time.realtimeSinceStartup : Time.time;

		if (!mStarted)
		{
			mStarted = true;
			mStartTime = fTime + delay;
		}
		if (fTime < mStartTime) return;

		mFactor += amountPerDelta * fDelta;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f)
			{
				mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
				mAmountPerDelta = -mAmountPerDelta;
			}
			else if (mFactor < 0f)
			{
				mFactor = -mFactor;
				mFactor -= Mathf.Floor(mFactor);
				mAmountPerDelta = -mAmountPerDelta;
			}
		}

		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);

			if (onFinished != null) onFinished(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}

			// A callback may have restarted the tween; only a finished one stops.
			if ((mFactor == 1f && mAmountPerDelta > 0f) || (mFactor == 0f && mAmountPerDelta < 0f))
			{
				enabled = false;
			}
		}
		else
		{
			Sample(mFactor, false);
		}
	}

	/// <summary>
	/// Applies the eased value of the factor to the tweened property.
	/// </summary>
	public void Sample(float factor, bool isFinished)
	{
		float fVal = Mathf.Clamp01(factor);

		switch (method)
		{
		case Method.EaseIn:
			fVal = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - fVal));
			break;
		case Method.EaseOut:
			fVal = Mathf.Sin(0.5f * Mathf.PI * fVal);
			break;
		case Method.EaseInOut:
			fVal = fVal - Mathf.Sin(2f * Mathf.PI * fVal) / (2f * Mathf.PI);
			break;
		case Method.BounceIn:
			fVal = 1f - Bounce(1f - fVal);
			break;
		case Method.BounceOut:
			fVal = Bounce(fVal);
			break;
		}

		OnUpdate(fVal, isFinished);
	}

	// Falls to 1 and bounces three times, each bounce lower.
	static float Bounce(float f)
	{
		if (f < 1f / 2.75f) return 7.5625f * f * f;
		if (f < 2f / 2.75f) { f -= 1.5f / 2.75f; return 7.5625f * f * f + 0.75f; }
		if (f < 2.5f / 2.75f) { f -= 2.25f / 2.75f; return 7.5625f * f * f + 0.9375f; }
		f -= 2.625f / 2.75f;
		return 7.5625f * f * f + 0.984375f;
	}

	/// <summary>
	/// Plays the tween from its start (forward) or from its end (backward).
	/// </summary>
	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}

	/// <summary>
	/// Puts the tween back to its start, so that it waits its delay again when it runs next.
	/// </summary>
	public void Reset()
	{
		mStarted = false;
		mFactor = (mAmountPerDelta < 0f) ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	/// <summary>
	/// Finds or adds the tween T on the object and starts it over the given duration.
	/// </summary>
	static public T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();

		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		comp.style = Style.Once;
		comp.eventReceiver = null;
		comp.callWhenFinished = null;
		comp.onFinished = null;
		comp.enabled = true;
		return comp;
	}
}
