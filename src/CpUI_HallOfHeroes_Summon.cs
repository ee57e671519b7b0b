/*
 * Runs the hero-stone summon page as one shared instance held in m_This. Show(true) builds the
 * page on first use: LoadRes creates seven list slots and five enemy icons under the UI clipping
 * root. UpdateUI then gathers the user's valid HeroStone items into the shared
 * CpUI_HallOfHeroes.HeroStone list, and the list control draws that list through
 * UpdateUI_SummonSlot. UpdateUI_SummonInfo shows level, cost, experience and remaining summons,
 * plus the enemy team and boss portrait of BattleRecord.m_CurSelectedHeroStone. If nothing usable
 * is selected, ResetUI_Summon shows the empty state instead. A coroutine refreshes the cooldown
 * display about once a second until Show(false) destroys the page.
 */
using UnityEngine;
using System.Collections;

public class CpUI_HallOfHeroes_Summon : MonoBehaviour 
{
	public CpUIList			m_CpUIList_Summon;
	public GameObject		m_goSummonRoot;
	public GameObject		m_goSummonInfo;
	public UILabel			m_ulSummonName;
	public UILabel			m_ulSummonLv;
	public UILabel			m_ulSummonCount;
	public UILabel			m_ulSummonRewardCount;
	public UILabel			m_ulSummonCost;
	public UILabel			m_ulSummonRemainingValue;
	public UILabel			m_ulSummonCooltime;
	public UISprite			m_usSummonGauge;
	public UITexture		m_utSummonPortrait;
	public GameObject		m_goSummonEnemy;
	public GameObject 		m_goSummonBtn;
	public GameObject 		m_goSummonResetTimeBtn;
	public GameObject 		m_goSummonResetCountBtn;
	public GameObject		m_goSummonResetBtn;
	public GameObject		m_goSummonRewardBtn;
	public UILabel			m_ulEmpty;
	/// <summary>
	/// Its sprite switches between a normal and a gray box depending on whether stored experience
	/// has reached 10.
	/// </summary>
	public UISprite 		m_usSummonRewardBtn;		// 초대장 보상 버튼
	public UILabel			m_ulMySummonLevel;
	public UILabel			m_ulClear;
	public UILabel			m_ulReward;
	public UILabel			m_ulRandomHeroGain;
	public UILabel			m_ulSummonTimes;
	public UILabel			m_ulSummonCostTitle;	// 초대비용
	public UILabel			m_uIBtnResetTime1;
	public UILabel			m_uIBtnResetTime2;
	
	/// <summary>
	/// Filled by LoadRes; indexed by list position, not by item index.
	/// </summary>
	[HideInInspector]
	public CpUI_ItemSlot[]	m_aUnitSlot = new CpUI_ItemSlot[7];
	/// <summary>
	/// Only five icons exist, although UpdateUI_SummonInfo loops over six mob codes.
	/// </summary>
	[HideInInspector]
	public CpUI_UnitIcon[]	m_aEnemyUnit = new CpUI_UnitIcon[5];
	
	/// <summary>
	/// Set by LoadRes and cleared by Show(false); every static entry point goes through it.
	/// </summary>
	public static CpUI_HallOfHeroes_Summon m_This = null;
	
	#region static method
	void Start()
	{
		// The coroutine belongs to this component, so destroying the page object in Show(false)
		// also ends it.
		StartCoroutine(CoUpdate());
	}
	
	IEnumerator CoUpdate()
	{
		while (true)
		{
			// Each cycle waits one second and then one more frame, but credits exactly 1 s to the
			// cooldown accumulator.
			yield return new WaitForSeconds(1f);
			UpdateUI_SummonCooltime(1f);
			yield return null;
		}
	}
	
