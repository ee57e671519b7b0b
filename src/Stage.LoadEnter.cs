/*
 * Preloads unit, shadow, movement and skill-effect resources for a stage's enemies and allies, and
 * tears battle state down on leaving. It also drives the stage entry and exit flow. The static
 * members share state: m_Stage is chosen by ProcEnterStage or SendEnterStage, and the loaders,
 * cost checks and the ENTER_STAGE request all read it afterwards. m_nListNumber and m_nValue are
 * stored when a max-level reward request is sent, so StageMaxUpdateUI can later refresh the
 * matching world-map slot. Arena and guild-war stages take separate loading and team paths from
 * wave-based stages.
 */
using UnityEngine;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public partial class Stage
{
	public static void Enter_LoadEnemyRes()
	{
		// Arena and guild-war enemies come from party data rather than stage mob tables, so this
		// method skips them; LoadBattleArenaRes loads them instead.
		switch( m_Stage.tbl.StageType )
		{
		case eStageType.BattleArena:
		case eStageType.GuildWar:
			break;
		default:
			// aTextbl collects the distinct units to load across all waves. aTextbl_Mob holds
			// units that the current wave has already matched, so a later code in the same wave
			// cannot match them again.
			List<CUnitData> aTextbl = new List<CUnitData>();
			List<CUnitData> aTextbl_Mob = new List<CUnitData>();
			for( int i = 0; i < m_Stage.tbl.aMobInfo.Length; ++i )
			{
				// Units matched in the previous wave go back into the main list before the next
				// wave is scanned. Example: wave 0 has A, B and wave 1 has A. After wave 0 the
				// list is [A, B]. In wave 1, A moves to aTextbl_Mob, and the final AddRange gives
				// [B, A], so A is loaded only once.
				for( int nCnt = 0; nCnt < aTextbl_Mob.Count; ++nCnt )
				{
					aTextbl.Add( aTextbl_Mob[nCnt] );
				}
				aTextbl_Mob.Clear();
				for( int j = 0; j < m_Stage.tbl.aMobInfo[ i ].aMobCode.Length; ++j )
				{
					// AI 코드일 경우
					if( m_Stage.tbl.aMobInfo[ i ].aMobCode[j].Length < 9 ) continue;
					// Codes with no table entry are skipped silently.
					CUnitData tblUnit = UnitTbl.GetData( m_Stage.tbl.aMobInfo[ i ].aMobCode[j] );
					if( tblUnit == null ) continue;

					// 현재 웨이브에서 사용하는 몹일 경우
					bool bExist = false;
					for( int nCnt = 0; nCnt < aTextbl.Count; ++nCnt )
					{
						// 몹 테이블이 같을 경우
						if( aTextbl[nCnt] == tblUnit )
						{
							aTextbl_Mob.Add( aTextbl[nCnt] );		// 카운팅 방지를 위한 리스트 추가
							aTextbl.RemoveAt( nCnt );
							bExist = true;
							break;
						}
					}
					if( bExist ) continue;

					// 새 몹일 경우
					aTextbl.Add( tblUnit );
				}
			}
			// Units matched in the last wave are still in aTextbl_Mob and must be merged back, or
			// they would not be loaded.
			aTextbl.AddRange( aTextbl_Mob );

			for( int nCnt = 0; nCnt < aTextbl.Count; ++nCnt )
			{
				// An entry whose ResCode Find_UnitRes already reports is skipped entirely,
				// including its shadow, run, dash and skill effects.
				if( UnitResMgr.Find_UnitRes( aTextbl[ nCnt ].ResCode ) == true ) continue;

				UnitResMgr.Add_UnitRes( aTextbl[ nCnt ].ResCode );
				UnitResMgr.Add_CircleShadow();
				UnitResMgr.Add_RunEffect();
				UnitResMgr.Add_DashEffect();

				// 스킬 이펙트
				LoadSkillRes( aTextbl[ nCnt ] );
			}
			break;
		}
	}
	public static void Enter_CreateMyTeam()
	{
		// Raid and the default case both build the team with ProcCreateMyTeam. Guild war and arena
		// build nothing here.
		switch( m_Stage.tbl.StageType )
		{
		case eStageType.Tutorial :
			ProcCreateTutorialTeam();
			break;
		case eStageType.Raid:
			ProcCreateMyTeam();
			break;
		case eStageType.RealTimeRaid:
			ProcCreateRealRaidTeam();
			break;
		case eStageType.GuildWar:
			break;
		case eStageType.BattleArena:
			break;
		default:
			ProcCreateMyTeam();
			break;
		}
	}

	public static void LoadAllyRes()
	{
		// 아군 스킬 이펙트
		{
			// Runs over the allies UnitMgr already holds, so it only finds units after the team
			// has been created.
			int nAllyCnt = UnitMgr.GetAllyCnt();
			CUnit tmpUnit;
			for( int i = 0; i < nAllyCnt; ++i )
			{
				tmpUnit = UnitMgr.GetAllyAt( i );
				if( tmpUnit == null ) continue;
				LoadSkillRes( tmpUnit.Tbl );
				if( tmpUnit.ActCtrl != null )
				{
					// The return value of EffectMgr.GetData is discarded; the call is made only
					// for its side effects on each action-controller effect code.
					for( int j = 0; j < tmpUnit.ActCtrl.m_aEffectCode.Length; ++j ) EffectMgr.GetData( tmpUnit.ActCtrl.m_aEffectCode[j] );
				}
			}
		}
	}
	/// <summary>
	/// Looks at the first seven entries of tbl.aSkill, so aSkill must hold at least seven entries.
	/// Slots equal to "-1" and unknown skills are skipped. Each effect field that is not "-1" is
	/// passed to EffectMgr.GetData for its side effects, and the result is not used.
	/// </summary>
	public static void LoadSkillRes( CUnitData tbl )
	{
		if( tbl == null ) return;
		CSkillData tblSkill = null;
		for( int k = 0; k < 7; ++k )
		{
			if( tbl.aSkill[k] == "-1" ) continue;
			tblSkill = SkillTbl.GetData( tbl.aSkill[k] );
			if( tblSkill == null ) continue;

			if( tblSkill.castingEffect != "-1" ) EffectMgr.GetData( tblSkill.castingEffect );
			if( tblSkill.buffEffect != "-1" ) EffectMgr.GetData( tblSkill.buffEffect );
			if( tblSkill.hitEffect != "-1" ) EffectMgr.GetData( tblSkill.hitEffect );
			if( tblSkill.invokeEffect != "-1" ) EffectMgr.GetData( tblSkill.invokeEffect );
			if( tblSkill.aoeEffect != "-1" ) EffectMgr.GetData( tblSkill.aoeEffect );
			if( tblSkill.buffEffect != "-1" ) EffectMgr.GetData( tblSkill.buffEffect );
		}
	}
	public static void LoadBattleArenaRes()
	{
		// Only arena and guild-war stages load party resources here. Every other type returns
		// without doing anything.
		if( m_Stage.tbl.StageType != eStageType.BattleArena && m_Stage.tbl.StageType != eStageType.GuildWar )
		{
			return;
		}
		switch( m_Stage.tbl.StageType )
		{
		case eStageType.BattleArena:
			{
				// Walks three parties of six slots each. Enemy slots are read without a null check
				// on the unit.
				for( int i = 0; i < 3; ++i )						// 파티 숫자
				{
					if( BattleArena.m_Enemy.m_Party[i] != null )
					{
						for( int k = 0; k < 6; ++k )				// 파티원
						{
							CUnitData tblUnit = BattleArena.m_Enemy.m_Party[i][k].unit.tbl;
							if( tblUnit == null ) continue;
							UnitResMgr.Add_UnitRes(tblUnit.ResCode);
							UnitResMgr.Add_CircleShadow();
							UnitResMgr.Add_RunEffect();
							UnitResMgr.Add_DashEffect();
							LoadSkillRes(tblUnit);
						}
					}
	                
					// The player's own side comes from User.aParty[2] in both modes. Slots are
					// skipped when the unit is null or IsValid is false.
					if( User.aParty[2][i] != null )
					{
						for( int k = 0; k < 6; ++k )				// 파티원
						{
							if( User.aParty[2][i][k].unit == null ||
								User.aParty[2][i][k].unit.IsValid() == false )
							{
								continue;
							}
							CUnitData tblUnit = User.aParty[2][i][k].unit.tbl;
							if( tblUnit == null ) continue;
							UnitResMgr.Add_UnitRes(tblUnit.ResCode);
							UnitResMgr.Add_CircleShadow();
							UnitResMgr.Add_RunEffect();
							UnitResMgr.Add_DashEffect();
							LoadSkillRes(tblUnit);
						}
					}
				}
			}
			break;
		case eStageType.GuildWar:
			{
				for( int i = 0; i < 3; ++i )						// 파티 숫자
				{
					if( Guild.m_WarEnemyParty.m_Party[i] != null )
					{
						for( int k = 0; k < 6; ++k )
						{
							CUnitData tblUnit = Guild.m_WarEnemyParty.m_Party[i][k].unit.tbl;
							if( tblUnit == null ) continue;
							UnitResMgr.Add_UnitRes(tblUnit.ResCode);
							UnitResMgr.Add_CircleShadow();
							UnitResMgr.Add_RunEffect();
							UnitResMgr.Add_DashEffect();
							LoadSkillRes(tblUnit);
						}
					}
	                
					if( User.aParty[2][i] != null )
					{
						for( int k = 0; k < 6; ++k )				// 파티원
						{
							if( User.aParty[2][i][k].unit == null ||
								User.aParty[2][i][k].unit.IsValid() == false )
							{
								continue;
							}
							CUnitData tblUnit = User.aParty[2][i][k].unit.tbl;
							if( tblUnit == null ) continue;
							UnitResMgr.Add_UnitRes( tblUnit.ResCode );
							UnitResMgr.Add_CircleShadow();
							UnitResMgr.Add_RunEffect();
							UnitResMgr.Add_DashEffect();
							LoadSkillRes( tblUnit );
						}
					}
				}
			}
			break;
		}
	}

	public static void Leave()
	{
		// A highlight is still running when m_eHighlight differs from CNT, so it is ended first to
		// restore the scene it changed.
		if( m_eHighlight != eHighlight.CNT )
		{
			ProcHighlight( eHighlight.End, null, eHighlightType.Solo, 255 );
		}

		if( m_HighlightMap != null ) m_HighlightMap.SetActive( true );

		// Sectors stored in m_MapSector are made active again before the list is cleared, so the
		// map is not left partly hidden.
		for( int i = 0; i < m_MapSector.Count; ++i )
		{
			m_MapSector[i].gameObject.SetActive( true );
		}
		m_MapSector.Clear();

		m_HighlightMap = null;
		m_Result.byLvUp = 0;
		m_bExplore = false;
		m_eState = eState.CNT;
		SkillAreaEffect.End(false);
		CpBullet.ClearAll();
		UnitMgr.ClearAll();
		m_ActorCamera.Init();
		if( m_TurnEffect != null )
		{
			Object.Destroy( m_TurnEffect );
			m_TurnEffect = null;
		}
		if( m_SelectEffect != null )
		{
			Object.Destroy( m_SelectEffect );
			m_SelectEffect = null;
		}
		if( m_NotSelectEffect != null )
		{
			Object.Destroy( m_NotSelectEffect );
			m_NotSelectEffect = null;
		}
		// 255 is the same value GetUnitIdx returns for no unit.
		m_byAttackTarget = 255;
		m_SelectUnit = null;
		CpUI_Battle.ReleaseRes();
		BattleMsg.ReleaseRes();
		CpUI_Reward.ReleaseRes();
		CpUI_QuestMent.ReleaseRes();
		CpUI_SkillHighlight.ReleaseRes();

		// The null checks let Leave run even when no stage was ever set.
		if( m_Stage != null && m_Stage.tbl != null && m_Stage.tbl.StageType == eStageType.BattleArena )
		{
			LeaveBattleArena();
		}

		// Game speed is re-applied last, after all battle state has been reset.
		ApplyGameSpeed();
	}
	public static void BattleRoomClear()
	{
		// The room serial is kept both here and in Party, so both copies are zeroed together.
		m_RoomSerial = 0;
		m_BattleRoom = null;
		Party.m_BattleRoomSerial = 0;
	}
    
	public static void ShowBattle( bool bShow = true, int nSubState= 0, bool bDestroyImmediately = false )
	{
		// The int sub-state is cast straight to CpUI_Battle.eUIState, so it must be one of that
		// enum's values.
		m_CpUI_Battle = CpUI_Battle.Show( bShow, (CpUI_Battle.eUIState)( nSubState ), bDestroyImmediately );

		// The endless-dungeon panel follows the same bShow only for the endless party-selection
		// sub-state.
		if( nSubState == (int)CpUI_Battle.eUIState.SelectEndlessDungeonParty )
		{
			CpUI_BattleEndless.Show ( bShow );
		}
	}
	public static void ShowStageClear( bool bShow, bool bDestroyImmediately = false )
	{
		if( bShow == false )
		{
			if( m_UI_StageClear == null ) return;
			if( bDestroyImmediately ) Object.Destroy( m_UI_StageClear );
			else
			{
				// The fade to alpha 0 takes 0.3s and the destroy runs at 0.4s, so the fade ends
				// before the object is removed.
				CpTweenCmd.Alpha( m_UI_StageClear, 0.3f, 0f, 0, UITweener.Method.EaseOut, UITweener.Style.Once, false );
				CpTweenCmd.Destroy( m_UI_StageClear, 0.4f, false );
			}
			// The reference is cleared at once, even while the fade is still running, so a later
			// show creates a new instance.
			m_UI_StageClear = null;
		}
		else
		{
			// Showing again while an instance already exists does nothing, and the sound is not
			// replayed.
			if( m_UI_StageClear == null )
			{
				m_UI_StageClear = ResourceMgr.Instantiate( "UI", "StageClear",eLoadType.AssetBundle ); 
				m_UI_StageClear.transform.parent = UIMgr.UINormal.transform;
				m_UI_StageClear.transform.localPosition = new Vector3( 0,0,0 );
				m_UI_StageClear.transform.localScale = new Vector3( 1,1,1 );

				if( User.CurArea != null )
				{
					if( User.CurArea.aStage.Count - 1 >= 0 )
					{
						// When the current stage is the last one in the area, there is no next
						// stage. The next button is hidden and the explore button is moved to x =
						// 0.
						if( m_Stage == User.CurArea.aStage[ User.CurArea.aStage.Count - 1 ] )
						{
							m_UI_StageClear.transform.Find( "button_next" ).gameObject.SetActive( false );
							Transform trButton = m_UI_StageClear.transform.Find( "button_explore" );
							trButton.localPosition = new Vector3( 0, trButton.localPosition.y, trButton.localPosition.z );
						}
					}
				}

				SoundMgr.PlayUIEffectSound("StageClear", 0.2f, 1.0f, -1f, eLoadType.AssetBundle );
			}
		}
	}

	static void ShowBattleMsg()
	{
		eExploreEvent nResult = (eExploreEvent)( m_ExploreRes.nResult );

		// Explore results not listed here show no message.
		switch( nResult )
		{
		case eExploreEvent.Mob_0:	case eExploreEvent.Mob_1:	case eExploreEvent.Mob_2:	case eExploreEvent.Mob_3:
		case eExploreEvent.Arena:
		case eExploreEvent.GuildWar:
			{
				BattleMsg.Show( true, BattleMsg.eType.MeetEnemy, false );
			}
			break;
		case eExploreEvent.Boss:	case eExploreEvent.Wanted:
		case eExploreEvent.Raid:
			{
				BattleMsg.Show( true, BattleMsg.eType.MeetBoss, false );
			}
			break;
		case eExploreEvent.RandomBoss:
			{
				BattleMsg.Show( true, BattleMsg.eType.MeetRandomBoss, false );
			}
			break;
		}
	}
    
	public static byte GetUnitIdx( CUnit unit )
	{
		// 255 marks "no unit" and matches the value m_byAttackTarget is reset to in Leave.
		if( unit == null ) return 255;
		return unit.m_bySerial;
	}
	public static CUnit GetUnitByIdx( byte byIdx )
	{
		return UnitMgr.GetUnit( byIdx );
	}
    
	/// <summary>
	/// Sums m_nCurHealth over the non-null units on one side. Any type other than Ally or Enemy
	/// opens a developer message box and yields 0.
	/// </summary>
	public static int GetTotalCurHp( eUnitType type )
	{
		int nTotalCurHp = 0;
		if( type == eUnitType.Ally )
		{
			int nCnt = UnitMgr.GetAllyCnt();
			for( int i=0; i<nCnt; ++i )
			{
				CUnit tmpUnit = UnitMgr.GetAllyAt( i );
				if( tmpUnit == null ) continue;
				nTotalCurHp += tmpUnit.m_nCurHealth;
			}
		}
		else
		if( type == eUnitType.Enemy )
		{
			int nCnt = UnitMgr.GetEnemyCnt();
			for( int i=0; i<nCnt; ++i )
			{
				CUnit tmpUnit = UnitMgr.GetEnemyAt( i );
				if( tmpUnit == null ) continue;
				nTotalCurHp += tmpUnit.m_nCurHealth;
			}
		}
		else
		{
			MsgBox.Open( eMsgBoxType.Dev, "GetTotalCurHp", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
			return 0;
		}

		return nTotalCurHp;
	}
	/// <summary>
	/// Each unit contributes Ability[9], truncated to int before it is added. Types other than Ally
	/// or Enemy open a developer message box and return 0.
	/// </summary>
	public static int GetTotalMaxHp( eUnitType type )
	{
		int nTotalMaxHp = 0;
		if( type == eUnitType.Ally )
		{
			int nCnt = UnitMgr.GetAllyCnt();
			for( int i=0; i<nCnt; ++i )
			{
				CUnit tmpUnit = UnitMgr.GetAllyAt( i );
				if( tmpUnit == null ) continue;
				nTotalMaxHp += (int)tmpUnit.Ability[9];
			}
		}
		else
		if( type == eUnitType.Enemy )
		{
			int nCnt = UnitMgr.GetEnemyCnt();
			for( int i=0; i<nCnt; ++i )
			{
				CUnit tmpUnit = UnitMgr.GetEnemyAt( i );
				if( tmpUnit == null ) continue;
				nTotalMaxHp += (int)tmpUnit.Ability[9];
			}
		}
		else
		{
			MsgBox.Open( eMsgBoxType.Dev, "GetTotalMaxHp", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
			return 0;
		}

		return nTotalMaxHp;
	}
	
	/////////////////////////////////////////////////////
	// 스테이지 진입 과정 (전투 관련 아님)
	/////////////////////////////////////////////////////

	public static bool ProcEnterStage( int nValue, int nListNumber )
	{
		CpUI_WorldMap.m_bStageToggle = false;
		CpUI_WorldMap.UpdateUI_ToggleLvMenu();
        
		// Looks for the area stage whose code equals StageCode[nValue]. If none matches, m_Stage
		// keeps its previous value.
		for( int i=0; i<User.CurArea.aStage.Count; ++i )
		{
			if( User.CurArea.aStage[i].code != User.CurArea.tbl.StageCode[ nValue ] ) continue;

			if( User.CurArea.aStage[i].bUnlock == false )
			{
				CpUI_WorldMap.m_bBlock = true;
			}
			else
			{
				CpUI_WorldMap.m_bBlock = false;
			}

			m_Stage = User.CurArea.aStage[i];
			
			break;
		}
		if( m_Stage.tbl == null )
		{
			CpDebug.Log( "오류" );
			return false;
		}

		// 스테이지 최고 레벨 보상 처리
		if( m_Stage.m_Data.byLevel >= m_Stage.tbl.nLimitLv && m_Stage.m_Data.wExp >= m_Stage.tbl.nDungeonExp )
		{
			// A false inventory check stops the request before any state is stored.
			if( Party.CheckInvenForStageMaxReward(m_Stage.tbl) == false )
			{
				return false;
			}

			// These are stored for StageMaxUpdateUI, which runs after the reward request.
			m_nListNumber = nListNumber;
			m_nValue = nValue;

			SendStageLvMaxRewardReq();
			return true;
		}

		// Stage UI로 전환
		UIMgr.Show( eUI.World, 1, true, 0 );

		return true;
	}

	public static void StageMaxUpdateUI()
	{
		if( UIMgr.CurUIState == eUI.World )
		{
			if( CpUI_WorldMap.m_This != null )
			{
                // A list number of 0 selects m_StageInfo_0, and any other value selects
                // m_StageInfo_1, both indexed by m_nValue.
                if (m_nListNumber == 0)
				{
					CpUI_WorldMap.m_This.m_StageInfo_0[m_nValue].m_goReward.SetActive(false);
					CpUI_WorldMap.m_This.m_StageInfo_0[m_nValue].m_goStageInfo.SetActive(true);
				}
				else
				{
					CpUI_WorldMap.m_This.m_StageInfo_1[m_nValue].m_goReward.SetActive(false);
					CpUI_WorldMap.m_This.m_StageInfo_1[m_nValue].m_goStageInfo.SetActive(true);
				}

				CpUI_WorldMap.m_This.UpdateUI();
			}

			if( CpUI_TrayUserInfo.m_This != null )
			{
				CpUI_TrayUserInfo.m_This.UpdateUI();
			}
		}
		else
		if( UIMgr.CurUIState == eUI.Battle )
		{
			// In battle, the reward window refreshes itself instead. It assumes CpUI_Reward.m_This
			// exists.
			CpUI_Reward.m_This.UpdateUI_Win_StageMaxLvReward();
		}
	}

	public static bool ProcEnterStage()
	{
		if( m_Stage.tbl == null )
		{
			CpDebug.Log( "오류" );
			return false;
		}

		// 잠금 예외 처리
		if( m_Stage.bUnlock == false )
		{
			// Entering through this path forces the stage to be unlocked and gives it a
			// non-default type before the battle scene loads.
			m_Stage.bUnlock = true;
		}
		if( m_Stage.type == default( CStage.eType ) )
		{
			m_Stage.type = CStage.eType.Default;
		}

		// Battle
		SceneMgr.ChangeScene( eScene.Battle, eUI.Battle, false, 0 );

		return true;
	}

	/// <summary>
	/// These wrappers differ only in the leave type passed to SendLeaveStage, and each returns
	/// true.
	/// </summary>
	public static bool ProcToLobby()
	{
		SendLeaveStage( eStageLeaveType.ToLobby );
		return true;
	}
	public static bool ProcToWorld()
	{
		SendLeaveStage( eStageLeaveType.ToWorld );
		return true;
	}
	public static bool ProcOption_ToWorld()
	{
		SendLeaveStage( eStageLeaveType.Default );
		return true;
	}
	public static bool ProcRadiInfo()
	{
		SendLeaveStage( eStageLeaveType.RaidInfo );
		return true;
	}
	public static bool ProcBattleList()
	{
		SendLeaveStage( eStageLeaveType.BattleList );
		return true;
	}
	public static bool Proc_ToGuildRaid()
	{
		SendLeaveStage( eStageLeaveType.GuildRaid );
		return true;
	}

	public static bool Proc_ToDefenseDungeon()
	{
		SendLeaveStage( eStageLeaveType.DefenseDungeon );
		return true;
	}

	public static bool ProcReenterCurStage()
	{
		// 가방 체크
		if( Party.CheckInvenForEnterStage() == false )
		{
			return false;
		}

		// Cost type 0 compares nSp and type 1 compares nAp, both against nCostSP. Other cost types
		// skip the check.
		switch( m_Stage.tbl.nCostType )
		{
		case 0:
			if( User.data.nSp < m_Stage.tbl.nCostSP )
			{
				// When none of the listed items is held, the purchase box opens; otherwise the use
				// box opens. Either way the stage is not entered.
				if( User.GetItemCount( 238 ) <= 0 && User.GetItemCount( 239 ) <= 0 && User.GetItemCount( 240 ) <= 0
					&& User.GetItemCount( 241 ) <= 0 && User.GetItemCount( 242 ) <= 0 && User.GetItemCount( 243 ) <= 0
					&& User.GetItemCount( 26 ) <= 0 )
				{
					MsgBox.Open( eMsgBoxType.BuySp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
				}
				else
				{
					MsgBox.Open( eMsgBoxType.UseSp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
				}
				return false;
			}
			break;
		case 1:
			if( User.data.nAp < m_Stage.tbl.nCostSP )
			{
				if( User.GetItemCount( 244 ) <= 0 && User.GetItemCount( 245 ) <= 0 && User.GetItemCount( 246 ) <= 0
					&& User.GetItemCount( 247 ) <= 0 && User.GetItemCount( 248 ) <= 0 && User.GetItemCount( 249 ) <= 0
					&& User.GetItemCount( 27 ) <= 0 )
				{
					MsgBox.Open( eMsgBoxType.BuyAp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
				}
				else
				{
					MsgBox.Open( eMsgBoxType.UseAp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
				}
				return false;
			}
			break;
		}

		// The temporary party is built and the friend slot reset before EnterBattle.
		Party.MakeTempParty();
		Party.InitPartyFriend();
		Party.EnterBattle();
		return true;
	}

	public static bool ProcEnterNextStage()
	{
		SendLeaveStage( eStageLeaveType.EnterNextStage );
		return true;
	}

	public static void ProcContinue()
	{
		// Continuing is accepted only on Normal stages. Other types open a developer message box.
		if( m_Stage.tbl == null || m_Stage.tbl.StageType != eStageType.Normal )
		{
			MsgBox.Open( eMsgBoxType.Dev, "SendContinueStageReq", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
			return;
		}
		if( User.data.nGem < 50 )
		{
			MsgBox.Open( eMsgBoxType.OneButton, KW.Get( "STR_Revival00" ), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
			return;
		}
		// The first call, with no box showing, opens a confirm box whose accept command is
		// SC_Continue. The request is only sent by a call made while a message box is showing.
		if( MsgBox.bShow == false )
		{
			MsgBox.Open( eMsgBoxType.TwoButton, KW.Get( "STR_Revival02" ), "default", eCmd.SC_Continue, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
			return;
		}
		
		ApplyGameSpeed();
		SendContinueStageReq();
	}

	/// <summary>
	/// Returns 0 when called outside an endless dungeon, 1 when the next floor's cost cannot be
	/// paid, and 2 once the request has been sent.
	/// </summary>
	public static int ProcEnterNextFloor()
	{
		if( m_Stage.tbl == null || m_Stage.tbl.StageType != eStageType.EndlessDungeon )
		{
			MsgBox.Open( eMsgBoxType.Dev, "ProcEnterNextFloor", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
			return 0;
		}
		
		// 파티 비용 체크
		CStageData NextStage = EndlessDungeonTbl.GetData( (ushort)(m_Stage.tbl.wIdx + 1) );
		CStageData tblReqStage = StageTbl.GetData( NextStage.strReqStage );
		switch( NextStage.nCostType )
		{
		case 0:
			if( User.data.nSp < NextStage.nCostSP )
			{
				// When short on cost after a boss floor, the buy or use box opens as in
				// ProcReenterCurStage. After other floors, a one-button box whose command is
				// ToLobby opens.
				if( m_Stage != null && m_Stage.tbl != null && m_Stage.tbl.bossType == eBossType.Boss )
				{
					if( User.GetItemCount( 238 ) <= 0 && User.GetItemCount( 239 ) <= 0 && User.GetItemCount( 240 ) <= 0
						&& User.GetItemCount( 241 ) <= 0 && User.GetItemCount( 242 ) <= 0 && User.GetItemCount( 243 ) <= 0
						&& User.GetItemCount( 26 ) <= 0 )
					{
						MsgBox.Open( eMsgBoxType.BuySp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
					}
					else
					{
						MsgBox.Open( eMsgBoxType.UseSp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
					}
				}
				else
				{
					MsgBox.Open( eMsgBoxType.OneButton, "전투력이 부족하여 \n로비로 돌아갑니다.", "default", eCmd.ToLobby, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
				}
				return 1;
			}
			break;
		case 1:
			if( User.data.nAp < NextStage.nCostSP )
			{
				if( m_Stage != null && m_Stage.tbl != null && m_Stage.tbl.bossType == eBossType.Boss )
				{
					if( User.GetItemCount( 244 ) <= 0 && User.GetItemCount( 245 ) <= 0 && User.GetItemCount( 246 ) <= 0
						&& User.GetItemCount( 247 ) <= 0 && User.GetItemCount( 248 ) <= 0 && User.GetItemCount( 249 ) <= 0
						&& User.GetItemCount( 27 ) <= 0 )
					{
						MsgBox.Open( eMsgBoxType.BuyAp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
					}
					else
					{
						MsgBox.Open( eMsgBoxType.UseAp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
					}
				}
				else
				{
					MsgBox.Open( eMsgBoxType.OneButton, "전투력이 부족하여 \n로비로 돌아갑니다.", "default", eCmd.ToLobby, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
				}
				return 1;
			}
			break;
		}
		
		// The reward screen's coroutine is stopped before the request is sent.
		CpUI_Reward.StopEnterNextFloorCoroutine();
		SendEnterNextFloorReq();
		return 2;
	}

	public static bool SendEnterStage( int nValue )
	{
		if( User.CurArea != null )
		{
			for( int i=0; i<User.CurArea.aStage.Count; ++i )
			{
				// For these four types the loop breaks on its first pass, so m_Stage and the area
				// code stay unchanged. The checks use the current m_Stage's type, not the matched
				// one.
				if( m_Stage.tbl.StageType == eStageType.EventDungeon )
				{
					break;
				}
				if( m_Stage.tbl.StageType == eStageType.GuildRaid )
				{
					break;
				}
				if( m_Stage.tbl.StageType == eStageType.DefenseDungeon )
				{
					break;
				}
				if( m_Stage.tbl.StageType == eStageType.RealTimeRaid )
				{
					break;
				}
				if( User.CurArea.aStage[i].code != User.CurArea.tbl.StageCode[ nValue ] ) continue;
				
				m_strStageCode = string.Empty;
				// Labyrinth stages keep their previous area code, and trial-tower stages keep the
				// current m_Stage rather than taking the area entry.
				if( m_Stage.tbl.StageType != eStageType.Labyrinth )
				{
					m_strAreaCode = User.CurArea.code;
				}

				if( m_Stage.tbl.StageType != eStageType.TrialTower )
				{
					m_Stage = User.CurArea.aStage[i];
				}

				break;
			}
		}
		if( m_Stage.tbl.StageType == eStageType.TrialTower )
		{
			// Trial-tower entry is checked locally, and a failed check returns false before any
			// request is sent.
			bool bCheck = TrialTower.TrialEnterCheck( m_Stage.tbl );
			if( bCheck == false )
			{
				MsgBox.Open( eMsgBoxType.OneButton, KW.Get( "STR_MSG_TRIALTOWER02" ), 
					"default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT );
				return false;
			}
		}
		if( m_Stage == null || m_Stage.tbl == null )
		{
			CpDebug.Log( "오류" );
			return false;
		}
		// Entering from the map always passes true, which allows the friend reward flag to be set.
		return SendEnterStage( true );
	}

	public static bool SendEnterStage( bool bNewFriend )
	{
		ENTER_STAGE_REQ_C_TO_S req = new ENTER_STAGE_REQ_C_TO_S( true );
		req.wStageIdx = m_Stage.tbl.wIdx;
		req.byStageType = (byte)( m_Stage.tbl.StageType );
        req.UnitSerial = Party.m_UnitPrevSerial;
        
        switch( m_Stage.tbl.StageType )
        {
        case eStageType.Wanted:
            if( WantedSys.m_WantedTbl != null )
            {
            	req.wWantedIdx = (ushort)WantedSys.m_WantedTbl.nIdx;
            }
            break;
        case eStageType.BattleArena:
			// The target name is set only when the enemy index is 0, 1 or 2.
			if( BattleArena.m_nEnemyIdx >= 0 && BattleArena.m_nEnemyIdx < 3 )
			{
				req.szTargetUserName = BattleArena.m_aEnemy[ BattleArena.m_nEnemyIdx ].strName;
			}
			// Set counters and statistics are zeroed before each arena entry, so results from
			// earlier matches do not carry over.
			BattleArena.m_byBA_WinNeedSetCnt	= 0;
            BattleArena.m_byBA_CurSet			= 0;
            BattleArena.m_byBA_AllyWinSetCnt	= 0;
            BattleArena.m_byBA_EnemyWinSetCnt	= 0;
            BattleArena.m_byBA_AllyPartyIdx		= 0;
            BattleArena.m_byBA_EnemyPartyIdx	= 0;
            Statistics.Init();
            break;
			
		case eStageType.GuildWar:
			req.szTargetUserName				= Guild.m_strEnemyName;

			Guild.m_byGW_WinNeedSetCnt			= 0;
			Guild.m_byGW_CurSet					= 0;
			Guild.m_byGW_AllyWinSetCnt			= 0;
			Guild.m_byGW_EnemyWinSetCnt			= 0;
			Guild.m_byGW_AllyPartyIdx			= 0;
			Guild.m_byGW_EnemyPartyIdx			= 0;
			Statistics.Init();
			break;
			
		case eStageType.Labyrinth:
			req.byLabyrinthArea			= (byte)Labyrinth.m_nCurDungeonType;
			req.byLabyrinthFloor		= (byte)Labyrinth.m_nCurFloor;
			break;

		case eStageType.DefenseDungeon:
		{
			// All five regen points are recreated. Their positions, cool times and counts come
			// from the regen table of the first mob info entry.
			for( int i=0 ; i < 5; ++i )
			{
				m_RegenPoint[i] = new CRegenPoint();
			}

			CMobRegenData regenTbl = MobRegenTbl.GetData( m_Stage.tbl.aMobInfo[0].strMobRegenCode );
			// A missing regen table returns false, and no request is sent.
			if( regenTbl == null ) return false;

			for( int i=0 ; i < 5; ++i )
			{
				if( m_RegenPoint[i] == null ) return false;
				
				Vector3 vPos = new Vector3(	regenTbl.aRegenInfo[i].fPositionX, regenTbl.aRegenInfo[i].fPositionY, regenTbl.aRegenInfo[i].fPositionZ );
				m_RegenPoint[i].RegenPointSet(vPos, regenTbl.aRegenInfo[i].fCoolTime, regenTbl.aRegenInfo[i].nRegenCnt);
				m_fCoolTime[i]	= 0;
				m_RegenPoint[i].m_bEndRegen = false;
			}
		
			DefenseDungeon.InitDefenseSkillCoolTime();
			m_vDefenseCameraSet = Vector3.zero;
			break;
		}
		}

		switch( m_Stage.tbl.StageType )
        {
        case eStageType.Normal:
		case eStageType.Labyrinth:
		case eStageType.Raid:
		case eStageType.Wanted:
		case eStageType.HallOfHeroes:
        case eStageType.EventDungeon:
            bool bPartyFriend = false;
            CPartyInfo.CParty tmpParty = null;
            // Of the cases below, only Raid (party 4) and the default case (party 0) can be
            // reached from the outer case list.
            switch( m_Stage.tbl.StageType )
			{
			case eStageType.BattleArena:
				tmpParty = User.aParty[2].CurParty;
				break;
			case eStageType.GuildWar:
				tmpParty = User.aParty[2].CurParty;
				break;
			case eStageType.EndlessDungeon:
				tmpParty = User.aParty[1].CurParty;
				break;
			case eStageType.Raid:
				tmpParty = User.aParty[4].CurParty;
				break;
			default:
				tmpParty = User.aParty[0].CurParty;
                break;
			}
            if( tmpParty != null )
            {
                for( int i=0; i<6; ++i )
                {
                	// A slot counts as the friend slot when it has no unit of its own, is flagged
                	// bFriend, and User.PartyFriendUnit is valid.
                	if( tmpParty[i].unit == null && tmpParty[i].bFriend == true && User.PartyFriendUnit.IsValid() == true )
                	{
                		bPartyFriend = true;
                		break;
                	}
                }
            }
            if( bPartyFriend == true )
            {
				// The friend's name is always sent when a friend slot is present, but the reward
				// flag only when bNewFriend is true.
				if( bNewFriend )
				{
					req.byFriendReward		= 1;
				}
				req.szFriendName			= User.PartyFriendID;
			}
            break;
		default:
			// Stage types not listed above have their party friend reset before entry.
			Party.InitPartyFriend();
		    break;
		}

        Net.Send( LINE.GAME, MSGT.EXPLORE, 1, req );
        m_eMode = eMode.Normal;

        // The battle-room serials are zeroed after the request is sent, so each entry starts
        // without a room.
        BattleRoomClear();

        return true;
	}
}
