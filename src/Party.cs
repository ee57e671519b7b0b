#define INIT_SHOW
using UnityEngine;
using System;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

//==================================================================
public class Party
{
	public enum ePartyAddResult
	{
		Success					= 0,
		SameUnit				= 1,
		SameUnit_BattleArena	= 2,
		PartyAlready			= 3,
		UseAlready				= 4,
		TrialForbid			= 5,
		SameUnit_GuildWar		= 6,
		Fail					= 7,
		CNT						= 8,
	}

	public static eParty m_eParty = eParty.Normal;
	public static int m_nCurSelMemSlotIdx;
	public static CPartyInfo m_TempParty = new CPartyInfo();
	public static CpUI_PartyEx m_CpUI_Party;
	public static List<long> m_SelectList_Unit = new List<long>();

	public static long m_LastSelectUnit;
	public static int m_nSellCost;

	public static void Init()
	{
		m_TempParty = new CPartyInfo();
		m_nCurSelMemSlotIdx = -1;
	}

	public static bool IsShow()
	{
		return m_CpUI_Party != null;
	}

	public static void OpenForBattleReady(int nState, int nPartyType)
	{
		if (nPartyType < 0 || nPartyType > 6)
			nPartyType = 0;
		m_eParty = (eParty)nPartyType;
		Check_Overlap();
		MakeTempParty();
		InitPartyFriend();
		UIMgr.Show(eUI.Party, nState, true);
		Tutorial.EnterAfterTutorial();
	}

#if INIT_SHOW
	public static List<CFriend> m_FriendList;
	public static int		m_nCurSelFriendIdx = -1;
	public static int		m_nSelectingIdx = -1;

	public static long	m_UnitPrevSerial = 0;
	public static int		m_nUnitPrevIdx = 0;

	public static long	m_TempUnitSerial = 0;

	public static int		m_nCurrentStageIndex = -1;
	public static long	m_BattleRoomSerial = 0;

	public static bool	m_bNetworkFlag = false;

	public static long	m_CurServerTime = 0;

