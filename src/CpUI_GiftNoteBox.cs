/*
 * Builds and runs a two-tab popup that shows the player's gift list and note list from
 * User.GiftList and User.NoteList. LoadRes creates the single instance with eight reusable rows
 * per tab and hooks each row list to a fill callback. Show loads it on first use, sets the static
 * tab state, refreshes the labels and the layout, and fades the panels in when the popup was
 * hidden. UpdateUI picks the tab and makes its CpUIList call UpdateUI_GiftSlot or
 * UpdateUI_NoteSlot for each visible row, which map a row index to a list entry.
 */
using UnityEngine;
using System;

public class CpUI_GiftNoteBox : MonoBehaviour {
	public GameObject m_goGift;
	public GameObject m_goNote;

	public UIPanel m_upGift;
	public UIPanel m_upNote;

	public UIDraggablePanel m_udpGift;
	public UIDraggablePanel m_udpNote;
 
	public UILabel m_ulCountValue;
	public UILabel m_ulHelpMsg;

	public UISprite m_usTapGift;
	public UISprite m_usTapNote;

	public UILabel m_ulTapGiftLabel;
	public UILabel m_ulTapNoteLabel;
 
	public CpUIList m_ulGiftList;
	public CpUIList m_ulNoteList;

	public GameObject m_goGiftAll;
	public UILabel m_ulGiftAll;
	public GameObject m_goRefreshGift;
	public UILabel m_ulRefreshGfit;

	public GameObject m_goGiftAlram;
	public GameObject m_goNoteAlram;
	public UISprite m_usGiftAlram;
	public UISprite m_usNoteAlram;

	/// <summary>
	/// Fixed pools of eight row components, filled by LoadRes. The slot callbacks check row indices
	/// against these lengths, so the pool size and the loop counts in LoadRes must match.
	/// </summary>
	[HideInInspector] public CpUI_Gift_Item[] m_aGiftItem = new CpUI_Gift_Item[8];
	[HideInInspector] public CpUI_Note_Item[]  m_aNoteItem = new CpUI_Note_Item[8];
	/// <summary>
	/// Sprite names swapped between the two tab buttons to mark which tab is active.
	/// </summary>
	string m_strTabBtn_Off = "Btn_RN_Tab01_Disable";
	string m_strTabBtn_On  = "Btn_RN_Tab01_Enable";
	/// <summary>
	/// CNT is the number of real tabs; Show casts nSubState straight to this enum, so 0 is Gift, 1
	/// is Note, and any other value matches no case in the UI switches.
	/// </summary>
	public enum eStateGiftNote
	{
		Gift= 0,
		Note= 1,
		CNT 
	};
	/// <summary>
	/// Static, so the last chosen tab is kept between Show calls and is read by UpdateUI_KW and
	/// UpdateUI.
	/// </summary>
	public static eStateGiftNote m_eState = eStateGiftNote.Gift;

