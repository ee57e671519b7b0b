/*
 * Static command handlers that UI buttons and message boxes call, one partial group per screen:
 * area map, chatting, options, unit and item inventories, unit popups, tooltips, cards, profile
 * and party. Most handlers pass their int or MonoBehaviour argument straight to a screen or
 * network module. Several first read UIMgr.CurUIState or InvenItem.UISubState, so one button
 * routes to whichever screen or sub state is active. The handlers share static fields of other
 * classes, such as the quick battle counters on CpUI_WorldMap, the m_lBaseUnit of the five unit
 * growth screens, and the selection held by CpResetItemOption. Some flows take two calls in order:
 * Cmd_TI_ItemResetOption stores an item before Cmd_ResetItemOp sends the request, and
 * Cmd_ShowChangeChanel opens the input box that Cmd_SendChangeChanel reads.
 */
using System.Collections.Generic;

using UnityEngine;
using LitJson;
using NETWORK;
using NETWORK.Protocol;

/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
///	Command - AreaMap
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public partial class CpCmd : IgnoreTimeScale
{
	/// <summary>
	/// Has two outcomes. If a quick battle is still flagged as running and no message box is open,
	/// it shows a notice, resets the quick battle tracking and returns, leaving the reward panel as
	/// it is. In every other case, including a running quick battle while a box is already open, it
	/// closes the current message box and hides the quick battle reward panel.
	/// </summary>
	public static void Cmd_AM_CloseQuickBattleReward()
	{
		if (CpUI_WorldMap.m_bDoingQuickBattle_5 == true)
		{
			if (MsgBox.bShow == false)
			{
				// Both buttons of the one-button box map to CloseMsgBox, so any choice only
				// dismisses the notice.
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_STAGEINFO_03"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				// The flag, both counters and the last send time are cleared together, so the next
				// quick battle starts its counting from zero.
				CpUI_WorldMap.m_bDoingQuickBattle_5 = false;
				CpUI_WorldMap.m_nQuickBattleProcCnt = 0;
				CpUI_WorldMap.m_nQuickBattleRecvCnt = 0;
				CpUI_WorldMap.m_fLastQuickBattleSendTime = 0.0f;
				return;
			}
		}

		MsgBox.Close(false);
		CpUI_Reward_QuickBattle.Show(false);
	}

	// 점령전 보상 받기 패킷보내기
	public static void Cmd_AM_KW_ReceiveReward(int nValue)
	{
		// nValue is ignored; the request needs no argument from the button.
		AreaMap.SendReceiveKingdomWarRewardReq();
	}

	// 정찰 팝업창 열기
	public static void Cmd_AM_OpenExploreReady(int nValue)
	{
	}

	/// <summary>
	/// Enters the stage stored in Party.m_nCurrentStageIndex, so that index must already be set
	/// when this command fires.
	/// </summary>
	public static void Cmd_AM_StartExplore()
	{
		// [1]: 파티창으로 이동.
		Party.EnterStage(Party.m_nCurrentStageIndex);
	}

	public static void Cmd_AM_SelectFriend(int nValue)
	{
		// nValue is passed through unchanged as the friend selection.
		Party.SelectFriend(nValue);
	}

	// 아레나
	public static void Cmd_AM_OpenBattleArenaUI(int nValue)
	{
		// nValue is narrowed to a byte. Values above 255 wrap, so 256 arrives as 0.
		BattleArena.SendArenaRankInfoReq((byte)nValue);
	}

	/// <summary>
	/// World travel needs both conditions: the tutorial check passes and the stage "StagL6009" is
	/// cleared. If either fails, a one-button notice opens instead and strValue and nvalue are not
	/// used.
	/// </summary>
	public static void Cmd_AM_MoveWorld(string strValue, int nvalue)
	{
		if (Tutorial.CheckTutorial(eTutorial_3.Tutorial_Frosiland1) &&
			Stage.CheckStageClear("StagL6009"))
		{
			WorldMap.MoveWorld(strValue, nvalue);
		}
		else
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_World_Basin00"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
		}
	}
} // class CpCmd

/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
///	Partial Command - Chatting
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public partial class CpCmd : IgnoreTimeScale
{
	/// <summary>
	/// Zero hides the chat and any nonzero value shows it; both branches call Chatting.Show, with
	/// false for zero.
	/// </summary>
	public static void Cmd_ShowChatting(int nValue)
	{
		if (nValue == 0)
		{
			Chatting.Show(false);
		}
		else
		{
			Chatting.Show(nValue == 0 ? false : true);
		}
	}

	public static void Cmd_ShowChangeChanel(int nValue)
	{
		// Opens an input-type message box. Its confirm button routes to eCmd.SendChangeChanel (the
		// handler below) and its cancel button routes to CloseMsgBox.
		MsgBox.Open(eMsgBoxType.Input, KW.Get("STR_MESSAGE_7"), KW.Get("STR_MESSAGE_9"),
					eCmd.SendChangeChanel, eCmd.CloseMsgBox, "default", "default", KW.Get("STR_MESSAGE_8"));
	}

	public static void Cmd_SendChangeChanel(int nValue)
	{
		// Reads the text typed into the input box opened by Cmd_ShowChangeChanel, so it must run
		// while that box still holds the entry.
		Chatting.Send_ChatChanel_Change(MsgBox.GetStringLabel());
	}
} // class CpCmd

