/*
 * Tracks the player's place on the world map and what they can reach, computing it from the area
 * and stage list held by User. Show and MoveWorld open or reopen the CpUI_WorldMap window and keep
 * its handle, which NextArea, PrevArea, MoveWorld and the gift methods need. The lookup methods
 * scan User.aArea in list order, where each run of MAX_AREA_COUNT entries forms one difficulty
 * level and indices from 34 up form a separate group. The last area and explore speed are kept in
 * PlayerPrefs, and per-difficulty keys carry the User.PlayerPrefsID prefix. The clear-gift methods
 * total star ranks and track which areas have been claimed in a 64-bit mask.
 */
using UnityEngine;
using NETWORK.Protocol;

public class WorldMap
{
	/// <summary>
	/// Areas per difficulty level; dividing an area index by it gives the difficulty, so index 16
	/// is level 2.
	/// </summary>
	public static int MAX_AREA_COUNT = 7;
	static CpUI_WorldMap m_CpUI_World = null; //현재 켜져 있는 월드맵 

 	public static string m_strCurrAreaCode = string.Empty;   // 현재 월드 지역 
	public static CStage m_clearStage = null;                // 마지막 클리어 Stage
	
	/// <summary>
	/// Seven areas by ten stages of icon names, filled lazily by Set_IconName.
	/// </summary>
	static string[,] m_aStrIcon = new string[MAX_AREA_COUNT,10]; // 스테이지 아이콘
	static string m_strSerdin = "Img_Worldmap_Serdin_";
	static string m_strKanavan = "Img_Worldmap_Kanavan_";
	static string m_strSilverLand = "Img_Worldmap_SilerLand_";
	static string m_strElria = "Img_Worldmap_Elria_";
	static string m_strAtomb = "Img_Worldmap_Atomb_";
	static string m_strJenia = "Img_Worldmap_Jenia_";
	static string m_strAkemedia = "Img_Worldmap_Akemedia_";

	/// <summary>
	/// Suffixes for the per-difficulty saved area keys, each prefixed with User.PlayerPrefsID.
	/// </summary>
	static string AREA_IDX_0 = "AREA_IDX_0";
	static string AREA_IDX_1 = "AREA_IDX_1";
	static string AREA_IDX_2 = "AREA_IDX_2";

	/// <summary>
	/// Makes Show read WD_LAST_STAGE from PlayerPrefs once, on its first call.
	/// </summary>
	public static bool m_bFirstEnter = false;

	public static eBattleSpeed m_ExploreSpeed = eBattleSpeed.Normal;
	/// <summary>
	/// CNT means there is no current area; Set_ClearGift_Data sets it when User.CurArea is null.
	/// </summary>
	public static eGiftState m_eGfitState = eGiftState.CNT;

	public static int m_curStarNum = 0;
	public static int m_totalStarNum = 0;

	//지역창을 여는 함수_ bState(false: 창 닫기, true: 지역 창)
	public static void Show (bool bShow, int nSubState = 0, bool bDestroyImmediately = false)
	{
		// Opening clears the current area before the window is created, with an empty area code
		// passed to it.
		if (bShow)
		{
			User.CurArea = null;
		}

		m_CpUI_World = CpUI_WorldMap.Show (bShow, nSubState, string.Empty);

		if (!bShow)
		{
			// Closing resets the static quick-battle counters and timer so the next open starts
			// from zero.
			CpUI_WorldMap.m_bDoingQuickBattle_5 = false;
			CpUI_WorldMap.m_nQuickBattleProcCnt = 0;
			CpUI_WorldMap.m_nQuickBattleRecvCnt = 0;
			CpUI_WorldMap.m_fLastQuickBattleSendTime = 0;
			
			CpUI_Reward_QuickBattle.Show(false);
		}
		else
		{
			//탐색속도 설정
			if (PlayerPrefs.HasKey("ExploreSpeed"))
				m_ExploreSpeed = (eBattleSpeed)PlayerPrefs.GetInt("ExploreSpeed");
			else
				PlayerPrefs.SetInt("ExploreSpeed", (int)m_ExploreSpeed);
		}
		
		if (!m_bFirstEnter)
		{
			if (PlayerPrefs.HasKey("WD_LAST_STAGE"))
			{
				m_strCurrAreaCode = PlayerPrefs.GetString("WD_LAST_STAGE");
			}

			m_bFirstEnter = true;
		}
	}

