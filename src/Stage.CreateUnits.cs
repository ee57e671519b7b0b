/*
 * Runs the closing phases of a stage's per-frame state machine (reward, stage clear, end) and
 * builds the battle units for each kind of stage. Each Update_ method switches on Stage.m_eStep.
 * Enter does one-time setup and moves to Idle. Idle waits on deadlines measured in Time.time. Exit
 * is set only by ProcChangeState; it copies m_eNextState into m_eState and restarts at Enter. The
 * Proc creation methods read shared static data (the user's parties, Stage.m_aAllyInfo,
 * m_aAllyGenInfo, m_aMobGenInfo), turn it into CUnitInfo objects and pass them to
 * UnitMgr.CreateUnit, then place, hide or show the resulting units. Several of them Init the
 * generation arrays after use, so those arrays must be filled again before the next call.
 */
using NETWORK;
using UnityEngine;

public partial class Stage
{
  /// <summary>
  /// Reward phase. Enter waits for death animations, plays the win or defeat voice, hides the
  /// battle UI and arms m_fStateDelayTime. Idle then starts RewardSys once that deadline passes and
  /// optionally waits a little longer for quest messages.
  /// </summary>
  private static void Update_Reward()
  {
    switch (Stage.m_eStep)
    {
      case eStep.Enter:
        CUnit unitAt1;
        int unitCnt = UnitMgr.GetUnitCnt();
        for (int index = 0; index < unitCnt; ++index)
        {
          unitAt1 = UnitMgr.GetUnitAt(index);
          // Returning here leaves m_eStep at Enter, so the whole Enter block is retried next
          // frame. Nothing after this point runs until every valid non-pet unit at zero or less
          // health has finished its die animation.
          if (unitAt1 != null && unitAt1.bValid && unitAt1.Tbl.unitDataType != eUnitDataType.Pet && unitAt1.m_nCurHealth <= 0 && !unitAt1.ActCtrl.IsDieEnd())
            return;
        }
        // Only a byWin of 1 takes the win branch here; every other value plays the defeat branch.
        if (Stage.m_Result.byWin == (byte) 1)
        {
          // flag becomes true for any living leader, whatever the language. Outside KR, a
          // surviving leader therefore means no win sound plays at all. The fallback loop below
          // runs only when no leader is alive.
          bool flag = false;
          int allyCnt = UnitMgr.GetAllyCnt();
          for (int index = 0; index < allyCnt; ++index)
          {
            CUnit allyAt = UnitMgr.GetAllyAt(index);
            if (allyAt != null && allyAt.m_nCurHealth > 0)
            {
              allyAt.ActCtrl.Action(eAniType.Win);
              if (allyAt.m_bLeader)
              {
                flag = true;
                if (Main.m_eLanguage == eLanguage.KR)
                  SoundMgr.PlayGameEffectSound(allyAt.Tbl.BattleWinSound, 0.0f, 1f, -1f, eLoadType.AssetBundle);
              }
            }
          }
          if (!flag)
          {
            // Fallback: plays the win sound of the first living ally in UnitMgr's ally order, in
            // any language, and then stops.
            int num = UnitMgr.GetAllyCnt();
            for (int index = 0; index < num; ++index)
            {
              CUnit allyAt = UnitMgr.GetAllyAt(index);
              if (allyAt != null && allyAt.m_nCurHealth > 0)
              {
                SoundMgr.PlayGameEffectSound(allyAt.Tbl.BattleWinSound, 0.0f, 1f, -1f, eLoadType.AssetBundle);
                break;
              }
            }
          }
        }
        else
        {
          int allyCnt = UnitMgr.GetAllyCnt();
          // Scans a fixed six ally slots instead of allyCnt. The first leader found ends the scan
          // whether or not its defeat sound was played.
          for (int index = 0; index < 6; ++index)
          {
            CUnit allyAt = UnitMgr.GetAllyAt(index);
            if (allyAt != null && allyAt.m_bLeader)
            {
              if (Main.m_eLanguage == eLanguage.KR)
                SoundMgr.PlayGameEffectSound(allyAt.Tbl.BattleDefeatSound, 0.0f, 1f, -1f, eLoadType.AssetBundle);
              break;
            }
          }
        }
        Stage.m_bExplore = false;
        Stage.m_CpUI_Battle = CpUI_Battle.Show(false);
        // Endless dungeon battles end with the explore camera and m_bEndlessEnd set. A boss stage
        // also plays the object's Die animation and the "EndDestroy" sound.
        if (Stage.m_Stage.tbl.StageType == eStageType.EndlessDungeon)
        {
          if (Stage.m_Stage.tbl.bossType == eBossType.Boss)
          {
            EndlessDungeon.ActiveObject(eObjectAniType.Die);
            SoundMgr.PlayUIEffectSound("EndDestroy", 0.0f, 1f, -1f, eLoadType.AssetBundle);
          }
          Stage.m_bEndlessEnd = true;
          Stage.ChangeToExploreCamera();
        }
        Stage.m_fAutoTimer = 0.0f;
        // num1 adds 3 seconds only for an endless boss stage.
        float num1 = Stage.m_Stage.tbl.StageType == eStageType.EndlessDungeon && Stage.m_Stage.tbl.bossType == eBossType.Boss ? 3f : 0.0f;
        // Worked values: a loss (byWin 0) can proceed at once. A normal win waits 1.8 s. An
        // endless boss win waits 1.8 + 3 = 4.8 s.
        Stage.m_fStateDelayTime = Stage.m_Result.byWin == (byte) 0 ? Time.time : Time.time + 1.8f + num1;
        Stage.m_nSubStep = 0;
        Stage.m_eStep = eStep.Idle;
        // The clear-event tutorial starts only if the PlayerPrefs key strClearEvent +
        // PlayerPrefsID is missing or not "1", the stage was won, and the stage is not an endless
        // dungeon. Every path still leaves the step at Idle.
        if (!PlayerPrefs.HasKey(Stage.m_Stage.tbl.strClearEvent + User.PlayerPrefsID) || PlayerPrefs.GetString(Stage.m_Stage.tbl.strClearEvent + User.PlayerPrefsID) != "1")
        {
          if (Stage.m_Result.byWin != (byte) 0 && Stage.m_Stage.tbl.StageType != eStageType.EndlessDungeon)
          {
            Tutorial.StartStageTutorial(Stage.m_Stage.tbl.strClearEvent);
            break;
          }
          break;
        }
        break;
      case eStep.Idle:
        // While the quest message UI is showing, the deadline is pushed forward by each frame's
        // delta, so the wait is paused rather than shortened.
        if (CpUI_QuestMent.IsShow())
        {
          Stage.m_fStateDelayTime += Time.deltaTime;
          break;
        }
        // Sub step 0 waits for the deadline and a loaded stage table, then starts exactly one
        // RewardSys flow chosen by result and stage type.
        if (Stage.m_nSubStep == 0)
        {
          if ((double) Stage.m_fStateDelayTime > (double) Time.time || Stage.m_Stage.tbl == null)
            break;
          if (Stage.m_Result.byWin == (byte) 0)
          {
            switch (Stage.m_Stage.tbl.StageType)
            {
              case eStageType.GuildWar:
                RewardSys.Begin(RewardSys.eType.GuildWar_Lose);
                break;
              case eStageType.BattleArena:
                RewardSys.Begin(RewardSys.eType.BattleArena_Lose);
                break;
              case eStageType.EndlessDungeon:
                RewardSys.Begin(RewardSys.eType.EndlessLose);
                break;
              // GuildRaid uses the same reward type whether the battle was won or lost.
              case eStageType.GuildRaid:
                RewardSys.Begin(RewardSys.eType.GuildRaid);
                break;
              case eStageType.HallOfHeroes:
                RewardSys.Begin(RewardSys.eType.HallOfHeros_Lose);
                break;
              case eStageType.RealTimeRaid:
                RewardSys.Begin(RewardSys.eType.RealRaid_Lose);
                break;
              default:
                RewardSys.Begin(RewardSys.eType.Lose);
                break;
            }
          }
          else
          {
            switch (Stage.m_Stage.tbl.StageType)
            {
              case eStageType.GuildWar:
                RewardSys.Begin(RewardSys.eType.GuildWar_Win);
                break;
              case eStageType.BattleArena:
                RewardSys.Begin(RewardSys.eType.BattleArena_Win);
                break;
              case eStageType.EndlessDungeon:
                RewardSys.Begin(RewardSys.eType.EndlessWin);
                break;
              case eStageType.GuildRaid:
                RewardSys.Begin(RewardSys.eType.GuildRaid);
                break;
              case eStageType.HallOfHeroes:
                RewardSys.Begin(RewardSys.eType.HallOfHeros_Win);
                break;
              // Labyrinth checks its clear data before starting the ordinary win reward.
              case eStageType.Labyrinth:
                Labyrinth.CheckNeedSendClearData();
                RewardSys.Begin(RewardSys.eType.Win);
                break;
              // RealTimeRaid has a lose type of its own above, but a RealTimeRaid win falls
              // through to the generic Win type.
              default:
                RewardSys.Begin(RewardSys.eType.Win);
                break;
            }
          }
          // If a quest completed or started, sub step 1 adds a 1.2 s wait before moving to 2.
          // Otherwise the flow goes straight to 2. No case here acts on sub step 2, so Idle stays
          // there until ProcChangeState sets Exit.
          if (Quest.m_CompleteQuest != null || Quest.m_StartQuest != null)
          {
            Stage.m_nSubStep = 1;
            Stage.m_fStateDelayTime = Time.time + 1.2f;
            break;
          }
          Stage.m_nSubStep = 2;
          break;
        }
        if (Stage.m_nSubStep != 1 || (double) Stage.m_fStateDelayTime > (double) Time.time)
          break;
        ++Stage.m_nSubStep;
        break;
      // Exit applies the state requested through ProcChangeState and restarts that state's cycle
      // at Enter.
      case eStep.Exit:
        Stage.m_eState = Stage.m_eNextState;
        Stage.m_eStep = eStep.Enter;
        break;
    }
  }

