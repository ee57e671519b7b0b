/*
 * Static command handlers that mostly pass one UI action and its integer arguments to a single
 * feature system, such as the stage flow, item upgrade, book, guild, chat, mission or store code.
 * The stage exit handlers share one shape: a Stage procedure is tried, and when it reports failure
 * a lobby command runs instead; three of them also reset Time.timeScale to 1 on the way out. A few
 * handlers can run as a pair of calls. The first call, made with no message box shown, opens a box
 * whose confirm action is this same command. The second call, made while MsgBox.bShow is set, does
 * the work. The state these handlers read lives in other classes, chiefly Stage.m_Stage,
 * MsgBox.bShow, UIMgr.CurUIState and User.data.
 */
using UnityEngine;
using System;
using NETWORK.Protocol;


public partial class CpCmd : IgnoreTimeScale
{
	public static void Cmd_SkipOpening()
	{
		CpUI_Openning.Skip();
	}
	public static void Cmd_FrostLandTutorial(int nValue)
	{
		Tutorial.FrostLandTutorial(nValue);
	}

	public static void Cmd_BF_ToMoveUI(int nValue)
	{
		Stage.MoveToUI(nValue);
	}

	public static void Cmd_IB_Event()
	{
		CControlData kData = ControlTbl.GetData(1);

	}

	public static void Cmd_ShowFreeOffer ()
	{

	}

	public static void Cmd_CI_Close()
	{
		// The coroutine held in Main.m_CI_Coroutine is stopped before the close runs, so it takes
		// no further steps after CI_Close and PatchManager.Begin have started.
		Main.Instance.StopCoroutine(Main.m_CI_Coroutine);
		Main.CI_Close();
		PatchManager.Begin();
	}

	public static void Cmd_SC_ToLobby()
	{
		// A false return from Stage.ProcToLobby falls back to the general Cmd_ToLobby.
		if(!Stage.ProcToLobby())
		{
			Cmd_ToLobby();
		}
		// Time.timeScale is set back to 1 on both the success and the fallback path, so any time
		// scaling left over from the stage does not carry into the next screen.
		Time.timeScale = 1f;
	}

	public static void Cmd_SC_ToWorld()
	{
		if(!Stage.ProcToWorld())
		{
			Cmd_ToLobby();
		}
		Time.timeScale = 1f;
	}

	public static void Cmd_SC_Option_ToWorld()
	{
		// Before leaving, the head of Package.m_PackageQueue is dropped, but only when all four
		// hold: a stage is loaded, it is not a BattleArena, the queue has at least one entry, and
		// the stage code is one of the three listed. The null test also guards the tbl reads
		// inside it.
		if(null != Stage.m_Stage )
		{

			if(Stage.m_Stage.tbl.StageType != eStageType.BattleArena)
			{
				if( 1 <= Package.m_PackageQueue.Count  )
				{
					if(Stage.m_Stage.tbl.Code == "Stage1009" || Stage.m_Stage.tbl.Code == "Stage1004" || Stage.m_Stage.tbl.Code == "Stage2009")
					{
						Package.m_PackageQueue.Dequeue();
					}
				}
			}
		}

		// With no current stage there is no stage type for the switch below, so this path takes
		// the option-to-world route and returns early, after resetting the time scale itself.
		if(Stage.m_Stage == null)
		{
			if(!Stage.ProcOption_ToWorld())
			{
				Cmd_ToLobby();
			}
			Time.timeScale = 1f;
			return;
		}

		// Each stage type picks its own exit route and fallback. Raid uses its own procedure.
		// GuildRaid falls back to the guild screen rather than the main lobby. RealTimeRaid first
		// leaves the dungeon and closes the center message, then takes the same world route as the
		// default case.
		switch(Stage.m_Stage.tbl.StageType)
		{
			case eStageType.Raid:
				if(!Stage.ProcRadiInfo())
				{
					Cmd_ToLobby();
				}
				break;
			case eStageType.RealTimeRaid:
				RealTimeRaid.LeaveDungeon();	//실시간레이드나가는부분.
				CenterMsg.Close();
				if(!Stage.ProcOption_ToWorld())
				{
					Cmd_ToLobby();
				}
				break;
			case eStageType.GuildRaid:
				if(!Stage.Proc_ToGuildRaid())
				{
					Cmd_GD_Return_Lobby();
				}
				break;
			default:
				if(!Stage.ProcOption_ToWorld())
				{
					Cmd_ToLobby();
				}
				break;
		}
		Time.timeScale = 1f;
	}

