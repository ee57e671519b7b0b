/*
 * Holds the signed-in player's whole client-side state in static fields and fills it from server
 * response packets. Init allocates fixed-size slot lists for units, pets, items, cards, essences,
 * pieces, medals and soul stones, plus the party, quest, friend, gift and area/stage structures;
 * the Recv handlers index into these, so Init must run first. A slot counts as empty when its
 * Serial is 0, and every lookup by serial treats 0 as "not found". Received items, cards and soul
 * stones are first matched against what units, items or soul scrolls already hold and updated
 * there; otherwise an Add method puts them in the first empty inventory slot. The remaining
 * helpers count stock, pick a best item, format countdowns, apply rewards, save and restore
 * reconnect keys, and total VIP benefits.
 */
using UnityEngine;
using System.Collections.Generic;
using NETWORK.Protocol;

public class User
{
	public static string ID;
	/// <summary>
	/// Joins the account ID and the recent channel number into one string, so the key differs per
	/// channel. For example, ID "abc" on channel 2 gives "abc2". A null ID yields only the channel
	/// number.
	/// </summary>
	public static string PlayerPrefsID
	{
		get { return ID + Channel.m_nRecentChannel; }
	}
	public static string Password;
	public static string SessionToken;
	public static List<SERVER_DATA> ServerInfo;
	
	public static eNetState m_NetState = eNetState.CNT;
	public static USER_DATA data;
	public static BATTLE_ARENA_DATA BattleArenaData;
	/// <summary>
	/// One RAID_DATA per eRaidType, indexed by the type's value. RecvRaidData replaces a single
	/// entry, not the whole array.
	/// </summary>
	public static RAID_DATA[] aRaid;
	public static KINGDOM_WAR_DATA KingdomWar;
	public static ENDLESS_DUNGEON_DATA EndlessDungeon;
	/// <summary>
	/// Fixed list of USER_MAX_UNIT slots created by Init and never resized. Removal resets a slot
	/// in place. FindEmptyUnitSlot places units only in the first data.byUnitSlotCnt slots, while
	/// serial lookups scan the whole list.
	/// </summary>
	private static List<CUnitInfo> m_aUnit;
	/// <summary>
	/// Fixed list of USER_MAX_PET slots. Unlike units, pet placement and free-slot counts are
	/// bounded by the constant rather than by a per-user slot count.
	/// </summary>
	private static List<CUnitInfo> m_aPet;
	/// <summary>
	/// Fixed list of USER_MAX_ITEM inventory slots. Placement and free-slot counts use only the
	/// first data.byItemSlotCnt entries, but lookups and counts by code scan every slot.
	/// </summary>
	public static List<CItem> Item;
	/// <summary>
	/// Fixed list of USER_MAX_CARD slots for loose cards. Cards socketed into items live in those
	/// items' m_aCard arrays instead.
	/// </summary>
	public static List<CCard> Card;
	public static List<CItem> Essence;
	public static List<CItem> Piece;
	public static List<CItem> Medal;
	public static List<CItem> SoulStone;
	public static List<WANTED_DATA> Wanted;
	/// <summary>
	/// USER_MAX_PARTY soul scrolls. Each holds equip slots whose serials RecvSoulStoneData matches
	/// against incoming soul stones.
	/// </summary>
	public static CSoulScroll[] aSoulScroll;
	/// <summary>
	/// One CPartyInfo per eParty, indexed by the eParty value. Each is indexed again as
	/// [roster][position], and each position carries a unit serial plus bLeader and bFriend flags.
	/// </summary>
	public static CPartyInfo[] aParty;
	public static string PartyFriendID;
	public static CUnitInfo PartyFriendUnit;
	public static ushort wServerIdx = 0;
	public static ushort wChatServerIdx = 0;
	public static ushort wBattleServerIdx = 0;
	public static ushort wChatChannel = 0;
	/// <summary>
	/// One quest list per eQuestType, filled by RecvQuestInfo. Entries are only appended, so a
	/// second call without Init adds duplicates.
	/// </summary>
	public static List<CQuest>[] QuestInfo;
	public static List<CFriend> FriendList;
	public static List<CFriend> FriendInviteList;
	public static List<CFriend> FriendAcceptList;
	public static List<CFriend> ExplorerList;
	public static List<CBattleRoomData> BattleRoomList;
	public static List<CGift> GiftList;
	/// <summary>
	/// Gifts built locally by Create_DummyGift. They are also put into GiftList, which RecvGiftInfo
	/// may clear on a refresh while this list keeps them.
	/// </summary>
	public static List<CGift> GiftDummyList;
	public static List<CNote> NoteList;
	
	/// <summary>
	/// Built by Init from the area and stage tables. RecvStageInfo and RecvAddStage later mark
	/// stages and areas unlocked by matching the stage table wIdx.
	/// </summary>
	public static List<CArea> aArea;
	public static CArea CurArea;
	public static float fRaidState;
	
	public static string strLogInIp = string.Empty;
	public static PAY_DATA PayData = new PAY_DATA( true );
	
	public static REFRESH_STORE_INFO m_RefeshStore;
	
	public static bool bAutoSkill;
	public static byte byFast;
	public static float fLastCheckTimeSp;
	public static float fLastCheckTimeAp;
	
	private static bool bQuadRupleCheck = false;
	private static float fQuadRupleTime = 0.0f;
	private static float fQuadRupleTerm = 1.0f;

	public static string m_szOrderIdForTestReceipt = null;
	public static string m_chNationCode = null;

	#region Reconnect

	/// <summary>
	/// Set by ReConnect_Save and cleared by ReConnect_Load. ReConnect restores the saved keys only
	/// while this is true.
	/// </summary>
	public static bool m_bReConnect = false;
	public static string m_szID_ReConnect = string.Empty;
	public static ulong m_nSessionKey_ReConnect = 0;
	public static byte m_byDID_ReConnect = 0;
	public static int m_nID_Fenvirio_ReConnect = 0;
	
	/// <summary>
	/// Starts at 1; ReConnect_Save sets it to 0.
	/// </summary>
	public static byte m_byLogin = 1;

	#endregion

	/// <summary>
	/// RecvUserInfo writes this together with m_tLoginClientTime, so the pair holds the server time
	/// and the local realtimeSinceStartup seconds taken at the same moment.
	/// </summary>
	public static long m_tLoginServerTime = 0;
	public static long m_tLoginClientTime = 0;
	/// <summary>
	/// Updated by ServerTimeRes and by the hero summon packet. QuadRupleEndTimer_Desc subtracts it
	/// from the stored store timestamps.
	/// </summary>
	public static long m_tCurServerTime = 0;
	
	/// <summary>
	/// Every member is static, so an instance carries no state of its own.
	/// </summary>
	public User()
	{
	}
	
	/// <summary>
	/// Resets all per-user state and rebuilds the slot lists. It reads AreaTbl and StageTbl, so
	/// those tables must already be loaded. Any list previously handed out is replaced, not
	/// cleared.
	/// </summary>
	public static void Init()
	{
		m_NetState = eNetState.CNT;
		ServerInfo = new List<SERVER_DATA>();
		
		data = new USER_DATA( true );
		
		// Pre-creates every raid entry so that RecvRaidData and UI code can index by raid type
		// without null checks.
		aRaid = new RAID_DATA[(int)eRaidType.CNT];
		for( int i = 0; i < (int)eRaidType.CNT; i++ )
		{
			aRaid[i] = new RAID_DATA();
		}
		
		// Every unit slot is created up front. Later code fills and empties slots in place and
		// never adds or removes list entries, which keeps indexes from GetUnitAt stable until a
		// sort.
		m_aUnit = new List<CUnitInfo>();
		for( int i = 0; i < (int)Const.USER_MAX_UNIT; i++ )
		{
			CUnitInfo unit = new CUnitInfo();
			m_aUnit.Add( unit );
		}
		
		m_aPet = new List<CUnitInfo>();
		for( int i = 0; i < Const.USER_MAX_PET; i++ )
		{
			CUnitInfo unit = new CUnitInfo();
			m_aPet.Add( unit );
		}
		
		Item = new List<CItem>();
		for (int i = 0; i < (int)Const.USER_MAX_ITEM; i++)
		{
			CItem item = new CItem();
			Item.Add( item );
		}
		
		Card = new List<CCard>();
		for (int i = 0; i < (int)Const.USER_MAX_CARD; i++)
		{
			CCard item = new CCard();
			Card.Add( item );
		}
		
		Essence = new List<CItem>();
		for (int i = 0; i < Const.USER_MAX_ESSENCE; i++ )
		{
			CItem item = new CItem();
			Essence.Add( item );
		}
		Piece = new List<CItem>();
		for (int i = 0; i < Const.USER_MAX_PIECE; i++ )
		{
			CItem item = new CItem();
			Piece.Add( item );
		}
		
		Medal = new List<CItem>();
		for (int i = 0; i < Const.USER_MAX_MEDAL; i++ )
		{
			CItem item = new CItem();
			Medal.Add( item );
		}
		
		SoulStone = new List<CItem>();
		for (int i = 0; i < Const.USER_MAX_SOUL_STONE; i++)
		{
			CItem item = new CItem();
			SoulStone.Add( item );
		}
		
		// The soul scroll array is sized by USER_MAX_PARTY, and RecvSoulScrollData reads that many
		// entries from its packet.
		aSoulScroll = new CSoulScroll[Const.USER_MAX_PARTY];
		for( int i = 0; i < Const.USER_MAX_PARTY; i++ )
		{
			aSoulScroll[i] = new CSoulScroll();
		}
		
		aParty = new CPartyInfo[(int)eParty.CNT];
		for( int i = 0; i < (int)eParty.CNT; i++ )
		{
			aParty[i] = new CPartyInfo();
		}
			
		// These five assignments index 0 to 4 directly, so eParty.CNT must be at least 5 or this
		// throws. The order fixes which party type each index carries.
		aParty[0].m_eParty = eParty.Normal;
		aParty[1].m_eParty = eParty.EndlessDungeon;
		aParty[2].m_eParty = eParty.BattleArena;
		aParty[3].m_eParty = eParty.GuildWar;
		aParty[4].m_eParty = eParty.Raid;
		
		PartyFriendUnit = new CUnitInfo();
		
		QuestInfo = new List<CQuest>[(int)eQuestType.CNT];
		for( int i = 0; i < (int)eQuestType.CNT; i++ )
			QuestInfo[i] = new List<CQuest>();
		
		FriendList = new List<CFriend>();
		FriendInviteList = new List<CFriend>();
		FriendAcceptList = new List<CFriend>();
		ExplorerList = new List<CFriend>();
		BattleRoomList = new List<CBattleRoomData>();
		GiftList = new List<CGift>();
		NoteList = new List<CNote>();
		
		GiftDummyList = new List<CGift>();
		
		aArea = new List<CArea>();
		Wanted = new List<WANTED_DATA>();
		
		// Areas are appended in the dictionary's enumeration order, and stage lookups later walk
		// aArea in that order.
		foreach( KeyValuePair<string, CAreaData> pair in AreaTbl.Data )
		{
			CArea area = new CArea();
			area.tbl = pair.Value;
			area.code = area.tbl.Code;
			// Stage codes are read in order until the first empty code or the first code that is
			// not 9 characters long. A code with no StageTbl row is skipped without ending the
			// scan. For example, codes [valid, missing-row, "", valid] give one stage.
			for( int j = 0; j < (int)Const.STAGE_MAX_PER_AREA; j++ )
			{
				if( area.tbl.StageCode[j] == string.Empty )
					break;
				
				if(area.tbl.StageCode[j].Length != 9)
					break;
				
				CStageData stage_tbl = StageTbl.GetData( area.tbl.StageCode[j] );
				if( stage_tbl == null )
					continue;
				
				CStage stage = new CStage();
				stage.tbl = stage_tbl;
				stage.code = stage_tbl.Code;
				area.aStage.Add( stage );
			}
			aArea.Add( area );
		}
		
		m_RefeshStore = new REFRESH_STORE_INFO(true);
		
		fRaidState = 0.0f;
		
		bAutoSkill = false;
		byFast = 0;
		
	}
	//********************//
	// 최초 유저 정보	//
	//********************//
	#region 유저정보
	
	public static bool LevelUp()
	{
		// Repeatedly reads the exp row for the next level and raises byLevel by one while that row
		// exists and its nNeedTotalExp is at most nExp. For example, level 5 with 1200 exp, where
		// level 6 needs 1000 and level 7 needs 1500, ends at level 6. Returns true when at least
		// one level was gained.
		int org = User.data.byLevel;
		
		CUserExpData tbl = null;
		while(true)
		{
			tbl = UserExpTbl.GetData( User.data.byLevel+1 );
			
			if( tbl == null )
				break;
			
			if( tbl.nNeedTotalExp > User.data.nExp )
				break;
			
			User.data.byLevel += 1;
			
			// Runs once per gained level, so a multi-level jump refreshes several times.
			TooltipSoulScroll.SoulScrollUnlockRefresh();
		}
		
		if( org == User.data.byLevel )
			return false;
		
		return true;
	}
	
