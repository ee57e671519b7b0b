//====================================================================================================
// 파일명 : GlobalDefineStruct.cs
// 설  명 : 공용 구조체
//====================================================================================================

/*
Code Convention
http://sourcemaking.com/books/C_sharp_coding_standards_and_programming_guidelines
*/


using System;

namespace NETWORK.Protocol
{
	/// <summary>
	/// Managed record of the player's account state; it has no marshaling attributes.
	/// default(USER_DATA) skips both constructors and leaves every string and array null.
	/// </summary>
	public struct USER_DATA
	{
		public byte byDID; // 동의어, 케릭터 슬롯 번호

		public int  nID_Fenvirio;
		public string  chName; // 닉네임
		public ulong nSessionKey;

		public byte byLevel;
		public int  nExp;

		public byte byKingdom;

		public byte byUnitSlotCnt; // 유닛 슬롯 갯수
		public byte byItemSlotCnt; // 아이템 슬롯 갯수
		public byte byCardSlotCnt; // 카드 슬롯 갯수
		public byte bySoulStoneSlotCnt; // 소울스톤 슬롯 갯수

		public byte byFriendCnt;   // 친구수
		public byte byFriendMax;   // 최대 친구수

		public int  nMoney;
		public int  nHCoin; // 보석
		public int  nGem; // 보석

		public int  nGuildCoin; // 길드 코인
		public int  nFriendPoint; // 우정포인트

		public int  nGp;      // JalbeVan

		public int  nSp;      // 스태미나
		public int  nSpMax;   // 스태미나 최대치

		public int nAp;			// AP
		public int nApMax;		// AP 맥스
		public long nPointSaveDate;	// AP, SP 저장된 시간

		public int  nCurArea;   // 현재 보유하고 있는 지역과 스테이지
		public int  nCurStage;

		public string chComment; // 캐릭터 설명
		public long tLastLogin;  // 최종 로그인 시간
		public byte byAttendanceState;     // 고유 출석 보상 수령 상태
		public byte byAttendanceWeekState; // 주간 출석 보상 수령 상태
		public byte byAttendanceMonthState; // 월간 출석 보상 수령 상태
		public byte byAttendanceCnt;       // 출석일수 (유니크)
		public byte byNewAttendanceCnt;    // 출석일수 (뉴빌)
		public byte byComeBackAttendanceCnt; // 출석일수 (컴백)
		public byte byEventAttendanceCnt; // 출석일수 (이벤트전용)

		public long tLastAttendance;      // 마지막출석 시간 (고유 출석)

		public byte byWantedCnt;  // 현상 토벌 진행횟수
		public byte byWantedResetCnt;//횟수 강제 리셋
		public byte byWantedDailyCheck;   // 현상 토벌 일일 리셋상태
		public byte byBattleArenaCnt; //아레나 횟수

		public long tLastBattleArena;
		public byte byBattleArena_CountInit_Cnt;
		public byte byBattleArena_TimeInit_Cnt;
		public int nBattleArena_MaxRanking;
		public byte byBattleArena_Class;

		public byte byRaidCnt; // 레이드 수행 횟수

		public byte byRealRaidCnt; // 실제로 신청한 횟수
		public byte byVIPGrade; // vip 등급

		public int nTutorialQuater;
		public long nTutorialInfo;

		public byte byTutorialClear;
		public string szRegistrationId;

		public byte byGachaUnitFirst; // 초월소환 1회 받았는지
		public long tQuadRuple; // 4배 시간 (YYMMDDHHMMSS) 표시저장

		public long nTutorial_IgnoreQuater;

		public long tLastStoreFreeUnit;
		public long tLastStoreFreeItem;
		public long tLastStoreFreeCard;

		public long tLastGoldTree;
		public long tLastConnectReward; // 이어하기 보상 시간
		public int nConnectRewardCnt;	// 이어하기 보상을 받은 횟수

		public byte byFirstDefeat;  // 첫패배 유무(대결)

		public byte byAlarm_Event;		// 이벤트 알림 설정
		public byte byAlarm_Raid;		// 레이드 알림 설정
		public byte byAlarm_BattleRoom;	// 대결전 룸 알림 설정
		public byte byAlarm_Note;		// Note 알림 설정
		public byte byAlarm_Battle;		// 대결전 알림 설정
		public byte byAlarm_Wanted;		// 현상토벌 알림 설정
		public byte byAlarm_Gift;		// 선물 알림 설정

