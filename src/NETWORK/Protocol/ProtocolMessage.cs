using System.Runtime.InteropServices;
using System;
using NETWORK;
using NETWORK.Protocol;
using UnityEngine;

namespace NETWORK.Protocol
{
    /// <summary>
    /// The order of these values is the numeric category sent on the wire, starting at zero;
    /// inserting or reordering entries changes the code of every later category.
    /// </summary>
    public enum MSGT : int
    {
        NETWORK,
        LOGIN,
        USER,
        PARTY,
        EXPLORE,
        BATTLE,
        QUEST,
        FRIEND,
        NOTE,
        STORE,
        CHATTING,
        CHEAT,
        GIFT,
        WANTED,
        BATTLEARENA,
        RAID,
        KINGDOM_WAR,
        ENDLESS_DUNGEON,
        /// <summary>
        /// Categories from here on are sent from server to client.
        /// </summary>
        SERVER, // 서버가 클라로...
		
        /// <summary>
        /// Used only inside the client.
        /// </summary>
        SYSTEM,			// 클라 내부..
        GUILD,
        CHARBOARD,
        MOBIMON,
        DORSATIX,

        /// <summary>
        /// Count of categories, not a real category; keep it last so it equals the number of
        /// entries above it.
        /// </summary>
        TYPE_NUM,
    }

    // request / response define ...
    internal enum MSGT_EXPLORE : int
    {
        /// <summary>
        /// Codes start at one, and each request is followed by its response, so the position of
        /// every entry is its wire code; add new entries only at the end.
        /// </summary>
        _ENTER_STAGE_REQ_C_TO_S = 1, //!< [Client] -> [Server] 스테이지 입장 요청
		_ENTER_STAGE_RES_S_TO_C, //!< [Server] -> [Client] 스테이지 입장 응답
        _START_EXPLORE_REQ_C_TO_S, //!< [Client] -> [Server] 이벤트 발생 요청
		_EXPLORE_EVENT_RES_S_TO_C, //!< [Server] -> [Client] 이벤트 발생 응답
        _LEAVE_STAGE_REQ_C_TO_S, //!< [Client] -> [Server] 스테이지 퇴장 요청
		_LEAVE_STAGE_RES_S_TO_C, //!< [Server] -> [Client] 스테이지 퇴장 응답
        _ENTER_WANTED_REQ_C_TO_S, //!< [Client] -> [Server] 수배 난이도 선택 / 단순 권역 진입 요청
        _ENTER_WANTED_RES_S_TO_C, //!< [Server] -> [Client] 수배 난이도 선택 / 단순 권역 진입 응답
        _STAGE_LV_MAX_REWARD_REQ_C_TO_S, //!< [Client] -> [Server] 스테이지 레벨 초과시 추가보상 계산 요청
        _STAGE_LV_MAX_REWARD_RES_S_TO_C, //!< [Server] -> [Client] 스테이지 레벨 초과시 추가보상 계산 응답
        _RETRY_ENDLESS_DUNGEON_REQ_C_TO_S, //!< [Client] -> [Server] 엔드리스 던전 재도전 요청
        _RETRY_ENDLESS_DUNGEON_RES_S_TO_C, //!< [Server] -> [Client] 엔드리스 던전 재도전 응답
        _RETRY_RAID_REQ_C_TO_S, //!< [Client] -> [Server] 보스 토벌전 재도전 요청
        _RETRY_RAID_RES_S_TO_C, //!< [Server] -> [Client] 보스 토벌전 재도전 응답
        _ENTER_NEXT_FLOOR_REQ_C_TO_S, //!< [Client] -> [Server] 특정 난이도에서 다음 층으로 진입
        _ENTER_NEXT_FLOOR_RES_S_TO_C, //!< [Server] -> [Client] 특정 난이도에서 다음 층으로 진입
        _CONTINUE_STAGE_REQ_C_TO_S, //!< [Client] -> [Server] 이벤트 이어서 진행 요청 (튜토리얼)
		_CONTINUE_STAGE_RES_S_TO_C, //!< [Server] -> [Client] 이벤트 이어서 진행 응답 (튜토리얼)
	}