	//스테이지 아이콘 차입_ nArea(해당 지역 값), nStage(해당 스테이지 값)
	public static string Get_StageIcon(int nArea, int nStage)
	{
		// The fill runs only while slot [0,0] lacks the first Serdin name; Set_IconName itself
		// also stops once that slot is non-null.
		if (m_aStrIcon[0,0] != m_strSerdin+"01")
		{
			Set_IconName();
		}

		// nArea must be 0 to 6 and nStage 0 to 9, or the array access throws.
		return m_aStrIcon[nArea,nStage];
	}

	//스테이지 아이콘 이미지 형성
	public static void Set_IconName()
	{
		if (m_aStrIcon[0,0] != null)
		{
			return;
		}

		for(int i=0; i<10; i++)
		{
			// Names end in a two-digit, one-based number: i = 0 gives "01" and i = 9 gives "10".
			m_aStrIcon[0,i] = m_strSerdin + (i+1).ToString("D2");
			m_aStrIcon[1,i] = m_strKanavan + (i+1).ToString("D2");
			m_aStrIcon[2,i] = m_strSilverLand + (i+1).ToString("D2");
			m_aStrIcon[3,i] = m_strElria + (i+1).ToString("D2");
			m_aStrIcon[4,i] = m_strAtomb + (i+1).ToString("D2");
			m_aStrIcon[5,i] = m_strJenia + (i+1).ToString("D2");
			m_aStrIcon[6,i] = m_strAkemedia + (i+1).ToString("D2");
		}
	}

	//해당 스테이지로 이동_ strArea(해당 스테이지 코드)
	public static void Move_Area(string strArea)
	{
	}

	//다음 지역 버튼을 눌렀을 때
	public static void NextArea()
	{
		// Does nothing unless a world map window has been opened and its handle kept.
		if (m_CpUI_World == null)
		{
			return;
		}
		
		string nextArea = string.Empty;

		if (User.CurArea != null)
		{
			nextArea = User.CurArea.tbl.NextArea;
			// A NextArea of "-1" wraps around to "Area00000".
			if (nextArea != "-1")
			{
				CpUI_WorldMap.Show (true, 0, nextArea);
			}
			else
			{
				CpUI_WorldMap.Show (true, 0, "Area00000");
			}
		}
		
		// Gift state is recalculated even when there is no current area, which sets it to CNT.
		Set_ClearGift_Data();

		CpUI_TrayUserInfo.ChangeAreaName ();
	}
	
	//이전 지역 버튼을 눌렀을 때
	public static void PrevArea()
	{
		if (m_CpUI_World == null)
		{
			return;
		}

		string strPrevArea = string.Empty;
		
		if (User.CurArea != null)
		{
			// The table's ClearMission field is used as the previous area's code; "-1" wraps to
			// "Area00006".
			strPrevArea = User.CurArea.tbl.ClearMission;
			if (strPrevArea != "-1")			
			{
				CpUI_WorldMap.Show (true, 0, strPrevArea);
			}
			else
			{
				CpUI_WorldMap.Show (true, 0, "Area00006");
			}
		}

		CpUI_TrayUserInfo.ChangeAreaName ();
	}

	//최근 도전 가능한 스테이지를 선택한 경우
	public static int Get_CurrAreaIdx(string strAreaCode)
	{
		int nLastIdxArea = -1;
		// The loop does not break, so on duplicate codes the last matching index wins; it returns
		// -1 if there is no match.
		for (int i=0; i<User.aArea.Count; i++)
		{
			if (User.aArea[i].code == strAreaCode)
			{
				nLastIdxArea = i;
			}
		}

		return nLastIdxArea;
	}

	//초기에 보여줄 최근 도전 가능 영역을 찾아낸다.
	public static int Get_EnterArea()
	{
		int nLastArea = -1;
		
		// With no remembered area code, the index is worked out from progress instead.
		if (m_strCurrAreaCode == string.Empty)
		{
			nLastArea = Get_LastArea();
		}
		else
		{
			nLastArea = Get_CurrAreaIdx(m_strCurrAreaCode);
		}
		
		if (nLastArea < 0 || nLastArea >= User.aArea.Count)
		{
			// For an unknown or out-of-range code, Stage.m_strAreaCode is cleared so Get_LastArea
			// takes its progress-based branch.
			Stage.m_strAreaCode = string.Empty;
			nLastArea = Get_LastArea();
		}

		return nLastArea;
	}
	
