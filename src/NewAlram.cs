/*
 * Computes the "new" indicator flags for lobby menus and tabs. Each Update_ method recomputes one
 * cached static flag from User data, PlayerPrefs or another UI class, and each Get_ wrapper runs
 * its Update_ first so it returns a fresh value. Get_AllQuickAlram only combines cached flags, so
 * it reflects whenever those Update_ methods last ran. Note and arena checks compare server
 * timestamps with check times stored as strings in PlayerPrefs, under keys prefixed by the
 * player's prefs ID.
 */
using UnityEngine;
using LitJson;
using NETWORK;
using NETWORK.Protocol;

public class NewAlram : IgnoreTimeScale
{
	/// <summary>
	/// Key suffixes; they are appended to User.PlayerPrefsID so each account keeps its own stored
	/// check times.
	/// </summary>
	static string LAST_NOTE_CHECK = "LAST_NOTE_CHECK";
	static string LAST_BATTLE_ARENA = "LAST_BATTLE_ARENA";

	/// <summary>
	/// Cached flags, each written only by its own Update_ method (the arena flag by
	/// Update_BattleArenaLastTime). m_bGuild and m_bRefreshStore have no property and are read
	/// through their Get_ methods.
	/// </summary>
	static bool		m_bNormalQuest	= false;
	static bool		m_bEventQuest	= false;

	static bool		m_bItem			= false;
	static bool		m_bHero			= false;
	static bool		m_bMail			= false;
	static bool		m_bFriend		= false;
	static bool		m_bSoulScroll	= false;

	static bool		m_bBattleArena	= false;
	
	static bool		m_bWanted		= false;
	static bool		m_bHallOfHeroes = false;
	static bool		m_bRaid			= false;
	static bool		m_bShop			= false;
	static bool		m_bEndlessDungeon = false;
	static bool		m_bTrialTower	= false;
	static bool		m_bGuild		= false;
	static bool		m_bRefreshStore	= false;

	public static bool QuickQuest { get { return m_bNormalQuest; } }
	public static bool EventQuest { get { return m_bEventQuest; } }
	
	public static bool QuickItem { get { return m_bItem; } }
	public static bool QuickHero { get { return m_bHero; } }
	public static bool QuickMail { get { return m_bMail; } }
	public static bool QuickFriend { get { return m_bFriend; } }
	public static bool QuickSoulScroll { get { return m_bSoulScroll; } }

	public static bool BattleArena { get { return m_bBattleArena; } }
	
	public static bool Wanted { get { return m_bWanted; } }
	public static bool HallOfHeroes { get { return m_bHallOfHeroes; } }
	public static bool Raid { get { return m_bRaid; } }
	public static bool Shop { get { return m_bShop; } }
	public static bool EndlessDungeon { get { return m_bEndlessDungeon; } }
	public static bool TrialTower { get { return m_bTrialTower; } }
	
	/// <summary>
	/// Sets the flag when any quest in the Story, EventClear, Daily, Weekly, LvUpPack_0 or
	/// Mission_0 lists is in the Reward state. Null lists and null entries are skipped.
	/// </summary>
	public static void Update_NormalQuestAlram()
	{
		bool bNew		= false;
		
		for( byte index = 0; index < User.QuestInfo.Length; ++index )
		{
			if( User.QuestInfo[index] == null ) continue;
			
			switch( index )
			{
			case (int)eQuestType.Story :
			case (int)eQuestType.EventClear :
			case (int)eQuestType.Daily :
			case (int)eQuestType.Weekly :
			case (int)eQuestType.LvUpPack_0 :
			case (int)eQuestType.Mission_0 :
				
				for( int j=0; j < User.QuestInfo[index].Count; ++j )
				{
					if( User.QuestInfo[index][j] == null ) continue;
					
					if( User.QuestInfo[index][j].m_Data.byState == (int)eQuestState.Reward )
					{
						bNew = true;
						// This break leaves only the inner loop, the next one leaves the switch,
						// and the bNew check below ends the outer scan.
						break;
					}
				}
				break;
			}
			
			
			if( bNew ) break;
		}
		
		m_bNormalQuest = bNew;
	}

