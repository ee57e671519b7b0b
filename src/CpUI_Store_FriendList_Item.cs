/*
 * Holds the label and sprite links for one friend-list row. Nothing here fills them, and Check
 * only logs "Link Error" for each of the six that is unassigned.
 */
using UnityEngine;

public class CpUI_Store_FriendList_Item : MonoBehaviour 
{
	public UILabel			m_UserName;
	public UILabel			m_Lv;

	public UISprite			m_LeaderIcon;
	public UISprite			m_LeadrGrade;
	public UILabel			m_LeaderLv;

	public UILabel			m_LastLogIn;

	public void Check()
	{		
		if( m_UserName == null )
			CpDebug.Log( "Link Error" );

		if( m_Lv == null )
			CpDebug.Log( "Link Error" );	
		
		if( m_LeaderIcon == null )
			CpDebug.Log( "Link Error" );
		
		if( m_LeadrGrade == null )
			CpDebug.Log( "Link Error" );
		
		if( m_LeaderLv == null )
			CpDebug.Log( "Link Error" );
		
		if( m_LastLogIn == null )
			CpDebug.Log( "Link Error" );
	}
}