	//가장 최근 도전 가능한 스테이지 Idx를 가져온다.
	public static int Get_LastArea()
	{
		int nLastArea = -1;
		
		if (Stage.m_strAreaCode != string.Empty)
		{			
			for (int i=0; i<User.aArea.Count; i++)
			{
				// Indices 20 to 33 set the result to 19 and keep scanning rather than returning.
				if ( i >= 20 && i < 34 )
					nLastArea = 19;
				else
				{
					// For indices below 34, areas whose table index is a multiple of 7 are
					// skipped.
					if ( i < 34 && User.aArea[i].tbl.nIdx % 7 == 0)
						continue;

					if (User.aArea[i].tbl != null && User.aArea[i].code == Stage.m_strAreaCode)
					{
						nLastArea = i;						
						break;
					}

					// The first locked stage ends the search; a locked first stage points back one
					// area, so a locked stage 0 in area 3 returns 2. This reads ten stages, so
					// each area must hold at least ten.
					for(int j=0; j<10; j++)
					{
						if (!User.aArea[i].aStage[j].bUnlock)
						{
							if (j == 0 && i != 0)
							{
								nLastArea = i-1;
							}
							else
							{
								nLastArea = i;
							}
							return nLastArea;
						}
					}
				}				
			}
		}
		else
		{
			//모든 난이도에서 마지막으로 클리어한 지역 찾아낸다.
			int nTotalAreaIdx = Get_CanMaxStageCode();
			
			nLastArea = nTotalAreaIdx;
			
			// Only indices below 34 use the saved per-difficulty area; for example, index 9 gives
			// difficulty 1, and the AREA_IDX_1 value is loaded.
			if (nTotalAreaIdx < 34)
			{
				// 클리어한 지역의 난이도를 구한다.
				int nClearAreaDiffcultLv = Get_DifficultLvFromAreaIdx(nTotalAreaIdx);				

				// 최근 도전 영역(유저별)를 찾는다
				nLastArea = Load_UserAreaIdx(nClearAreaDiffcultLv);
				// With no saved value, the index from Get_CanMaxStageCode is used.
				if (nLastArea < 0)
				{
					nLastArea = Get_CanMaxStageCode();
				}
			}
		}
		
		return nLastArea;
	}

	//지역 스트링을 이용해 지역 코드 찾기
	//strArea : 지역 string 값
	public static string Get_AreaCodeFromString(string strArea) //탐색 창
	{
		string strReturnCode = string.Empty;
		
		for (int i = 0; i < User.aArea.Count; i++)
		{
			if (User.aArea[i].code == strArea)
			{
				// A match also updates m_strCurrAreaCode; an empty string is returned when nothing
				// matches.
				m_strCurrAreaCode = User.aArea[i].code;
				strReturnCode = User.aArea[i].code;
				break;
			}
		}
		return strReturnCode;
	}
	
	//가장 최근 클리어한 지역을 찾아 반환한다. 예)일반지역에서 마지막으로 탐색한 지역 -- 전투 및 기타 창에서 최근 클리어 찾기
	public static int Get_LastAreaLv(int nStageLv) //최근 탐색 지역
	{
		//공격 받을 수 없는 지역 제외
		int nLastArea = 0;
		// Scans only the first (nStageLv + 1) * 7 areas, so nStageLv 1 covers indices 0 to 13; the
		// result stays 0 if none qualify.
		for (int i = 0; i < (nStageLv + 1) * MAX_AREA_COUNT; i++)
		{
			if (User.aArea[i] == null)
			{
				continue;
			}

			if (User.aArea[i].tbl.nIdx % 7 == 0)
			{
				continue;
			}
			
			if (User.aArea[i].bUnlock && User.aArea[i].tbl != null)
			{
				if (	User.aArea[i].tbl.areaType == eAreaType.Legend
				    ||	User.aArea[i].tbl.areaType == eAreaType.Normal
				    ||	User.aArea[i].tbl.areaType == eAreaType.Hero	)    // eAreaType.Hero type 도 추가됨
				{
					nLastArea = i;
				}
			}
		}

		return nLastArea;
	}

