using UnityEngine;
using NETWORK;
using NETWORK.Protocol;

/// <summary>
/// The mission screen (CpUI_Mission): Knight and Guild tabs, each a list of step missions shown
/// five to a page, with a reward for each step and one for each cleared page.
/// </summary>
public class Mission
{
	public enum eArrowDirec
	{
		Left,
		Right,
	}

	/// <summary>
	/// Which reward was asked for last: 0 the step mission, 1 the cleared page.
	/// </summary>
	public static int m_nGiftType = 0;

	private const int MAX_LIST_COUNT = 5;

	public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		if (bShow)
			CpUI_Mission.UpdateStateInfo(true);

		CpUI_Mission.Show(bShow, nState, bDestroyImmediately);
	}

	// Knight / Guild 탭
	public static void Click_Btn_Tab(int nValue)
	{
		if (nValue < 0 || nValue >= (int)CpUI_Mission.eTabType.CNT)
			return;

		CpUI_Mission.m_tabState = (CpUI_Mission.eTabType)nValue;
		CpUI_Mission.Show(true, -1, false);
	}

	// 페이지 넘기기 : 지금 진행중인 페이지까지만
	public static void Click_Btn_Arrow(eArrowDirec eDirec)
	{
		int nLastPage = (CpUI_Mission.m_tabState == CpUI_Mission.eTabType.Knight)
			? User.QuestInfo[(int)eQuestType.MissionClear_0][0].m_Data.byStep
			: User.QuestInfo[(int)eQuestType.MissionClear_1][0].m_Data.byStep;

		int nPage = CpUI_Mission.m_nPageNum + ((eDirec == eArrowDirec.Left) ? -1 : 1);
		if (nPage < 0 || nPage > nLastPage)
			return;

		CpUI_Mission.m_nPageNum = nPage;
		CpUI_Mission.m_nProcNum = nPage * MAX_LIST_COUNT;
		CpUI_Mission.Show(true, 0, false);
	}

	// 목록 선택
	public static void Click_Btn_List(int nValue)
	{
		if (CpUI_Mission.m_This == null || nValue < 0 || nValue >= MAX_LIST_COUNT)
			return;

		CpUI_Mission.m_This.Click_Btn_List(CpUI_Mission.m_nPageNum, nValue);
	}

	// 보상 받기 : 0 단계 보상, 1 페이지 보상
	public static void SendQuestRewardReq(int nValue)
	{
		eQuestType e;
		if (CpUI_Mission.m_tabState == CpUI_Mission.eTabType.Knight)
			e = (nValue == 0) ? eQuestType.Mission_0 : eQuestType.MissionClear_0;
		else
			e = (nValue == 0) ? eQuestType.Mission_1 : eQuestType.MissionClear_1;

		CQuest quest = User.QuestInfo[(int)e][0];
		if (quest == null || quest.m_Data.byState != (int)CQUEST_STATE.STATE_RESULT)
			return;

		if (!Quest.CanGetReward(quest))
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_QUEST_30_2"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return;
		}

		m_nGiftType = nValue;

		QUEST_REWARD_REQ_C_TO_S send = new QUEST_REWARD_REQ_C_TO_S(true);
		send.byQuestType = quest.m_Data.byType;
		Net.Send(LINE.GAME, MSGT.QUEST, (int)MSGT_QUEST.REWARD_REQ, send);
	}

	// 미션 진행하러 가기
	public static void Click_Btn_Go()
	{
		if (CpUI_Mission.m_QuestTbl == null)
			return;

		eQuestNaviType eNavi = CpUI_Mission.m_QuestTbl.eNaviType;
		Show(false);

		if (eNavi == eQuestNaviType.Stage)
			CpCmd.Cmd_ToWorld();
		else
			TooltipExplore.MoveToStage(eNavi);
	}
}