	public static void Cmd_SC_BattleList (int nState)
	{
		// Cmd_BR_OpenBattleRecord runs whether or not ProcBattleList succeeded, so the record UI
		// is still requested after a fallback to the lobby.
		if(!Stage.ProcBattleList())
		{
			Cmd_ToLobby();
		}
		Cmd_BR_OpenBattleRecord(nState);
	}

	public static void Cmd_SC_ExploreContinue()
	{
		if(!Stage.ProcReenterCurStage())
		{
			Cmd_ToLobby();
		}
	}

	public static void Cmd_SC_GoToNextStage()
	{
		if(false == Stage.ProcEnterNextStage())
		{
			Cmd_ToLobby();
		}
	}

	public static void Cmd_SC_GoToNextFloor()
	{
		// ProcEnterNextFloor returns an int rather than a bool, and only 0 counts as failure; any
		// other value, negative included, is treated as success.
		if(0 == Stage.ProcEnterNextFloor())
		{
			Cmd_ToLobby();
		}
	}

	public static void Cmd_SC_Continue()
	{
		Stage.ProcContinue();
	}


	public static void Cmd_SC_ButtonCombine(int nType, int nValue)
	{
		// Tutorial.EnterAfterTutorial is called after every combine, whatever nType and nValue
		// are.
		RewardSys.Button_Combine(nType, nValue);
		Tutorial.EnterAfterTutorial();
	}

	public static void Cmd_SC_StageMaxLvReward()
	{
		// Precondition: Stage.m_Stage must be set, because its table is read directly here. The
		// reward request is sent only when the inventory check passes; otherwise the method
		// returns without sending anything.
		if(!Party.CheckInvenForStageMaxReward(Stage.m_Stage.tbl))
		{
			return;
		}
		Stage.SendStageLvMaxRewardReq();
	}

	public static void Cmd_SC_ToGuildRaid()
	{
		if(!Stage.Proc_ToGuildRaid())
		{
			Cmd_ToLobby();
		}
	}

	public static void Cmd_TT_ShowToolTip (GameObject gameObj, int nValue = 0)
	{
		// Tooltips are suppressed while Chatting reports itself shown.
		if(false == Chatting.IsShow())
		{
			TooltipInfo.Show(true, nValue, gameObj);
		}
	}

	public static void Cmd_ED_RetryBattle()
	{
		CpUI_BattleEndless.Show(false);
	}

	public static void Cmd_WT_EnterWanted(int nValue)
	{
		WantedSys.ProcClickWanted(nValue);
	}

	public static void Cmd_WT_InitRemainCnt()
	{
		WantedSys.SendResetWantedCntReq();
	}

	public static void Cmd_OpenStrongHold()
	{
		UIMgr.Show(eUI.UserProfile, 0);
	}

	public static void Cmd_RT_CreateEffect()
	{
	}

	public static void Cmd_RT_CreateUnit()
	{
		ResourceTest.CreateUnit ();
	}

	public static void Cmd_RT_UnitAni_Idle()
	{
		ResourceTest.UnitAni_Idle ();
	}

	public static void Cmd_RT_UnitAni_Run()
	{
		ResourceTest.UnitAni_Run ();
	}

	public static void Cmd_RT_UnitAni_Attack()
	{
		ResourceTest.UnitAni_Attack ();
	}