	//탐색 지역에서 스테이지 선택시 진입 월드로 지역 코드를 반환한다.
	/// <summary>
	/// STRING 스테이지로 부터 지역 IDX를 구해낸다.
	/// </summary>
	/// <param name="strStage">String stage.</param>
	public static int Get_AreaIdxFromStage_Trans(string strStage) //해당 탐색지역을 진입 지역창의 지역 코드로 반환
	{
		int nAreaReturn = -1;
		for (int i = 0; i < User.aArea.Count; i++)
		{
			if (User.aArea[i] == null || User.aArea[i].aStage == null)
			{
				continue;
			}
			
			for (int j = 0; j < User.aArea[i].aStage.Count; j++)
			{
				if (User.aArea[i].aStage[j].code == strStage)
				{
					// Returns a one-based position within the difficulty level: area index 9 gives
					// 9 % 7 + 1 = 3.
					nAreaReturn = (i % MAX_AREA_COUNT)+1;
					break;
				}
			}
			if (nAreaReturn != -1)
			{
				break;
			}
		}
		return nAreaReturn;
	}

	//탐색 지역에서 스테이지 선택시 진입 월드로 지역 코드를 반환한다.
	/// <summary>
	/// STRING 스테이지로 부터 지역 IDX를 구해낸다.
	/// </summary>
	/// <param name="strStage">String stage.</param>
	public static int Get_AreaIdxFromStage_Pure(string strStage) //해당 탐색지역을 진입 지역창의 지역 코드로 반환
	{
		int nAreaReturn = -1;
		for (int i = 0; i < User.aArea.Count; i++)
		{
			if (User.aArea[i] == null || User.aArea[i].aStage == null)
			{
				continue;
			}
			
			for (int j = 0; j < User.aArea[i].aStage.Count; j++)
			{
				if (User.aArea[i].aStage[j].code == strStage)
				{
					// Unlike the _Trans version, this returns the raw list index of the first area
					// holding the stage.
					nAreaReturn = i;
					break;
				}
			}
			if (nAreaReturn != -1)
			{
				break;
			}
		}
		return nAreaReturn;
	}

	//지역 스테이지 선택시 정보창 스테이지 값 반환
	/// <param name="strStage">String stage.</param>
	public static int Get_StageIdxFromStage_Pure(string strStage)
	{
		int nRet = -1;
		for (int i = 0; i < User.aArea.Count; i++)
		{
			if (User.aArea[i] == null || User.aArea[i].aStage == null)
			{
				continue;
			}
			
			for (int j = 0; j < User.aArea[i].aStage.Count; j++)
			{
				if (User.aArea[i].aStage[j].code == strStage)
				{
					// Returns the stage table's wIdx for the first match, or -1 if the stage is
					// not found.
					nRet = User.aArea[i].aStage[j].tbl.wIdx;
					break;
				}
			}
			if (nRet != -1)
			{
				break;
			}
		}
		return nRet;
	}

	public static int get_StageIdxFromStage_Trans(string strStage)
	{
		int nRet = -1;
		for (int i = 0; i < User.aArea.Count; i++)
		{
			if (User.aArea[i] == null || User.aArea[i].aStage == null)
			{
				continue;
			}
			
			for (int j = 0; j < User.aArea[i].aStage.Count; j++)
			{
				if (User.aArea[i].aStage[j].code == strStage)
				{
					// Maps wIdx to a one-based position within its group of ten: wIdx 23 gives (22
					// % 10) + 1 = 3.
					nRet = (User.aArea[i].aStage[j].tbl.wIdx-1) % 10 + 1;

					break;
				}
			}
			if (nRet != -1)
			{
				break;
			}
		}
		return nRet;
	}


	//가장 최근 클리어한 스테이지를 가져온다.
	public static string Get_LastStage_Code() //최근 탐색 스테이지 정보
	{
		string strRerturnStage = string.Empty;

		for (int i=0; i<User.aArea.Count; i++)
		{
			if (User.aArea[i] == null)
			{
				continue;
			}
			
			if (i < 34 && User.aArea[i].tbl.nIdx % 7 == 0)
			{
				continue;
			}

			// Later areas and stages overwrite earlier ones, so the result is the last unlocked
			// Normal stage in list order, or empty if there is none.
			for(int j=0; j<User.aArea[i].aStage.Count; j++)
			{
				if (User.aArea[i].aStage[j].bUnlock && User.aArea[i].aStage[j].tbl.StageType == eStageType.Normal)
				{
					strRerturnStage = User.aArea[i].aStage[j].code;
				}
			}
		}
		
		return strRerturnStage;
	}