/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
///	Partial Command - Option
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public partial class CpCmd : IgnoreTimeScale
{
	// 옵션 창 열기
	public static void Cmd_Opt_ShowOption(int nValue)
	{
		// 튜토리얼 도중 옵션을 열수 없음
		if (BattleMsg.IsPlay || Stage.m_bExplore)
			return;

		// Zero closes the option window and any nonzero value opens it; the second argument is
		// always false here.
		Option.Show(nValue == 0 ? false : true, false);
	}

	// 옵션 탭 선택
	public static void Cmd_OPT_ChangeTab(int nValue)
	{
		// nValue is the tab index, passed through unchanged.
		Option.Change_Tab(nValue);
	}

	// 설정
	public static void Cmd_OPT_Init()
	{
		// 옵션 설정
		Option.Option_Setting(true);
	}

	// 배경화면 색상 변경
	public static void Cmd_OPT_BG(int nValue)
	{
		// Each option handler below forwards nValue together with a fixed option index.
		// Option.Send_ChangeOption tells options apart only by that index, not by the handler's
		// name. The indices 0 to 13 are each used once, but not in the order the methods appear;
		// for example the frame handler sends 13 and the special dungeon handler sends 9.
		Option.Send_ChangeOption(0, nValue);
	}

	// 스타트 창 표시/미표시
	public static void Cmd_OPT_BATTERY(int nValue)
	{
		// Sends option index 1. Use the index, not the method name or the comment above it, when
		// matching this handler to an option.
		Option.Send_ChangeOption(1, nValue);
	}

	// 반짝이 표시/미표시
	public static void Cmd_OPT_EFX(int nValue)
	{
		Option.Send_ChangeOption(2, nValue);
	}

	// 이벤트 알림 표시/미표시
	public static void Cmd_OPT_EVENT(int nValue)
	{
		Option.Send_ChangeOption(3, nValue);
	}

	// 레이드/토벌전 알림 표시/미표시
	public static void Cmd_OPT_RAID(int nValue)
	{
		Option.Send_ChangeOption(4, nValue);
	}

	// 보스전 알림 표시/미표시
	public static void Cmd_OPT_BOSS(int nValue)
	{
		Option.Send_ChangeOption(5, nValue);
	}

	// 채팅 메시지 표시/미표시
	public static void Cmd_OPT_MESSAGE(int nValue)
	{
		Option.Send_ChangeOption(6, nValue);
	}

	// 아레나 도착 알림 표시/미표시
	public static void Cmd_OPT_BATTLEARENA(int nValue)
	{
		Option.Send_ChangeOption(7, nValue);
	}

	// 현상금 도착 알림 표시/미표시
	public static void Cmd_OPT_WANTED(int nValue)
	{
		Option.Send_ChangeOption(8, nValue);
	}

	// 게임 품질
	public static void Cmd_OPT_GRAPHIC(int nValue)
	{
		// Index 11. Indices 10 and 12 belong to the boss opening skip and language handlers
		// further down.
		Option.Send_ChangeOption(11, nValue);
	}

	public static void Cmd_OPT_FRAME(int nValue)
	{
		// Index 13, the highest option index used in this group.
		Option.Send_ChangeOption(13, nValue);
	}

	// 특수던전 알림
	public static void Cmd_OPT_SPECIAL(int nValue)
	{
		// Index 9; it is declared after 11 and 13 but sits between 8 and 10.
		Option.Send_ChangeOption(9, nValue);
	}

	// 보스전 연출 스킵
	public static void Cmd_OPT_BOSS_OPENING_SKIP(int nValue)
	{
		Option.Send_ChangeOption(10, nValue);
	}

	// 언어설정
	public static void Cmd_OPT_LANGUAGE(int nValue)
	{
		// Index 12; the language list itself is opened separately by Cmd_OPT_SHOW_LANGUAGE.
		Option.Send_ChangeOption(12, nValue);
	}

	public static void Cmd_OPT_SHOW_LANGUAGE(int nValue)
	{
		// nValue is ignored; this only opens the language list.
		Option.Show_LanguageList();
	}

	/////////////////

	// "프롤로그 다시보기"
	public static void Cmd_OPT_REPLAY_OPENING()
	{
		CpDebug.Log("Cmd_OPT_REPLAY_OPENING");
		// Application.OpenURL hands the address to the platform, which usually opens an external
		// browser outside the game.
		Application.OpenURL("https://video.example/opening");
	}

	// "그랜드체이서 카페 가기"
	public static void Cmd_OPT_MOVE_CAFE()
	{
		// Also leaves the game through Application.OpenURL and changes no game state.
		Application.OpenURL("http://community.example/cafe");
	}

	// "개발자노트"
	public static void Cmd_OPT_CREATOR()
	{
		CpUI_Creator.Show(true);
	}

	// "고객센터"
	public static void Cmd_OPT_CUSTOMER()
	{

	}

	// "로그아웃"
	public static void Cmd_OPT_LOGOUT()
	{
		// All logout work is done inside LogIn.ProcLogOut.
		LogIn.ProcLogOut();
	}

	// "회원정보수정"
	public static void Cmd_OPT_MODIFY_INFO()
	{
	}
} // class CpCmd

public partial class CpCmd : IgnoreTimeScale
{
	public static void Cmd_Explore_Attr()
	{
		// Restarts through Main.Instance.ReStart; nothing in the method reads explore or attribute
		// data.
		Main.Instance.ReStart();
	}
} // class CpCmd

/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
///	Partial Command - InvenUnit
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public partial class CpCmd : IgnoreTimeScale
{
	// 유닛 인벤 슬롯 클릭
	public static void Cmd_ClickUnitSlot(int nValue)
	{
		// nValue is the clicked slot index in the unit inventory.
		InvenUnit.ProcClickUnitSlot(nValue);
	}

	public static void Cmd_SellUnit()
	{
		InvenUnit.SendSellUnit();
	}

	// Inven : Unit
	public static void Cmd_InvenUnit_AddSlot()
	{
		// Picks the slot type from the left panel state first. Only when that state is not unit,
		// card or soul stone does it check which screen is visible.
		eInven nState = InvenItem.GetLeftUIState();

		if (nState == eInven.eUnit)
		{
			InvenItem.ProcAddSlot_Unit();
		}
		else if (nState == eInven.eCard)
		{
			InvenItem.ProcAddSlot_Card();
		}
		else if (nState == eInven.eSoulStone)
		{
			InvenItem.ProcAddSlot_SoulStone();
		}
		else if (InvenUnit.IsShow())
		{
			// The unit inventory and party screens both fall back to unit slot expansion. If no
			// branch matches, the command does nothing.
			InvenItem.ProcAddSlot_Unit();
		}
		else if (Party.IsShow())
		{
			InvenItem.ProcAddSlot_Unit();
		}
	}
} // class CpCmd

