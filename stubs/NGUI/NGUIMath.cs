// Stands in for NGUI's NGUIMath: the spring interpolation the panels and screens use.
using UnityEngine;

static public class NGUIMath
{
	/// <summary>
	/// Moves from towards to by a spring of the given strength over deltaTime seconds; the stronger the spring, the larger the step.
	/// </summary>
	static public Vector3 SpringLerp(Vector3 from, Vector3 to, float strength, float deltaTime)
	{
		if (deltaTime > 1f) deltaTime = 1f;
		float fFactor = 1f - Mathf.Exp(-strength * deltaTime);
		return from + (to - from) * fFactor;
	}
}
