/*
 * Drives the endless-dungeon ranking screen as one shared instance. Show builds it from an asset
 * bundle on first use, creates two lists of eight reusable slots, and hides it either at once or
 * after a fade. On each show, it sets localized captions, then applies the chosen tab through
 * UpdateUI(int), then may start a tutorial step. UpdateUI switches tab sprites, depths, colors and
 * panels, fills the player's own record, and ends with the reset countdown. The lists call back
 * UpdateUI_Slot and UpdateUI_Slot_Reward with a slot index and a data index, so the same slots are
 * refilled as the list scrolls.
 */
using UnityEngine;
using System;
using NETWORK.Protocol;

public class CpUI_Area_EndlessDungeon : MonoBehaviour
{
	public UILabel m_ulTextBtnRankFriend;
	public UILabel m_ulTextBtnRankTotal;
	public UILabel m_ulTextBtnRankReward;

	public UILabel m_ulTextMyRanking;
	public UILabel m_ulTextBestRecord;
	public UILabel m_ulTextTodayRecord;
	public UILabel[] m_ulATextFloor;
	public UILabel m_ulTextGetReward;
	public UILabel[] m_ulATextTime;
	public UILabel m_ulTextPrevRecord;

	public UILabel m_LabelRemainRankedTime;

	public const long m_lInitRewardTime = 86401;				// 초기화 시간
	/// <summary>
	/// Seconds per day; ApplyTimeAndTimeText wraps the shifted server time by this to get the local
	/// time of day.
	/// </summary>
	public const long m_lInitTimeDayToSecond = 60 * 60 * 24;	// 하루
	public const int m_nTimeMinToSecond = 60;
	public const int m_nTimeHourToSecond = 60 * 60;
	/// <summary>
	/// Added to server time so the day boundary falls at local midnight; the DateTime built in
	/// UpdateUI(int) starts at 09:00 for the same nine-hour shift.
	/// </summary>
	public const long m_lNationGapTime = 32400;									// 9시간(32400), 현지화시간으로 계산하기 위해서 정의

	public UIPanel m_Panel_Rank_Oneself;
	public UIPanel m_Panel_Rank_Other_Clipping;
	public UIPanel m_Panel_Reward_Clipping;
	public GameObject m_TabMenuObj;

	public CpUIList m_CpUIList_Reward;
	/// <summary>
	/// Eight pooled reward slots, created in Show; the reward list reuses them for its 15 rows.
	/// </summary>
	public CpUI_BattleInfo_Reward_Item[] m_aItem_Reward = new CpUI_BattleInfo_Reward_Item[8];

	public UISprite m_Sprite_Tab_Rank_Friend;
	public UISprite m_Sprite_Tab_Rank_Total;
	public UISprite m_Sprite_Tab_Rank_Reward;

	public UISprite m_usEnter;
	public UISprite m_usAlram;
	public UISprite m_usEnter_Mark;

	public UISprite m_usRankUpdateInfo;

    public CpUIList m_CpUIList;
	/// <summary>
	/// Eight pooled rank slots, reused for however many entries
	/// EndlessDungeon.EndlessDungeonRankList holds.
	/// </summary>
	public CpUI_Area_Endless_Rank_Item[] m_aItem_Rank_List = new CpUI_Area_Endless_Rank_Item[8];
    public CpUI_UnitIcon m_MyInfo_UnitIcon;
    public UILabel m_Label_MyInfo_Rank;
	public UILabel m_Label_MyInfo_Best_Record_Floor;
	public UILabel m_Label_MyInfo_Best_Record_Time;
	public UILabel m_Label_MyInfo_Today_Record_Floor;
	public UILabel m_Label_MyInfo_Today_Record_Time;
	public UILabel m_MyInfo_Percent;

	public UILabel m_ulRankUpdateInfo;

	public UILabel m_MyInfo_Reward_Floor;
	public UILabel m_MyInfo_Reward_Score;

	public GameObject m_goRaidEnter;
	public UILabel m_uIgoRaidRadey;

	public enum eUIState                  
	{
		Rank_Friend = 0,   // 친구
		Rank_Total,        // 전체
		Rank_Reward,       // 보상
		Info,              // 스테이지정보
		CNT,
	}