    // request / response define ...
    internal enum MSGT_BATTLE : int
	{
		/// <summary>
		/// Codes start at one and follow declaration order; not every request has a matching
		/// response, so entries here do not pair up by position.
		/// </summary>
		_ACT_MOVE_TO_POS_REQ_C_TO_S = 1, //!< [Client] -> [Server] 이동
		_ACT_MOVE_TO_POS_RES_S_TO_C, //!< [Server] -> [Client] 이동
		_ACT_ACTION_REQ_C_TO_S, //!< [Client] -> [Server] 진행 방향 변경(Idle)
		_ACT_ACTION_RES_S_TO_C, //!< [Server] -> [Client] 진행 방향 변경(Idle)
		_ACT_FIRE_BULLET_REQ_C_TO_S, //!< [Client] -> [Server] 직사체 발사(몬), 개체 위치에서 타겟 위치로 발사(or 직선 유지됨) (캐릭이 보낼때는 Start 플래그 처음에만 팀당 활성화 시키자)
		_ACT_FIRE_BULLET_RES_S_TO_C, //!< [Server] -> [Client] 직사체 발사(몬), 개체 위치에서 타겟 위치로 발사(or 직선 유지됨)
		_ACT_ATTACK_HIT_REQ_C_TO_S, //!< [Client] -> [Server] 평타
		_ACT_ATTACK_HIT_RES_S_TO_C, //!< [Server] -> [Client] 평타
		_ACT_SKILL_HIT_REQ_C_TO_S, //!< [Client] -> [Server] 스킬
		_ACT_SKILL_HIT_RES_S_TO_C, //!< [Server] -> [Client] 스킬
		_ACT_SKILL_HIT_LIST_REQ_C_TO_S, //!< [Client] -> [Server] { 필드 히트 스킬(주로 범위 스킬), { GIZMO } }
		_ACT_SKILL_HIT_LIST_RES_S_TO_C, //!< [Server] -> [Client] { 필드 히트 스킬(주로 범위 스킬), { GIZMO } }
		_ACT_BUFF_EFFECT_REQ_C_TO_S, //!< [Client] -> [Server] 버퍼가 적용된 효과 발동
		_ACT_BUFF_EFFECT_RES_S_TO_C, //!< [Server] -> [Client] 버퍼가 적용된 효과 발동
		_ACT_BUFF_ADD_REQ_C_TO_S, //!< [Client] -> [Server] 버프 추가
		_ACT_BUFF_ADD_RES_S_TO_C, //!< [Server] -> [Client] 버프 추가
		_ACT_BUFF_REMOVE_REQ_C_TO_S, //!< [Client] -> [Server] 버프 삭제
		_ACT_BUFF_REMOVE_RES_S_TO_C, //!< [Server] -> [Client] 버프 삭제
		/// <summary>
		/// Server-only message with no client request, which shifts the pairing of every code after
		/// it.
		/// </summary>
		_ACT_BOSS_TAKEOFF_RES_S_TO_C, //!< [Server] -> [Client] 보스 몬 이륙(공중타격) - 형태(TYPE_TAKING_OFF) 변경 + 타겟 타입(이륙해서 타겟팅 달라짐) 변경
		_BATTLE_REWARD_REQ_C_TO_S, //!< [Client] -> [Server] 보상 요청 (BatteMsg_Rew_s)
		_BATTLE_ROOM_REWARD_REQ_C_TO_S, //!< [Client] -> [Server] 방 보상 요청 (BattleMsg_Rew_s)
		_BATTLE_REWARD_RES_S_TO_C, //!< [Server] -> [Client] 보상 (BattleReward_s)
		_CREATE_BATTLE_ROOM_RES_S_TO_C, //!< [Server] -> [Client] 방이 생성되었습니다. (BattleMsg_Info_s)
		_ENTER_BATTLE_ROOM_REQ_C_TO_S, //!< [Client] -> [Server] 방에 참여 합니다 (BattleMsg_Info_s)
		_ENTER_BATTLE_ROOM_RES_S_TO_C, //!< [Server] -> [Client] 방에 참여 응답 (BattleMsg_Info_s)
		_BATTLE_ROOM_MSG_RES_S_TO_C, //!< [Server] -> [Client] 메시지 전송 (WORD(메시지 타입) + (본문))
		_BATTLE_ROOM_UPDATE_RES_S_TO_C, //!< [Server] -> [Client] 방 정보 전송 (BattleMsg_Info_s)
		_BR_INFO_REQ_C_TO_S, //!< [Client] -> [Server] 업적 정보 요청
		_BR_INFO_HEADER_RES_S_TO_C, //!< [Server] -> [Client] 업적 수
		_BR_INFO_RES_S_TO_C, //!< [Server] -> [Client] 업적 정보 (BatteRecord_s)
		_BATTLE_RECORD_REWARD_REQ_C_TO_S, //!< [Client] -> [Server] 업적 보상 요청 (BatteMsg_Rew_s)
		_BATTLE_RECORD_REWARD_RES_S_TO_C, //!< [Server] -> [Client] 업적 보상 (BattleReward_s)
		_BATTLE_RECORD_ALL_REWARD_REQ_C_TO_S, //!< [Client] -> [Server] 업적 전체 보상 요청 (BatteMsg_Rew_s)
		_BATTLE_RECORD_ALL_REWARD_RES_S_TO_C, //!< [Server] -> [Client] 업적 전체 보상 (BattleReward_s)
		_BATTLE_SPEED_INFO_C_TO_S, //!< [Client] -> [Server] 배틀 스피드 변경
		_DEFEATGUIDE_REQ_C_TO_S, //!< [Client] -> [Server] 막타 가이드 서버 연동
		_DEFEATGUIDE_RES_S_TO_C, //!< [Client] <- [Server] 
		_SUMMON_HERO_REQ_C_TO_S, //!< [Client] -> [Server] 영웅 소환(진행중입니다.)	
		_SUMMON_HERO_RES_S_TO_C, //!< [Client] <- [Server] 영웅 소환 응답
		_RESET_SUMMON_COUNT_REQ_C_TO_S, //!< [Client] -> [Server] 소환 갯수 초기화 요청
		_RESET_SUMMON_COUNT_RES_S_TO_C, //!< [Client] <- [Server] 소환 갯수 초기화 응답
		_RESET_SUMMON_COOL_DOWN_REQ_C_TO_S, //!< [Client] -> [Server] 소환 시간 초기화 요청
		_RESET_SUMMON_COOL_DOWN_RES_S_TO_C, //!< [Client] <- [Server] 소환 시간 초기화 응답
		_RESET_SUMMON_LEVEL_REQ_C_TO_S, //!< [Client] -> [Server] 소환 확률 초기화 요청
		_RESET_SUMMON_LEVEL_RES_S_TO_C, //!< [Client] <- [Server] 소환 확률 초기화 응답
		_SHOW_SUMMON_REWARD_REQ_C_TO_S, //!< [Client] -> [Server] 어제 보상 보여주기 요청
		_SHOW_SUMMON_REWARD_RES_S_TO_C, //!< [Client] <- [Server] 어제 보상 보여주기 응답
		_RECEIVE_SUMMON_REWARD_REQ_C_TO_S, //!< [Client] -> [Server] 어제 보상 받기 요청
		_RECEIVE_SUMMON_REWARD_RES_S_TO_C, //!< [Client] <- [Server] 어제 보상 받기 응답
		_QUICKBATTLE_REQ_C_TO_S, //!< [Client] -> [Server] 자동주행 체크 요청
		_ACT_DMG_CHECK_REQ_C_TO_S, //!< [Client] -> [Server] 강종 시 데미지 동기화 용도
		_ACT_COOLTIME_CHECK_REQ_C_TO_S, //!< [Client] -> [Server] 강종 시 쿨다운 동기화 용도
	}