  /// <summary>
  /// Stage clear phase. Enter runs mission-clear and explorer processing once and arms a 1 s
  /// deadline. Idle then requests the End state. The switch itself happens on the next frame,
  /// through this method's Exit case.
  /// </summary>
  private static void Update_StageClear()
  {
    switch (Stage.m_eStep)
    {
      case eStep.Enter:
        Stage.m_fStageClearDelayTime = Time.time + 1f;
        Stage.ProcMissionClear();
        Stage.ProcExplorer();
        Stage.m_eStep = eStep.Idle;
        break;
      case eStep.Idle:
        // Uses >=, so the deadline must be strictly passed before the state change is requested.
        if ((double) Stage.m_fStageClearDelayTime >= (double) Time.time)
          break;
        Stage.ProcChangeState(Stage.eState.End);
        break;
      case eStep.Exit:
        Stage.m_eState = Stage.m_eNextState;
        Stage.m_eStep = eStep.Enter;
        break;
    }
  }

  /// <summary>
  /// End phase. Enter only moves to Idle, and Idle has no case, so the method does nothing until
  /// ProcChangeState sets Exit.
  /// </summary>
  private static void Update_End()
  {
    switch (Stage.m_eStep)
    {
      case eStep.Enter:
        Stage.m_eStep = eStep.Idle;
        break;
      case eStep.Exit:
        Stage.m_eState = Stage.m_eNextState;
        Stage.m_eStep = eStep.Enter;
        break;
    }
  }