/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
///	Partial Command - InvenUnitPopUp
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public partial class CpCmd : IgnoreTimeScale
{
	///////////////////////////////////////////////////
	// Partial Command - InvenUnitPopUp
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public static void Cmd_IUP_Open(int nUIState, int nValue)
	{
		// Opens the unit popup for the active screen. nValue is used only by the item make popup.
		// Any state not listed, including UserProfile, does nothing.
		switch (UIMgr.CurUIState)
		{
			case eUI.UnitEvolution:
				UnitEvolution.OpenInvenUnitPopUp(nUIState);
				break;
			case eUI.UnitSuccession:
				UnitSuccession.OpenInvenUnitPopUp(nUIState);
				break;
			case eUI.UnitUpgrade:
				UnitUpgrade.OpenInvenUnitPopUp(nUIState);
				break;
			case eUI.UnitTranscendence:
				UnitTranscendence.OpenInvenUnitPopUp(nUIState);
				break;
			case eUI.UnitEnchant:
				UnitEnchant.OpenInvenUnitPopUp(nUIState);
				break;
			case eUI.Inven_Item:
				CpUI_ItemMake_Popup.OpenInvenUnitPopUp(nUIState, nValue);
				break;
		}
	}

	public static void Cmd_IUP_Close()
	{
		// Closes the popup for the active screen. Unlike the open command, this list also covers
		// UserProfile; other states do nothing.
		switch (UIMgr.CurUIState)
		{
			case eUI.UnitEvolution:
				UnitEvolution.CloseInvenUnitPopUp();
				break;
			case eUI.UnitSuccession:
				UnitSuccession.CloseInvenUnitPopUp();
				break;
			case eUI.UnitTranscendence:
				UnitTranscendence.CloseInvenUnitPopUp();
				break;
			case eUI.Inven_Item:
				CpUI_ItemMake_Popup.CloseInvenUnitPopUp();
				break;
			case eUI.UserProfile:
				UserProfile.CloseInvenUnitPopUp();
				break;
			case eUI.UnitUpgrade:
				UnitUpgrade.CloseInvenUnitPopUp();
				break;
			case eUI.UnitEnchant:
				UnitEnchant.CloseInvenUnitPopUp();
				break;
		}
	}

	public static void Cmd_IUP_ClickUnitSlot(int nSlotIdx)
	{
		// -1 means no base unit. Branches that do not assign it (Inven_Item, UserProfile and
		// default) leave -1, which the sync below then writes into all five screens.
		long nInvenIdx = -1;

		// Decides whether the base unit found by the switch is copied into all five growth screens
		// after the click.
		bool isReturn = true;

		switch (UIMgr.CurUIState)
		{

			case eUI.UnitEvolution:
				UnitEvolution.ProcClickInvenUnitPopUpSlot(nSlotIdx);

				nInvenIdx = UnitEvolution.m_lBaseUnit;
				break;
			case eUI.UnitSuccession:
				UnitSuccession.ProcClickInvenUnitPopUpSlot(nSlotIdx);

				nInvenIdx = UnitSuccession.m_lBaseUnit;
				break;
			case eUI.UnitTranscendence:
				UnitTranscendence.ProcClickInvenUnitPopUpSlot(nSlotIdx);

				nInvenIdx = UnitTranscendence.m_lBaseUnit;
				break;
			case eUI.Inven_Item:
				CpUI_ItemMake_Popup.ProcClickInvenUnitPopUpSlot(nSlotIdx);
				break;
			case eUI.UserProfile:
				UserProfile.ProcClickInvenUnitPopUpSlot(nSlotIdx);
				break;
			case eUI.UnitUpgrade:
				// The upgrade branch turns off the sync below, so after an upgrade click the five
				// m_lBaseUnit fields keep the values they already had.
				isReturn = false;
				UnitUpgrade.ProcClickInvenUnitPopUpSlot(nSlotIdx);

				nInvenIdx = UnitTranscendence.m_lBaseUnit;
				break;

			case eUI.UnitEnchant:
				UnitEnchant.ProcClickInvenUnitPopUpSlot(nSlotIdx);

				nInvenIdx = UnitEnchant.m_lBaseUnit;
				break;
			default:
				// Any other state goes to the generic popup slot handler.
				CpUI_InvenUnitPopUp.ProcClickSlot(nSlotIdx);
				break;
		}

		// Keeps the five screens agreeing on one base unit. For example, an evolution click that
		// leaves UnitEvolution.m_lBaseUnit at 42 sets all five to 42, while a click in UserProfile
		// sets all five to -1.
		if (isReturn)
		{
			UnitUpgrade.m_lBaseUnit = nInvenIdx;
			UnitSuccession.m_lBaseUnit = nInvenIdx;
			UnitEvolution.m_lBaseUnit = nInvenIdx;
			UnitEnchant.m_lBaseUnit = nInvenIdx;
			UnitTranscendence.m_lBaseUnit = nInvenIdx;
		}
	}

	// UnitPopup, UserProfile- Stat
	public static void Cmd_IUP_ToggleInfo()
	{
		// Flips the saved stat display flag: it loads the current value, saves its negation, then
		// redraws the profile so it shows the new mode.
		bool bSaveType = DB.Load_StatInfo();
		DB.Save_StatInfo(!bSaveType);

		CpUI_UnitProfile.UpdateUI();
	}
} // class CpCmd