	//최근 스테이지 중 해당 스테이지로 접근이 가능한지 여부를 판단해서 반환
	public static bool Get_CanStageEnter(string strStage)
	{
		bool bCanEnter = false;
		for (int i=0; i<User.aArea.Count; i++)
		{
			if (User.aArea[i] == null)
			{
				continue;
			}

			// Unlike the other scans, this skip applies to every index, including those from 34
			// up.
			if (User.aArea[i].tbl.nIdx % 7 == 0)
			{
				continue;
			}

			for (int j = 0; j < User.aArea[i].aStage.Count; j++)
			{
				if (User.aArea[i].aStage[j] == null)
				{
					continue;
				}
				if (User.aArea[i].aStage[j].code == strStage)
				{
					// A locked match does not end the search, so a later unlocked duplicate can
					// still return true.
					if (User.aArea[i].aStage[j].bUnlock)
					{
						bCanEnter = true;
						return bCanEnter;
					}
				}
			}
		}
		return bCanEnter;
	}

	// 가장 최근 도전 가능한 스테이지를 클리어한 지역을 구한다.
	public static int Get_CanMaxStageCode()
	{
		// 전체 지역 순회, 클리어한 지역 찾아낸다.
		int nLastArea = 0;

		for (int i = 0; i < User.aArea.Count; i++)
		{
			if (i < 34 && User.aArea[i].tbl.nIdx % 7 == 0)
			{
				continue;
			}

			// Keeps the last unlocked Normal, Legend or Hero area, or any unlocked area from 34
			// up; it defaults to 0 when none qualify.
			if (User.aArea[i].bUnlock)
			{
				if ( User.aArea[i].tbl != null )
				{
					if (User.aArea[i].tbl.areaType == eAreaType.Legend
					    || User.aArea[i].tbl.areaType == eAreaType.Normal
					    || User.aArea[i].tbl.areaType == eAreaType.Hero)
					{
						nLastArea = i;
						continue;
					}
				}
				
				if ( i >= 34 ) // 이벤트지역만 체크
				{
					if (User.aArea[i].tbl != null)
					{
						nLastArea = i;
					}
				}
			}
		}

		return nLastArea;
	}
	
	// 가장 최근 도전 가능한 스테이지를 클리어한 지역을 구한다.
	public static string Get_CanMaxStageStrCode()
	{
		// 전체 지역 순회, 클리어한 지역 찾아낸다.
		string nLastArea = string.Empty;

		Debug.Log("-------------------world1-----------------");
		
		for (int i=0; i<User.aArea.Count; i++)
		{
			Debug.Log("-------------------world2-----------------");
			
			if (i < 34 && User.aArea[i].tbl.nIdx % 7 == 0)
			{
				continue;
			}
			
			if (User.aArea[i].bUnlock)
			{
				if (User.aArea[i].tbl != null)
				{
					// Same selection as Get_CanMaxStageCode, but it returns the table code and
					// defaults to an empty string.
					if (User.aArea[i].tbl.areaType == eAreaType.Legend || User.aArea[i].tbl.areaType == eAreaType.Normal || User.aArea[i].tbl.areaType == eAreaType.Hero)
					{
						
							nLastArea = User.aArea[i].tbl.Code;
						
						
						continue;
					}
				}
				
				if ( i >= 34 ) // 이벤트지역만 체크
				{
					if (User.aArea[i].tbl != null)
					{
						
						nLastArea = User.aArea[i].tbl.Code;
						
					}
				}
			}
		}
		
		return nLastArea;
	}

	//지역Idx로 부터 해당 지역의 난이도를 구해낸다. nDifficultLv(0: 일반, 1: 레전드, 2: 임무)
	public static int Get_DifficultLvFromAreaIdx(int nAreaIdx)
	{
		int nDifficultLv = -1;
		
		if (nAreaIdx < 0 || nAreaIdx >= User.aArea.Count)
		{
			return nDifficultLv;
		}
		
		// Integer division: indices 0 to 6 give 0, 7 to 13 give 1, and so on.
		nDifficultLv = nAreaIdx / MAX_AREA_COUNT;
		
		return nDifficultLv;
	}

