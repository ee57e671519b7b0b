// Stands in for NGUI's TweenAlpha: fades the alpha of the object's panel or widget.
using UnityEngine;

/// <summary>
/// Fades the alpha of the object's panel, or else of the first widget under it, from from to to.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	UIPanel mPanel;
	UIWidget mWidget;
	bool mFound = false;

	void Find()
	{
		if (mFound) return;
		mFound = true;
		mPanel = GetComponent<UIPanel>();
		if (mPanel == null) mWidget = GetComponentInChildren<UIWidget>();
	}

	public float alpha
	{
		get
		{
			Find();
			if (mPanel != null) return mPanel.alpha;
			if (mWidget != null) return mWidget.alpha;
			return 0f;
		}
		set
		{
			Find();
			if (mPanel != null) mPanel.alpha = value;
			else if (mWidget != null) mWidget.alpha = value;
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}

	static public TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;

		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}
