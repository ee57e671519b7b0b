// Stands in for NGUI's SpringPosition: springs an object's local position to a target.
using UnityEngine;

public class SpringPosition : IgnoreTimeScale
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;

	void Update()
	{
		transform.localPosition = NGUIMath.SpringLerp(transform.localPosition, target, strength, UpdateRealTimeDelta());
		if ((transform.localPosition - target).sqrMagnitude < 0.0001f)
		{
			transform.localPosition = target;
			enabled = false;
		}
	}
}