	/// <summary>
	/// Replaces data with a new USER_DATA built from the login packet. Because the whole object is
	/// replaced, the three session keys are copied out first and written back afterwards, or the
	/// packet's values would overwrite them. Everything after that derives from the new data and
	/// tCurSeverTime: stat caps, party rosters, leaders and timers.
	/// </summary>
	public static void RecvUserInfo( ref USERINFO_RES_S_TO_C recv )
	{
		// 유저 키는 갱신하지 않는다...
		int		copiedNo			= data.nID_Fenvirio;
		ulong	copiedSessionKey	= data.nSessionKey;
		byte 	copiedDID 			= data.byDID;

		m_chNationCode = recv.chNationCode;

		// USER_DATA 로 대입
		data = new USER_DATA( recv.u );
		
		// 유저 키 복구
		data.nID_Fenvirio = copiedNo;
		data.nSessionKey = copiedSessionKey;
		data.byDID = copiedDID;
				
		// 대결던전 클래스
		BattleArenaData.byArenaClass = recv.u.byBattleArena_Class;
		
		Option.Set_AllAlramEvent();

		//레벨에 있는 스탯 적용
		CUserExpData exp_tbl;
		// The caps for SP, AP and friends come from the exp row for the current level. If that row
		// is missing, the caps keep whatever the packet supplied.
		exp_tbl = UserExpTbl.GetData(User.data.byLevel);
		if( exp_tbl != null )
		{
			User.data.nSpMax = exp_tbl.nSp;
			User.data.nApMax = exp_tbl.nAp;
			// The byte cast keeps only the low 8 bits, so a friend cap above 255 wraps.
			User.data.byFriendMax = (byte)exp_tbl.nFriend;
		}
		
		// 파티 정보
		aParty[(int)eParty.Normal].m_byCurPartyIdx = recv.byCurPartyIdx_0;
		// Copies six serials per roster across 5 party types and 5 rosters, so 5 × 5 × 6 = 150
		// assignments per call.
		for( int i = 0; i < 6; i++ )
		{
			aParty[(int)eParty.Normal][(int)eCurParty.Party1][i].serial = recv.aParty_0_0[i];
			aParty[(int)eParty.Normal][(int)eCurParty.Party2][i].serial = recv.aParty_0_1[i];
			aParty[(int)eParty.Normal][(int)eCurParty.Party3][i].serial = recv.aParty_0_2[i];
			aParty[(int)eParty.Normal][(int)eCurParty.Party4][i].serial = recv.aParty_0_3[i];
			aParty[(int)eParty.Normal][(int)eCurParty.Party5][i].serial = recv.aParty_0_4[i];
			
			aParty[(int)eParty.EndlessDungeon][(int)eCurParty.Party1][i].serial = recv.aParty_1_0[i];
			aParty[(int)eParty.EndlessDungeon][(int)eCurParty.Party2][i].serial = recv.aParty_1_1[i];
			aParty[(int)eParty.EndlessDungeon][(int)eCurParty.Party3][i].serial = recv.aParty_1_2[i];
			aParty[(int)eParty.EndlessDungeon][(int)eCurParty.Party4][i].serial = recv.aParty_1_3[i];
			aParty[(int)eParty.EndlessDungeon][(int)eCurParty.Party5][i].serial = recv.aParty_1_4[i];
			
			aParty[(int)eParty.BattleArena][(int)eCurParty.Party1][i].serial = recv.aParty_2_0[i];
			aParty[(int)eParty.BattleArena][(int)eCurParty.Party2][i].serial = recv.aParty_2_1[i];
			aParty[(int)eParty.BattleArena][(int)eCurParty.Party3][i].serial = recv.aParty_2_2[i];
			aParty[(int)eParty.BattleArena][(int)eCurParty.Party4][i].serial = recv.aParty_2_3[i];
			aParty[(int)eParty.BattleArena][(int)eCurParty.Party5][i].serial = recv.aParty_2_4[i];
			
			aParty[(int)eParty.GuildWar][(int)eCurParty.Party1][i].serial = recv.aParty_3_0[i];
			aParty[(int)eParty.GuildWar][(int)eCurParty.Party2][i].serial = recv.aParty_3_1[i];
			aParty[(int)eParty.GuildWar][(int)eCurParty.Party3][i].serial = recv.aParty_3_2[i];
			aParty[(int)eParty.GuildWar][(int)eCurParty.Party4][i].serial = recv.aParty_3_3[i];
			aParty[(int)eParty.GuildWar][(int)eCurParty.Party5][i].serial = recv.aParty_3_4[i];
			
			aParty[(int)eParty.Raid][(int)eCurParty.Party1][i].serial = recv.aParty_4_0[i];
			aParty[(int)eParty.Raid][(int)eCurParty.Party2][i].serial = recv.aParty_4_1[i];
			aParty[(int)eParty.Raid][(int)eCurParty.Party3][i].serial = recv.aParty_4_2[i];
			aParty[(int)eParty.Raid][(int)eCurParty.Party4][i].serial = recv.aParty_4_3[i];
			aParty[(int)eParty.Raid][(int)eCurParty.Party5][i].serial = recv.aParty_4_4[i];
		}
		
		// 각 파티의 leader 설정
		for( int i = 0; i < (int)eCurParty.CNT; i++ )
		{
			// For each Normal roster, the first position whose nonzero serial equals that roster's
			// aLeader_0 entry gets bLeader. A leader serial of 0 matches nothing, so that roster
			// is left with no leader marked.
			for( int j = 0; j < (int)Const.PARTY_UNIT_CNT; j++ )
			{
				if( aParty[(int)eParty.Normal][i][j].serial != 0 && aParty[(int)eParty.Normal][i][j].serial == recv.aLeader_0[i] )
				{
					aParty[(int)eParty.Normal][i][j].bLeader = true;
					break;
				}
			}
		}
		
		// Same leader search for the EndlessDungeon rosters, using aLeader_1.
		for( int i = 0; i < (int)eCurParty.CNT; i++ )
		{
			for( int j = 0; j < (int)Const.PARTY_UNIT_CNT; j++ )
			{
				if( aParty[(int)eParty.EndlessDungeon][i][j].serial != 0 && aParty[(int)eParty.EndlessDungeon][i][j].serial == recv.aLeader_1[i] )
				{
					aParty[(int)eParty.EndlessDungeon][i][j].bLeader = true;
					break;
				}
			}
		}
		
		// Same leader search for the BattleArena rosters, using aLeader_2.
		for( int i = 0; i < (int)eCurParty.CNT; i++ )
		{
			for( int j = 0; j < (int)Const.PARTY_UNIT_CNT; j++ )
			{
				if( aParty[(int)eParty.BattleArena][i][j].serial != 0 && aParty[(int)eParty.BattleArena][i][j].serial == recv.aLeader_2[i] )
				{
					aParty[(int)eParty.BattleArena][i][j].bLeader = true;
					break;
				}
			}
		}
		
		// Same leader search for the GuildWar rosters, using aLeader_3.
		for( int i = 0; i < (int)eCurParty.CNT; i++ )
		{
			for( int j = 0; j < (int)Const.PARTY_UNIT_CNT; j++ )
			{
				if( aParty[(int)eParty.GuildWar][i][j].serial != 0 && aParty[(int)eParty.GuildWar][i][j].serial == recv.aLeader_3[i] )
				{
					aParty[(int)eParty.GuildWar][i][j].bLeader = true;
					break;
				}
			}
		}
		
		// Same leader search for the Raid rosters, using aLeader_4.
		for( int i = 0; i < (int)eCurParty.CNT; i++ )
		{
			for( int j = 0; j < (int)Const.PARTY_UNIT_CNT; j++ )
			{
				if( aParty[(int)eParty.Raid][i][j].serial != 0 && aParty[(int)eParty.Raid][i][j].serial == recv.aLeader_4[i] )
				{
					aParty[(int)eParty.Raid][i][j].bLeader = true;
					break;
				}
			}
		}
		
		// 파티 friend 여부 설정
		for( int i = 0; i < (int)eParty.CNT; i++ )
		{
			// Clears bFriend on every position of every roster of every party type, so no roster
			// starts with a position flagged as a friend's unit.
			for( int j = 0; j < (int)eCurParty.CNT; j++ )
			{
				for( int k = 0; k < (int)Const.PARTY_UNIT_CNT; k++ )
				{
					aParty[i][j][k].bFriend = false;
				}
			}
		}
		
		// 무료 도전 남은 시간
		TrialTower.m_tTrialTime = 0;
		// Turns a server-time deadline into a deadline on the local realtimeSinceStartup clock:
		// current local seconds plus the remaining server seconds. For example, deadline 1000,
		// server time 940 and realtime 300 give 360. A deadline already passed leaves 0.
		if(data.tTrialtower_day > recv.tCurSeverTime)
		{
			TrialTower.m_tTrialTime = ((long)(Time.realtimeSinceStartup) + (data.tTrialtower_day - recv.tCurSeverTime));
		}
		
		// 대결던전 무료남은 시간
		BattleArena.m_tCoolTime = 0;
		if(data.tLastBattleArena > recv.tCurSeverTime)
		{
			// Same conversion for the arena cooldown. Only realtimeSinceStartup is cast; the long
			// difference of the two server times is then added to it.
			BattleArena.m_tCoolTime = (long)Time.realtimeSinceStartup + data.tLastBattleArena - recv.tCurSeverTime;
		}
		
		// gold tree
		if( recv.tCurSeverTime > data.tLastGoldTree )
			GoldTree.m_tTakeFlow = (recv.tCurSeverTime - data.tLastGoldTree);
		else
			GoldTree.m_tTakeFlow = 0;
		
		// connect reward
		ConnectReward.m_tFlowTime = recv.tCurSeverTime - data.tLastConnectReward;
		// Elapsed server seconds since the last connect reward. A negative result means the stored
		// time is ahead of the server clock and is clamped to -1. For example, server 500 and last
		// reward 600 give -100, which becomes -1.
		if( ConnectReward.m_tFlowTime < 0 ) ConnectReward.m_tFlowTime = -1;

		// 서버시간 저장
		Party.m_CurServerTime = recv.tCurSeverTime;

		// Stores the server time and the local clock at the same moment.
		m_tLoginServerTime = recv.tCurSeverTime;
		m_tLoginClientTime = (long)Time.realtimeSinceStartup;
	}
	
	/// <summary>
	/// Each unit goes to the first empty slot without being marked new. Units are not matched by
	/// serial first, so a serial already held takes a second slot. Units that do not fit within
	/// byUnitSlotCnt are logged and dropped.
	/// </summary>
	public static void RecvUnitData( ref UNITINVEN_RES_S_TO_C recv )
	{
		for( ushort i = 0; i < recv.wCount; i++ )
		{
			AddUnit( new UNIT_DATA( recv.aUnit[i] ), false );
		}
	}
	
	/// <summary>
	/// Pets are placed like units. When byEnd is 1, the last pet packet has arrived, and every
	/// party type then runs UpdateParty once.
	/// </summary>
	public static void RecvPetData( ref PETINVEN_RES_S_TO_C recv )
	{
		for( ushort i = 0; i < recv.wCount; i++ )
		{
			AddPet( new UNIT_DATA( recv.aUnit[i] ), false );
		}
		if( recv.byEnd == 1 )
		{
			for( int i = 0; i < (int)eParty.CNT; i++ )
				aParty[i].UpdateParty();
		}
	}
	
	/// <summary>
	/// Entries with wIdx 0 are skipped. For each remaining item, every unit's equip slots are
	/// checked for the same serial; a match resets and refills that equipped CItem. Only unmatched
	/// items go to AddItem, which updates an inventory copy with the same serial or takes the first
	/// empty slot, and drops the item when none is free.
	/// </summary>
	public static void RecvItemData( ref ITEMINVEN_RES_S_TO_C recv )
	{
		for( ushort i = 0; i < recv.wCount; i++ )
		{
			if( recv.aItem[i].wIdx == 0 )
				continue;
			
			// 장착중인 아이템인지 확인
			bool bContinue = false;
			for( int j = 0; j < m_aUnit.Count; j++ )
			{
				for( int k = 0; k < (int)Const.MAX_EQUIP_SLOT; k++ )
				{
					// An Equip value of 0 means the slot is empty, so the serial test is skipped
					// for it.
					if( m_aUnit[j].data.Equip[k] != 0 && m_aUnit[j].data.Equip[k] == recv.aItem[i].Serial )
					{
						m_aUnit[j].equip[k].Init();
						CItemData data = ItemTbl.GetData( recv.aItem[i].wIdx );
						m_aUnit[j].equip[k].UpdateItem( new ITEM_DATA( recv.aItem[i] ), data );
						bContinue = true;
						break;
					}
				}
				// Stops scanning units once the item has been placed, so each serial fills at most
				// one equip slot.
				if( bContinue == true )
					break;
			}
			
			if( bContinue == false )
				AddItem( new ITEM_DATA( recv.aItem[i] ), false );
		}
	}
	