  public static void UpdateUI_Battle()
  {
    // The cast uses UnityEngine.Object equality, which also treats a destroyed component as null.
    if ((Object) Stage.m_CpUI_Battle != (Object) null)
      Stage.m_CpUI_Battle.UpdateUI();
  }

  public static void UpdateSpecialGage(CUnit unit)
  {
    if ((Object) Stage.m_CpUI_Battle == (Object) null)
      return;
    Stage.m_CpUI_Battle.UpdateSpecialGage(unit);
  }

  /// <summary>
  /// Does not switch state immediately. It sets Exit so that the current Update_ method applies
  /// m_eNextState on its next run. If this is called twice before then, only the last state is
  /// kept.
  /// </summary>
  public static void ProcChangeState(Stage.eState state)
  {
    Stage.m_eStep = eStep.Exit;
    Stage.m_eNextState = state;
  }

  /// <summary>
  /// Builds the player's ally units from the party that matches the stage type. Each slot's HP
  /// comes from m_aAllyGenInfo and its stats from m_aAllyInfo. Both arrays are cleared at the end.
  /// BattleArena and GuildWar return without creating anything.
  /// </summary>
  public static void ProcCreateMyTeam()
  {
    if (Stage.m_Stage == null || Stage.m_Stage.tbl == null)
      return;
    eStageType stageType = Stage.m_Stage.tbl.StageType;
    switch (stageType)
    {
      case eStageType.BattleArena:
      case eStageType.GuildWar:
        return;
      default:
        CPartyInfo.CParty curParty;
        // Party set chosen by stage type: aParty[1] for EndlessDungeon, aParty[4] for Raid,
        // aParty[0] otherwise. BattleArena uses aParty[2] in ProcCreateBattleArenaAlly.
        switch (stageType)
        {
          case eStageType.EndlessDungeon:
            curParty = User.aParty[1].CurParty;
            break;
          case eStageType.Raid:
            curParty = User.aParty[4].CurParty;
            break;
          default:
            curParty = User.aParty[0].CurParty;
            break;
        }
        if (curParty == null)
          return;
        // flag1 records the first difference between the saved ally info and the current party. It
        // checks level, wIdx, any of seven skill levels and the upgrade of four equip slots. flag2
        // is always true and is passed to CreateUnit.
        bool flag1 = false;
        bool flag2 = true;
        CUnitInfo unitInfo = new CUnitInfo();
        for (int index = 0; index < 6; ++index)
        {
          // One CUnitInfo is reused for every slot. Init clears it before the saved equip and unit
          // data are loaded, so the upgrades compared below come from m_aAllyInfo.
          unitInfo.Init();
          unitInfo.UpdateEquipData(Stage.m_aAllyInfo[index].item);
          unitInfo.UpdateData(Stage.m_aAllyInfo[index].unit);
          if (curParty[index].unit != null && curParty[index].unit.IsValid())
          {
            if ((int) Stage.m_aAllyInfo[index].unit.byLevel != (int) curParty[index].unit.data.byLevel || (int) Stage.m_aAllyInfo[index].unit.wIdx != (int) curParty[index].unit.data.wIdx)
            {
              flag1 = true;
              break;
            }
            for (int i = 0; i < 7; ++i)
            {
              if ((int) Stage.m_aAllyInfo[index].unit.aSkillLevel[i] != (int) curParty[index].unit.data.aSkillLevel[i])
              {
                flag1 = true;
                break;
              }
            }
            for (int j = 0; j < 4; ++j)
            {
              if ((int) curParty[index].unit.equip[j].m_Data.byUpgrade != (int) unitInfo.equip[j].m_Data.byUpgrade)
              {
                flag1 = true;
                break;
              }
            }
            if (flag1)
              break;
          }
        }
        for (int index = 0; index < 6; ++index)
        {
          // A slot is created only when its generation info has a positive max HP.
          if (Stage.m_aAllyGenInfo[index].m_nHp_Max > 0)
          {
            CUnitInfo unitInfo1 = (CUnitInfo) null;
            // The party unit is copied. Then the first 150 roster entries are searched for the
            // same Serial: units for slots 0–4, pets for slot 5. On a match, the roster entry and
            // the party entry are both replaced by that same copy.
            if (curParty[index].unit != null && curParty[index].unit.IsValid())
            {
              unitInfo1 = new CUnitInfo();
              unitInfo1.Copy(curParty[index].unit);
              for (int i = 0; i < 150; ++i)
              {
                CUnitInfo unitInfo2;
                if (index < 5)
                {
                  unitInfo2 = User.GetUnitAt(i);
                  if (unitInfo2 == null || !unitInfo2.IsValid())
                    continue;
                  if (unitInfo2.data.Serial == curParty[index].unit.data.Serial)
                  {
                    User.SetUnitAt(i, unitInfo1);
                    curParty[index].unit = unitInfo1;
                    break;
                  }
                }
                else
                {
                  unitInfo2 = User.GetPetAt(i);
                  if (unitInfo2 == null || !unitInfo2.IsValid())
                    continue;
                  if (unitInfo2.data.Serial == curParty[index].unit.data.Serial)
                  {
                    User.SetPetAt(i, unitInfo1);
                    curParty[index].unit = unitInfo1;
                    break;
                  }
                }
              }
              // Arena, guild war and defense dungeon get another new CUnitInfo filled by Copy.
              // Other stages pass the very object now held by the party and roster.
              switch (Stage.m_Stage.tbl.StageType)
              {
                case eStageType.BattleArena:
                case eStageType.GuildWar:
                case eStageType.DefenseDungeon:
                  unitInfo1 = new CUnitInfo();
                  unitInfo1.Copy(curParty[index].unit);
                  break;
                default:
                  unitInfo1 = curParty[index].unit;
                  break;
              }
            }
            if (unitInfo1 != null)
            {
              // Current and max HP come from the generation info; the leader flag comes from the
              // party slot.
              CUnit unit = UnitMgr.CreateUnit(unitInfo1, eUnitType.Ally, (ePartyPos) index, Stage.m_aAllyGenInfo[index].m_nHp, Stage.m_aAllyGenInfo[index].m_nHp_Max, curParty[index].bLeader, flag2);
              if (unit != null && Stage.m_Stage.tbl.StageType == eStageType.Raid)
                unit.m_HeadInfo.SetScale(0.5f);
              if ((Object) unit.m_HeadInfo != (Object) null && unit.Tbl.unitDataType != eUnitDataType.Pet)
                unit.m_HeadInfo.Show(true);
              switch (Stage.m_Stage.tbl.StageType)
              {
                case eStageType.BattleArena:
                case eStageType.GuildWar:
                  Vector3 position = unit.Position;
                  position.x += 5f;
                  unit.Position = position;
                  unit.gameObject.SetActive(false);
                  break;
              }
              // A unit generated with exactly 0 HP is shown as already dead. It gets a transparent
              // shader and alpha fade, the final die pose, the Die state, stopped movement and
              // ProcUnitDie.
              if (Stage.m_aAllyGenInfo[index].m_nHp == 0 && unit != null)
              {
                unit.ApplyShader(CUnit.m_TransparentShader);
                unit.ProcAlpha(0.3f, 0.5f);
                // Setting the clip time to its length before Play shows the end of the die
                // animation instead of playing it from the start.
                unit.ActCtrl.m_Animation["die"].time = unit.ActCtrl.m_Animation["die"].length;
                unit.ActCtrl.m_Animation.Play("die");
                unit.UnitState = eUnitState.Die;
                unit.ActCtrl.StopMove();
                Stage.ProcUnitDie(unit);
              }
            }
            else if (curParty[index].bFriend)
            {
              // A slot with no valid party unit but marked bFriend is filled from
              // User.PartyFriendUnit, refreshed with its own data first.
              if (User.PartyFriendUnit.IsValid())
              {
                User.PartyFriendUnit.UpdateData(User.PartyFriendUnit.data);
                CUnit unit = UnitMgr.CreateUnit(User.PartyFriendUnit, eUnitType.Ally, (ePartyPos) index, Stage.m_aAllyGenInfo[index].m_nHp, Stage.m_aAllyGenInfo[index].m_nHp_Max, curParty[index].bLeader);
                if (unit != null && Stage.m_Stage.tbl.StageType == eStageType.Raid)
                  unit.m_HeadInfo.SetScale(0.5f);
                if (unit.Tbl.unitDataType != eUnitDataType.Pet)
                  unit.m_HeadInfo.Show(true);
              }
              // Clears bFriend in every slot: 6 party sets × 5 parties × 6 positions. A friend is
              // therefore placed only until a new flag is set.
              for (int p = 0; p < 6; ++p)
              {
                for (int x = 0; x < 5; ++x)
                {
                  for (int y = 0; y < 6; ++y)
                    User.aParty[p][x][y].bFriend = false;
                }
              }
            }
          }
        }
        // These stage types start every ally with nSpecial at 0.
        switch (Stage.m_Stage.tbl.StageType)
        {
          case eStageType.BattleArena:
          case eStageType.GuildWar:
          case eStageType.DefenseDungeon:
            int allyCnt = UnitMgr.GetAllyCnt();
            int index1 = 0;
            while (index1 < allyCnt)
            {
              CUnit allyAt = UnitMgr.GetAllyAt(index1);
              if (allyAt != null)
                allyAt.Info.data.nSpecial = 0;
              ++index1;
            }
            break;
        }
        switch (Stage.m_Stage.tbl.StageType)
        {
          case eStageType.EndlessDungeon:
            int index2 = 0;
            // The party-index test sits in the loop condition, so it stops the loop on the first
            // check. Endless summon effects appear only when the current endless party is not the
            // first endless party index; Raid always shows them.
            while (index2 < 6 && User.aParty[1].m_byCurPartyIdx != Party.GetFirstPartyIdx(eParty.EndlessDungeon))
            {
              CUnit ally = UnitMgr.GetAlly((ePartyPos) index2);
              if (ally != null && Stage.m_aAllyGenInfo[index2].m_nHp_Max > 0)
              {
                Vector3 battlePos = Stage.GetBattlePos(eUnitType.Ally, (ePartyPos) index2);
                EffectMgr.CreateEffect("Effect_summons", battlePos);
              }
              ++index2;
            }
            break;
          case eStageType.Raid:
            int index3 = 0;
            while (index3 < 6)
            {
              CUnit ally = UnitMgr.GetAlly((ePartyPos) index3);
              if (ally != null && Stage.m_aAllyGenInfo[index3].m_nHp_Max > 0)
              {
                Vector3 battlePos = Stage.GetBattlePos(eUnitType.Ally, (ePartyPos) index3);
                EffectMgr.CreateEffect("Effect_summons", battlePos);
              }
              ++index3;
            }
            break;
        }
        // Each created ally reloads equip and unit data from m_aAllyInfo and recomputes its
        // ability. Its Ability array is then replaced with the 14 saved values. nSpecial is saved
        // before the reload and restored afterwards, so the value set at creation or above
        // survives.
        int index4 = 0;
        while (index4 < 6)
        {
          CUnit ally = UnitMgr.GetAlly((ePartyPos) index4);
          if (ally != null)
          {
            int nSpecial = ally.Info.data.nSpecial;
            ally.Info.UpdateEquipData(Stage.m_aAllyInfo[index4].item);
            ally.Info.UpdateData(Stage.m_aAllyInfo[index4].unit);
            ally.UpdateAbility();
            ally.Ability = new float[14];
            for (int i = 0; i < 14; ++i)
              ally.Ability[i] = Stage.m_aAllyInfo[index4].aAbility[i];
            ally.Info.data.nSpecial = nSpecial;
          }
          ++index4;
        }
        // The generation and saved info arrays are reset here, so a later call needs them filled
        // again.
        for (int index5 = 0; index5 < 6; ++index5)
        {
          Stage.m_aAllyGenInfo[index5].Init();
          Stage.m_aAllyInfo[index5].Init();
        }
        break;
    }
  }