	/// <summary>
	/// Same scan as Update_NormalQuestAlram, limited to the Event_0, Event_1 and Event_2 lists.
	/// </summary>
	public static void Update_EventQuestAlram()
	{
		bool bNew		= false;
		
		for( byte index = 0; index < User.QuestInfo.Length; ++index )
		{
			if( User.QuestInfo[index] == null ) continue;
			
			switch( index )
			{
			case (int)eQuestType.Event_0 :
			case (int)eQuestType.Event_1 :
			case (int)eQuestType.Event_2 :
				
				for( int j=0; j < User.QuestInfo[index].Count; ++j )
				{
					if( User.QuestInfo[index][j] == null ) continue;
					
					if( User.QuestInfo[index][j].m_Data.byState == (int)eQuestState.Reward )
					{
						bNew = true;
						break;
					}
				}
				break;
			}


			if( bNew ) break;
		}
		
		m_bEventQuest = bNew;
	}

	public static void Update_AllFriendAlram()
	{
		bool bNew = false;
		if (User.FriendAcceptList.Count > 0)
		{
            bNew = true;
		}
        m_bFriend = bNew;
	}
	
	/// <summary>
	/// The mail flag is true when there is any gift, or when the first note in NoteList is later
	/// than the stored check time. With no stored time, that note counts as new.
	/// </summary>
	public static void Update_AllMailAlram()
	{
        bool bNew = false;
		if (User.NoteList.Count > 0)
		{
			long note_date = User.NoteList[0].date;
			
			// Reads the note date as seconds from 1970-01-01 09:00, so 3600 gives 1970-01-01
			// 10:00. It is then compared with the locally stored check time.
			System.DateTime date_last_note = new System.DateTime(1970,1,1,9,0,0).AddSeconds(note_date);
			
			if( PlayerPrefs.HasKey( User.PlayerPrefsID + LAST_NOTE_CHECK ) &&
			   PlayerPrefs.GetString( User.PlayerPrefsID + LAST_NOTE_CHECK ) != string.Empty )
			{
				System.DateTime	tmp = new System.DateTime();
				string time = PlayerPrefs.GetString( User.PlayerPrefsID + LAST_NOTE_CHECK );
				
				// If the stored string does not parse, the method returns with the flag false, and
				// gifts are not counted in that case.
				if( !System.DateTime.TryParse( time, out tmp ) )
				{
					m_bMail	= bNew;
					return;
				}
				
				if( date_last_note > tmp )
				{
                    bNew = true;
				}
			}
			else
			{
                bNew = true;
			}
		}
		
		if( User.GiftList.Count > 0 )
		{
            bNew = true;
		}

        m_bMail = bNew;
	}
	
    /// <summary>
    /// Scans items, cards, essences, pieces, medals and soul stones in that order. The first valid
    /// entry whose serial DB.IsNew reports sets the flag and ends the scan.
    /// </summary>
    public static void Update_AllItemAlram()
    {
        m_bItem = false;
        for (int i = 0; i < User.Item.Count; i++)
        {
            if (User.Item[i].IsValid() == false)
                continue;

            if (DB.IsNew(User.Item[i].m_Data.Serial.ToString()))
            {
                m_bItem = true;
                return;
            }
        }

        for (int i = 0; i < User.Card.Count; i++)
        {
            if (User.Card[i].IsValid() == false)
                continue;

            if (DB.IsNew(User.Card[i].m_Data.Serial.ToString()))
            {
                m_bItem = true;
                return;
            }
        }

        for (int i = 0; i < User.Essence.Count; i++)
        {
            if (User.Essence[i].IsValid() == false)
                continue;

            if (DB.IsNew(User.Essence[i].m_Data.Serial.ToString()))
            {
                m_bItem = true;
                return;
            }
        }

        for (int i = 0; i < User.Piece.Count; i++)
        {
            if (User.Piece[i].IsValid() == false)
                continue;

            if (DB.IsNew(User.Piece[i].m_Data.Serial.ToString()))
            {
                m_bItem = true;
                return;
            }
        }

        for (int i = 0; i < User.Medal.Count; i++)
        {
            if (User.Medal[i].IsValid() == false)
                continue;

            if (DB.IsNew(User.Medal[i].m_Data.Serial.ToString()))
            {
                m_bItem = true;
                return;
            }
        }

        for (int i = 0; i < User.SoulStone.Count; i++)
        {
            if (User.SoulStone[i].IsValid() == false)
                continue;

            if (DB.IsNew(User.SoulStone[i].m_Data.Serial.ToString()))
            {
                m_bItem = true;
                return;
            }
        }

    }

    public static void Update_AllUnitAlram()
    {
        m_bHero = false;

        CUnitInfo _Unit = null;
        // Checks unit slots 0 to 149 through GetUnitAt, skipping empty or invalid slots.
        for (int i = 0; i < 150; ++i)
        {
            _Unit = User.GetUnitAt(i);

            if(_Unit == null || _Unit.IsValid() == false) continue;

            if (DB.IsNew(_Unit.data.Serial.ToString()))
            {
                m_bHero = true;
                return;
            }
        }
    }