	/// <summary>
	/// Places each card in the first of three places that holds its serial: a socket on an item a
	/// unit has equipped, a socket on an inventory item, or else a new Card slot. It matches
	/// against CardSerial values already held by items, so it must run after RecvItemData.
	/// </summary>
	public static void RecvCardData( ref CARDINVEN_RES_S_TO_C recv )
	{
		for( ushort i = 0; i < recv.wCount; i++ )
		{
			// 장착중인 아이템인지 확인
			bool bContinue = false;
			for( int j = 0; j < m_aUnit.Count; j++ )
			{
				for( int k = 0; k < (int)Const.MAX_EQUIP_SLOT; k++ )
				{
					// Empty equip slots are skipped, so a stale socket entry on an empty slot is
					// not matched.
					if( m_aUnit[j].data.Equip[k] == 0 )
						continue;
					
					for( int n = 0; n < (int)Const.MAX_CARD_SLOT; n++ )
					{
						if( m_aUnit[j].equip[k].m_Data.CardSerial[n] != 0 && m_aUnit[j].equip[k].m_Data.CardSerial[n] == recv.aCard[i].Serial )
						{
							// A matched card with wIdx 0 is not attached. The socket loop moves
							// on, bContinue stays false, and the card falls through to the later
							// tiers.
							if( recv.aCard[i].wIdx == 0 )
								continue;
							
							m_aUnit[j].equip[k].m_aCard[n].m_Data = new CARD_DATA(recv.aCard[i]);
							m_aUnit[j].equip[k].m_aCard[n].m_Tbl = ItemTbl.GetData( recv.aCard[i].wIdx );
							// Re-runs the host item's UpdateItem with its current data and table
							// after the socket changes.
							m_aUnit[j].equip[k].UpdateItem(m_aUnit[j].equip[k].m_Data, m_aUnit[j].equip[k].m_Tbl);
							bContinue = true;
							break;
						}
					}
					if( bContinue == true )
						break;
				}
				if( bContinue == true )
					break;
			}
			
			if( bContinue == false )
			{
				// Searched only when no equipped item held the card. Empty inventory slots are
				// visited too and skipped only through their CardSerial values.
				foreach( CItem item in Item )
				{
					for( int k = 0; k < (int)Const.MAX_CARD_SLOT; k++ )
					{
						if( item.m_Data.CardSerial[k] != 0 && item.m_Data.CardSerial[k] == recv.aCard[i].Serial )
						{
							if( recv.aCard[i].wIdx == 0 )
								continue;
							
							item.m_aCard[k].m_Data = new CARD_DATA( recv.aCard[i] );
							item.m_aCard[k].m_Tbl = ItemTbl.GetData( recv.aCard[i].wIdx );
							item.UpdateItem(item.m_Data, item.m_Tbl);
							bContinue = true;
							break;
						}
					}
					
					if( bContinue == true )
						break;
				}
			}
			
			if( bContinue == false )
				AddCard( new CARD_DATA( recv.aCard[i] ), false );
		}
	}
	
	/// <summary>
	/// Each entry goes through AddEssence, which logs and drops rows whose table type is not
	/// Essence.
	/// </summary>
	public static void RecvEssenceData( ref ESSENCEINVEN_RES_S_TO_C recv )
	{
		for( ushort i = 0; i < recv.wCnt; i++ )
		{
			AddEssence( new ITEM_DATA( recv.aEssence[i] ), false );
		}
	}
	
	/// <summary>
	/// Each entry goes through AddPiece, which keeps only rows whose table type is Piece.
	/// </summary>
	public static void RecvPieceData( ref PIECEINVEN_RES_S_TO_C recv )
	{
		for( ushort i = 0; i < recv.wCount; i++ )
		{
			AddPiece( new ITEM_DATA( recv.aPiece[i] ), false );
		}
	}
	
	/// <summary>
	/// Each entry goes through AddMedal with the table check on, so entries with wIdx 0 or
	/// non-Medal rows are dropped.
	/// </summary>
	public static void RecvMedalData( ref MEDALINVEN_RES_S_TO_C recv )
	{
		for( ushort i = 0; i < recv.wCnt; i++ )
		{
			AddMedal( new ITEM_DATA( recv.aMedal[i] ), false );
		}
	}
	
	public static void RecvSoulScrollData( ref SOULSCROLL_RES_S_TO_C recv )
	{
		// Reads exactly USER_MAX_PARTY entries whatever the packet holds, so its aSoulScroll array
		// must be at least that long.
		for( ushort i = 0; i < Const.USER_MAX_PARTY; i++ )
		{
			aSoulScroll[i].m_Data = new SOUL_SCROLL_DATA( recv.aSoulScroll[i] );
		}
	}
	
	/// <summary>
	/// Follows the same equipped-first pattern as items, but against soul scroll slots. It reads
	/// each scroll's aEquip serials, so RecvSoulScrollData must have run before it.
	/// </summary>
	public static void RecvSoulStoneData( ref SOULSTONEINVEN_RES_S_TO_C recv )
	{
		for( ushort i = 0; i < recv.wCount; i++ )
		{
			if( recv.aSoulStone[i].wIdx == 0 )
				continue;
			
			// 장착중인 아이템인지 확인
			bool bContinue = false;
			for( int j = 0; j < aSoulScroll.Length; j++ )
			{
				for( int k = 0; k < (int)Const.USER_MAX_SLOT_IN_SOUL_SCROLL; k++ )
				{
					if( aSoulScroll[j].m_Data.aEquip[k] != 0 && aSoulScroll[j].m_Data.aEquip[k] == recv.aSoulStone[i].Serial )
					{
						aSoulScroll[j].m_aEquip[k].Init();
						CItemData data = ItemTbl.GetData( recv.aSoulStone[i].wIdx );
						aSoulScroll[j].m_aEquip[k].UpdateItem( new ITEM_DATA( recv.aSoulStone[i] ), data );
						bContinue = true;
						break;
					}
				}
				if( bContinue == true )
					break;
			}
			
			if( bContinue == false )
				AddSoulStone( new ITEM_DATA( recv.aSoulStone[i] ), false );
		}
	}
	
	/// <summary>
	/// For each received stage, the first stage in any area with the same table wIdx takes the
	/// packet's state and data and is marked unlocked. Then every area's unlock flag is rebuilt
	/// from its stages. Tutorial.Init runs last, once stage unlocks are known.
	/// </summary>
	public static void RecvStageInfo( ref STAGEINFO_RES_S_TO_C recv )
	{
		for( ushort i = 0; i < recv.wCount; i++ )
		{
			for( int j = 0; j < aArea.Count; j++ )
			{
				bool bBreak = false;
				for( int k = 0; k < aArea[j].aStage.Count; k++ )
				{
					if( aArea[j].aStage[k].tbl.wIdx == recv.aStage[i].wIdx )
					{
						aArea[j].aStage[k].type = (CStage.eType)recv.aStage[i].byState;
						aArea[j].aStage[k].bUnlock = true;
						aArea[j].bUnlock = true;
						aArea[j].aStage[k].m_Data = new STAGE_DATA(recv.aStage[i]);
						bBreak = true;
						break;
					}
				}
				if( bBreak == true )
					break;
			}
		}
		// An area is unlocked exactly when at least one of its stages is. This pass overrides the
		// area flags set in the loop above, including flags left from earlier calls.
		for( int i = 0; i < aArea.Count; i++ )
		{
			aArea[i].bUnlock = false;
			for( int j = 0; j < aArea[i].aStage.Count; j++ )
			{
				if( aArea[i].aStage[j].bUnlock == true )
				{
					aArea[i].bUnlock = true;
					break;
				}
			}
		}
		
		Tutorial.Init();
	}
	
	/// <summary>
	/// Converts USER_QUEST_MAX received quest entries into CQuest objects grouped by quest type.
	/// Because recv is passed by ref, the step and state written here are visible to the caller.
	/// </summary>
	public static void RecvQuestInfo( ref QUESTINFO_RES_S_TO_C recv )
	{
		for( int i = 0; i < Const.USER_QUEST_MAX; i++ )
		{
			switch( ( eQuest )i )
			{
				// The ten daily event quests are always looked up at step 0, whatever step the
				// server sent.
				case eQuest.DailyEvent_0:
				case eQuest.DailyEvent_1:
				case eQuest.DailyEvent_2:
				case eQuest.DailyEvent_3:
				case eQuest.DailyEvent_4:
				case eQuest.DailyEvent_5:
				case eQuest.DailyEvent_6:
				case eQuest.DailyEvent_7:
				case eQuest.DailyEvent_8:
				case eQuest.DailyEvent_9:
					recv.aQuest[i].byStep = 0;
					break;
			}
			CQuestData tbl = QuestTbl.GetData( recv.aQuest[i].byType, recv.aQuest[i].byStep );
			if( tbl == null )
			{
				// With no row for the exact step, this walks down to the nearest lower step that
				// has a row.
				for( int j = recv.aQuest[i].byStep - 1; j >= 0; j-- )
				{
					tbl = QuestTbl.GetData( recv.aQuest[i].byType, (byte)j );
					if( tbl != null )
						break;
				}
				
				if( tbl != null )
				{
					// If the fallback row's nType_lv is below the received step, the quest is
					// forced to Clear. For example, step 7 with rows up to step 5 and nType_lv 5
					// gives 5 < 7, so Clear.
					if( tbl.nType_lv < recv.aQuest[i].byStep )
					{
						recv.aQuest[i].byState = (byte)eQuestState.Clear;
					}
				}
			}
			
			// Entries with no row, or whose row type falls outside the QuestInfo array, are
			// dropped rather than indexed.
			if( tbl == null || (int)tbl.eType < 0 || (int)tbl.eType >= (int)eQuestType.CNT )
				continue;
			
			CQuest quest = new CQuest();
			quest.m_Data = new QUEST_DATA( recv.aQuest[i] );
			quest.m_Tbl = tbl;
			QuestInfo[(int)tbl.eType].Add( quest );
			
			// For story quests, a Reward-state entry is added for every lower step that has a row,
			// looked up through nType_Slot. For example, step 3 adds steps 2, 1 and 0 in that
			// order after the current quest.
			if( tbl.eType == eQuestType.Story )
			{
				for( int j = recv.aQuest[i].byStep - 1; j >= 0; j-- )
				{
					CQuestData d = QuestTbl.GetData( (byte)tbl.nType_Slot, (byte)j );
					if( d == null )
						continue;
					
					CQuest q = new CQuest();
					q.m_Data.byState = (byte)eQuestState.Reward;
					q.m_Data.byStep = (byte)j;
					q.m_Data.nGoalCnt = d.nTargetValue;
					q.m_Tbl = d;
					QuestInfo[(int)tbl.eType].Add( q );
				}
				
				// Each story quest overwrites this, so the last story entry in the packet becomes
				// the lobby quest.
				Quest.m_LobbyQuest = quest;
			}
		}
	}
	
	/// <summary>
	/// Routes each friend record by its flag. NORMAL records join FriendList unless a record with
	/// the same szFriendName is already there. REQUEST_WAIT and ACCEPT_WAIT records are appended
	/// without a duplicate check, and other flags are dropped. On the final packet, the leader
	/// unit's table row is resolved for every entry in all three lists, including entries from
	/// earlier packets.
	/// </summary>
	public static void RecvFriendInfo( ref FRIENDINFO_RES_S_TO_C recv )
	{
		for( ushort i = 0; i < recv.wCnt; i++ )
		{
			CFriend friend = new CFriend();
			
			friend.data = new FRIEND_DATA(recv.aFriendData[i]);
			friend.LeaderUnit.data = new UNIT_DATA( recv.aFriendData[i].leaderUnitData );
			friend.type = eFriendType.Friend;
			
				
			switch( (FRIEND_DATA.FRIEND_FLAG)friend.data.byFlag )
			{
				case FRIEND_DATA.FRIEND_FLAG.NORMAL:
				{
					// friend
					bool bExist = false;
					for( int j = 0; j < FriendList.Count; j++ )
					{
						if( FriendList[j].data.szFriendName == friend.data.szFriendName )
						{
							bExist = true;
							break;
						}
					}
					if(bExist == false)
						FriendList.Add( friend );
					break;
				}
			case FRIEND_DATA.FRIEND_FLAG.REQUEST_WAIT:
				{
					// invited
					FriendInviteList.Add( friend );
					break;
				}
				
			case FRIEND_DATA.FRIEND_FLAG.ACCEPT_WAIT:
				{
					// accept wait
					FriendAcceptList.Add( friend );
					// Runs once per accept-wait record, after it is added.
					Friend.UpdateFriendAlarm();
					break;
				}
			}
		}
		
		if( recv.byEnd == 1 )
		{
			for( int i = 0; i < FriendList.Count; i++ )
			{
				FriendList[i].LeaderUnit.tbl = UnitTbl.GetData( FriendList[i].LeaderUnit.data.wIdx );
			}
			
			for(int i = 0 ; i < FriendInviteList.Count ; i++)
			{
				FriendInviteList[i].LeaderUnit.tbl = UnitTbl.GetData( FriendInviteList[i].LeaderUnit.data.wIdx );
			}
			
			for(int i = 0 ; i < FriendAcceptList.Count ; i++)
			{
				FriendAcceptList[i].LeaderUnit.tbl = UnitTbl.GetData( FriendAcceptList[i].LeaderUnit.data.wIdx );
			}
		}
	}
	
	/// <summary>
	/// A RES_REFRESH_GIFT result clears GiftList first, which also removes dummy gifts added by
	/// Create_DummyGift. Any other result appends to the current list.
	/// </summary>
	public static void RecvGiftInfo( ref GIFTINFO_RES_S_TO_C recv )
	{
		// 서버에서 clear되서 왔다. 전체다...
		if( recv.nResult == (int)NET_RESULT.RES_REFRESH_GIFT )
		{
			GiftList.Clear();
		}
		
		// Stores the local realtimeSinceStartup seconds at which this gift data arrived.
		Gift.m_tPlayTime = (long)Time.realtimeSinceStartup;
		
		for( ushort i = 0; i < recv.wCount; i++ )
		{
			CGift gift = new CGift();
			gift.Serial = recv.aGift[i].nSerial;
			gift.strName = recv.aGift[i].szName;
			gift.strSender = recv.aGift[i].szSender;
			gift.nCount = recv.aGift[i].nCount;
			gift.wIndex = recv.aGift[i].wIndex;
			gift.date = recv.aGift[i].tDate;

			gift.giftType = (eGiftType) recv.aGift[i].byGiftType;
			gift.rewardtype = recv.aGift[i].nRewardType;
			gift.tTimeLift = recv.aGift[i].tTimeLift;
			gift.strTitle = recv.aGift[i].szTitle;
			
			GiftList.Add( gift );
			// Re-sorts after every insertion, newest date first.
			SortingGift();
		}
		
		// The gift window is redrawn only for a full refresh and only when that window exists.
		if (recv.nResult == (int)NET_RESULT.RES_REFRESH_GIFT )
		{
			if (GiftNote.m_CpUI_GiftNoteBox != null)
			{
				GiftNote.m_CpUI_GiftNoteBox.UpdateUI();
			}
		}
		
	}

	
	public static void RecvRefreshStoreInfo( ref REFRESH_STORE_INFO_RES_S_TO_C recv )
	{
		m_RefeshStore = new REFRESH_STORE_INFO( recv.refreshStore );
	}

