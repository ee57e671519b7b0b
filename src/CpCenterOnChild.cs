using UnityEngine;

/// <summary>
/// Sits on the parent of a scrolled list's items (the area screen's stage buttons). Recenter picks
/// the active child nearest the centre of the clipping panel, keeps it as centeredObject, calls
/// onStart, and springs the panel so that child stands in the centre.
/// </summary>
public class CpCenterOnChild : MonoBehaviour
{
	public delegate void OnStart();

	/// <summary>
	/// Called once the centred child is chosen, before the panel springs to it.
	/// </summary>
	public OnStart onStart;

	GameObject mCenteredObject;

	public GameObject centeredObject { get { return mCenteredObject; } }

	public void Recenter()
	{
		UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
		if (drag == null || drag.panel == null)
		{
			return;
		}

		// The panel's centre in world space: its position moved by the clip range's offset.
		Transform dt = drag.panel.transform;
		Vector4 clip = drag.panel.clipRange;
		Vector3 center = dt.localPosition;
		center.x += clip.x;
		center.y += clip.y;
		center = dt.parent.TransformPoint(center);

		float fMin = float.MaxValue;
		Transform closest = null;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf == false) continue;

			float fDist = Vector3.SqrMagnitude(t.position - center);
			if (fDist < fMin)
			{
				fMin = fDist;
				closest = t;
			}
		}

		if (closest == null)
		{
			mCenteredObject = null;
			return;
		}

		mCenteredObject = closest.gameObject;
		if (onStart != null) onStart();

		Vector3 offset = dt.InverseTransformPoint(closest.position) - dt.InverseTransformPoint(center);
		if (drag.scale.x == 0.0f) offset.x = 0.0f;
		if (drag.scale.y == 0.0f) offset.y = 0.0f;
		if (drag.scale.z == 0.0f) offset.z = 0.0f;

		SpringPanel.Begin(drag.gameObject, dt.localPosition - offset, 8.0f);
	}
}