	/// <summary>
	/// Single shared instance; Show creates it lazily through LoadRes and reuses it afterwards.
	/// </summary>
	public  static	CpUI_GiftNoteBox	m_This;
	/// <summary>
	/// Instantiates the popup prefab, builds both row pools, parents the popup under the clipping
	/// root and leaves it inactive. Because it is inactive, the first Show sees it as hidden and
	/// plays the fade-in.
	/// </summary>
	public static void LoadRes() {
		GameObject parent = ResourceMgr.Instantiate( "UI", "GiftNoteBox", eLoadType.AssetBundle );
		m_This = parent.GetComponent<CpUI_GiftNoteBox>();
		
		// If the prefab has no CpUI_GiftNoteBox component, it logs and returns before any rows are
		// built.
		if ( m_This == null ) {
			CpDebug.Log( "CpUI_Chatting 없음 Prefabs/UI/GiftNoteBox" );
			return;
		}

		GameObject goNoteBoxItem_GiftResource = ResourceMgr.Load( "UI" , "GiftNoteBox_GiftItem", eLoadType.AssetBundle ) as GameObject;

		int nCnt = 0;
		// Each gift row is named after its slot and stores that slot number in its get button's
		// command value, so a button press can tell which of the eight rows sent it.
		for ( nCnt = 0; nCnt < 8; nCnt++ ) {
			GameObject goNoteBoxItem_Gift = (GameObject)GameObject.Instantiate( goNoteBoxItem_GiftResource );
			goNoteBoxItem_Gift.transform.parent = m_This.m_ulGiftList.transform;
			goNoteBoxItem_Gift.name = nCnt.ToString();
			m_This.m_aGiftItem[nCnt] = goNoteBoxItem_Gift.GetComponent<CpUI_Gift_Item>();
			m_This.m_aGiftItem[nCnt].m_goGetBtn.GetComponent<CpCmd>().Value[0] = nCnt;
			
		}
		// Init runs before the callback is assigned, and Reposition runs after it, so the layout
		// pass can fill rows through UpdateUI_GiftSlot.
		m_This.m_ulGiftList.Init();
		m_This.m_ulGiftList.onUpdateList = new CpUIList.OnUpdateList( m_This.UpdateUI_GiftSlot );
		m_This.m_ulGiftList.Reposition();


		GameObject goNoteBoxItem_NoteResource = ResourceMgr.Load( "UI" , "GiftNoteBox_NoteItem", eLoadType.AssetBundle ) as GameObject;

		// Note rows follow the same pattern, but both the delete and the reply buttons carry the
		// row's slot number.
		for ( nCnt = 0; nCnt < 8; nCnt++ ) {
			GameObject goNoteBoxItem_Note = (GameObject)GameObject.Instantiate( goNoteBoxItem_NoteResource );
			goNoteBoxItem_Note.transform.parent = m_This.m_ulNoteList.transform;
			goNoteBoxItem_Note.name = nCnt.ToString();
			m_This.m_aNoteItem[nCnt] = goNoteBoxItem_Note.GetComponent<CpUI_Note_Item>();
			m_This.m_aNoteItem[nCnt].m_goDelBtn.GetComponent<CpCmd>().Value[0] = nCnt;
			m_This.m_aNoteItem[nCnt].m_goReplyBtn.GetComponent<CpCmd>().Value[0] = nCnt;
		}
		
		m_This.m_ulNoteList.Init();
		m_This.m_ulNoteList.onUpdateList = new CpUIList.OnUpdateList( m_This.UpdateUI_NoteSlot );
		m_This.m_ulNoteList.Reposition();		

		// Resets local position and scale after reparenting so the popup sits at the clipping
		// root's origin at unit scale before AdjustUISize runs.
		parent.transform.parent = UIMgr.UIClipping.transform;
		parent.transform.localPosition = new Vector3( 0, 0, 0 );
		parent.transform.localScale = new Vector3( 1,1,1);
		UIMgr.AdjustUISize( parent );
		parent.SetActive(false);
	}


	/// <summary>
	/// With bShow false it only deactivates an existing instance and returns null. With bShow true
	/// it makes sure the instance exists, sets the tab from nSubState, refreshes everything and
	/// returns the instance.
	/// </summary>
	public static CpUI_GiftNoteBox Show(bool bShow, int nSubState = 0, bool bDestroyImmediately = false ) {
		if ( !bShow ) {
			if( m_This == null ) {
				return null;
			}
			m_This.gameObject.SetActive( false ); 
			return null;
		}
		if ( m_This == null ) {
			LoadRes();
		}
		// Records whether the popup was hidden before activation, so the fade plays only on a
		// hidden-to-shown change and not when Show is called again while it is open.
		bool bDoAction = false;
		if( m_This.gameObject.activeSelf == false )
		{
			bDoAction = true;
		}
		// The state must be set before UpdateUI_KW and UpdateUI, because both branch on it.
		m_eState = (eStateGiftNote)nSubState;
		m_This.gameObject.SetActive(true);
		m_This.UpdateUI_KW();
		m_This.UpdateUI();

		//Action
		if( bDoAction )
		{
			// Every UIPanel on the root and on its children is set to alpha 0 and then tweened
			// back with a single ease-out pass.
			UIPanel[] aPanel =  m_This.gameObject.GetComponents<UIPanel>();
			foreach( UIPanel panel in aPanel )
			{
				panel.alpha = 0.0f;
				CpTweenCmd.Alpha(panel.gameObject, 0.3f, 1.0f, 0, UITweener.Method.EaseOut, UITweener.Style.Once , false );
			}
			UIPanel[] aChildPanel = m_This.gameObject.GetComponentsInChildren<UIPanel>();
			foreach( UIPanel panel in aChildPanel )
			{
				panel.alpha = 0.0f;
				CpTweenCmd.Alpha(panel.gameObject, 0.3f, 1.0f, 0, UITweener.Method.EaseOut, UITweener.Style.Once , false );
			}
		}
		//튜토리얼용
		if ( !Tutorial.CheckTutorial(eTutorial_0.Beginner_Package2) &&  Tutorial.CheckTutorial(eTutorial_0.Beginner_Package1) )
		{
			Tutorial.StartTutorial(eTutorial_0.Beginner_Package2);
		}

		return m_This;
	}