	public static void Update_SoulScrollAlram()
	{
		m_bSoulScroll = TooltipSoulScroll.UpdateNewAlram();
	}



	public static bool Get_AllNormalQuestAlram()
	{
		Update_NormalQuestAlram();
		return QuickQuest;
	}
	public static bool Get_AllEventQuestAlram()
	{
		Update_EventQuestAlram();
		return EventQuest;
	}

	/// <summary>
	/// Combines only the cached friend, hero, item, mail and normal quest flags, without
	/// recomputing any of them.
	/// </summary>
	public static bool Get_AllQuickAlram()
	{
		bool bReturn = false;
		
		if( m_bFriend || m_bHero || m_bItem || m_bMail || m_bNormalQuest ) bReturn = true;
		
		return bReturn;
	}
	
	public static void Update_LobbyStoreAlram()
	{
        m_bShop = Store.EnableFreeItem();
	}

	public static void Update_LobbyHeroesAlram()
	{
		bool bNew = false;
		
		if( User.BattleRoomList.Count > 0 )
			bNew = true;
		
		m_bHallOfHeroes = bNew;
	}
	
	public static void Update_LobbyWantedAlram()
	{
		bool bNew = false;
		
		if( User.data.byWantedCnt > 0 )
			bNew = true;
		
		m_bWanted = bNew;
	}
	
	public static void Update_LobbyRaidAlram()
	{
		bool bNew = false;
		
		// Only the first raid entry is checked, and only a reward state of exactly 1 counts.
		if( User.aRaid[0].byRewardState == 1 )
			bNew = true;
		
		m_bRaid = bNew;
	}
	
	public static void Update_LobbyEndlessAlram()
	{
		bool bNew = false;
		
		if( User.EndlessDungeon.byRewardState == 1 )
			bNew = true;
		
		m_bEndlessDungeon = bNew;
	}

	public static void Update_LobbyTrialAlram()
	{
		bool bNew = false;
		
		if( User.data.byTrialtower_NCnt > 0 )
			bNew = true;
		
		m_bTrialTower = bNew;
	}

	public static void Update_GuildAlram()
	{
		bool bNew = false;
		
		// True when any of the four guild alarms (manage, raid, skill, war) is set.
		if( CpUI_LobbyGuild.m_bAlarmManage ||
			CpUI_LobbyGuild.m_bAlarmRaid ||
			CpUI_LobbyGuild.m_bAlarmSkill ||
			CpUI_LobbyGuild.m_bAlarmWar )
			bNew = true;
		
		m_bGuild = bNew;
	}

	public static void Update_RefreshStoreAlram()
	{
		m_bRefreshStore = RefreshStore.RefreshStoreAlram();
	}

	/// <summary>
	/// Get Alram
	/// </summary>

	public static bool Get_TabQuestAlram( eQuestType questType)
	{
		// Not cached. The list for questType must be non-null, since its Count is read directly;
		// null entries inside it are skipped.
		bool bReturn = false;

        for (int i = 0; i < User.QuestInfo[(int)questType].Count; ++i)
        {
            if (User.QuestInfo[(int)questType][i] == null)
                continue;

			if( User.QuestInfo[(int)questType][i].m_Data.byState == (int)eQuestState.Reward )
            {
				bReturn = true;
				break;
			}
		}

		return bReturn;
	}
	
	public static bool Get_TabFriendAlram()
	{
		return Get_AllFriendAlram();
	}
	
	public static bool Get_TabGiftAlram()
	{
		bool bReturn = false;
		
		if( User.GiftList.Count > 0 )
			bReturn = true;
		
		return bReturn;
	}
	
	public static bool Get_TabNoteAlram()
	{
		bool bReturn = false;
		
		// Note part of the mail check, without gifts. Unlike Update_AllMailAlram, a stored but
		// empty string fails TryParse here and gives false, instead of true.
		if( User.NoteList.Count < 1 ) return bReturn;
		
		long noteDate = User.NoteList[0].date;

		System.DateTime oNote = new System.DateTime(1970,1,1,9,0,0).AddSeconds(noteDate);

		if( PlayerPrefs.HasKey( User.PlayerPrefsID + LAST_NOTE_CHECK ) )
		{
			System.DateTime	tmp = new System.DateTime();
			string time = PlayerPrefs.GetString( User.PlayerPrefsID + LAST_NOTE_CHECK );
			
			if( !System.DateTime.TryParse( time, out tmp ) ) return bReturn;
			
			if( oNote > tmp ) bReturn = true;
		}
		else
			bReturn = true;
		
		return bReturn;
	}