	/// <summary>
	/// CNT means no tab is chosen yet; UpdateUI(int) overwrites it on every Show.
	/// </summary>
	public eUIState m_UIState = eUIState.CNT;

	/// <summary>
	/// The single open instance. Show sets it and clears it on hide before any fade finishes, so a
	/// following Show builds a fresh object while the old one fades out.
	/// </summary>
	private static CpUI_Area_EndlessDungeon m_This = null;
	/// <summary>
	/// Tab caption colors: the selected tab gets the first and the other two get the second.
	/// </summary>
	public static Color m_ActiveColor = new Color(1.0f, 0.72f, 0.0f, 1.0f);
	public static Color m_InActiveColor = new Color(0.45f, 0.48f, 0.52f, 1.0f);

	public static bool m_bFristEnter = true;

	/// <summary>
	/// With bShow false, tears down the current instance. With bShow true, creates the instance if
	/// needed and refreshes it for tab nState, which is cast straight to eUIState. Returns the
	/// instance, or null when hiding or when the prefab lacks this component.
	/// </summary>
	public static CpUI_Area_EndlessDungeon Show(bool bShow, int nState, bool bDestroyImmediately = false)
	{
		if(bShow == false)
		{
			if(m_This == null)
				return null;

			// Immediate destruction skips the fade. Otherwise the root, both rank panels, the
			// reward panel and the tab bar fade to zero alpha over 0.3 s, and the object is
			// destroyed at 0.4 s, after the fade ends.
			if(bDestroyImmediately == true)
			{
				GameObject.Destroy(m_This.gameObject);
			}
			else
			{
				CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once);
				CpTweenCmd.Alpha(m_This.m_Panel_Rank_Oneself.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once);
				CpTweenCmd.Alpha(m_This.m_Panel_Rank_Other_Clipping.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once);
				CpTweenCmd.Alpha(m_This.m_Panel_Reward_Clipping.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once);
				CpTweenCmd.Alpha(m_This.m_TabMenuObj, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once);

				
				CpTweenCmd.Destroy(m_This.gameObject, 0.4f);
			}

			m_This = null;
		}
		else
		{
			if(m_This == null)
			{
				GameObject obj = ResourceMgr.Instantiate("UI", "Map_Area_EndlessDungeon", eLoadType.AssetBundle);
				m_This = obj.GetComponent<CpUI_Area_EndlessDungeon>();
				if(m_This == null)
				{
					CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Map_Area_EndlessDungeon");
					return null;
				}

				#region Reward UI
				// Builds eight copies of the slot prefab under the reward list and names them 0 to
				// 7; Init and the onUpdateList hook then let the list refill them per data row.
				UnityEngine.Object orgObj2 = ResourceMgr.Load("UI", "BattleInfo_reward_slot", eLoadType.AssetBundle);
				for(int i = 0; i < 8; ++i)
				{
					GameObject item = Instantiate(orgObj2) as GameObject;
					item.transform.parent = m_This.m_CpUIList_Reward.transform;
					item.name = i.ToString();
					m_This.m_aItem_Reward[i] = item.GetComponent<CpUI_BattleInfo_Reward_Item>();
					item.transform.localPosition = Vector3.zero;
				}
				m_This.m_CpUIList_Reward.Init();
				m_This.m_CpUIList_Reward.onUpdateList = m_This.UpdateUI_Slot_Reward;
				m_This.m_CpUIList_Reward.Reposition();
				#endregion

				#region Rank UI
				UnityEngine.Object orgObj3 = ResourceMgr.Load("UI", "EndlessDungeon_rank_slot", eLoadType.AssetBundle);
				for(int i = 0; i < 8; ++i )
				{
					GameObject item = Instantiate( orgObj3 ) as GameObject;
					item.transform.parent = m_This.m_CpUIList.transform;
					item.name = i.ToString();
					m_This.m_aItem_Rank_List[i] = item.GetComponent<CpUI_Area_Endless_Rank_Item>();
					item.transform.localPosition = Vector3.zero;
				}
				m_This.m_CpUIList.Init();
				m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;
				m_This.m_CpUIList.Reposition();

				#endregion

				// Parented under the shared clipping root and reset to the origin at unit scale
				// before AdjustUISize runs.
				obj.transform.parent = UIMgr.UIClipping.transform;
				obj.transform.localPosition = new Vector3(0, 0, 0);
				obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
				UIMgr.AdjustUISize(obj);

				m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;
				m_This.m_CpUIList_Reward.onUpdateList = m_This.UpdateUI_Slot_Reward;

				// Captured once so the Friend and Total tabs can put a scrolled rank panel back at
				// its starting position and clip range.
				m_This.m_InitRankPanelPos = m_This.m_Panel_Rank_Other_Clipping.gameObject.transform.localPosition;
				m_This.m_InitRankPanelCenterPos = m_This.m_Panel_Rank_Other_Clipping.clipRange;
			}

			// Captions are set before UpdateUI because UpdateUI_MyEndlessDungeonInfo places the
			// enter mark from the measured size of the ready label, whose text UpdateUI_KW writes.
			m_This.UpdateUI_KW();
			m_This.UpdateUI(nState);
			m_This.UpdateUI_Alram();

			// Starts tutorial step 1 only when CheckTutorial reports false for step 1 and true for
			// step 0.
			if(!Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_1) && Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_0))
			{
				Tutorial.StartTutorial(eTutorial_1.Endless_Dungeon_1);
			}
		}

		return m_This;
	}

	private string m_strTapOn	= "Btn_RN_Tab01_Enable";
	private string m_strTapOff	= "Btn_RN_Tab01_Disable";

	private string m_strHelpOn	= "Btn_D_Info_On";
	private string m_strHelpOff	= "Btn_D_Info_Off";

	private string m_strRaid_EnterOn = "Btn_RN02";
	private string m_strRaid_EnterOff = "Btn_D_Enter";

    public Vector3 m_InitRankPanelPos;
	public Vector4 m_InitRankPanelCenterPos;

	public UIDraggablePanel m_udpRank;
	public UISprite m_usRewardButton;

	/// <summary>
	/// Re-applies the current tab, and does nothing when no screen is open.
	/// </summary>
	public static void UpdateUI()
	{
		if(m_This == null)
			return;

		m_This.UpdateUI((int)m_This.m_UIState);
	}

	public void UpdateUI(int nState)
	{
		// Has no range check: a value outside the enum matches no case below, yet the reward
		// button and the countdown still refresh.
		m_UIState = (eUIState)nState;

		// Server seconds since 1970 plus nine hours give local time. From 00:00 to 00:29 the
		// button shows Btn_RN05 whatever the reward state; otherwise state 1 gives Btn_RN02 and
		// any other value gives Btn_RN05. For example, local 00:15 gives Btn_RN05, and 01:00 with
		// state 1 gives Btn_RN02.
		DateTime endTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);

		if( endTime.Hour == 0 &&  endTime.Minute < 30 ) 
		{
			m_This.m_usRewardButton.spriteName = "Btn_RN05";
		}
		else
		{
			if( User.EndlessDungeon.byRewardState == 1 )
			{
				m_This.m_usRewardButton.spriteName = "Btn_RN02";
			}
			else
			{
				m_This.m_usRewardButton.spriteName = "Btn_RN05";
			}

		}
		

		switch(m_UIState)
		{
		case eUIState.Rank_Friend:
			{
				// Stops any scroll spring and restores the saved clip range and position, so each
				// switch to this tab starts the list at its saved origin.
				m_udpRank.DisableSpring();
				m_Panel_Rank_Other_Clipping.clipRange = m_InitRankPanelCenterPos;
				m_Panel_Rank_Other_Clipping.gameObject.transform.localPosition = m_InitRankPanelPos;

				m_Sprite_Tab_Rank_Friend.spriteName	= m_strTapOn;
				m_Sprite_Tab_Rank_Total.spriteName	= m_strTapOff;
				m_Sprite_Tab_Rank_Reward.spriteName	= m_strTapOff;


				// Depth 4 against 2 draws the selected tab above its neighbours.
				m_Sprite_Tab_Rank_Friend.depth	= 4;
				m_Sprite_Tab_Rank_Total.depth	= 2;
				m_Sprite_Tab_Rank_Reward.depth	= 2;


				m_ulTextBtnRankFriend.color	= m_ActiveColor;
				m_ulTextBtnRankTotal.color	= m_InActiveColor;
				m_ulTextBtnRankReward.color	= m_InActiveColor;


				// Shows the own-record panel and the enter button; the rank list panel is switched
				// back on by UpdateUI_CpUIList, not here.
				m_Panel_Reward_Clipping.gameObject.SetActive(false);
				m_Panel_Rank_Oneself.gameObject.SetActive(true);

				m_goRaidEnter.SetActive(true);
				m_usEnter.spriteName = m_strRaid_EnterOn;

				UpdateUI_MyEndlessDungeonInfo();

			} break;
		// Matches Rank_Friend except for which tab is highlighted.
		case eUIState.Rank_Total:
			{
				m_udpRank.DisableSpring();
				m_Panel_Rank_Other_Clipping.clipRange = m_InitRankPanelCenterPos;
				m_Panel_Rank_Other_Clipping.gameObject.transform.localPosition = m_InitRankPanelPos;
				m_Sprite_Tab_Rank_Friend.spriteName	= m_strTapOff;

				m_Sprite_Tab_Rank_Total.spriteName	= m_strTapOn;
				m_Sprite_Tab_Rank_Reward.spriteName	= m_strTapOff;


				m_Sprite_Tab_Rank_Friend.depth	= 2;
				m_Sprite_Tab_Rank_Total.depth	= 4;
				m_Sprite_Tab_Rank_Reward.depth	= 2;              

				m_ulTextBtnRankFriend.color	= m_InActiveColor;
				m_ulTextBtnRankTotal.color	= m_ActiveColor;
				m_ulTextBtnRankReward.color	= m_InActiveColor;


				m_Panel_Reward_Clipping.gameObject.SetActive(false);
				m_Panel_Rank_Oneself.gameObject.SetActive(true);

				m_goRaidEnter.SetActive(true);
				m_usEnter.spriteName = m_strRaid_EnterOn;

				UpdateUI_MyEndlessDungeonInfo();
			} break;
		// Hides the rank list and shows the reward list; the enter button keeps whatever state the
		// previous tab left it in.
		case eUIState.Rank_Reward:
			{	
				m_Sprite_Tab_Rank_Friend.spriteName	= m_strTapOff;
				m_Sprite_Tab_Rank_Total.spriteName	= m_strTapOff;
				m_Sprite_Tab_Rank_Reward.spriteName = m_strTapOn;

				m_Sprite_Tab_Rank_Friend.depth	= 2;
				m_Sprite_Tab_Rank_Total.depth	= 2; 
				m_Sprite_Tab_Rank_Reward.depth	= 4;

				m_ulTextBtnRankFriend.color	= m_InActiveColor;
				m_ulTextBtnRankTotal.color	= m_InActiveColor;
				m_ulTextBtnRankReward.color	= m_ActiveColor;

				m_Panel_Rank_Other_Clipping.gameObject.SetActive(false);
				m_Panel_Reward_Clipping.gameObject.SetActive(true);

				UpdateUI_Reward();
				UpdateUI_RewardInfo();
				UpdateUI_MyEndlessDungeonInfo();
				
			} break;
		// No tab is highlighted, and the own-record panel, reward panel and enter button are all
		// hidden.
		case eUIState.Info:
			{
				m_Sprite_Tab_Rank_Friend.spriteName	= m_strTapOff;
				m_Sprite_Tab_Rank_Total.spriteName	= m_strTapOff;
				m_Sprite_Tab_Rank_Reward.spriteName	= m_strTapOff;

				m_Sprite_Tab_Rank_Friend.depth	= 2;
				m_Sprite_Tab_Rank_Total.depth	= 2;
				m_Sprite_Tab_Rank_Reward.depth	= 2;

				m_Panel_Reward_Clipping.gameObject.SetActive(false);
				m_Panel_Rank_Oneself.gameObject.SetActive(false);

				m_goRaidEnter.SetActive(false);

				UpdateUI_StageInfo();
			} break;
		}

		// Runs for every state, including values with no matching case.
		ApplyTimeAndTimeText();
	}

	/// <summary>
	/// Writes localized captions, then sets fixed label scales, then caps widths with
	/// ResizeLabel_X: 170 for the two record headers and 50 for the floor and time captions.
	/// </summary>
	public void UpdateUI_KW()
	{
		Utility.SetTextWithFont(m_ulTextBtnRankFriend,		KW.Get("STR_RANK_FRIEND"), true, true);
		Utility.SetTextWithFont(m_ulTextBtnRankTotal,		KW.Get("STR_RANK_ALL"), true, true);
		Utility.SetTextWithFont(m_ulTextBtnRankReward,		KW.Get("STR_MESSAGE_44"), true, true);
		Utility.SetTextWithFont(m_ulTextMyRanking,			KW.Get("STR_MESSAGE_19"), true, true);
		Utility.SetTextWithFont(m_ulTextBestRecord,			KW.Get("STR_BESTRECORD"), true, true);

		Utility.SetTextWithFont(m_ulTextTodayRecord,		KW.Get("STR_TODAYRECORD"), true, true);
		Utility.SetTextWithFont(m_ulATextFloor[0],			KW.Get("STR_ED_FLOOR"), true, true);

		Utility.SetTextWithFont(m_ulATextFloor[1],			KW.Get("STR_ED_FLOOR"), true, true);

		Utility.SetTextWithFont(m_ulTextGetReward,			KW.Get("STR_ED_GETREWARD"), true, true);
		Utility.SetTextWithFont(m_uIgoRaidRadey,			KW.Get("STR_MESSAGE_45"), true, true);

		Utility.SetTextWithFont(m_ulATextTime[0],			KW.Get("STR_RECORDTIME"), true, true);

		Utility.SetTextWithFont(m_ulATextTime[1],			KW.Get("STR_RECORDTIME"), true, true);
		Utility.SetTextWithFont(m_ulTextPrevRecord,			KW.Get("STR_ED_PASSRECORD"), true, true);

		Utility.SetTextWithFont(m_ulRankUpdateInfo,			KW.Get("STR_MESSAGE_20"), true, true);

		m_ulTextBestRecord.transform.localScale = new Vector3(24.0f, 24.0f, 1.0f);
		m_ulTextTodayRecord.transform.localScale = new Vector3(24.0f, 24.0f, 1.0f);

		m_ulATextFloor[0].transform.localScale = new Vector3(20.0f, 21.0f, 1.0f);
		m_ulATextFloor[1].transform.localScale = new Vector3(20.0f, 21.0f, 1.0f);

		m_ulATextTime[0].transform.localScale = new Vector3(20.9f, 22.0f, 1.0f);
		m_ulATextTime[1].transform.localScale = new Vector3(20.9f, 22.0f, 1.0f);

		CpLabel.ResizeLabel_X(m_ulTextBestRecord, 170.0f);
		CpLabel.ResizeLabel_X(m_ulTextTodayRecord, 170.0f);

		CpLabel.ResizeLabel_X(m_ulATextFloor[0], 50.0f);
		CpLabel.ResizeLabel_X(m_ulATextFloor[1], 50.0f);

		CpLabel.ResizeLabel_X(m_ulATextTime[0], 50.0f);
		CpLabel.ResizeLabel_X(m_ulATextTime[1], 50.0f);
	}

	public void UpdateUI_Alram()
	{
	}

	public void UpdateUI_Reward()
	{
		// Fixed at 15 rows; UpdateUI_Slot_Reward hides any slot whose data index falls outside 0
		// to 14.
		m_This.m_CpUIList_Reward.m_nItemCnt = 15;
		m_This.m_CpUIList_Reward.Reposition();
		m_This.m_CpUIList_Reward.UpdateListAll();
	}

	public void UpdateUI_StageInfo()
	{
	}

	/// <summary>
	/// Fills the list for one tab. The rank tabs take their row count from the shared rank list and
	/// re-enable the panel that the reward tab hides.
	/// </summary>
	public void UpdateUI_CpUIList(eUIState nState)
	{
		switch(nState)
		{
		case eUIState.Rank_Friend:
		case eUIState.Rank_Total:
		{
			m_This.m_Panel_Rank_Other_Clipping.gameObject.SetActive(true);

            m_This.m_CpUIList.m_nItemCnt = EndlessDungeon.EndlessDungeonRankList.Count;
            m_This.m_CpUIList.Reposition();
            m_This.m_CpUIList.UpdateListAll();
        } break;
		case eUIState.Rank_Reward:
		{
			m_This.UpdateUI_Reward();
		} break;
		case eUIState.Info:
		{
			m_This.UpdateUI_StageInfo();
		} break;
		}

	}

	/// <summary>
	/// Writes the player's rank, reward percentages, today's and best records, places the enter
	/// mark, and sets the party leader icon. It stops with a dev message box when the rank label is
	/// not assigned.
	/// </summary>
	public void UpdateUI_MyEndlessDungeonInfo()
	{ 
		if( m_Label_MyInfo_Rank == null )
		{
			 MsgBox.Open(eMsgBoxType.Dev, " (UpdateUI_MyEndlessDungeonInfo)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			 return;
		}

		Utility.SetTextWithFont( m_Label_MyInfo_Rank,												 string.Format( "{0}", User.EndlessDungeon.nRanking.ToString("n0") ), true, true );
		Utility.SetTextWithFont( m_MyInfo_Reward_Score						 ,						 string.Format( " ( {0}%)"     , User.EndlessDungeon.byOldPercent.ToString()      ), true, true );
		Utility.SetTextWithFont( m_MyInfo_Reward_Floor						 ,					User.EndlessDungeon.nOldRanking.ToString()										, true, true );
  

		// A floor count is shown as group-step with five steps per group, where a multiple of five
		// ends a group. For example, 7 gives 2-2, 10 first gives 3-0 and then 2-5, and 0 gives 1-0
		// because the Floor > 1 test leaves it unchanged.
		int Floor = User.EndlessDungeon.nToday_Record_Floor / 5 + 1;
		int Stage = User.EndlessDungeon.nToday_Record_Floor % 5;

		if(Stage == -1) Stage = 0;
		if( Floor > 1 && Stage == 0) 
		{
			Stage = 5;
			Floor--;
		}


		Utility.SetTextWithFont( m_Label_MyInfo_Today_Record_Floor										, string.Format( "{0}-{1}", Floor, Stage ), true, true );

		// Time is in milliseconds and is shown as minutes, seconds and hundredths, two digits
		// each; 83450 ms gives 01' 23" 45. Hours are dropped, so 61 minutes shows as 01'.
		double RecordTime = User.EndlessDungeon.nToday_Record_Time;
		TimeSpan AAddTestTimeSpan = TimeSpan.FromMilliseconds( RecordTime );

		Utility.SetTextWithFont( m_Label_MyInfo_Today_Record_Time
			, string.Format( "{0}' {1}\" {2}", AAddTestTimeSpan.Minutes.ToString( "D2" ), AAddTestTimeSpan.Seconds.ToString( "D2" ), (AAddTestTimeSpan.Milliseconds / 10).ToString( "D2" ) ), true, true );

		// The best record uses the same group-step rule as today's record.
		Floor = User.EndlessDungeon.nTotal_Record_Floor / 5 + 1;
		Stage = User.EndlessDungeon.nTotal_Record_Floor % 5;

		if(Stage == -1) Stage = 0;
		if( Floor > 1 && Stage == 0) 
		{
			Stage = 5;
			Floor--;
		}


		Utility.SetTextWithFont( m_Label_MyInfo_Best_Record_Floor
			, string.Format( "{0}-{1}", Floor, Stage ), true, true );


		double BestRecordTime = User.EndlessDungeon.nTotal_Record_Time;
		TimeSpan BestTimeSpan = TimeSpan.FromMilliseconds( BestRecordTime );

		Utility.SetTextWithFont( m_Label_MyInfo_Best_Record_Time
			, string.Format( "{0}' {1}\" {2}", BestTimeSpan.Minutes.ToString( "D2" ), BestTimeSpan.Seconds.ToString( "D2" ), (BestTimeSpan.Milliseconds / 10).ToString( "D2" )) , true, true );

		Utility.SetTextWithFont( m_MyInfo_Percent											 ,						 string.Format( " ( {0}%)"     , User.EndlessDungeon.byPercent.ToString()      ), true, true );
		CpLabel.SetLabelPos_Auto(CpLabel.eSortType.LEFT, m_MyInfo_Reward_Floor, m_MyInfo_Reward_Score, 10);

		Vector3 vDestPos;

		// Places the enter mark left of the ready label by 0.6 of its scaled width; for example,
		// width 100 at scale 1 gives x = -60.
		vDestPos.x = (float)((m_uIgoRaidRadey.relativeSize.x * m_uIgoRaidRadey.m_vOriginalScale.x) *-0.6);
		vDestPos.y = 2f;
		vDestPos.z = -5f;

		m_usEnter_Mark.transform.localPosition	= vDestPos;

		// Without a normal-party leader, the icon keeps whatever it showed before.
		CUnitInfo My_Party_Leader = User.GetCurPartyLeader(eParty.Normal);

		if(My_Party_Leader != null)
		{
		m_MyInfo_UnitIcon.UpdateUI_Icon( My_Party_Leader.tbl.IconCode, My_Party_Leader.data.byUpgrade );
		}
	}

	/// <summary>
	/// Static copy of the reward-button rule in UpdateUI(int). It reads m_This, so an instance must
	/// be open.
	/// </summary>
	public static void UpdateUI_RewardInfo()
	{
		DateTime endTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);


		if( endTime.Hour == 0 &&  endTime.Minute < 30 ) 
		{
			m_This.m_usRewardButton.spriteName = "Btn_RN05";
		}
		else
		{
			if( User.EndlessDungeon.byRewardState == 1 )
			{
				m_This.m_usRewardButton.spriteName = "Btn_RN02";
			}
			else
			{
				m_This.m_usRewardButton.spriteName = "Btn_RN05";
			}

		}
		

	}

	/// <summary>
	/// List callback: nListIdx picks one of the eight slots and nDataIdx picks the rank entry. An
	/// out-of-range slot index is only logged, and a data index past the list hides the slot. The
	/// slot index, not the data index, is handed on as the row's visit command value.
	/// </summary>
	public void UpdateUI_Slot(int nListIdx, int nDataIdx)
	{
        if (nListIdx < 0 || nListIdx >= m_aItem_Rank_List.Length)
        {
            CpDebug.Log(nDataIdx);

            return;
        }

        if (nDataIdx < 0 || nDataIdx >= EndlessDungeon.EndlessDungeonRankList.Count)
        {
            m_aItem_Rank_List[nListIdx].gameObject.SetActive(false);
            return;
        }

        ENDLESS_DUNGEON_RANK_DATA tbl = EndlessDungeon.EndlessDungeonRankList[ nDataIdx ];
        // Table data for the entry's leader unit, passed along to the row.
        CUnitData LeaderUnit = UnitTbl.GetData( tbl.LeaderUnitData.wIdx );

        m_aItem_Rank_List[nListIdx].UpdateUI(tbl, nListIdx, LeaderUnit );
    }

	/// <summary>
	/// Same contract as UpdateUI_Slot, except reward table keys start at 1, so data index 0 reads
	/// key 1 and 14 reads key 15.
	/// </summary>
	public void UpdateUI_Slot_Reward(int nListIdx, int nDataIdx)
	{
		if(nListIdx < 0 || nListIdx >= m_aItem_Reward.Length)
		{
			CpDebug.Log(nDataIdx);
			return;
		}

		if(nDataIdx < 0 || nDataIdx >= 15)
		{
			m_aItem_Reward[nListIdx].gameObject.SetActive(false);
			return;
		}

		CEndRewData tbl = EndRewTbl.GetData(nDataIdx + 1);

		m_aItem_Reward[nListIdx].UpdateUI(tbl, nListIdx);
	}

	public void UpdateUI_Slot_StageInfo(int nListIdx, int nDataIdx)
	{

	}

	/// <summary>
	/// Seconds left until local midnight: (server time + 9 h) mod one day is the local time of day,
	/// which is subtracted from a full day. For example, local 22:30 (81000 s) leaves 5400 s, shown
	/// as 1 h 30 min. At exactly midnight the result is 86400 s, shown as 24 h 0 min.
	/// </summary>
	public static void ApplyTimeAndTimeText()
	{
		long lRemainTime					= m_lInitTimeDayToSecond - ((User.m_tCurServerTime + m_lNationGapTime) % m_lInitTimeDayToSecond);

		int nRemainTimeHour				= (int)(lRemainTime / (long)m_nTimeHourToSecond);
		int nRemainTimeMinute			= (int)((lRemainTime / (long)m_nTimeMinToSecond) % (long)60);
	 
	 
		// The values are computed either way; the label is written only while a screen is open.
		if(m_This != null)
		{
			Utility.SetTextWithFont(m_This.m_LabelRemainRankedTime, string.Format(KW.Get("STR_RANKENDTIME"), nRemainTimeHour, nRemainTimeMinute), true, true);
		}
	}
}