    // request / response define ...
    internal enum MSGT_BATTLE_ARENA : int
	{
		/// <summary>
		/// Starts at one with a server-only message, so requests in this list land on even codes
		/// and their responses on odd codes.
		/// </summary>
		_BATTLE_ARENA_INFO_RES_S_TO_C = 1, //!< [Server] -> [Client] 아레나 정보
		_ARENA_RANK_INFO_REQ_C_TO_S, //!< [Client] -> [Server] 아레나 순위 정보 요청
		_ARENA_RANK_INFO_RES_S_TO_C, //!< [Server] -> [Client] 아레나 순위 정보
		_INCREASE_BATTLE_ARENA_SCORE_REQ_C_TO_S, //!< [Client] -> [Server] 배틀 아레나 점수 변경 요청
		_INCREASE_BATTLE_ARENA_SCORE_RES_S_TO_C, //!< [Server] -> [Client] 배틀 아레나 점수 변경 알람
		_RECEIVE_BATTLE_ARENA_REWARD_REQ_C_TO_S, //!< [Client] -> [Server] 배틀 아레나 보상 획득 요청
		_RECEIVE_BATTLE_ARENA_REWARD_RES_S_TO_C, //!< [Server] -> [Client] 배틀 아레나 보상 획득 결과
		_ARENA_CLASS_UP_REQ_C_TO_S, //!< [Client] -> [Server] 배틀 아레나 급 승급 요청
		_ARENA_CLASS_UP_RES_S_TO_C, //!< [Server] -> [Client] 배틀 아레나 급 승급
		/// <summary>
		/// Server-only result with no request entry before it.
		/// </summary>
		_ENTER_BATTLE_ARENA_QUEUE_RES_S_TO_C, //!< [Server] -> [Client] 배틀 아레나 대기열 등록 결과
		_LEAVE_BATTLE_ARENA_QUEUE_REQ_C_TO_S, //!< [Client] -> [Server] 배틀 아레나 대기열 등록 취소
		_ARENA_USER_RANK_REQ_C_TO_S, //!< [Client] -> [Server] 유저 순위 요청
		_ARENA_USER_RANK_RES_S_TO_C, //!< [Server] -> [Client] 유저 순위 결과
		_ARENA_FIND_MATCH_UNIT_REQ_C_TO_S, //!< [Client] -> [Server] 매칭 유저 요청
		_ARENA_FIND_MATCH_UNIT_RES_S_TO_C, //!< [Server] -> [Client] 매칭 유저 결과
		_ARENA_FIND_MATCH_ITEM_REQ_C_TO_S, //!< [Client] -> [Server] 매칭 아이템 요청
		_ARENA_FIND_MATCH_ITEM_RES_S_TO_C, //!< [Server] -> [Client] 매칭 아이템 결과
		_ARENA_UPDATE_COUNT_REQ_C_TO_S, //!< [Client] -> [Server] 유저 도전 가능 횟수 요청
		_ARENA_UPDATE_COUNT_RES_S_TO_C, //!< [Server] -> [Client] 유저 도전 가능 횟수 결과
		_ARENA_RANK_LIST_REQ_C_TO_S, //!< [Client] -> [Server] 유저 순위 목록 요청
		_ARENA_RANK_LIST_RES_S_TO_C, //!< [Server] -> [Client] 유저 순위 목록 결과
		_ARENA_USER_INFO_REQ_C_TO_S, //!< [Client] -> [Server] 유저 정보 요청
		_ARENA_USER_INFO_RES_S_TO_C, //!< [Server] -> [Client] 유저 정보 결과
		_ARENA_USER_ITEM_INFO_REQ_C_TO_S, //!< [Client] -> [Server] 유저 장착 정보 요청
		_ARENA_USER_ITEM_INFO_RES_S_TO_C, //!< [Server] -> [Client] 유저 장착 정보 결과
		_ARENA_BATTLE_RECORD_REQ_C_TO_S, //!< [Client] -> [Server] 업적 목록 요청
		_ARENA_BATTLE_RECORD_RES_S_TO_C, //!< [Server] -> [Client] 업적 목록 결과
		_ARENA_BATTLE_RECORD_ALRAM_RES_S_TO_C, //!< [Server] -> [Client] 업적 알림(달성)
	}

