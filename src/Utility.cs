using UnityEngine;

/// <summary>
/// Shared helpers of the screens and units: label text in the language's font, layers, turning a
/// direction about the Y axis, the language a chat sender's ID is written in, and a countdown's text.
/// </summary>
public static class Utility
{
	/// <summary>
	/// Sets the label's text. bFont: the label takes the font of the client language
	/// (GC_Font.m_aFont[Main.m_eLanguage]); false keeps the label's own font, for text users typed
	/// (names, chat). bScale: when the font is swapped, the label is scaled by that nation's font
	/// scale (GC_Font.m_aNationScale), once per swap. A missing label is passed over.
	/// </summary>
	public static void SetTextWithFont(this UILabel label, string strText, bool bFont = true, bool bScale = true)
	{
		if (label == null)
		{
			return;
		}

		if (bFont)
		{
			UIFont font = GC_Font.m_aFont[(int)Main.m_eLanguage];
			if (label.font != font)
			{
				label.font = font;
				if (bScale)
				{
					label.transform.localScale = Vector3.Scale(label.transform.localScale, GC_Font.m_aNationScale[(int)Main.m_eLanguage]);
				}
			}
		}

		label.text = strText;
	}

	/// <summary>
	/// Puts the object on the layer, and with bChildren every object under it too.
	/// </summary>
	public static void SetLayer(GameObject go, int nLayer, bool bChildren)
	{
		if (go == null)
		{
			return;
		}

		go.layer = nLayer;
		if (bChildren == false)
		{
			return;
		}

		for (int i = 0; i < go.transform.childCount; i++)
		{
			SetLayer(go.transform.GetChild(i).gameObject, nLayer, true);
		}
	}

	/// <summary>
	/// Turns the vector about the Y axis by fRad radians, the way Unity turns a positive Y angle
	/// (clockwise seen from above): (0,0,1) by PI/2 gives (1,0,0).
	/// </summary>
	public static void Rotate_Y(ref Vector3 v, float fRad)
	{
		float fCos = Mathf.Cos(fRad);
		float fSin = Mathf.Sin(fRad);
		float x = v.x * fCos + v.z * fSin;
		float z = -v.x * fSin + v.z * fCos;
		v.x = x;
		v.z = z;
	}

	/// <summary>
	/// The language a sender's ID is written in, from the script of its letters: Hangul KR, kana JP,
	/// Thai TH. IDs of other letters (Latin, Han shared by several languages) can't be told apart
	/// and give CNT, which the callers replace by the client language.
	/// </summary>
	public static eLanguage GetLanguage(string strID)
	{
		if (string.IsNullOrEmpty(strID))
		{
			return eLanguage.CNT;
		}

		foreach (char c in strID)
		{
			if ((c >= '\uAC00' && c <= '\uD7A3') || (c >= '\u1100' && c <= '\u11FF') || (c >= '\u3130' && c <= '\u318F'))
			{
				return eLanguage.KR;
			}
			if (c >= '\u3040' && c <= '\u30FF')
			{
				return eLanguage.JP;
			}
			if (c >= '\u0E00' && c <= '\u0E7F')
			{
				return eLanguage.TH;
			}
		}
		return eLanguage.CNT;
	}

	/// <summary>
	/// A countdown's text: whole hours, then minutes and seconds of two digits (1 h 23 min 45 s gives "1:23:45", 26 h gives "26:00:00").
	/// </summary>
	public static string GetTimerText(System.TimeSpan ts)
	{
		return string.Format("{0}:{1:00}:{2:00}", (long)ts.TotalHours, ts.Minutes, ts.Seconds);
	}
}