		public ushort wHeroStoneLevel; // 에테르 결정체 레벨
		public ushort wHeroStoneExp;   // 에테르 결정체 경험치
		public ushort wHeroStoneRemainingvalue; // 남은 에테르 결정체 수
		public byte byHeroStoneRewardCount; // 에테르 결정체 보상 횟수
		public long tHeroStoneCoolTime;	  // 에테르 결정체 쿨타임 시간
		/// <summary>
		/// Sized 18 in both constructors. The copy loop reads 18 entries, so the source array must
		/// be at least that long.
		/// </summary>
		public long[] aPeriodTime;         // 일정기간 동안 받은 보상 회수 제한 시간

		public byte byLvUpPack_0;
		public byte byLvUpPack_1;

		/// <summary>
		/// Three entries in both constructors. Only byState and byGoal are carried over from the
		/// source.
		/// </summary>
		public STORE_PACKAGE[] aStorePackage;	// 주간/월간 패키지 관련 데이터

		/// <summary>
		/// Five entries in both constructors. Both loops run to Length, so the allocation alone
		/// sets the slot count.
		/// </summary>
		public ushort[] labyrinth_clear_data; // 미궁 클리어 정보
		public byte byLabyrinthArea;
		public byte byLabyrinthFloor;

		public byte byTrialtower_NCnt;
		public byte byTrialtower_HCnt;

		public ushort wTrialtower_normal;
		public ushort wTrialtower_hard;
		public long tTrialtower_day;

		// 이벤트 던전
		public byte[] byEventDungeon;

		public long m_nLeaderUnitSerial;
		public long m_nGuildChannel;
		public string m_szGuildName;
		public long m_tmSecedeGuildTime;
		public string m_szAskGuildName;
		public int nDefenseClear;

		public int nVipGrade;
		public float fVipExp;

		public long dVipGift;	//VIP TIME (yymmddMMss)

		// 클리어 보상 
		public long m_nClearGiftInfo;