    internal enum MSGT_CHARBOARD : int
    {
        /// <summary>
        /// Numbering starts at one and pairs each request with its response; add new entries only
        /// at the end.
        /// </summary>
        _CHARBOARD_INFO_REQ_C_TO_S = 1, //!< [Client] -> [Server]
        _CHARBOARD_INFO_RES_S_TO_C, //!< [Server] -> [Client]
        _CHARBOARD_WRITE_REQ_C_TO_S, //!< [Client] -> [Server]
        _CHARBOARD_WRITE_RES_S_TO_C, //!< [Server] -> [Client]
        _CHARBOARD_RECOMMEND_REQ_C_TO_S, //!< [Client] -> [Server]
        _CHARBOARD_RECOMMEND_RES_S_TO_C, //!< [Server] -> [Client]
        _CHARBOARD_DELETE_REQ_C_TO_S, //!< [Client] -> [Server]
        _CHARBOARD_DELETE_RES_S_TO_C, //!< [Server] -> [Client]
    }

    public enum MSGT_CHATTING : int
    {
        /// <summary>
        /// Codes start at one; several entries are one-way messages, so order here, not pairing,
        /// fixes each code.
        /// </summary>
        _CHAT_CONNECT_REQ_C_TO_S = 1, //!< [Client] -> [Server]
        _CHAT_CONNECT_RES_S_TO_C, //!< [Server] -> [Client]
        _CHANGE_CHANNEL_REQ_C_TO_S, //!< [Client] -> [Server]
        _CHANGE_CHANNEL_RES_S_TO_C, //!< [Server] -> [Client]
        _CHAT_DISCONNECT_REQ_C_TO_S, //!< [Client] -> [Server]
        _MSG_REQ_C_TO_S, //!< [Client] -> [Server]
        _NOTICE_MSG_S_TO_C, //!< [Server] -> [Client]
        _BROADCASTING_MSG_S_TO_C, //!< [Server] -> [Client]
        _LIVE_REQ_C_TO_S, //!< [Client] -> [Server]
        _CHAT_GUILD_CONNECT_REQ_C_TO_S, //!< [Client] -> [Server]
        _CHAT_GUILD_CONNECT_RES_S_TO_C, //!< [Server] -> [Client]
        _CHAT_GUILD_DISCONNECT_REQ_C_TO_S, //!< [Client] -> [Server]
        _CHAT_GUILD_DISCONNECT_RES_S_TO_C, //!< [Server] -> [Client]
    }