	/// <summary>
	/// Notes are appended, not replaced, and the list is re-sorted newest first after each one.
	/// </summary>
	public static void RecvNoteInfo( ref NOTEINFO_RES_S_TO_C recv )
	{
		for( ushort i = 0; i < recv.wCount; i++ )
		{
			CNote note = new CNote();
			note.etype = (eNoteType)recv.aNote[i].byNoteType;
			note.strSender = recv.aNote[i].strSender;
			note.strMessage = recv.aNote[i].strMessage;
			note.date = recv.aNote[i].time;
			NoteList.Add( note );
			SortingNote();
		}
	}
	
	/// <summary>
	/// Each record is wrapped and given to UpdateData. The wrapper is not added to any list here.
	/// </summary>
	public static void RecvBattleRoomTicketInfo( ref BATTLE_ROOM_TICKET_INFO_RES_S_TO_C recv )
	{
		for( int i = 0; i < recv.wCount; i++ )
		{
			CBattleRoomTicketData data = new CBattleRoomTicketData();
			data.m_BRUserData = recv.aBattleRecord[i];
			data.UpdateData();
		}
	}
	
	/// <summary>
	/// Records are appended to BattleRoomList. When byType is 1 and byEnd is 1, the connecting
	/// overlay is hidden and the battle record screen is shown.
	/// </summary>
	public static void RecvBattleRoomInfo( ref BATTLE_ROOM_RES_S_TO_C recv )
	{	
		for( int i = 0; i < recv.wCount; i++ )
		{
			CBattleRoomData data = new CBattleRoomData();
			data.m_BattleRoomData = new BATTLE_ROOM_DATA( recv.aBattleRecord[i] );
			data.UpdateData();
			BattleRoomList.Add( data );
		}
		
		if( recv.byType == 1 && recv.byEnd == 1 )
		{
			Connecting.Show(false, 10f, false);
			UIMgr.Show(eUI.BattleRecord, 0, true, 0 );
		}
	}
	
	/// <summary>
	/// Stores the packet's AP as the new value. The tray is redrawn only while the lobby is the
	/// current UI.
	/// </summary>
	public static void RecvAp( ref AP_UPDATE_RES_S_TO_C recv )
	{
		data.nAp = recv.nAp;
		if( UIMgr.CurUIState == eUI.Lobby )
		{
			CpUI_TrayUserInfo.UpdateUI_UserInfo();
		}
	}
	
	/// <summary>
	/// Same as RecvAp, for SP.
	/// </summary>
	public static void RecvSp( ref SP_UPDATE_RES_S_TO_C recv )
	{
		data.nSp = recv.nSp;
		if( UIMgr.CurUIState == eUI.Lobby )
		{
			CpUI_TrayUserInfo.UpdateUI_UserInfo();
		}
	}
	
	/// <summary>
	/// Besides the lobby tray, GP also redraws the party screen, but only while it shows the hero
	/// extraction state.
	/// </summary>
	public static void RecvGp( ref GP_UPDATE_RES_S_TO_C recv )
	{
		data.nGp = recv.nGp;
		if( UIMgr.CurUIState == eUI.Lobby )
		{
			CpUI_TrayUserInfo.UpdateUI_UserInfo();
		}
		else if( UIMgr.CurUIState == eUI.Party )
		{
			if( Party.m_CpUI_Party != null )
			{
				if( CpUI_PartyEx.UIState == CpUI_PartyEx.eState.ExtractHero )
				{
					Party.m_CpUI_Party.UpdateUI();
				}
			}
		}
	}
	
	/// <summary>
	/// Overwrites every listed currency and stat with the packet values and redraws the tray
	/// whatever screen is open.
	/// </summary>
	public static void RecvUserData( ref USER_DATA_UPDATE_RES_S_TO_C recv )
	{
		data.nSp = recv.nSp;
		data.nAp = recv.nAp;
		data.nMoney = recv.nMoney;
		data.nHCoin = recv.nHCoin;
		data.nGem = recv.nGem;
		data.nGp = recv.nGp;
		data.nGuildCoin = recv.nGuildCoin;
		data.byFirstDefeat = (byte)recv.byFirstDefeat;
		CpUI_TrayUserInfo.UpdateUI_UserInfo();
	}
	
	/// <summary>
	/// Stores the hero stone values and current server time, and restarts the summon time
	/// accumulation. If the hall of heroes is open, it is re-shown in its current state.
	/// </summary>
	public static void RecvUserHeroSummonData( ref USER_HERO_SUMMON_UPDATE_RES_S_TO_C recv )
	{
		data.wHeroStoneLevel = recv.wHeroStoneLevel;
		data.wHeroStoneExp = recv.wHeroStoneExp;
		data.wHeroStoneRemainingvalue = recv.wHeroStoneRemainingvalue;
		data.tHeroStoneCoolTime = recv.tHeroStoneCoolTime;
		m_tCurServerTime = recv.tCurServerTime;
		BattleRecord.m_fCanSummonAccumTime = 0.0f;
		if( CpUI_HallOfHeroes.IsShow() == true )
		{
			CpUI_HallOfHeroes.Show( true, (int)CpUI_HallOfHeroes.m_UIState );
		}
	}
	
	public static void RecvBattleArenaData( ref BATTLE_ARENA_INFO_RES_S_TO_C recv )
	{
		BattleArenaData.Copy( ref recv.ArenaData );
		NewAlram.Update_BattleArenaLastTime( recv.tLastBattle );
	}
	
	/// <summary>
	/// Packets whose byType is not a valid eRaidType index are ignored. Otherwise only that raid
	/// type's entry is replaced, and the lobby alarms are redrawn if the lobby is showing.
	/// </summary>
	public static void RecvRaidData( ref RAID_INFO_RES_S_TO_C recv )
	{
		if( recv.byType < 0 || recv.byType >= (int)eRaidType.CNT )
			return;
		aRaid[(int)recv.byType] = new RAID_DATA( recv.RaidData );
		if( CpUI_LobbyEx.IsShow() )
		{
			CpUI_LobbyEx.UpdateUI_Alram();
		}
	}
	
	public static void RecvKingdomWarData( ref KINGDOM_WAR_INFO_RES_S_TO_C recv )
	{
		KingdomWar = new KINGDOM_WAR_DATA(recv.KingdomWarData);

	}
	
	public static void RecvEndlessDungeonData( ref ENDLESS_DUNGEON_INFO_RES_S_TO_C recv )
	{
		EndlessDungeon = new ENDLESS_DUNGEON_DATA(recv.EndlessDungeonData);
		
		if( CpUI_LobbyEx.IsShow() )
		{
			CpUI_LobbyEx.UpdateUI_Alram();
		}
	}
	
