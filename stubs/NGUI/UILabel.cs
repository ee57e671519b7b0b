// Stands in for NGUI's UILabel: a widget that keeps its text, font and text effect.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	UIFont mFont;
	string mText = "";
	int mMaxLineWidth = 0;
	int mMaxLineCount = 0;
	Effect mEffectStyle = Effect.None;
	Color mEffectColor = Color.black;
	Vector2 mEffectDistance = Vector2.one;

	/// <summary>
	/// The scale the label had when it woke, before any language's font scale was put on it.
	/// </summary>
	public Vector3 m_vOriginalScale = Vector3.one;

	void Awake()
	{
		m_vOriginalScale = transform.localScale;
	}

	public string text
	{
		get { return mText; }
		set { mText = (value != null) ? value : ""; }
	}

	public UIFont font
	{
		get { return mFont; }
		set { mFont = value; }
	}

	public int lineWidth
	{
		get { return mMaxLineWidth; }
		set { mMaxLineWidth = value; }
	}

	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set { mMaxLineCount = value; }
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { mEffectStyle = value; }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { mEffectColor = value; }
	}

	public Vector2 effectDistance
	{
		get { return mEffectDistance; }
		set { mEffectDistance = value; }
	}

	/// <summary>
	/// The printed size of the text in character cells: its longest line (colour tags such as [ff0000] and [-] not counted) by its line count.
	/// </summary>
	public override Vector2 relativeSize
	{
		get
		{
			string[] lines = mText.Split('\n');
			int nWidest = 0;
			for (int i = 0; i < lines.Length; ++i)
			{
				int nLen = PrintedLength(lines[i]);
				if (nLen > nWidest) nWidest = nLen;
			}
			return new Vector2(nWidest, lines.Length);
		}
	}

	static int PrintedLength(string line)
	{
		int nLen = 0;
		for (int i = 0; i < line.Length; ++i)
		{
			if (line[i] == '[')
			{
				int nEnd = line.IndexOf(']', i);
				if (nEnd == i + 2 && line[i + 1] == '-') { i = nEnd; continue; }
				if (nEnd == i + 7 && IsHex(line, i + 1, 6)) { i = nEnd; continue; }
			}
			++nLen;
		}
		return nLen;
	}

	static bool IsHex(string s, int start, int count)
	{
		for (int i = start; i < start + count; ++i)
		{
			if (System.Uri.IsHexDigit(s[i]) == false) return false;
		}
		return true;
	}
}
