// Stands in for NGUI's UIDraggablePanel: scrolls a clipped panel over the widgets under it.
using UnityEngine;

public class UIDraggablePanel : IgnoreTimeScale
{
	/// <summary>
	/// The axes the content scrolls on (1 free, 0 fixed).
	/// </summary>
	public Vector3 scale = Vector3.one;
	public Vector2 relativePositionOnReset = Vector2.zero;
	public UIScrollBar verticalScrollBar;

	public UIPanel panel { get { return GetComponent<UIPanel>(); } }

	/// <summary>
	/// The panel-space box around every widget under the panel.
	/// </summary>
	bool GetBounds(out Vector3 vMin, out Vector3 vMax)
	{
		vMin = Vector3.zero;
		vMax = Vector3.zero;
		UIPanel p = panel;
		if (p == null) return false;

		bool bAny = false;
		UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
		for (int i = 0; i < widgets.Length; ++i)
		{
			Transform t = widgets[i].transform;
			Vector2 size = widgets[i].relativeSize;
			Vector3 half = new Vector3(size.x * t.localScale.x * 0.5f, size.y * t.localScale.y * 0.5f, 0f);
			Vector3 pos = p.cachedTransform.InverseTransformPoint(t.position);

			if (!bAny)
			{
				vMin = pos - half;
				vMax = pos + half;
				bAny = true;
			}
			else
			{
				vMin = Vector3.Min(vMin, pos - half);
				vMax = Vector3.Max(vMax, pos + half);
			}
		}
		return bAny;
	}

	/// <summary>
	/// Moves the content by the offset: the panel moves and its clipping moves back, so the window stays where it is.
	/// </summary>
	public void MoveRelative(Vector3 relative)
	{
		UIPanel p = panel;
		transform.localPosition += relative;
		if (p == null) return;

		Vector4 cr = p.clipRange;
		cr.x -= relative.x;
		cr.y -= relative.y;
		p.clipRange = cr;
		UpdateScrollbars(false);
	}

	public void DisableSpring()
	{
		SpringPanel sp = GetComponent<SpringPanel>();
		if (sp != null) sp.enabled = false;
	}

	/// <summary>
	/// Brings the content back inside the clipped window if it was dragged out. Gives whether it had to move.
	/// </summary>
	public bool RestrictWithinBounds(bool instant)
	{
		UIPanel p = panel;
		Vector3 vMin, vMax;
		if (p == null || !GetBounds(out vMin, out vMax)) return false;

		Vector4 cr = p.clipRange;
		if (cr.z <= 0f || cr.w <= 0f) return false;

		Vector3 offset = Vector3.zero;
		offset.x = ConstrainAxis(vMin.x, vMax.x, cr.x - cr.z * 0.5f, cr.x + cr.z * 0.5f, false);
		offset.y = ConstrainAxis(vMin.y, vMax.y, cr.y - cr.w * 0.5f, cr.y + cr.w * 0.5f, true);
		if (scale.x == 0f) offset.x = 0f;
		if (scale.y == 0f) offset.y = 0f;

		if (offset.sqrMagnitude <= 0.000001f) return false;

		if (instant)
		{
			MoveRelative(offset);
		}
		else
		{
			SpringPanel.Begin(gameObject, transform.localPosition + offset, 13f);
		}
		return true;
	}

	// How far the content must move on one axis to cover the window; content smaller than the window keeps to its top (y) or left (x) edge.
	static float ConstrainAxis(float contentMin, float contentMax, float viewMin, float viewMax, bool bTop)
	{
		if (contentMax - contentMin <= viewMax - viewMin)
		{
			return bTop ? viewMax - contentMax : viewMin - contentMin;
		}
		if (contentMin > viewMin) return viewMin - contentMin;
		if (contentMax < viewMax) return viewMax - contentMax;
		return 0f;
	}

	/// <summary>
	/// Scrolls so the window shows the content at x (0 left, 1 right) and y (0 top, 1 bottom).
	/// </summary>
	public void SetDragAmount(float x, float y, bool updateScrollbars)
	{
		DisableSpring();

		UIPanel p = panel;
		Vector3 vMin, vMax;
		if (p == null || !GetBounds(out vMin, out vMax)) return;

		Vector4 cr = p.clipRange;
		if (cr.z <= 0f || cr.w <= 0f) return;

		float fCx = vMin.x + cr.z * 0.5f + Mathf.Max(0f, (vMax.x - vMin.x) - cr.z) * x;
		float fCy = vMax.y - cr.w * 0.5f - Mathf.Max(0f, (vMax.y - vMin.y) - cr.w) * y;

		Vector3 relative = new Vector3(cr.x - fCx, cr.y - fCy, 0f);
		if (scale.x == 0f) relative.x = 0f;
		if (scale.y == 0f) relative.y = 0f;
		MoveRelative(relative);

		if (updateScrollbars) UpdateScrollbars(false);
	}

	public void ResetPosition()
	{
		SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, false);
		SetDragAmount(relativePositionOnReset.x, relativePositionOnReset.y, true);
	}

	/// <summary>
	/// Sets the vertical scroll bar to how far down the window is and how much of the content it shows.
	/// </summary>
	public void UpdateScrollbars(bool recalculateBounds)
	{
		if (verticalScrollBar == null) return;

		UIPanel p = panel;
		Vector3 vMin, vMax;
		if (p == null || !GetBounds(out vMin, out vMax)) return;

		Vector4 cr = p.clipRange;
		float fContent = vMax.y - vMin.y;
		if (fContent <= 0f || cr.w <= 0f || fContent <= cr.w)
		{
			verticalScrollBar.barSize = 1f;
			verticalScrollBar.scrollValue = 0f;
			return;
		}

		float fTop = vMax.y - (cr.y + cr.w * 0.5f);
		verticalScrollBar.barSize = cr.w / fContent;
		verticalScrollBar.scrollValue = Mathf.Clamp01(fTop / (fContent - cr.w));
	}
}