    internal enum MSGT_CHEAT : int
    {
        _CHEAT_REQ_C_TO_S = 1, //!< [Client] -> [Server] 치트 요청
        _CHEAT_RES_S_TO_C, //!< [Server] -> [Client] 치트 응답
    }

    internal enum MSGT_ENDLESS_DUNGEON : int
    {
        /// <summary>
        /// Starts at one with a server-only info message, and the rank request is answered by two
        /// separate responses.
        /// </summary>
        _ENDLESS_DUNGEON_INFO_RES_S_TO_C = 1, //!< [Server] -> [Client] 무한의탑(Endless Dungeon) 정보 데이터
        _ENDLESS_DUNGEON_RANK_INFO_REQ_C_TO_S, //!< [Client] -> [Server] 무한의탑 순위 정보 데이터 요청
        _TOTAL_ENDLESS_DUNGEON_RANK_INFO_RES_S_TO_C, //!< [Server] -> [Client] 무한의탑(Endless Dungeon) 전체 유저 순위 정보 데이터
        _FRIEND_ENDLESS_DUNGEON_RANK_INFO_RES_S_TO_C, //!< [Server] -> [Client] 무한의탑(Endless Dungeon) 지인 순위 정보 데이터
        _RECEIVE_ENDLESS_DUNGEON_REWARD_REQ_C_TO_S, //!< [Client] -> [Server] 무한의탑(Endless Dungeon) 보상 획득 클라이언트 요청
        _RECEIVE_ENDLESS_DUNGEON_REWARD_RES_S_TO_C, //!< [Server] -> [Client] 무한의탑(Endless Dungeon) 보상 획득 클라이언트 응답
    }
	