	public static void Cmd_IU_OpenItemUpgrade()
	{
	}

	public static void Cmd_IU_CloseItemUpgrade()
	{
		// The close routine depends on the screen that is current. The item inventory and the unit
		// profile each have their own routine, and any other screen hides ItemUpgrade directly,
		// passing 6 as the second argument.
		switch(UIMgr.CurUIState)
		{
		case eUI.Inven_Item:
			InvenItem.ProcCloseItemUpgradePopUp();
			break;

		case eUI.UnitProfile:
			InvenItem.ProcCloseItemUpgradePopUp_Unit();
			break;
		default:
			ItemUpgrade.Show(false, 6 );
			break;

		}
	}

	public static void Cmd_IU_ClickItemSlot (int nValue)
	{
		// UnitProfile shares the default branch. There, when the medal upgrade popup is shown, the
		// click goes to the inventory handler; otherwise nValue is cast to an eIUSlot for
		// ItemUpgrade. For example, nValue 2 on the unit profile with no medal popup becomes
		// (eIUSlot)2.
		switch(UIMgr.CurUIState)
		{
		case eUI.Inven_Item:
			InvenItem.ProcClickItemUpgradeItemSlot(nValue);
			break;
		case eUI.UnitProfile:
		default :
			if(CpUI_MedalUpgrade.IsShow())
			{
				InvenItem.ProcClickItemUpgradeItemSlot(nValue);
			}else
			{
				ItemUpgrade.ClickItemSlot ((eIUSlot)nValue);
			}
				break;
		}
	}

	public static void Cmd_IU_SetUpgradeItem()
	{
	}

	public static void Cmd_IU_SendUpgradeItem()
	{
		ItemUpgrade.SendUpgradeItem ();
	}

	public static void Cmd_IU_InitUI()
	{
		CpUI_ItemUpgrade.Show (true);
	}

	public static void Cmd_GI_GiftMsgBoxClose()
	{
		GiftMsgBox.Show (false);
	}

	public static void Cmd_GI_GiftMsgBoxOpen()
	{
		GiftMsgBox.Show (true);
	}

	public static void Cmd_GoldTreeTake()
	{
		GoldTree.SendGoldTreeTakeReq();
	}

	public static void Cmd_ConnectRewardTake()
	{
		ConnectReward.SendConnectRewardTakeReq();
	}

	public static void Cmd_Test ()
	{
		// Builds one battle room message and hands it to BRMsg by reference fifteen times. The
		// first five calls use type 1 for unit index 10, the next ten use type 2 for unit index
		// 18, and the name "Test" and damage 12345 stay the same throughout.
		BATTLE_ROOM_MSG_RES_S_TO_C kData = new BATTLE_ROOM_MSG_RES_S_TO_C (true);
		kData.data.byType = 1;
		string strName = "Test";
		kData.data.szName = strName;
		kData.data.wUnitIdx = 10;
		kData.data.nDmg = 12345;

		BRMsg.RecvBattleRoomMsg (ref kData);
		BRMsg.RecvBattleRoomMsg (ref kData);
		BRMsg.RecvBattleRoomMsg (ref kData);
		BRMsg.RecvBattleRoomMsg (ref kData);
		BRMsg.RecvBattleRoomMsg (ref kData);

		kData.data.wUnitIdx = 18;
		kData.data.byType = 2;
		BRMsg.RecvBattleRoomMsg (ref kData);
		BRMsg.RecvBattleRoomMsg (ref kData);
		BRMsg.RecvBattleRoomMsg (ref kData);
		BRMsg.RecvBattleRoomMsg (ref kData);
		BRMsg.RecvBattleRoomMsg (ref kData);
		BRMsg.RecvBattleRoomMsg (ref kData);
		BRMsg.RecvBattleRoomMsg (ref kData);
		BRMsg.RecvBattleRoomMsg (ref kData);
		BRMsg.RecvBattleRoomMsg (ref kData);
		BRMsg.RecvBattleRoomMsg (ref kData);
	}

