/*
 * Holds the static reward results of a battle or quest and drives the reward screen. Init must run
 * once before InitReward because it creates the six REWARD slots that InitReward only resets.
 * Begin records the result type and opens the quest-style or standard reward UI for it, and End
 * closes the matching UI and resets the type. Button_Combine turns a reward-screen button into a
 * command and may end the screen.
 */
using UnityEngine;
using NETWORK.Protocol;

public class RewardSys
{
	public static eType m_eType;
	public static int m_nExp;
	public static int m_nGold;
	public static int m_nHCoin;
	public static int m_nGp;
	public static int m_nKWScore;
	public static byte m_byClearRank;
	public static int m_nAccuGold;
	public static int[] m_aValue = new int[5];
	public static bool m_bLvUp;
	public static bool m_bLobbyEvent;
	public static eCmd m_Cmd;
	public static string m_uiCmd;

	public static REWARD[] m_aReward; 

	public enum eButton
	{
		Explore,
		Next,
		Lobby,
		MoveArea,
		BattleRecord,
		NextFloor,
		Continue,
		GuildRaid,
		DefenseDungeon,

		CNT
	}

	public enum eType
	{
		Win,
		Lose,
		End,
		BattleArena_Win,
		BattleArena_Lose,
		EndlessWin,
		EndlessLose,
		Quest,
		StageLvMax,
		Reward,
		GuildRaid,
		GuildWar_Win,
		GuildWar_Lose,
		HallOfHeros_Win,
		HallOfHeros_Lose,
		Mission_Page,
		Mission_Stage,
		RealRaid_Lose,

		CNT
	}

	public static void Init()
	{
		// Six slots; both init methods assume this count.
		m_aReward = new REWARD[6];

		for(int ii = 0; ii < 6; ++ii)
		{
			m_aReward[ii] = new REWARD( true );
		}

		m_nExp = 0;
		m_nGold = 0;
		m_nHCoin = 0;
		m_nGp = 0;
		m_nKWScore = 0;
		m_byClearRank = 0;
		m_nAccuGold = 0;
	}

	/// <summary>
	/// Unlike Init, leaves m_byClearRank and m_nAccuGold untouched.
	/// </summary>
	public static void InitReward()
	{
		for(int ii = 0; ii < 6; ++ii)
		{
			m_aReward[ii].Init();
		}

		m_nExp = 0;
		m_nGold = 0;
		m_nHCoin = 0;
		m_nGp = 0;
		m_nKWScore = 0;
	}

	public static void Begin( eType type )
	{
		m_eType = type;

		switch( m_eType )
		{
		case eType.StageLvMax:
		case eType.Reward:
			CpUI_Reward_Quest.Begin( m_eType );
			break;

		case eType.Quest:
			CpUI_Reward_Quest.Begin( m_eType );

			// Starts the fourth quest reward tutorial step only when the first three are done and
			// it has not been done yet.
			if( !Tutorial.CheckTutorial( eTutorial_0.Quest_Reward_3 ) &&
				Tutorial.CheckTutorial( eTutorial_0.Quest_Reward_0 ) && Tutorial.CheckTutorial( eTutorial_0.Quest_Reward_1 ) && Tutorial.CheckTutorial( eTutorial_0.Quest_Reward_2 ) )
			{
				Tutorial.StartTutorial( eTutorial_0.Quest_Reward_3 );
			}
			break;

		case eType.Mission_Page:
		case eType.Mission_Stage:
			CpUI_Reward_Quest.Begin( m_eType );
			break;

		default:
			CpUI_Reward.Begin( m_eType );
			break;
		}
	}