	/// <summary>
	/// Shows a test message box for success or failure. Any other result code shows nothing.
	/// </summary>
	public static void RecvUpdateComment( ref UPDATE_COMMENT_RES_S_TO_C recv )
	{
		switch((NET_RESULT)recv.nResult)
		{
		case NET_RESULT.RES_SUCCESS:
			MsgBox.Open( eMsgBoxType.OneButton, " [Test] Comment Update 성공", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
			break;
		case NET_RESULT.RES_FAILED:
			MsgBox.Open( eMsgBoxType.OneButton, " [Test] Comment Update 실패", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
			break;
		}
	}
	
	/// <summary>
	/// A Normal defeat type marks the current stage's boss as cleared. The matching stage takes the
	/// packet's state, level and progress, the current stage's progress count is set to its table
	/// step count, and the area is unlocked. The method then returns, so the area recompute below
	/// runs only when no stage matched.
	/// </summary>
	public static void RecvAddStage( ref ADD_STAGE_RES_S_TO_C recv )
	{
		// Reward Normal
		if( recv.byType == (byte)eDefeatType.Normal )
			Stage.m_Stage.BossClear = 1;
		
		for( int i = 0; i < aArea.Count; i++ )
		{
			for( int j = 0; j < aArea[i].aStage.Count; j++ )
			{
				if( aArea[i].aStage[j].tbl.wIdx == recv.Stage.wIdx )
				{
					aArea[i].aStage[j].type = (CStage.eType)recv.Stage.byState;
					aArea[i].aStage[j].bUnlock = true;
					aArea[i].aStage[j].Level = recv.Stage.byLevel;
					aArea[i].aStage[j].CurProcCnt = recv.Stage.wCurProcCnt;
					Stage.m_Stage.CurProcCnt = (ushort)Stage.m_Stage.tbl.nStepCnt;		// "Final" Proc Cnt
					if( aArea[i].bUnlock == false)
						aArea[i].bUnlock = true;
					return;
				}
			}
		}
		for( int i = 0; i < aArea.Count; i++ )
		{
			aArea[i].bUnlock = false;
			for( int j = 0; j < aArea[i].aStage.Count; j++ )
			{
				if( aArea[i].aStage[j].bUnlock == true )
				{
					aArea[i].bUnlock = true;
					break;
				}
			}
		}
	}

	/// <summary>
	/// On success, the quadruple flag is saved, its expiry time is stored, and the balance of the
	/// currency named by byCostType is set to nCostValue. The tray and any open store list are then
	/// redrawn. Every other result code, including unknown ones, shows the failure message.
	/// </summary>
	public static void RecvUpdateQuadRuple( ref USER_QUADRUPLE_RES_S_TO_C recv )
	{
		switch((NET_RESULT)recv.nResult)
		{
			case NET_RESULT.RES_SUCCESS:
				DB.Save_QuadRuple( true );
				data.tQuadRuple = recv.time; 
				switch((eMoneyType)recv.byCostType)
				{
				case eMoneyType.Gold:
					data.nMoney = recv.nCostValue;
					break;
				case eMoneyType.Gem:
					data.nGem = recv.nCostValue;
					break;
				case eMoneyType.GP:
					data.nGp = recv.nCostValue;
					break;
				case eMoneyType.HeroCoin:
					data.nHCoin = recv.nCostValue;
					break;
				}
			
				CpUI_TrayUserInfo.UpdateUI_UserInfo();
				if( CpUI_Store.m_This != null )
					CpUI_Store.m_This.m_CpUIList.UpdateListAll();
				
				MsgBox.Open( eMsgBoxType.OneButton, "4배속 이용권이 활성화 되었습니다", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
				break;
			case NET_RESULT.RES_FAILED:
			default:
				MsgBox.Open( eMsgBoxType.OneButton, "이용권 활성화에 실패하였습니다", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
				break;
		}
	}

	/// <summary>
	/// On success, the seven alarm flags are copied from the server's values and reapplied. byJenia
	/// maps to byAlarm_Battle and byBoss to byAlarm_BattleRoom. Failure changes nothing locally.
	/// </summary>
	public static void RecvUpdateAlram( ref USER_EVENTALRAM_RES_S_TO_C recv )
	{
		switch((NET_RESULT) recv.nResult)
		{
			case NET_RESULT.RES_SUCCESS:
				CpDebug.Log("Success Option alram change");
				
				//성공하면 값을 업데이트 하도록 한다, 서버에서 받은 값으로 바꾼다
				User.data.byAlarm_Event = (byte)recv.byEvent;
				User.data.byAlarm_Gift = (byte) recv.byGift;
				User.data.byAlarm_Note = (byte) recv.byNote;
				User.data.byAlarm_Raid = (byte) recv.byRaid;
				User.data.byAlarm_Wanted = (byte)recv.byWanted;
				User.data.byAlarm_Battle = (byte)recv.byJenia;
				User.data.byAlarm_BattleRoom = (byte)recv.byBoss;
				Option.Set_AllAlramEvent();
				break;
			case NET_RESULT.RES_FAILED:
			default:
				CpDebug.Log("Failed Option Change");
				break;
		}
	}

	public static void RecvUpdateArenaClass( ref USER_UPDATE_CLASS_UP_S_TO_C recv )
	{
		CpDebug.Log("RecvUpdateArenaClass");
		switch( (NET_RESULT) recv.nResult )
		{
		case NET_RESULT.RES_SUCCESS:
			BattleArenaData.byArenaClass = data.byBattleArena_Class;
			data.byBattleArena_Class = recv.byArenaClass;
			break;
		case NET_RESULT.RES_FAILED:
        default:
			CpDebug.Log("Failed Battle Arena Class Up - call by DC");
			break;
		}
	}
	
	/// <summary>
	/// Only a success result changes anything. The guild raid count is updated only when the
	/// player's guild member info exists, and one refresh time is copied per eRefreshStore entry.
	/// The tray and VIP windows are redrawn only if they exist.
	/// </summary>
	public static void RecvVipUpdateRes( ref VIP_UPDATE_RES_S_TO_C recv )
	{
		switch( (NET_RESULT) recv.nResult )
		{
		case NET_RESULT.RES_SUCCESS:
			data.nVipGrade = recv.nVipGrade;
			data.fVipExp = recv.fVipExp;
			data.dVipGift = recv.dVipGift;
			data.byHeroStoneRewardCount = recv.byHeroSummonCnt;
			data.byBattleArenaCnt = recv.byBattleArenaCnt;
			data.byRaidCnt = recv.byRaidCnt;
			GUILD_MEMBER_DATA guild = Guild.GetMyGuildInfo();
			if( guild != null )
			{
				guild.byRaidCnt = recv.byGuildRaidCnt;
			}
			data.byWantedCnt = recv.byWantedCnt;
			data.byTrialtower_NCnt = recv.byTrialNCnt;
			data.byTrialtower_HCnt = recv.byTrialHCnt;
			data.tLastBattleArena = recv.lLastBattleArena;
			data.tHeroStoneCoolTime = recv.tHeroStoneCoolTime;
			for( int i = 0; i < (int)eRefreshStore.CNT; i++ )
				m_RefeshStore.refreshInfo[i].tTime = recv.tRefreshStoreTime[i];
			
			if( CpUI_TrayUserInfo.m_This != null )
				CpUI_TrayUserInfo.UpdateUI_UserInfo(); 
			if( CpUI_VipInfo.m_This != null )
				CpUI_VipInfo.m_This.UpdateUI();
			break;
		}
	}
	
	public static void RecvVipRewardRes( ref VIP_REWARD_RES_S_TO_C recv )
	{
		switch( (NET_RESULT) recv.nResult )
		{
		case NET_RESULT.RES_SUCCESS:
			break;
		}
	}
	
	#region Google
	public static void RecvGoogleData( ref GOOGLEPLAY_DATA_RES_S_TO_C recv )
	{
	}
	
	public static void RecvGoogleQuestData( ref GOOGLEPLAY_QUEST_DATA_RES_S_TO_C recv )
	{
	}
	
	public static void SendToGoogleLeaderboard( eGooglePlayType eGPType, int nCnt )
	{
	}
	
	public static void SendToGoogleAchievement( eGooglePlayType eGPType, int nCnt )
	{
	}
	#endregion Google
	
	/// <summary>
	/// Builds a local gift from the arena daily reward row for the current ranking. If either the
	/// rank row or the reward item row is missing, the call logs and returns without adding
	/// anything. The gift has serial 0 and is not re-sorted into GiftList.
	/// </summary>
	public static void Create_DummyGift( eGiftType type )
	{
		switch( type )
		{
		case eGiftType.Dummy_ArenaDaily:
			{
				int nRanking = BattleArenaData.nRanking;
				CBArenaDailyData daily_tbl = BArenaDailyTbl.GetDataByRank( nRanking );
				if( daily_tbl == null )
				{
					CpDebug.Log("Failed - Create Dummy ArenaReward - Call by DC :: " + nRanking.ToString());
					return;
				}
				
				CItemData item_tbl = ItemTbl.GetData( daily_tbl.RewardCode );
				if( item_tbl == null )
				{
					CpDebug.Log("Faield - Load Item Tbl - Call by DC :: " + daily_tbl.RewardCode);
					return;
				}
				
				CGift gift = new CGift();
				gift.giftType = eGiftType.Dummy_ArenaDaily;
				gift.wIndex = item_tbl.wIdx;
				gift.rewardtype = (int)daily_tbl.RewardType;
				gift.nCount = daily_tbl.nValue;
				gift.Serial = 0;
				gift.strSender = "SYSTEM";
				GiftDummyList.Add( gift );
				// Only the dummy created by this call is added to GiftList.
				GiftList.Add( gift );
			}
			break;
		}
	}
	
	#endregion 유저정보
	
	//*************************//
	//  		OniList		   //
	//*************************//
	#region OniList
	public static CUnitInfo GetCurPartyLeader(eParty type)
	{
		// Scans the current roster of the given party type for the first position flagged leader
		// and resolves its serial through GetUnit. Returns null when no position is flagged or the
		// unit is not held.
		for( int i = 0; i < (int)Const.PARTY_UNIT_CNT; ++i )
		{
			if (aParty[(int)type].CurParty[i].bLeader)
				return GetUnit(aParty[(int)type].CurParty[i].serial);
		}
		return null;
	}
	#endregion
	
	//*************************//
	//		0. GETTER
	//		1. HERO 정보
	//*************************//
	#region HERO
	
	public static void AddUnit( UNIT_DATA data, bool bNew = true )
	{
		// Uses the first empty slot within byUnitSlotCnt. When there is none, the unit is logged
		// and dropped. The serial is saved as a new key only when bNew is true and UpdateData
		// succeeds.
		int pos = FindEmptyUnitSlot();
		if( pos == -1 )
		{
			CpDebug.Log("error");
			return;
		}
		
		CUnitInfo Unit = GetUnitAt(pos);
		if (Unit == null)
		{
			return;
		}
		
		bool result = Unit.UpdateData( data );
		if( result == true )
		{
			if( bNew == true)
				DB.Save_NewKey( data.Serial.ToString() );
		}
		else
		{
			CpDebug.Log("error");
			return;
		}
	}
	
	public static int FindEmptyUnitSlot()
	{
		// Only the first byUnitSlotCnt slots are candidates. byUnitSlotCnt must not exceed
		// USER_MAX_UNIT, or indexing throws.
		for( int i = 0; i < data.byUnitSlotCnt; i++ )
		{
			if( m_aUnit[i].data.Serial == 0 )
			{
				return i;
			}
		}
		return -1;
	}

	public static CUnitInfo GetUnit( long Serial )
	{
		for( int i = 0; i < m_aUnit.Count; i++ )
		{
			// A serial of 0 is rejected, so empty slots are never returned.
			if( Serial != 0 && m_aUnit[i].data.Serial == Serial )
			{
				return m_aUnit[i];
			}
		}
		return null;
	}
	
	//인간 하루미, 하루미 기어슈타르트는 같은 체인을 가져서 같이 가지지 못한다. 해당 코드로 확인 필요
	public static bool CheckChainUnit(string BaseCode)
	{
		// Slots without a table row are skipped, so empty slots never match.
		for (int i = 0; i < m_aUnit.Count; ++i)
		{
			if (m_aUnit[i].tbl == null)
				continue;
			
			if (m_aUnit[i].tbl.strBaseCode == BaseCode)			//두 스트링이 같다면 해당 기본 BaseCode는 같은 체인으로 볼 수 있다.
				return true;
		}
		
		return false;
	}
	
	public static CUnitInfo GetUnitAt( int nIdx )
	{
		if( nIdx < 0 || nIdx >= m_aUnit.Count )
			return null;
		
		return m_aUnit[nIdx];
	}
	
	/// <summary>
	/// Replaces the slot object itself. Anything still holding the old CUnitInfo keeps seeing it.
	/// </summary>
	public static bool SetUnitAt( int nIdx, CUnitInfo unit )
	{
		if( nIdx < 0 || nIdx >= m_aUnit.Count )
			return false;

		m_aUnit[nIdx] = unit;
		return true;
	}
	
	public static int GetUnitCnt()
	{
		int cnt = 0;
		for(int i = 0; i < m_aUnit.Count; i++)
		{
			if( m_aUnit[i].IsValid() == true )
				cnt++;
		}
		return cnt;
	}
	
	public static int GetUnitCnt( CUnitData tbl )
	{
		if( tbl == null )
			return 0;
		
		int cnt = 0;
		for( int i = 0; i < m_aUnit.Count; i++ )
		{
			// Compares table rows by reference, so only units sharing the same loaded row are
			// counted.
			if( m_aUnit[i].tbl == tbl )
				cnt++;
		}
		return cnt;
	}
	
	/// <summary>
	/// Counts used slots within byUnitSlotCnt only. For example, 50 slots with 47 nonzero serials
	/// gives 3. Units sorted into slots past that count are not seen.
	/// </summary>
	public static int GetEmptyUnitSlotCnt()
	{
		int used_cnt = 0;
		for( int i = 0; i < data.byUnitSlotCnt; i++ )
		{
			if( m_aUnit[i].data.Serial != 0 )
				used_cnt++;
		}
		return data.byUnitSlotCnt - used_cnt;
	}
	
	public static bool RemoveUnit( long Serial )
	{
		CUnitInfo Unit = GetUnit( Serial );
		if (Unit == null)
			return false;
		
		// Empties the slot in place instead of removing it, keeping the list at USER_MAX_UNIT
		// entries.
		Unit.Init();
		return true;
	}	
	
	public static void SortUnit(System.Comparison<CUnitInfo > comparison)
	{
		// Reorders the slot objects, so indexes obtained earlier from GetUnitAt or
		// FindEmptyUnitSlot may then point at other units.
		m_aUnit.Sort(comparison);
	}
	#endregion
	
	
	//*************************//
	//		Pet 정보
	//*************************//
	#region Pet
	public static void AddPet( UNIT_DATA data, bool bNew = true )
	{
		// Same flow as AddUnit, with the free slot chosen among all USER_MAX_PET pet slots.
		int pos = FindEmptyPetSlot();
		if( pos == -1 )
		{
			CpDebug.Log("error");
			return;
		}
		
		CUnitInfo Unit = GetPetAt(pos);
		if (Unit == null)
			return;
		
		bool result = Unit.UpdateData( data );
		if( result == true )
		{
			if( bNew == true )
				DB.Save_NewKey( data.Serial.ToString() );
		}
		else
		{
			CpDebug.Log("error");
			return;
		}
	}
	
	public static int FindEmptyPetSlot()
	{
		for( int i = 0; i < Const.USER_MAX_PET; i++ )
		{
			if( m_aPet[i].data.Serial == 0 )
			{
				return i;
			}
		}
		return -1;
	}

	public static CUnitInfo GetPet( long Serial )
	{
		for( int i = 0; i < m_aPet.Count; i++ )
		{
			if( Serial != 0 && m_aPet[i].data.Serial == Serial )
			{
				return m_aPet[i];
			}
		}
		return null;
	}
	
	public static CUnitInfo GetPetAt( int nIdx )
	{
		if( nIdx < 0 || nIdx >= m_aPet.Count )
			return null;
		return m_aPet[nIdx];
	}
	
	public static bool SetPetAt( int nIdx, CUnitInfo unit )
	{
		if( nIdx < 0 || nIdx >= m_aPet.Count )
			return false;
		
		m_aPet[nIdx] = unit;
		return true;
	}
	
	public static int GetPetCnt()
	{
		int cnt = 0;
		for( int i = 0; i < m_aPet.Count; i++ )
		{
			if( m_aPet[i].IsValid() == true )
				cnt += 1;
		}
		return cnt;
	}
	
	public static int GetPetCnt( CUnitData tbl )
	{
		if( tbl == null )
			return 0;
		
		int cnt = 0;
		for( int i = 0; i < m_aPet.Count; i++ )
		{
			if( m_aPet[i].tbl == tbl )
				cnt += 1;
		}
		return cnt;
	}
	
	public static int GetEmptyPetSlotCnt()
	{
		int used_cnt = 0;
		// The pet count is bounded by USER_MAX_PET, so the result is that constant minus the slots
		// with a nonzero serial.
		for( int i = 0; i < (int)Const.USER_MAX_PET; i++ )
		{
			if( m_aPet[i].data.Serial != 0 )
				used_cnt += 1;
		}
		return (int)Const.USER_MAX_PET - used_cnt;
	}

	public static bool RemovePet( long Serial )
	{
		CUnitInfo Pet = GetPet( Serial );
		if (Pet == null)
			return false;

		Pet.Init();
		return true;
	}
	
	public static void SortPet(System.Comparison<CUnitInfo> comparison)
	{
		m_aPet.Sort(comparison);
	}
	#endregion
	
	//*************************//
	//	Item 정보
	//*************************//
	#region Item
	public static void SortItem(System.Comparison<CItem > comparison)
	{
		Item.Sort(comparison);
	}
	
	public static void SortPiece(System.Comparison<CItem > comparison)
	{
		Piece.Sort(comparison);
	}
	
	public static void SortSoulStone(System.Comparison<CItem > comparison)
	{
		SoulStone.Sort(comparison);
	}
	
	/// <summary>
	/// Picks a comparer from the sort mode and slot; unsupported combinations return null. The
	/// whole inventory is then sorted with it, which changes Item's order for every caller, and the
	/// first slot becomes the only candidate. It is rejected if empty, if its class restriction
	/// differs from the unit's class (None fits any class), if its type does not fit the slot, or
	/// if the comparer ranks the tooltip unit's current equip first.
	/// </summary>
	public static CItem GetBestItem( CUnitInfo unit, eEquipSlot slot, eSortBestItem sort )
	{
		System.Comparison<CItem> comparison = null;
		switch( sort )
		{
			case eSortBestItem.Standard:
				switch( slot )
				{
					case eEquipSlot.Weapon:		comparison = InvenSort.Sort_Item_BestWeapon_Std;		break;
					case eEquipSlot.Armor:		comparison = InvenSort.Sort_Item_BestArmor_Std;			break;
					case eEquipSlot.Necklace:	comparison = InvenSort.Sort_Item_BestNecklace_Std;		break;
					case eEquipSlot.Ring:		comparison = InvenSort.Sort_Item_BestRing_Std;			break;
					default:	return null;
				}
				break;
			case eSortBestItem.GainGold:
				switch( slot )
				{
					case eEquipSlot.Weapon:		comparison = InvenSort.Sort_Item_BestWeapon_Gold;		break;
					case eEquipSlot.Armor:		comparison = InvenSort.Sort_Item_BestArmor_Gold;		break;
					case eEquipSlot.Necklace:	comparison = InvenSort.Sort_Item_BestNecklace_Gold;		break;
					case eEquipSlot.Ring:		comparison = InvenSort.Sort_Item_BestRing_Gold;			break;
					default:	return null;
				}
				break;
			case eSortBestItem.GainItem:
				switch( slot )
				{
					case eEquipSlot.Weapon:		comparison = InvenSort.Sort_Item_BestWeapon_Item;		break;
					case eEquipSlot.Armor:		comparison = InvenSort.Sort_Item_BestArmor_Item;		break;
					case eEquipSlot.Necklace:	comparison = InvenSort.Sort_Item_BestNecklace_Item;		break;
					case eEquipSlot.Ring:		comparison = InvenSort.Sort_Item_BestRing_Item;			break;
					default:	return null;
				}
				break;
			case eSortBestItem.GainExp:
				switch( slot )
				{
					case eEquipSlot.Weapon:		comparison = InvenSort.Sort_Item_BestWeapon_Exp;		break;
					case eEquipSlot.Armor:		comparison = InvenSort.Sort_Item_BestArmor_Exp;			break;
					case eEquipSlot.Necklace:	comparison = InvenSort.Sort_Item_BestNecklace_Exp;		break;
					case eEquipSlot.Ring:		comparison = InvenSort.Sort_Item_BestRing_Exp;			break;
					default:	return null;
				}
				break;
			default:	return null;
		}
		
		
		// 다른 정렬과 순서를 맞추기 위해서 sort를 다시한다.
		SortItem( comparison );
		
		// After sorting, only the first slot is checked; no later slot is tried.
		if( User.Item[0].IsValid() == false )
			return null;
		// 종족 확인
		if( unit != null && unit.IsValid() == true )
		{
			if( User.Item[0].m_Tbl.eEquipType != eClassType.None )
			{
				if( User.Item[0].m_Tbl.eEquipType != unit.tbl.classType )
					return null;
			}
		}
		
		// 장착 슬롯 확인
		switch( User.Item[0].m_Tbl.itemType )
		{
			case eItemType.Weapon:	if( slot != eEquipSlot.Weapon )		return null;	break;
			case eItemType.Armor:	if( slot != eEquipSlot.Armor )		return null;	break;
			case eItemType.Necklace:if( slot != eEquipSlot.Necklace )	return null;	break;
			case eItemType.Ring:	if( slot != eEquipSlot.Ring )		return null;	break;
			default:	return null;
		}
		
		// Compares the item TooltipUnit.m_UnitInfo has equipped in that slot against the
		// candidate. Only an exact result of -1 rejects the candidate.
		if( comparison( TooltipUnit.m_UnitInfo.equip[(int)slot], User.Item[0] ) == -1 )
			return null;
		
		return User.Item[0];
	}
	
	/// <summary>
	/// Sums the matching effect's flat values when bAddValue is true, or its multiplier values
	/// otherwise. The sum covers base options, upgrade options and the options of socketed cards
	/// with a table row. Weapons and rings count only card options 0 and 1; other item types count
	/// only options 2 and up. For example, with four card options, an armor counts options 2 and 3.
	/// </summary>
	public static float GetBestItemOptValue( eContEff eff, CItem item, bool bAddValue )
	{
		if( item == null || item.IsValid() == false )
			return 0.0f;
		
		if( eff == eContEff.CNT )
		{
			return 0.0f;
		}
		
		float value = 0f;
		if( bAddValue == true )
		{
			for( int i = 0; i < (int)Const.ITEM_BASE_MAX_OPTION; i++ )
			{
				if( item.m_aOption[i].eEffect == eff )
				{
					value += item.m_aOption[i].fAddValue;
				}
			}
			
			for( int i = 0; i < (int)Const.ITEM_BASE_MAX_UP_OPTION; i++ )
			{
				if( item.m_aUpExOption[i].eEffect == eff)
				{
					value += item.m_aUpExOption[i].fAddValue;
				}
			}
			
			for( int j = 0; j < (int)Const.ITEM_MAX_CARD; j++ )
			{
				if( item.m_aCard[j].m_Tbl == null )
					continue;
				
				for( int i = 0; i < (int)Const.CARD_MAX_OPTION ; i++ )
				{
					if( item.m_Tbl.itemType == eItemType.Weapon || item.m_Tbl.itemType == eItemType.Ring )
					{
						if( i >= 2 )
							continue;
					}
					else
					{
						if( i < 2 )
							continue;
					}
					
					if( item.m_aCard[j].m_aOption[i].eEffect == eff )
					{
						value += item.m_aCard[j].m_aOption[i].fAddValue;
					}
				}
			}
		}
		else
		{
			for( int i = 0; i < (int)Const.ITEM_BASE_MAX_OPTION; i++ )
			{
				if( item.m_aOption[i].eEffect == eff )
				{
					value += item.m_aOption[i].fMultiValue;
				}
			}
			
			for( int i = 0; i < (int)Const.ITEM_BASE_MAX_UP_OPTION; i++ )
			{
				if( item.m_aUpExOption[i].eEffect == eff )
				{
					value += item.m_aUpExOption[i].fMultiValue;
				}
			}
			
			for( int j = 0; j < (int)Const.ITEM_MAX_CARD; j++ )
			{
				if( item.m_aCard[j].m_Tbl == null )
					continue;
				
				for( int i = 0; i < (int)Const.CARD_MAX_OPTION ; i++ )
				{
					if( item.m_Tbl.itemType == eItemType.Weapon || item.m_Tbl.itemType == eItemType.Ring )
					{
						if( i >= 2 )
							continue;
					}
					else
					{
						if( i < 2 )
							continue;
					}

					if( item.m_aCard[j].m_aOption[i].eEffect == eff )
					{
						value += item.m_aCard[j].m_aOption[i].fMultiValue;
					}
				}
			}
		}
		
		return value;
	}
	
	/// <summary>
	/// An inventory slot already holding the serial is updated in place; equipped items are not
	/// searched. Otherwise the first empty slot within byItemSlotCnt is reset and filled. When the
	/// inventory is full, the item is dropped without a log.
	/// </summary>
	public static void AddItem( ITEM_DATA data, bool bNew = true )
	{
		CItemData tbl = ItemTbl.GetData( data.wIdx );
		if( tbl == null )
		{
			CpDebug.Log("error");
			return;
		}

		CItem item = GetItem( data.Serial, eFromType.Inven );
		if( item != null )
		{
			item.UpdateItem( data, tbl );
			
			if( bNew == true )
			{
				DB.Save_NewKey( data.Serial.ToString() );
			}
			return;
		}
		
		int pos = FindEmptyItemSlot();
		if( pos == -1 )
		{
			return;
		}
		
		Item[pos].Init();
		Item[pos].UpdateItem( data, tbl );
		
		if( bNew == true )
		{
			DB.Save_NewKey( data.Serial.ToString() );
		}
	}
	
	public static int FindEmptyItemSlot()
	{
		for( int i = 0; i < data.byItemSlotCnt; i++ )
		{
			if( Item[i].m_Data.Serial == 0 )
			{
				return i;
			}
		}
		return -1;
	}
	
	/// <summary>
	/// Gives the same number as GetEmptyItemSlotCnt, counted directly as empty slots.
	/// </summary>
	public static int FindEmptyItemSlotCount()
	{
		int cnt = 0;
		for( int i = 0; i < data.byItemSlotCnt; i++ )
		{
			if( Item[i].m_Data.Serial == 0 )
				cnt++;
		}
		return cnt;
	}

	public static int GetItemCount( string strCode )
	{
		CItemData tbl = ItemTbl.GetData( strCode );
		if( tbl == null )
			return 0;
		return GetItemCount( tbl.wIdx );
	}
	
	/// <summary>
	/// Sums nCount over every slot with this wIdx, without an IsValid check. A wIdx of 0 always
	/// gives 0.
	/// </summary>
	public static int GetItemCount( int wIdx )
	{
		int nCount = 0;
		for( int i = 0; i < Item.Count; ++i )
		{
			CItem item = Item[i];
			if( wIdx != 0 && item.m_Data.wIdx == wIdx)
			{
				nCount += item.m_Data.nCount;
				continue;
			}
		}
		return nCount;
	}
	
	/// <summary>
	/// Searches inventory first, then every unit's equipped items. A serial present in both returns
	/// the inventory copy.
	/// </summary>
	public static CItem GetItem( long Serial )
	{
		for( int i = 0; i < Item.Count; i++ )
		{
			if( Serial != 0 && Item[ i ].m_Data.Serial == Serial )
			{
				return Item[ i ];
			}
		}
		
		// 장비 인벤에서 못찾았다면 장착중인 장비에서 찾아본다.
		for( int i = 0; i < m_aUnit.Count; i++ )
		{
			for( int j = 0; j < m_aUnit[i].equip.Length; j++ )
			{
				if( Serial != 0 && m_aUnit[i].equip[j].m_Data.Serial == Serial )
				{
					return m_aUnit[i].equip[j];
				}
			}
		}
		return null;
	}
	
	/// <summary>
	/// Searches only the named location; any other eFromType returns null.
	/// </summary>
	public static CItem GetItem( long Serial, eFromType fromType )
	{
		switch( fromType )
		{
		case eFromType.Inven:
			for( int i = 0; i < Item.Count; i++ )
			{
				if( Serial != 0 && Item[ i ].m_Data.Serial == Serial )
				{
					return Item[ i ];
				}
			}
			return null;
			
		case eFromType.UnitEquip:
			for( int i = 0; i < m_aUnit.Count; i++ )
			{
				for( int j = 0; j < m_aUnit[i].equip.Length; j++ )
				{
					if( Serial != 0 && m_aUnit[i].equip[j].m_Data.Serial == Serial )
					{
						return m_aUnit[i].equip[j];
					}
				}
			}	
			
			return null;
		}
		
		return null;
	}
	
	public static int GetEmptyItemSlotCnt()
	{
		int used_cnt = 0;
		for( int i = 0; i < data.byItemSlotCnt; i++ )
		{
			if( Item[i].m_Data.Serial != 0 )
				used_cnt++;
		}
		return data.byItemSlotCnt - used_cnt;
	}
	
	/// <summary>
	/// Consumes stacks of this table row in list order. For example, stacks of 3 and 5 with a
	/// request for 4: the first stack is emptied (remaining 1), then the second drops to 4. If the
	/// stacks total less than requested, all of them are emptied and the rest is ignored. Emptied
	/// stacks also lose their new key.
	/// </summary>
	public static void RemoveItem( CItemData tbl, int nCnt )
	{
		if( tbl == null || nCnt <= 0 )
			return;
		
		for( int i = 0; i < Item.Count; i++ )
		{
			if( Item[i].IsValid() == false || Item[i].m_Tbl != tbl )
				continue;
			
			if( Item[i].m_Data.nCount < nCnt )
			{
				nCnt -= Item[i].m_Data.nCount;
				DB.Delete_NewKey( Item[i].m_Data.Serial.ToString() );
				Item[i].Init();
			}
			else if( Item[i].m_Data.nCount == nCnt )
			{
				DB.Delete_NewKey( Item[i].m_Data.Serial.ToString() );
				Item[i].Init();
				return;
			}
			else
			{
				Item[i].m_Data.nCount -= nCnt;
				return;
			}
		}
	}
	
	/// <summary>
	/// Acts only on the slot that is the same object as removeItem. Unlike the table overload, it
	/// leaves saved new keys untouched.
	/// </summary>
	public static bool RemoveItem( CItem removeItem, int nCnt )
	{
		if( removeItem == null || nCnt <= 0 )
			return false;
		
		for( int i = 0; i < Item.Count; i++ )
		{
			if( Item[i] != removeItem )
				continue;
			
			if( Item[i].IsValid() == false )
				return false;
			
			if( Item[i].m_Data.nCount < nCnt )
			{
				nCnt -= Item[i].m_Data.nCount;
				Item[i].Init();
			}
			else if( Item[i].m_Data.nCount == nCnt )
			{
				Item[i].Init();
				return true;
			}
			else
			{
				Item[i].m_Data.nCount -= nCnt;
				return true;
			}
		}
		return true;	// 다 지웠다.
	}
	
	public static int GetItemCnt( string strCode )
	{
		return GetItemCnt( ItemTbl.GetData( strCode ) );
	}
	
	public static int GetItemCnt( CItemData tbl )
	{
		if( tbl == null )
			return 0;
		
		int cnt = 0;
		for( int i = 0; i < Item.Count; i++ )
		{
			if( Item[i].IsValid() == false )
				continue;
			
			if( Item[i].m_Tbl == tbl )
				cnt += Item[i].m_Data.nCount;
		}
		return cnt;
	}
	
	/// <summary>
	/// Returns the serial of the first valid slot with this table row, or 0 when there is none.
	/// </summary>
	public static long GetItemSerial( CItemData tbl )
	{
		if( tbl == null )
			return 0;
		
		for( int i = 0; i < Item.Count; i++ )
		{
			if( Item[i].IsValid() == false )
				continue;
			
			if( Item[i].m_Tbl == tbl )
				return Item[i].m_Data.Serial;
		}
		return 0;
	}
	
	#endregion
	
	//*************************//
	//		카드
	//*************************//
	#region Card
	public static void AddCard( CARD_DATA data, bool bNew = true )
	{
		// Unlike AddItem, no existing serial is looked for; each card takes a fresh slot within
		// byCardSlotCnt and is dropped silently when none is free. The data is copied into the
		// slot's existing m_Data before UpdateCard runs.
		CItemData tbl = ItemTbl.GetData( data.wIdx );
		if( tbl == null )
		{
			CpDebug.Log("error");
			return;
		}
		
		int pos = FindEmptySlot();
		if( pos == -1 )
		{
			return;
		}
		
		// 같은 카드가 들어온 경우 번호가 같아도 다음번 슬롯에 들어가야한다.
		Card[pos].Init();
		Card[pos].m_Data.Copy( data );
		Card[pos].m_Tbl = tbl;
		Card[pos].UpdateCard();
		
		if( bNew == true )
		{
			DB.Save_NewKey( data.Serial.ToString() );
		}
	}
	
	public static int FindEmptySlot()
	{
		for( int i = 0; i < data.byCardSlotCnt; i++ )
		{
			if( Card[i].m_Data.Serial == 0 )
			{
				return i;
			}
		}
		return -1;
	}
	
	public static int GetEmptySlotCnt()
	{
		int used_cnt = 0;
		for( int i = 0; i < data.byCardSlotCnt; i++ )
		{
			if( Card[i].m_Data.Serial != 0 )
				used_cnt++;
		}
		return data.byCardSlotCnt - used_cnt;
	}

	/// <summary>
	/// Only loose cards in Card are searched; cards socketed into items are not found here.
	/// </summary>
	public static CCard GetCard( long Serial )
	{
		foreach( CCard card in Card )
		{
			if( Serial != 0 && card.m_Data.Serial == Serial )
			{
				return card;
			}
		}
		return null;
	}
	
	public static bool HaveCard()
	{
		for( int i = 0; i < Card.Count; i++ )
		{
			if( Card[i].IsValid() == true )
			{
				return true;
			}
		}
		return false;
	}
	#endregion
	
	//*************************//
	//		정수
	//*************************//
	#region Essence
	public static void AddEssence( ITEM_DATA data, bool bNew = true )
	{
		// Rejects rows that are missing or not of type Essence. An existing serial is updated in
		// place; otherwise the first empty slot among all Essence entries is used, with no
		// per-user slot count.
		CItemData tbl = ItemTbl.GetData( data.wIdx );
		if( tbl == null || tbl.itemType != eItemType.Essence )
		{
			CpDebug.Log("error");
			return;
		}

		CItem essence = GetEssence( data.Serial );
		if( essence != null )
		{
			essence.UpdateItem( data, tbl );
			
			if( bNew == true )
			{
				DB.Save_NewKey( data.Serial.ToString() );
			}
			return;
		}
		
		int pos = FindEmptyEssenceSlot();
		if( pos == -1 )
		{
			return;
		}
		
		Essence[pos].Init();
		Essence[pos].UpdateItem( data, tbl );
		
		if( bNew == true )
		{
			DB.Save_NewKey( data.Serial.ToString() );
		}
	}

	public static CItem GetEssence( long Serial )
	{
		for( int i = 0; i < Essence.Count; i++ )
		{
			if( Serial != 0 && Essence[ i ].m_Data.Serial == Serial )
			{
				return Essence[ i ];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Returns the first slot whose table code matches; further stacks of the same code are not
	/// seen.
	/// </summary>
	public static CItem GetEssence( string strCode )
	{
		for( int i = 0; i < Essence.Count; ++i )
		{
			if( Essence[i].m_Tbl != null && Essence[i].m_Tbl.code == strCode )
			{
				return Essence[i];
			}
		}
		return null;
	}
	
	public static int FindEmptyEssenceSlot()
	{
		for( int i = 0; i < Essence.Count; i++ )
		{
			if( Essence[i].m_Data.Serial == 0 )
			{
				return i;
			}
		}
		
		return -1;
	}
	
	public static int GetEssenceCnt( string strCode )
	{
		return GetEssenceCnt( ItemTbl.GetData( strCode ) );
	}
	
	public static int GetEssenceCnt( CItemData tbl )
	{
		if( tbl == null )
			return 0;
		
		int cnt = 0;
		for( int i = 0; i < Essence.Count; i++ )
		{
			if( Essence[i].IsValid() == false )
				continue;
			
			if( Essence[i].m_Tbl == tbl )
				cnt += Essence[i].m_Data.nCount;
		}
		return cnt;
	}
	#endregion
	
	//*************************//
	//		조각
	//*************************//
	#region Piece
	public static void AddPiece( ITEM_DATA data, bool bNew = true )
	{
		// Same flow as AddEssence, restricted to Piece rows and the Piece list.
		CItemData tbl = ItemTbl.GetData( data.wIdx );
		if( tbl == null || tbl.itemType != eItemType.Piece )
		{
			CpDebug.Log("error");
			return;
		}

		CItem piece = GetPiece( data.Serial );
		if( piece != null )
		{
			piece.UpdateItem( data, tbl );
			
			if( bNew == true )
			{
				DB.Save_NewKey( data.Serial.ToString() );
			}
			return;
		}
		
		int pos = FindEmptyPieceSlot();
		if( pos == -1 )
		{
			return;
		}
		
		Piece[pos].Init();
		Piece[pos].UpdateItem( data, tbl );
		
		if( bNew == true )
		{
			DB.Save_NewKey( data.Serial.ToString() );
		}
	}

	public static CItem GetPiece( long Serial )
	{
		for( int i = 0; i < Piece.Count; i++ )
		{
			if( Serial != 0 && Piece[ i ].m_Data.Serial == Serial )
			{
				return Piece[ i ];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Converts the index to its table row and sums nCount over valid slots that share that row.
	/// </summary>
	public static int GetPieceCnt( ushort wIdx )
	{
		return GetPieceCnt( ItemTbl.GetData( wIdx ) );
	}
	
	public static int GetPieceCnt( string strCode )
	{
		return GetPieceCnt( ItemTbl.GetData( strCode ) );
	}
	
	public static int GetPieceCnt( CItemData tbl )
	{
		if( tbl == null )
			return 0;
		
		int cnt = 0;
		for( int i = 0; i < Piece.Count; i++ )
		{
			if( Piece[i].IsValid() == false )
				continue;
			
			if( Piece[i].m_Tbl == tbl )
				cnt += Piece[i].m_Data.nCount;
		}
		return cnt;
	}
	
	public static int GetEmptyPieceSlotCnt()
	{
		int used_cnt = 0;
		for( int i = 0; i < Const.USER_MAX_PIECE; i++ )
		{
			if( Piece[i].m_Data.Serial != 0 )
				used_cnt += 1;
		}
		return Const.USER_MAX_PIECE - used_cnt;
	}
	
	public static int FindEmptyPieceSlot()
	{
		for( int i = 0; i < Piece.Count; i++ )
		{
			if( Piece[i].m_Data.Serial == 0 )
			{
				return i;
			}
		}
		
		return -1;
	}
	#endregion
	
	//*************************//
	//		메달
	//*************************//
	#region Medal
	public static void AddMedal( ITEM_DATA data, bool bNew = true, bool bIgnoreTbl = false )
	{
		// An index of 0 is ignored before any lookup. With bIgnoreTbl true, the type check is
		// skipped and the looked-up row, possibly null or of another type, is passed straight to
		// UpdateItem.
		if( data.wIdx == 0 )	return;
		
		CItemData tbl = ItemTbl.GetData( data.wIdx );
		if( bIgnoreTbl == false )
		{
			if( tbl == null || tbl.itemType != eItemType.Medal )
			{
				CpDebug.Log("error");
				return;
			}
		}

		CItem medal = GetMedal( data.Serial );
		if( medal != null )
		{
			medal.UpdateItem( data, tbl );
			
			if( bNew == true )
			{
				DB.Save_NewKey( data.Serial.ToString() );
			}
			return;
		}
		
		int pos = FindEmptyMedalSlot();
		if( pos == -1 )
		{
			return;
		}
		
		Medal[pos].Init();
		Medal[pos].UpdateItem( data, tbl );
		
		if( bNew == true )
		{
			DB.Save_NewKey( data.Serial.ToString() );
		}
	}

	public static CItem GetMedal( long Serial )
	{
		for( int i = 0; i < Medal.Count; i++ )
		{
			if( Serial != 0 && Medal[ i ].m_Data.Serial == Serial )
			{
				return Medal[ i ];
			}
		}
		return null;
	}
	
	/// <summary>
	/// Slots without a table row are skipped; the first slot whose code matches is returned.
	/// </summary>
	public static CItem GetMedal( string strCode )
	{
		for( int i = 0; i < Medal.Count; ++i )
		{
			if( Medal[i].m_Tbl != null && Medal[i].m_Tbl.code == strCode )
			{
				return Medal[i];
			}
		}
		return null;
	}

	public static int GetMedalCnt( string strCode )
	{
		return GetMedalCnt( ItemTbl.GetData( strCode ) );
	}
	
	public static int GetMedalCnt( CItemData tbl )
	{
		if( tbl == null )
			return 0;
		
		int cnt = 0;
		for( int i = 0; i < Medal.Count; i++ )
		{
			if( Medal[i].IsValid() == false )
				continue;
			
			if( Medal[i].m_Tbl == tbl )
				cnt += Medal[i].m_Data.nCount;
		}
		return cnt;
	}
	
	public static int GetEmptyMedalSlotCnt()
	{
		int used_cnt = 0;
		for( int i = 0; i < Const.USER_MAX_MEDAL; i++ )
		{
			if( Medal[i].m_Data.Serial != 0 )
				used_cnt += 1;
		}
		return Const.USER_MAX_MEDAL - used_cnt;
	}
	
	public static int FindEmptyMedalSlot()
	{
		for( int i = 0; i < Medal.Count; i++ )
		{
			if( Medal[i].m_Data.Serial == 0 )
			{
				return i;
			}
		}
		
		return -1;
	}
	#endregion
	
	//*************************//
	// 	소울 스톤
	//*************************//
	#region SoulStone
	public static void AddSoulStone( ITEM_DATA data, bool bNew = true )
	{
		// Same flow as AddEssence, restricted to SoulStone rows. Stones already on a soul scroll
		// are not searched.
		CItemData tbl = ItemTbl.GetData( data.wIdx );
		if( tbl == null || tbl.itemType != eItemType.SoulStone )
		{
			CpDebug.Log("error");
			return;
		}

		CItem essence = GetSoulStone( data.Serial );
		if( essence != null )
		{
			essence.UpdateItem( data, tbl );
			
			if( bNew == true )
			{
				DB.Save_NewKey( data.Serial.ToString() );
			}
			return;
		}
		
		int pos = FindEmptySoulStoneSlot();
		if( pos == -1 )
		{
			return;
		}
		
		SoulStone[pos].Init();
		SoulStone[pos].UpdateItem( data, tbl );
		
		if( bNew == true )
		{
			DB.Save_NewKey( data.Serial.ToString() );
		}
	}
	
	/// <summary>
	/// Searches the soul stone inventory first, then every slot of every soul scroll.
	/// </summary>
	public static CItem GetSoulStone( long Serial )
	{
		for( int i = 0; i < SoulStone.Count; i++ )
		{
			if( Serial != 0 && SoulStone[ i ].m_Data.Serial == Serial )
			{
				return SoulStone[ i ];
			}
		}
		
		// 장비 인벤토리에서 못찾았다면 장착중인 장비에서 찾아본다.
		for( int i = 0; i < aSoulScroll.Length; i++ )
		{
			for( int j = 0; j < aSoulScroll[i].m_aEquip.Length; j++ )
			{
				if( Serial != 0 && aSoulScroll[i].m_aEquip[j].m_Data.Serial == Serial )
				{
					return aSoulScroll[i].m_aEquip[j];
				}
			}
		}
		return null;
	}
	
	public static CItem GetSoulStone( long Serial, eFromType fromType )
	{
		switch( fromType )
		{
		case eFromType.Inven:
			for( int i = 0; i < SoulStone.Count; i++ )
			{
				if( Serial != 0 && SoulStone[ i ].m_Data.Serial == Serial )
				{
					return SoulStone[ i ];
				}
			}
			return null;
			
		// The UnitEquip case finds nothing and falls through to null.
		case eFromType.UnitEquip:
			
			break;
		}
		
		return null;
	}
	
	public static int GetEmptySoulStoneSlotCnt()
	{
		int used_cnt = 0;
		for( int i = 0; i < Const.USER_MAX_SOUL_STONE; i++ )
		{
			if( SoulStone[i].m_Data.Serial != 0 )
				used_cnt += 1;
		}
		return data.bySoulStoneSlotCnt - used_cnt;
	}
	
	public static int FindEmptySoulStoneSlot()
	{
		for( int i = 0; i < SoulStone.Count; i++ )
		{
			if( SoulStone[i].m_Data.Serial == 0 )
			{
				return i;
			}
		}
		
		return -1;
	}
	#endregion
	
	//************************//
	//		Sorting
	//************************//
	#region Sorting
	
	public static void SortingNote()
	{
		// Sorts by date descending: comparing b to a puts the newest note first.
		NoteList.Sort( delegate( CNote a, CNote b ){
			return b.date.CompareTo( a.date );
		});
	}
	
	public static void SortingGift()
	{
		GiftList.Sort( delegate( CGift a, CGift b ){
			return b.date.CompareTo( a.date );
		});
	}
	#endregion
	
	//**********************************//
	//		루틴 선물상지 시간값 체커
	//**********************************//
	#region Quadruple
	public static bool EnableQuadTimer()
	{
		// Adds tQuadRuple seconds to the fixed base DateTime built here and compares the result
		// with DateTime.Now, the device's local clock rather than server time. Returns true until
		// that moment has passed.
		System.DateTime currentTime = new System.DateTime(1970,1,1,9,0,0).AddSeconds(data.tQuadRuple);
		System.TimeSpan CompareTime = currentTime - System.DateTime.Now;
		
		if (CompareTime >= System.TimeSpan.Zero)
			return true;
			
		return false;
	}
	/// <summary>
	/// Shows only the largest whole unit left: days when at least a day remains, hours when at
	/// least an hour remains, otherwise minutes prefixed with a markup tag. For example, 26 hours
	/// left shows a day count of 1. Under a minute left, or an expired timer, gives an empty
	/// string.
	/// </summary>
	public static string QuadRupleEndTimer()
	{
		string strComplete = string.Empty;
		
		System.DateTime currentTime = new System.DateTime(1970,1,1,9,0,0).AddSeconds(data.tQuadRuple);
		System.TimeSpan CompareTime = currentTime - System.DateTime.Now;
		
		if (CompareTime >= System.TimeSpan.Zero)
		{
			if(CompareTime.TotalDays >= 1)
				strComplete = CompareTime.Days.ToString() + " 일";
			else if (CompareTime.TotalHours >= 1)
				strComplete = CompareTime.Hours.ToString() + " 시간";
			else if (CompareTime.TotalMinutes >= 1)
				strComplete = "[FF0000]"+CompareTime.Minutes.ToString() + " 분";
		}
		return strComplete;
	}
	/// <summary>
	/// Chooses one stored store timestamp by m_nValue (1, 2 or 3) and subtracts the last known
	/// server time; any other value leaves 0. The seconds are multiplied by 10,000,000 because a
	/// TimeSpan counts 100-nanosecond ticks. For example, 30 hours left uses _02 with Days 1 and
	/// Hours 6, 2.5 hours uses _04 with Hours 2 and Minutes 30, and 0 uses _06 with 0 seconds. A
	/// negative result refreshes the store list and returns an empty string.
	/// </summary>
	public static string QuadRupleEndTimer_Desc(int m_nValue=0, int nCooltime =0)
	{	
		long CompareTime =0;
		switch(m_nValue)
		{ 
			case 1: //free_Unit 1: 모험,, 
				CompareTime = ( data.tLastStoreFreeUnit- m_tCurServerTime);
				break;
			case 2: //free_Item 2: 강화
				CompareTime = (data.tLastStoreFreeItem - m_tCurServerTime);
				break;
			case 3: //free_Item 3: 선택상자
				CompareTime = (data.tLastStoreFreeCard - m_tCurServerTime);
				break;
		}
		
		string strComplete = string.Empty;
		System.TimeSpan CompareTimeDay = new System.TimeSpan(CompareTime * 10000000);
		
		if (CompareTimeDay >= System.TimeSpan.Zero)
		{
			// The bands are tested from the largest down. From 48 up to 49 hours and from 24 up to
			// 25 hours the _03 string is used with Minutes.
			if(CompareTimeDay.TotalHours >= 49)
				strComplete = string.Format(KW.Get("STR_FREE DRAW_02"),CompareTimeDay.Days,CompareTimeDay.Hours);
			else if(CompareTimeDay.TotalHours >= 48 && CompareTimeDay.TotalHours < 49)
				strComplete = string.Format(KW.Get("STR_FREE DRAW_03"),CompareTimeDay.Days,CompareTimeDay.Minutes);
			
			else if(CompareTimeDay.TotalHours >= 25 && CompareTimeDay.TotalHours < 48)
				strComplete = string.Format(KW.Get("STR_FREE DRAW_02"),CompareTimeDay.Days,CompareTimeDay.Hours);
			else if(CompareTimeDay.TotalHours >= 24 && CompareTimeDay.TotalHours < 25)
				strComplete = string.Format(KW.Get("STR_FREE DRAW_03"),CompareTimeDay.Days,CompareTimeDay.Minutes);
			
			else if(CompareTimeDay.TotalHours >= 1 && CompareTimeDay.TotalHours < 24)
				strComplete = string.Format(KW.Get("STR_FREE DRAW_04"),CompareTimeDay.Hours,CompareTimeDay.Minutes);
			else if(CompareTimeDay.TotalMinutes >= 1 && CompareTimeDay.TotalMinutes < 60)
				strComplete= string.Format(KW.Get("STR_FREE DRAW_05"),CompareTimeDay.Minutes,CompareTimeDay.Seconds);
			else if(CompareTimeDay.TotalSeconds < 60)
				strComplete = string.Format(KW.Get("STR_FREE DRAW_06"),CompareTimeDay.Seconds);
		}
		else
			CpUI_Store.UpdateList();
		
		return strComplete;
	}
	
	#endregion
	
	//**********************************//
	//		서버시간
	//**********************************//
	#region Server Time
	public static void ServerTimeRes( ref SERVER_TIME_RES_S_TO_C recv )
	{
		// Stores the new server time and refreshes what depends on it: the store list, the summon
		// accumulator, the gold tree and connect reward state, and the time texts of two screens.
		// It also resets the gift play time to the local clock.
		m_tCurServerTime = recv.tCurServerTime;
		
		CpUI_Store.UpdateList();
		
		// RefreshTime initialize
		BattleRecord.m_fCanSummonAccumTime = 0.0f;
		// 트리쉐이크 골드 획득에 필요
		GoldTree.RecvServerTimeStateRes( ref recv );
		CpUI_Area_EndlessDungeon.ApplyTimeAndTimeText();
		CpUI_BattleInfo.ApplyTimeAndTimeText();
		
		Gift.m_tPlayTime = (long)Time.realtimeSinceStartup;
		
		ConnectReward.RecvServerTimeRes( ref recv );
	}
	#endregion Server Time

	//*************************//
	//		보상 아이템 데이터 추가	
	//*************************//
	#region CommonReward
	public static void AddReward( NETWORK.Protocol.REWARD reward )
	{
		// A reward with wIdx 0 is ignored before the type is read, including currency rewards.
		if( reward.wIdx == 0 )
			return;

		switch( (eRewardType)reward.byType )
		{
		case eRewardType.Unit:
			{
				// Unit rewards start at level 1 and go to the pet or unit list according to the
				// table's unit data type. A missing table row drops the reward.
				UNIT_DATA data = new UNIT_DATA( true );
				data.byLevel = 1;
				data.wIdx = reward.wIdx;
				data.Serial = reward.Serial;
				data.tDate = reward.tDate;
				
				CUnitData unit_tbl = UnitTbl.GetData( data.wIdx );
				if( unit_tbl == null )
					return;
				
				if( unit_tbl.unitDataType == eUnitDataType.Pet )
				{
					AddPet( data, true );
				}
				else
				{
					AddUnit( data, true );
				}
				
				// Grade Unique (the fifth) or higher, or units flagged byChatting, are announced in chat.
				if( (int)unit_tbl.grade >= (int)eGrade.Unique || unit_tbl.byChatting == 1 )
				{
					CChatting chatMsg = new CChatting();
					chatMsg.m_strID		= User.ID;
					chatMsg.m_eType		= eChatting.Unit;
					chatMsg.m_wIndex	= reward.wIdx;
					Chatting.SendChattingMsg( chatMsg.m_strID, chatMsg.m_eType, chatMsg.m_wIndex );
				}
			}
			break;
			
		case eRewardType.Item:
			{
				// Copies the lock flags and four option pairs from the reward before routing the
				// item by its table type.
				ITEM_DATA data = new ITEM_DATA( true );
				data.wIdx = reward.wIdx;
				data.Serial = reward.Serial;
				data.nCount = reward.nCnt;
				data.bLock[0] = reward.byLock[0];
				data.bLock[1] = reward.byLock[1];
				data.tDate = reward.tDate;
				data.nValue = reward.nValue;
				data.aOptionType[0] = reward.aOptionType[0];
				data.aOptionType[1] = reward.aOptionType[1];
				data.aOptionType[2] = reward.aOptionType[2];
				data.aOptionType[3] = reward.aOptionType[3];
				data.aOptionValue[0] = reward.aOptionValue[0];
				data.aOptionValue[1] = reward.aOptionValue[1];
				data.aOptionValue[2] = reward.aOptionValue[2];
				data.aOptionValue[3] = reward.aOptionValue[3];
				
				CItemData item_tbl = ItemTbl.GetData( reward.wIdx );
				if( item_tbl == null )
					return;
				
				switch( item_tbl.itemType )
				{
				// Gift tickets are not stored in any inventory.
				case eItemType.GiftTicket:
					break;
					
				case eItemType.Weapon:
				case eItemType.Armor:
				case eItemType.Necklace:
				case eItemType.Ring:
				// Equipment and any type not listed here go to the main inventory, and are
				// announced in chat at Unique grade or above.
				default:
					AddItem( data, true );
					if( (int)item_tbl.nGrade >= (int)eGrade.Unique )
					{
						CChatting chatMsg = new CChatting();
						chatMsg.m_strID		= User.ID;
						chatMsg.m_eType		= eChatting.Item;
						chatMsg.m_wIndex	= reward.wIdx;
						Chatting.SendChattingMsg( chatMsg.m_strID, chatMsg.m_eType, chatMsg.m_wIndex );
					}
					break;
					
				case eItemType.Essence:
					AddEssence( data, true );
					break;
					
				case eItemType.Piece:
					AddPiece( data, true );
					break;
					
				case eItemType.Medal:
					AddMedal( data, true );
					break;
					
				case eItemType.SoulStone:
					AddSoulStone( data, true );
					break;
				}
			}
			break;
		
		case eRewardType.Card:
			{
				CARD_DATA data = new CARD_DATA( true );
				data.wIdx = reward.wIdx;
				data.Serial = reward.Serial;
				data.tDate = reward.tDate;
				data.aOptionType[0] = reward.aOptionType[0];
				data.aOptionType[1] = reward.aOptionType[1];
				data.aOptionType[2] = reward.aOptionType[2];
				data.aOptionType[3] = reward.aOptionType[3];
				data.aOptionValue[0] = reward.aOptionValue[0];
				data.aOptionValue[1] = reward.aOptionValue[1];
				data.aOptionValue[2] = reward.aOptionValue[2];
				data.aOptionValue[3] = reward.aOptionValue[3];
				// The card is added before its table row is checked here; AddCard does its own
				// lookup. A missing row only skips the announcement.
				AddCard( data, true );
				
				CItemData card_tbl = ItemTbl.GetData( reward.wIdx );
				if( card_tbl == null )
					return;
				
				if( (int)card_tbl.nGrade >= (int)eGrade.Unique )
				{
					CpDebug.Log("Chatting Send");
					CChatting chatMsg = new CChatting();
					chatMsg.m_strID		= User.ID;
					chatMsg.m_eType		= eChatting.Item;
					chatMsg.m_wIndex	= reward.wIdx;
					Chatting.SendChattingMsg( chatMsg.m_strID, chatMsg.m_eType, chatMsg.m_wIndex );
				}
			}
			
			break;
		
		case eRewardType.Gold:
			// Currency rewards assign nCnt as the new value rather than adding it to the current
			// one.
			data.nMoney = reward.nCnt;
			break;
			
		case eRewardType.HeroCoin:
			data.nHCoin = reward.nCnt;
			break;

		case eRewardType.Gem:
			data.nGem = reward.nCnt;
			break;

		case eRewardType.GP:
			data.nGp = reward.nCnt;
			break;
			
		case eRewardType.GCoin:
			data.nGuildCoin = reward.nCnt;
			break;

		case eRewardType.SP:
			data.nSp = reward.nCnt;
			break;

		case eRewardType.AP:
			data.nAp = reward.nCnt;
			break;
		}
	}
	#endregion CommonReward
	
	//*************************//
	//		ReConnect Save/Load
	//*************************//
	#region ReConnect
	public static void ReConnect_Save()
	{
		// Copies the ID and the three session keys into the reconnect fields and arms m_bReConnect
		// so that ReConnect will restore them.
		m_bReConnect = true;
		m_szID_ReConnect = User.ID;
		m_byDID_ReConnect = User.data.byDID;
		m_nID_Fenvirio_ReConnect = User.data.nID_Fenvirio;
		m_nSessionKey_ReConnect = User.data.nSessionKey;
		
		m_byLogin = 0;
	}
	
	public static void ReConnect_Load()
	{
		// Disarms the flag and writes the saved ID and keys back. It must run after anything that
		// replaces data, such as RecvUserInfo, or the restored keys would be lost with the old
		// object.
		m_bReConnect = false;
		
		User.ID = m_szID_ReConnect;
		User.data.byDID = m_byDID_ReConnect;
		User.data.nID_Fenvirio = m_nID_Fenvirio_ReConnect;
		User.data.nSessionKey = m_nSessionKey_ReConnect;
	}
	
	public static void ReConnect()
	{
		if( m_bReConnect == true )
			ReConnect_Load();
	}
	#endregion ReConnect
	
	
	// Vip ----------------------------------------------------//
	/**
	 * 해당 컨텐츠의 혜택이 0보다 큰가 ( 0이면 혜택 없음 )
	 */
	public static bool IsVipBenefit( eVipBenefitType benefitType, eVipContentsType contentsType )
	{
		// Adds up the matching benefit values over VIP grades 1 through nVipGrade and stops at the
		// first grade with no table row. Returns true when the total is nonzero, so positive and
		// negative values that cancel out count as no benefit.
		float fBenefit = 0.0f;
		for( int j = 0; j < User.data.nVipGrade; j++ )
		{
			CVipData data = VipTbl.GetData( (ushort)(j+1) ); 
			if( data == null )
				break;
			
			for( int i = 0; i < (int)Const.VIP_BENEFIT_MAX; ++i )
			{
				if( data.aBenefit[i].nKind == (int)benefitType && data.aBenefit[i].nType == (int)contentsType )
				{
					fBenefit += data.aBenefit[i].fValue;
				}
			}
		}

		if(fBenefit != 0f) 
			return true;
		else
			return false;
	}
	
	
	/**
	 * 컨텐츠 혜택값 가져오기 ( 0 이면 혜택이 없음 )
	 */
	public static float GetVipBenefit( eVipBenefitType benefitType, eVipContentsType contentsType )
	{
		// Same total as IsVipBenefit, returned as the value. For example, at grade 3, where grades
		// 1 and 3 grant 5 and 10 for this benefit and grade 2 grants nothing, the result is 15.
		float fBenefit = 0.0f;
		for( int j = 0; j < User.data.nVipGrade; j++ )
		{
			CVipData data = VipTbl.GetData( (ushort)(j+1) );
			if( data == null )
				break;
			
			for( int i = 0; i < (int)Const.VIP_BENEFIT_MAX; ++i )
			{
				if( data.aBenefit[i].nKind == (int)benefitType && data.aBenefit[i].nType == (int)contentsType )
				{
					fBenefit += data.aBenefit[i].fValue;
				}
			}
		}

		return fBenefit;
	}
	// Vip ----------------------------------------------------//
}
