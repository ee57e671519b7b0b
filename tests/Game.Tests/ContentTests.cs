using UnityEngine;
using Xunit;

// The lobby's contents (world map, trial tower, dungeons), opened by the game's own commands after its start.
[Collection("Game")]
public class ContentTests
{
	// The trial tower's button opens the tower on its first floor: the floors are the stage table's TowerN000
	// and the 49 after it.
	[Fact]
	public void TrialTowerOpensOnItsFirstFloor()
	{
		GameStart.ToLoginScreen();
		User.Init();

		CpCmd.ProcessCmd(eCmd.ToTrialTower, new int[] { 0, 0, 0, 0, 0 }, "Default", null, true);
		Engine.RunFrames(5);

		Assert.Equal(eUI.TrialTower, UIMgr.CurUIState);
		Assert.Equal("TowerN000", TrialTower.m_TrialNormalList[0].m_aTrialTowerData.Code);
		Assert.Equal("TowerN049", TrialTower.m_TrialNormalList[49].m_aTrialTowerData.Code);
		Assert.Equal(StageTbl.GetData("TowerN000").Name[(int)Main.m_eLanguage], TrialTower.m_CpUI_TrialTower.m_ulStageName.text);
	}

	// A hero enters a world map stage (after the tutorial) with the user's soul scroll of that stage type: the unit
	// is made with its scroll's effects, on the set-item tables the game's start sets up.
	[Fact]
	public void HeroOfAWorldMapStageIsMadeWithItsSoulScroll()
	{
		GameStart.ToLoginScreen();
		User.Init();
		Stage.m_Stage = new CStage();
		Stage.m_Stage.tbl = StageTbl.GetData("Stage1000");
		Stage.m_Stage.code = "Stage1000";
		User.aSoulScroll[0].m_Data.byType = (byte)eStageType.Normal;	// the user's scroll for normal stages
		CItem scrollItem = User.aSoulScroll[0].m_aEquip[0];				// a sword in its socket, its option adds 50 AD
		scrollItem.m_Tbl = ItemTbl.GetData("Sword0");
		scrollItem.m_aOption[0].eEffect = eContEff.AD;
		scrollItem.m_aOption[0].fAddValue = 50f;

		CUnitInfo info = new CUnitInfo();
		info.tbl = UnitTbl.GetData("Lire0");
		info.data.wIdx = info.tbl.wIdx;
		info.data.byLevel = 1;
		info.UpdateData(info.data);
		CUnit unit = UnitMgr.CreateUnit(info, eUnitType.Ally, ePartyPos.FrontLeft, -1, -1, false, false);

		Assert.NotNull(unit);
		Assert.True(unit.m_nCurHealth > 0);
		Assert.Equal(50f, info.aContEffect[(int)eContEff.AD].fAddValue);
		UnitMgr.ProcDestroyAlly();
		User.Init();
	}
	// The knight missions' first page done (the stand-in's page quest waiting for its reward): the page's reward taken, the
	// screen turns to the second page; the arrows go back to the first and on to the second, its title and rows the second
	// page's.
	[Fact]
	public void Second_mission_page_opens_after_the_first_pages_reward()
	{
		var aQuest = ServerFixture.Server.User.aQuest;
		var aWas = new System.Collections.Generic.Dictionary<int, NETWORK.Protocol.QUEST_DATA_S>(aQuest);
		NETWORK.Protocol.QUEST_DATA_S page = ServerFixture.Server.User.Quest(13);
		page.byStep = 0;
		page.byState = (byte)eQuestState.Reward;
		page.nGoalCnt = 5;
		aQuest[13] = page;
		try
		{
			GameStart.InLobby(() =>
			{
				GameStart.Press(eCmd.MU_OpenMission);
				GameStart.RunUntil(() => CpUI_Mission.m_This != null);
				GameStart.Press(eCmd.MU_GetReward, 1);
				GameStart.RunUntil(() => User.QuestInfo[(int)eQuestType.MissionClear_0][0].m_Data.byStep == 1);
				Assert.Equal(1, CpUI_Mission.m_nPageNum);		// the screen turned to the second page
				GameStart.Press(eCmd.MU_ChangePage, (int)Mission.eArrowDirec.Left);
				Assert.Equal(0, CpUI_Mission.m_nPageNum);
				GameStart.Press(eCmd.MU_ChangePage, (int)Mission.eArrowDirec.Right);
				Assert.Equal(1, CpUI_Mission.m_nPageNum);
				Assert.Equal(QuestTbl.m_aMissionClear_0[1].Name[(int)Main.m_eLanguage], CpUI_Mission.m_This.m_ulPageTitle.text);
				Assert.Equal(QuestTbl.m_aMission0[5].Name[(int)Main.m_eLanguage], CpUI_Mission.m_This.m_ulListTitle[0].text);
				Mission.Show(false);
			});
		}
		finally
		{
			aQuest.Clear();		// the user's quests as the other tests find them
			foreach (var q in aWas)
				aQuest[q.Key] = q.Value;
		}
	}
}