	public static void End()
	{
		switch( m_eType )
		{
		case eType.StageLvMax:
		case eType.Reward:
			CpUI_Reward_Quest.End();
			break;

		case eType.Quest:
		case eType.Mission_Page:
		case eType.Mission_Stage:
			CpUI_Reward_Quest.End();

			// Only Quest results reopen the quest window, and only if it is still showing, keeping
			// its current state.
			if( CpUI_Quest.IsShow() && m_eType == eType.Quest )
			{
				CpUI_Quest.Show( true, (int)CpUI_Quest.m_UIState, false );
			}

			break;

		default:
			CpUI_Reward.End();
			break;
		}

		// CNT marks that no reward screen is open.
		m_eType = eType.CNT;
	}

	public static void Button_Combine( int nType, int nValue )
	{
		// The first pass only records the command for the button; m_uiCmd matches the enum name
		// except for the fallback, which stores ToLobby.
		switch( (eButton)nType )
		{
		case eButton.Explore:
			m_uiCmd = "SC_ExploreContinue";
			m_Cmd = eCmd.SC_ExploreContinue;
			break;

		case eButton.Next:
			m_uiCmd = "SC_GoToNextStage";
			m_Cmd = eCmd.SC_GoToNextStage;
			break;
		
		case eButton.Lobby:
			m_uiCmd = "SC_ToLobby";
			m_Cmd = eCmd.SC_ToLobby;
			break;
		
		case eButton.MoveArea:
			m_uiCmd = "SC_ToWorld";
			m_Cmd = eCmd.SC_ToWorld;
			break;

		case eButton.BattleRecord:
			m_uiCmd = "SC_BattleList";
			m_Cmd = eCmd.SC_BattleList;
			break;

		case eButton.NextFloor:
			m_uiCmd = "SC_GoToNextFloor";
			m_Cmd = eCmd.SC_GoToNextFloor;
			break;

		case eButton.Continue:
			m_uiCmd = "SC_Continue";
			m_Cmd = eCmd.SC_Continue;
			break;

		case eButton.GuildRaid:
			m_uiCmd = "SC_ToGuildRaid";
			m_Cmd = eCmd.SC_ToGuildRaid;
			break;
			
		case eButton.DefenseDungeon:
			m_uiCmd = "DD_Open";
			m_Cmd = eCmd.DD_Open;
			break;			

		default:
			m_uiCmd = "ToLobby";
			m_Cmd = eCmd.ToLobby;
			break;
		}

		// When a story quest is running and its completion dialogue starts, the screen closes
		// without sending the button's command.
		if( Quest.CheckStoryQuestIng() )
		{
			if( Quest.ProcQuestMentStart( Quest.eMentType.Complete ) )
			{
				End();
				return;
			}
		}

		// The second pass sends the command. Explore and NextFloor stop early when the stage call
		// says so, and Continue, GuildRaid and DefenseDungeon return without End, leaving the
		// reward screen open; the rest fall through to End.
		switch( (eButton)nType )
		{
		case eButton.Explore:
			if( !Stage.ProcReenterCurStage() )
			{
				return;
			}
			break;

		case eButton.Next:
			CpCmd.Cmd_SC_GoToNextStage();
			break;
		
		case eButton.Lobby:
			CpCmd.Cmd_SC_ToLobby();
			break;
		
		case eButton.MoveArea:
			CpCmd.Cmd_SC_ToWorld();
			break;

		case eButton.BattleRecord:
			CpCmd.Cmd_SC_BattleList( 0 );
			break;

		case eButton.NextFloor:

			// Result 0 goes to the lobby and then ends the screen, 1 returns at once, and any
			// other value just ends the screen.
			switch( Stage.ProcEnterNextFloor() )
			{
			case 0:
				CpCmd.Cmd_ToLobby();
				break;
			case 1:
				return;
			}
			break;

		case eButton.Continue:
			CpCmd.Cmd_SC_Continue();
			return;

		case eButton.GuildRaid:
			CpCmd.Cmd_SC_ToGuildRaid();
			return;
			
		case eButton.DefenseDungeon:
			CpCmd.Cmd_DD_Open();
			return;			

		default:
			CpCmd.Cmd_ToLobby();
			break;
		}

		End();
	}
}
