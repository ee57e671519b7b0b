using System.Collections.Generic;
using UnityEngine;
using Xunit;

// The battle: the opening's tutorial stage entered as CpUI_Openning enters it and fought frame by frame to its
// result; then the rules the fight rests on (damage, buffs, cooldowns), on units of data/'s tables.
// The explore and reward requests go to the server stand-in on the game line; the hits land by the events of the
// units' clips (data/And/unit.unity3d).
[Collection("Game")]
public class BattleTests
{
	// The game's own start as the Player makes it, up to the login screen, once; whoever started the game first.
	static void StartGame()
	{
		if (Main.Instance == null)
			GameStart.ToLoginScreen();
		Assert.NotNull(StageTbl.GetData("StageTut0"));
	}

	// The game line to the server stand-in (the collection's), as the login connects it, unless it is already;
	// true when connected here (and to be closed again, for the login's own connect).
	static bool ConnectGameLine()
	{
		Assert.True(ServerFixture.Server != null, "the server stand-in could not listen on 127.0.0.1:" + StandInServer.LOGIN_PORT);
		bool bMine = NETWORK.Net.Connect(NETWORK.LINE.GAME, "", StandInServer.Addr, ServerFixture.Server.aPort[(int)NETWORK.LINE.GAME], (b, l, a) => { });
		GameStart.RunUntil(() => NETWORK.Net.m_Net[(int)NETWORK.LINE.GAME].m_eConnectState == NETWORK.CONNECT_STATE.CONNECT, 300);
		return bMine;
	}

