/*
 * Runs a horizontal ticker of help texts using two labels that scroll left in turn. SetHelpText
 * loads the texts for a UI state, places the labels one after the other and gives them the first
 * two entries. Update moves both labels each call, and when one scrolls past the left edge it
 * moves that label behind the other and gives it the next text through ProcSetNextText. Show fades
 * the popup and its child panels out, schedules its destruction and clears m_This, after which
 * Update does nothing.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class HelpMsg : MonoBehaviour
{
	public static HelpMsg m_This = null;

	public UIPanel m_Panel = null;
	public UILabel m_Label_0 = null;
	public UILabel m_Label_1 = null;
	public UIPanel m_ClipPanel = null;

	/// <summary>
	/// Texts cycled by the ticker; m_nCurTextIdx is the index of the text most recently assigned to
	/// a label.
	/// </summary>
	private static List<string> m_HelpTextList = new List<string>();
	private static int m_nCurTextIdx = 0;
	private static Vector4 m_DefaultClipRange;

	/// <summary>
	/// Fades the root and every child UIPanel to alpha 0 over 0.3 seconds and destroys the object
	/// 0.4 seconds later, just after the fade; neither parameter affects this.
	/// </summary>
	public static void Show( eUI state, int nSubState )
	{
		if( m_This == null )
		{
			return;
		}

		CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false );

		UIPanel[] arrPanel = m_This.gameObject.GetComponentsInChildren<UIPanel>();
		for( int i=0; i < arrPanel.Length; ++i )
		{
			CpTweenCmd.Alpha( arrPanel[i].gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false );
		}

		CpTweenCmd.Destroy( m_This.gameObject, 0.4f, false );
		// Cleared immediately so later calls see no instance even while the fade plays.
		m_This = null;
	}

	public static void Update()
	{
		if( m_This == null )
		{
			return;
		}

		// Nothing scrolls while the panel is hidden in the hierarchy.
		if( m_This.m_Panel == null || !m_This.m_Panel.gameObject.activeInHierarchy )
		{
			return;
		}

		if( m_This.m_Label_0 != null )
		{
			Vector2 vec2RelSize = m_This.m_Label_0.relativeSize;
			float fWidth = vec2RelSize.x * m_This.m_Label_0.transform.localScale.x;
			// Right edge of the label is x plus scaled width; once it passes -640 the label is
			// fully off the left side.
			float fPosX = m_This.m_Label_0.transform.localPosition.x + fWidth;

			if( fPosX < -640.0f && m_This.m_Label_1 != null )
			{
				vec2RelSize = m_This.m_Label_1.relativeSize;
				float fTargetWidth = vec2RelSize.x * m_This.m_Label_1.transform.localScale.x;
				float fTargetEndPosX = m_This.m_Label_1.transform.localPosition.x + fTargetWidth;
				
				if( fTargetEndPosX < 640.0f )
				{
					// Clamped so a recycled label always re-enters from beyond 640. Example: if
					// the other label ends at 300, this one moves to 680; if it ends at 900, this
					// one moves to 940.
					fTargetEndPosX = 640.0f;
				}

				m_This.m_Label_0.transform.localPosition = new Vector3( fTargetEndPosX + 40.0f, m_This.m_Label_0.transform.localPosition.y, m_This.m_Label_0.transform.localPosition.z );

				// Show next text
				ProcSetNextText( m_This.m_Label_0 );
			}
			else
			{
				// Scrolls at 30 units per second, for example 0.5 units per frame at 60 frames per
				// second.
				float fPos = m_This.m_Label_0.transform.localPosition.x - 30.0f * Time.deltaTime;
				m_This.m_Label_0.transform.localPosition = new Vector3( fPos, m_This.m_Label_0.transform.localPosition.y, m_This.m_Label_0.transform.localPosition.z );
			}
		}

		// Mirror of the block above with the two labels swapped.
		if( m_This.m_Label_1 != null )
		{
			Vector2 vec2RelSize = m_This.m_Label_1.relativeSize;
			float fWidth = vec2RelSize.x * m_This.m_Label_1.transform.localScale.x;
			float fPosX = m_This.m_Label_1.transform.localPosition.x + fWidth;

			if( fPosX < -640.0f && m_This.m_Label_0 != null )
			{
				vec2RelSize = m_This.m_Label_0.relativeSize;
				float fTargetWidth = vec2RelSize.x * m_This.m_Label_0.transform.localScale.x;
				float fTargetEndPosX = m_This.m_Label_0.transform.localPosition.x + fTargetWidth;
				
				if( fTargetEndPosX < 640.0f )
				{
					fTargetEndPosX = 640.0f;
				}

				m_This.m_Label_1.transform.localPosition = new Vector3( fTargetEndPosX + 40.0f, m_This.m_Label_1.transform.localPosition.y, m_This.m_Label_1.transform.localPosition.z );

				// Show next text
				ProcSetNextText( m_This.m_Label_1 );
			}
			else
			{
				float fPos = m_This.m_Label_1.transform.localPosition.x - 30.0f * Time.deltaTime;
				m_This.m_Label_1.transform.localPosition = new Vector3( fPos, m_This.m_Label_1.transform.localPosition.y, m_This.m_Label_1.transform.localPosition.z );
			}
		}
	}

	/// <summary>
	/// Rebuilds the text list from localized keys: Inven_Item gives two entries, UnitUpgrade four
	/// and any other state none. m_This must be set before this is called.
	/// </summary>
	public static void SetHelpText( eUI state, int nSubState )
	{
		m_HelpTextList.Clear();

		switch( state )
		{
		case eUI.Inven_Item:
			string strText = string.Empty;

			strText = KW.Get( "HT_ITEM_4_1" );
			m_HelpTextList.Add( strText );

			strText = KW.Get( "HT_ITEM_4_2" );
			m_HelpTextList.Add( strText );
			break;

		case eUI.UnitUpgrade:
			string strText2 = string.Empty;

			strText2 = KW.Get( "HT_UNIT_3_9" );
			m_HelpTextList.Add( strText2 );

			strText2 = KW.Get( "HT_UNIT_3_10" );
			m_HelpTextList.Add( strText2 );

			strText2 = KW.Get( "HT_UNIT_3_11" );
			m_HelpTextList.Add( strText2 );

			strText2 = KW.Get( "HT_UNIT_3_12" );
			m_HelpTextList.Add( strText2 );
			break;

		default:
			break;
		}

		m_nCurTextIdx = 0;

		if( m_This.m_Label_0 != null && m_This.m_Label_1 != null )
		{
			// Label_0 starts at x -600, and Label_1 sits 40 units after Label_0's right edge but
			// never before x 680. Example: a 500-wide Label_0 ends at -100, which is clamped to
			// 640, so Label_1 sits at 680.
			m_This.m_Label_0.transform.localPosition = new Vector3( -600, m_This.m_Label_0.transform.localPosition.y, m_This.m_Label_0.transform.localPosition.z );
	
			Vector2 vec2RelSize = m_This.m_Label_0.relativeSize;
			float fWidth = vec2RelSize.x * m_This.m_Label_0.transform.localScale.x;
			float fPosX = m_This.m_Label_0.transform.localPosition.x + fWidth;

			if( fPosX < 640.0f )
			{
				fPosX = 640.0f;
			}

			m_This.m_Label_1.transform.localPosition = new Vector3( fPosX + 40.0f, m_This.m_Label_1.transform.localPosition.y, m_This.m_Label_1.transform.localPosition.z );

			if( m_HelpTextList.Count > 0 )
			{
				// Label_0 gets entry 0, and ProcSetNextText advances to entry 1 for Label_1; with
				// a single entry the index wraps and both labels show the same text.
				Utility.SetTextWithFont( m_This.m_Label_0, m_HelpTextList[m_nCurTextIdx] );
				ProcSetNextText( m_This.m_Label_1 );
			}
			else
			{
				Utility.SetTextWithFont( m_This.m_Label_0, string.Empty );
				Utility.SetTextWithFont( m_This.m_Label_1, string.Empty );
			}
		}
	}

	/// <summary>
	/// Advances the shared index first, wrapping to 0 past the end, then assigns that text, so with
	/// two entries the labels alternate 0, 1, 0, 1. Does nothing for a null label or an empty list.
	/// </summary>
	public static void ProcSetNextText( UILabel label )
	{
		if( label == null )
		{
			return;
		}

		if( m_HelpTextList.Count <= 0 )
		{
			return;
		}

		++m_nCurTextIdx;

		if( m_nCurTextIdx >= m_HelpTextList.Count )
		{
			m_nCurTextIdx = 0;
		}

		Utility.SetTextWithFont( label, m_HelpTextList[m_nCurTextIdx] );
	}
}