	public static void LoadRes()
	{
		// The page object is created directly from the asset bundle, while the slot prefabs below
		// are loaded and then cloned.
		GameObject go = ResourceMgr.Instantiate("UI", "HallOfHeroes_SummonPage", eLoadType.AssetBundle);
		m_This = go.GetComponent<CpUI_HallOfHeroes_Summon>();
		if (m_This == null)
		{
			CpDebug.Log("CpUI_Store 없음 Prefabs/UI/HallOfHeroes_SummonPage");
			return;
		}
		
		// 초대장 리스트 생성 및 초기화
		GameObject prefab = ResourceMgr.Load("UI", "HallOfHeroes_SummonListSlot", eLoadType.AssetBundle) as GameObject;
		// Seven slots are fixed here, whatever the number of hero stones; UpdateUI_SummonSlot
		// hides the ones past the data.
		for (int num = 0; num < 7; num++)
		{
			GameObject goItem = (GameObject)Instantiate(prefab);
			goItem.transform.parent = m_This.m_CpUIList_Summon.transform;
			goItem.name = num.ToString();
			
			m_This.m_aUnitSlot[num] = goItem.GetComponent<CpUI_ItemSlot>();
			// The slot's list index goes into the first value of its CpCmd, so the command carries
			// which slot sent it.
			m_This.m_aUnitSlot[num].gameObject.GetComponent<CpCmd>().Value[0] = num;
		}
		m_This.m_CpUIList_Summon.Init();
		// The list control calls this with a list index and a data index whenever it redraws a
		// slot.
		m_This.m_CpUIList_Summon.onUpdateList = m_This.UpdateUI_SummonSlot;
		m_This.m_CpUIList_Summon.Reposition();

		// 소환된 적 팀 리스트 생성
		GameObject enemy = ResourceMgr.Load("UI", "HallOfHeroes_SumEnemySlot", eLoadType.AssetBundle) as GameObject;
		for (int i = 0; i < 5; i++)
		{
			GameObject goItem = (GameObject)Instantiate(enemy);
			goItem.transform.parent = m_This.m_goSummonEnemy.transform;
			goItem.name = string.Format("slot_enemy_Sum_{0}", i);
			
			m_This.m_aEnemyUnit[i] = goItem.GetComponent<CpUI_UnitIcon>();
			// Icons are spaced 89 units apart along x, from 0 to 356, at 0.61 scale.
			goItem.transform.localPosition = new Vector3(0f + (89 * i), 0, 0);
			goItem.transform.localScale = new Vector3(0.61f, 0.61f, 1);
		}
		
		// Parented last, after all children exist, and then sized by UIMgr.AdjustUISize.
		go.transform.parent = UIMgr.UIClipping.transform;
		go.transform.localPosition = new Vector3(0, 0, 0);
		go.transform.localScale = Vector3.one;
		UIMgr.AdjustUISize(go);
	}
	
	public static CpUI_HallOfHeroes_Summon Show(bool bShow)
	{
		// Closing destroys the whole page and returns null; the next Show(true) rebuilds it
		// through LoadRes.
		if (bShow == false)
		{
			if(m_This == null)
				return null;
			
			Object.Destroy(m_This.gameObject);
			m_This = null;
			return m_This;
		}
		else
		{
			if(m_This == null)
				LoadRes();
			
			m_This.UpdateUI();
			
			// Starts at most one tutorial step per call. If Random_Boss_1 fails CheckTutorial and
			// Random_Boss_0 passes, step 1 starts. Once Random_Boss_1 passes, step 2 starts only
			// if it has not passed yet and steps 0 and 1 both pass.
			if (!Tutorial.CheckTutorial(eTutorial_1.Random_Boss_1))
			{
				if (Tutorial.CheckTutorial(eTutorial_1.Random_Boss_0))
				{
					Tutorial.StartTutorial(eTutorial_1.Random_Boss_1);
				}
			}
			else
			{
				if (!Tutorial.CheckTutorial(eTutorial_1.Random_Boss_2))
				{
					if (Tutorial.CheckTutorial(eTutorial_1.Random_Boss_0) && Tutorial.CheckTutorial(eTutorial_1.Random_Boss_1))
					{
						Tutorial.StartTutorial(eTutorial_1.Random_Boss_2);
					}
				}
			}
		}
		return m_This;
	}
	#endregion
	
	#region class method
	// UI Update //
	public void UpdateUI()
	{
		// 보유한 초대장 리스트 생성
		CpUI_HallOfHeroes.HeroStone.Clear();
		
		// Invalid items are skipped, so the list holds only valid items whose table type is
		// HeroStone.
		for(int i=0; i<User.Item.Count; i++)
		{
			if(!User.Item[i].IsValid())
				continue;
			
			if( User.Item[i].m_Tbl.itemType == eItemType.HeroStone )
			{
				CpUI_HallOfHeroes.HeroStone.Add(User.Item[i]);
			}
		}
		
		// The list is rebuilt before the panels, so UpdateUI_SummonList sees the current count.
		m_goSummonInfo.gameObject.SetActive(true);
		
		// 초대장 리스트 갱신
		UpdateUI_SummonList();
		UpdateUI_SummonInfo();
		UpdateUI_SummonCooltime(0f);
		UpdateUI_KW();
	}
	