/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
///	Partial Command - TooltipItem
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public partial class CpCmd : IgnoreTimeScale
{
	///////////////////////////////////////////////////
	// Inven
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	// OpenInven_Item
	public static void Cmd_OpenInven_Item(int nValue)
	{
		// The inventory cannot open while a battle message plays, during exploration, or while the
		// stage state is Battle.
		if (BattleMsg.IsPlay || Stage.m_bExplore || Stage.m_eState == Stage.eState.Battle)
			return;

		UIMgr.Show(eUI.Inven_Item, nValue);
	}

	// 아아템 인벤 슬롯 클릭
	public static void Cmd_ClickItemSlot(int nValue)
	{
		// Both soul stone sub states go to the soul stone click. Every other sub state, including
		// any not listed, goes to the item click through the default label.
		switch (InvenItem.UISubState)
		{
			case InvenItem.eUISubState.SoulStone:
			case InvenItem.eUISubState.Sell_SoulStone:

				InvenItem.ProcClick_SoulStone(nValue);
				break;

			case InvenItem.eUISubState.Item:
			case InvenItem.eUISubState.Sell_Item:
			case InvenItem.eUISubState.Dismantle_Item:
			default:
				InvenItem.ProcClick_Item(nValue);
				break;
		}
	}
	///////////////////////////////////////////////////
	// Inven : Card
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	// 장착카드 슬롯 클릭
	public static void Cmd_II_ClickCardSlot(int nValue)
	{
		InvenItem.ProcClick_Card(nValue);
	}

	// 카드 합성 슬롯 클릭
	public static void Cmd_II_ClickCardMixSlot(int nValue)
	{
	}

	// Inven - Item - Sell MiniMenu
	public static void Cmd_II_ShowSellMenu()
	{
		InvenItem.ProcShowSellMenu();
	}

	// Inven - Item - Essence MiniMenu
	public static void Cmd_II_ChangeEsence()
	{
		InvenItem.ProcChangeEssence();
	}

	//판매
	public static void Cmd_II_SellItem()
	{
		InvenItem.ProcSell();
	}

	//판매취소
	public static void Cmd_II_CancleSellItem()
	{
		InvenItem.ProcCancleSell();
	}

	//분해
	public static void Cmd_II_DismantleItem()
	{
		InvenItem.SendDismantleItemReq();
	}

	///////////////////////////////////////////////////
	// InvenItem
	public static void Cmd_InvenItem_AddSlot()
	{
		// Only item, card, soul stone and piece sub states (plain or sell) add slots. Other sub
		// states, such as essence or medal, do nothing.
		switch (InvenItem.UISubState)
		{
			case InvenItem.eUISubState.Item:
			case InvenItem.eUISubState.Sell_Item:
				InvenItem.ProcAddSlot_Item();
				break;
			case InvenItem.eUISubState.Card:
			case InvenItem.eUISubState.Sell_Card:
				InvenItem.ProcAddSlot_Card();
				break;
			case InvenItem.eUISubState.SoulStone:
			case InvenItem.eUISubState.Sell_SoulStone:
				InvenItem.ProcAddSlot_SoulStone();
				break;
			case InvenItem.eUISubState.Piece:
			case InvenItem.eUISubState.Sell_Piece:
				InvenItem.ProcAddSlot_Piece();
				break;
		}
	}

	// 정수/훈장 슬롯 클릭
	public static void Cmd_II_ClickEssenceSlot(int nValue)
	{
		// Essence states, including exchange, go to the essence click and medal states go to the
		// medal click; other sub states ignore the click.
		switch (InvenItem.UISubState)
		{
			case InvenItem.eUISubState.Essence:
			case InvenItem.eUISubState.Sell_Essence:
			case InvenItem.eUISubState.Exchange_Essence:
				InvenItem.ProcClick_Essence(nValue);
				break;
			case InvenItem.eUISubState.Medal:
			case InvenItem.eUISubState.Sell_Medal:
				InvenItem.ProcClick_Medal(nValue);
				break;
		}
	}

	// 왼쪽 아이템 팝업창에서 옆 부속으로 변경
	public static void Cmd_II_SelectItem()
	{
		InvenItem.SelectItem();
	}

	// 조각
	/// ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// Inven - Piece
	/// ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	// 조각 슬롯 클릭
	public static void Cmd_II_ClickPieceSlot(int nValue)
	{
		InvenItem.ProcClick_Piece(nValue);
	}

	// 조각 소각 팝업 토글
	public static void Cmd_II_ShowMakePieceMenu()
	{
		InvenItem.ProcShowMakePieceMenu();
	}

	// 훈장 슬롯 클릭
	public static void Cmd_II_ClickMedalSlot(int nValue)
	{
		InvenItem.ProcClick_Medal(nValue);
	}

	// 훈장 합성 버튼
	public static void Cmd_II_ShowMixMenu()
	{
		InvenItem.ProcShowMixMenu();
	}

	/// ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// Item - Resetoption

	public static void Cmd_ItemResetOp(int value)
	{
		// value is passed through unchanged to the reset option screen.
		CpResetItemOption.ItemResetOp(value);
	}

	/// <summary>
	/// The item is stored before the panel is shown, so the panel opens with it. Cmd_ResetItemOp
	/// later reads the same stored item.
	/// </summary>
	public static void Cmd_TI_ItemResetOption(MonoBehaviour component)
	{
		CpResetItemOption.SetOptionItem(component);
		CpResetItemOption.Show(true, eUIType.ResetOption);
	}

	public static void Cmd_ItemResetOptionClose()
	{
		// Hides the panel but leaves the stored item in place.
		CpResetItemOption.Show(false, eUIType.ResetOption);
	}

	/// ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// InvenItemPopUp

	// Inven Item PopUp Item List
	//
	public static void Cmd_IIP_ClickItemSlot(int nListIdx)
	{
		// The unit profile handles the click only while it is the active screen and neither the
		// item upgrade panel nor the medal upgrade panel is shown. Otherwise the generic popup
		// handles the slot.
		if (UIMgr.CurUIState == eUI.UnitProfile && ItemUpgrade.IsShow() == false && CpUI_MedalUpgrade.IsShow() == false)
		{
			UnitProfile.ClickInvenPopUpItemSlot(nListIdx);
		}
		else
		{
			CpUI_InvenItemPopUp.ProcClickItemSlot(nListIdx);
		}
	}

	// Inven Item PopUp Open
	public static void Cmd_IIP_OpenInvenItemPopUp(int nState)
	{
		// Keeps the popup's current m_eUIState and only switches the tab, cast from nState. The
		// popup always opens on the right side.
		CpUI_InvenItemPopUp.Show(CpUI_InvenItemPopUp.m_eUIState, (CpUI_InvenItemPopUp.eTab)nState, eTTSide.Right);
	}

	// Inven Item PopUp Close
	public static void Cmd_IIP_CloseInvenItemPopUp()
	{
		// Closing goes through the active screen so it can update its own state; states without an
		// entry close the popup directly.
		switch (UIMgr.CurUIState)
		{
			case eUI.Inven_Item:
				InvenItem.ProcCloseInvenItemPopUp();
				break;
			case eUI.UnitProfile:
				UnitProfile.ProcCloseInvenItemPopUp();
				break;
			case eUI.UserProfile:
				UserProfile.ProcCloseInvenItemPopUp();
				break;
			default:
				CpUI_InvenItemPopUp.Close();
				break;
		}
	}

	// Inven Card PopUp Open
	public static void Cmd_ICP_OpenInvenCardPopUp(int nState)
	{
		// nState is ignored; the card popup always opens on the right side in its Default state.
		CpUI_InvenCardPopUp.Show(eTTSide.Right, CpUI_InvenCardPopUp.eUIState.Default);
	}

	// Inven Card PopUp Close
	public static void Cmd_ICP_CloseInvenCardPopUp()
	{
		// Same routing as the item popup close, but UserProfile has no entry here and falls to the
		// default close.
		switch (UIMgr.CurUIState)
		{
			case eUI.Inven_Item:
				InvenItem.ProcCloseInvenCardPopUp();
				break;
			case eUI.UnitProfile:
				UnitProfile.ProcCloseInvenCardPopUp();
				break;
			default:
				CpUI_InvenCardPopUp.Close();
				break;
		}
	}

	public static void Cmd_ICP_ClickCardSlot(int nListIdx)
	{
		// nListIdx indexes the card popup's list.
		CpUI_InvenCardPopUp.ProcClickCardSlot(nListIdx);
	}

	/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// SORT
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public static void Cmd_ToggleInvenSort(int nValue)
	{
		// The sort type starts from nValue. For anything other than eItem, a left panel showing
		// cards or units overrides it; for example a non-item nValue while the left panel is in
		// eCard opens sorting for eCard.
		eInven eSortType = (eInven)nValue;

		if (eSortType != eInven.eItem)
		{
			eInven eLeftState = InvenItem.GetLeftUIState();
			if (eLeftState == eInven.eCard || eLeftState == eInven.eUnit)
			{
				eSortType = eLeftState;
			}
		}

		// Toggles the sort panel by passing the opposite of its current visibility.
		InvenSort.Show(!InvenSort.bShow, eSortType);
	}

	public static void Cmd_ClickSortMenu(int nValue)
	{
		InvenSort.ClickMenu(nValue);
	}

	public static void Cmd_ToggleSortHighLow(int nValue)
	{
		InvenSort.ToggleSortHighLow(nValue);
	}

	public static void Cmd_ToggleSortHighLowInven(int nValue)
	{
		InvenSort.ToggleSortHighLowInven(nValue);
	}

	public static void Cmd_IS_ClickSortBtn(int nValue)
	{
		InvenSort.ClickSortBtn(nValue);
	}

	public static void Cmd_ResetItemOp()
	{
		// Sends only if an item was stored through Cmd_TI_ItemResetOption. The panel is hidden
		// first, with false as its third argument.
		if (CpResetItemOption.m_ResetOptionItem != null)
		{
			CpResetItemOption.Show(false, eUIType.ResetOption, false);
			// The request carries the item serial, the ticket serial and the cost kind narrowed to
			// a byte, and goes out on the GAME line as a USER message with id 154.
			ITEM_RESET_OPTION_REQ_C_TO_S info = new ITEM_RESET_OPTION_REQ_C_TO_S(true);
			info.ItemSerial = CpResetItemOption.m_ResetOptionItem.m_Data.Serial;
			info.TicketSerial = CpResetItemOption.m_ResetTicketSerial;
			info.byUseFlag = (byte)CpResetItemOption.m_eResetCostkind;
			Net.Send(LINE.GAME, MSGT.USER, 154, info);
		}
	}

	/// ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// Item - Essence Exchange
	public static void Cmd_II_ExEssenceClose()
	{
		// The two zero arguments go with the hide call.
		CpUI_Exchange_Essence.Show(false, 0, 0);
	}

	/// <summary>
	/// 오리하르콘 선택
	/// </summary>
	public static void Cmd_II_ExEssenceSelect(int value)
	{
		CpUI_Exchange_Essence.EssenceSelect(value);
	}

	/// <summary>
	/// 오.리 카운트 변경
	/// </summary>
	public static void Cmd_II_ExEssenceCountChange(int value)
	{
		CpUI_Exchange_Essence.EssenceCountChange(value);
	}

	/// <summary>
	/// 오.리 변환
	/// </summary>
	public static void Cmd_II_ExEssenceChange()
	{
		// The exchange takes two steps: this step runs the check, and Cmd_II_ExEssenceChangeCheck
		// below sends the exchange request.
		CpUI_Exchange_Essence.EssenceChageCheck();
	}

	/// <summary>
	/// 오.리 교환할꺼니?
	/// </summary>
	public static void Cmd_II_ExEssenceChangeCheck()
	{
		// The second step; it sends the exchange request itself.
		CpUI_Exchange_Essence.SendExchangeEssenceReq();
	}
} // class CpCmd