  /// <summary>
  /// Rebuilds the ally side for a real-time raid from RealTimeRaid.m_aMember, at most five members,
  /// with default HP (-1). Control rules: the user's own unit runs AI and sends packets. A member
  /// with byAI 0 is neither. Other AI members are driven by this client only when it is master.
  /// </summary>
  public static void ProcCreateRealRaidTeam()
  {
    UnitMgr.ProcDestroyAlly();
    CUnit unit1 = (CUnit) null;
    // The index < 5 bound is the one that limits the count; index < 6 never stops the loop first.
    for (int index = 0; index < 6 && index < 5 && index < RealTimeRaid.m_aMember.Count; ++index)
    {
      if (RealTimeRaid.m_aMember[index].m_Unit != null && RealTimeRaid.m_aMember[index].m_Unit.IsValid())
      {
        CUnitInfo unitInfo = new CUnitInfo();
        unitInfo.Copy(RealTimeRaid.m_aMember[index].m_Unit);
        CUnit unit2 = UnitMgr.CreateUnit(unitInfo, eUnitType.Ally, (ePartyPos) index, -1, -1, false, false);
        if (RealTimeRaid.m_aMember[index].m_Data.szName == User.data.chName)
        {
          unit2.m_bAI = true;
          unit2.m_bSendPacket = true;
        }
        else if (RealTimeRaid.m_aMember[index].m_Data.byAI == (byte) 0)
        {
          unit2.m_bAI = false;
          unit2.m_bSendPacket = false;
        }
        else if (RealTimeRaid.m_bMaster)
        {
          unit2.m_bAI = true;
          unit2.m_bSendPacket = true;
        }
        else
        {
          unit2.m_bAI = false;
          unit2.m_bSendPacket = false;
        }
        if ((Object) unit2.m_HeadInfo != (Object) null)
          unit2.m_HeadInfo.Show(false);
        unit2.Info.data.nSpecial = 0;
        unit2.Position = Stage.GetCreatePos(eUnitType.Ally, (ePartyPos) index);
        // The first member whose name equals the user's name becomes the selected unit.
        if (unit1 == null && RealTimeRaid.m_aMember[index].m_Data.szName == User.data.chName)
          unit1 = unit2;
      }
    }
    // Every ally is deselected first, then selection mode is set to One. If no member matched the
    // user, m_SelectUnit ends as null and nothing is selected.
    int allyCnt = UnitMgr.GetAllyCnt();
    for (int index = 0; index < allyCnt; ++index)
    {
      CUnit allyAt = UnitMgr.GetAllyAt(index);
      if (allyAt != null)
        allyAt.Active_Select(false);
    }
    Stage.m_eSelectUnit = Stage.eSelectUnit.One;
    if ((Object) Stage.m_CpUI_Battle != (Object) null)
      Stage.m_CpUI_Battle.UpdateUI_AllSelect();
    Stage.m_SelectUnit = unit1;
    if (Stage.m_SelectUnit == null)
      return;
    Stage.m_SelectUnit.Active_Select(true);
  }