	// The stage's own flag for a battle under way; it sends the reward request as it clears it.
	static bool InBattle()
	{
		return (bool)typeof(Stage).GetField("m_bBattle", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
	}

	static bool AllDead(eUnitType eType)
	{
		for (int i = 0; i < UnitMgr.GetUnitCnt(); ++i)
		{
			CUnit unit = UnitMgr.GetUnitAt(i);
			if (unit != null && unit.UnitType == eType && unit.m_nCurHealth > 0)
				return false;
		}
		return true;
	}

	[Fact]
	public void TutorialStageFromTheOpeningIsFoughtToItsResult()
	{
		StartGame();
		bool bMine = ConnectGameLine();
		try
		{
			// as CpUI_Openning's second intro enters it, for a user that has entered no stage yet (the stand-in's
			// stage under way, which other tests' fights leave set)
			ServerFixture.Server.User.wStageIdx = 0;
			CStageData stage = StageTbl.GetData("StageTut0");
			Stage.m_Stage = new CStage();
			Stage.m_Stage.tbl = stage;
			Stage.m_Stage.code = stage.Code;
			Stage.m_nMobIdx = 0;
			SceneMgr.ChangeScene(eScene.Battle, eUI.Battle, false, 0);

			Assert.Equal(eScene.Battle, SceneMgr.CurScene);
			Assert.True(UnitMgr.GetAllyCnt() > 0);

			int nMoney = User.data.nMoney;
			int nExp = User.data.nExp;
			List<Stage.eState> states = new List<Stage.eState>();
			bool bFought = false;
			for (int i = 0; i < 30 * 180 && Stage.m_eState != Stage.eState.Reward; ++i)
			{
				Engine.Frame();
				if (states.Count == 0 || states[states.Count - 1] != Stage.m_eState)
					states.Add(Stage.m_eState);

				bFought |= InBattle();
				// a request out: the server's reply comes on the socket's time
				if (Stage.m_bWaitRecvStartExploreRes || bFought && !InBattle())
					System.Threading.Thread.Sleep(5);
			}

			Assert.True(bFought);
			Assert.Equal("Explore,Prologue,MeetEnemy,Battle,Reward", string.Join(",", states));
			Assert.True(AllDead(eUnitType.Enemy));
			Assert.False(AllDead(eUnitType.Ally));
			Assert.Equal((byte)1, Stage.m_Result.byWin);
			// the server's reward: the stage's money and its mob group's exp
			Assert.Equal(nMoney + stage.nRewardMoney, User.data.nMoney);
			Assert.Equal(nExp + stage.aMobInfo[0].nExp, User.data.nExp);
		}
		finally
		{
			if (bMine)
				NETWORK.Net.m_Net[(int)NETWORK.LINE.GAME].Disconnect();
		}
	}

	// ---- the rules, on units made as the stage makes its enemies

	static CUnit MakeUnit(string strCode, eUnitType eType, ePartyPos ePos, byte byLevel)
	{
		// units stand where the current stage puts them
		if (Stage.m_Stage == null)
		{
			Stage.m_Stage = new CStage();
			Stage.m_Stage.tbl = StageTbl.GetData("StageTut0");
		}

		CUnitData data = UnitTbl.GetData(strCode);
		CUnitInfo info = new CUnitInfo();
		info.tbl = data;
		info.data.wIdx = data.wIdx;
		info.data.byLevel = byLevel;
		info.UpdateData(info.data);
		CUnit unit = UnitMgr.CreateUnit(info, eType, ePos, -1, -1, false, false);
		unit.UpdateAbility();
		return unit;
	}

	[Fact]
	public void DamageIsCutByDefenceAndTakenByAShieldFirst()
	{
		StartGame();
		CUnit target = MakeUnit("Slime0", eUnitType.Enemy, ePartyPos.BackMid, 10);
		try
		{
			// reduction % = def * (100 - lv) / (def + 700 - lv): 220 at level 10 takes 21.76% off
			target.Ability[(int)eAbility.ADDef] = 220f;
			float fDmg = 100f;
			ClientBattleSys.ApplyDamage_Server_Defence(null, target, eDmgKind.AD, ref fDmg, null);
			Assert.Equal(78.2418f, fDmg, 3);

			// a defence buff against AD takes a flat part and a share of that
			target.ContEffect[(int)eContEff.ReduceDmgByAD].bActive = true;
			target.ContEffect[(int)eContEff.ReduceDmgByAD].fAddValue = 10f;
			target.ContEffect[(int)eContEff.ReduceDmgByAD].fMultiValue = 0.2f;
			fDmg = 100f;
			ClientBattleSys.ApplyDamage_Server_Defence(null, target, eDmgKind.AD, ref fDmg, null);
			Assert.Equal(78.2418f - 10f - 78.2418f * 0.2f, fDmg, 3);

			// ... its share at most 95%, and a hit is never cut below 1
			target.ContEffect[(int)eContEff.ReduceDmgByAD].fMultiValue = 3f;
			fDmg = 100f;
			ClientBattleSys.ApplyDamage_Server_Defence(null, target, eDmgKind.AD, ref fDmg, null);
			Assert.Equal(1f, fDmg);
			target.ContEffect[(int)eContEff.ReduceDmgByAD].fAddValue = 0f;
			fDmg = 100f;
			ClientBattleSys.ApplyDamage_Server_Defence(null, target, eDmgKind.AD, ref fDmg, null);
			Assert.Equal(78.2418f * 0.05f, fDmg, 3);

			// a shield takes a smaller hit whole, and is used up by a larger one
			target.ContEffect[(int)eContEff.AbsorbDmg].fAddValue = 50f;
			eDmgType dt = eDmgType.Dmg;
			fDmg = 30f;
			Assert.True(ClientBattleSys.ApplyDamage_Server_AbsorbDmg(target, ref fDmg, ref dt, eDmgKind.AD));
			Assert.Equal(eDmgType.AbsorbDmg, dt);
			Assert.Equal(20f, target.ContEffect[(int)eContEff.AbsorbDmg].fAddValue);
			fDmg = 80f;
			dt = eDmgType.Dmg;
			Assert.False(ClientBattleSys.ApplyDamage_Server_AbsorbDmg(target, ref fDmg, ref dt, eDmgKind.AD));
			Assert.Equal(60f, fDmg);
			Assert.Equal(0f, target.ContEffect[(int)eContEff.AbsorbDmg].fAddValue);
		}
		finally
		{
			UnitMgr.Delete(target);
		}
	}

	static CBuff Buff(CSkillData tbl, eContEff eEffect, float fAdd)
	{
		CBuff buff = new CBuff();
		buff.tbl = tbl;
		buff.fEndTime = Time.time + 10f;
		buff.aContEff[0].eEffect = eEffect;
		buff.aContEff[0].fAddValue = fAdd;
		return buff;
	}

	[Fact]
	public void BuffsStackToTheirLimitRaiseTheStatsAndAnImmunityRefusesThem()
	{
		StartGame();
		CUnit unit = MakeUnit("Lire0", eUnitType.Enemy, ePartyPos.BackLeft, 1);
		CSkillData tbl = SkillTbl.GetData("Lire0_Skill1");
		int nOverlap = tbl.nBuffOverlap;
		float fInc = tbl.fBuffInc;
		try
		{
			tbl.nBuffOverlap = 2;
			tbl.fBuffInc = 0.5f;
			float fAD = unit.Ability[(int)eAbility.AD];

			// the same buff again stacks on the first: add + add * inc * stacks, up to the limit
			CBuff first = unit.m_BuffCtrl.AddBuff(Buff(tbl, eContEff.AD, 10f));
			Assert.NotNull(first);
			Assert.Same(first, unit.m_BuffCtrl.AddBuff(Buff(tbl, eContEff.AD, 10f)));
			Assert.Equal(15f, first.aContEff[0].fAddValue);
			unit.m_BuffCtrl.AddBuff(Buff(tbl, eContEff.AD, 10f));
			unit.m_BuffCtrl.AddBuff(Buff(tbl, eContEff.AD, 10f));
			Assert.Equal(2, first.nOverlapCnt);
			Assert.Equal(20f, first.aContEff[0].fAddValue);
			Assert.Single(unit.m_BuffCtrl.m_BuffList);

			unit.UpdateAbility();
			Assert.Equal(fAD + 20f, unit.Ability[(int)eAbility.AD], 3);

			// a stun on a unit immune to stuns is emptied, and an empty buff is refused
			unit.ContEffect[(int)eContEff.ImmuneStun].bActive = true;
			CBuff stun = Buff(SkillTbl.GetData("Mari0_Skill2"), eContEff.Stun, 1f);
			CUnit.ApplyConEffImmune(unit.Info, stun);
			Assert.Null(unit.m_BuffCtrl.AddBuff(stun));
			Assert.Single(unit.m_BuffCtrl.m_BuffList);
		}
		finally
		{
			tbl.nBuffOverlap = nOverlap;
			tbl.fBuffInc = fInc;
			UnitMgr.Delete(unit);
		}
	}

	[Fact]
	public void CooldownIsShortenedByItsEffectButNotBelowHalf()
	{
		StartGame();
		CUnit unit = MakeUnit("Lire0", eUnitType.Enemy, ePartyPos.BackRight, 1);
		try
		{
			float fCooltime = unit.Skill[0].tbl.fCooltime;
			Assert.True(fCooltime > 0f);

			unit.SetSkillCooltime(0);
			Assert.Equal(Time.time + fCooltime, unit.Skill[0].fCooltime, 3);

			// flat and rate: 5 s less 1 s less 20% of 5 s
			unit.ContEffect[(int)eContEff.ReduceCoolTime].fAddValue = 1f;
			unit.ContEffect[(int)eContEff.ReduceCoolTime].fMultiValue = 0.2f;
			unit.SetSkillCooltime(0);
			Assert.Equal(fCooltime - 1f - fCooltime * 0.2f, unit.Skill[0].fTotalCooltime, 3);

			unit.ContEffect[(int)eContEff.ReduceCoolTime].fMultiValue = 0.9f;
			unit.SetSkillCooltime(0);
			Assert.Equal(fCooltime * 0.5f, unit.Skill[0].fTotalCooltime, 3);
			Assert.Equal(Time.time + fCooltime * 0.5f, unit.Skill[0].fCooltime, 3);
		}
		finally
		{
			UnitMgr.Delete(unit);
		}
	}

	// A skill firing three direction bullets whose prefab hits twice: each bullet's results take the skill's hit count
	// times two, and the caster's result keeps its own count for the next bullet.
	[Fact]
	public void DirectionBulletsEachTakeTheirPrefabsRepeatHits()
	{
		StartGame();
		CUnit unit = MakeUnit("Lire0", eUnitType.Enemy, ePartyPos.FrontLeft, 1);
		CSkillData tbl = SkillTbl.GetData("Lire0_Skill1");
		int nType = tbl.nBulletType, nCnt = tbl.nBulletCnt, nFire = tbl.nBulletFireType;
		try
		{
			tbl.nBulletType = (int)CpBullet.eTargetType.ToDirection;
			tbl.nBulletCnt = 3;
			tbl.nBulletFireType = (int)CpBullet.eFirePattern.To90;
			EffectMgr.GetData("Blt_RepeatTwice").AddComponent<CpBullet>().m_nHitCnt = 2;

			CActResult actResult = new CActResult();
			actResult.actor = unit;
			actResult.skillTbl = tbl;
			actResult.DmgInfo.byHitCntMax = 2;
			CpBullet.FireBullets(actResult, "Blt_RepeatTwice");

			List<CpBullet> aBullet = ((List<CpBullet>)typeof(CpBullet).GetField("m_aBulletList", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null)).FindAll(b => b.m_Unit == unit);
			Assert.Equal(3, aBullet.Count);
			Assert.All(aBullet, b => Assert.Equal(new byte[] { 4, 4 }, b.m_ActResultList.ConvertAll(r => r.DmgInfo.byHitCntMax)));
			Assert.Equal(2, actResult.DmgInfo.byHitCntMax);
		}
		finally
		{
			tbl.nBulletType = nType;
			tbl.nBulletCnt = nCnt;
			tbl.nBulletFireType = nFire;
			CpBullet.ClearAll();
			UnitMgr.Delete(unit);
		}
	}

	// ---- a stage's fight from the lobby, as the Player presses it: the area's stage (slot nSlot) up to its battle under way
	static void ToStageBattle(int nSlot)
	{
		CpCmd.ProcessCmd(eCmd.ToArea, new int[5], "Area00000", null, true);
		GameStart.Press(eCmd.EnterMission, nSlot, 0);
		GameStart.Press(eCmd.AM_ClickMission, 0);
		GameStart.RunUntil(() => UIMgr.CurUIState == eUI.Party);
		GameStart.Press(eCmd.AM_StartExplore);
		GameStart.RunUntil(() => SceneMgr.CurScene == eScene.Battle && Stage.m_eState == Stage.eState.Battle, 30 * 60);
	}

	// a hero of the party casting its skill (slot 0: its motion Skill_0), or null
	static CUnit AllyCast()
	{
		for (int i = 0; i < UnitMgr.GetAllyCnt(); ++i)
		{
			CUnit unit = UnitMgr.GetAllyAt(i);
			if (unit != null && unit.ActCtrl.CurAniType == eAniType.Skill_0)
				return unit;
		}
		return null;
	}

	// Auto on (the battle's toggle): a hero casts its skill by itself, none pressed, and its hit goes to an enemy.
	[Fact]
	public void WithAutoOnAHeroCastsItsSkillByItself()
	{
		int nSp = ServerFixture.Server.User.nSp;
		GameStart.InLobby(() =>
		{
			ToStageBattle(1);		// Stage1000
			// the enemies held up until a skill is ready, whatever levels other tests gave the party's heroes
			List<CUnit> aEnemy = new List<CUnit>();
			for (int i = 0; i < UnitMgr.GetEnemyCnt(); ++i)
				aEnemy.Add(UnitMgr.GetEnemyAt(i));
			foreach (CUnit enemy in aEnemy)
				enemy.m_nCurHealth = (int)(enemy.Ability[(int)eAbility.Health_Max] = 1000000f);
			try
			{
				Assert.False(User.bAutoSkill);
				Assert.Null(AllyCast());
				GameStart.Press(eCmd.Toggle_Battle_Auto);
				Assert.True(User.bAutoSkill);
				GameStart.RunUntil(() => AllyCast() != null, 30 * 30);
				Assert.Contains(AllyCast().m_ActReserve.aTarget, aEnemy.Contains);
			}
			finally
			{
				foreach (CUnit enemy in aEnemy)
					enemy.m_nCurHealth = 1;
				GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward, 30 * 240);
				User.bAutoSkill = false;		// off again, as the option is kept
				DB.Save_BattleOption();
				ServerFixture.Server.User.wStageIdx = 0;
			}
		});
		ServerFixture.Server.User.nSp = nSp;
	}