	//현재 난이도를 구한다.
	public static int Get_CurrDifficultLv()
	{
		int nDifficultLv = -1;
		
		if (User.CurArea == null)
		{
			return nDifficultLv;
		}
		
		for (int i=0; i<User.aArea.Count; i++)
		{
			if (User.aArea[i] == null)
			{
				continue;
			}
			
			if (User.CurArea.code == User.aArea[i].code)
			{
				nDifficultLv = i;
				break;
			}
		}
		// If no area matches, -1 / 7 truncates to 0 in C#, so the result is level 0, not -1.
		nDifficultLv = nDifficultLv/MAX_AREA_COUNT;
		
		return nDifficultLv;
	}

	//해당 난이도의 마지막 진입 지역을 구해낸다.
	public static int Load_UserAreaIdx(int nDifficulty)
	{
		int nAreaIdx = -1;

		// Returns -1 when the key is missing or the difficulty is outside 0 to 2.
		switch(nDifficulty)
		{
		case 0 :
			if (PlayerPrefs.HasKey(User.PlayerPrefsID+AREA_IDX_0))
			{
				nAreaIdx = PlayerPrefs.GetInt(User.PlayerPrefsID+AREA_IDX_0);
			}
			break;
		case 1 :
			if (PlayerPrefs.HasKey(User.PlayerPrefsID+AREA_IDX_1))
			{
				nAreaIdx = PlayerPrefs.GetInt(User.PlayerPrefsID+AREA_IDX_1);
			}
			break;
		case 2:
			if (PlayerPrefs.HasKey(User.PlayerPrefsID+AREA_IDX_2))
			{
				nAreaIdx = PlayerPrefs.GetInt(User.PlayerPrefsID+AREA_IDX_2);
			}
			break;
		default:
			break;
		}

		return nAreaIdx;
	}

	//최근 도전 가능 지역 창을 저장한다.
	public static void Save_UserAreaIdx()
	{
		if (User.CurArea == null)
		{
			return;
		}

		string strSaveKey = string.Empty;
		switch(Get_CurrDifficultLv())
		{
		case 0:
			strSaveKey = AREA_IDX_0;
			break;
		case 1:
			strSaveKey = AREA_IDX_1;
			break;
		case 2:
			strSaveKey = AREA_IDX_2;
			break;
		default :
			break;
		}
		
		// Nothing is saved for a difficulty outside 0 to 2.
		if (strSaveKey == string.Empty)
		{
			return;
		}

		// Stores the table index minus one; Get_LastArea uses the loaded value as a list index.
		PlayerPrefs.SetInt(User.PlayerPrefsID + strSaveKey, User.CurArea.tbl.nIdx-1);
	}

	public static void MoveWorld(string strArea, int nValue)
	{
		if (m_CpUI_World == null)
		{
			return;
		}
		
		//#프로스트 랜드 튜토리얼 삽입
		if (Tutorial.CheckTutorial(eTutorial_3.Tutorial_Frosiland1) && Tutorial.CheckTutorial(eTutorial_3.Tutorial_Frosiland2) && Tutorial.CheckTutorial(eTutorial_3.Tutorial_Frosiland3)
		    && false == Tutorial.CheckTutorial(eTutorial_3.Tutorial_Frosiland4))
		{
			m_CpUI_World.m_goBG.transform.localPosition = new Vector3(1277, 667, 0);
			
			m_CpUI_World = CpUI_WorldMap.Show (true, 0, "AreaL0007");

			CpUI_TrayUserInfo.ChangeAreaName ();
			
			Tutorial.StartTutorial(eTutorial_3.Tutorial_Frosiland4);
		}
		
		
		// Both stage info panels are positioned before the window is reopened.
		m_CpUI_World.SetStagePosition(m_CpUI_World.m_StageInfo_0, 0);
		m_CpUI_World.SetStagePosition(m_CpUI_World.m_StageInfo_1, 0);
		
		if (strArea == "AreaL0007")
		{
			m_CpUI_World.m_goBG.transform.localPosition = new Vector3(1277, 667, 0);
		}
		else if (strArea == "AreaL0005")
		{
			m_CpUI_World.m_goBG.transform.localPosition = new Vector3(128, -230, 0);
		}
		
		// Records the area in both Stage and this class so Get_EnterArea and Get_LastArea pick it
		// up.
		Stage.m_strAreaCode = strArea;
		WorldMap.m_strCurrAreaCode = Stage.m_strAreaCode;
		m_CpUI_World = CpUI_WorldMap.Show (true, 0, strArea);
		
		CpUI_TrayUserInfo.ChangeAreaName ();
	}