	#region Show
	public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		if (m_CpUI_Party != null && !bShow)
		{
			CUnitInfo unit = null;
			for (int i = 0; i < 150; ++i)
			{
				unit = User.GetUnitAt(i);
				if (unit != null && unit.IsValid())
				{
					DB.Delete_NewKey(unit.data.Serial.ToString());
				}
			}
		}
		InvenSort.CurInven = eInven.eUnit;
		m_SelectList_Unit.Clear();
		m_CpUI_Party = CpUI_PartyEx.Show(bShow, (CpUI_PartyEx.eState)nState, bDestroyImmediately);
	}
	#endregion

	#region Sell
	public static void StartSellUnit()
	{
		Show(true, (int)CpUI_PartyEx.eState.SellHero);
	}

	public static void CancleSellUnit()
	{
		Show(true, (int)CpUI_PartyEx.eState.HeroManagement);
	}

	public static void SendSellUnitReq()
	{
		if (m_SelectList_Unit.Count <= 0)
		{
			CpDebug.Log("선택된 아이템이 없음");
			return;
		}

		if (!MsgBox.bShow)
		{
			bool bGradeWarring = false;
			bool bBookMarkWarring = false;
			bool bEquipWarring = false;

			CUnitInfo unitInfo = null;
			for (int i = 0; i < m_SelectList_Unit.Count; ++i)
			{
				unitInfo = null;
				switch (CpUI_PartyEx.ListState)
				{
				case CpUI_PartyEx.eListState.Pet: unitInfo = User.GetPet(m_SelectList_Unit[i]); break;
				case CpUI_PartyEx.eListState.Hero:
				default: unitInfo = User.GetUnit(m_SelectList_Unit[i]); break;
				}
				if (unitInfo != null && unitInfo.IsValid())
				{
					if (unitInfo != null && (int)unitInfo.tbl.grade >= 1 && !bGradeWarring)
						bGradeWarring = true;
					if (unitInfo != null && unitInfo.data.bChoice != 0 && !bBookMarkWarring)
						bBookMarkWarring = true;
					if (unitInfo != null && (unitInfo.data.Equip[0] != 0 || unitInfo.data.Equip[1] != 0) && !bEquipWarring)
						bEquipWarring = true;
				}
			}

			string strMsg = string.Empty;
			if (bGradeWarring)
			{
				string num = string.Empty;
				for (int j = 0; j <= (int)unitInfo.tbl.grade; ++j)
					num += KW.Get("STR_MESSAGE_14");
				strMsg += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), num) + "\n";
			}
			if (bBookMarkWarring)
				strMsg += KW.Get("STR_MSG_WARNINGUNITFAVOURITE") + "\n";
			if (bEquipWarring)
				strMsg += KW.Get("STR_MSG_WARNINGUNITEQUIP") + "\n";

			strMsg += KW.Get("STR_MSG_SELL") + "\n\n";
			strMsg += KW.Get("STR_MSG_SELLPRICE")
				+ " " + m_nSellCost.ToString()
				+ " " + KW.Get("STR_GOLD_ENG");

			MsgBox.Open(eMsgBoxType.TwoButton, strMsg, KW.Get("STR_MSG_WARNING"), eCmd.PT_SellUnit, eCmd.CloseMsgBox, KW.Get("STR_MESSAGE_27_15"));
			return;
		}

		SELL_UNIT_REQ_C_TO_S req = new SELL_UNIT_REQ_C_TO_S(true);
		req.wCount = (ushort)m_SelectList_Unit.Count;
		req.byType = (byte)(CpUI_PartyEx.ListState);
		for (int i = 0; i < req.wCount; ++i)
		{
			req.aSerial[i] = m_SelectList_Unit[i];
		}

		Net.Send(LINE.GAME, MSGT.USER, (ushort)USER.SELL_UNIT_REQ, req);
	}

	public static void RecvSellUnit(ref SELL_UNIT_RES_S_TO_C recv)
	{
		if (recv.wCount > 10)
		{
			CpDebug.Log(recv.wCount);
			return;
		}

		User.data.nMoney = recv.nMoney;
		m_SelectList_Unit.Clear();
		for (int i = 0; i < recv.wCount; ++i)
		{
			if (recv.aSerial[i] == 0)
				continue;
			if (recv.byType == 0)
			{
				User.RemoveUnit(recv.aSerial[i]);
			}
			else
			{
				User.RemovePet(recv.aSerial[i]);
			}
		}

		if (m_CpUI_Party != null)
		{
			m_CpUI_Party.UpdateUI();
			m_CpUI_Party.UnitListPosReset();
		}
		CpUI_TrayUserInfo.UpdateUI_UserInfo();
	}
	#endregion

	#region Party
	/// <summary> 파티 결성하기 </summary>
	public static void StartEditParty()
	{
		if (CpUI_PartyEx.m_This != null && CpUI_PartyEx.UIState == CpUI_PartyEx.eState.SelectFriend)
			FriendUnitChange();
		ProcLeaveUI(true);
		ProcEnterUI();
		CpCmd.Cmd_ToParty(1);

		if (m_CpUI_Party != null)
		{
			for (int i = 0; i < (int)ePartyMember.CNT; ++i)
			{
				if (i != (int)ePartyMember.Pet)
				{
					CpTweenCmd.Scale(m_CpUI_Party.m_aSlot[i].gameObject, 0.09f, new Vector3(0.95f, 0.95f, 0.95f), 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
					CpTweenCmd.Scale(m_CpUI_Party.m_aSlot[i].gameObject, 0.2f, new Vector3(0.85f, 0.85f, 0.85f), 0.1f, UITweener.Method.EaseOut, UITweener.Style.Once);
				}
				else
				{
					CpTweenCmd.Scale(m_CpUI_Party.m_aSlot[i].gameObject, 0.09f, new Vector3(0.65f, 0.65f, 0.65f), 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
					CpTweenCmd.Scale(m_CpUI_Party.m_aSlot[i].gameObject, 0.2f, new Vector3(0.6f, 0.6f, 0.6f), 0.1f, UITweener.Method.EaseOut, UITweener.Style.Once);
				}
			}
		}
	}

	public static void ApplyEditParty()
	{
		if (CpUI_PartyEx.OldUIState == CpUI_PartyEx.eState.EnterTrialTower)
		{
			bool bTrialCheck = TrialTower.TrialEnterCheck(Stage.m_Stage.tbl);
			if (!bTrialCheck)
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_TRIALTOWER02"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				return;
			}
		}
		if (ProcLeaveUI(true))
		{
			CpCmd.Cmd_Return();
		}
		if (m_CpUI_Party != null)
		{
			for (int i = 0; i < (int)ePartyMember.CNT; ++i)
			{
				if (i != (int)ePartyMember.Pet)
				{
					CpTweenCmd.Scale(m_CpUI_Party.m_aSlot[i].gameObject, 0.09f, new Vector3(0.95f, 0.95f, 0.95f), 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
					CpTweenCmd.Scale(m_CpUI_Party.m_aSlot[i].gameObject, 0.2f, new Vector3(0.85f, 0.85f, 0.85f), 0.1f, UITweener.Method.EaseOut, UITweener.Style.Once);
				}
				else
				{
					CpTweenCmd.Scale(m_CpUI_Party.m_aSlot[i].gameObject, 0.09f, new Vector3(0.65f, 0.65f, 0.65f), 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
					CpTweenCmd.Scale(m_CpUI_Party.m_aSlot[i].gameObject, 0.2f, new Vector3(0.6f, 0.6f, 0.6f), 0.1f, UITweener.Method.EaseOut, UITweener.Style.Once);
				}
			}
		}
		if (!Tutorial.CheckTutorial(eTutorial_0.Edit_Party_4) && Tutorial.CheckTutorial(eTutorial_0.Edit_Party_0) && Tutorial.CheckTutorial(eTutorial_0.Edit_Party_1)
			&& Tutorial.CheckTutorial(eTutorial_0.Edit_Party_2) && Tutorial.CheckTutorial(eTutorial_0.Edit_Party_3))
		{
			Tutorial.StartTutorial(eTutorial_0.Edit_Party_4);
		}
	}

	public static void CancleEditParty()
	{
		MakeTempParty();
		CpCmd.Cmd_Return();
		if (m_CpUI_Party != null)
		{
			for (int i = 0; i < (int)ePartyMember.CNT; ++i)
			{
				if (i != (int)ePartyMember.Pet)
				{
					CpTweenCmd.Scale(m_CpUI_Party.m_aSlot[i].gameObject, 0.09f, new Vector3(0.95f, 0.95f, 0.95f), 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
					CpTweenCmd.Scale(m_CpUI_Party.m_aSlot[i].gameObject, 0.2f, new Vector3(0.85f, 0.85f, 0.85f), 0.1f, UITweener.Method.EaseOut, UITweener.Style.Once);
				}
				else
				{
					CpTweenCmd.Scale(m_CpUI_Party.m_aSlot[i].gameObject, 0.09f, new Vector3(0.65f, 0.65f, 0.65f), 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once);
					CpTweenCmd.Scale(m_CpUI_Party.m_aSlot[i].gameObject, 0.2f, new Vector3(0.6f, 0.6f, 0.6f), 0.1f, UITweener.Method.EaseOut, UITweener.Style.Once);
				}
			}
		}
	}
	#endregion

	// 추출
	#region ExtractUnit
	public static void StartExtractUnit()
	{
		Show(true, (int)CpUI_PartyEx.eState.ExtractHero);
		if (!Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_2) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_0) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_1))
		{
			Tutorial.StartTutorial(eTutorial_0.Extract_Essence_2);
		}
	}

	public static void ApplyExtractUnit()
	{
		SendExtractUnitReq();
	}

	public static void SendExtractUnitReq()
	{
		if (m_SelectList_Unit.Count <= 0)
		{
			CpDebug.Log("선택된 아이템이 없음");
			return;
		}

		if (!MsgBox.bShow)
		{
			bool bGradeWarring = false;
			bool bBookMarkWarring = false;
			bool bEquipWarring = false;

			CUnitInfo unitInfo = null;
			for (int i = 0; i < m_SelectList_Unit.Count; ++i)
			{
				unitInfo = null;
				switch (CpUI_PartyEx.ListState)
				{
				case CpUI_PartyEx.eListState.Pet: unitInfo = User.GetPet(m_SelectList_Unit[i]); break;
				case CpUI_PartyEx.eListState.Hero:
				default: unitInfo = User.GetUnit(m_SelectList_Unit[i]); break;
				}
				if (unitInfo != null && unitInfo.IsValid())
				{
					if (unitInfo != null && (int)unitInfo.tbl.grade >= 1 && !bGradeWarring)
						bGradeWarring = true;
					if (unitInfo != null && unitInfo.data.bChoice != 0 && !bBookMarkWarring)
						bBookMarkWarring = true;
					if (unitInfo != null && (unitInfo.data.Equip[0] != 0 || unitInfo.data.Equip[1] != 0) && !bEquipWarring)
						bEquipWarring = true;
				}
			}

			string strMsg = string.Empty;
			if (bGradeWarring)
			{
				string num = string.Empty;
				for (int j = 0; j <= (int)unitInfo.tbl.grade; ++j)
					num += KW.Get("STR_MESSAGE_14");
				strMsg += string.Format(KW.Get("STR_MSG_WARNINGUNITMAGIC"), num) + "\n";
			}
			if (bBookMarkWarring)
				strMsg += KW.Get("STR_MSG_WARNINGUNITFAVOURITE") + "\n";
			if (bEquipWarring)
				strMsg += KW.Get("STR_MSG_WARNINGUNITEQUIP") + "\n";

			if (strMsg != string.Empty)
				strMsg += "\n";
			strMsg += KW.Get("STR_EXTRACTION_07");

			MsgBox.Open(eMsgBoxType.TwoButton, strMsg, KW.Get("STR_MSG_WARNING"), eCmd.PT_ApplyExtractUnit, eCmd.CloseMsgBox, KW.Get("STR_EXTRACTION_01"));
			if (!Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_4) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_0) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_1)
				&& Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_2) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_3))
			{
				Tutorial.StartTutorial(eTutorial_0.Extract_Essence_4);
			}
			return;
		}
		else if (!Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_5) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_0) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_1)
			&& Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_2) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_3) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_4))
		{
			MsgBox.Close();
		}

		EXTRACT_UNIT_REQ_C_TO_S req = new EXTRACT_UNIT_REQ_C_TO_S(true);
		req.wCount = (ushort)m_SelectList_Unit.Count;
		req.byType = (byte)(CpUI_PartyEx.ListState);
		for (int i = 0; i < req.wCount; ++i)
		{
			req.aSerial[i] = m_SelectList_Unit[i];
		}

		Net.Send(LINE.GAME, MSGT.USER, (ushort)USER.EXTRACT_UNIT_REQ, req);
	}

	public static void RecvExtractUnitRes(ref EXTRACT_UNIT_RES_S_TO_C recv)
	{
		if (recv.nResult == (int)eRESULT.ERROR_USER_UNIT_HAVE_EQUIPITEM
			&& recv.wRemoveCount == 0 && recv.wRewardCount == 0)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNEQUIP"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return;
		}

		if (recv.wRemoveCount > 10)
		{
			CpDebug.Log(recv.wRemoveCount);
			return;
		}

		// 정상적으로
		User.data.nGp = recv.nGp;
		m_SelectList_Unit.Clear();
		for (int i = 0; i < 10; ++i)
		{
			if (recv.aSerial[i] == 0)
				continue;
			if (recv.byType == 0)
			{
				User.RemoveUnit(recv.aSerial[i]);
			}
			else
			{
				User.RemovePet(recv.aSerial[i]);
			}
		}

		// 리워드
		for (int i = 0; i < recv.wRewardCount; ++i)
			User.AddReward(new REWARD(recv.aReward[i]));
		if (m_CpUI_Party != null)
		{
			m_CpUI_Party.UpdateUI();
		}
		CpUI_TrayUserInfo.UpdateUI_UserInfo();

		for (int i = 0; i < 10; ++i)
		{
			CpUI_Reward_ExtractUnit.m_aRewardItem[i].Init();
		}
		int rewardCnt = 0;
		for (int i = 0; i < recv.wRewardCount; ++i)
		{
			for (int j = 0; j < 10; ++j)
			{
				if (CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Data.wIdx == 0)
				{
					if (recv.aReward[i].nOverlapedCnt == 0)
						CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Data.nCount = recv.aReward[i].nCnt;
					else
						CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Data.nCount = recv.aReward[i].nOverlapedCnt;
					CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Data.wIdx = recv.aReward[i].wIdx;
					CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Tbl = ItemTbl.GetData(recv.aReward[i].wIdx);

					++rewardCnt;

					break;
				}
				else if (CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Data.wIdx == recv.aReward[i].wIdx)
				{
					if (recv.aReward[i].nOverlapedCnt == 0)
						CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Data.nCount += recv.aReward[i].nCnt;
					else
						CpUI_Reward_ExtractUnit.m_aRewardItem[j].m_Data.nCount += recv.aReward[i].nOverlapedCnt;
					break;
				}
			}
		}
		CpUI_Reward_ExtractUnit.m_nRewardCnt = rewardCnt;

		if (recv.nResult == (int)eRESULT.ERROR_USER_UNIT_HAVE_EQUIPITEM
			&& recv.wRemoveCount != 0 && recv.wRewardCount != 0)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNEQUIP"), "default", eCmd.PT_ShowExtractReward, eCmd.CloseMsgBox);
			return;
		}

		CpUI_Reward_ExtractUnit.Show(true);
		if (!Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_5) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_0) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_1)
			&& Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_2) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_3) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_4))
		{
			Tutorial.StartTutorial(eTutorial_0.Extract_Essence_5);
		}
	}

	public static void CancleExtractUnit()
	{
		Show(true, (int)CpUI_PartyEx.eState.HeroManagement);
	}

	public static void BuyGP()
	{
		if (User.data.nGp >= 100)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_EXTRACTION_11"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return;
		}
		string strDesc = string.Format(KW.Get("STR_EXTRACTION_05"), 10);
		if (User.data.nGem < 10)
		{
			strDesc += "\n" + KW.Get("STR_MESSAGE_27_35");
			MsgBox.Open(eMsgBoxType.BuyGem, strDesc, KW.Get("STR_EXTRACTION_10"), eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default"
				, User.data.nGem, 10);
		}
		else if (!MsgBox.bShow)
		{
			MsgBox.Open(eMsgBoxType.TwoButton, strDesc
				, KW.Get("STR_EXTRACTION_10"), eCmd.PT_BuyGP, eCmd.CloseMsgBox);
		}
		else
		{
			BUY_GP_REQ_C_TO_S req = new BUY_GP_REQ_C_TO_S(true);
			Net.Send(LINE.GAME, MSGT.USER, (ushort)USER.BUY_GP_REQ, req);
		}
	}

	public static void ShowExtractReward()
	{
		CpCmd.Cmd_CloseMsgBox();
		CpUI_Reward_ExtractUnit.Show(true);
	}

	public static void RecvBuyGP(ref BUY_GP_RES_S_TO_C recv)
	{
		User.data.nGp = recv.nGp;
		User.data.nGem = recv.nGem;
		CpUI_TrayUserInfo.UpdateUI_UserInfo();
		if (m_CpUI_Party != null)
		{
			m_CpUI_Party.UpdateUI();
		}
	}
	#endregion

	// 파티 공용
	#region Common
	public static ePartyAddResult CheckAddMember(CUnitInfo unit, int nMemberIdx)
	{
		return CheckAddMember(unit, (int)m_TempParty.m_byCurPartyIdx, nMemberIdx);
	}
	public static ePartyAddResult CheckAddMember(CUnitInfo unit, int nPartyIdx, int nMemberIdx)
	{
		if (unit == null || !unit.IsValid())
		{
			return ePartyAddResult.Fail;
		}
		if (nPartyIdx < 0 || nPartyIdx >= 5)
		{
			return ePartyAddResult.Fail;
		}
		if (nMemberIdx < 0 || nMemberIdx >= 6)
		{
			return ePartyAddResult.Fail;
		}
		if (nMemberIdx == (int)ePartyMember.Pet && unit.tbl.unitDataType != eUnitDataType.Pet)	// 펫칸에 펫이 아닌 녀석을 넣을수 없음
		{
			return ePartyAddResult.Fail;
		}

		switch (m_eParty)
		{
		case eParty.EndlessDungeon:			// 중복 체크
		case eParty.Raid:
			for (int i = 0; i < 5; ++i)
			{
				if (i == nPartyIdx)			// 같은 파티번호는 패스 - 같은파티에 넣을수 있어야 하므로
					continue;
				for (int j = 0; j < 6; ++j)
				{
					if (m_TempParty[i][j].serial == unit.data.Serial)
					{
						return ePartyAddResult.UseAlready;
					}
				}
			}
			break;
		case eParty.BattleArena:
			for (int i = 0; i < 5; ++i)
			{
				for (int j = 0; j < 6; ++j)
				{
					// 배틀아레나 파티 빌드코드 중복체크
					if (m_TempParty[i][j].unit != null && m_TempParty[i][j].unit.IsValid()
						&& m_TempParty[i][j].unit.tbl.strPartyBaseCode != "-1"
						&& m_TempParty[i][j].unit.tbl.strPartyBaseCode == unit.tbl.strPartyBaseCode)
					{
						return ePartyAddResult.SameUnit_BattleArena;
					}
				}
			}
			break;
		}

		// 파티원 이름 중복 체크
		for (int i = 0; i < 6; ++i)
		{
			if (m_TempParty[nPartyIdx][i].unit != null && m_TempParty[nPartyIdx][i].unit.IsValid()
				&& m_TempParty[nPartyIdx][i].unit.tbl.strPartyBaseCode != "-1"
				&& m_TempParty[nPartyIdx][i].unit.tbl.strPartyBaseCode == unit.tbl.strPartyBaseCode)
			{
				return ePartyAddResult.SameUnit;
			}
		}

		// 파티원 중에 존재하는 녀석
		for (int i = 0; i < 6; ++i)
		{
			if (m_TempParty[nPartyIdx][i].serial == unit.data.Serial)
			{
				return ePartyAddResult.PartyAlready;
			}
		}

		// 수련의 탑
		if (CpUI_PartyEx.OldUIState == CpUI_PartyEx.eState.EnterTrialTower)
		{
			bool bTrialCheck = TrialTower.TrialEnterCheck(unit.data.Serial);
			if (!bTrialCheck)
			{
				return ePartyAddResult.TrialForbid;
			}
		}

		int nFriendCnt = 0;
		for (int i = 0; i < 6; ++i)
		{
			if (nMemberIdx == i)		// 자기 자리 패스
				continue;
			if (m_TempParty[nPartyIdx][i].serial != 0)
				nFriendCnt++;
		}
		if (nFriendCnt >= 6)
		{
			return ePartyAddResult.Fail;
		}

		return ePartyAddResult.Success;
	}

	public static ePartyAddResult AddMember(CUnitInfo unit, int nMemberIdx, bool bUpdateUI = false, bool bFriend = false)
	{
		return AddMember(unit, (int)m_TempParty.m_byCurPartyIdx, nMemberIdx, bUpdateUI, bFriend);
	}

	public static ePartyAddResult AddMember(CUnitInfo unit, int nPartyIdx, int nMemberIdx, bool bUpdateUI = false, bool bFriend = false)
	{
		ePartyAddResult result = CheckAddMember(unit, nPartyIdx, nMemberIdx);
		if (result != ePartyAddResult.Success)
		{
			return result;
		}

		m_TempParty[nPartyIdx][nMemberIdx].Init();
		bool bLeader = true;
		if (unit != null && unit.IsValid() && unit.tbl.unitDataType == eUnitDataType.Pet)
		{
			bLeader = false;
		}
		else
		{
			for (int i = 0; i < (int)ePartyMember.CNT; ++i)
			{
				if (m_TempParty[nPartyIdx][i].bLeader)
				{
					CpDebug.Log("Have Leader " + i + " " + nMemberIdx);
					bLeader = false;
					break;
				}
			}
		}
		m_TempParty[nPartyIdx][nMemberIdx].serial = unit.data.Serial;
		m_TempParty[nPartyIdx][nMemberIdx].unit = unit;
		m_TempParty[nPartyIdx][nMemberIdx].bLeader = bLeader;
		m_TempParty[nPartyIdx][nMemberIdx].bFriend = bFriend;

		if (bUpdateUI)
		{
			m_TempParty.UpdateParty();
			if (m_CpUI_Party != null)
			{
				m_CpUI_Party.UpdateUI();
			}
		}

		return result;
	}
	public static void RemoveMember(int nPartyIdx, int nMemberIdx)
	{
		CpDebug.Log("RemoveMember");
		if (m_TempParty[nPartyIdx][nMemberIdx].bLeader)
		{
			for (int i = 0; i < (int)ePartyMember.CNT; ++i)
			{
				if (i == nMemberIdx || i == (int)ePartyMember.Pet)
					continue;
				if (m_TempParty[nPartyIdx][i].serial != 0)
				{
					CpDebug.Log("Auto Select Leader");
					m_TempParty[nPartyIdx][i].bLeader = true;
					break;
				}
			}
		}
		m_TempParty[nPartyIdx][nMemberIdx].Init();

		m_TempParty.UpdateParty();
		Show(true, (int)CpUI_PartyEx.UIState);
	}

	public static void SetFriendSlot(int nPartyIdx, int nMemberIdx)
	{
		for (int i = 0; i < (int)ePartyMember.CNT; ++i)
		{
			if (i == nMemberIdx)
				continue;
			if (m_TempParty[nPartyIdx][i].bFriend)
			{
				m_TempParty[nPartyIdx][i].bFriend = false;
			}
		}
		m_TempParty[nPartyIdx][nMemberIdx].bFriend = true;

		m_TempParty.UpdateParty();
		if (m_CpUI_Party != null)
		{
			m_CpUI_Party.UpdateUI();
		}
	}
	#endregion

	/// <summary> 이전 파티 </summary>
	public static void PrevParty()
	{
		if (m_TempParty.m_byCurPartyIdx == 0)
		{
			m_TempParty.m_byCurPartyIdx = (int)eMaxCnt.MAX_PARTY - 1;
		}
		else
		{
			--m_TempParty.m_byCurPartyIdx;
		}

		if (m_CpUI_Party != null)
		{
			m_CpUI_Party.UpdateUI();
		}
	}

	/// <summary> 다음 파티 </summary>
	public static void NextParty()
	{
		m_TempParty.m_byCurPartyIdx++;
		if (m_TempParty.m_byCurPartyIdx >= (int)eMaxCnt.MAX_PARTY)
		{
			m_TempParty.m_byCurPartyIdx = 0;
		}

		if (m_CpUI_Party != null)
		{
			m_CpUI_Party.UpdateUI();
		}
	}

	/// <summary> 파티 선택 </summary>
	public static void SelectParty(int nIdx)
	{
		if (nIdx < 0 || nIdx >= (int)eMaxCnt.MAX_PARTY)
			return;
		if (m_TempParty.m_byCurPartyIdx != (byte)nIdx)
			InitPartyFriend();
		m_TempParty.m_byCurPartyIdx = (byte)nIdx;
		if (m_CpUI_Party != null)
		{
			m_CpUI_Party.UpdateUI();
		}
	}

	public static void SimpleAutoParty()
	{
		if (CpUI_PartyEx.m_This != null && CpUI_PartyEx.UIState == CpUI_PartyEx.eState.SelectFriend)
		{
			InitPartyFriend();
			m_CpUI_Party.SelectFriend(-1);
		}
		AutoParty();
		ProcLeaveUI(true);
	}

	public static void AutoParty()
	{
		for (int i = 0; i < (int)ePartyMember.CNT; ++i)
		{
			m_TempParty.CurParty[i].Init();
		}

		User.SortUnit(Sort_AutoParty);
		User.SortPet(Sort_AutoParty);

		CUnitInfo unit = null;
		int nMemberIdx = 0;
		for (int i = 0; i < 150; ++i)
		{
			unit = User.GetUnitAt(i);
			if (unit == null || !unit.IsValid())
			{
				break;
			}
			if (AddMember(unit, (int)m_TempParty.m_byCurPartyIdx, nMemberIdx) == ePartyAddResult.Success)
			{
				nMemberIdx++;
			}
		}
		for (int i = 0; i < 150; ++i)
		{
			unit = User.GetPetAt(i);
			if (unit == null || !unit.IsValid())
			{
				break;
			}
			if (unit.tbl.unitDataType != eUnitDataType.Pet)
			{
				continue;
			}
			if (AddMember(unit, (int)m_TempParty.m_byCurPartyIdx, nMemberIdx) == ePartyAddResult.Success)
				break;
		}

		m_TempParty.UpdateParty();

		if (m_CpUI_Party != null)
		{
			m_CpUI_Party.UpdateUI();
		}

		if (!Tutorial.CheckTutorial(eTutorial_0.Edit_Party_3) && Tutorial.CheckTutorial(eTutorial_0.Edit_Party_0) && Tutorial.CheckTutorial(eTutorial_0.Edit_Party_1) && Tutorial.CheckTutorial(eTutorial_0.Edit_Party_2))
		{
			Tutorial.StartTutorial(eTutorial_0.Edit_Party_3);
		}
	}

	private static int Sort_AutoParty(CUnitInfo lhs, CUnitInfo rhs)
	{
		return Sort_AutoParty_Power(lhs, rhs);
	}

	private static int Sort_AutoParty_Power(CUnitInfo lhs, CUnitInfo rhs)
	{
		if (lhs.IsValid() == false && rhs.IsValid() == false)
			return 0;
		if (lhs.IsValid() == true && rhs.IsValid() == false)
			return -1;
		if (lhs.IsValid() == false && rhs.IsValid() == true)
			return 1;

		int powerA = CUnit.Calc_Power(lhs);
		int powerB = CUnit.Calc_Power(rhs);

		if (powerA == powerB)
			return Sort_AutoParty_Grade(lhs, rhs);

		return powerA > powerB ? -1 : 1;
	}
	private static int Sort_AutoParty_Grade(CUnitInfo lhs, CUnitInfo rhs)
	{
		if (lhs.IsValid() == false && rhs.IsValid() == false)
			return 0;
		if (lhs.IsValid() == true && rhs.IsValid() == false)
			return -1;
		if (lhs.IsValid() == false && rhs.IsValid() == true)
			return 1;

		if (lhs.tbl.grade == rhs.tbl.grade)
			return Sort_AutoParty_Level(lhs, rhs);

		return lhs.tbl.grade > rhs.tbl.grade ? -1 : 1;
	}
	private static int Sort_AutoParty_Level(CUnitInfo lhs, CUnitInfo rhs)
	{
		if (lhs.IsValid() == false && rhs.IsValid() == false)
			return 0;
		if (lhs.IsValid() == true && rhs.IsValid() == false)
			return -1;
		if (lhs.IsValid() == false && rhs.IsValid() == true)
			return 1;

		if (lhs.data.byLevel == rhs.data.byLevel)
			return Sort_AutoParty_Ability(lhs, rhs);

		return lhs.data.byLevel > rhs.data.byLevel ? -1 : 1;
	}
	private static int Sort_AutoParty_Ability(CUnitInfo lhs, CUnitInfo rhs)
	{
		if (lhs.IsValid() == false && rhs.IsValid() == false)
			return 0;
		if (lhs.IsValid() == true && rhs.IsValid() == false)
			return -1;
		if (lhs.IsValid() == false && rhs.IsValid() == true)
			return 1;

		float abilityA = CUnit.Calc_AD(lhs) + CUnit.Calc_ADDef(lhs) + CUnit.Calc_Health_Max(lhs);
		float abilityB = CUnit.Calc_AD(rhs) + CUnit.Calc_ADDef(rhs) + CUnit.Calc_Health_Max(rhs);

		if (abilityA == abilityB)
			return lhs.data.tDate < rhs.data.tDate ? -1 : 1;

		return abilityA > abilityB ? -1 : 1;
	}

	#region 친구
	public static void ClickPartyMember(int nValue)
	{
		switch (CpUI_PartyEx.UIState)
		{
		case CpUI_PartyEx.eState.SelectingFriend:
			{
				if (m_nSelectingIdx == -1)		// m_nSelectingIdx : 파티 슬롯에 넣으려고 선택한 친구리스트의 인덱스
					return;

				int nPartyCntWithOutFriend = 0;
				for (int i = 0; i < (int)ePartyMember.CNT; ++i)
				{
					if (i == (int)ePartyMember.Pet)
						continue;
					if (m_TempParty.CurParty[i].serial != 0)
						nPartyCntWithOutFriend++;
				}
				if (nPartyCntWithOutFriend == 1 && m_TempParty.CurParty[nValue].serial != 0)		// 파티에 용병,친구 한명 존재
					return;

				// 파티 슬롯에서 클릭한 녀석을 자연스럽게 친구로 교체되도록 리더인지 확인한다.
				m_nCurSelMemSlotIdx = nValue;
				if (m_TempParty.CurParty[nValue].bLeader)
				{
					for (int i = 0; i < (int)ePartyMember.CNT; ++i)
					{
						if (i == nValue || i == (int)ePartyMember.Pet)
							continue;
						if (m_TempParty.CurParty[i].serial != 0)
						{
							CpDebug.Log("Auto Select Leader");
							m_TempParty.CurParty[i].bLeader = true;
							break;
						}
					}
				}

				m_UnitPrevSerial = m_TempParty.CurParty[nValue].serial;
				m_nUnitPrevIdx = m_nCurSelMemSlotIdx;
				m_TempParty.CurParty[nValue].Init();

				CpUI_PartyEx.UIState = CpUI_PartyEx.eState.SelectFriend;		// 파티 편성 화면으로 복귀
				m_TempParty.CurParty[m_nCurSelMemSlotIdx].bFriend = true;
				SelectFriend(m_nSelectingIdx);
			}
			break;
		case CpUI_PartyEx.eState.HeroManagement:
			{
				if (m_TempParty.CurParty[nValue].bFriend)
				{
					m_TempParty.CurParty[nValue].Init();
					m_TempParty.UpdateParty();
					m_CpUI_Party.UpdateUI();
					return;
				}

				if (m_TempParty.CurParty[nValue].serial == 0)
					return;

				CUnitInfo unit = null;
				if (nValue == (int)ePartyMember.Pet)
					unit = User.GetPet(m_TempParty.CurParty[nValue].serial);
				else
					unit = User.GetUnit(m_TempParty.CurParty[nValue].serial);
				if (unit != null && unit.IsValid())
				{
					m_LastSelectUnit = unit.data.Serial;
					UnitProfile.m_UnitInfo = unit;
					UIMgr.Show(eUI.UnitProfile);
				}
			}
			break;
		case CpUI_PartyEx.eState.EditParty:
		case CpUI_PartyEx.eState.EditBattleArenaParty:
		case CpUI_PartyEx.eState.EditGuildWarParty:
			{
				if (m_TempParty.CurParty[nValue].bFriend)
				{
					m_TempParty.CurParty[nValue].Init();
					m_TempParty.UpdateParty();
					m_CpUI_Party.UpdateUI();

					InitPartyFriend();
					m_CpUI_Party.SelectFriend(-1);
					return;
				}

				m_nCurSelMemSlotIdx = nValue;
				if (m_TempParty.CurParty[nValue].bLeader)
				{
					for (int i = 0; i < (int)ePartyMember.CNT; ++i)
					{
						if (i == nValue || i == (int)ePartyMember.Pet)
							continue;
						if (m_TempParty.CurParty[i].serial != 0)
						{
							CpDebug.Log("Auto Select Leader");
							m_TempParty.CurParty[i].bLeader = true;
							break;
						}
					}
				}
				m_TempParty.CurParty[nValue].Init();
				m_TempParty.UpdateParty();
				m_CpUI_Party.UpdateUI();
				m_CpUI_Party.TrialPartyCheck();
			}
			break;
		case CpUI_PartyEx.eState.SelectLeader:
			{
				if (m_TempParty.CurParty[nValue].serial == 0 || nValue == (int)ePartyMember.Pet)
				{
					UIMgr.Show(eUI.Party, (int)CpUI_PartyEx.OldUIState);
					return;
				}

				CpDebug.Log("bLeader");
				for (int i = 0; i < (int)ePartyMember.CNT; ++i)
				{
					m_TempParty.CurParty[i].bLeader = false;
				}
				m_nCurSelMemSlotIdx = nValue;
				m_TempParty.CurParty[nValue].bLeader = true;
				UIMgr.Show(eUI.Party, (int)CpUI_PartyEx.OldUIState);
			}
			break;
		default:
			{
				if (m_TempParty.CurParty[nValue].bFriend)
				{
					m_TempParty.CurParty[nValue].Init();
					m_TempParty.UpdateParty();
					m_CpUI_Party.UpdateUI();

					InitPartyFriend();
					m_CpUI_Party.SelectFriend(-1);
					return;
				}

				if (m_TempParty.CurParty[nValue].serial == 0 && !m_TempParty.CurParty[nValue].bFriend)
				{
					UIMgr.Show(eUI.Party, (int)eParty_UI_State.EditParty);
				}
				else
				{
					CUnitInfo unit = null;
					if (nValue == (int)ePartyMember.Pet)
						unit = User.GetPet(m_TempParty.CurParty[nValue].serial);
					else
						unit = User.GetUnit(m_TempParty.CurParty[nValue].serial);
					if (unit != null && unit.IsValid())
					{
						m_LastSelectUnit = unit.data.Serial;
						UnitProfile.m_UnitInfo = unit;
						UIMgr.Show(eUI.UnitProfile);
					}
				}
			}
			break;
		}
	}

	public static bool ProcEnterUI()
	{
		CpDebug.Log("ProcEnterUI");
		MakeTempParty();
		InitPartyFriend();
		m_TempParty.UpdateParty();
		return true;
	}
	public static void MakeTempParty()
	{
		if (m_TempUnitSerial != 0 && User.aParty[(int)m_eParty][m_TempParty.m_byCurPartyIdx][m_nUnitPrevIdx].unit == null)
		{
			// CUnitInfo unit == null => User.aParty unit = User.GetUnit 하지 않은 상태
			CUnitInfo unitInfo = User.GetUnit(m_TempUnitSerial);
			if (unitInfo != null)
			{
				// Copy(m_TempParty) 하기전 User.aParty 설정
				User.aParty[(int)m_eParty][m_TempParty.m_byCurPartyIdx][m_nUnitPrevIdx].unit = unitInfo;
				User.aParty[(int)m_eParty][m_TempParty.m_byCurPartyIdx][m_nUnitPrevIdx].serial = m_TempUnitSerial;

				m_TempUnitSerial = 0;
				m_UnitPrevSerial = 0;
				m_nUnitPrevIdx = (int)ePartyMember.Leader;
			}
		}

		m_TempParty.Copy(User.aParty[(int)m_eParty]);
	}

	public static void ProcFirstUIParty(eParty party)
	{
		m_eParty = eParty.Normal;
		ProcEnterUI();

		UPDATE_PARTYINFO_REQ_C_TO_S req = new UPDATE_PARTYINFO_REQ_C_TO_S(true);
		req.byPartyType = (byte)party;
		req.byCurPartyIdx = 0;
		req.byIdx = 0;

		m_TempParty.Init();
		int nPartyIdx = User.aParty[(int)eParty.Normal].m_byCurPartyIdx;
		for (int i = 0; i < (int)ePartyMember.CNT; ++i)
		{
			if (User.aParty[(int)eParty.Normal][nPartyIdx][i].bLeader)
			{
				req.LeaderSerial = User.aParty[(int)eParty.Normal][nPartyIdx][i].serial;
				m_TempParty[req.byIdx][i].bLeader = true;
			}
			req.byFriend = byte.MaxValue;
			req.aParty[i] = User.aParty[(int)eParty.Normal][nPartyIdx][i].serial;
			m_TempParty[req.byIdx][i].serial = User.aParty[(int)eParty.Normal][nPartyIdx][i].serial;
		}

		m_TempParty.UpdateParty();
		Net.Send(LINE.GAME, MSGT.PARTY, (ushort)PARTY.UDT_PARTYINFO_REQ, req);
		User.aParty[(int)party].Copy(m_TempParty);
	}

	public static bool ProcLeaveUI(bool bUpdate)
	{
		// 결성 후
		CpDebug.Log("ProcLeaveUI");
		// 배틀 아레나
		if (m_eParty == eParty.BattleArena)
		{
			bool bPartyExist = false;
			for (int i = 0; i < (int)ePartyMember.CNT; ++i)
			{
				if (i == (int)ePartyMember.Pet)
					continue;
				if (m_TempParty[0][i].serial != 0)
				{
					bPartyExist = true;
					break;
				}
			}

			if (!bPartyExist)
			{
				if (CpUI_PartyEx.UIState == CpUI_PartyEx.eState.EditGuildWarParty)
				{
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILD78"), KW.Get("STR_OK"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				}
				else
				{
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_PARTY04"), KW.Get("STR_OK"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				}
				return false;
			}
		}

		// 파티에 유닛이 존재하는지 확인
		bool bCurPartyExist = false;
		for (int i = 0; i < (int)ePartyMember.CNT; ++i)
		{
			if (i == (int)ePartyMember.Pet)
				continue;
			if (m_TempParty.CurParty[i].serial != 0)
			{
				bCurPartyExist = true;
				break;
			}
		}

		// 파티에 유닛이 없는 경우
		// 용병을 보유하고 있을 때만 작동되게끔 체크로직 수정
		if (!bCurPartyExist)
		{
			int loop_nonPet = (int)ePartyMember.Pet;
			if (m_eParty == eParty.BattleArena)
			{
				loop_nonPet = BattleArena.PartyCnt;
			}
			byte bFindIdx = byte.MaxValue;
			for (int i = 0; i < loop_nonPet; ++i)
			{
				for (int j = 0; j < (int)ePartyMember.CNT; ++j)
				{
					if (j == (int)ePartyMember.Pet)
						continue;
					if (m_TempParty[i][j].serial != 0)
					{
						bFindIdx = (byte)i;
						m_TempParty.m_byCurPartyIdx = bFindIdx;
						break;
					}
				}
				if (bFindIdx != byte.MaxValue)
					break;
			}
			if (bFindIdx == byte.MaxValue)
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNENUM"), KW.Get("STR_OK"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				return false;
			}
		}

		if (bUpdate)
		{
			ProcUpdatePartyInfo();
		}

		// 파티에서 퇴장하면 드래그 시 위치변경 좌표 초기화를 위해 onPartyMemberDragFinished 메서드 호출
		if (m_CpUI_Party != null)
		{
			for (int i = 0; i < (int)ePartyMember.CNT; ++i)
			{
				m_CpUI_Party.onPartyMemberDragFinished(m_CpUI_Party.m_aSlot[i].gameObject);
			}
		}
		return true;
	}

	public static void ProcUpdatePartyInfo()
	{
		int nFriendChangeIdx = -1;
		int nLeaderChangeIdx = -1;
		int nPartyChangeIdx = -1;
		bool bOverlap = false;
		bool bPartyIdxUpdate = false;
		for (int i = 0; i < (int)eMaxCnt.MAX_PARTY; ++i)
		{
			for (int j = 0; j < (int)ePartyMember.CNT; ++j)
			{
				if (User.aParty[(int)m_eParty][i][j].bFriend != m_TempParty[i][j].bFriend)
				{
					if (nFriendChangeIdx != -1 && nFriendChangeIdx != i)
						bOverlap = true;
					nFriendChangeIdx = i;
				}
				if (User.aParty[(int)m_eParty][i][j].bLeader != m_TempParty[i][j].bLeader)
				{
					if (nLeaderChangeIdx != -1 && nLeaderChangeIdx != i)
						bOverlap = true;
					nLeaderChangeIdx = i;
				}
				if (User.aParty[(int)m_eParty][i][j].serial != m_TempParty[i][j].serial)
				{
					if (nPartyChangeIdx != -1 && nPartyChangeIdx != i)
						bOverlap = true;
					nPartyChangeIdx = i;
				}
			}
		}

		if (User.aParty[(int)m_eParty].m_byCurPartyIdx != m_TempParty.m_byCurPartyIdx)
		{
			bPartyIdxUpdate = true;
		}

		// 테이블에서 2개 이상의 인덱스가 변경되면...
		// 전부 업데이트 해야 된다..!
		if (bOverlap)
		{
			CpDebug.Log("Party Update PartyInfo All  " + nPartyChangeIdx + " " + bOverlap);
			UPDATE_PARTYINFO_ALL_REQ_C_TO_S req = new UPDATE_PARTYINFO_ALL_REQ_C_TO_S(true);
			req.byPartyType = (byte)m_eParty;
			req.byCurPartyIdx = m_TempParty.m_byCurPartyIdx;

			for (int i = 0; i < (int)eMaxCnt.MAX_PARTY; ++i)
			{
				for (int j = 0; j < (int)ePartyMember.CNT; ++j)
				{
					if (m_TempParty[i][j].bLeader)
						req.aLeader[i] = m_TempParty[i][j].serial;
					if (m_TempParty[i][j].bFriend)
						req.aFriendPos[i] = (byte)j;
				}
			}

			for (int i = 0; i < (int)ePartyMember.CNT; ++i)
			{
				req.aParty_0[i] = m_TempParty[0][i].serial;
				req.aParty_1[i] = m_TempParty[1][i].serial;
				req.aParty_2[i] = m_TempParty[2][i].serial;
				req.aParty_3[i] = m_TempParty[3][i].serial;
				req.aParty_4[i] = m_TempParty[4][i].serial;
			}

			Net.Send(LINE.GAME, MSGT.PARTY, (ushort)PARTY.UDT_PARTYINFO_ALL_REQ, req);
		}
		else if (nLeaderChangeIdx == -1 && nPartyChangeIdx == -1 && nFriendChangeIdx == -1 && bPartyIdxUpdate)
		{
			CpDebug.Log("Party Update CurPartyIdx");
			SELECT_PARTY_REQ_C_TO_S req = new SELECT_PARTY_REQ_C_TO_S(true);
			req.byPartyType = (byte)m_eParty;
			req.byCurPartyIdx = m_TempParty.m_byCurPartyIdx;
			Net.Send(LINE.GAME, MSGT.PARTY, (ushort)PARTY.SELECT_PARTY_REQ, req);
		}
		// 리더 인덱스만 변경되면...
		// 기존 형식대로 리더의 인덱스만 업데이트한다.
		else if (nLeaderChangeIdx != -1 && nPartyChangeIdx == -1 && nFriendChangeIdx == -1)
		{
			CpDebug.Log("Party Update Leader");
			UPDATE_PARTYLEADER_REQ_C_TO_S req = new UPDATE_PARTYLEADER_REQ_C_TO_S(true);
			req.byPartyType = (byte)m_eParty;
			req.byCurPartyIdx = m_TempParty.m_byCurPartyIdx;
			for (int i = 0; i < (int)eMaxCnt.MAX_PARTY; ++i)
			{
				for (int j = 0; j < (int)ePartyMember.CNT; ++j)
				{
					if (m_TempParty[i][j].bLeader)
					{
						req.aLeader[i] = m_TempParty[i][j].serial;
						break;
					}
				}
			}
			Net.Send(LINE.GAME, MSGT.PARTY, (ushort)PARTY.UDT_PARTYLEADER_REQ, req);
		}
		// 파티원보가 변경이 있을 경우 Friend를 포함하여 업데이트
		else if (nPartyChangeIdx != -1 || nFriendChangeIdx != -1)
		{
			CpDebug.Log("Party Update PartyInfo");
			UPDATE_PARTYINFO_REQ_C_TO_S req = new UPDATE_PARTYINFO_REQ_C_TO_S(true);
			req.byPartyType = (byte)m_eParty;
			req.byCurPartyIdx = m_TempParty.m_byCurPartyIdx;

			if (m_UnitPrevSerial != 0)
			{
				req.UnitSerial = m_UnitPrevSerial;
				req.byUnitIdx = (byte)m_nUnitPrevIdx;
			}

			if (nPartyChangeIdx != -1)
				req.byIdx = (byte)nPartyChangeIdx;
			else
				req.byIdx = (byte)nFriendChangeIdx;
			for (int i = 0; i < (int)ePartyMember.CNT; ++i)
			{
				if (m_TempParty[req.byIdx][i].bLeader)
				{
					req.LeaderSerial = m_TempParty[req.byIdx][i].serial;
				}
				if (m_TempParty[req.byIdx][i].bFriend)
				{
					req.byFriend = (byte)i;
				}
				req.aParty[i] = m_TempParty[req.byIdx][i].serial;
			}

			Net.Send(LINE.GAME, MSGT.PARTY, (ushort)PARTY.UDT_PARTYINFO_REQ, req);
		}
		// 모두 만족되지 않으면...
		else
		{
			CpDebug.Log("Party Update None");
		}

		// 파티 업데이트
		User.aParty[(int)m_eParty].Copy(m_TempParty);

		if (!Tutorial.CheckTutorial(eTutorial_0.Edit_Party_4) && Tutorial.CheckTutorial(eTutorial_0.Edit_Party_0) && Tutorial.CheckTutorial(eTutorial_0.Edit_Party_1)
			&& Tutorial.CheckTutorial(eTutorial_0.Edit_Party_2) && Tutorial.CheckTutorial(eTutorial_0.Edit_Party_3))
		{
			Tutorial.StartTutorial(eTutorial_0.Edit_Party_4);
		}
	}

	public static bool IsPartyMember(CUnitInfo unit)
	{
		if (unit == null)
			return false;

		for (int i = 0; i < (int)eMaxCnt.MAX_PARTY; ++i)
		{
			for (int j = 0; j < (int)ePartyMember.CNT; ++j)
			{
				if (m_TempParty[i][j].serial == unit.data.Serial)
				{
					return true;
				}
			}
		}
		return false;
	}

	public static bool IsDefenseMember(CUnitInfo unit)
	{
		if (unit == null)
			return false;

		CPartyInfo.CParty ThisParty = User.aParty[(int)eParty.BattleArena].CurParty;
		for (int i = 0; i < (int)ePartyMember.CNT; ++i)
		{
			if (ThisParty == null)
				continue;
			if (ThisParty[i].serial == unit.data.Serial)
			{
				return true;
			}
		}

		return false;
	}

	public static bool IsCurPartyMember(CUnitInfo unit)
	{
		if (unit == null)
			return false;

		for (int i = 0; i < (int)ePartyMember.CNT; ++i)
		{
			if (m_TempParty.CurParty[i].serial == unit.data.Serial)
			{
				return true;
			}
		}

		return false;
	}

	public static void ClickUnitSlot(int nSlotIdx)
	{
		if (m_CpUI_Party == null)
			return;
		int nSelIndex = m_CpUI_Party.m_CpUIList_Unit.GetDataIdx(nSlotIdx);
		CUnitInfo unit = null;

		switch (CpUI_PartyEx.ListState)
		{
		case CpUI_PartyEx.eListState.Pet:
			unit = User.GetPetAt(nSelIndex);
			if (unit == null || nSelIndex >= 20)
				return;
			break;
		case CpUI_PartyEx.eListState.Hero:
		default:
			unit = User.GetUnitAt(nSelIndex);
			if (unit == null || nSelIndex >= User.data.byUnitSlotCnt)
				return;
			break;
		}

		if (!unit.IsValid())
		{
			CpDebug.Log("오류");
			return;
		}

		switch (CpUI_PartyEx.UIState)
		{
		case CpUI_PartyEx.eState.HeroManagement:
			{
				m_LastSelectUnit = unit.data.Serial;
				UnitProfile.m_UnitInfo = unit;
				UIMgr.Show(eUI.UnitProfile, 0, true);
			}
			break;
		case CpUI_PartyEx.eState.EnterBattleArena_Atk:
		case CpUI_PartyEx.eState.EditParty:
		case CpUI_PartyEx.eState.EditBattleArenaParty:
		case CpUI_PartyEx.eState.EditGuildWarParty:
			{
				m_LastSelectUnit = unit.data.Serial;
				int nTmepPartyIdx = -1;
				eUnitDataType unitType = unit.tbl.unitDataType;

				if (unitType == eUnitDataType.Pet)
				{
					if (m_TempParty.CurParty[(int)ePartyMember.Pet].serial == 0)
						nTmepPartyIdx = (int)ePartyMember.Pet;
				}
				else if (m_TempParty.m_eParty == eParty.EndlessDungeon || m_TempParty.m_eParty == eParty.Raid)		// 무한의 던전
				{
					for (int i = 0; i < (int)ePartyMember.Pet; ++i)
					{
						if (m_TempParty.CurParty[i].serial == 0)
						{
							nTmepPartyIdx = i;
							break;
						}
					}
				}
				else
				{
					for (int i = 0; i < (int)ePartyMember.Pet; ++i)
					{
						if (!m_TempParty.CurParty[i].bFriend && m_TempParty.CurParty[i].serial == 0)
						{
							nTmepPartyIdx = i;
							break;
						}
					}
				}

				if (nTmepPartyIdx != -1)
				{
					ePartyAddResult enResult = CheckAddMember(unit, nTmepPartyIdx);
					if (enResult != ePartyAddResult.Success)
					{
						// 파티에 같은 녀석이 존재한다면.
						switch (enResult)
						{
						case ePartyAddResult.SameUnit:
							MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_PARTY02"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
							break;

						case ePartyAddResult.SameUnit_GuildWar:
							MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_GUILDWAR_MSG12"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
							break;

						case ePartyAddResult.SameUnit_BattleArena:
							MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_PARTY03"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
							break;

						case ePartyAddResult.UseAlready:
							MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_PARTY01"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
							break;

						case ePartyAddResult.TrialForbid:
							MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_PARTY05"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
							break;
						}
						return;
					}

					AddMember(unit, nTmepPartyIdx, true);

					// 연출
					float scale = 0.85f;
					float nScale = 1.2f;
					if (nTmepPartyIdx == (int)ePartyMember.Pet)
					{
						scale = 0.6f;
						nScale = 0.9f;
					}
					TweenScale.Begin(m_CpUI_Party.m_aSlot[nTmepPartyIdx].gameObject, 0.1f, new Vector3(scale, scale, scale)).from = new Vector3(nScale, nScale, nScale);
					Vector3 pos = m_CpUI_Party.m_aSlotPos[nTmepPartyIdx].transform.localPosition;
					pos.z = -10f;
					m_CpUI_Party.m_aSlot[nTmepPartyIdx].transform.localPosition = pos;

					m_CpUI_Party.UpdateUI();
				}
			}
			break;
		case CpUI_PartyEx.eState.SellHero:
		case CpUI_PartyEx.eState.ExtractHero:
			{
				if (IsPartyMember(unit) || IsDefenseMember(unit) || unit.data.Serial == User.data.m_nLeaderUnitSerial)
				{
					return;
				}

				bool bFind = false;
				for (int i = 0; i < m_SelectList_Unit.Count; ++i)
				{
					if (m_SelectList_Unit[i] == unit.data.Serial)
					{
						bFind = true;
						break;
					}
				}

				if (!bFind)
				{
					if (m_SelectList_Unit.Count >= (int)eMaxCnt.SELLUNIT_CNT)
						return;

					if (CpUI_PartyEx.UIState == CpUI_PartyEx.eState.ExtractHero)
					{
						int nUseGP = 0;
						for (int i = 0; i < m_SelectList_Unit.Count; ++i)
						{
							CUnitInfo cur_unit = User.GetUnit(m_SelectList_Unit[i]);
							if (cur_unit == null || cur_unit.tbl == null)
							{
								cur_unit = User.GetPet(m_SelectList_Unit[i]);
							}

							if (cur_unit != null)
							{
								nUseGP += 5;
							}
						}
						nUseGP += 5;

						if (nUseGP > User.data.nGp)
						{
							MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_EXTRACTION_06"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
							return;
						}
					}
					m_LastSelectUnit = unit.data.Serial;
					m_SelectList_Unit.Add(unit.data.Serial);
					m_CpUI_Party.Select_Unit(nSlotIdx, true);
				}
				else
				{
					m_SelectList_Unit.Remove(unit.data.Serial);
					m_CpUI_Party.Select_Unit(nSlotIdx, false);
				}
				if (CpUI_PartyEx.UIState == CpUI_PartyEx.eState.SellHero)
					m_CpUI_Party.UpdateUI_SellHero();
				else if (CpUI_PartyEx.UIState == CpUI_PartyEx.eState.ExtractHero)
					m_CpUI_Party.UpdateUI_ExtractHero();

				if (!Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_3) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_0) && Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_1)
					&& Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_2))
				{
					Tutorial.StartTutorial(eTutorial_0.Extract_Essence_3);
				}
			}
			break;
		}
	}

	#region 친구
	public static void SelectFriend(int nIndex)
	{
		if (nIndex < 0)
		{
			m_CpUI_Party.SelectFriend(nIndex);
			m_CpUI_Party.UpdateUI();
			InitPartyFriend();
			return;
		}
		int nSelIndex = m_CpUI_Party.m_CpUIList_Friend.GetDataIdx(nIndex);
		if (m_FriendList[nSelIndex] == null)
		{
			CpDebug.Log("큰일남 FriendList 잘못된 인덱스");
			return;
		}

		if (CpUI_PartyEx.m_This != null && CpUI_PartyEx.m_This.m_aFriendListItem[nIndex].m_bActive)
			return;

		if (m_FriendList[nSelIndex].data.szFriendName == User.PartyFriendID && User.PartyFriendUnit.IsValid())
		{
			InitPartyFriend();
			m_CpUI_Party.SelectFriend(-1);
			return;
		}
		else
		{
			// 친구 슬롯을 체크
			int nTargetIdx = -1;
			for (int i = 0; i < (int)ePartyMember.Pet; ++i)
			{
				if (m_TempParty.CurParty[i].bFriend == true)
					nTargetIdx = i;
			}
			// 빈곳이 없으면,,,
			if (nTargetIdx == -1)
			{
				// 같은 친구를 클릭하면 리턴
				if (m_FriendList[nSelIndex].data.szFriendName == User.PartyFriendID)
				{
					CpUI_PartyEx.UIState = CpUI_PartyEx.eState.SelectFriend;
					InitPartyFriend();
					m_CpUI_Party.SelectFriend(-1);
				}
				// 교체하기 위해 친구 선택 대기
				else
				{
					CpUI_PartyEx.UIState = CpUI_PartyEx.eState.SelectingFriend;
					User.PartyFriendID = m_FriendList[nSelIndex].data.szFriendName;
					m_CpUI_Party.SelectFriend(nIndex);
					m_nSelectingIdx = nIndex;
				}
				m_CpUI_Party.UpdateUI();
				return;
			}
			// 친구 슬롯이 있으면 바로 배치
			if (m_CpUI_Party.SelectFriend(nIndex))
			{
				for (int i = 0; i < (int)eMaxCnt.MAX_PARTY; ++i)
				{
					for (int j = 0; j < (int)eMaxCnt.MAX_PARTY_MEMBER; ++j)
					{
						m_TempParty[i][j].bFriend = false;
					}
				}
				m_TempParty.CurParty[nTargetIdx].bFriend = true;
				User.PartyFriendID = m_FriendList[nSelIndex].data.szFriendName;
				User.PartyFriendUnit.Copy(m_FriendList[nSelIndex].LeaderUnit);
				CpUI_PartyEx.m_This.m_fCurSelectFriendPower = CUnit.Calc_Power(m_FriendList[nSelIndex].LeaderUnit);
				m_nCurSelFriendIdx = nSelIndex;
				m_CpUI_Party.UpdateUI();

				// 친구 정보 네트워크 교신
				FRIEND_ITEM_SET_REQ_C_TO_S req = new FRIEND_ITEM_SET_REQ_C_TO_S(true);
				req.szFriendName = User.PartyFriendID;
				Net.Send(LINE.GAME, MSGT.FRIEND, (ushort)FRIEND.LEADER_FRIEND_RESET_REQ, req);
			}
		}
	}
	#endregion
	#endregion

	#region Select
	public static void EnterBattle()
	{
		if (!ProcLeaveUI(true))
			return;

		switch (CpUI_PartyEx.UIState)
		{
		case CpUI_PartyEx.eState.SelectFriend:
			EnterStage(m_nCurrentStageIndex);
			break;
		case CpUI_PartyEx.eState.EnterWanted:
			WantedSys.EnterWanted();
			break;
		case CpUI_PartyEx.eState.EnterRaid:
			CpCmd.Cmd_EnterRaid("Area00010");
			break;
		case CpUI_PartyEx.eState.EnterEndlessDungeon:
			Stage.EnterEndlessDungeon(1);
			break;
		case CpUI_PartyEx.eState.EnterHallOfHeroes:
			EnterStage(m_nCurrentStageIndex);
			break;
		case CpUI_PartyEx.eState.EnterLabyrinth:
			EnterStage(m_nCurrentStageIndex);		// 미궁 입장
			break;
		case CpUI_PartyEx.eState.EnterTrialTower:
			EnterStage(m_nCurrentStageIndex);
			break;
		case CpUI_PartyEx.eState.EnterDefenseDungeon:
			EnterStage(m_nCurrentStageIndex);
			break;
		case CpUI_PartyEx.eState.EnterGuildRaid:
			EnterStage(m_nCurrentStageIndex);
			break;
		case CpUI_PartyEx.eState.EnterRealTimeRaid:
			EnterStage(m_nCurrentStageIndex);
			break;
		}
	}

	public static void EnterDirectEndlessDungeon()
	{
		if (!ProcLeaveUI(true))
			return;

		if (CpUI_PartyEx.UIState != CpUI_PartyEx.eState.EnterEndlessDungeon)
		{
			MsgBox.Open(eMsgBoxType.Dev, "EnterDirectEndlessDungeon", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return;
		}
		Stage.EnterEndlessDungeon(5);
	}

	public static void SendExplorerInfoReq(ushort wStageIdx = 0)
	{
		if (m_bNetworkFlag)
			return;
		m_bNetworkFlag = true;
		EXPLORER_INFO_REQ_C_TO_S req = new EXPLORER_INFO_REQ_C_TO_S(true);
		req.wStageIdx = wStageIdx;
		Net.Send(LINE.GAME, MSGT.FRIEND, (ushort)FRIEND.EXPLORER_INFO_REQ, req);
	}

	public static void SendBattleRoomExplorerInfoReq(ushort wStageIdx = 0)
	{
		EXPLORER_INFO_REQ_C_TO_S req = new EXPLORER_INFO_REQ_C_TO_S(true);
		req.wStageIdx = wStageIdx;
		Net.Send(LINE.GAME, MSGT.FRIEND, (ushort)FRIEND.EXPLORER_INFO_REQ, req);
	}

	public static void RecvExplorerInfoRes(ref EXPLORER_INFO_RES_S_TO_C recv)
	{
		m_bNetworkFlag = false;
		CpUI_Loading.Show(false, 0, false);

		if (!Tutorial.CheckTutorial(eTutorial_1.Random_Boss_6) && Tutorial.CheckTutorial(eTutorial_1.Random_Boss_0) && Tutorial.CheckTutorial(eTutorial_1.Random_Boss_1)
			&& Tutorial.CheckTutorial(eTutorial_1.Random_Boss_2) && Tutorial.CheckTutorial(eTutorial_1.Random_Boss_3))
		{
			Tutorial.StartTutorial(eTutorial_1.Random_Boss_6);
		}

		switch ((NET_RESULT)recv.nResult)
		{
		case NET_RESULT.RES_SUCCESS:
			{
				m_FriendList = new List<CFriend>(User.FriendList);
				if (m_BattleRoomSerial != 0)
				{
					OpenForBattleReady((int)eParty_UI_State.EnterCoopStage, (int)eParty.Normal);
				}
				else if (Stage.m_Stage != null && Stage.m_Stage.tbl != null)
				{
					switch (Stage.m_Stage.tbl.StageType)
					{
					case eStageType.BattleArena:
						CpDebug.Log("Next Stage Is BattleArena - Call by DC");
						break;
					case eStageType.Labyrinth:
					case eStageType.EventDungeon:
						OpenForBattleReady((int)eParty_UI_State.EnterLabyrinth, (int)eParty.Normal);
						break;
					case eStageType.Wanted:
						OpenForBattleReady((int)eParty_UI_State.EnterWanted, (int)eParty.Normal);
						break;
					case eStageType.Raid:
						OpenForBattleReady((int)eParty_UI_State.EnterRaid, (int)eParty.Raid);
						break;
					case eStageType.DefenseDungeon:
						OpenForBattleReady((int)eParty_UI_State.EnterDefenseDungeon, (int)eParty.Normal);
						break;
					case eStageType.TrialTower:
						OpenForBattleReady((int)eParty_UI_State.EnterTrialTower, (int)eParty.Normal);
						break;
					case eStageType.GuildRaid:
						OpenForBattleReady((int)eParty_UI_State.EnterGuildRaid, (int)eParty.Normal);
						break;
					case eStageType.RealTimeRaid:
						OpenForBattleReady((int)eParty_UI_State.EnterRealTimeRaid, (int)eParty.Normal);
						break;
					default:
						OpenForBattleReady((int)eParty_UI_State.EnterGuide, (int)eParty.Normal);
						break;
					}
				}
				WorldMap.Save_UserAreaIdx();
			}
			break;
		case NET_RESULT.RES_FAILED:
			MsgBox.Open(eMsgBoxType.Dev, "RecvExplorerInfoRes", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			break;
		case NET_RESULT.RES_HAVE_BATTLE_ROOM_ALREADY:
			if (UIMgr.CurUIState == eUI.Battle)
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_68"), "default", eCmd.ToLobby, eCmd.CloseMsgBox);
			}
			else
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_68"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			}
			break;
		}
	}

	#region friend
	public static void InitPartyFriend()
	{
		User.PartyFriendID = string.Empty;
		User.PartyFriendUnit.Init();
		m_nCurSelFriendIdx = -1;
		m_nSelectingIdx = -1;
		FriendUnitChange();
		for (int i = 0; i < (int)ePartyMember.CNT; ++i)
		{
			m_TempParty.CurParty[i].bFriend = false;
		}
	}
	/// <summary> 원래 용병으로 되돌리기 </summary>
	public static bool FriendUnitChange()
	{
		if (m_UnitPrevSerial != 0)
		{
			CUnitInfo unit = null;
			for (int i = 0; i < 150; ++i)
			{
				unit = User.GetUnitAt(i);
				if (unit != null && unit.data.Serial == m_UnitPrevSerial)
				{
					AddMember(unit, m_nUnitPrevIdx, true);
					m_UnitPrevSerial = 0;
					m_nUnitPrevIdx = (int)ePartyMember.Leader;

					if (m_CpUI_Party != null)
					{
						m_CpUI_Party.SelectFriend(-1);
					}
					return true;
				}
			}
		}
		return false;
	}
	#endregion

	public static void EnterStage(int nIndex)
	{
		if (!CheckInvenForEnterStage()) return;
		if (m_BattleRoomSerial == 0)
		{
			Stage.SendEnterStage(Math.Max(nIndex, 0));
		}
		else if (m_BattleRoomSerial != 0)
		{
			BattleRecord.SendJoinBattleReq(m_BattleRoomSerial);
		}
		else
		{
			BattleRecord.SendJoinBattleReq(Stage.m_RoomSerial);
		}
	}
	/// <summary> 보상량이 가득 찼는지 체크 </summary>
	public static bool CheckInvenForEnterStage()
	{
		string strDesc = string.Empty;
		if (User.GetEmptyItemSlotCnt() == 0)
		{
			strDesc = KW.Get("STR_MESSAGE_27_30");
		}
		else if (User.GetEmptyUnitSlotCnt() == 0)
		{
			strDesc = KW.Get("STR_MESSAGE_27_12");
		}
		else if (User.GetEmptySlotCnt() == 0)
		{
			strDesc = KW.Get("STR_MESSAGE_27_31");
		}
		else if (User.GetEmptyPieceSlotCnt() == 0)
		{
			strDesc = KW.Get("STR_PIECE_03");
		}
		if (strDesc != string.Empty)
		{
			if (!MsgBox.bShow)
			{
				MsgBox.Open(eMsgBoxType.OneButton, strDesc, "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			}
			return false;
		}
		return true;
	}

	public static bool CheckInvenForStageMaxReward(CStageData tbl)
	{
		if (tbl == null)
			return false;

		string strDesc = string.Empty;

		eRewardType kind = (eRewardType)tbl.nMaxlv_Kind;
		switch (kind)
		{
		case eRewardType.Unit:
			{
				CUnitData unitData = UnitTbl.GetData(tbl.Maxlv_Code);
				if (unitData == null)
					return false;
				if (User.GetEmptyUnitSlotCnt() == 0)
				{
					strDesc = KW.Get("STR_MESSAGE_27_12");
				}
			}
			break;
		default:
			{
				CItemData itemData = ItemTbl.GetData(tbl.Maxlv_Code);
				if (itemData == null)
					return false;

				if (itemData.itemType == eItemType.Essence ||
					itemData.itemType == eItemType.Etc)
				{
					return true;
				}

				if (itemData.itemType == eItemType.Piece && User.GetEmptyPieceSlotCnt() == 0)
				{
					strDesc = KW.Get("STR_PIECE_03");
				}

				if (itemData.itemType == eItemType.Card)
				{
					if (User.GetEmptySlotCnt() == 0)
					{
						strDesc = KW.Get("STR_MESSAGE_27_31");
					}
				}
				else if (User.GetEmptyItemSlotCnt() == 0)
				{
					strDesc = KW.Get("STR_MESSAGE_27_30");
				}
			}
			break;
		}

		if (strDesc != string.Empty && !MsgBox.bShow)
		{
			MsgBox.Open(eMsgBoxType.OneButton, strDesc, "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return false;
		}
		return true;
	}
	#endregion

	#region UNETWOKR
	public static bool Check_FirstEnter(eParty party)
	{
		bool bFirst = true;
		for (int i = 0; i < (int)eMaxCnt.MAX_PARTY; ++i)
		{
			for (int j = 0; j < (int)ePartyMember.CNT; ++j)
			{
				if (User.aParty[(int)party][i][j].serial != 0)
				{
					bFirst = false;
					break;
				}
			}
			if (!bFirst)
				break;
		}
		return bFirst;
	}

	/// <summary> 파티 타입별 가장 빠른 빈 인덱스 </summary>
	public static byte GetFirstPartyIdx(eParty party)
	{
		if ((int)party < 0 || (int)party >= (int)eParty.CNT)
			return byte.MaxValue;

		// 파티가 있으면 가장 빠른 파티 번호를 찾고
		// 없으면 255를 리턴
		byte nCurIdx = byte.MaxValue;
		for (int i = 0; i < (int)eMaxCnt.MAX_PARTY; ++i)
		{
			for (int j = 0; j < (int)ePartyMember.CNT; ++j)
			{
				if (User.aParty[(int)party][i][j].serial != 0)
				{
					nCurIdx = (byte)i;
					break;
				}
			}
			if (nCurIdx != byte.MaxValue)
				break;
		}

		return nCurIdx;
	}
	#endregion

	public static void SelectSlime()
	{
		m_SelectList_Unit.Clear();
		InvenSort.m_Sort_Unit = eSortUnit.Slime;
		m_CpUI_Party.UpdateUI();
		m_CpUI_Party.UnitListPosReset();

		CUnitInfo unit = null;
		for (int i = 0; i < 150; ++i)
		{
			if (m_SelectList_Unit.Count >= (int)eMaxCnt.SELLUNIT_CNT)
			{
				break;
			}
			if (User.data.nGp < (m_SelectList_Unit.Count + 1) * 5)
			{
				break;
			}
			unit = User.GetUnitAt(i);
			if (unit == null || unit.tbl == null ||
				IsPartyMember(unit) || IsDefenseMember(unit) || unit.data.Serial == User.data.m_nLeaderUnitSerial)
			{
				continue;
			}
			if (unit.tbl.strBaseCode == "TSlime00"
				|| unit.tbl.strBaseCode == "FSlime00"
				|| unit.tbl.strBaseCode == "ESlilme00"
				|| unit.tbl.strBaseCode == "MSlime00"
				|| unit.tbl.strBaseCode == "WSlime00")
			{
				m_LastSelectUnit = unit.data.Serial;
				m_SelectList_Unit.Add(unit.data.Serial);
			}
		}

		m_CpUI_Party.UpdateUI();
	}
	public static void Check_Overlap()
	{
		eParty party = m_eParty;
		if ((int)party < 0 || (int)party >= (int)eParty.CNT)
			return;

		string[] strCheck = new string[ (int)eMaxCnt.MAX_PARTY_MEMBER ];
		int nCheckCnt = 0;
		bool bPass = false;
		for (int i = 0; i < (int)eMaxCnt.MAX_PARTY; ++i)
		{
			bPass = false;
			nCheckCnt = 0;
			for (int j = 0; j < (int)ePartyMember.CNT; ++j)
			{
				if (User.aParty[(int)party][i][j].unit != null 
					&& User.aParty[(int)party][i][j].unit.tbl != null
					&& User.aParty[(int)party][i][j].serial != 0 
					&& User.aParty[(int)party][i][j].unit.tbl.strPartyBaseCode != "-1")
				{
					for (int k = 0; k < nCheckCnt; ++k)
					{
						if (User.aParty[(int)party][i][j].unit.tbl.strPartyBaseCode == strCheck[k])
						{
							User.aParty[(int)party][i][j].Init();
							bPass = true;
						}
					}
					if (bPass)
						continue;
					strCheck[nCheckCnt++] = User.aParty[(int)party][i][j].unit.tbl.strPartyBaseCode;
				}
			}
		}
	}

	public static void SelectTab(int nState)
	{
		CpUI_PartyEx.ListState = (CpUI_PartyEx.eListState)nState;
		CpUI_PartyEx.m_This.UpdateUI();
	}
#endif
}
//==================================================================