	// A 3-step stage lost at its second step (its heroes brought down to 1 health) continued from its result (SC_Continue, the
	// box's confirm): the box's 50 gems taken, the fallen heroes back (the continue's revival, StageRe01) and the battle
	// resumes, the stage ending after its third step; with fewer gems left the client refuses it and sends nothing.
	[Fact]
	public void ContinueTakesItsGemsAndTheBattleResumes()
	{
		int nGemWas = ServerFixture.Server.User.nGem, nSp = ServerFixture.Server.User.nSp;
		ServerFixture.Server.User.nGem = 60;
		GameStart.InLobby(() =>
		{
			ToStageBattle(1);		// Stage1000, three steps
			try
			{
				GameStart.RunUntil(() => Stage.m_Stage.CurProcCnt == 2 && Stage.m_eState == Stage.eState.Battle, 30 * 240);
				for (int i = 0; i < UnitMgr.GetAllyCnt(); ++i)
					UnitMgr.GetAllyAt(i).m_nCurHealth = 1;
				GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Reward, 30 * 240);
				Assert.Equal((byte)0, Stage.m_Result.byWin);
				GameStart.Press(eCmd.SC_Continue);
				Assert.Contains(MsgBox.Btn, b => b.cmd == eCmd.SC_Continue);
				GameStart.Press(eCmd.SC_Continue);		// the box's confirm
				GameStart.RunUntil(() => Stage.m_eState == Stage.eState.Battle);
				Assert.Equal(10, User.data.nGem);
				Assert.False(AllDead(eUnitType.Ally));
				List<int> aStep = new List<int> { 2 };
				GameStart.RunUntil(() =>
				{
					if (aStep[aStep.Count - 1] != Stage.m_Stage.CurProcCnt)
						aStep.Add(Stage.m_Stage.CurProcCnt);
					return Stage.m_eState == Stage.eState.Reward;
				}, 30 * 480);
				Assert.Equal(new List<int> { 2, 3 }, aStep);

				int nSent = ServerFixture.Server.Received(NETWORK.Protocol.MSGT.EXPLORE, (int)NETWORK.Protocol.MSGT_EXPLORE._CONTINUE_STAGE_REQ_C_TO_S);
				GameStart.Press(eCmd.SC_Continue);
				Assert.DoesNotContain(MsgBox.Btn, b => b.cmd == eCmd.SC_Continue);
				GameStart.Press(eCmd.CloseMsgBox);
				GameStart.Frames(30);
				Assert.Equal(nSent, ServerFixture.Server.Received(NETWORK.Protocol.MSGT.EXPLORE, (int)NETWORK.Protocol.MSGT_EXPLORE._CONTINUE_STAGE_REQ_C_TO_S));
				Assert.Equal(10, User.data.nGem);
			}
			finally
			{
				ServerFixture.Server.User.wStageIdx = 0;
			}
		});
		ServerFixture.Server.User.nGem = nGemWas;
		ServerFixture.Server.User.nSp = nSp;
	}
}