	/// <summary>
	/// Fills the localized tab, button and help texts. Only the help message depends on the current
	/// tab, so this must run after m_eState is set.
	/// </summary>
	public void UpdateUI_KW()
	{
		Utility.SetTextWithFont( m_ulTapGiftLabel , KW.Get("STR_GIFT_00") , true , true );
		Utility.SetTextWithFont( m_ulTapNoteLabel , KW.Get("STR_TITLE_20") , true , true );
		Utility.SetTextWithFont( m_ulGiftAll , KW.Get("STR_MSG_GIFT_01") , true , true );
		Utility.SetTextWithFont( m_ulRefreshGfit , KW.Get("STR_REFRESH_00") , true , true );

		switch( m_eState )
		{
		case eStateGiftNote.Gift:
			Utility.SetTextWithFont( m_ulHelpMsg , KW.Get("HT_PRESENT_8_10") , true , true );
			break;
		case eStateGiftNote.Note:
			Utility.SetTextWithFont( m_ulHelpMsg , KW.Get("HT_MESSAGE_8_4") , true , true );
			break;
		}
	}

	/// <summary>
	/// Refreshes the counter, tab styling and the active list for the current tab, then the alarm
	/// badges.
	/// </summary>
	public void UpdateUI() {
		// Expired gifts are removed first, so the count and the rows below reflect the trimmed
		// list.
		Gift.GiftTimeCheckRemove();
		// If either list is missing, it returns before any tab styling or list refresh happens,
		// and the alarm badges are not updated either.
		if ( User.GiftList == null || User.NoteList == null ) {
			 return;
		}
		//Drag Spring Restriction 
		if( m_udpGift != null )
		{
			m_udpGift.DisableSpring();
		}

		switch( m_eState )
		{
		case eStateGiftNote.Gift:
			// The counter shows the list size over 100. For example, 37 gifts shows "37/100".
			if ( User.GiftList.Count >= 100 ) {
				Utility.SetTextWithFont( m_ulCountValue , User.GiftList.Count.ToString() + "/" + 100.ToString() , true , true );
			}else{
				Utility.SetTextWithFont( m_ulCountValue , User.GiftList.Count.ToString() + "/" + 100.ToString() , true , true );
			}
			// The active tab gets the enabled sprite, depth 3 so it draws above the other tab at
			// depth 0, and an orange label; the inactive tab gets a grey label.
			m_usTapGift.spriteName = m_strTabBtn_On;
			m_usTapNote.spriteName = m_strTabBtn_Off;
			m_usTapGift.depth = 3;
			m_usTapNote.depth = 0;
			m_ulTapGiftLabel.color = new Color(1.0f , 0.72f ,0.0f);
			m_ulTapNoteLabel.color = new Color(0.45f , 0.48f ,0.52f);
			m_goGift.SetActive( true );
			m_goNote.SetActive( false );
			m_goGiftAll.SetActive( true );
			m_goRefreshGift.SetActive( true );
			// Sets the logical item count, then Reposition and UpdateListAll make the list call
			// UpdateUI_GiftSlot for the visible rows. Data indices beyond User.GiftList.Count hide
			// their rows, so unused slots stay invisible.
			m_ulGiftList.m_nItemCnt = 200;
			m_ulGiftList.Reposition();
			m_ulGiftList.UpdateListAll();
			m_udpGift.RestrictWithinBounds( false );
			break;
		// The note tab also hides the gift-only buttons (accept all and refresh), which the gift
		// tab turns on.
		case eStateGiftNote.Note:
			m_usTapNote.spriteName = m_strTabBtn_On;
			m_usTapGift.spriteName = m_strTabBtn_Off;
			m_usTapNote.depth = 3;
			m_usTapGift.depth = 0;
			m_ulTapNoteLabel.color = new Color(1.0f , 0.72f ,0.0f);
			m_ulTapGiftLabel.color = new Color(0.45f , 0.48f ,0.52f);
			Utility.SetTextWithFont( m_ulCountValue , User.NoteList.Count.ToString() + "/" + 100.ToString() , true , true );
			m_goGift.SetActive( false );
			m_goNote.SetActive( true );
			m_goGiftAll.SetActive( false );
			m_goRefreshGift.SetActive( false );
			m_ulNoteList.m_nItemCnt = 100;
			m_ulNoteList.Reposition();
			m_ulNoteList.UpdateListAll();
			m_udpNote.RestrictWithinBounds( false );

			//Note Alram CheckTime
			NewAlram.Set_NoteLastCheckTime();
			break;
		}

		UpdateUI_Alram();
	}

