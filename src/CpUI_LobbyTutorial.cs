/*
 * Creates, tracks and removes one lobby tutorial panel through the static m_This. Show(true) loads
 * the panel prefab from an asset bundle, attaches it under the normal UI root, stores its
 * component and fills its labels. Show(false) destroys the panel and clears the reference.
 * UpdateKW reads m_This, so it runs only after Show(true) has set it.
 */
using UnityEngine;

public class CpUI_LobbyTutorial : MonoBehaviour {

	public UILabel		m_ulAp;
	public UILabel		m_ulEtc;
	public UILabel		m_ulExplore;
	public UILabel		m_ulGold;
	public UILabel		m_ulGp;
	public UILabel		m_ulHc;
	public UILabel		m_ulItem;
	public UILabel		m_ulLuby;
	public UILabel		m_ulLv;
	public UILabel		m_ulOption;
	public UILabel		m_ulRaid;
	public UILabel		m_ulSp;

	/// <summary>
	/// Holds the panel created most recently; IsShow reports whether it is set.
	/// </summary>
	public static CpUI_LobbyTutorial m_This	= null;

	public static CpUI_LobbyTutorial Show( bool bShow = true ) {
		if ( bShow == false ) {
			Destroy( m_This.gameObject );
			// Clearing the reference here makes IsShow return false after the panel is hidden.
			m_This = null;
			return null;
		}
		// Each call makes a new panel, and m_This then points to that newest one.
		GameObject newUI		= ResourceMgr.Instantiate( "UI", "Main_Tutorial", eLoadType.AssetBundle );
		newUI.transform.parent	= UIMgr.UINormal.transform;
		// Assigning parent keeps the world transform, so the local values are reset to put the
		// panel at the root's origin with unit scale.
		newUI.transform.localPosition = Vector3.zero;
		newUI.transform.localScale = Vector3.one;

		m_This	= newUI.GetComponent<CpUI_LobbyTutorial>();
		
		UpdateKW();
		return m_This;
	}
	public static bool IsShow() {	return m_This != null ? true : false;	}

	//-- 기본 키워드 셋팅하기
	//--------------------------------------------------------------------------------------------------------------
	public static void	UpdateKW() {
		// Labels left unassigned are skipped. Each assigned label gets the keyword text found by
		// its key.
		if ( m_This.m_ulAp != null )		Utility.SetTextWithFont( m_This.m_ulAp,			T_KW.Get( "Tmenu0009" ), true, true );
		if ( m_This.m_ulEtc != null )		Utility.SetTextWithFont( m_This.m_ulEtc,		T_KW.Get( "Tmenu0008" ), true, true );
		if ( m_This.m_ulExplore != null )	Utility.SetTextWithFont( m_This.m_ulExplore,	T_KW.Get( "Tmenu0011" ), true, true );
		if ( m_This.m_ulGold != null )		Utility.SetTextWithFont( m_This.m_ulGold,		T_KW.Get( "Tmenu0001" ), true, true );
		if ( m_This.m_ulGp != null )		Utility.SetTextWithFont( m_This.m_ulGp,			T_KW.Get( "Tmenu0004" ), true, true );
		if ( m_This.m_ulHc != null )		Utility.SetTextWithFont( m_This.m_ulHc,			T_KW.Get( "Tmenu0002" ), true, true );
		if ( m_This.m_ulItem != null )		Utility.SetTextWithFont( m_This.m_ulItem,		T_KW.Get( "Tmenu0006" ), true, true );
		if ( m_This.m_ulLuby != null )		Utility.SetTextWithFont( m_This.m_ulLuby,		T_KW.Get( "Tmenu0003" ), true, true );
		if ( m_This.m_ulLv != null )		Utility.SetTextWithFont( m_This.m_ulLv,			T_KW.Get( "Tmenu0000" ), true, true );
		if ( m_This.m_ulOption != null )	Utility.SetTextWithFont( m_This.m_ulOption,		T_KW.Get( "Tmenu0005" ), true, true );
		if ( m_This.m_ulRaid != null )		Utility.SetTextWithFont( m_This.m_ulRaid,		T_KW.Get( "Tmenu0010" ), true, true );
		if ( m_This.m_ulSp != null )		Utility.SetTextWithFont( m_This.m_ulSp,			T_KW.Get( "Tmenu0007" ), true, true );
	}
}
