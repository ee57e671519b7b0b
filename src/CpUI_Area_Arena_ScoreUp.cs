/*
 * Shows and hides one shared arena score input panel built from the ArenaScore prefab, and lets
 * other code read or add to the number typed into it. Show keeps the instance in a static field.
 * It fades the instance and its child panels in on first creation, and fades out then destroys
 * them on hide. Input and SetScore both go through that field.
 */
using UnityEngine;

public class CpUI_Area_Arena_ScoreUp : MonoBehaviour 
{
	private static CpUI_Area_Arena_ScoreUp m_This = null;
	
	//----------------------------------------------------------------------------------------------------
	// UI Interface
	//----------------------------------------------------------------------------------------------------
	public UIInput		m_Input;

	/// <summary>
	/// Returns null while no panel is shown.
	/// </summary>
	public static UIInput Input
	{
		get
		{
			if( m_This != null )
			{
				return m_This.m_Input;
			}
			return null;
		}
	}

	/// <summary>
	/// Parses the text, treating empty as 0, adds nValue and writes the sum back; for example, "15"
	/// plus 5 becomes "20". m_This is read without a check, so Show(true) must come first, and
	/// non-numeric text makes int.Parse throw.
	/// </summary>
	public static void SetScore( int nValue )
	{
		if( m_This.m_Input != null )
		{
			int nInputScore = int.Parse( m_This.m_Input.text == string.Empty ? "0" : m_This.m_Input.text );
			nInputScore += nValue;
			m_This.m_Input.text = nInputScore.ToString();
		}
	}

	//----------------------------------------------------------------------------------------------------
	// Method
	//----------------------------------------------------------------------------------------------------
	public static CpUI_Area_Arena_ScoreUp Show( bool bShow, int nState = 0 )
	{
		if( bShow == false ) 
		{
			if( m_This == null ) return null;

			CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut );
			UIPanel[] upanelList = m_This.gameObject.GetComponentsInChildren<UIPanel>();
			foreach( UIPanel ui in upanelList )
				CpTweenCmd.Alpha( ui.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut );
			// Destruction waits 0.4 s so the 0.3 s fade completes first; the field is cleared
			// right away.
			CpTweenCmd.Destroy( m_This.gameObject, 0.4f );

			m_This = null;
			return null;
		}
		
		if( m_This == null )
		{
			GameObject obj = (GameObject)ResourceMgr.Instantiate( "UI", "ArenaScore", eLoadType.AssetBundle );
			m_This = obj.GetComponent< CpUI_Area_Arena_ScoreUp >();
			if( m_This == null )
			{
				CpDebug.Log( "CpUI_Store 없음 Prefabs/UI/ArenaScore" );
				return null;
			}
			
			obj.transform.parent        = UIMgr.UIClipping.transform;
			obj.transform.localPosition = new Vector3( 0, 0, 0 );
			obj.transform.localScale    = new Vector3( 1, 1, 1 );
			UIMgr.AdjustUISize( obj );
			
			CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut );
			UIPanel[] upanelList = m_This.gameObject.GetComponentsInChildren<UIPanel>();
			foreach( UIPanel ui in upanelList )
			{
				// Each child panel starts at zero alpha so its fade-in begins from invisible.
				ui.alpha = 0.0f;
				CpTweenCmd.Alpha( ui.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut );
			}
		}
		
		return m_This;
	}

	void Start () 
	{
	
	}

	void Update () 
	{
	
	}

}