	/// <summary>
	/// Shows or hides each tab's badge from NewAlram. It runs at the end of every UpdateUI,
	/// whichever tab is active.
	/// </summary>
	public void UpdateUI_Alram()
	{
		bool bTabNoteAlram = NewAlram.Get_TabNoteAlram();
		m_goNoteAlram.SetActive( bTabNoteAlram );

		bool bTabGiftAlram = NewAlram.Get_TabGiftAlram();
		m_goGiftAlram.SetActive( bTabGiftAlram );
	}

	/// <summary>
	/// Callback from the gift CpUIList. nListIdx is the pooled row (0 to 7) and nDataIdx is the
	/// index into User.GiftList.
	/// </summary>
	public void UpdateUI_GiftSlot( int nListIdx , int nDataIdx )
	{
		// A row index outside the pool is only logged; no row is touched.
		if ( nListIdx < 0 || nListIdx >= m_aGiftItem.Length ){
			CpDebug.Log( nDataIdx );
			return;
		}

		// A data index past the end of the list hides the row, which is how rows below the last
		// gift become invisible.
		if ( nDataIdx < 0 || nDataIdx >= User.GiftList.Count ){
			m_aGiftItem[nListIdx].gameObject.SetActive( false );
			return;
		}

		m_aGiftItem[nListIdx].gameObject.SetActive( true );
		CGift temp = User.GiftList[nDataIdx];
		// A null entry returns after the row has been activated, so the row keeps the content of
		// whatever it showed before.
		if ( temp == null ){
			CpDebug.Log( "CpUI_Gift::UpdateUI_Slot() - temp is Null " );
			return;
		}
		// The gift timestamp is a count of seconds added to the Unix epoch shifted nine hours
		// forward. For example, date 3600 displays hour 10, minute 00.
		DateTime sendTime = new DateTime(1970,1,1, 9,0,0);
		sendTime = sendTime.AddSeconds( temp.date );

		// The same wIndex is looked up in both the unit and the item table. The slot is drawn only
		// if at least one of them finds it, and rewardtype later chooses which one is used.
		CUnitData data = UnitTbl.GetData( temp.wIndex );
		CItemData itemdata = ItemTbl.GetData( temp.wIndex );
		if ( data == null && itemdata == null ) {
			CpDebug.Log( "CpUI_Gift::UpdateUI_Slot - ItemData Not Found " );
			return;
		}
		Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Time, string.Format( " {0}.{1}.{2} - {3}:{4}", sendTime.Year.ToString(), sendTime.Month.ToString("D2" ) , sendTime.Day.ToString("D2"), sendTime.Hour.ToString("D2" ), sendTime.Minute.ToString( "D2" ) ), true, true );
 
		// The send time and lifetime are stored on the row before CoolTimeCheck, which reads them.
		m_aGiftItem[nListIdx].m_SendTime = temp.date;
		m_aGiftItem[nListIdx].m_EndTime = temp.tTimeLift;

		m_aGiftItem[nListIdx].CoolTimeCheck();

		if( temp.rewardtype == (int)eRewardType.Unit )
		{
			m_aGiftItem[nListIdx].m_CpUI_ItemSlot.UpdateData( data );
		}
		else
		{
			m_aGiftItem[nListIdx].m_CpUI_ItemSlot.UpdateData(itemdata );
		}

