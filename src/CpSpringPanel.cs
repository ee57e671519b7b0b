using UnityEngine;

/// <summary>
/// Springs a game object's local position to a target, in real time, so it runs while the game is
/// paused. Begin starts or retargets the spring on an object; End stops it where it is. When the
/// object arrives, onFinished is called once and the spring turns itself off.
/// </summary>
public class CpSpringPanel : IgnoreTimeScale
{
	public delegate void OnFinished( CpSpringPanel sp );

	public Vector3		target		= Vector3.zero;
	public float		strength	= 10f;
	public OnFinished	onFinished;

	void Update()
	{
		float fDelta = UpdateRealTimeDelta();

		Vector3 vBefore = transform.localPosition;
		// Moves the part 1 - e^(-strength * time) of the way, so the speed does not depend on the
		// frame rate.
		float fFactor = 1f - (float)System.Math.Exp( -strength * fDelta );
		Vector3 vAfter = vBefore + ( target - vBefore ) * fFactor;

		if( Vector3.SqrMagnitude( target - vAfter ) < 0.0001f )
		{
			vAfter = target;
			enabled = false;
		}
		transform.localPosition = vAfter;

		if( enabled == false && onFinished != null )
			onFinished( this );
	}

	/// <summary>
	/// Starts the spring of go toward pos and returns it; its onFinished is cleared.
	/// </summary>
	public static CpSpringPanel Begin( GameObject go, Vector3 pos, float strength )
	{
		CpSpringPanel sp = go.GetComponent<CpSpringPanel>();
		if( sp == null )
			sp = go.AddComponent<CpSpringPanel>();
		sp.target		= pos;
		sp.strength		= strength;
		sp.onFinished	= null;
		sp.enabled		= true;
		return sp;
	}

	/// <summary>
	/// Stops the spring of go, if it has one, leaving the object where it is.
	/// </summary>
	public static void End( GameObject go )
	{
		CpSpringPanel sp = go.GetComponent<CpSpringPanel>();
		if( sp != null )
			sp.enabled = false;
	}
}