	public static bool Get_TabEndlessAlram()
	{
		Update_LobbyEndlessAlram();
		return EndlessDungeon;
	}
	
	public static bool Get_TabRaidAlram()
	{
		Update_LobbyRaidAlram();
		return Raid;
	}
	
	/// <summary>
	/// Skips serial 0, invalid entries and essences, which the essence tab counts. The loop stops
	/// at the first new serial, so the result is false only when none is new.
	/// </summary>
	public static bool Get_TabInvenItem()
	{
        bool bNew = false;
        for (int i = 0; i < User.Item.Count; ++i)
        {
            if (User.Item[i].m_Data.Serial == 0)
                continue;

            if (User.Item[i].IsValid() == false)
                continue;

            if (User.Item[i].m_Tbl.itemType == eItemType.Essence)
                continue;

            bNew = DB.IsNew(User.Item[i].m_Data.Serial.ToString());

            if (bNew)
                break;
        }
		return bNew;
	}

	/// <summary>
	/// Cards, and pieces below, are filtered only by serial 0, with no validity or table check.
	/// </summary>
	public static bool Get_TabInvenCard()
	{
        bool bNew = false;
        for (int i = 0; i < User.Card.Count; ++i)
        {
            if (User.Card[i].m_Data.Serial == 0)
                continue;

            bNew = DB.IsNew(User.Card[i].m_Data.Serial.ToString());

            if (bNew)
                break;
        }
		return bNew;
	}

	public static bool Get_TabInvenPiece()
	{
        bool bNew = false;
        for (int i = 0; i < User.Piece.Count; ++i)
        {
            if (User.Piece[i].m_Data.Serial == 0)
                continue;

            bNew = DB.IsNew(User.Piece[i].m_Data.Serial.ToString());

            if (bNew)
                break;
        }
		return bNew;
	}

	public static bool Get_TabInvenEssence()
	{
        bool bNew = false;
        // Essences, medals and soul stones also need a table whose itemType matches the tab.
        for (int i = 0; i < User.Essence.Count; ++i)
        {
            if (User.Essence[i].m_Data.Serial == 0)
                continue;

            if (User.Essence[i].m_Tbl == null)
                continue;

            if (User.Essence[i].m_Tbl.itemType != eItemType.Essence)
                continue;

            bNew = DB.IsNew(User.Essence[i].m_Data.Serial.ToString());

            if (bNew)
                break;
        }
		return bNew;
	}

	public static bool Get_TabInvenMedal()
	{
        bool bNew = false;
        for (int i = 0; i < User.Medal.Count; ++i)
        {
            if (User.Medal[i].m_Data.Serial == 0)
                continue;
            if (User.Medal[i].m_Tbl == null)
                continue;
            if (User.Medal[i].m_Tbl.itemType != eItemType.Medal)
                continue;

            bNew = DB.IsNew(User.Medal[i].m_Data.Serial.ToString());

            if (bNew)
                break;
        }
		return bNew;
	}

	public static bool Get_TabInvenSoulStone()
	{
		bool bNew = false;
		for (int i = 0; i < User.SoulStone.Count; ++i)
		{
			if (User.SoulStone[i].m_Data.Serial == 0)
				continue;
			if (User.SoulStone[i].m_Tbl == null)
				continue;
			if (User.SoulStone[i].m_Tbl.itemType != eItemType.SoulStone)
				continue;
			
			bNew = DB.IsNew(User.SoulStone[i].m_Data.Serial.ToString());
			
			if (bNew)
				break;
		}
		return bNew;
	}

	public static bool Get_AllFriendAlram()
	{	
		Update_AllFriendAlram();
        return QuickFriend;
	}
	
	public static bool Get_AllMailAlram()
	{
		Update_AllMailAlram();
		return QuickMail;
	}
	
	public static bool Get_AllItemAlram()
	{
		Update_AllItemAlram();
		return QuickItem;
	}
	
	public static bool Get_AllUnitAlram()
	{
		Update_AllUnitAlram();
        return QuickHero;
	}

