// 입력되는 명령어 체크
public partial class CpCmd : IgnoreTimeScale
{
	/// <summary>
	/// Turns a command name sent by a button or menu into its eCmd value. The match is exact and
	/// case-sensitive, with no trimming, so "tolobby" or "ToLobby " does not match and yields
	/// eCmd.CNT. A null strCmd matches no case and also yields eCmd.CNT rather than throwing. Any
	/// caller must treat eCmd.CNT as "no command", because that is the only signal that a name was
	/// not recognised.
	/// </summary>
	public static eCmd GetCmdFromString(string strCmd)
	{
		// Every case returns directly, so the order of the cases has no effect on the result. C#
		// rejects duplicate case labels at compile time, so a new name cannot silently shadow an
		// existing one. Adding a name here only makes it recognisable; whatever handles the
		// returned eCmd still has to act on it.
		switch (strCmd)
		{
			// 프로그램 제어
			case "Destroy"						:	return eCmd.Destroy;					// 강제종료
			
			// Lobby
			case "ToLobby"						:	return eCmd.ToLobby;					// 로비로(스킵)
			case "ToWorld"						:	return eCmd.ToWorld;
			case "ToArea"						:	return eCmd.ToArea;
			case "OpenArea"						:	return eCmd.OpenArea;
			case "ToBattleArena"				:	return eCmd.ToBattleArena;
			case "ToWanted"						:	return eCmd.ToWanted;
			case "ToLabyrinth"					:	return eCmd.ToLabyrinth;				// 미궁으로(스킵)
			case "ToBattle"						:	return eCmd.ToBattle;					// 전투화면으로(스킵)
			// "Return" and "ToLobby" are both described as going to the lobby, but they map to
			// separate values. Handlers can therefore treat them differently.
			case "Return"						:	return eCmd.Return;						// 로비로(스킵)
			// ReStart and ReStartPatch share the same description, yet each name maps to its own
			// value.
			case "ReStart"						:	return eCmd.ReStart;					// 리스타트
			case "ReStartPatch"					:	return eCmd.ReStartPatch;				// 리스타트
			case "PatchStart"					:	return eCmd.PatchStart;					// 패치하고 리스타트
			
			// 도움말 UI
			case "HelpOpen"						:	return eCmd.HelpOpen;					// 도움말 UI 오픈.
			case "HelpClose"					:	return eCmd.HelpClose;					// 도움말 UI 닫기
			
			// 리프레시
			case "ToRefreshStore"				:	return eCmd.ToRefreshStore;				// 리프레시 상점으로(스킵)
			
			// 로비
			case "TUI_ToggleQuickMenu"			:	return eCmd.TUI_ToggleQuickMenu;		// 퀵 메뉴 토글 처리
			case "TUI_ToggleGoogleMenu"			:	return eCmd.TUI_ToggleGoogleMenu;		// 구글 메뉴 토글 처리

			case "AC_CloseAttendance"			:	return eCmd.AC_CloseAttendance;			// 출석 체크 UI 닫기
			case "AC_OpenAttendance"			:	return eCmd.AC_OpenAttendance;			// 출석 체크 UI 열기

			case "BR_OpenBattleRecord"			:	return eCmd.BR_OpenBattleRecord;		// 토벌전 UI 열때
			case "BR_ShowRecordInfo"			:	return eCmd.BR_ShowRecordInfo;			// 토벌전 활동 목록 정보 툴팁 열때
			case "BR_RefreshBattleRecord"		:	return eCmd.BR_RefreshBattleRecord;		// 토벌전 목록 새로고침 할 때
			case "BR_JoinBattle"				:	return eCmd.BR_JoinBattle;				// 토벌전 바로가기 클릭 
			case "BR_Reward"					:	return eCmd.BR_Reward;					// 토벌전 보상받기 클릭
			case "BR_AdditionalReward"			:	return eCmd.BR_AdditionalReward;		// 토벌전 추가보상 받기 클릭
			case "BR_RewardAll"					:	return eCmd.BR_RewardAll;				// 토벌전 전부 보상받기 클릭
			case "BR_OpenSummonInfo"			:	return eCmd.BR_OpenSummonInfo;			// 토벌전 소환 폼 열기
			case "BR_SummonHero"				:   return eCmd.BR_SummonHero;				// 토벌전 영웅 소환
			case "BR_ClickHero"					: 	return eCmd.BR_ClickHero;				// 토벌전 영웅 목록의 영웅 클릭하여 선택
			case "BR_ShowResetSummonCount"		: 	return eCmd.BR_ShowResetSummonCount;	// 토벌전 영웅 초기화 툴팁(소환 횟수 초기화)을 보여주자.
			case "BR_ShowResetSummonCooldown"	: 	return eCmd.BR_ShowResetSummonCooldown; // 토벌전 영웅 초기화 툴팁(쿨다운 초기화)을 보여주자.
			case "BR_ShowResetSummonLevel"		: 	return eCmd.BR_ShowResetSummonLevel;	// 토벌전 영웅 초기화 툴팁(레벨 초기화)을 보여주자.
			case "BR_ResetSummonCount"			: 	return eCmd.BR_ResetSummonCount;		// 토벌전 영웅 초기화 (소환 횟수 초기화)
			case "BR_ResetSummonCooldown"		: 	return eCmd.BR_ResetSummonCooldown;		// 토벌전 영웅 초기화 (쿨다운 초기화)
			case "BR_ResetSummonLevel"			: 	return eCmd.BR_ResetSummonLevel;		// 토벌전 영웅 초기화 (레벨 초기화)
			case "BR_ReceiveReward"				: 	return eCmd.BR_ReceiveReward;			// 토벌전 예약 보상 받기.
			case "BR_ShowSummonHeroReward"		: 	return eCmd.BR_ShowSummonHeroReward;	// 토벌전 보상 보기
			case "BR_RefreshSummonHeroReward"	: 	return eCmd.BR_RefreshSummonHeroReward;	// 토벌전 보상 갱신

			case "StartGame"					:	return eCmd.StartGame;					// 게임 시작 버튼
			case "OpenLanguage"					:	return eCmd.OpenLanguage;				// 언어 설정 화면 열기
			case "SelectLanguage"				:	return eCmd.SelectLanguage;				// 언어 설정

			// 로그인
			case "LI_OpenLogIn"					:	return eCmd.LI_OpenLogIn;				// 게임 시작 화면을 켠다.
			case "LI_TermsToLogIn"				:	return eCmd.LI_TermsToLogIn;			// 이용약관 동의 화면을 켠다.
			case "LI_CheckTerms"				:	return eCmd.LI_CheckTerms;				// 이용약관 동의 여부를 표시한다.
			case "LI_LogIn"						:	return eCmd.LI_LogIn;					// 로그인 정보를 받아내고, 서버에 로그인을 요청한다.
			case "LI_RegistAccount"				:	return eCmd.LI_RegistAccount;			// 계정 생성창으로 이동. 계정 생성창은 Login_IDPassWorldReset로 간다.
			case "LI_SelectKingdom"				:	return eCmd.LI_SelectKingdom;			// 서버를 선택한다.
			case "GoogleStore"					:	return eCmd.GoogleStore;
			case "LI_GoogleLogin"				:	return eCmd.LI_GoogleLogin;
			case "LI_OpenChannel"				:	return eCmd.LI_OpenChannel;
			case "LI_CloseChannel"				:	return eCmd.LI_CloseChannel;
			case "LI_SelectMenu"				:	return eCmd.LI_SelectMenu;
			case "LI_SelectChannel"				:	return eCmd.LI_SelectChannel;

			// 일반 스테이지
			case "EnterMission"					:	return eCmd.EnterMission;				// 스테이지(전투) 진입

			// 무한의 탑
			case "ED_OpenEndlessDungeonInfo"	:   return eCmd.ED_OpenEndlessDungeonInfo;	// 무한의 탑 정보 UI 열기
			case "ED_ReceiveReward"				:	return eCmd.ED_ReceiveReward;			// 무한의 탑 정보 UI 보상 버튼 클릭 핸들러
			case "ED_ShowSelectParty"			:	return eCmd.ED_ShowSelectParty;			// 무한의 탑 정보 UI 입장 버튼 클릭 핸들러
			case "ED_Leave"						:	return eCmd.ED_Leave;					// 무한의 탑 탈출 버튼 클릭 핸들러
			case "ED_Giveup"					:	return eCmd.ED_Giveup;					// 무한의 탑 포기 버튼 클릭 핸들러

			// 레이드
			case "EnterRaid"					:	return eCmd.EnterRaid;					// 레이드(전투) 진입
			case "UseRaidObject"				:	return eCmd.UseRaidObject;				// 레이드 오브젝트 사용
			case "OpenRaidInfo"					:	return eCmd.OpenRaidInfo;				// 레이드 정보 UI 열기
			case "ReceiveRaidReward"			:	return eCmd.ReceiveRaidReward;			// 레이드 정보 UI 보상 버튼 클릭 핸들러

			case "RD_SelectRaid"				:	return eCmd.RD_SelectRaid;				// 레이드 전투
			case "RD_OpenPartyRaid"				:	return eCmd.RD_OpenPartyRaid;			// 레이드 전투 파티 정보
			case "RD_SelectRTimeRaid_Stage"		:	return eCmd.RD_SelectRTimeRaid_Stage;	// 실시간 레이드 스테이지 선택	
			case "RD_EnterWait"					:	return eCmd.RD_EnterWait;				// 실시간 레이드 대기방 입장
			case "RD_Invite_Win"				:	return eCmd.RD_Invite_Win;				// 실시간 레이드 초대
			case "RD_ResetRealRaidCnt"			:	return eCmd.RD_ResetRealRaidCnt;		// 실시간 레이드 리셋
			

			// 미궁
			case "PT_OpenLabyrinth"				:	return eCmd.PT_OpenLabyrinth;			// 미궁 포탈 진입	
			case "ToTrialTower"					:	return eCmd.ToTrialTower;				// 시련의 탑으로(스킵)
			case "TrialTowerUp"					:	return eCmd.TrialTowerUp;
			case "TrialTowerDown"				:	return eCmd.TrialTowerDown;
			case "PT_OpenTrialTower"			:	return eCmd.PT_OpenTrialTower;
			case "TrialTowerSelect"				:	return eCmd.TrialTowerSelect;
			case "TrialModeSelect"				:	return eCmd.TrialModeSelect;
			
			// 이벤트 던전
			case "ToEventDungeon"				:	return eCmd.ToEventDungeon;				// 이벤트 던전으로(스킵)	
			case "PT_OpenEventDungeon"			:	return eCmd.PT_OpenEventDungeon;		// 이벤트 던전 포탈 진입

			case "EnterBattleArena"				:	return eCmd.EnterBattleArena;			// 투기장 입장 
			case "BA_OpenScore"					:	return eCmd.BA_OpenScore;				// 투기장 점수 열어서 
			case "BA_Receive"					:	return eCmd.BA_Receive;					// 투기장 보상 받기 
			case "BA_IncreaseBattleArenaScore"	:	return eCmd.BA_IncreaseBattleArenaScore;// 투기장 점수 올리기 
			// This maps to its own value rather than to BA_IncreaseBattleArenaScore, so the two
			// names cannot be merged here without changing which command the handler receives.
			case "BA_IncreaseBattleArenaScoreMacro"	:	return eCmd.BA_IncreaseBattleArenaScoreMacro;// 투기장 점수 올리기 (매크로 감시)
			case "BA_VisitUser"					:	return eCmd.BA_VisitUser;				// 투기장 유저의 정보를 보러 간다.
			case "BA_VisitUser2"				:	return eCmd.BA_VisitUser2;				// 투기장 정보창에서 입장선택의 상대편 유저의 정보를 본다.
			case "BA_GradeUpReward"				:	return eCmd.BA_GradeUpReward;			// 투기장 승급하기
			// The key uses "Cooltime" in lower case while the member is BA_Init_CoolTime. Since
			// matching is case-sensitive, the key's casing is what callers must send.
			case "BA_Init_Cooltime"				: 	return eCmd.BA_Init_CoolTime;			// 투기장 쿨타임 초기화 []
			case "BA_Init_RemainCnt"			: 	return eCmd.BA_Init_RemainCnt;			// 투기장 남은 횟수 초기화 []
			case "BA_Refresh_MatchList"			:	return eCmd.BA_Refresh_MatchList;		// 투기장 매치리스트 갱신 []
			case "BA_Show_Ranking"				:	return eCmd.BA_Show_Ranking;			// 투기장 랭킹창 열기 
			case "BA_Show_Record"				:	return eCmd.BA_Show_Record;				// 투기장 전투 기록창 		
			case "BA_Show_UserInfo"				:	return eCmd.BA_Show_UserInfo;			// 투기장 유저 정보창 	
			case "BA_Close_Ranking"				:	return eCmd.BA_Close_Ranking;			// 투기장 랭킹창 닫기
			case "BA_Close_Record"				:	return eCmd.BA_Close_Record;			// 투기장 전투 기록창 닫기  			
			case "BA_Close_UserInfo"			:	return eCmd.BA_Close_UserInfo;			// 투기장 유저 정보창 닫기
			case "BA_Move_UserProfile"			:	return eCmd.BA_Move_UserProfile;		// 투기장 유저 정보창 에서 유저 프로필로 이동
			case "BA_Show_EnemyInfo"			:	return eCmd.BA_Show_EnemyInfo;			// 투기장 상대방 정보 창 보여주기 []
			case "BA_Show_Preview"				:	return eCmd.BA_Show_Preview;			// 투기장 구성 미리보기 보여주기 []	
			case "BA_CloseDefeceInfo"			:	return eCmd.BA_CloseDefeceInfo;			// 투기장 방어덱 툴팁 닫는 예약
			
			// This is matched unconditionally, like the other names. Nothing in this method limits
			// it to test use.
			case "VisitUser"					:   return eCmd.VisitUser;					// (QA용) 타 유저 정보 검색해서 보여준다. (서치 프로필을 봐서 플레이어 Uid 를 가져온 다음에 따로 불러와서 보여준다)
			
			// 탐험 Adventrue Mission AM
			case "AM_ClickMission"				:	return eCmd.AM_ClickMission;			// 스테이지(전투) 선택
			case "AM_OpenExploreReady"			:	return eCmd.AM_OpenExploreReady;		// 일반 던전 세팅 창 열기
			case "AM_StartExplore"				:	return eCmd.AM_StartExplore;			// 스케이지(탐험) 시작
			case "AM_SelectFriend"				:	return eCmd.AM_SelectFriend;			// 메이 선택
			case "AM_CloseStageInfo"			:	return eCmd.AM_CloseStageInfo;			// 스테이지 선택 화면 닫기
			case "AM_NextArea"					:	return eCmd.AM_NextArea;				// 다음 영역
			case "AM_PrevArea"					:	return eCmd.AM_PrevArea;				// 이전 영역
			case "AM_ToStageInfo"				:	return eCmd.AM_ToStageInfo;				// 스테이지 정보창으로
			case "AM_ToggleDifficultLv"			:	return eCmd.AM_ToggleDifficultLv;		// 난이도 선택 토글
			case "AM_SelectDifficultLv"			:	return eCmd.AM_SelectDifficultLv;		// 난이도 선택
			case "AM_UseQuickBattle"			:	return eCmd.AM_UseQuickBattle;			// 퀵 배틀 사용
			case "AM_UseQuickBattle_5"			:	return eCmd.AM_UseQuickBattle_5;		// 퀵 배틀 사용(5개 스테이지)	
			case "AM_CloseQuickBattleReward"	:	return eCmd.AM_CloseQuickBattleReward;	// 퀵 배틀 보상 화면 닫기
			case "AM_OpenBattleArenaUI"			:	return eCmd.AM_OpenBattleArenaUI;		// 투기장으로 이동
			case "AM_ClickKingdomWarArea"		:	return eCmd.AM_ClickKingdomWarArea;		// 쟁탈전 입장
			case "AM_ClickKingdomWarAreaRaid"	:	return eCmd.AM_ClickKingdomWarAreaRaid; // 레이드 포탈 입장
			case "AM_MoveWorld"					:	return eCmd.AM_MoveWorld;				// 월드로 이동
			case "AM_Gift_Win"					:	return eCmd.AM_Gift_Win;				// 메일 창 보여주어
			case "AM_Get_Gift"					:	return eCmd.AM_Get_Gift;				// 모든 보상 받는다

			// 붓는 왕국 전쟁
			case "KW_ReceiveReward"				:	return eCmd.KW_ReceiveReward;			// 붓는 왕국 보상 받기

			// 채팅 매니저 채팅창
			case "ShowChatting"					:   return eCmd.ShowChatting;				// 채팅창 보여주기
			// Here and on the next line the key text ("Cannel") differs from the enum member name
			// ("Chanel"). The key is the text that senders pass in, so renaming only the key or
			// only the enum member breaks this lookup.
			case "ShowChangeCannel"				:   return eCmd.ShowChangeChanel;			// 채널 변경창 보여주기
			case "SendChangeCannel"				:   return eCmd.SendChangeChanel;			// 채널을 변경합니다.

			case "CT_Click_Normal"				:   return eCmd.CT_Click_Normal;			// 전체 채팅 일반 메세지입니다.
			case "CT_Click_Alarm"				:   return eCmd.CT_Click_Alarm;				// 전체 채팅 알람 메세지입니다.			
			case "CT_Click_PopUp"				:   return eCmd.CT_Click_PopUp;				// 전체 채팅 팝업 메세지입니다.
			case "CT_OpenNote"					:   return eCmd.CT_OpenNote;				// (전체 채팅)쪽지보내기를 엽니다. (세부 팝업에서 쓰는 명령입니다.)
			case "CT_ChangeChatMode"			:   return eCmd.CT_ChangeChatMode;			// (전체 채팅)모드를 바꿉니다.
			case "CT_Remove"					:   return eCmd.CT_Remove;					// (전체 채팅 프로필팝업)차단 버튼입니다.
			case "CT_Click_Total"				:   return eCmd.CT_Click_Total;				// (팝업 센터)전체 보여주기

			// 부대 인벤
			case "ClickUnitSlot"				:	return eCmd.ClickUnitSlot;				// 유닛 슬롯 선택
			case "SellUnit"						:	return eCmd.SellUnit;					// 유닛 팔기
			case "InvenUnit_AddSlot"			:	return eCmd.InvenUnit_AddSlot;			// 부대 인벤토리 공간 확보

			// 유닛 인벤 팝업
			case "IUP_Open"						:	return eCmd.IUP_Open;					// 유닛 인벤 팝업 열기
			case "IUP_Close"					:	return eCmd.IUP_Close;					// 유닛 인벤 팝업 닫기
			case "IUP_ClickUnitSlot"			:	return eCmd.IUP_ClickUnitSlot;			// 유닛 인벤 팝업 부대 슬롯
			case "IUP_ToggleInfo"				:	return eCmd.IUP_ToggleInfo;				// 유닛 인벤 팝업 정보 토글

			// 유물 인벤
			case "OpenInven_Item"				:	return eCmd.OpenInven_Item;				// 유물 인벤을 연다
			case "ClickItemSlot"				:	return eCmd.ClickItemSlot;				// 유물 슬롯 선택
			case "II_ClickCardSlot"				:	return eCmd.II_ClickCardSlot;			// 유물 인벤 카드 슬롯 선택
			case "II_ClickCardMixSlot"			:	return eCmd.II_ClickCardMixSlot;		// 유물 인벤 카드 조합 슬롯 선택
			case "II_ChangeEssence"				:	return eCmd.II_ChangeEssence;			// 유물 인벤 에센스 정화 버튼 클릭
			case "II_ShowSellMenu"				:	return eCmd.II_ShowSellMenu;			// 유물 인벤 판매 하기 버튼 클릭
			case "II_SellItem"					:	return eCmd.II_SellItem;				// 유물 인벤 선택 판매 버튼 클릭
			case "II_CancleSellItem"			:	return eCmd.II_CancleSellItem;			// 유물 인벤 판매 취소 버튼 클릭
			case "II_DismantleItem"				:	return eCmd.II_DismantleItem;			// 유물 인벤 유물 분해 버튼 클릭
			case "InvenItem_AddSlot"			:	return eCmd.InvenItem_AddSlot;			// 부대 인벤토리 공간 확보
			case "ClickSelectUnit"				:	return eCmd.ClickSelectUnit;			// 부대 선택
			case "II_ClickEssenceSlot"			:	return eCmd.II_ClickEssenceSlot;		// 부대 에센스 슬롯
			case "ItemResetOptionClose"			:	return eCmd.ItemResetOptionClose;		// 유물 옵션 변경 닫기
			case "ItemResetOp"					:	return eCmd.ItemResetOp;				// 유물 옵션 변경 
			case "ResetItemOp"					:	return eCmd.ResetItemOp;				// 유물 옵션 재설정

			case "II_ExEssenceClose"			:	return eCmd.II_ExEssenceClose;			// 에센스 교환 창을 닫는다.
			case "II_ExEssenceSelect"			:	return eCmd.II_ExEssenceSelect;			// 아이템을 선택한다.
			case "II_ExEssenceCountChange"		:	return eCmd.II_ExEssenceCountChange;	// 에센스 교환 개수 조절
			case "II_ExEssenceChange"			:	return eCmd.II_ExEssenceChange;			// 교환창을 연다.
			case "II_ExEssenceChangeCheck"		:	return eCmd.II_ExEssenceChangeCheck;	// 교환창에서 교환 신청
			case "II_SelectItem"				:	return eCmd.II_SelectItem;				// 아이템 선택
			case "II_ClickPieceSlot"			:	return eCmd.II_ClickPieceSlot;			// 조각 슬롯 클릭
			case "II_ShowMakePieceMenu"			:	return eCmd.II_ShowMakePieceMenu;		// 조각 조합 버튼 클릭
			case "II_ClickMedalSlot"			:	return eCmd.II_ClickMedalSlot;			// 훈장 조각 조합
			case "II_ShowMixMenu"				:	return eCmd.II_ShowMixMenu;

			// 유물 인벤 팝업
			case "IIP_OpenInvenItemPopUp"		:	return eCmd.IIP_OpenInvenItemPopUp;		// 유물 인벤 팝업 열기
			case "IIP_CloseInvenItemPopUp"		:	return eCmd.IIP_CloseInvenItemPopUp;	// 유물 인벤 팝업 닫기
			case "IIP_ClickItemSlot"			:	return eCmd.IIP_ClickItemSlot;			// 유물 인벤 팝업 슬롯
			
			// 카드 인벤 팝업
			case "ICP_OpenInvenCardPopUp"		:	return eCmd.ICP_OpenInvenCardPopUp;		// 카드 인벤 팝업 열기
			case "ICP_CloseInvenCardPopUp"		:	return eCmd.ICP_CloseInvenCardPopUp;	// 카드 인벤 팝업 닫기
			case "ICP_ClickCardSlot"			:	return eCmd.ICP_ClickCardSlot;			// 카드 팝업 슬롯

			// 인벤 공통
			case "ToggleInvenSort"				:	return eCmd.ToggleInvenSort;   			// 정렬 토글 
			case "ClickSortMenu"				:	return eCmd.ClickSortMenu;     			// 정렬 메뉴 선택
			case "ToggleSortHighLow"			:	return eCmd.ToggleSortHighLow; 			// 정렬 오름차내림차 토글
			// This has the same description as the line above but maps to a separate value,
			// ToggleSortHighLowInven.
			case "ToggleSortHighLowInven"		:	return eCmd.ToggleSortHighLowInven; 			// 정렬 오름차내림차 토글

			case "IS_ClickSortBtn"				:	return eCmd.IS_ClickSortBtn;			// 유물,카드 인벤 정렬 버튼 클릭값

			// 툴팁 아이템
			case "TI_EquipItem"					:	return eCmd.TI_EquipItem;				// 부대 유물 장착                        			
			case "TI_TutoEquipItem"				:	return eCmd.TI_TutoEquipItem;			// 튜토 리얼 부대 유물 장착              			
			case "TI_UnequipItem"				:	return eCmd.TI_UnequipItem;				// 부대 유물 탈착                        			
			case "TI_CloseTooltip_Item"			:	return eCmd.TI_CloseTooltip_Item;		// 툴팁닫기(유물_인벤,부대,파티)         			
			case "TI_EquipCard"					:	return eCmd.TI_EquipCard;				// 유물에 속한 카드 장착                 			
			case "TI_UnEquipCard"				:	return eCmd.TI_UnEquipCard;				// 유물에 속한 카드 해제                 			
			case "TI_UnlockCardSlot"			:	return eCmd.TI_UnlockCardSlot;			// 유물 잠금 해제                        			
			case "TI_ItemUpgrade"				:	return eCmd.TI_ItemUpgrade;				// 유물 강화                             			
			// This has the same description as TI_ItemUpgrade but maps to its own value,
			// TI_TutoItemUpgrade.
			case "TI_TutoItemUpgrade"			:	return eCmd.TI_TutoItemUpgrade;			// 유물 강화                             			
			case "TI_MakeItem"					:	return eCmd.TI_MakeItem;				// 유물 제작                             			
			case "TI_UseItem"					:	return eCmd.TI_UseItem;					// 유물 사용                             			
			case "TI_ItemDismantle"				:	return eCmd.TI_ItemDismantle;			// 유물 분해                             			
			case "TI_ItemResetOption"			:	return eCmd.TI_ItemResetOption;			// 유물 옵션 초기화    
			case "TI_SellItem_Direct"			:	return eCmd.TI_SellItem_Direct;			// 유물 바로 판매						

			case "TI_OpenExploreInfo"			:	return eCmd.TI_OpenExploreInfo;			// 탐험 보상정보 UI 열기
			case "TI_CloseExploreInfo"			:	return eCmd.TI_CloseExploreInfo;		// 탐험 보상정보 UI 닫기

			case "TI_MakePiece"					:	return eCmd.TI_MakePiece;				// 유물 조각 만들기
			case "TI_EquipSoulStone"			:	return eCmd.TI_EquipSoulStone;			// 부대 유물 장착                        			
			case "TI_UnequipSoulStone"			:	return eCmd.TI_UnequipSoulStone;		// 부대 유물 탈착                        			
			case "TI_UnlockSoulStoneSlot"		:	return eCmd.TI_UnlockSoulStoneSlot;		// 부대 유물 잠금 해제                        			
			case "TI_SendUnlockSSSlot"			:	return eCmd.TI_SendUnlockSSSlot;		// 부대 유물 잠금 해제 서버 호출                        			

			// 툴팁 유닛
			case "TU_ClickEquipSlot"			:	return eCmd.TU_ClickEquipSlot;			// 부대 장비 슬롯 선택
			case "TU_ClickSoulStoneEquipSlot"	:	return eCmd.TU_ClickSoulStoneEquipSlot;	// 부대 소울스톤 슬롯 선택
			case "TU_CloseTooltipUnit"			:	return eCmd.TU_CloseTooltipUnit;		// 툴팁 닫기
			case "TU_ShowEvolutionTooltip"		:	return eCmd.TU_ShowEvolutionTooltip;	// 진화 툴팁 열기 (TooltipUnit.cs 에서 호출함)
			case "TU_ClickUnitSlot"				:	return eCmd.TU_ClickUnitSlot;			// 부대 슬롯 선택
			case "TU_OpenHeroPromotion"			:	return eCmd.TU_OpenHeroPromotion;		// 진화
			case "TU_OpenHeroSuccession"		:	return eCmd.TU_OpenHeroSuccession;		// 계승
			case "TU_OpenHeroTranscendence"		:	return eCmd.TU_OpenHeroTranscendence;	// 초월
			case "TU_AutoEquip"					:	return eCmd.TU_AutoEquip;				// 전체 옵션 변경			
			case "TU_Recommend_Close"			:	return eCmd.TU_Recommend_Close;			// (닫기 버튼이 없어서 쓰는 명령어)	
			case "TU_SortToggle"				:	return eCmd.TU_SortToggle;				// 슬롯 정렬 타입 변경 클릭?
			case "TU_SetSortType"				:	return eCmd.TU_SetSortType;				// 슬롯 정렬 타입 설정
			case "TU_SetBestEquip"				:	return eCmd.TU_SetBestEquip;						
			case "TU_OpenMedalUpgrade"			:	return eCmd.TU_OpenMedalUpgrade;
			case "TU_CloseMedalUpgrade"			:	return eCmd.TU_CloseMedalUpgrade;
			case "TU_SendMedalUpgrade"			:	return eCmd.TU_SendMedalUpgrade;

			// 툴팁 장비
			case "TE_ToStageInfo"				:	return eCmd.TE_ToStageInfo;				// 유물 정보에서 탐험 정보 UI 연결

			// 카드 인벤
			case "OpenInven_Card"				:	return eCmd.OpenInven_Card;				// 카드 인벤을 연다
			case "IC_ClickCardSlot"				:	return eCmd.IC_ClickCardSlot;			// 카드 슬롯 선택
			case "IC_EquipCard"					:	return eCmd.IC_EquipCard;				// 카드 착용
			case "InvenCard_AddSlot"			:	return eCmd.InvenCard_AddSlot;			// 카드 공간을 확보한다.

			//유닛 프로필
			case "UP_OpenUnitProfile"			:	return eCmd.UP_OpenUnitProfile;			// 유닛 프로필 UI를 연다
			case "UP_CloseUnitProfile"			:	return eCmd.UP_CloseUnitProfile;		// 유닛 프로필 UI를 닫는다
			case "UP_ClickUnitProfileTab"		:	return eCmd.UP_ClickUnitProfileTab;		// 유닛 프로필 UI 탭 클릭
			case "UP_ToggleUnitFavorite"		:	return eCmd.UP_ToggleUnitFavorite;		// 유닛 프로필 UI 즐겨 찾기 유닛 토글
			case "UP_ClickCardSlot"				:	return eCmd.UP_ClickCardSlot;			// 유닛 프로필 UI 카드 슬롯 선택
			case "UP_UnlockCardSlot"			:	return eCmd.UP_UnlockCardSlot;			// 유닛 프로필 UI 카드 슬롯 잠금 해제
			case "UP_SkillLevelUp"				:	return eCmd.UP_SkillLevelUp;			// 유닛 프로필 UI 카드 슬롯
			
			// 카드 교환소
			case "CE_ClickCardSlot"				:	return eCmd.CE_ClickCardSlot;			// 카드 교환소 카드 슬롯
			case "CE_UnlockCardSlot"			:	return eCmd.CE_UnlockCardSlot;			// 카드 교환소 카드 잠금 해제

			// 파티
			case "PT_OpenPartyTutorial"			:	return eCmd.PT_OpenPartyTutorial;		// 튜토리얼 파티 UI 열기
			case "PT_OpenPartyForBattleReady"	:	return eCmd.PT_OpenPartyForBattleReady;	// 전투용 파티편성창 UI 열기
		
			case "PT_StartSellUnit"				:	return eCmd.PT_StartSellUnit;			// 유닛 팔기 시작
			case "PT_SellUnit"					:	return eCmd.PT_SellUnit;				// 유닛 팔기 실행
			case "PT_CancleSellUnit"			:	return eCmd.PT_CancleSellUnit;			// 유닛 팔기 취소

			case "PT_EditParty"					:	return eCmd.PT_EditParty;				// 파티편집

			case "PT_ApplyEditParty"			:	return eCmd.PT_ApplyEditParty;			// 파티편집OK
			case "PT_CancleEditParty"			:	return eCmd.PT_CancleEditParty;			// 파티편집Cancel

			case "PT_StartExtractUnit"			:	return eCmd.PT_StartExtractUnit;		// 유닛 추출 시작
			case "PT_ApplyExtractUnit"			:	return eCmd.PT_ApplyExtractUnit;		// 유닛 추출 확인 버튼 클릭
			case "PT_CancleExtractUnit"			:	return eCmd.PT_CancleExtractUnit;		// 유닛 추출 취소

			case "PT_BuyGP"						:	return eCmd.PT_BuyGP;					// 유닛 추출에 필요한 G 구입

			case "PT_ShowExtractReward"			:	return eCmd.PT_ShowExtractReward;		// 유닛 추출 보상 보여주기
			case "PT_CloseReward"				:	return eCmd.PT_CloseReward;				// 유닛 추출에서 퇴각하기 버튼 클릭

			case "ToParty"						:	return eCmd.ToParty;					// 편집 창으로 바로 들어간다.(튜토리얼 혹은 스테이지 클리어시)
			case "PrevParty"					:	return eCmd.PrevParty;					// 이전 파티
			case "NextParty"					:	return eCmd.NextParty;					// 다음 파티
			case "SelectParty"					:	return eCmd.SelectParty;				// 파티 선택
			case "ClickPartyMember"				:	return eCmd.ClickPartyMember;

			case "PT_AutoParty"					:	return eCmd.PT_AutoParty;				// 파티 자동 편성
			case "PT_SimpleAutoParty"			:	return eCmd.PT_SimpleAutoParty;			// 간단 파티 자동 편성
			case "PT_ClickUnitSlot"				:	return eCmd.PT_ClickUnitSlot;			// 유닛 파티 슬롯 선택
			case "PT_EnterBattle"				:	return eCmd.PT_EnterBattle;				// 파티 준비 완료 작전 개시
			case "PT_EnterEndlessDungeon"		:	return eCmd.PT_EnterEndlessDungeon;		// 파티 준비 완료 (무한의 탑)
			case "PT_SelectSlime"				:	return eCmd.PT_SelectSlime;				// 슬라임 선택
			case "PT_SelectTab"					:	return eCmd.PT_SelectTab;

			// 친구
			case "FR_OpenFriend"				:	return eCmd.FR_OpenFriend;				// 친구 UI 열기
			case "FR_CloseFriend"				:	return eCmd.FR_CloseFriend;				// 친구 UI 닫기
			case "FR_FindFriend"				:	return eCmd.FR_FindFriend;				// 친구 찾기 버튼 클릭시
			case "FR_InviteFriend"				:	return eCmd.FR_InviteFriend;			// 친구 요청 버튼 클릭시
			case "FR_AcceptFriend"				:	return eCmd.FR_AcceptFriend;			// 친구 수락 버튼 클릭시
			case "FR_RejectFriend"				:	return eCmd.FR_RejectFriend;			// 친구 거절 버튼 클릭시
			case "FR_DeleteFriend"				:	return eCmd.FR_DeleteFriend;			// 친구 삭제 버튼 클릭시

			case "FR_HCoinToFriend"				:	return eCmd.FR_HCoinToFriend;			// 친구에게 보은의 메달 보내기  
			
			case "FR_OpenNote"					:	return eCmd.FR_OpenNote;				// 쪽지 버튼 클릭시
			case "FR_VisitFriend"				:	return eCmd.FR_VisitFriend;				// 친구 방문 버튼 클릭시

			// 선물 보관함
			case "GN_Open"						:	return eCmd.GN_Open;

			// 선물 보관함 > 보내기, 받기
			case "GI_SendGift"					:	return eCmd.GI_SendGift;
			case "GI_ReceiveGift"				:	return eCmd.GI_ReceiveGift;
			case "GI_ReceiveAllGifts"			:	return eCmd.GI_ReceiveAllGifts;
			case "GI_RefreshGift"				:	return eCmd.GI_RefreshGift;
			case "GI_GiftMsgBoxClose"			:	return eCmd.GI_GiftMsgBoxClose;
			case "GI_GiftMsgBoxOpen"			:	return eCmd.GI_GiftMsgBoxOpen;

			// 쪽지
			case "NO_InsertNote"				:	return eCmd.NO_InsertNote;				// 쪽지 작성 버튼 클릭시
			case "NO_DeleteNote"				:	return eCmd.NO_DeleteNote;				// 쪽지 삭제 버튼 클릭시
			case "NO_ReplyNote"					:	return eCmd.NO_ReplyNote;				// 쪽지 답장 버튼 클릭시 
			case "NO_CounterAttack"				:	return eCmd.NO_CounterAttack;			// 쪽지 역공 버튼 클릭시

			// 스토어
			case "SelectGacha"					:   return eCmd.SelectGacha;				// 스토어 소환 : 소모품
			case "SelectGachaClose"				:   return eCmd.SelectGachaClose;			// 스토어 소환 : 소모품 닫기
			case "SelectGachaRequest"			:   return eCmd.SelectGachaRequest;			// 스토어 소환 : 소모품 선택 버튼 누름
			case "OpenStore"					:   return eCmd.OpenStore;					// 스토어 열기
			case "CloseStore"					:   return eCmd.CloseStore;				// 스토어 닫기
			case "StoreHelp"					:   return eCmd.StoreHelp;					// 스토어 창 열기
			case "CloseStoreReward"				:   return eCmd.CloseStoreReward;			// 스토어 아이템 보상 : 닫기 버튼 누름
			case "UseStore"						:   return eCmd.UseStore;					// 스토어 사용
			// The key text "Tuto_Ghaca" differs from the member name Tuto_Gacha. Senders must keep
			// passing the key exactly as written here.
			case "Tuto_Ghaca"					:   return eCmd.Tuto_Gacha;					// 튜토리얼 중 강제로 가챠
			case "OpenStoreFriendList"			:   return eCmd.OpenStoreFriendList;		// 스토어 친구 리스트 열기
			case "SelectFriendFromFriendList"	:   return eCmd.SelectFriendFromFriendList;	// 스토어 친구 리스트에서 선택한 경우
			case "OpenGiftBox"					:   return eCmd.OpenGiftBox;				// 스토어 선물 보관하기 단축키
			case "SendUseStore"					:   return eCmd.SendUseStore;				// 스토어 서버에 물건 구입 요청..
			// The key carries a "Cmd_" prefix that the member ClickSellBox does not have. Only the
			// name is mapped here; the box index travels separately as the existing comment says.
			case "Cmd_ClickSellBox"				:   return eCmd.ClickSellBox;				// 스토어 선물 보관하기 단축키 (몇 번째 상자인지 같이 Code로 넘겨준다).
			case "SelectStore"					: 	return eCmd.SelectStore;				// 품목 선택하기
			case "CloseStoreResult"				: 	return eCmd.CloseStoreResult;			// 뽑기 결과 창 닫기
			case "SkipStoreEffect"				: 	return eCmd.SkipStoreEffect;			// 뽑기 연출에서 스킵하기. 

			case "OpenForceItemTab_AP"			:   return eCmd.OpenForceItemTab_AP;		// 아이템 소환창을 강제로 기초 전술 교범 탭으로 열기
			case "OpenForceItemTab_SP"			:   return eCmd.OpenForceItemTab_SP;		// 아이템 소환창을 강제로 전술 교범 탭으로 열기
			case "OpenForceGemTab"				:   return eCmd.OpenForceGemTab;			// 아이템 소환창을 강제로 HCoin 탭으로 열기
			case "OpenForceGoldTab"				:   return eCmd.OpenForceGoldTab;			// 아이템 소환창을 강제로 G Coin 탭으로 열기
			case "ClosePackage"					:   return eCmd.ClosePackage;				// 패키지 닫기

			case "ST_SkipStoreResult"			:   return eCmd.ST_SkipStoreResult;			// 스토어 keyFrame 이슈로 짤려 나오는 것을 스킵한다.

			case "CloseStorePopUp"				:   return eCmd.CloseStorePopUp;			// 스토어 팝업창 닫기

			// 유닛 업그레이드 열기
			case "IU_OpenItemUpgrade"			:   return eCmd.IU_OpenItemUpgrade;			// 아이템 업그레이드 UI 열기 
			case "IU_CloseItemUpgrade"			:   return eCmd.IU_CloseItemUpgrade;		// 닫기 버튼 클릭
			case "IU_ClickItemSlot"				:   return eCmd.IU_ClickItemSlot;			// 아이템 업그레이드 슬롯 클릭
			case "IU_SetUpgradeItem"			:   return eCmd.IU_SetUpgradeItem;			// 업그레이드 등록
			case "IU_SendUpgradeItem"			:   return eCmd.IU_SendUpgradeItem;			// 업그레이드 시작
			case "IU_InitUI"			:   return eCmd.IU_InitUI;							// UI 초기화 시키기

			// 아이템 만들기 열기
			case "IM_ClickMaterialItem"			:   return eCmd.IM_ClickMaterialItem;		// 아이템 만들기 재료 슬롯 클릭
			case "ClickResultItem"				:   return eCmd.ClickResultItem;			// 아이템 만들기 결과 슬롯 클릭
			case "IM_SendItemMake"				:   return eCmd.IM_SendItemMake;			// 아이템 만들기 열기
			case "UpdateItemList"				:   return eCmd.UpdateItemList;				// 제작 가능 아이템 리스트 갱신
			case "RevertItemList"				:   return eCmd.RevertItemList;				// 제작 가능 아이템 리스트 되돌리기
			case "ClickItemListTree"			:   return eCmd.ClickItemListTree;			// 클릭한 아이템의 포함 관계 보여주기
			case "IM_CheckUnit"					:	return eCmd.IM_CheckUnit;				// 유닛 보기

			// 영웅 업그레이드 열기
			case "OpenUnitUpgrade"				:   return eCmd.OpenUnitUpgrade;			// 유닛 업그레이드 UI 열기
			case "UpgradeUnit"					:   return eCmd.UpgradeUnit;				// 유닛 업그레이드 시작
			case "UU_SelectUnit"				:   return eCmd.UU_SelectUnit;				// 유닛 선택하기
			case "UU_UnSelectUnit"				:   return eCmd.UU_UnSelectUnit;			// 유닛 선택 제거하기
			case "UU_CloseResult"				:   return eCmd.UU_CloseResult;				// 유닛 업그레이드 결과창 닫기
			case "UU_ResetUnit"					:   return eCmd.UU_ResetUnit;				// 유닛 업그레이드 선택 초기화하기
			case "UU_SelectBox"					:   return eCmd.UU_SelectBox;				// 유닛 업그레이드 유닛 선택창(Box) 열기 or 닫기
			case "UU_OpenSelectBox"				:   return eCmd.UU_OpenSelectBox;			// 유닛 업그레이드 유닛 선택창(Box) 열기

			// 유닛 진화
			case "UE_OpenUnitEvolution"			:   return eCmd.UE_OpenUnitEvolution;		// 유닛 진화 열기
			case "UE_ClickMaterialItem"			:   return eCmd.UE_ClickMaterialItem;		// 유닛 진화 선택
			case "UE_ClickResultUnit"			:   return eCmd.UE_ClickResultUnit;			// 유닛 진화 확인
			case "UE_OpenUnitList"				:   return eCmd.UE_OpenUnitList;			// 유닛 진화 유닛 선택창(Box) 열기 or 닫기
			case "UE_CheckEvol"					:   return eCmd.UE_CheckEvol;				// 진화 상태 확인

			// 유닛 계승
			case "US_OpenUnitSuccession"		:   return eCmd.US_OpenUnitSuccession;		// 유닛 계승 열기
			case "US_ClickSuccession"			:   return eCmd.US_ClickSuccession;			// 유닛 계승 선택
			case "US_CheckEquip"				:   return eCmd.US_CheckEquip;				// 유닛 계승 장착 장비 확인
			case "US_CheckSuccession"			:   return eCmd.US_CheckSuccession;			// 유닛 계승 확인
			case "US_CancelSuccession"			:   return eCmd.US_CancelSuccession;		// 유닛 계승 취소
			
			// 유닛 강화
			case "UEN_OpenUnitEnchant"			:	return eCmd.UEN_OpenUnitEnchant;		// 강화 하기
			case "UEN_ClickUnitEnchant"			:	return eCmd.UEN_ClickUnitEnchant;		// 강화 요청

			// 영웅 초월
			case "UT_OpenUnitTranscendence"		:   return eCmd.UT_OpenUnitTranscendence;	// 유닛 초월 열기
			case "UT_ClickTranscendence"		:   return eCmd.UT_ClickTranscendence;		// 유닛 초월 선택
			case "UT_CheckEquip"				:   return eCmd.UT_CheckEquip;				// 유닛 초월 장착 장비 확인
			case "UT_CheckTranscendence"		:   return eCmd.UT_CheckTranscendence;		// 유닛 초월 확인
			case "UT_CancelTranscendence"		:   return eCmd.UT_CancelTranscendence;		// 유닛 초월 취소

			case "UP_OpenUserProfile"			:   return eCmd.UP_OpenUserProfile;			// 유저 프로필창 열기
			case "UP_ClickUnitIcon"				:   return eCmd.UP_ClickUnitIcon;			// 유닛 아이콘을 클릭했다.
			case "UP_EditComment"				:   return eCmd.UP_EditComment;				// 코멘트를 수정함
			case "UP_SendNote"					:   return eCmd.UP_SendNote;				// 쪽지보내기
			case "UP_ClickLeaderUnitButton"		:   return eCmd.UP_ClickLeaderUnitButton;	// 리더 유닛 변경

			// 소울스크롤
			case "SS_OpenSoulScroll"			: return eCmd.SS_OpenSoulScroll;
			case "SS_CloseSoulScroll"			: return eCmd.SS_CloseSoulScroll;
			case "SS_ChangeSoulScroll"			: return eCmd.SS_ChangeSoulScroll; 

			case "SS_SelectStageType"			: return eCmd.SS_SelectStageType; 			
			case "SS_ToggleStageType"			: return eCmd.SS_ToggleStageType; 			

			case "CM_OpenCardMix"				: return eCmd.CM_OpenCardMix;				// 카드 조합 열기
			case "CM_CloseCardMix"				: return eCmd.CM_CloseCardMix;				// 카드 조합 닫기 
			case "CM_ProcCardMix"				: return eCmd.CM_ProcCardMix;				// 카드 조합
			case "CM_ClickCardSlot"				: return eCmd.CM_ClickCardSlot;				// 카드 슬롯

			case "SSM_OpenSoulStoneMix"			: return eCmd.SSM_OpenSoulStoneMix;			// 소울스톤 조합 열기
			case "SSM_CloseSoulStoneMix"		: return eCmd.SSM_CloseSoulStoneMix;		// 소울스톤 조합 닫기 
			case "SSM_ProcSoulStoneMix"			: return eCmd.SSM_ProcSoulStoneMix;			// 소울스톤 조합
			case "SSM_ClickSoulStoneSlot"		: return eCmd.SSM_ClickSoulStoneSlot;		// 소울스톤 슬롯

			case "ToExplore"					:	return eCmd.ToExplore;					// 탐험으로(스킵)
			
			case "ProcBattle"					:	return eCmd.ProcBattle;					// 전투 개시
			
			case "EndBattle"					:	return eCmd.EndBattle;					// 전투 종료버튼
			case "CloseReward"					:	return eCmd.CloseReward;				// 보상창 나가기 버튼

			case "Toggle_Battle_Fast"			:	return eCmd.Toggle_Battle_Fast;			// 전투 빨리 감기 설정
			case "Toggle_Battle_Fastest"		:	return eCmd.Toggle_Battle_Fastest;		// 전투 빨리 감기 설정
			case "Toggle_Battle_Auto"			:	return eCmd.Toggle_Battle_Auto;			// 전투 자동 설정

			// 전투 스킬
			case "UseSkill"						:	return eCmd.UseSkill;					// 전투 스킬 사용		
			case "UseDefenseSkill"				:	return eCmd.UseDefenseSkill;			// 수비 스킬 사용		
			// The existing comment says this name arrives with any skill icon. The mapping itself
			// ignores everything except the name.
			case "BT_ReleaseSkillReserve"		:	return eCmd.BT_ReleaseSkillReserve;		// 스킬 예약 취소. skill 필요 없이 아무 스킬 아이콘이랑 같이 온다.
			case "Use_SpecialCombo"				:	return eCmd.Use_SpecialCombo;			// 보스 콤보 사용

			case "MissionEnd"					:	return eCmd.MissionEnd;					// 전투 재시작, 작전 포기
			case "ClickHeadInfo"				:	return eCmd.ClickHeadInfo;				// 스킬 카드 상단 유닛 슬롯을 클릭했을 때
			
			case "Toggle_AutoPlay"				:	return eCmd.Toggle_AutoPlay;			// 자동 플레이 토글. 필요에 따라  opt(설정했던 하단 메뉴를 보여줘야 한다든지)에 추가한다. 
			case "Tooltip_GlobalBuff"			:	return eCmd.Tooltip_GlobalBuff;			// 발동 된 글로벌 버프를 툴팁으로 보여준다.

			case "BT_ChangeCamera"				:	return eCmd.BT_ChangeCamera;			// 전투 카메라 변경
			case "BT_SkipRaidOpenning"			:	return eCmd.BT_SkipRaidOpenning;		// 레이드 오프닝 스킵
			
			case "BT_AllSelect"					:	return eCmd.BT_AllSelect;				// 전투 모든 유닛 선택
			case "BT_SpeedUp"					:	return eCmd.BT_SpeedUp;					// 전투 속도 설정

			//상자 누를 때 나오는 걸 처리합니다.
			case "ClickMsgBox"					:	return eCmd.ClickMsgBox;
			//상자 닫기
			case "CloseMsgBox"					:	return eCmd.CloseMsgBox;

			//추후 추가예정!
			case "ClickComingSoonBox"			:	return eCmd.ClickComingSoonBox;
			//추후 업데이트 닫기
			case "CloseComingSoonBox"			:	return eCmd.CloseComingSoonBox;

			//SP 포션 사용하기
			case "UseSpPotion"					:	return eCmd.UseSpPotion;
			//AP 포션 사용하기
			case "UseApPotion"					:	return eCmd.UseApPotion;

			// These names are matched like any other, so they resolve whenever a sender passes
			// them. Nothing in this method restricts them.
			case "Cheat"						:	return eCmd.Cheat;						// 치트
			case "Test"							:	return eCmd.Test;						// 테스트
			
			case "ShowOption"					:	return eCmd.ShowOption;					// 옵션 보여주기 버튼 클릭 (테크트리와 설정 모두 포함)
			case "OPT_ChangeTab"				:	return eCmd.OPT_ChangeTab;				// 설정탭 변경
			
			case "OPT_Init"						:	return eCmd.OPT_Init;					// 옵션 전체 초기화 버튼 클릭
			case "OPT_BG"						:	return eCmd.OPT_BG;						// 배경음 볼륨 조절 터치
			case "OPT_BATTERY"					:	return eCmd.OPT_BATTERY;				// 배터리 절약 모드 설정
			case "OPT_EFX"						:	return eCmd.OPT_EFX;					// 효과음 볼륨 조절 터치
			case "OPT_EVENT"					:	return eCmd.OPT_EVENT;					// 스테이지 이벤트 연출 스킵 설정
			case "OPT_RAID"						:	return eCmd.OPT_RAID;					// 레이드 전투 오프닝 연출 스킵 설정
			case "OPT_BOSS"						:	return eCmd.OPT_BOSS;					// 보스 전투 오프닝 연출 스킵 설정
			case "OPT_MESSAGE"					:	return eCmd.OPT_MESSAGE;				// 메시지 수신 알림 거부 설정
			case "OPT_BATTLEARENA"				:	return eCmd.OPT_BATTLEARENA;			// 투기장 배틀 신청 알림 수신 알림 거부 설정
			case "OPT_WANTED"					:	return eCmd.OPT_WANTED;					// 공적 격파전 알림 수신 알림 거부 설정
			case "OPT_GRAPHIC"					:	return eCmd.OPT_GRAPHIC;				// 그래픽 품질 선택
			case "OPT_LANGUAGE"					:	return eCmd.OPT_LANGUAGE;				// 언어 설정
			case "OPT_SHOW_LANGUAGE"			:	return eCmd.OPT_SHOW_LANGUAGE;			// 언어 설정 팝업 오픈
			case "OPT_REPLAY_OPENING"			:	return eCmd.OPT_REPLAY_OPENING;			// 오프닝 다시보기
			case "OPT_MOVE_CAFE"				:	return eCmd.OPT_MOVE_CAFE;				// 히어로즈 티타임 클릭시 처리
			case "OPT_CREATOR"					:	return eCmd.OPT_CREATOR;				// 게임 제작사 클릭시 처리
			case "OPT_CUSTOMER"					:	return eCmd.OPT_CUSTOMER;				// 라이브톡 클릭시 처리
			case "OPT_LOGOUT"					:	return eCmd.OPT_LOGOUT;					// 연결 끊기 ( 로그아웃 ) 클릭시 처리
			case "OPT_MODIFY_INFO"				:	return eCmd.OPT_MODIFY_INFO;			// 연동계정~ 변경하기 클릭시 처리
			case "OPT_FRAME"					:   return eCmd.OPT_FRAME;					// 프로 버전 보기
			case "OPT_SPECIAL"					:   return eCmd.OPT_SPECIAL;				// 특이 사항 보이기
			case "OPT_BOSS_OPENING_SKIP"		:	return eCmd.OPT_BOSS_OPENING_SKIP;		// 보스 오프닝 스킵 (온 - 오프 토글)
			
			case "Opt_ShowBattle"				:	return eCmd.Opt_ShowBattle;				// 옵션 버튼 버튼 클릭
			case "Opt_ToArea"					:	return eCmd.Opt_ToArea;					// 나가기 버튼 클릭

			// 경험치 획득시
			case "Exp_AttrChange"				:	return eCmd.Exp_AttrChange;				// 경험치를 획득해서 오른쪽 아래에 정보를 보여줌
			case "ShowExpended"					:	return eCmd.ShowExpended;				// 경험치 창 토글

			// 퀘스트
			case "QU_OpenQuest"					:	return eCmd.QU_OpenQuest;				// 퀘스트 UI 열기
			case "QU_CloseQuest"				:	return eCmd.QU_CloseQuest;				// 퀘스트 UI 닫기
			case "QU_ClickTab"					:	return eCmd.QU_ClickTab;				// 퀘스트 UI 탭 클릭
			case "QU_ProcReward"				:	return eCmd.QU_ProcReward;				// 퀘스트 UI 완료된 퀘스트에 대한 보상 처리(스토어로 이동)
			case "QU_OpenQuestInfo"				:	return eCmd.QU_OpenQuestInfo;			// 퀘스트 정보 UI 열기
			case "QU_CloseQuestInfo"			:	return eCmd.QU_CloseQuestInfo;			// 퀘스트 정보 UI 닫기
			case "QU_OpenQuestMent"				:	return eCmd.QU_OpenQuestMent;			// LEGACY : 퀘스트 메세지 UI 열기
			case "QU_CloseQuestMent"			:	return eCmd.QU_CloseQuestMent;			// LEGACY : 퀘스트 메세지 UI 닫기
			case "QU_RequestStoryQuest"			:	return eCmd.QU_RequestStoryQuest;		// 스토리 따라가기
			case "QU_PopupClose"				:	return eCmd.QU_PopupClose;				// 스토리 퀘스트(WantedBoss) 종료 처리
			case "QU_StartQuestInfo"			:	return eCmd.QU_StartQuestInfo;			// 스토리 퀘스트 정보 UI에서 [시작] / [완료] 버튼 클릭
			
			case "QU_QuestEnd"					:	return eCmd.QU_QuestEnd;				// 촬영 용 퀘스트 종료 처리
			case "QU_QuestNavi"					:	return eCmd.QU_QuestNavi;				// 촬영 용 퀘스트 자동화
			case "QU_BuyLvUpPackage"			:	return eCmd.QU_BuyLvUpPackage;			// 월드 김 위치 변경 팝업에서 퀘스트... 에 대한 연결
			case "MU_OpenMission"				:	return eCmd.MU_OpenMission;				// 미션 UI 열기
			case "MU_MissionClose"				:	return eCmd.MU_MissionClose;			// 미션 UI 닫기
			case "MU_TabBtn"					:	return eCmd.MU_TabBtn;					// 열었을 때 보여주는 Daily/Repeatable Tusk 중 하나를 고르는 Toggle button			
			case "MU_ChangePage"				:	return eCmd.MU_ChangePage;				// 페이지를 넘기려고 하는 화살표 → 또는 ←
			case "MU_OpenProc"					:	return eCmd.MU_OpenProc;				// 미션 정보 들어있는 틀 하나를 누르면 Open Proc에 넘겨준다.
			case "MU_GetReward"					:	return eCmd.MU_GetReward;				// 보상 받기		
			case "MU_GoBtn"						:	return eCmd.MU_GoBtn;					// 미션 진행하기 위해 입력하는 Go 버튼
			
			// 도감
			case "CU_OpenCollection"			:	return eCmd.CU_OpenCollection;			// 도감 UI 열기
			
			// 길드
			case "GU_OpenGuild"					:	return eCmd.GU_OpenGuild;				// 길드 UI 열기
			
			// 옥션
			case "AU_OpenAuction"				:	return eCmd.AU_Auction;					// 옥션 UI 열기
			
			// 튜토리얼
			case "ProcTutorial"					:   return eCmd.ProcTutorial;				// 튜토리얼 진행
			case "Event_ProcTutorial"			:   return eCmd.Event_ProcTutorial;			// Event 튜토리얼
			case "OpeningTutorial"				:   return eCmd.OpeningTutorial;			// 게임 오프닝 만들기(사실은 튜토리얼)
			case "SkipOpening"					:	return eCmd.SkipOpening;				// 오프닝 스킵
			
			
			case "FrostlandTutorial"			:   return eCmd.FrostlandTutorial;			// 인게임 튜토리얼 영역(뒷산, 눈꽃농장) 진입시 튜토리얼 진행
			
			// 보석 관련된 사안.
			case "BF_ToMoveUI"					:   return eCmd.BF_ToMoveUI;				// 보석이 부족할 때 인앱 UI 가기 

			case "IB_Event"						:	return eCmd.IB_Event;					// 단축키로 이벤트를 켠다.

			// 무료 아이템 받기
			case "ShowFreeOffer"				:	return eCmd.ShowFreeOffer;				// 무료 아이템 받기. 포상 다이얼로그로 받는 것과 별개로 되어야함

			//팝업 전체 닫기
			case "CI_Close"						:	return eCmd.CI_Close;

	    	// Shortcut
	    	// 로비
			case "SC_ToLobby"					:	return eCmd.SC_ToLobby;
			case "SC_ToWorld"					:	return eCmd.SC_ToWorld;
			case "SC_BattleList"				:	return eCmd.SC_BattleList;				// 로비에서 Battle 한번에 처리했던 것
	    	// 일반 전투
	    	case "SC_ExploreContinue"			:	return eCmd.SC_ExploreContinue;			// 일반 전투.
			case "SC_GoToNextStage"				:	return eCmd.SC_GoToNextStage;			// 일반 전투. 다음 스테이지로도 보내준다.
			// 미궁
			case "SC_GoToNextFloor"				:	return eCmd.SC_GoToNextFloor;			// 미궁 정상 스테이지 클리어
			case "SC_Continue"					:	return eCmd.SC_Continue;				// 미궁 정상 스테이지 이어하기
			// 시련의 탑
			case "SC_ButtonCombine"				:	return eCmd.SC_ButtonCombine;			// 시련의 탑에서 시작 또는 다음 층으로 이동하기
			case "SC_StageMaxLvReward"			:	return eCmd.SC_StageMaxLvReward;		// 시련의 탑에서 최고층 보상 받기 버튼 누르기
			// 길드 레이드
			case "SC_ToGuildRaid"				:	return eCmd.SC_ToGuildRaid;				// 길드 레이드 입장

			case "TT_ShowToolTip"				:	return eCmd.TT_ShowToolTip;				// 툴팁 보여주기

			// 무한의 탑
			case "ED_RetryBattle"				:	return eCmd.ED_RetryBattle;				// 재전투

			// 공적 격파전
			case "WT_EnterWanted"				:	return eCmd.WT_EnterWanted;				// 공적 격파전 입장
			case "WT_InitRemainCnt"				:	return eCmd.WT_InitRemainCnt;			// 공적 격파전 남은 횟수 초기화
			
			// 거점
			case "OpenStrongHold"				:	return eCmd.OpenStrongHold;				// 거점으로 쳐들어 가는 UI 열기.

			// 황금 나무 받기
			case "GT_GoldTreeTake"				:	return eCmd.GT_GoldTreeTake;

			// 서버 시간
			case "CR_ConnectRewardTake"			:	return eCmd.CR_ConnectRewardTake;

			// 유닛 프리뷰
			case "RT_CreateEffect"			:	return eCmd.RT_CreateEffect;	
			case "RT_CreateUnit"			:	return eCmd.RT_CreateUnit;
			case "RT_UnitAni_Idle"			:	return eCmd.RT_UnitAni_Idle;
			case "RT_UnitAni_Run"			:	return eCmd.RT_UnitAni_Run;
			case "RT_UnitAni_Attack"		:	return eCmd.RT_UnitAni_Attack;

			// 길드 스탯 UI
			case "GS_OpenLeaderboard"		:	return eCmd.GS_OpenLeaderboard;
			case "GS_OpenQuest"				:	return eCmd.GS_OpenQuest; 
			case "GS_OpenAchievement"		:	return eCmd.GS_OpenAchievement;

			// 이벤트 보이기
			case "ShowPeriod":					return eCmd.ShowPeriod;

			// 통계 보여주기
			case "ST_OpenStatistics"		:	return eCmd.ST_OpenStatistics; // 통계창 열기
			case "ST_CloseStatistics"		:	return eCmd.ST_CloseStatistics; // 통계 창 닫기.
			
			// BK 도감
			case "BK_Open"					:	return eCmd.BK_Open;
			case "BK_Tap"					:	return eCmd.BK_Tap;
			case "BK_Sort"					:	return eCmd.BK_Sort;
			case "BK_Unit"					:	return eCmd.BK_Unit;
			case "BK_Pet"					:	return eCmd.BK_Pet;
			case "BK_Close"					:	return eCmd.BK_Close;	
			case "BK_SetGrade"				:	return eCmd.BK_SetGrade;					
			case "BK_SetLevel"				:	return eCmd.BK_SetLevel;					
			case "BK_SetNext"				:	return eCmd.BK_SetNext;	
			case "BK_SetSkill"				:	return eCmd.BK_SetSkill;
			case "BK_Item"					:	return eCmd.BK_Item;
			case "BK_Card"					:	return eCmd.BK_Card;
			case "BK_SetGrade_Card"			:	return eCmd.BK_SetGrade_Card;
			case "BK_SetNext_Card"			:	return eCmd.BK_SetNext_Card;
			case "BK_Close_MakeInfo"		:	return eCmd.BK_Close_MakeInfo;
			case "BK_SendCanBuyUnit"		:	return eCmd.BK_SendCanBuyUnit;
			case "BK_SendBuyUnit"			:	return eCmd.BK_SendBuyUnit;
			case "BK_SetGrade_SoulStone"			:	return eCmd.BK_SetGrade_SoulStone;
			
			// 길드
			case "GD_Open"					:	return eCmd.GD_Open;					// 길드 UI 열기
			case "GD_Create"				:	return eCmd.GD_Create;					// 길드 생성
			case "GD_RecommendRefresh"		:	return eCmd.GD_RecommendRefresh;		// 추천 길드 새로고침
			case "GD_Find"					:	return eCmd.GD_Find;					// 길드 찾기	
			// GD_Find and GD_FindGuild share the same description but return distinct values.
			case "GD_FindGuild"				:	return eCmd.GD_FindGuild;				// 길드 찾기	
			case "GD_Join"					:	return eCmd.GD_Join;					// 길드 가입 신청
			case "GD_SelectJoin"			:	return eCmd.GD_SelectJoin;				// 길드 가입 신청 유저 선택
			case "GD_JoinCancle"			:	return eCmd.GD_JoinCancle;				// 길드 가입 신청 취소
			case "GD_MGR_Open"				:	return eCmd.GD_MGR_Open;				// 길드 설정 UI 열기
			case "GD_State_Change"			:	return eCmd.GD_State_Change;			// 길드 가입 상태 변경
			case "GD_Accept"				:	return eCmd.GD_Accept;					// 길드원 수락
			case "GD_Refusal"				:	return eCmd.GD_Refusal;					// 길드원 거절
			case "GD_Secede"				:	return eCmd.GD_Secede;					// 길드원 탈퇴
			case "GD_NoticeChange"			:	return eCmd.GD_NoticeChange;			// 공지 변경				
			case "GD_KickMember"			:	return eCmd.GD_KickMember;				// 추방							
			case "GD_ChangeGrade"			:	return eCmd.GD_ChangeGrade;				// 등급 변경						
			case "GD_Store_Open"			:	return eCmd.GD_Store_Open;				// 길드 상점
			case "GD_Store_SelectSlot"		:	return eCmd.GD_Store_SelectSlot;		// 길드 상점
			case "GD_Enter_Raid"			:	return eCmd.GD_Enter_Raid;				// 길드 레이드 입장
			case "GD_Return_Lobby"			:	return eCmd.GD_Return_Lobby;			// 숲으로 귀환
			case "GD_ContributeHelp"		:	return eCmd.GD_ContributeHelp;			// 황금나무 공헌도 도움말 UI 열기
			case "GD_Contribute"			:	return eCmd.GD_Contribute;			    // 황금나무 공헌도 클릭
			case "GD_AttendHelp"			:	return eCmd.GD_AttendHelp;				// 길드출석 도움말 UI 열기
			case "GD_AttendReward"			:	return eCmd.GD_AttendReward;			// 길드출석 보상 클릭
			case "GD_Attend"				:	return eCmd.GD_Attend;				    // 길드출석 클릭	
			case "GD_Skill_Open"			:	return eCmd.GD_Skill_Open;				// 길드 스킬 오픈
			case "GD_Open_War"				:	return eCmd.GD_Open_War;				// 쟁탈전 오픈
			case "GD_Enter_War"				:	return eCmd.GD_Enter_War;				// 길드 쟁탈전 입장
			case "GD_Skill_Reset"			:	return eCmd.GD_Skill_Reset;				// 길드 스킬 초기화
			case "GD_Skill_Up"				:	return eCmd.GD_Skill_Up;				// 길드 스킬 강화
			case "GD_NoticeIntroTap"		:	return eCmd.GD_NoticeIntroTap;			// 길드 공지 탭하기
			case "GD_Lv_Up"					:	return eCmd.GD_Lv_Up;					// 길드 Lvup
			case "GD_MemberSorting"			:	return eCmd.GD_MemberSorting;			// 멤버 정렬
			case "GD_InitRemainRaidCnt"		:	return eCmd.GD_InitRemainRaidCnt;		// 길드 레이드 초기화
			case "GD_FindGuildWar"			:	return eCmd.GD_FindGuildWar;			// 길드 찾기							
			case "GD_Request_War"			:	return eCmd.GD_Request_War;				// 쟁탈전 신청							
			case "GD_Open_Raid"				:	return eCmd.GD_Open_Raid;				// 길드 레이드 오픈						
			case "GD_Enter_War_Battle"		:	return eCmd.GD_Enter_War_Battle;		// 길드 쟁탈전 입장						
			case "GD_Raid_Tab"				:	return eCmd.GD_Raid_Tab;				// 길드 레이드 탭 선택						
			case "GD_Start_Guild_War"		:	return eCmd.GD_Start_Guild_War;			// 길드 쟁탈전 시작						
			case "GD_Request_RaidRank"		:	return eCmd.GD_Request_RaidRank;		// 길드 레이드 랭킹 요청						
			case "GD_Log_Request"			:	return eCmd.GD_Log_Request;				// 튜토리얼 중델... 로그 불러오기.	
			case "GD_Log_Close"				:	return eCmd.GD_Log_Close;				// 튜토리얼 중엔... LOG닫기	
			case "GD_FindGuildRaid"			:	return eCmd.GD_FindGuildRaid;			// 길드 찾기 - 길드 레이드			
			case "GD_War_Reward"			:	return eCmd.GD_War_Reward;				// 길드 쟁탈전 보상
			case "GD_Raid_Reward"			:	return eCmd.GD_Raid_Reward;				// 길드 레이드 보상
			case "GD_CoinTap"				:	return eCmd.GD_CoinTap;					// 보은의 메달 상세보기
			case "GD_Option_Close"			:	return eCmd.GD_Option_Close;			// 모달창 뒷배경 터치시 팝업 닫기
																		
			// 던전 던스카 
			case "DD_Open"					:	return eCmd.DD_Open;
			case "DD_Enter"					:	return eCmd.DD_Enter;
			case "DD_Select"				:	return eCmd.DD_Select;

			// 세로 옵션 팝업
			case "Vertiacl_Option_Send"		:	return eCmd.Vertical_Option_Send;

			// 게시판
			case "CB_Open"					:	return eCmd.CB_Open;
			case "CB_Sort"					:	return eCmd.CB_Sort;				
			case "CB_Writing"				:	return eCmd.CB_Writing;
			case "CB_Recommend"				:	return eCmd.CB_Recommend;
			case "CB_Delete"				:	return eCmd.CB_Delete;
			case "CB_ClickDelete"			:	return eCmd.CB_ClickDelete;			
			case "CB_Close"					:	return eCmd.CB_Close;
			case "CB_MoreInfo"				:	return eCmd.CB_MoreInfo;

			// 컨텐츠
			case "RE_Store_SelectSlot"			:	return eCmd.RE_Store_SelectSlot;					
			case "RE_SelectTab"					:	return eCmd.RE_SelectTab;		
			case "RE_Product_Renewal"				:	return eCmd.RE_Product_Renewal;

			// VIP
			case "VIP_Info_Open"					:	return	eCmd.VIP_Info_Open;
			case "VIP_Info_Next"					:	return	eCmd.VIP_Info_Next;
			case "VIP_Buff_Open"					:	return	eCmd.VIP_Buff_Open;
			case "VIP_Reward"						:	return	eCmd.VIP_Reward;

			// 웹
			case "TW_GoLantetoEvent"					:	return eCmd.TW_GoLantetoEvent;
			case "TW_GoLantetoMember"					:   return eCmd.TW_GoLantetoMember;
			case "TW_CloseWebview"					:	return eCmd.TW_CloseWebview;
			case "TW_OpenChangePW"					: 	return eCmd.TW_OpenChangePW;
			case "TW_DoChangePW"					: 	return eCmd.TW_DoChangePW;
			case "TW_CloseChangePW"					: 	return eCmd.TW_CloseChangePW;
			
			// Unknown names fall through to eCmd.CNT. The rest of the code relies on this value
			// meaning "no command", so no real case may ever return CNT.
			default								:	return eCmd.CNT;
		}
	}
}