  /// <summary>
  /// Restores each ally for another round. Current health is set to Ability[9] truncated to int,
  /// head info is shown for non-pets, the unit goes to idle and Stand, and its buffs are cleared.
  /// </summary>
  public static void ProcResetMyTeam()
  {
    int allyCnt = UnitMgr.GetAllyCnt();
    for (int index = 0; index < allyCnt; ++index)
    {
      CUnit allyAt = UnitMgr.GetAllyAt(index);
      if (allyAt != null)
      {
        allyAt.m_nCurHealth = (int) allyAt.Ability[9];
        if (allyAt.Tbl.unitDataType != eUnitDataType.Pet)
          allyAt.m_HeadInfo.Show(true);
        allyAt.ActCtrl.Action(eAniType.Idle);
        allyAt.UnitState = eUnitState.Stand;
        allyAt.ClearBuff(true);
      }
    }
  }

  /// <summary>
  /// Recomputes each skill's total cooldown from its table value and the unit's ContEffect[11],
  /// then sets the running cooldown to 0 so every skill is ready.
  /// </summary>
  public static void ProcResetMyTeamCoolTime()
  {
    int allyCnt = UnitMgr.GetAllyCnt();
    for (int index1 = 0; index1 < allyCnt; ++index1)
    {
      CUnit allyAt = UnitMgr.GetAllyAt(index1);
      if (allyAt != null)
      {
        for (int index2 = 0; index2 < 7; ++index2)
        {
          if (allyAt.Skill[index2].tbl != null)
          {
            float fCooltime = allyAt.Skill[index2].tbl.fCooltime;
            // Worked example: base 10, fAddValue 2, fMultiValue 0.5 gives 10 − 2 − 5 = 3. The
            // floor below then raises it to 5.
            float total = fCooltime - allyAt.ContEffect[11].fAddValue - fCooltime * allyAt.ContEffect[11].fMultiValue;
            // A total cooldown never drops below half the table cooldown.
            if (total < fCooltime * 0.5f)
              total = fCooltime * 0.5f;
            allyAt.Skill[index2].fTotalCooltime = total;
            allyAt.Skill[index2].fCooltime = 0.0f;
          }
        }
      }
    }
  }