		// Counts above 1000 are shortened with a K suffix. For 1500, the remainder 500 is not
		// zero, so 1.5 is formatted with N1 to give "1.5K". For 2000, the remainder is zero, so
		// "2K" is shown. Exactly 1000 is not above 1000 and shows "1000".
		string strCountValue = string.Empty;
		if( temp.nCount > 1000 )
		{
			if( (temp.nCount % 1000f) != 0 )
			{
				strCountValue = ( (float)(temp.nCount / 1000f) ).ToString("N1") + "K";
			}
			else
			{
				strCountValue = ( (temp.nCount / 1000f) ).ToString() + "K";
			}
		}
		else
		{
			strCountValue = temp.nCount.ToString();
		}
		Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_CpUI_ItemSlot.m_Count, strCountValue , true, true );

		// An m_EndTime of -1 means the gift never expires. Otherwise, once the server time passes
		// the send time plus the lifetime, the button shows the expired text. For example, send
		// 1000 and lifetime 600 switch at server time 1601. The expired label uses the same key as
		// the note delete button.
		if( m_aGiftItem[nListIdx].m_EndTime != -1 &&  User.m_tCurServerTime > (m_aGiftItem[nListIdx].m_SendTime + m_aGiftItem[nListIdx].m_EndTime)  )
		{
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_GetBtn , KW.Get("HT_MESSAGE_8_7") , true , true );
		}
		else
		{
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_GetBtn , KW.Get("HT_PRESENT_8_12") , true , true );
		}

		// The keep label is set the same way for every gift type.
		Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Keep , KW.Get("STR_TIMEGIFT00") , true , true );

		// Each gift type picks its sender line and message template. Most types insert the
		// localized unit or item name, chosen by rewardtype, at the language index
		// Main.m_eLanguage.
		switch( temp.giftType )
		{
		case eGiftType.StoreGift:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName, temp.strSender , true, true );
			if( temp.rewardtype == (int)eRewardType.Unit ) {
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message, string.Format( KW.Get("HT_PRESENT_8_15"), temp.strSender, data.aName[(int)Main.m_eLanguage], temp.nCount.ToString() ), true, true );
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message, string.Format( KW.Get("HT_PRESENT_8_15"), temp.strSender, itemdata.aName[(int)Main.m_eLanguage], temp.nCount.ToString() ), true, true );
			}
			break;
		case eGiftType.Attendance:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName, KW.Get("STR_ATTENDANCE_19_1") , true, true );
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message, string.Format( KW.Get("STR_ATTENDANCE_19_2"), data.aName[(int)Main.m_eLanguage] ), true, true );
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message, string.Format( KW.Get("STR_ATTENDANCE_19_2"), itemdata.aName[(int)Main.m_eLanguage] ), true, true );
			}
			break;
		case eGiftType.GMTool:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName, temp.strSender , true, true );
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				// GM gifts put their title on a line above the usual sender/name/count message.
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message, temp.strTitle + "\n" + string.Format( KW.Get("HT_PRESENT_8_15"), temp.strSender, data.aName[(int)Main.m_eLanguage] , temp.nCount.ToString() ), true, true );
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message, temp.strTitle  + "\n" + string.Format( KW.Get("HT_PRESENT_8_15"), temp.strSender, itemdata.aName[(int)Main.m_eLanguage] , temp.nCount.ToString() ), true, true );
			}
			break;
		// Currency gifts show only the sender in the message and no item name.
		case eGiftType.HCoin:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , temp.strSender , true, true );
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("HT_PRESENT_8_16"), temp.strSender ), true, true );
			break;
		case eGiftType.Event:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , temp.strSender , true, true );
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("HT_PRESENT_8_15"), temp.strSender, data.aName[(int)Main.m_eLanguage] ,temp.nCount.ToString() ) , true, true );
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("HT_PRESENT_8_15"), temp.strSender, itemdata.aName[(int)Main.m_eLanguage] ,temp.nCount.ToString() ) , true, true );
			}
			break;
		case eGiftType.Friend:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , temp.strSender , true, true );
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_FRIEND_31_3"), temp.strSender ), true, true );
			break;
		// Raid and kingdom-war rewards use a fixed localized sender but reuse the friend message
		// template filled with strSender.
		case eGiftType.RaidReward:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName, KW.Get("STR_MESSAGE_11"), true , true );
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message, string.Format( KW.Get("STR_FRIEND_31_3"), temp.strSender ) , true, true);
			break;
		case eGiftType.KingdomWarReward:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName, KW.Get("STR_MESSAGE_12") , true, true );
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message, string.Format( KW.Get("STR_FRIEND_31_3"), temp.strSender ) , true, true );
			break;

		case eGiftType.BattleArenaReward:
			Utility.SetTextWithFont( m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_MESSAGE_83") , true , true );
			Utility.SetTextWithFont( m_aGiftItem[nListIdx].m_Message , KW.Get("STR_MESSAGE_85") , true , true );
			break;

		// Both arena daily types share one fixed title and message.
		case eGiftType.BattleArenaDaily:
		case eGiftType.Dummy_ArenaDaily:
			Utility.SetTextWithFont( m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_BA_RANKREWARD") , true , true );
			Utility.SetTextWithFont( m_aGiftItem[nListIdx].m_Message , KW.Get("STR_MSG_BA_RANKREWARD") , true , true );
			break;
		case eGiftType.Period:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_TYINGGOODS00") , true , true );
			Utility.SetTextWithFont( m_aGiftItem[nListIdx].m_Message , KW.Get("STR_MSG_TYINGGOODS02") , true , true );
			break;

		case eGiftType.PremiumPeriod:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_TYINGGOODS00"), true, true );
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , KW.Get("STR_MSG_TYINGGOODS06"), true, true );
			break;

		case eGiftType.Package:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_PACKAGE01"), true, true );
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_MSG_PACKAGE00"), data.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_MSG_PACKAGE00"), itemdata.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}

			break;
		case eGiftType.Subscrible:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_SUBSCRIBE"), true, true );
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_MSG_PACKAGE05"), data.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_MSG_PACKAGE05"), itemdata.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}
			
			break;

		case eGiftType.NewAttendance:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_ATTENDANCENEW00"), true, true );
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_MSG_ATTENDANCENEW05"), data.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_MSG_ATTENDANCENEW05"), itemdata.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}

			break;

		case eGiftType.ComeBackAttendance:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_ATTENDANCENEW01"), true, true );
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_MSG_ATTENDANCENEW06"), data.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_MSG_ATTENDANCENEW06"), itemdata.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}

			break;
		case eGiftType.ConnectReward:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_CONNECT_REWARD_00"), true, true );
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_CONNECT_REWARD_05"), data.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_CONNECT_REWARD_05"), itemdata.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}

			break;


		case eGiftType.PerfectClear:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_Area_Clear01"), true, true );
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_Area_Clear04"), data.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_Area_Clear04"), itemdata.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}
			break;
		// Quest rewards use mission wording while the mission UI is open and quest wording
		// otherwise.
		case eGiftType.Quest:
			string strTitleKW = string.Empty;
			string strBodyKW = string.Empty;
			
			if( CpUI_Mission.IsShow() )
			{
				strTitleKW = "STR_Mission030";
				strBodyKW = "STR_Mission031";
			}
			else
			{
				strTitleKW = "STR_MSG_QUESTREWARD";
				strBodyKW = "STR_MSG_QUEST001";
			}
			
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , KW.Get(strTitleKW), true, true );
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get(strBodyKW), data.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get(strBodyKW), itemdata.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}
			
			break;
		case eGiftType.GuildRaid:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_GUILDRAID_MSG04"), true, true );
			// Guild raid rewards clear the message text so a reused row does not show the previous
			// gift's message.
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Empty, true, true );
			break;

		case eGiftType.BattleRoom:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_HINTHEROARENA01") , true, true );
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("HT_OPTION_9_48") , data.aName[(int)Main.m_eLanguage]) , true, true ); 
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("HT_OPTION_9_48") , itemdata.aName[(int)Main.m_eLanguage]) , true, true ); 
			}
			break;
		case eGiftType.Vip:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_NVIP09") , true, true);
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_NVIP10"), temp.strSender , data.aName[(int)Main.m_eLanguage]), true , true ) ;
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_NVIP10"), temp.strSender , itemdata.aName[(int)Main.m_eLanguage]), true , true ) ;
			}
			break;
		case eGiftType.Mission:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_Mission030"), true, true );
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_Mission031"), data.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_Mission031"), itemdata.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}
			break;
		case eGiftType.EventAttendance:
			Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_UserName , KW.Get("STR_EVENT_ATTENDANCE06"), true, true );
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_EVENT_ATTENDANCE07"), data.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message , string.Format( KW.Get("STR_EVENT_ATTENDANCE07"), itemdata.aName[(int)Main.m_eLanguage]) , true, true ) ;
			}
			break;
			
		// Unlisted types set only the message in the store-gift style. m_UserName is left as it
		// was, so a reused row keeps the name from the gift it showed before.
		default:
			if( temp.rewardtype == (int)eRewardType.Unit )
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message, string.Format( KW.Get("HT_PRESENT_8_15"), temp.strSender, data.aName[(int)Main.m_eLanguage] , temp.nCount.ToString() ), true, true );
			}
			else
			{
				Utility.SetTextWithFont(m_aGiftItem[nListIdx].m_Message, string.Format( KW.Get("HT_PRESENT_8_15"), temp.strSender, itemdata.aName[(int)Main.m_eLanguage] , temp.nCount.ToString() ), true, true );
			}
			break;
		}	
	} 

	/// <summary>
	/// Callback from the note CpUIList. It follows the same row and data index rules as
	/// UpdateUI_GiftSlot, but reads User.NoteList.
	/// </summary>
	public void UpdateUI_NoteSlot( int nListIdx , int nDataIdx )
	{
		if ( nListIdx < 0 || nListIdx >= m_aNoteItem.Length ){
			CpDebug.Log( nDataIdx );
			return;
		}
		
		if ( nDataIdx < 0 || nDataIdx >= User.NoteList.Count ){
			m_aNoteItem[nListIdx].gameObject.SetActive( false );
			return;
		}
		
		m_aNoteItem[nListIdx].gameObject.SetActive( true );
		CNote temp = User.NoteList[nDataIdx];
		// As with gifts, a null entry leaves an active row with its previous content.
		if ( temp == null ){
			CpDebug.Log( "CpUI_Note::UpdateUI_Slot() - temp is Null " );
			return;
		}
		// Uses the same nine-hour-shifted epoch as gift timestamps.
		DateTime sendTime = new DateTime(1970,1,1, 9,0,0);
		sendTime = sendTime.AddSeconds( temp.date );

		Utility.SetTextWithFont(m_aNoteItem[nListIdx].m_UserName , temp.strSender , false , true );
		
		// The icon sprite comes from the note type. Both button labels are refreshed on every fill
		// because rows are reused.
		m_aNoteItem[nListIdx].m_MessageIcon.spriteName = GiftNote.GetNoteTypeSpriteName( temp.etype );
		Utility.SetTextWithFont(m_aNoteItem[nListIdx].m_DelBtn , KW.Get("HT_MESSAGE_8_7") , true , true );
		Utility.SetTextWithFont(m_aNoteItem[nListIdx].m_ReplyBtn , KW.Get("STR_MESSAGE_3") , true , true );
		// Normal and raid notes show their stored text. Wanted notes build a two-line localized
		// message around the sender. Any other type leaves the previous message in place.
		switch( temp.etype )
		{
		case eNoteType.Normal:
			Utility.SetTextWithFont(m_aNoteItem[nListIdx].m_Message , temp.strMessage , false, true );
			break;
		case eNoteType.Wanted:
			Utility.SetTextWithFont(m_aNoteItem[nListIdx].m_Message , string.Format( KW.Get("STR_WANTED_34_1") , temp.strSender ) + "\n" + KW.Get("STR_WANTED_34_2") , true, true );
			break;
		case eNoteType.Raid:
			Utility.SetTextWithFont(m_aNoteItem[nListIdx].m_Message , temp.strMessage , true, true );
			break;
		}

		// Both branches produce a two-digit minute. For example, minute 7 becomes "0" plus "7",
		// giving "07", and minute 42 prints as "42".
		if ( sendTime.Minute < 10 ) {
			Utility.SetTextWithFont(m_aNoteItem[nListIdx].m_Time, string.Format( " {0}.{1}.{2} - {3}:{4}", sendTime.Year.ToString(), sendTime.Month.ToString("D2" ) , sendTime.Day.ToString("D2"), sendTime.Hour.ToString("D2" ),string.Format("{0}{1}", "0", sendTime.Minute.ToString( "D1" ) ) ), true, true );
		}else{
			Utility.SetTextWithFont(m_aNoteItem[nListIdx].m_Time, string.Format( " {0}.{1}.{2} - {3}:{4}", sendTime.Year.ToString(), sendTime.Month.ToString("D2" ) , sendTime.Day.ToString("D2"), sendTime.Hour.ToString("D2" ),sendTime.Minute.ToString( "D2" ) ), true, true );
		}
	} 

}