	// ---------------- 월드맵 전리품 획득 ---------------
	public static void Open_Gift_Win(bool bShow = false)
	{
		// Gift state is recalculated before the window shows it; m_CpUI_World must already be set.
		Set_ClearGift_Data();
		
		m_CpUI_World.Set_ClearGift_Win(bShow);
	}
	
	public static void Get_Gift()
	{
		// Sends message 173 only when the window has gift data for the current area and the state
		// is Possible.
		if (m_CpUI_World.m_curGiftData != null && (m_eGfitState == eGiftState.Possible))
		{
			AREA_GIFT_REQ_C_TO_S req = new AREA_GIFT_REQ_C_TO_S(true);
			NETWORK.Net.Send(NETWORK.LINE.GAME, MSGT.USER, 173, req);
		}
	}

	//지역 전리품
	public static void RecvAreaGift(ref NETWORK.Protocol.AREA_GIFT_RES_S_TO_C recv)
	{
		if (recv.possibleCheck)
		{
			long a = User.data.m_nClearGiftInfo;
			long b = 0x0000000000000001;
			
			// Additive operators bind tighter than shift, so this is 1L << (nIdx - 1): nIdx 3 sets
			// bit 2, mask 4. For a long, the shift count is taken modulo 64.
			b = 1L << User.CurArea.tbl.nIdx-1;
			
			User.data.m_nClearGiftInfo = a | b;
			
			m_eGfitState = eGiftState.Complete;
			
			m_CpUI_World.UpdateUI();
			m_CpUI_World.m_CG_Win_Root.SetActive(false);
			
			//획득 성공
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_84"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
		}
		else
		{
			// On a refused claim, only the gift window is hidden; the mask and state stay
			// unchanged.
			m_CpUI_World.m_CG_Win_Root.SetActive(false);
		}
	}

	public static void Set_ClearGift_Data()
	{
		if (User.CurArea == null)
		{
			m_eGfitState = eGiftState.CNT;
			return;
		}

		int nCurStar = 0;
		int nTotalStar = 0;

		for(int i = 0; i < User.CurArea.aStage.Count; i++)
		{
			// Each stage adds its rank to the current total and 3 to the maximum, so ten stages
			// give 30 and 28 earned stars is Incomplete.
			nCurStar += User.CurArea.aStage[i].m_Data.byRank;
			nTotalStar += 3;
		}
		m_curStarNum = nCurStar;
		m_totalStarNum = nTotalStar;

		
		if (nCurStar < nTotalStar)
		{
			m_eGfitState = eGiftState.Incomplete;
		}
		
		// An area with no stages gives 0 of 0, which counts as Possible.
		if (nCurStar >= nTotalStar)
		{
			m_eGfitState = eGiftState.Possible;
		}
		
		// SetGiftInfo then turns Possible into Complete if this area's bit is already set.
		SetGiftInfo();
	}

	//전리품
	public static void SetGiftInfo() //유저의 해당 지역의 clearGiftinfo값으로 현재 상태 값 저장
	{
		long a = User.data.m_nClearGiftInfo;
		long b = 0x0000000000000001;
		
		// Relies on User.CurArea being non-null; Set_ClearGift_Data checks this before calling.
		b = 1L << User.CurArea.tbl.nIdx-1; //해당 월드맵 지역의 값

		long c = a & b;
				
		// Incomplete is left as it is; otherwise the area's bit decides between Possible (clear)
		// and Complete (set).
		if (m_eGfitState != eGiftState.Incomplete)
		{
			//값을 받았는지 여부에 따라 Possible or Compelted
			if (c == 0)
			{
				m_eGfitState = eGiftState.Possible;
			}
			else
			{
				m_eGfitState = eGiftState.Complete;
			}
	
		}
	}

}