	public void UpdateUI_KW()
	{
		Utility.SetTextWithFont(m_ulMySummonLevel, KW.Get("STR_HOH_MYSUMMONLEVEL"), true, true);
		Utility.SetTextWithFont(m_ulClear, KW.Get("HT_OPTION_9_23"), true, true);
		Utility.SetTextWithFont(m_ulReward, KW.Get("STR_MESSAGE_27_21"), true, true);
		Utility.SetTextWithFont(m_ulRandomHeroGain, KW.Get("STR_HOH_RANDOMGIFT"), true, true);
		Utility.SetTextWithFont(m_ulSummonTimes, KW.Get("STR_HOH_BELEFTSUMMON"), true, true);
		Utility.SetTextWithFont(m_ulSummonCostTitle, KW.Get("STR_HOH_SUMMONCOST"), true, true);
		Utility.SetTextWithFont(m_uIBtnResetTime1, KW.Get("STR_BA_RESETTINGTIME"), true, true);
		Utility.SetTextWithFont(m_uIBtnResetTime2, KW.Get("STR_HOH_TIMEREMAINING"), true, true);
		Utility.SetTextWithFont(m_ulEmpty, KW.Get("STR_HOH_04"), true, true);
	}
	
	public void UpdateUI_SummonList()	// 초대장 리스트 갱신
	{
		// The item count drives how many data indices the list asks for; with zero stones every
		// slot is hidden.
		m_CpUIList_Summon.m_nItemCnt = CpUI_HallOfHeroes.HeroStone.Count;
		m_CpUIList_Summon.Reposition();
		m_CpUIList_Summon.UpdateListAll();
	}
	