/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
///	Partial Command - InvenItemPopUp
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public partial class CpCmd : IgnoreTimeScale
{
	////////////////////////////////////////////////////////////
	// Inven Item PopUp Item List
	/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	public static void Cmd_TI_EquipItem(MonoBehaviour component)
	{
		// Tutorial case: Equip_Item_0 through Equip_Item_8 are done but Equip_Item_9 is not. Here
		// the passed component is replaced by the item tooltip found under UIClipping, and the
		// tutorial equip request is sent instead of the normal path.
		if (Tutorial.CheckTutorial(eTutorial_0.Equip_Item_9) == false
			 && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_0) == true
			 && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_1) == true
			 && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_2) == true
			 && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_3) == true
			 && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_4) == true
			 && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_5) == true
			 && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_6) == true
			 && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_7) == true
			 && Tutorial.CheckTutorial(eTutorial_0.Equip_Item_8) == true
			 )
		{
			component = UIMgr.UIClipping.transform.FindChild("Tooltip_Item(Clone)").GetComponent<MonoBehaviour>();

			// GetType is compared exactly with typeof(TooltipItem), so a subclass of TooltipItem
			// would also be rejected.
			if (component == null || component.GetType() != typeof(TooltipItem))
			{
				return;
			}
			else
			{
				TooltipItem.SendTu_EquipCardToItem(component);
				return;
			}
		}

		if (component == null || component.GetType() != typeof(TooltipItem))
		{
			return;
		}

		TooltipItem cTT = (TooltipItem)component;
		// aItemTbl is indexed by the tooltip's side. A null entry means that side holds no item,
		// so nothing is sent.
		if (TooltipItem.aItemTbl[(int)cTT.m_eSide] == null)
		{
			return;
		}

		// A card is equipped onto the item, a soul stone goes through the soul scroll path, and
		// every other item type is equipped normally with false.
		switch (TooltipItem.aItemTbl[(int)cTT.m_eSide].itemType)
		{
			case eItemType.Card:
				TooltipItem.SendEquipCardToItem(component);
				break;

			case eItemType.SoulStone:
				TooltipSoulScroll.ProcSendEquipSoulStone(component);
				break;

			default:
				TooltipItem.SendEquipItem(component, false);
				break;
		}
	}

	public static void Cmd_TI_TutoEquipItem()
	{
		// Finds the item tooltip itself and goes through Cmd_TI_EquipItem, so the tutorial branch
		// there applies to this command too.
		MonoBehaviour component = UIMgr.UIClipping.transform.FindChild("Tooltip_Item(Clone)").GetComponent<MonoBehaviour>();
		Cmd_TI_EquipItem(component);
	}

	public static void Cmd_TI_UnequipItem(MonoBehaviour component)
	{
		// The component must be a TooltipItem; this cast has no type check before it and throws
		// InvalidCastException for any other type.
		TooltipItem cTT = (TooltipItem)component;
		if (TooltipItem.aItemTbl[(int)cTT.m_eSide] == null)
		{
			return;
		}

		// Equipment Unequip
		switch (TooltipItem.aItemTbl[(int)cTT.m_eSide].itemType)
		{
			case eItemType.SoulStone:
				TooltipItem.SendUnequipSoulStone(component);
				break;

			default:
				TooltipItem.SendUnequipItem(component, false);
				break;
		}
	}

	public static void Cmd_TI_CloseTooltip_Item(MonoBehaviour component)
	{
		// Closing is routed by screen. The profile and inventory screens close through their own
		// handlers, the evolution screen redraws after closing, and the book screen only closes
		// the right tooltip.
		switch (UIMgr.CurUIState)
		{
			case eUI.UnitProfile:
				UnitProfile.ProcCloseTooltipItem(component);
				break;

			case eUI.Inven_Item:
				InvenItem.ProcCloseTooltipItem(component);
				break;

			case eUI.UnitEvolution:
				TooltipItem.Close(eTTSide.Right);
				UnitEvolution.UpdateUI();
				break;
			case eUI.Book:
				TooltipItem.Close(eTTSide.Right);
				break;

			case eUI.SoulScroll:
				// In the soul scroll screen the component must be a TooltipItem, because its side
				// decides which tooltip closes.
				TooltipItem tooltip = (TooltipItem)component;

				// Sides other than Right and Left close nothing.
				switch (tooltip.m_eSide)
				{
					case eTTSide.Right:
						TooltipItem.Close(eTTSide.Right);
						break;

					case eTTSide.Left:
						TooltipItem.Close(eTTSide.Left);
						break;
				}
				break;

			default:
				// After the right tooltip closes, a visible unit tooltip redraws its status from
				// TooltipUnit.m_UnitInfo.
				TooltipItem.Close(eTTSide.Right);

				if (TooltipUnit.IsShow())
				{
					TooltipUnit.UpdateUI_Status(TooltipUnit.m_UnitInfo);
				}
				break;
		}
	}

	public static void Cmd_TI_EquipCard(MonoBehaviour component)
	{
	}

	/// <summary>
	/// [장착카드 해제]
	/// </summary>
	public static void Cmd_TI_UnEquipCard(MonoBehaviour component, int nValue)
	{
		CpDebug.Log("Cmd_TI_UnEquipCard");
		TooltipItem.SendUnequipItemCard(component, nValue);
	}

	/// <summary>
	/// [장착카드 슬롯잠금해제]
	/// </summary>
	public static void Cmd_TI_UnlockCardSlot(MonoBehaviour component, int nValue1)
	{
		CpDebug.Log("Unlock");
		// nValue1 is passed through as the card slot to unlock.
		TooltipItem.ProcClickCardSlot(component, nValue1);
	}

	public static void Cmd_TI_ItemUpgrade(MonoBehaviour component)
	{
		// The inventory and unit profile screens open the upgrade through InvenItem; every other
		// screen uses the tooltip's own upgrade panel.
		switch (UIMgr.CurUIState)
		{
			case eUI.Inven_Item:
			case eUI.UnitProfile:
				InvenItem.ProcShowItemUpgrade(component);
				break;

			default:
				TooltipItem.ProcShowItemUpgrade(component);
				break;
		}
	}
	public static void Cmd_TI_TutoItemUpgrade()
	{
		// The tutorial upgrade continues only when the item tooltip holds an item whose table code
		// is "ArmoS0005". Otherwise it reports a tutorial exception for Upgrade_Item_0 and stops.
		MonoBehaviour component = UIMgr.UIClipping.transform.FindChild("Tooltip_Item(Clone)").GetComponent<MonoBehaviour>();

		TooltipItem tooltip = component.GetComponent<TooltipItem>();
		if (tooltip == null || tooltip.m_Item == null)
		{
			Tutorial.Tutorial_Exception(eTutorial_1.Upgrade_Item_0);
			return;
		}

		if (tooltip.m_Item.m_Tbl.code != "ArmoS0005")
		{
			Tutorial.Tutorial_Exception(eTutorial_1.Upgrade_Item_0);
			return;
		}

		Cmd_TI_ItemUpgrade(component);
	}
	public static void Cmd_TI_MakeItem()
	{
		// The item to make comes from the item make popup, not from a component argument.
		CpUI_ItemMake_Popup.SendItemMake();
	}

	public static void Cmd_TI_UseItem(MonoBehaviour component)
	{
		// The component is the tooltip whose item is used.
		TooltipItem.ProcUseItem(component);
	}

	public static void Cmd_TI_ItemDismantle(MonoBehaviour component)
	{
		ItemDismantle.ProcItemDismantle(component);
	}

	//판매
	public static void Cmd_TI_SellItem_Direct(MonoBehaviour component)
	{
		TooltipItem.SellItem_Direct(component);
	}

	//재료 획득경로
	public static void Cmd_TI_OpenExploreInfo(MonoBehaviour component)
	{
		TooltipItem.Open_ExploreInfo(component);
	}

	// 재료 획득경로 닫기
	public static void Cmd_TI_CloseExploreInfo()
	{
		// Hides the source info tooltip; null is passed as its data.
		TooltipExplore.Show(false, null);
	}

	// 조각 췏기
	public static void Cmd_TI_MakePiece()
	{
		TooltipItem.SendMakePiece();
	}

	/// ///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
	/// TooltipItem - SoulStone
	//참영석 슬롯 클릭 -> 참영석 장착
	public static void Cmd_TI_EquipSoulStone(MonoBehaviour component)
	{
		// Equips the soul stone through the same soul scroll path that Cmd_TI_EquipItem uses for
		// soul stones.
		TooltipSoulScroll.ProcSendEquipSoulStone(component);
	}

	public static void Cmd_TI_UnequipSoulStone()
	{
		TooltipSoulScroll.ProcSendUnequipSoulStone();
	}

	/// <summary>
	/// 춤영석 슬롯잠금해제팝업
	/// </summary>
	public static void Cmd_TI_UnlockSoulStoneSlot(int nValue)
	{
		// The current scroll page is cast to int and passed with the clicked slot nValue.
		TooltipSoulScroll.UnlockSoulStoneSlot((int)TooltipSoulScroll.m_eScrollPage, nValue);
	}

	public static void Cmd_TI_SendUnlockSSSlot()
	{
		// Sends the unlock request after the unlock popup opened by Cmd_TI_UnlockSoulStoneSlot.
		TooltipSoulScroll.SendUnlockSoulStone();
	}
} // class CpCmd

