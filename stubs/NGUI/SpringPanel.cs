// Stands in for NGUI's SpringPanel: springs a draggable panel's content to a target position.
using UnityEngine;

/// <summary>
/// Springs the content's local position toward target each frame and stops within a fixed small
/// distance, unlike NGUI, whose stop distance scales with the starting distance.
/// </summary>
public class SpringPanel : IgnoreTimeScale
{
	public delegate void OnFinished();

	public Vector3 target = Vector3.zero;
	public float strength = 10f;
	public OnFinished onFinished;

	void Update()
	{
		float fDelta = UpdateRealTimeDelta();
		Vector3 before = transform.localPosition;
		Vector3 after = NGUIMath.SpringLerp(before, target, strength, fDelta);

		bool bDone = false;
		if ((after - target).sqrMagnitude < 0.0001f)
		{
			after = target;
			bDone = true;
		}

		UIDraggablePanel drag = GetComponent<UIDraggablePanel>();
		if (drag != null)
		{
			drag.MoveRelative(after - before);
		}
		else
		{
			transform.localPosition = after;
		}

		if (bDone)
		{
			enabled = false;
			if (onFinished != null) onFinished();
		}
	}

	static public SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>();
		if (sp == null) sp = go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.onFinished = null;
		sp.enabled = true;
		return sp;
	}
}
