/*
 * Shows the store's friend picker as a single shared popup that lists User.FriendList in a
 * recycled scroll list. Show builds it from the Store_FriendList prefab, fades the root and every
 * child panel in from 0, and sets UpdateUI_Slot as the list's fill callback. UpdateUI then sets
 * the item count and asks the list to redraw, which calls UpdateUI_Slot for each visible row.
 * Show(false) fades all panels out, destroys the object after 0.4 s and clears the shared
 * reference.
 */
using UnityEngine;

public class CpUI_Store_FriendList : MonoBehaviour 
{
	[System.Serializable]
	public class CFriendList
	{
		public GameObject		m_goParentObj;
		public CpUI_UnitIcon	m_aUnit;
		public UILabel			m_ulLv;
		public UILabel			m_ulName;
		public UILabel			m_ulLastLogin;		
		public UISprite			m_usFrameBG;
	}
	
	public CpUIList			m_CpUIList;
	/// <summary>
	/// Eight reusable rows. The list passes a row index into this array and a data index into
	/// User.FriendList.
	/// </summary>
	public CFriendList[]	m_aUnit = new CFriendList[8];
	public GameObject		m_goHelpLabel;
	public UILabel		    m_ulHelpLabel;
	public UILabel		    m_ulTitle;
		
	static CpUI_Store_FriendList m_This = null;
	public static CpUI_Store_FriendList Show( bool bShow )
	{
		if( bShow == false )
		{
			if( m_This == null )
				return null;
			CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 0, 0 , UITweener.Method.EaseOut, UITweener.Style.Once, false);
			UIPanel[] aPanels = m_This.gameObject.GetComponentsInChildren<UIPanel>();
			foreach( UIPanel pl in aPanels )
			{
				CpTweenCmd.Alpha( pl.gameObject, 0.3f, 0, 0 , UITweener.Method.EaseOut, UITweener.Style.Once, false);
			}
            CpTweenCmd.Destroy(m_This.gameObject, 0.4f, false);
			

            m_This = null;
			return null;
		}
		
		if( m_This == null )
		{
			GameObject obj = ResourceMgr.Instantiate( "UI", "Store_FriendList", eLoadType.AssetBundle );
			m_This = obj.GetComponent<CpUI_Store_FriendList>();
			
			if( m_This == null )
			{
				CpDebug.Log( "CpUI_Store 없음 Prefabs/UI/Store_FriendList" );
				return null;
			}
	
			m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;
			
			obj.transform.parent = UIMgr.UIClipping.transform;
			obj.transform.localPosition = new Vector3( 0.0f, 0.0f, -60.0f );
			obj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
			UIMgr.AdjustUISize( obj );
			CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 1, 0 , UITweener.Method.EaseOut, UITweener.Style.Once, false);
			UIPanel[] aPanels = m_This.gameObject.GetComponentsInChildren<UIPanel>();
			foreach( UIPanel pl in aPanels )
			{
				pl.alpha = 0;
				CpTweenCmd.Alpha( pl.gameObject, 0.3f, 1, 0 , UITweener.Method.EaseOut, UITweener.Style.Once, false);
			}
		}
		
		m_This.UpdateUI();
		
		return m_This;
	}

	public static bool IsShow()
	{
		return m_This != null ? true : false;
	}
	
	public void UpdateUI()
	{
        Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_MSG_GIFT_07"), true, true);
		// When the friend list is empty, the help text shows instead of rows.
		m_CpUIList.m_nItemCnt = User.FriendList.Count;	
		if( m_CpUIList.m_nItemCnt <= 0 )
		{
			Utility.SetTextWithFont( m_ulHelpLabel, KW.Get("STR_FRIEND_31_4"), true, true );		
			m_goHelpLabel.SetActive( true );
		}
		else
		{
			m_goHelpLabel.SetActive( false );
		}

		m_CpUIList.Reposition();
		m_CpUIList.UpdateListAll();
	}
	
	public void UpdateUI_Slot( int nListIdx, int nDataIdx )
	{
		// A row index outside the eight slots is logged and ignored. A data index past the friend
		// count hides the row; with three friends, data index 3 is hidden.
		if( nListIdx < 0 || nListIdx >= m_aUnit.Length )
		{
			CpDebug.Log( nDataIdx );
			return;
		}
		
		if( nDataIdx < 0 || nDataIdx >= User.FriendList.Count )
		{
			m_aUnit[nListIdx].m_goParentObj.SetActive( false );

			return;
		}
		else
		{
			m_aUnit[nListIdx].m_goParentObj.SetActive( true );
		}
		
		CFriend temp = User.FriendList[nDataIdx];

		if( temp == null )
		{	
			CpDebug.Log( "CpUI_Note::UpdateUI_Slot() - temp is Null " );
			return;
		}

		// The base is the Unix epoch with 9 hours added, so tLastLogin seconds come out 9 hours
		// later than UTC. This is compared with the UTC clock shifted the same way below.
		System.DateTime org_date = new System.DateTime( 1970, 1, 1, 9, 0, 0 );
		System.DateTime last_date = org_date.AddSeconds( temp.data.tLastLogin );	
		
		Utility.SetTextWithFont( m_aUnit[nListIdx].m_ulName, temp.data.szFriendName, true, true );
		Utility.SetTextWithFont( m_aUnit[nListIdx].m_ulLv, temp.data.byLevel.ToString(), true, true );

		// The leader icon and last-login text are filled only when the friend's leader unit has a
		// table entry. Otherwise the reused row keeps what it showed before.
		if (temp.LeaderUnit.tbl != null)
		{
			CUnitData unitData = UnitTbl.GetData(temp.data.leaderUnitData.wIdx);
			if (unitData != null)
			{
				// A fresh CUnitInfo that carries only the leader's level and table data, for the
				// icon.
				CUnitInfo info = new CUnitInfo();
				info.data.byLevel = temp.data.leaderUnitData.byLevel;
				info.tbl = unitData;
				m_aUnit[nListIdx].m_aUnit.UpdateUI(info, true, true, true);

			}

			System.TimeSpan ts = System.DateTime.UtcNow.AddHours(9) - last_date;
			// TimeSpan parts are truncated. Two days and 5 hours shows 2 with the day suffix, and
			// 30 days 23 hours still shows 30. Only 31 days or more gets the red text. Under one
			// minute no case matches, and the row keeps its previous text.
			if (ts.Days > 30)
			{
				Utility.SetTextWithFont(m_aUnit[nListIdx].m_ulLastLogin, "[ff0000]" + KW.Get("STR_MESSAGE_27_26"), true, true);
			}
			else if (ts.Days >= 1)
			{
				Utility.SetTextWithFont(m_aUnit[nListIdx].m_ulLastLogin, "[ffffff]" + ts.Days.ToString() + KW.Get("STR_MESSAGE_27_27"), true, true);
			}
			else if (ts.Hours >= 1)
			{
				Utility.SetTextWithFont(m_aUnit[nListIdx].m_ulLastLogin, "[74eb00]" + ts.Hours.ToString() + KW.Get("STR_MESSAGE_27_28"), true, true);
			}
			else if (ts.Minutes >= 1)
			{
				Utility.SetTextWithFont(m_aUnit[nListIdx].m_ulLastLogin, "[74eb00]" + ts.Minutes.ToString() + KW.Get("STR_MESSAGE_27_29"), true, true);
			}	
		}
	}	
}
