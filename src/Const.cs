/// <summary>
/// Sizes of the user's inventories, parties and item parts, as the client lists and the server
/// packets hold them.
/// </summary>
public class Const
{
	public const int USER_MAX_UNIT					= Def.UNIT_SLOT_MAX;			// 유닛 슬롯
	public const int USER_MAX_PET					= Def.PET_SLOT_MAX;				// 펫 슬롯
	public const int USER_MAX_ITEM					= Def.ITEM_CNT_MAX;				// 아이템
	public const int USER_MAX_CARD					= Def.CARD_CNT_MAX;				// 카드
	public const int USER_MAX_ESSENCE				= Def.ESSENCE_SLOT_MAX;			// 정수
	public const int USER_MAX_PIECE					= Def.PIECE_SLOT_MAX;			// 조각
	public const int USER_MAX_MEDAL					= Def.MEDAL_SLOT_MAX;			// 메달
	public const int USER_MAX_SOUL_STONE			= Def.SOUL_STONE_CNT_MAX;		// 소울스톤
	public const int USER_MAX_PARTY					= Def.SOUL_SCROLL_CNT;			// 소울스크롤 ( 파티별 )
	public const int USER_MAX_SLOT_IN_SOUL_SCROLL	= (int)eSS_SOCKET.MAX;			// 소울스크롤 장착 슬롯
	public const int USER_QUEST_MAX					= (int)eQuest.CNT;				// 퀘스트 종류

	public const int STAGE_MAX_PER_AREA				= CAreaData.STAGE_CNT;		// 지역당 스테이지
	public const int PARTY_UNIT_CNT					= Def.PARTY_MEMBER_MAX;			// 파티 인원 ( 펫 포함 )

	public const int MAX_EQUIP_SLOT					= Def.UNIT_EQUIP_SLOT_CNT;		// 유닛 장착 슬롯
	public const int MAX_CARD_SLOT					= Def.ITEM_CARD_SLOT_CNT;		// 아이템 카드 슬롯
	public const int ITEM_MAX_CARD					= Def.ITEM_CARD_SLOT_CNT;
	public const int ITEM_BASE_MAX_OPTION			= Def.ITEM_OPTION_CNT;			// 아이템 기본 옵션
	public const int ITEM_BASE_MAX_UP_OPTION		= Def.ITEM_UP_EX_OPT_CNT;		// 아이템 강화 옵션
	public const int CARD_MAX_OPTION				= 4;							// 카드 옵션 ( CCard.m_aOption )

	public const int VIP_BENEFIT_MAX				= Def.VIP_BENEFIT_SIZE;			// VIP 혜택
}

/// <summary>
/// Guild limits: list sizes of the guild packets and the guild rule numbers.
/// </summary>
public class GameDefine
{
	public const int MAX_GUILD						= Def.GUILD_MAX;				// 길드원 목록
	public const int MAX_RECOMMEND_LIST				= Def.GUILD_RECOMMEND;			// 추천 길드 목록
	public const int MAX_GUILD_RANK					= 10;							// 길드 순위 목록
	public const int MAX_GUILD_BATTLE_ROOM_USER		= 30;							// 길드전 방 인원
	public const int MAX_GWREW						= 6;							// 길드전 보상 테이블 ( 1 ~ 5 )
	public const int MAX_GACHA						= 6;							// 보상 ( RewardSys.m_aReward )

	public const int GUILD_SKILL_RATE				= Def.GUILD_SKILL_POINT;		// 길드 레벨당 스킬 포인트
	public const int GUILD_SKILL_RESET_POINT		= Def.GUILD_SKILL_RESET_COST;	// 스킬 초기화 길드 점수
	public const int GUILD_RAID_INIT_RAID_CNT_GEM	= Def.GUILD_INIT_RAID_CNT_COST;	// 레이드 횟수 초기화 젬
}

/// <summary>
/// Marker values for table fields that hold nothing.
/// </summary>
public class Invalid
{
	public const string INT_STR = "-1";
}