/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
///	Partial Command - TooltipUnit 2018-05-26
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public partial class CpCmd : IgnoreTimeScale
{
	public static void Cmd_TU_ClickEquipSlot(int nValue)
	{
		TooltipUnit.ClickEquipSlot(nValue);
	}

	public static void Cmd_TU_ClickSoulStoneEquipSlot(int nValue)// 춤영석 슬롯 장착
	{
		TooltipSoulScroll.ClickEquipSlot(nValue);
	}

	public static void Cmd_TU_CloseTooltipUnit()
	{
		// On the item inventory the unit tooltip is not hidden; the inventory is shown again with
		// 0. Elsewhere the unit tooltip is hidden. In both cases a visible right item tooltip is
		// refreshed.
		if (UIMgr.CurUIState == eUI.Inven_Item)
		{
			UIMgr.Show(eUI.Inven_Item, 0);

			if (TooltipItem.IsShow(eTTSide.Right))
			{
				TooltipItem.UpdateUI(eTTSide.Right);
			}
		}
		else
		{
			TooltipUnit.Show(false);

			if (TooltipItem.IsShow(eTTSide.Right))
			{
				TooltipItem.UpdateUI(eTTSide.Right);
			}
		}
	}

	public static void Cmd_TU_ShowEvolutionTooltip(int nValue)
	{
		CpDebug.Log("Show tooltip unit");
		// nValue is passed to the evolution screen, which shows the unit tooltip.
		UnitEvolution.ShowTooltipUnit(nValue);
	}

	// Tu : UnitInfo
	public static void Cmd_TU_ClickUnitSlot(int nValue)
	{
		// After the unit selection changes, the popup item list and the tooltip equip values are
		// refreshed so they match the newly chosen unit.
		TooltipUnit.ClickUnitSlot(nValue);

		CpUI_InvenItemPopUp.UpdateUI_ItemList(true);
		TooltipItem._UpdateUI_EquipType_Value();
	}

	public static void Cmd_TU_OpenHeroPromotion(int nValue)
	{
		TooltipUnit.OpenHeroPromotion(nValue);
	}

	public static void Cmd_TU_OpenHeroSuccession(int nValue)
	{
		TooltipUnit.OpenHeroSuccession(nValue);
	}

	// 영웅초월
	public static void Cmd_TU_OpenHeroTranscendence(int nValue)
	{
		TooltipUnit.OpenHeroTranscendence(nValue);
	}

	public static void Cmd_TU_AutoEquip(int nValue)
	{
		// Zero opens the recommended item list for the tooltip's current unit, passing -1. Any
		// other value goes straight to TooltipUnit.AutoEquip.
		if (nValue == 0)
		{
			CpUI_RecommendItem.Show(true,
				TooltipUnit.m_UnitInfo,
				-1);
		}
		else
		{
			TooltipUnit.AutoEquip(nValue);
		}
	}

	// 추천 장비 리스트 닫기
	public static void Cmd_TU_Recommend_Close()
	{
		CpUI_RecommendItem.ShowRecommendEquip(false);
	}

	// 소팅 기준 표시 토글
	public static void Cmd_TU_SortToggle()
	{
		CpUI_RecommendItem.ShowSortToggle();
	}

	// 몇 번째 소팅 기준을 적용할지
	public static void Cmd_TU_SetSortType(int nValue)
	{
		CpUI_RecommendItem.SetSortType(nValue);
	}
	
	// 장착/변경하기 전송
	public static void Cmd_TU_SetBestEquip()
	{
		// Sends the equip request with null and then closes the recommended equipment view.
		CpUI_RecommendItem.SendEquipItem(null);
		CpUI_RecommendItem.ShowRecommendEquip(false);
	}

	// [훈장]
	// tool - UnitInfoPopup
	//[1]: 훈장 강화 창 열기
	public static void Cmd_TU_OpenMedalUpgrade()
	{
		// Does nothing while a user profile instance exists.
		if (CpUI_UserProfile.m_This != null)
		{
			return;
		}

		MedalUpgrade.Show(true);

		// The item popup opens on the right in MedalUpgrade state on the Weapon tab, and is then
		// positioned for the right side.
		CpUI_InvenItemPopUp.Show(CpUI_InvenItemPopUp.eUIState.MedalUpgrade, CpUI_InvenItemPopUp.eTab.Weapon, eTTSide.Right);
		CpUI_InvenItemPopUp.ChangePos(eTTSide.Right);
	}

	// grande - MedalUpgrade
	//[0]: 훈장 강화 창 닫기
	public static void Cmd_TU_CloseMedalUpgrade()
	{
		// Only the medal upgrade panel is hidden; the item popup opened with it stays as it is.
		MedalUpgrade.Show(false);
	}

	//[1]: 훈장 강화 요청 전송
	public static void Cmd_TU_SendMedalUpgrade()
	{
		MedalUpgrade.SendUpgradeItem();
	}
} // class CpCmd