	/// <summary>
	/// Pack=1 removes all padding, so field order and sizes must match the sender's byte layout
	/// exactly; inserting, reordering or resizing a field shifts every later field in the message.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1, CharSet = CharSet.Unicode), Serializable]
	public struct ENTER_NEXT_FLOOR_RES_S_TO_C
	{        
		/// <summary>
		/// Result code read first; the stage and party fields below are only meaningful according
		/// to this value.
		/// </summary>
		public int nResult;	//!<  (0 이면[필드], 0 이상이면 [던젼] ) 에러
        public byte byPartyIdx;	//!<  파티 인덱스. 가장 메인 파티일수록 낮은숫자 (0 ~ PARTY_MAX - 1) 0이 플레이어
        public ushort wStageIdx;	//!<  스테이지 인덱스
        /// <summary>
        /// ByValArray with SizeConst 6 means the wire always carries exactly six entries, even when
        /// fewer allies exist; the array must hold exactly six elements when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public MOB_GEN_INFO_S[] aAllyGenInfo;	//!<  생성될 몬스터 정보
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public SERVER_UNIT_INFO_S[] aAllyInfo;	//!<  파티 정보
	}; // ENTER_NEXT_FLOOR_RES_S_TO_C;
	
	[StructLayout(LayoutKind.Sequential, Pack=1, CharSet = CharSet.Unicode), Serializable]
	public struct ENTER_STAGE_RES_S_TO_C
	{        
		/// <summary>
		/// Zero means success and negative values are errors; on error the remaining fields should
		/// not be trusted.
		/// </summary>
		public int nResult;	//!<  0 이면 성공 음수 에러...
        public ushort wStageIdx;	//!<  요청한 스테이지 인덱스
        /// <summary>
        /// The stage type decides which of the following fields are filled in, so read it before
        /// using the ally arrays.
        /// </summary>
        public byte byStageType;	//!<  스테이지 타입. 타입에 따라 나머지 초기화 여부가 달라짐
        public byte byWantedCnt;	//!<  수배 클리어 레벨
        public byte byRaidCnt;	//!<  레이드 클리어 난이도
        public byte byTrialNCnt;	//!<  시련의 영지 클리어 단계 (일반)
        public byte byTrialHCnt;	//!<  시련의 영지 클리어 단계 (어려운)
        public byte byGuildRaidCnt;	//!<  길드 레이드 클리어 난이도
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public MOB_GEN_INFO_S[] aAllyGenInfo;	//!<  생성될 몬스터 정보
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public SERVER_UNIT_INFO_S[] aAllyInfo;	//!<  파티 정보
		/// <summary>
		/// Last field, so any bytes appended to this message by the sender would be read after the
		/// 64-bit serial; keep it at the end unless the sender changes too.
		/// </summary>
		public long UnitSerial;	// 길드전 용이다...(유닛 시리얼)
	}; // ENTER_STAGE_RES_S_TO_C;

