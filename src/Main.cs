using UnityEngine;
using System;
using System.Collections;
using NETWORK;

//--------------------------------------------------------------------
// 이름 : Main
// 용도 : 첫 씬의 시작 컴포넌트 (오프닝 -> 패치 -> 데이터 로드 -> 로그인)
//--------------------------------------------------------------------
public class Main : MonoBehaviour
{
	// 로그인 서버 주소를 담는 설정 (PlayerPrefs 키, 없으면 같은 이름의 환경 변수)
	public const string LOGIN_IP_KEY = "LOGIN_IP";

	public static Main			Instance			= null;
	public static eLanguage		m_eLanguage			= eLanguage.KR;					// 언어
	public static int			m_nVersion			= 0;							// 클라이언트가 가진 데이터 버전
	public static string		m_strClientVersion	= "1.0.0";						// 클라이언트 버전
	public static bool			m_bUpDate			= false;						// 스토어 업데이트가 필요한가
	public static byte			m_byOsType			= (byte)eOS_TYPE.ANDROID;
	public static byte			m_byMarket			= 0;
	public static bool			m_bGameOut			= false;						// 종료 요청
	public static Coroutine		m_CI_Coroutine		= null;							// 오프닝(CI) 코루틴

	static GameObject			m_goCI				= null;
	static bool					m_bDataLoaded		= false;						// 테이블은 한 번만 읽는다 (패치 확인이 다시 불러도)
	static bool					m_bNetInit			= false;

	void Awake()
	{
		Instance = this;
		DontDestroyOnLoad(gameObject);

		m_eLanguage = (eLanguage)PlayerPrefs.GetInt("OPT_LANGUAGE", (int)m_eLanguage);
	}

	void Start()
	{
		m_CI_Coroutine = StartCoroutine(ShowCI());

		// 게임 내내 도는 것 (한 번) : 골드 트리 상태, 실시간 레이드 전투 감시
		StartCoroutine(GoldTree.CoUpdate());
		StartCoroutine(RealTimeRaid.CoUpdate());
	}

	void Update()
	{
		if (m_bNetInit)
			Net.Update();

		Stage.Update();
		Tutorial.TutorialStoryUpdate();
		Package.Update();
		InvenSort.Update();
	}

	//--------------------------------------------------------------------
	// 오프닝(CI) : 일정 시간 보여준 뒤 닫고 패치를 시작한다. (CI_Close 명령으로 건너뛸 수 있다)
	//--------------------------------------------------------------------
	IEnumerator ShowCI()
	{
		GameObject prefab = Resources.Load("Prefabs/LogIn/CI") as GameObject;
		if (prefab != null)
		{
			m_goCI = Instantiate(prefab) as GameObject;
			m_goCI.transform.parent = UIMgr.UIClipping.transform;
			m_goCI.transform.localPosition = Vector3.zero;
			m_goCI.transform.localScale = Vector3.one;
		}

		yield return new WaitForSeconds(3.0f);

		CI_Close();
		PatchManager.Begin();
	}

	public static void CI_Close()
	{
		if (m_goCI != null)
		{
			Destroy(m_goCI);
			m_goCI = null;
		}
	}

	//--------------------------------------------------------------------
	// 데이터 테이블 로드, 네트워크 시작, 로그인 화면
	//--------------------------------------------------------------------
	public static IEnumerator InitGame()
	{
		CpDebug.Log("[INIT GAME]");
		if (m_bDataLoaded == false)
		{
			m_bDataLoaded = true;
			yield return Main.Instance.StartCoroutine(LoadData());
		}

		// 로그인 화면
		SceneMgr.ChangeScene(eScene.Lobby, eUI.LogIn);

		CpDebug.Log("[LOGIN CONNECT] " + User.strLogInIp);
		Net.Connect(LINE.LOGIN, User.strLogInIp, User.strLogInIp, 10000, Net.ConnectCallback);
	}