	/// <summary>
	/// Only the first quest of the Mission_0, Event_0, Event_1 and Event_2 lists is checked. The
	/// Length check guards the list index, but a non-empty list must have a non-null first entry.
	/// </summary>
	public static bool Get_MissionAlram()
	{
		if( User.QuestInfo.Length > (int)eQuestType.Mission_0 )
			if( User.QuestInfo[(int)eQuestType.Mission_0].Count > 0 )
				if( User.QuestInfo[(int)eQuestType.Mission_0][0].m_Data.byState == (int)eQuestState.Reward )
				{
					return true;
				}

		if( User.QuestInfo.Length > (int)eQuestType.Event_0 )
			if( User.QuestInfo[(int)eQuestType.Event_0].Count > 0 )
				if( User.QuestInfo[(int)eQuestType.Event_0][0].m_Data.byState == (int)eQuestState.Reward )
				{
					return true;
				}

		if( User.QuestInfo.Length > (int)eQuestType.Event_1 )
			if( User.QuestInfo[(int)eQuestType.Event_1].Count > 0 )
				if( User.QuestInfo[(int)eQuestType.Event_1][0].m_Data.byState == (int)eQuestState.Reward )
				{
					return true;
				}

		if( User.QuestInfo.Length > (int)eQuestType.Event_2 )
			if( User.QuestInfo[(int)eQuestType.Event_2].Count > 0 )
				if( User.QuestInfo[(int)eQuestType.Event_2][0].m_Data.byState == (int)eQuestState.Reward )
				{
					return true;
				}


		return false;
	}
	
	public static void Set_NoteLastCheckTime()
	{
		// Stored with the default ToString and read back with DateTime.TryParse, so both rely on
		// the same current culture.
		System.DateTime oNow	= System.DateTime.Now;
		
		PlayerPrefs.SetString( User.PlayerPrefsID + LAST_NOTE_CHECK, oNow.ToString() );
	}
	
	/// <summary>
	/// Sets the arena flag when the last battle is newer than the stored check time, or when no
	/// check time is stored.
	/// </summary>
	public static void Update_BattleArenaLastTime( long tLastBattle = 0 )
	{
		System.DateTime oNow	= System.DateTime.Now;
		
		System.DateTime oBattle = new System.DateTime(1970,1,1,9,0,0).AddSeconds(tLastBattle);
		
		// A battle time of 0 or less, or one more than 24 hours before now, resets the stored
		// check time to now and clears the flag.
		if( tLastBattle <= 0 || oBattle.Ticks < System.DateTime.Now.AddDays(-1).Ticks )
		{
			PlayerPrefs.SetString( User.PlayerPrefsID + LAST_BATTLE_ARENA, oNow.ToString() );
			
			m_bBattleArena = false;
			
			return;
		}
		
		if( PlayerPrefs.HasKey( User.PlayerPrefsID + LAST_BATTLE_ARENA ) )
		{
			System.DateTime	tmp = new System.DateTime();
			string time = PlayerPrefs.GetString( User.PlayerPrefsID + LAST_BATTLE_ARENA );
			
			if( !System.DateTime.TryParse( time, out tmp ) )
			{
				// An unparsable stored value is replaced with now and the flag is cleared.
				PlayerPrefs.SetString( User.PlayerPrefsID + LAST_BATTLE_ARENA, oNow.ToString() );
				m_bBattleArena = false;
				return;
			}
			
			// Example: a battle at 12:00 today with a stored check at 10:00 sets the flag. If the
			// check is not earlier, the flag keeps its previous value.
			if( tmp.Ticks < oBattle.Ticks ) m_bBattleArena = true;
		}
		else
			m_bBattleArena = true;
	}

	/// <summary>
	/// Lobby getters each refresh one flag through its Update_ method and return it.
	/// </summary>
	public static bool Get_LobbyStore()
	{
		Update_LobbyStoreAlram();
		return Shop;
	}

	public static bool Get_LobbyHallOfHeroes()
	{
		Update_LobbyHeroesAlram();
		return HallOfHeroes;
	}
	
	public static bool Get_LobbyWanted()
	{
		Update_LobbyWantedAlram();
		return Wanted;
	}
	
	public static bool Get_LobbyRaid()
	{
		Update_LobbyRaidAlram();
		return Raid;
	}
	
	public static bool Get_LobbyEndless()
	{
		Update_LobbyEndlessAlram();
		return EndlessDungeon;
	}

	public static bool Get_LobbyTrial()
	{
		Update_LobbyTrialAlram();
		return TrialTower;
	}
	
	/// <summary>
	/// The guild and refresh-store getters return the private fields directly, since those flags
	/// have no property.
	/// </summary>
	public static bool Get_LobbyGuild()
	{
		Update_GuildAlram();
		return m_bGuild;
	}

	public static bool Get_RefreshStore()
	{
		Update_RefreshStoreAlram();
		return m_bRefreshStore;
	}
}