	[StructLayout(LayoutKind.Sequential, Pack=1, CharSet = CharSet.Unicode), Serializable]
	public struct EXPLORE_EVENT_RES_S_TO_C
	{        
		/// <summary>
		/// Zero means the following fields are present; a negative value is an error and the rest
		/// of the struct is ignored.
		/// </summary>
		public int nResult;	//!<  0 이면 밑에 내용이 존재, 음수 에러니 무시
        public int nCostSp;	//!<  사용된 spot (포인트)
        public byte byProcCnt;	//!<  이벤트 처리 횟수
        /// <summary>
        /// Fixed at four 16-bit values on the wire regardless of how many the event uses.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public UInt16[] aValue;	//!<  진행 이벤트 타입, 옵션 값 (대개 서버에서 DropItem 세트 만들어 설정, 무시해도 됨)...
        public byte byLvUp;	//!<  이벤트 경험치 획득 후 GTable 테이블 읽어서, 슈퍼스테이지 레벨 업 발생
		/// <summary>
		/// Zero means the event cannot be placed in a battle room.
		/// </summary>
		public long RoomSerial;	//!<  Battle Room에 넣기 위한 방 번호 0 = 불가능
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public SERVER_UNIT_INFO_S[] aAllyInfo;
        /// <summary>
        /// Mob generation info only carries meaning when the event is a battle stage.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public MOB_GEN_INFO_S[] aMobGenInfo;	//!< 배틀 스테이지 일 경우 유효화
        /// <summary>
        /// Arena data is embedded by value, so its own packed size adds directly to this message's
        /// length.
        /// </summary>
        public ARENA_RANK_DATA_S ArenaData;
	}; // EXPLORE_EVENT_RES_S_TO_C;
	
	/// <summary>
	/// The struct's byte size is fixed by the two 28-byte and one 100-byte string buffers plus
	/// packed numeric fields; a size mismatch with the sender misreads every later gift in a list.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1, CharSet = CharSet.Unicode), Serializable]
	public struct GIFT_DATA_S
	{
		public long nSerial;	//!<  시리얼 넘버
		/// <summary>
		/// ByValTStr with CharSet.Unicode reserves 14 UTF-16 characters, i.e. 28 bytes; longer
		/// names are cut off and the terminator takes one of those slots.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szName;	//!<  보상 아이템 이름
		/// <summary>
		/// Same fixed 14-character Unicode buffer as the name, 28 bytes on the wire.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public string szSender;	//!<  보낸사람
        public ushort wIndex;	//!<  아이템 인덱스
        public int nCount;	//!<  갯수
		public long tDate;	//!<  발송 날짜
        public byte byGiftType;	//!<  타입
        /// <summary>
        /// Zero is a normal reward and one is an event reward.
        /// </summary>
        public int nRewardType;	//!< 선물 type (0:일반 보상 1: event 보상D)
		/// <summary>
		/// Zero means the gift never expires.
		/// </summary>
		public long tTimeLift;	//!<  유효기간(0 : 영원히)
        /// <summary>
        /// 50 UTF-16 characters, 100 bytes, with the terminator counted inside the buffer.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        public string szTitle;	//!< title
	}; // GIFT_DATA_S;
	
	/// <summary>
	/// The three arrays below are parallel: entry i of the material items, gained experience and
	/// result type describe the same material slot.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack=1, CharSet = CharSet.Unicode), Serializable]
	public struct ITEM_UPGRADE_RES_S_TO_C
	{        
		/// <summary>
		/// Zero means success; negative values are errors and the rest should be ignored.
		/// </summary>
		public int nResult;	//!<  0 이면 성공, 음수 에러니 무시
        public int nMoney;	//!<  사용된 돈
		public ITEM_DATA_S Upgrade;	//!<  업그레이드된 아이템
        /// <summary>
        /// Always five material slots on the wire, even when fewer materials were used.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public ITEM_S_S[] aMaterialItem;	//!<  사용된 재료 아이템
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public Int32[] aGainExp;	//!<  각각 재료 아이템으로 획득된 경험치 배열
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] aResultType;	//!< 강화 결과 (0이면 실패, 1이면 아이템 강화, 2.크리티컬 강화) 배열
	}; // ITEM_UPGRADE_RES_S_TO_C;
}