	//--------------------------------------------------------------------
	// 데이터 테이블
	//--------------------------------------------------------------------
	public static void LoadTables()
	{
		// 문자열
		KW.Load();
		T_KW.Load();
		Q_KW.Load();
		S_KW.Load();
		SlangTbl.Load();

		// 유닛, 스킬, 아이템
		UnitTbl.Load("CharData");
		UnitTbl.LoadStr("CharStrData");
		SkillTbl.Load("SkillData");
		SkillTbl.LoadStr("SkillStrData");
		ItemTbl.Load("ItemData");
		ItemOptionTbl.Load();
		SetItemTbl.Load();
		ItemMakeDataTbl.Load();
		ItemDismantleTbl.Load("ItemDismantleData");
		EquipOptionTbl.Load("EquipOptionData");
		EquipUpgradeTbl.Load();
		EquipUpgradeRateTbl.Load();
		EvolutionDataTbl.Load();
		ChainTbl.Load();
		CardMixGroupTbl.Load("CardMixGroupData");
		CardMixRateTbl.Load("CardMixRateData");
		CardMixRewardTbl.Load("CardMixRewardData");

		// 경험치
		UserExpTbl.Load();
		UnitExpTbl.Load();
		UnitMedalExpTbl.Load();
		GuildExpTbl.Load();

		// 스테이지, 지역
		StageTbl.Load();
		AreaTbl.Load();
		MobRegenTbl.Load();
		EndlessDungeonTbl.Load();
		DefenseDungeonTbl.Load();
		DefeatGuideTbl.Load();
		StoryTbl.Load();
		TutorialTbl.Load();
		WantedTbl.Load();
		RandBossTbl.Load("RandBossData");
		LoadingCharTbl.Load("LoadingCharData");

		// 보상, 상점
		QuestTbl.Load();
		RaidRewTbl.Load();
		RealRaidRewTbl.Load();
		EndRewTbl.Load();
		GWarRewTbl.Load();
		KwRewTbl.Load("KwRewData");
		KwarTbl.Load("KwarData");
		BnWRewardTbl.Load("BnWRewardData");
		BArenaTbl.Load();
		BArenaDailyTbl.Load();
		AttendanceTbl.Load();
		GachaTbl.Load();
		StoreTbl.Load();
		RefreshStoreTbl.Load();
		PackageTbl.Load();
		RandBoxTbl.Load();
		VipTbl.Load();
		VIPTbl.Load("VIPData");
		ControlTbl.Load("ControlData");
	}

	//--------------------------------------------------------------------
	// 데이터 테이블, 시스템 초기화, 네트워크 시작 (한 번)
	//--------------------------------------------------------------------
	static IEnumerator LoadData()
	{
		CpUI_Patch.Show(true, (int)CpUI_Patch.eUIState.LoadData);

		LoadTables();
		CpDebug.Log("[DATA TABLE LOADED]");
		yield return null;

		// 시스템 초기화
		User.Init();
		Statistics.Init();
		Option.Init();
		InvenSort.Init();
		CpUILabelCtrl.Init();
		Stage.Init();
		CUnit.Initialize();
		CSoulScroll.Initialize();
		Party.Init();
		Store.Init();
		RewardSys.Init();
		Book.Init();
		CardMix.Init();
		SoulStoneMix.Init();
		MedalUpgrade.Init();
		ItemMake.Init();
		CharBoard.Init();
		UserProfile.Init();
		TooltipUnit.Init();
		TooltipItem.Init();
		TooltipSoulScroll.Init();
		CpUI_Select_Option.Init();
		CpUI_Reward_QuickBattle.Init();
		CpUI_Reward_ExtractUnit.Init();

		// 네트워크
		Net.Init();
		m_bNetInit = true;

		string strIp = Environment.GetEnvironmentVariable(LOGIN_IP_KEY);
		if (string.IsNullOrEmpty(strIp))
			strIp = "127.0.0.1";
		User.strLogInIp = PlayerPrefs.GetString(LOGIN_IP_KEY, strIp);
	}

	//--------------------------------------------------------------------
	// 재시작 : 연결을 끊고 유저 정보를 비운 뒤 로그인 화면으로 돌아간다.
	//--------------------------------------------------------------------
	public void ReStart()
	{
		Net.Disconnect(LINE.LOGIN);
		LogIn.ProcLogOut();
	}
}