	public static void Cmd_GS_OpenLeaderboard()
	{
	}

	public static void Cmd_GS_OpenQuest()
	{
	}
	public static void Cmd_GS_OpenAchievement()
	{
	}

	public static void Cmd_PackageClose()
	{
		Package.Show (false);
	}

	public static void Cmd_ST_SkipStoreResult()
	{
		Store.ProcSkipStoreResult();
	}
	
	
	public static void Cmd_CloseStorePopUp ()
	{
		CpUI_Store_Gacha.Show(false, 4);
	}
	
	public static void Cmd_ShowPeriod()
	{
		// Two-call flow. With no message box shown, one is opened. The box shown when under two
		// whole days remain names eCmd.ShowPeriod as its confirm command, so confirming calls this
		// method again while MsgBox.bShow is set, and that call goes to Cmd_OpenStore(4).
		if(false == MsgBox.bShow )
		{
			TimeSpan kTime;
			bool isStart = false;
			// The countdown targets aPeriodTime[0] when it is not earlier than aPeriodTime[7], and
			// aPeriodTime[7] otherwise. isStart records which one was chosen and so picks the
			// message text.
			if(User.data.aPeriodTime[0] >= User.data.aPeriodTime[7])
			{
				// Both times are offset from the same base DateTime, so the base cancels out and
				// kTime is just the difference in seconds. For example, 1,200,000 minus a server
				// time of 1,000,000 gives 200,000 seconds, which is 2 days 7:33:20, so Days is 2.
				kTime = new DateTime(1970,1,1,9,0,0).AddSeconds(User.data.aPeriodTime[0]) - new DateTime(1970,1,1,9,0,0).AddSeconds(Party.m_CurServerTime) ;
				isStart = true;
			}
			else
			{
				kTime = new DateTime(1970,1,1,9,0,0).AddSeconds(User.data.aPeriodTime[7]) - new DateTime(1970,1,1,9,0,0).AddSeconds(Party.m_CurServerTime);
				isStart = false;
			}
			
			// Days counts whole days only. Anything under two full days, which is Days of 1, 0 or
			// negative, goes to the two-button box; 1 day 23 hours, for example, gives Days 1.
			if(1 < kTime.Days )
			{
				if(isStart )
				{
					MsgBox.Open (eMsgBoxType.OneButton, string.Format(KW.Get("STR_MSG_TYINGGOODS00"), kTime.Days), KW.Get("STR_TYINGGOODS00"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				}else
				{
					MsgBox.Open (eMsgBoxType.OneButton, string.Format(KW.Get("STR_MSG_TYINGGOODS04"), kTime.Days), KW.Get("STR_MSG_TYINGGOODS03"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				}
			}else
			{
				MsgBox.Open (eMsgBoxType.TwoButton, KW.Get("STR_MSG_TYINGGOODS05"), "default", eCmd.ShowPeriod, eCmd.CloseMsgBox);
			}
		}else
		{
			Cmd_OpenStore(4);	
		}
	}
	
	public static void Cmd_OpenStatistics(int nValue)
	{
		Statistics.Show(true, nValue);
	}

	public static void Cmd_CloseStatistics()
	{
		Statistics.Show(false);
	}

	public static void Cmd_BK_Open (int nState)
	{
		UIMgr.Show(eUI.Book, nState);
	}

	public static void Cmd_BK_Tap (int nState)
	{
		Book.SetUIState (nState);
	}

	public static void Cmd_BK_Sort (int nState)
	{
		Book.SortList(nState);
	}

	public static void Cmd_BK_ClickUnit (int nValue)
	{
		Book.ClickUnit(nValue);
	}

	public static void Cmd_BK_ClickPet (int nValue)
	{
		Book.ClickPet(nValue);
	}

	public static void Cmd_BK_ClickClose_Unit()
	{
		Book.ClickClose_Unit();
	}

	public static void Cmd_BK_ClickGrade (int nValue)
	{
		Book.ClickUpGrade(nValue);
	}
	
	public static void Cmd_BK_ClickLevel (int nValue)
	{
		Book.ClickUpLevel(nValue);
	}
	
	public static void Cmd_BK_ClickNext (int nValue)
	{
		Book.ClickNext(nValue);
	}

	public static void Cmd_BK_ClickSkillLevel(int nValue0, int nValue1)
	{
		Book.ClickSkillLevel(nValue0,nValue1);
	}

	public static void Cmd_BK_ClickItem (int nValue)
	{
		Book.ClickItem(nValue);
	}

	public static void Cmd_BK_ClickCard (int nValue)
	{
		Book.ClickCard(nValue);
	}

	public static void Cmd_BK_ClickGrade_Card(int nValue)
	{
		Book.ClickUpGrade_Card(nValue);
	}

	public static void Cmd_BK_ClickNext_Card(int nValue)
	{
		Book.ClickNext_Card(nValue);
	}

	public static void Cmd_BK_ClickClose_MakeInfo ()
	{
		CpUI_ItemMake_Popup.SelectTreeList(0);
	}

	public static void Cmd_BK_SendCanBuyUnit ()
	{
		Book.SendCanBuyUnit();
	}

	public static void Cmd_BK_SendBuyUnit ()
	{
		Book.SendBuyUnit();
	}

	public static void Cmd_BK_ClickGrade_SoulStone(int nValue)
	{
		Book.ClickUpGrade_SoulStone (nValue);
	}

	public static void Cmd_GD_Open(int nValue)
	{
		Guild.GuildOpen( nValue );
	}

	public static void Cmd_GD_Create()
	{
		Guild.SendGuildCreate();
	}

	public static void Cmd_GD_RecommendRefresh()
	{
		Guild.SendRecommendRefresh();
	}

	public static void Cmd_GD_Find()
	{
		Guild.SendGuildFind();
	}

	public static void Cmd_GD_FindGuild(int nValue)
	{
		Guild.SendGuildInfoFind(nValue);
	}

	public static void Cmd_GD_Join(int nValue)
	{
		Guild.SendGuildJoin(nValue);
	}

	public static void Cmd_GD_SelectJoin()
	{
		Guild.SendGuildSelectJoin();
	}

	public static void Cmd_GD_JoinCancle(int nValue)
	{
		Guild.SendGuildJoinCancle(nValue);
	}

	public static void Cmd_GD_MGR_Open(int nValue)
	{
		Guild.GuildMGROpen( nValue );
	}

	public static void Cmd_GD_State_Change()
	{
		Guild.SendGuildStateChange();
	}

	public static void Cmd_GD_Accept(int nValue)
	{
		Guild.SendGuildAccept(nValue);
	}

	public static void Cmd_GD_Refusal(int nValue)
	{
		Guild.SendGuildRefusal(nValue);
	}

	public static void Cmd_GD_Secede()
	{
		Guild.SendGuildSecede();
	}

	public static void Cmd_GD_NoticeChange()
	{
		Guild.SendGuildNoticeChange();
	}

	public static void Cmd_GD_KickMember()
	{
		// Same two-call pattern as Cmd_ShowPeriod. The first call asks for confirmation with
		// eCmd.GD_KickMember as the confirm command. The call made while the box is shown sends
		// the kick for the name held in UserProfile.m_strUserName at that moment.
		if(false == MsgBox.bShow )
		{
			MsgBox.Open (eMsgBoxType.TwoButton, KW.Get("STR_MSG_GUILD17"), KW.Get("STR_MSG_GUILD33"), eCmd.GD_KickMember, eCmd.CloseMsgBox);
		}else
		{
			Guild.SendGuildMemberKick( UserProfile.m_strUserName );
		}
	}

	public static void Cmd_GD_ChangeGrade()
	{
		// Guild.SendGuildChangeGrade is handed to the option selector as a callback rather than
		// called here, so the grade change is sent only when the selector invokes it.
		CpUI_Select_Option.Show(true, Guild.SendGuildChangeGrade, eSelectOptionUIType.Guild);
	}

	public static void Cmd_GD_Store_Open()
	{
		UIMgr.Show(eUI.GuildStore);
	}

	public static void Cmd_GD_Store_SelectSlot (int nValue)
	{
		Guild.GuildStoreSelectSlot( nValue );
	}

	public static void Cmd_GD_Enter_Raid()
	{
		NETWORK.Protocol.GUILD_MEMBER_DATA kInfo = Guild.GetMyGuildInfo();

		// Without the player's guild member data nothing happens, and no message is shown.
		if( kInfo == null ) return;

		// With zero or fewer raid entries left, no entry request is sent. Instead a two-button box
		// opens with 50 formatted into its text and GD_InitRemainRaidCnt as its confirm command.
		if( kInfo.byRaidCnt <= 0  )
		{
			string sStr = string.Format(KW.Get("STR_GUILDRAID_MSG01"), 50);
			
			MsgBox.Open (eMsgBoxType.TwoButton, sStr, "default", eCmd.GD_InitRemainRaidCnt, eCmd.CloseMsgBox);
			
			return;
		}
		
		Guild.SendGuild_RaidEnterReq();
	}	

	public static void Cmd_GD_Return_Lobby()
	{
		UIMgr.Show(eUI.Guild , 4);
	}

	public static void Cmd_GD_ContributeHelp()
	{
		Guild.ContributeHelp();
	}

	public static void Cmd_GD_Contribute(int nValue)
	{
		Guild.SendGuild_Contribute( nValue );
	}

	public static void Cmd_GD_AttendHelp()
	{
		Guild.AttendHelp();
	}
	
	public static void Cmd_GD_AttendReward()
	{
		Guild.SendAttendReward();
	}

	public static void Cmd_GD_Attend()
	{
		Guild.SendGuild_Attend();
	}

	public static void Cmd_GD_SkillOpen()
	{
		UIMgr.Show(eUI.GuildSkill);
	}

	public static void Cmd_GD_Open_War( int nValue )
	{
		Guild.GuildWarOpen(true,nValue);
	}

	public static void Cmd_GD_Enter_War()
	{
		Guild.SendGuildWarMatching();
	}

	public static void Cmd_GD_SkillReset()
	{
		Guild.SendGuild_SkillReset();
	}

	public static void Cmd_GD_SkillUp(int nValue)
	{
		Guild.SendGuild_SkillUp( nValue );
	}

	public static void Cmd_GD_NoticeIntroTap(int nValue)
	{
		CpUI_Guild_Manager.TapChangeNoticeIntro( nValue );
	}

	public static void Cmd_GD_LvUp()
	{
		Guild.SendGuild_LvUp();
	}

	public static void Cmd_GD_MemberSorting(int nValue)
	{
		CpUI_Guild_Manager.TapChangeSorting( nValue );
	}

	public static void Cmd_GD_InitRemainRaidCnt()
	{
		Guild.SendGuild_InitRemainRaidCnt();
	}

	public static void Cmd_GD_FindGuildWar(int nValue)
	{
		Guild.SendGuildWarInfoFind( nValue );
	}

	public static void Cmd_GD_FindGuildRaid(int nValue)
	{
		Guild.SendGuildRaidInfoFind( nValue );
	}

	public static void Cmd_GD_Request_War()
	{
		Guild.SendGuild_RankData();
	}

	public static void Cmd_GD_Open_Raid(int nValue)
	{
		UIMgr.Show(eUI.GuildRaid,nValue);
	}

	public static void Cmd_GD_Enter_War_Battle(int nValue )
	{
		Guild.SendGuild_WarEnemyParty(nValue);
	}

	public static void Cmd_GD_Raid_Tab(int nValue)
	{
		Guild.GuildRaidOpen(true,nValue);
	}

	public static void Cmd_GD_Start_Guild_War()
	{
		Guild.SendGuild_WarEnemyCheck();
	}

	public static void Cmd_GD_Request_RaidRank()
	{
		Guild.SendGuild_RaidRankData();
	}

	public static void Cmd_GD_Log_Request()
	{
		Guild.SendGuild_WarMemberLogData();
	}

	public static void Cmd_GD_Log_Close()
	{
		CpUI_Guild_War_Log.Show(false);
	}

	public static void Cmd_GD_War_Reward()
	{
		Guild.SendGuild_WarReward();
	}

	public static void Cmd_GD_Raid_Reward()
	{
		Guild.SendGuild_RaidReward();
	}

	public static void Cmd_GD_CoinTap()
	{
		MsgBox.Open (eMsgBoxType.OneButton, KW.Get("STR_GUILD77"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
	}

	public static void Cmd_GD_Option_Close()
	{
		CpUI_Select_Option.ActiveOff();
	}

	public static void Cmd_DD_Open()
	{
		DefenseDungeon.SendDefenseInfoReq();
	}

	public static void Cmd_DD_Enter()
	{
		DefenseDungeon.EnterDefense();
	}

	public static void Cmd_DD_Select(int nIdx)
	{
		DefenseDungeon.ProcClickDefense(nIdx);
	}

	public static void Cmd_Vertical_Option_Send()
	{
		// The selected option's callback runs first, and only then is the message box closed.
		CpUI_Select_Option.MsgBtnCallFunc();
		MsgBox.Close(false);
	}

	public static void Cmd_CB_Open()
	{
		// The board takes its unit from TooltipUnit.m_UnitInfo, so it shows whatever unit that
		// field holds when this command runs.
		CharBoard.SetUnitInfo(TooltipUnit.m_UnitInfo);
		UIMgr.Show(eUI.CharBoard);
	}

	public static void Cmd_CB_Sort(int nState)
	{
		CharBoard.SortChange(nState);
	}

	public static void Cmd_CB_Writing()
	{
		CharBoard.SendCharBoardWriteReq();
	}

	public static void Cmd_CB_Recommend(int nIdx)
	{
		CharBoard.SendCharBoardRecommendReq(nIdx);
	}

	public static void Cmd_CB_Delete()
	{
		CharBoard.SendCharBoardDeleteReq();
	}

	public static void Cmd_CB_ClickDelete(int nIdx)
	{
		CharBoard.ClickDeleteButton(nIdx);
	}

	public static void Cmd_CB_Close()
	{
		CharBoard.CharBoardClose();
	}

	public static void Cmd_CB_MoreInfo()
	{
		CharBoard.CharBoardMoreInfo();
	}

	public static void Cmd_RE_Store_SelectSlot(int nValue)
	{
		RefreshStore.StoreSelectSlot(nValue);
	}

	public static void Cmd_RE_SelectTab(int nValue)
	{
		CpUI_RefreshStore.SelectTab((eRefreshStore)nValue);
	}

	public static void Cmd_RE_Product_Renewal()
	{
		RefreshStore.ProductRenewal();
	}

	public static void Cmd_VIP_Info_Open()
	{
		UIMgr.Show(eUI.VipInfo);
	}

	public static void Cmd_VIP_Info_Next(int nValue)
	{
		VipInfo.InfoNext(nValue);
	}

	public static void Cmd_VIP_Reward()
	{
		VipInfo.SendReward();
	}

	public static void Cmd_VIP_Buff_Open()
	{
		// Acts as a toggle keyed on CpUI_VipBuffMsg.m_This: a null value shows the buff message
		// and a non-null value hides it, with false as the second argument either way.
		if(CpUI_VipBuffMsg.m_This == null)
		{
			CpUI_VipBuffMsg.Show(true, false);
		}else
		{
			CpUI_VipBuffMsg.Show(false, false);
		}
	}

	public static void SetEmpty()
	{
		// Sets the base unit field to 0 in each of the five unit systems listed, so none of them
		// keeps an earlier value.
		UnitUpgrade.m_lBaseUnit = 0;
		UnitSuccession.m_lBaseUnit = 0;
		UnitEvolution.m_lBaseUnit = 0;
		UnitEnchant.m_lBaseUnit = 0;
		UnitTranscendence.m_lBaseUnit = 0;
	}

	public static void Cmd_CT_Click_Normal(int nValue)
	{
		Chatting.Click_Chat_Normal(nValue);
	}

	public static void Cmd_CT_Click_Alarm(int nValue)
	{
		Chatting.Click_Chat_Alarm(nValue);
	}

	public static void Cmd_CT_Click_PopUp(int nValue)
	{
		Chatting.Click_PU_Menu((eChatPopMenu)nValue);
	}

	public static void Cmd_CT_OpenNote()
	{
		Friend.ChatNoteShow(false, "Default");
	}

	public static void Cmd_CT_ChangeChatMode(int nValue1, int nValue2)
	{
		Chatting.ChangeChatMode(nValue1, nValue2);
	}

	public static void Cmd_CT_Remove()
	{
		Chatting.RemoveMenu();
	}

	public static void Cmd_CT_Click_Total(int nValue)
	{
		Chatting.Click_Chat_Total(nValue);
	}

	public static void Cmd_AM_Gift_Win(int nValue)
	{
		// Only 0 closes the gift window; any other value, negative included, opens it.
		if(0 == nValue)
		{
			WorldMap.Open_Gift_Win(false);
		}else
		{
			WorldMap.Open_Gift_Win(true);
		}
	}

	public static void Cmd_AM_Get_Gift()
	{
		WorldMap.Get_Gift();
	}

	public static void Cmd_MU_OpenMission()
	{
		Mission.Show(true, 0, false);
	}

	public static void Cmd_MU_MissionClose()
	{
		Mission.Show(false, 0, false);
	}

	public static void Cmd_MU_TabBtn(int nValue)
	{
		Mission.Click_Btn_Tab(nValue);
	}

	public static void Cmd_MU_ChangePage(int nValue)
	{
		Mission.Click_Btn_Arrow((Mission.eArrowDirec)nValue);
	}

	public static void Cmd_MU_OpenProc(int nValue)
	{
		Mission.Click_Btn_List(nValue);
	}

	public static void Cmd_Mu_GetReward(int nValue)
	{
		Mission.SendQuestRewardReq(nValue);
	}

	public static void Cmd_MU_GoBtn()
	{
		Mission.Click_Btn_Go();
	}

	public static void Cmd_GoLantetoEvent()
	{
		// The URL is built from the session key, User.data.nID_Fenvirio, the character name and
		// level, and a literal "1", then shown in the web view.
		Webview.Show(true, ExternSDKManager.GetHTMLUrl(User.data.nSessionKey.ToString(), User.data.nID_Fenvirio.ToString(), User.data.chName, User.data.byLevel.ToString(), "1"));
	}

	public static void Cmd_GoLantetoMember()
	{
		// Uses the same user fields as the event page, without the trailing "1", and builds the
		// URL through GetMemberUrl instead.
		Webview.Show(true, ExternSDKManager.GetMemberUrl(User.data.nSessionKey.ToString(), User.data.nID_Fenvirio.ToString(), User.data.chName, User.data.byLevel.ToString()));
	}

	public static void Cmd_CloseWebview()
	{
		Webview.Show(false, string.Empty);
	}

	public static void Cmd_OpenChangePW()
	{
		ChangePW.Show(true);
	}

	public static void Cmd_DoChangePW()
	{
		ChangePW.SendChangePW();
	}

	public static void Cmd_CloseChangePW()
	{
		ChangePW.Show(false);
	}

	public static void Cmd_QuitGame()
	{
		Application.Quit();
	}
}