	public void UpdateUI_SummonInfo()		// 선택된 슬롯에 따른 초대장 정보
	{
		//----------------//
		// 정보 기본 갱신 //
		//----------------//
		m_ulSummonLv.gameObject.SetActive(true);
		m_ulSummonCount.gameObject.SetActive(true);
		m_ulSummonRewardCount.gameObject.SetActive(true);
		Utility.SetTextWithFont(m_ulSummonLv, User.data.wHeroStoneLevel.ToString(), true, true);
		// Cost is level times 100, so level 3 shows 300. Experience is shown out of 10, and the
		// gauge fills exp/10: 4 gives 0.4.
		Utility.SetTextWithFont(m_ulSummonCost, (User.data.wHeroStoneLevel * 100).ToString(), true, true);
		Utility.SetTextWithFont(m_ulSummonRemainingValue, string.Format("{0}/{1}", User.data.wHeroStoneExp.ToString(), 10), true, true);
		m_usSummonGauge.fillAmount = (float)User.data.wHeroStoneExp / 10f;
		
		// Base limit is 5 summons, raised by the VIP count benefit when the user has it.
		ushort usMaxCountCampaign = 5;
		
		if (User.IsVipBenefit(eVipBenefitType.eVBT_Count, eVipContentsType.eVCT_HallOfHeroes) == true)
		{
			usMaxCountCampaign += (ushort)User.GetVipBenefit(eVipBenefitType.eVBT_Count, eVipContentsType.eVCT_HallOfHeroes);
		}
		
		// A positive remaining count is drawn in white; zero is drawn in red.
		if (User.data.wHeroStoneRemainingvalue > 0)
		{
			Utility.SetTextWithFont(m_ulSummonCount, string.Format("[FFFFFF]{0}/{1}", User.data.wHeroStoneRemainingvalue, usMaxCountCampaign), true, true);
		}
		else
		{
			Utility.SetTextWithFont(m_ulSummonCount, string.Format("[FF0000]{0}/{1}", User.data.wHeroStoneRemainingvalue, usMaxCountCampaign), true, true);
		}
		
		// 보상받기 UI 갱신
		m_goSummonResetCountBtn.gameObject.SetActive(false);
		m_goSummonRewardBtn.gameObject.SetActive(true);
		if (User.data.wHeroStoneExp >= 10)
		{
			m_usSummonRewardBtn.spriteName = "Img_Box00";
		}
		else
		{
			m_usSummonRewardBtn.spriteName = "Img_Box00_Gray";
		}
		
		
		//----------------------//
		// 선택된 슬롯 정보갱신 //
		//----------------------//
		if (BattleRecord.m_CurSelectedHeroStone != null && BattleRecord.m_CurSelectedHeroStone.m_Tbl != null)
		{
			// 소환된 적 팀 리스트 갱신
			CStageData stage = StageTbl.GetData(BattleRecord.m_CurSelectedHeroStone.m_Tbl.makeCode);
			// A selected stone whose makeCode has no stage gets a developer message box and the
			// empty state.
			if (stage != null)
			{
				// 이름
				m_ulSummonName.gameObject.SetActive(true);
				
				//적팀 정보 
				m_goSummonEnemy.gameObject.SetActive(true);
				
				// 교체
				m_goSummonResetBtn.gameObject.SetActive(true);
				m_ulEmpty.gameObject.SetActive(false);
				
				// 남은 소환 횟수 표시
				m_ulSummonTimes.gameObject.SetActive(true);
				
				// 일반 유닛
				for (int i = 0; i < 6; i++)
				{
					// Index 5 has no icon, so the sixth mob code is never shown.
					if (i >= m_aEnemyUnit.Length)
						continue;
					
					// Enemy lineup always comes from the Normal difficulty entry; an empty code
					// hides that icon.
					CUnitData unit = UnitTbl.GetData(stage.aMobInfo[(int)eStageDifficulty.Normal].aMobCode[i]);
					if (unit == null)
					{
						m_aEnemyUnit[i].gameObject.SetActive(false);
					}
					else
					{
						m_aEnemyUnit[i].gameObject.SetActive(true);
						m_aEnemyUnit[i].UpdateUI(unit.IconCode, unit.grade, unit.attribute, 99, 0);
					}
				}
				// 보스 유닛
				int nBossIndex = stage.aMobInfo[(int)eStageDifficulty.Normal].nBossCode;
				// nBossCode is used as an index into the same mob-code array, not as a unit code
				// itself.
				CUnitData unitBoss = UnitTbl.GetData(stage.aMobInfo[(int)eStageDifficulty.Normal].aMobCode[nBossIndex]);
				
				if (unitBoss != null)
				{
					Utility.SetTextWithFont(m_ulSummonName, unitBoss.aName[(int)Main.m_eLanguage],true, true);

					// If the portrait texture or material is missing, a developer message box
					// opens and the method returns, leaving the old portrait in place.
					Texture2D retTexture = (Texture2D)ResourceMgr.Load("UITexture_SkillPortrait", unitBoss.Skill_Portrait, eLoadType.AssetBundle);

					if (retTexture == null)
					{
						MsgBox.Open( eMsgBoxType.Dev, string.Format(" (UpdateUI_SummonInfo-Texture)"), "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1,"default",eGrade.CNT);
						return;
					}

					// A new material is created on every refresh and given the texture as
					// _MainTex.
					Material retMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
					if (retMaterial == null)
					{
						MsgBox.Open( eMsgBoxType.Dev, string.Format(" (UpdateUI_SummonInfo-Material)"), "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1,"default",eGrade.CNT);
						return;
					}
					retMaterial.SetTexture("_MainTex", retTexture as Texture);
					m_utSummonPortrait.material = retMaterial;
					
					m_utSummonPortrait.gameObject.SetActive(true);
				}
				else
				{
					MsgBox.Open( eMsgBoxType.Dev, string.Format(" (UpdateUI_SummonInfo-1)"), "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1,"default",eGrade.CNT);
					// A missing boss unit falls back to the empty state after the message box.
					ResetUI_Summon();
				}
			}
			else
			{
				MsgBox.Open( eMsgBoxType.Dev, string.Format(" (UpdateUI_SummonInfo-2)"), "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1,"default",eGrade.CNT);
				ResetUI_Summon();
			}
		}
		else
		{
			ResetUI_Summon();
		}
	}
	
	public void UpdateUI_SummonCooltime(float fDeltaTime = 0f)
	{
		// 소환 쿨타임 갱신
		// 정시 차감 방지용 누적 시간 계산//  
		BattleRecord.m_fCanSummonAccumTime += fDeltaTime;
		
		// A cooldown of 0, or one at or before current server time, means summoning is available.
		if (User.data.tHeroStoneCoolTime <= User.m_tCurServerTime || User.data.tHeroStoneCoolTime == 0)
		{
			m_goSummonResetTimeBtn.gameObject.SetActive(false);
			m_goSummonBtn.gameObject.SetActive(true);
		}
		else
		{
			m_goSummonBtn.gameObject.SetActive(false);
			m_goSummonResetTimeBtn.gameObject.SetActive(true);
			
			// The accumulator adds client-side seconds on top of the last known server time.
			// Example: 125 s left gives min 2.08 and sec 5, shown as 02:05. Negative parts are
			// clamped to 00.
			float remain = User.data.tHeroStoneCoolTime - (User.m_tCurServerTime + BattleRecord.m_fCanSummonAccumTime);
			float min = remain / 60f;
			float sec = remain % 60f;

			if (min <= 0)
				min = 0;
			
			if (sec <= 0)
				sec = 0;
			
			
			string str = ((int)min).ToString("D2");
			str += ":";
			str += ((int)sec).ToString("D2");
			
			Utility.SetTextWithFont(m_ulSummonCooltime, str, true, true);
		}
	}
	
	public void UpdateUI_SummonSlot(int nListIdx, int nDataIdx)
	{
		// Data indices beyond the HeroStone list hide the slot at that list position.
		if (nDataIdx < 0 || nDataIdx >= CpUI_HallOfHeroes.HeroStone.Count)
		{
			m_aUnitSlot[nListIdx].gameObject.SetActive(false);
			return;
		}
		
		m_aUnitSlot[nListIdx].gameObject.SetActive(true);
		// The item data goes by reference, together with its table entry and its stack count.
		m_aUnitSlot[nListIdx].UpdateData(ref CpUI_HallOfHeroes.HeroStone[nDataIdx].m_Data, CpUI_HallOfHeroes.HeroStone[nDataIdx].m_Tbl, CpUI_HallOfHeroes.HeroStone[nDataIdx].m_Data.nCount);
	}
	
	public void ResetUI_Summon()
	{
		Utility.SetTextWithFont(m_ulSummonLv, User.data.wHeroStoneLevel.ToString(), true, true);
		// Cost is cleared, and experience goes into m_ulSummonRewardCount rather than the
		// remaining-value label used by UpdateUI_SummonInfo.
		Utility.SetTextWithFont(m_ulSummonCost, string.Empty, true, true);
		Utility.SetTextWithFont(m_ulSummonRewardCount, string.Format("{0}/{1}", User.data.wHeroStoneExp.ToString(), 10), true, true);
		m_usSummonGauge.fillAmount = (float)User.data.wHeroStoneExp / 10f;
		
		//초대장 선택 UI
		m_ulEmpty.gameObject.SetActive(true);
		//이름
		m_ulSummonName.gameObject.SetActive(false);
		//남은 소환 횟수
		m_ulSummonCount.gameObject.SetActive(false);
		//적팀 정보
		m_goSummonEnemy.gameObject.SetActive(false);
		// Both summon buttons are hidden here, but the next UpdateUI_SummonCooltime call shows one
		// of them again, since it does not check the selection.
		m_goSummonBtn.gameObject.SetActive(false);
		m_goSummonResetTimeBtn.gameObject.SetActive(false);
		m_goSummonResetCountBtn.gameObject.SetActive(false);
		
		// 남은 소환 횟수 감추기
		m_ulSummonTimes.gameObject.SetActive(false);
		
		
		// A fixed portrait asset is loaded for the empty state; a missing texture or material
		// opens a developer message box and stops before the portrait is set.
		Texture2D retTexture = (Texture2D)ResourceMgr.Load("UITexture_SkillPortrait", "Por_Empty0001", eLoadType.AssetBundle);
		if (retTexture == null)
		{
			MsgBox.Open( eMsgBoxType.Dev, string.Format(" (UpdateUI_SummonInfo-Texture)"), "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1,"default",eGrade.CNT);
			return;
		}
		Material retMaterial = new Material(Shader.Find("Unlit/Transparent Colored"));
		if (retMaterial == null)
		{
			MsgBox.Open( eMsgBoxType.Dev, string.Format(" (UpdateUI_SummonInfo-Material)"), "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1,"default",eGrade.CNT);
			return;
		}
		retMaterial.SetTexture("_MainTex", retTexture as Texture);
		m_utSummonPortrait.material = retMaterial;
		m_utSummonPortrait.gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Only the slot whose index equals nListIdx shows its selection marker. A negative or
	/// out-of-range index clears them all, and null slots are skipped.
	/// </summary>
	public void SelectHero(int nListIdx)
	{
		for (uint jLoop = 0; jLoop < m_aUnitSlot.Length; jLoop++)
		{
			if (m_aUnitSlot[jLoop] == null)
				continue;
			
			if (nListIdx == jLoop)
				m_aUnitSlot[jLoop].m_Select.gameObject.SetActive(true);
			else
				m_aUnitSlot[jLoop].m_Select.gameObject.SetActive(false);
		}
	}
	#endregion
}