/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
///	Partial Command - Inven : Card
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public partial class CpCmd : IgnoreTimeScale
{
	public static void Cmd_OpenInven_Card()
	{
	}

	// Card : Inven
	// 카드인벤 슬롯클릭
	public static void Cmd_IC_ClickCardSlot(int nValue)
	{
		// nValue is the clicked card inventory slot.
		InvenCard.ClickCardSlot(nValue);
	}

	//카드 장착버튼 클릭
	public static void Cmd_IC_EquipCard()
	{
		InvenCard.SendEquipCard();
	}

	// 카드 인벤 추가버튼 클릭
	public static void Cmd_InvenCard_AddSlot()
	{
		// Uses the same card slot expansion as the card branch of the unit and item inventory add
		// slot commands.
		InvenItem.ProcAddSlot_Card();
	}
} // class CpCmd

/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
///	Partial Command - UserProfile
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public partial class CpCmd : IgnoreTimeScale
{
	// Open UserProfile
	public static void Cmd_UP_OpenUnitProfile(int nValue)
	{

	}

	// Close UserProfile
	public static void Cmd_UP_CloseUnitProfile()
	{
		// Hides the unit profile; the 0 and false arguments go with the hide call.
		UnitProfile.Show(false, 0, false);
	}

	// Tab: 스탯/프로필/카드
	// [0]: 스탯
	// [1]: 프로필
	// [2]: 카드
	public static void Cmd_UP_ClickUnitProfileTab(int nValue)
	{
		UnitProfile.ProcClick_UnitProfileTab(nValue);
	}
	public static void Cmd_UP_ToggleUnitFavorite()
	{
	}

	// 장착카드 슬롯 클릭
	public static void Cmd_UP_ClickCardSlot(int nValue0, int nValue1)
	{
		// Both values are passed unchanged to the profile's card slot click.
		UnitProfile.ClickCardSlot(nValue0, nValue1);
	}

	// 카드슬롯 잠금해제
	public static void Cmd_UP_UnlockCardSlot(int nValue0, int nValue1)
	{
		UnitProfile.ProcUnlockCardSlot(nValue0, nValue1);
	}

	public static void Cmd_UP_SkillLevelUp(int nValue0)
	{
		// nValue0 is passed through unchanged with the skill level up request.
		UnitProfile.SendSkillLvUp(nValue0);
	}
} // class CpCmd

