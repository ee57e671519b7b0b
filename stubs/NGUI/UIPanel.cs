// Stands in for NGUI's UIPanel: the parent of widgets, keeping their shared alpha and clipping rectangle.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	float mAlpha = 1f;
	Vector4 mClipRange = Vector4.zero;

	public Transform cachedTransform { get { return transform; } }

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	/// <summary>
	/// The clipped area in the panel's space: centre x, centre y, width, height. A zero width or height clips nothing.
	/// </summary>
	public Vector4 clipRange
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	public bool IsVisible(Vector3 worldPos)
	{
		if (mClipRange.z <= 0f || mClipRange.w <= 0f) return true;

		Vector3 pos = cachedTransform.InverseTransformPoint(worldPos);
		return Mathf.Abs(pos.x - mClipRange.x) <= mClipRange.z * 0.5f
			&& Mathf.Abs(pos.y - mClipRange.y) <= mClipRange.w * 0.5f;
	}
}