		/// <summary>
		/// Gives every field a value, because a struct constructor must assign all fields in C#
		/// before version 11. A field added to the struct must be set here and in the copy
		/// constructor. Strings start as String.Empty rather than null.
		/// </summary>
		public USER_DATA(bool b)
		{
			byDID = 0;
			nID_Fenvirio = 0;
			chName = String.Empty;
			nSessionKey = 0;
			byLevel = 0;
			nExp = 0;
			byKingdom = 0;
			byUnitSlotCnt = 0;
			byItemSlotCnt = 0;
			byCardSlotCnt = 0;
			bySoulStoneSlotCnt = 0;
			byFriendCnt = 0;
			byFriendMax = 0;
			nMoney = 0;
			nHCoin = 0;
			nGem = 0;
			nGuildCoin = 0;
			nFriendPoint = 0;
			nGp = 0;
			nSp = 0;
			nSpMax = 0;
			nAp = 0;
			nApMax = 0;
			nPointSaveDate = 0;
			nCurArea = 0;
			nCurStage = 0;
			chComment = String.Empty;
			tLastLogin = 0;			
			byAttendanceState = 0;		
			byAttendanceWeekState = 0;
			byAttendanceMonthState = 0;
			byAttendanceCnt = 0;
			byNewAttendanceCnt = 0;
			byComeBackAttendanceCnt = 0;
			byEventAttendanceCnt = 0;
			tLastAttendance = 0;
			byFirstDefeat = 0;
			byWantedCnt = 0;
			byWantedResetCnt = 0;
			byWantedDailyCheck = 0;
			byBattleArenaCnt = 0;
			tLastBattleArena = 0;

			byBattleArena_CountInit_Cnt = 0;
			byBattleArena_TimeInit_Cnt = 0;
			nBattleArena_MaxRanking = 0;
			byBattleArena_Class = 0;
			byRaidCnt = 0;

			byRealRaidCnt = 0;
			byVIPGrade = 0;

			nTutorialQuater = 0;
			nTutorialInfo = 0;
			byTutorialClear = 0;
			szRegistrationId = String.Empty;
			byGachaUnitFirst = 0;
			tQuadRuple = 0;
			nTutorial_IgnoreQuater = 0;

			byAlarm_Event = 0;
			byAlarm_Raid = 0;
			byAlarm_BattleRoom = 0;
			byAlarm_Note = 0;
			byAlarm_Battle = 0;
			byAlarm_Wanted = 0;
			byAlarm_Gift = 0;

			tLastStoreFreeUnit = 0;
			tLastStoreFreeItem = 0;
			tLastStoreFreeCard = 0;

			tLastGoldTree = 0;
			tLastConnectReward = 0;
			nConnectRewardCnt = 0;

			wHeroStoneLevel = 0;
			wHeroStoneExp = 0;
			wHeroStoneRemainingvalue = 0;
			byHeroStoneRewardCount = 0;
			tHeroStoneCoolTime = 0;
			// Allocated zero-filled with 18 slots and no explicit loop, unlike the labyrinth and
			// event dungeon arrays below.
			aPeriodTime = new long[18];

			byLvUpPack_0 = 0;
			byLvUpPack_1 = 0;

			labyrinth_clear_data = new ushort[5];
			for (int i = 0; i < labyrinth_clear_data.Length; ++i)
				labyrinth_clear_data[i] = 0;
			byLabyrinthArea = 0;
			byLabyrinthFloor = 0;

			byTrialtower_NCnt = 0;
			byTrialtower_HCnt = 0;
			wTrialtower_normal = 0;
			wTrialtower_hard = 0;

			tTrialtower_day = 0;

			byEventDungeon = new byte[5];
			for (int i = 0; i < byEventDungeon.Length; ++i)
				byEventDungeon[i] = 0;

			// The three entries keep their default values; the constructor sets none of their
			// fields.
			aStorePackage = new STORE_PACKAGE[3];

			m_nLeaderUnitSerial = 0;

			m_nGuildChannel = 0;
			m_szGuildName = String.Empty;
			m_tmSecedeGuildTime = 0;
			m_szAskGuildName = String.Empty;
			nDefenseClear = 0;

			// nVipGrade starts at 1 while byVIPGrade above starts at 0. They are separate fields
			// with separate defaults.
			nVipGrade = 1;
			fVipExp = 0;

			dVipGift = 0;

			m_nClearGiftInfo = 0;
		}
		/// <summary>
		/// Builds the managed record from USER_DATA_S field by field. Strings are shared
		/// references, and a null string in d stays null here, rather than becoming String.Empty as
		/// in the bool constructor.
		/// </summary>
		public USER_DATA( USER_DATA_S d )
		{
			byDID = d.byDID;
			nID_Fenvirio = d.nID_Fenvirio;
			chName = d.chName;
			nSessionKey = d.nSessionKey;
			byLevel = d.byLevel;
			nExp = d.nExp;
			byKingdom = d.byKingdom;
			byUnitSlotCnt = d.byUnitSlotCnt;
			byItemSlotCnt = d.byItemSlotCnt;
			byCardSlotCnt = d.byCardSlotCnt;
			bySoulStoneSlotCnt = d.bySoulStoneSlotCnt;
			byFriendCnt = d.byFriendCnt;
		    byFriendMax = d.byFriendMax;
		    nMoney = d.nMoney;
		    nHCoin = d.nHCoin;
		    nGem = d.nGem;
		    nGuildCoin = d.nGuildCoin;
		    nFriendPoint = d.nFriendPoint;
		    nGp = d.nGp;
		    nSp = d.nSp;
		    nSpMax = d.nSpMax;
		    nAp = d.nAp;
		    nApMax = d.nApMax;
		    nPointSaveDate = d.nPointSaveDate;
		    nCurArea = d.nCurArea;
		    nCurStage = d.nCurStage;
		    chComment = d.chComment;
		    tLastLogin = d.tLastLogin;			
		    byAttendanceState = d.byAttendanceState;		
		    byAttendanceWeekState = d.byAttendanceWeekState;
		    byAttendanceMonthState = d.byAttendanceMonthState;
		    byAttendanceCnt = d.byAttendanceCnt;
			byNewAttendanceCnt = d.byNewAttendanceCnt;
			byComeBackAttendanceCnt = d.byComeBackAttendanceCnt;
			byEventAttendanceCnt = d.byEventAttendanceCnt;
			tLastAttendance = d.tLastAttendance;
			byFirstDefeat = d.byFirstDefeat;
			byWantedCnt = d.byWantedCnt;
			byWantedResetCnt = d.byWantedResetCnt;
		    byWantedDailyCheck  = d.byWantedDailyCheck;
		    byBattleArenaCnt  = d.byBattleArenaCnt;
			tLastBattleArena = d.tLastBattleArena;
			byBattleArena_CountInit_Cnt = d.byBattleArena_CountInit_Cnt;
			byBattleArena_TimeInit_Cnt = d.byBattleArena_TimeInit_Cnt;
			nBattleArena_MaxRanking = d.nBattleArena_MaxRanking;
			byBattleArena_Class = d.byBattleArena_Class;
			byRaidCnt = d.byRaidCnt;
			byRealRaidCnt = d.byRealRaidCnt;
			byVIPGrade = d.byVIPGrade;

			nTutorialQuater = d.nTutorialQuater;
			nTutorialInfo = d.nTutorialInfo;
			byTutorialClear = d.byTutorialClear;
			szRegistrationId = d.szRegistrationId;
			byGachaUnitFirst = d.byGachaUnitFirst;
			tQuadRuple = d.tQuadRuple;
			nTutorial_IgnoreQuater = d.nTutorial_IgnoreQuater;

			byAlarm_Event = d.byAlarm_Event;
			byAlarm_Raid = d.byAlarm_Raid;
			byAlarm_BattleRoom = d.byAlarm_BattleRoom;
			byAlarm_Note = d.byAlarm_Note;
			byAlarm_Battle = d.byAlarm_Battle;
			byAlarm_Wanted = d.byAlarm_Wanted;
			byAlarm_Gift = d.byAlarm_Gift;

			tLastStoreFreeUnit = d.tLastStoreFreeUnit;
			tLastStoreFreeItem = d.tLastStoreFreeItem;
			tLastStoreFreeCard = d.tLastStoreFreeCard;

			tLastGoldTree = d.tLastGoldTree;
			tLastConnectReward = d.tLastConnectReward;
			nConnectRewardCnt = d.nConnectRewardCnt;

			wHeroStoneLevel = d.wHeroStoneLevel;
			wHeroStoneExp = d.wHeroStoneExp;
			wHeroStoneRemainingvalue = d.wHeroStoneRemainingvalue;
			byHeroStoneRewardCount = d.byHeroStoneRewardCount;
			tHeroStoneCoolTime = d.tHeroStoneCoolTime;
			// Fresh arrays are allocated and filled element by element, so later edits to d's
			// arrays do not reach this record. Each source array must be non-null and at least as
			// long as its loop: 18 here, 5 and 5 for the labyrinth and event dungeon arrays, 3 for
			// the packages.
			aPeriodTime = new long[18];
			for (int i = 0; i < 18; ++i)
				aPeriodTime[i] = d.aPeriodTime[i];


			byLvUpPack_0 = d.byLvUpPack_0;
			byLvUpPack_1 = d.byLvUpPack_1;

			labyrinth_clear_data = new ushort[5];
			for( int i = 0; i < labyrinth_clear_data.Length; ++i )
				labyrinth_clear_data[i] = d.labyrinth_clear_data[i];
			byLabyrinthArea = d.byLabyrinthArea;
			byLabyrinthFloor = d.byLabyrinthFloor;

			byTrialtower_NCnt = d.byTrialtower_NCnt;
			byTrialtower_HCnt = d.byTrialtower_HCnt;

			wTrialtower_normal = d.wTrialtower_normal;
			wTrialtower_hard = d.wTrialtower_hard;
			tTrialtower_day = d.tTrialtower_day;

			byEventDungeon = new byte[5];
			for( int i = 0; i < byEventDungeon.Length; ++i )
				byEventDungeon[i] = d.byEventDungeon[i];

			// Only byState and byGoal are copied per package. Any other field a package has keeps
			// its default.
			aStorePackage = new STORE_PACKAGE[3];
			for (int i = 0; i < 3; ++i)
			{
				aStorePackage[i].byState = d.aStorePackage[i].byState;
				aStorePackage[i].byGoal = d.aStorePackage[i].byGoal;
			}

			m_nLeaderUnitSerial = d.m_nLeaderUnitSerial;
			// The source field is m_dwGuildChannel while the target is m_nGuildChannel. Renaming
			// either one requires updating this line.
			m_nGuildChannel = d.m_dwGuildChannel;
			m_szGuildName = d.m_szGuildName;
			m_tmSecedeGuildTime = d.m_tmSecedeGuildTime;		//탈퇴 시간
			m_szAskGuildName = d.m_szAskGuildName;
			nDefenseClear = d.nDefenseClear;

			// Both VIP values come straight from d, replacing the default grade of 1 set by the
			// bool constructor.
			nVipGrade = d.nVipGrade;
			fVipExp = d.fVipExp;

			dVipGift = d.dVipGift;

			m_nClearGiftInfo = d.m_nClearGiftInfo;
		}
	}
}