  /// <summary>
  /// Tutorial team: three fixed table units at level 70, with only the FrontRight unit as leader.
  /// UpdateAbility is called on each unit that CreateUnit returns. The explore distance then starts
  /// at 0.5.
  /// </summary>
  public static void ProcCreateTutorialTeam()
  {
    CUnitInfo unitInfo1 = new CUnitInfo();
    CUnitData data1 = UnitTbl.GetData("TUElesis1");
    unitInfo1.data.wIdx = data1.wIdx;
    unitInfo1.data.byLevel = (byte) 70;
    unitInfo1.tbl = data1;
    unitInfo1.UpdateData(unitInfo1.data);
    UnitMgr.CreateUnit(unitInfo1, eUnitType.Ally, ePartyPos.FrontRight, -1, -1, true).UpdateAbility();
    CUnitInfo unitInfo2 = new CUnitInfo();
    CUnitData data2 = UnitTbl.GetData("TULire001");
    unitInfo2.data.wIdx = data2.wIdx;
    unitInfo2.data.byLevel = (byte) 70;
    unitInfo2.tbl = data2;
    unitInfo2.UpdateData(unitInfo2.data);
    UnitMgr.CreateUnit(unitInfo2, eUnitType.Ally, ePartyPos.BackLeft, -1, -1, false).UpdateAbility();
    CUnitInfo unitInfo3 = new CUnitInfo();
    CUnitData data3 = UnitTbl.GetData("TUArme001");
    unitInfo3.data.wIdx = data3.wIdx;
    unitInfo3.data.byLevel = (byte) 70;
    unitInfo3.tbl = data3;
    unitInfo3.UpdateData(unitInfo3.data);
    UnitMgr.CreateUnit(unitInfo3, eUnitType.Ally, ePartyPos.BackRight, -1, -1, false).UpdateAbility();
    Stage.m_fCurExploreDist = 0.5f;
  }

  /// <summary>
  /// Raid objects are created with ePartyPos.CNT and placed by hand at z −2 and z +2. Afterwards
  /// m_ePartyPos is overwritten with FrontLeft and FrontRight. ProcDestroyRaidObject deletes both
  /// and nulls the fields.
  /// </summary>
  public static void ProcCreateRaidObject()
  {
    CUnitInfo unitInfo1 = new CUnitInfo();
    CUnitData data1 = UnitTbl.GetData("Ballista0");
    unitInfo1.data.wIdx = data1.wIdx;
    unitInfo1.tbl = data1;
    Stage.Balista = UnitMgr.CreateUnit(unitInfo1, eUnitType.RaidObject, ePartyPos.CNT);
    Stage.Balista.gameObject.transform.position = new Vector3(0.0f, 0.0f, -2f);
    Stage.Balista.m_ePartyPos = ePartyPos.FrontLeft;
    CUnitInfo unitInfo2 = new CUnitInfo();
    CUnitData data2 = UnitTbl.GetData("Block0000");
    unitInfo2.data.wIdx = data2.wIdx;
    unitInfo2.tbl = data2;
    Stage.Blocker = UnitMgr.CreateUnit(unitInfo2, eUnitType.RaidObject, ePartyPos.CNT);
    Stage.Blocker.gameObject.transform.position = new Vector3(0.0f, 0.0f, 2f);
    Stage.Blocker.m_ePartyPos = ePartyPos.FrontRight;
  }

  public static void ProcDestroyRaidObject()
  {
    UnitMgr.Delete(Stage.Balista);
    Stage.Balista = (CUnit) null;
    UnitMgr.Delete(Stage.Blocker);
    Stage.Blocker = (CUnit) null;
  }

  /// <summary>
  /// Creates no units. It only spawns summon effects at enemy battle positions for endless dungeon
  /// slots that have a level and positive HP. Boss stages use the boss effect.
  /// </summary>
  public static void ProcPreLoadEnemy()
  {
    if (Stage.m_Stage == null || Stage.m_Stage.tbl == null)
      return;
    bool flag = false;
    for (int index = 0; index < 6; ++index)
    {
      if (Stage.m_aMobGenInfo[index].m_byLv != (byte) 0)
      {
        flag = true;
        break;
      }
    }
    if (!flag)
      return;
    for (int index = 0; index < 6; ++index)
    {
      if (Stage.m_aMobGenInfo[index].m_byLv != (byte) 0 && Stage.m_aMobGenInfo[index].m_nHp > 0 && Stage.m_Stage.tbl.StageType == eStageType.EndlessDungeon)
      {
        Vector3 battlePos = Stage.GetBattlePos(eUnitType.Enemy, (ePartyPos) index);
        if (Stage.m_Stage.tbl.bossType == eBossType.Boss)
        {
          EffectMgr.CreateEffect("Effect_summons_Boss", battlePos);
        }
        else
        {
          EffectMgr.CreateEffect("Effect_summons", battlePos);
        }
      }
    }
  }