/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
///	Partial Command - CardEquip
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public partial class CpCmd : IgnoreTimeScale
{
	// [장착된 카드 Slot 클릭]
	public static void Cmd_CE_ClickCardSlot(int nValue)
	{
		// nValue is the clicked equipped card slot.
		CardEquip.ClickCardSlot(nValue);
	}

	// [카드슬롯 잠금 해제]
	public static void Cmd_CE_UnlockCardSlot(int nValue)
	{
		CardEquip.ProcUnlockCardSlot(nValue);
	}

} // class CpCmd

/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
///	Partial Command - Party 2018-05-25
/////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
public partial class CpCmd : IgnoreTimeScale
{
	public static void Cmd_PT_OpenPartyForBattleReady(int nValue_0, int nValue_1)
	{
		// Both values are passed unchanged to open the party for battle.
		Party.OpenForBattleReady(nValue_0, nValue_1);
	}

	public static void Cmd_PT_OpenPartyTutorial()
	{
		// The tutorial uses the same entry with the fixed arguments 8 and 1.
		Party.OpenForBattleReady(8, 1);
	}

	// 판매 기능
	public static void Cmd_PT_StartSellUnit()
	{
		// Selling, editing and extracting each follow the same sequence: a Start command, then an
		// apply or send command, or a cancel command.
		Party.StartSellUnit();
	}

	public static void Cmd_PT_SellUnit()
	{
		Party.SendSellUnitReq();
	}

	public static void Cmd_PT_CancleSellUnit()
	{
		Party.CancleSellUnit();
	}

	//파티 수정
	public static void Cmd_PT_EditParty()
	{
		Party.StartEditParty();
		// Runs the tutorial hook after party editing has started.
		Tutorial.EnterAfterTutorial();
	}

	public static void Cmd_PT_ApplyEditParty()
	{
		Party.ApplyEditParty();
	}

	public static void Cmd_PT_CancleEditParty()
	{
		Party.CancleEditParty();
	}

	// 파티 돌려주기
	public static void Cmd_PT_StartExtractUnit()
	{
		Party.StartExtractUnit();
	}

	public static void Cmd_PT_ApplyExtractUnit()
	{
		// Applies the extraction begun by Cmd_PT_StartExtractUnit.
		Party.ApplyExtractUnit();
	}

	public static void Cmd_PT_CancleExtractUnit()
	{
		Party.CancleExtractUnit();
	}

	public static void Cmd_PT_BuyGP()
	{
		// Party handles the purchase entirely; no argument is passed.
		Party.BuyGP();
	}

	public static void Cmd_PT_ShowExtractReward()
	{
		Party.ShowExtractReward();
	}
}
