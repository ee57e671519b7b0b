// Stands in for NGUI's IgnoreTimeScale: a behaviour that keeps its own real-time clock.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	bool mTimeStarted = false;
	float mTimeStart = 0f;
	float mActual = 0f;
	float mTimeDelta = 0f;

	// The clock restarts whenever the behaviour is turned on, so time spent off does not count.
	protected virtual void OnEnable()
	{
		mTimeStarted = true;
		mTimeStart = Time.realtimeSinceStartup;
		mActual = 0f;
		mTimeDelta = 0f;
	}

	/// <summary>
	/// The real time that passed since the last call, whatever Time.timeScale is. Before the behaviour was ever turned on, the first call starts the clock and gives 0.
	/// </summary>
	public float UpdateRealTimeDelta()
	{
		float fNow = Time.realtimeSinceStartup;

		if (mTimeStarted)
		{
			mActual += Mathf.Max(0f, fNow - mTimeStart);
			mTimeDelta = 0.001f * Mathf.Round(mActual * 1000f);
			mActual -= mTimeDelta;
			if (mTimeDelta > 1f) mTimeDelta = 1f;
		}
		else
		{
			mTimeStarted = true;
			mActual = 0f;
			mTimeDelta = 0f;
		}
		mTimeStart = fNow;
		return mTimeDelta;
	}
}