  /// <summary>
  /// Only for BattleArena. When both arena party indices are 0, both current indices are reset and
  /// both sides are rebuilt. Otherwise only the side whose current index differs is rebuilt. The
  /// ally side is checked first, so if both differ, only the ally side is rebuilt by this call.
  /// </summary>
  public static void ProcCreateBattleArenaUnits()
  {
    if (Stage.m_Stage == null || Stage.m_Stage.tbl == null || Stage.m_Stage.tbl.StageType != eStageType.BattleArena)
      return;
    if (BattleArena.m_byBA_AllyPartyIdx == (byte) 0 && BattleArena.m_byBA_EnemyPartyIdx == (byte) 0)
    {
      User.aParty[2].m_byCurPartyIdx = (byte) 0;
      BattleArena.m_Enemy.m_Party.m_byCurPartyIdx = (byte) 0;
      Stage.ProcCreateBattleArenaAlly();
      Stage.ProcCreateBattleArenaEnemy();
    }
    else if ((int) User.aParty[2].m_byCurPartyIdx != (int) BattleArena.m_byBA_AllyPartyIdx)
    {
      User.aParty[2].m_byCurPartyIdx = BattleArena.m_byBA_AllyPartyIdx;
      Stage.ProcCreateBattleArenaAlly();
    }
    else if ((int) BattleArena.m_Enemy.m_Party.m_byCurPartyIdx != (int) BattleArena.m_byBA_EnemyPartyIdx)
    {
      BattleArena.m_Enemy.m_Party.m_byCurPartyIdx = BattleArena.m_byBA_EnemyPartyIdx;
      Stage.ProcCreateBattleArenaEnemy();
    }
    // Every valid unit's action target is cleared, so no unit keeps a target from before the
    // rebuild.
    int unitCnt = UnitMgr.GetUnitCnt();
    for (int index = 0; index < unitCnt; ++index)
    {
      CUnit unitAt = UnitMgr.GetUnitAt(index);
      if (unitAt != null && unitAt.bValid)
        unitAt.m_ActTarget = (CUnit) null;
    }
  }

  /// <summary>
  /// Builds arena allies from aParty[2] with the same roster-copy pass as ProcCreateMyTeam, then
  /// makes one more copy for the unit. Units start at default HP with head info hidden and nSpecial
  /// 0, shifted +5 on x and inactive.
  /// </summary>
  public static void ProcCreateBattleArenaAlly()
  {
    UnitMgr.ProcDestroyAlly();
    CPartyInfo.CParty curParty = User.aParty[2].CurParty;
    for (int index = 0; index < 6; ++index)
    {
      if (curParty[index].unit != null && curParty[index].unit.IsValid())
      {
        CUnitInfo unitInfo = new CUnitInfo();
        unitInfo.Copy(curParty[index].unit);
        for (int i = 0; i < 150; ++i)
        {
          CUnitInfo unitInfo1;
          if (index < 5)
          {
            unitInfo1 = User.GetUnitAt(i);
            if (unitInfo1 == null || !unitInfo1.IsValid())
              continue;
            if (unitInfo1.data.Serial == curParty[index].unit.data.Serial)
            {
              User.SetUnitAt(i, unitInfo);
              curParty[index].unit = unitInfo;
              break;
            }
          }
          else
          {
            unitInfo1 = User.GetPetAt(i);
            if (unitInfo1 == null || !unitInfo1.IsValid())
              continue;
            if (unitInfo1.data.Serial == curParty[index].unit.data.Serial)
            {
              User.SetPetAt(i, unitInfo);
              curParty[index].unit = unitInfo;
              break;
            }
          }
        }
        CUnitInfo unitInfo2 = new CUnitInfo();
        unitInfo2.Copy(curParty[index].unit);
        CUnit unit = UnitMgr.CreateUnit(unitInfo2, eUnitType.Ally, (ePartyPos) index, -1, -1, curParty[index].bLeader);
        if ((Object) unit.m_HeadInfo != (Object) null)
          unit.m_HeadInfo.Show(false);
        unit.Info.data.nSpecial = 0;
        Vector3 position = unit.Position;
        position.x += 5f;
        unit.Position = position;
        unit.gameObject.SetActive(false);
      }
    }
  }

  /// <summary>
  /// Builds arena enemies from BattleArena.m_Enemy. Each is placed at its create position and
  /// ordered to move to its battle position. It is then shifted −5 on x (the opposite side from
  /// allies) and deactivated, with all seven skill cooldowns set to 0.
  /// </summary>
  public static void ProcCreateBattleArenaEnemy()
  {
    Stage.ProcDestroyEnemy();
    for (int index = 0; index < 6; ++index)
    {
      if (BattleArena.m_Enemy.CurParty[index].unit.tbl != null && BattleArena.m_Enemy.CurParty[index].unit.IsValid())
      {
        CUnit unit = UnitMgr.CreateUnit(BattleArena.m_Enemy.CurParty[index].unit, eUnitType.Enemy, (ePartyPos) index, -1, -1, BattleArena.m_Enemy.CurParty[index].bLeader);
        unit.Position = Stage.GetCreatePos(eUnitType.Enemy, (ePartyPos) index);
        unit.ActCtrl.MoveToPos(Stage.GetBattlePos(eUnitType.Enemy, (ePartyPos) index), 5f, 0.0f, CpActCtrl.eMoveStyle.AttackToTarget, false);
        unit.m_HeadInfo.Show(false);
        Vector3 position = unit.Position;
        position.x -= 5f;
        unit.Position = position;
        unit.gameObject.SetActive(false);
        for (int index1 = 0; index1 < 7; ++index1)
          unit.Skill[index1].fCooltime = 0.0f;
      }
    }
  }

  /// <summary>
  /// If any generation slot has a level, enemies come from m_aMobGenInfo: its level, HP, and leader
  /// when m_byLeader is 1. Otherwise they come from table wave m_nMobIdx, which must be 0–3, at
  /// stage level plus nBaseLv (for example 30 + 5 = 35). Either way, all generation info is cleared
  /// at the end.
  /// </summary>
  public static void ProcCreateDefenseEnemy()
  {
    if (Stage.m_Stage == null || Stage.m_Stage.tbl == null)
      return;
    UnitMgr.ProcDestroyEnemy();
    bool flag = false;
    for (int index = 0; index < 6; ++index)
    {
      if (Stage.m_aMobGenInfo[index].m_byLv != (byte) 0)
      {
        flag = true;
        break;
      }
    }
    if (flag)
    {
      for (int index = 0; index < 6; ++index)
      {
        if (Stage.m_aMobGenInfo[index].m_byLv != (byte) 0 && Stage.m_aMobGenInfo[index].m_nHp > 0)
        {
          CUnitData data = UnitTbl.GetData(Stage.m_aMobGenInfo[index].m_wIdx);
          if (data != null)
          {
            CUnitInfo unitInfo = new CUnitInfo();
            unitInfo.tbl = data;
            unitInfo.data.wIdx = data.wIdx;
            unitInfo.data.byLevel = Stage.m_aMobGenInfo[index].m_byLv;
            unitInfo.UpdateData(unitInfo.data);
            UnitMgr.CreateUnit(unitInfo, eUnitType.Enemy, (ePartyPos) index, Stage.m_aMobGenInfo[index].m_nHp, Stage.m_aMobGenInfo[index].m_nHp_Max, Stage.m_aMobGenInfo[index].m_byLeader == (byte) 1);
          }
        }
      }
    }
    else
    {
      if (Stage.m_nMobIdx < 0 || Stage.m_nMobIdx >= 4)
        return;
      CMobGenInfo aMobInfo = Stage.m_Stage.tbl.aMobInfo[Stage.m_nMobIdx];
      for (int index = 0; index < 6; ++index)
      {
        CUnitData data = UnitTbl.GetData(aMobInfo.aMobCode[index]);
        if (data != null)
        {
          CUnitInfo unitInfo = new CUnitInfo();
          unitInfo.tbl = data;
          unitInfo.data.wIdx = data.wIdx;
          unitInfo.data.byLevel = (byte) ((int) Stage.m_Stage.Level + (int) aMobInfo.nBaseLv);
          unitInfo.UpdateData(unitInfo.data);
          // A positive generated max HP carries over the stored HP; otherwise CreateUnit's default
          // HP is used.
          if (Stage.m_aMobGenInfo[index].m_nHp_Max > 0)
            UnitMgr.CreateUnit(unitInfo, eUnitType.Enemy, (ePartyPos) index, Stage.m_aMobGenInfo[index].m_nHp, Stage.m_aMobGenInfo[index].m_nHp_Max, false);
          else
            UnitMgr.CreateUnit(unitInfo, eUnitType.Enemy, (ePartyPos) index);
        }
      }
    }
    // Every valid enemy goes through the same start-up: create position, move order, −5 x shift,
    // then deactivated. Its head info ends up shown for non-pets and hidden for pets.
    int enemyCnt = UnitMgr.GetEnemyCnt();
    for (int index = 0; index < enemyCnt; ++index)
    {
      CUnit enemyAt = UnitMgr.GetEnemyAt(index);
      if (enemyAt != null && enemyAt.bValid)
      {
        enemyAt.Position = Stage.GetCreatePos(eUnitType.Enemy, enemyAt.m_ePartyPos);
        enemyAt.ActCtrl.MoveToPos(Stage.GetBattlePos(eUnitType.Enemy, enemyAt.m_ePartyPos), 5f, 0.0f, CpActCtrl.eMoveStyle.AttackToTarget, false);
        enemyAt.m_HeadInfo.Show(false);
        Vector3 position = enemyAt.Position;
        position.x -= 5f;
        enemyAt.Position = position;
        enemyAt.gameObject.SetActive(false);
        if (enemyAt.Tbl.unitDataType != eUnitDataType.Pet)
          enemyAt.m_HeadInfo.Show(true);
      }
    }
    for (int index = 0; index < 6; ++index)
      Stage.m_aMobGenInfo[index].Init();
  }

  /// <summary>
  /// Spawns one enemy for a regen point (0–4 inclusive) from wave nWave (0–3). It uses that point's
  /// stored HP when its max HP is positive, otherwise −1. Unlike the parameterless overload, it
  /// does not reposition the unit or clear the generation info.
  /// </summary>
  public static void ProcCreateDefenseEnemy(int nRegenPoint, int nWave)
  {
    if (Stage.m_Stage == null || Stage.m_Stage.tbl == null || nWave < 0 || nWave >= 4 || nRegenPoint < 0 || nRegenPoint > 4)
      return;
    CMobGenInfo aMobInfo = Stage.m_Stage.tbl.aMobInfo[nWave];
    if (aMobInfo == null)
      return;
    CUnitData data = UnitTbl.GetData(aMobInfo.aMobCode[nRegenPoint]);
    if (data == null)
      return;
    CUnitInfo unitInfo = new CUnitInfo();
    unitInfo.tbl = data;
    unitInfo.data.wIdx = data.wIdx;
    unitInfo.data.byLevel = (byte) ((uint) Stage.m_Stage.Level + (uint) aMobInfo.nBaseLv);
    unitInfo.UpdateData(unitInfo.data);
    if (Stage.m_aMobGenInfo[nRegenPoint].m_nHp_Max > 0)
      UnitMgr.CreateUnit(unitInfo, eUnitType.Enemy, (ePartyPos) nRegenPoint, Stage.m_aMobGenInfo[nRegenPoint].m_nHp, Stage.m_aMobGenInfo[nRegenPoint].m_nHp_Max, false);
    else
      UnitMgr.CreateUnit(unitInfo, eUnitType.Enemy, (ePartyPos) nRegenPoint, -1, -1, false);
  }
}
