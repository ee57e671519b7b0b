/*
 * Builds and refreshes a single shared bounty screen. Show loads the "Wanted" prefab from the "UI"
 * asset bundle on the first request and places it under the clipping root. It also registers
 * UpdateUI_Slot as the list's per-row callback and fills the arousal stone slot. Every call then
 * refreshes the screen. UpdateUI sizes the scroll list to the number of valid entries, and the
 * list calls UpdateUI_Slot for each row, mapping a row index to an entry of
 * WantedSys.m_WantedList. Show(false) destroys the object and clears the static reference.
 */
using UnityEngine;

public class CpUI_Wanted : MonoBehaviour {

	public CpUIList m_CpUIList;
	public UILabel m_ulWantedCount; // "현상수배서 보유 개수"
	public UILabel m_ulArousal;
	public CpUI_ItemSlot m_ArousalSlot;

	/// <summary>
	/// Reusable row widgets indexed by list row; UpdateUI_Slot rejects any row index outside this
	/// array.
	/// </summary>
	public CpUI_Wanted_Item[] m_aItem = new CpUI_Wanted_Item[8];
	public UITexture[] m_utWanted = new UITexture[8]; // 펼침 연출을 위한 텍스쳐, 펼침 연출후 [Wanted_BG]로 설정해줌.

	/// <summary>
	/// The open instance, or null when the screen is closed; the static ShowArousalStoneInfo reads
	/// it.
	/// </summary>
	private static CpUI_Wanted m_This = null;

	public void Check()
	{
	}

	public static CpUI_Wanted Show(bool bShow, bool bDestroyImmediately=false)
	{
		if(bShow == false)
		{
			// Hiding destroys the object and clears m_This, so the next Show rebuilds it from the
			// prefab.
			if(m_This == null)
				return null;
			
			GameObject.Destroy(m_This.gameObject);
			m_This = null;
			
			return null;
		}
		
		if(m_This == null)
		{
			GameObject obj = ResourceMgr.Instantiate("UI", "Wanted", eLoadType.AssetBundle);
			m_This = obj.GetComponent<CpUI_Wanted>();
			
			if(m_This == null)
			{
				CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Wanted");
				return null;
			}
			
			m_This.Check();
			// Hooked before UpdateUI runs, so the first list refresh already routes rows into
			// UpdateUI_Slot.
			m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;

			obj.transform.parent	  = UIMgr.UIClipping.transform;
			obj.transform.localPosition = new Vector3(0,0,-40);
			obj.transform.localScale 		= new Vector3(1,1,1);
			
			UIMgr.AdjustUISize(obj);
			
			// 각성석 정보를 보여준다.
			ShowArousalStoneInfo();

		}
		

		// Runs on creation and on repeat calls alike, so showing an already open screen refreshes
		// its contents.
		m_This.UpdateKW ();
		m_This.UpdateUI ();

		// Starts step Wanted_Area_1 only when Wanted_Area_0 is done and Wanted_Area_1 is not.
		if(Tutorial.CheckTutorial(eTutorial_1.Wanted_Area_0) == true && Tutorial.CheckTutorial(eTutorial_1.Wanted_Area_1) == false)
			Tutorial.StartTutorial(eTutorial_1.Wanted_Area_1);
		
		return m_This;
	}

	///////////////////////////////////////////////////////////////////////////////////////////////////////////
	// 키 워드 치환
	///////////////////////////////////////////////////////////////////////////////////////////////////////////
	public void UpdateKW ()
	{
	}

	public void UpdateUI()
	{
		// With no entries the list is hidden and the method returns before the count label is
		// updated.
		if(WantedSys.m_WantedList == null || WantedSys.m_WantedList.Count == 0)
		{
			m_CpUIList.gameObject.SetActive(false);
			return;
		}

		// 배경처리
		CpTweenCmd.Texture(m_utWanted[0].gameObject, "UITexture_Etc", "Wanted_BG", 0f, false, eShader.Alpha);
		CpTweenCmd.Texture(m_utWanted[1].gameObject, "UITexture_Etc", "Wanted_BG", 0f, false, eShader.Alpha);
		CpTweenCmd.Texture(m_utWanted[2].gameObject, "UITexture_Etc", "Wanted_BG", 0f, false, eShader.Alpha);
		CpTweenCmd.Texture(m_utWanted[3].gameObject, "UITexture_Etc", "Wanted_BG", 0f, false, eShader.Alpha);
		CpTweenCmd.Texture(m_utWanted[4].gameObject, "UITexture_Etc", "Wanted_BG", 0f, false, eShader.Alpha);
		CpTweenCmd.Texture(m_utWanted[5].gameObject, "UITexture_Etc", "Wanted_BG", 0f, false, eShader.Alpha);
		CpTweenCmd.Texture(m_utWanted[6].gameObject, "UITexture_Etc", "Wanted_BG", 0f, false, eShader.Alpha);
		CpTweenCmd.Texture(m_utWanted[7].gameObject, "UITexture_Etc", "Wanted_BG", 0f, false, eShader.Alpha);

		m_CpUIList.gameObject.SetActive(true);

		// CP_LD_UI_ScrollView  버튼이 20개로 시작하는 문제가 있어서 
		// 그냥 해버림.....
		m_CpUIList.m_nItemCnt = WantedSys.GetValidWantedCount();
		// Reposition runs after the new count is set, then UpdateListAll calls UpdateUI_Slot for
		// the rows.
		m_CpUIList.Reposition();
		m_CpUIList.UpdateListAll();
		
		// Limit is a base of 2 plus any VIP bonus; for example, a bonus of 3 shows "n/5".
		byte byMax = 2;
		if(User.IsVipBenefit(eVipBenefitType.eVBT_Count, eVipContentsType.eVCT_Wanted) == true)
			byMax += (byte)User.GetVipBenefit(eVipBenefitType.eVBT_Count, eVipContentsType.eVCT_Wanted);
		
		// A count of zero is drawn in red (for example "[ff0000]... 0/2"); otherwise it is drawn
		// in white.
		if(User.data.byWantedCnt > 0)
			Utility.SetTextWithFont(m_ulWantedCount, "[ffffff]" + KW.Get("STR_MSG_WANTED00") + " " + User.data.byWantedCnt + "/" + byMax, true, true); // "현상수배서 보유 개수"
		else 
			Utility.SetTextWithFont(m_ulWantedCount, "[ff0000]" + KW.Get("STR_MSG_WANTED00") + " " + User.data.byWantedCnt + "/" + byMax, true, true); // "현상수배서 보유 개수"
	}
	
	public void UpdateUI_Slot(int nListIdx, int nDataIdx)
	{
		if(nListIdx < 0 || nListIdx >= m_aItem.Length)
		{
			CpDebug.Log(nDataIdx);
			return;
		}
		
		// Rows past the list or holding invalid entries are hidden, blanking slots beyond the
		// valid count.
		if(nDataIdx < 0 || nDataIdx >= WantedSys.m_WantedList.Count || WantedSys.IsValidWanted(WantedSys.m_WantedList[nDataIdx]) == false)
		{
			m_aItem[nListIdx].gameObject.SetActive(false);
			return;
		}
		
		m_aItem[nListIdx].gameObject.SetActive(true);
		CWantedData data = WantedSys.m_WantedList[nDataIdx];
		
		// The grade picks a colour tag written into the title; grade 0 and any unlisted grade get
		// none.
		switch(data.nGrade)
		{
		case 0:
			Utility.SetTextWithFont(m_aItem[nListIdx].m_Title, string.Empty, true, true); // 현상 명
			break;
		case 1:
			Utility.SetTextWithFont(m_aItem[nListIdx].m_Title, "[74d36d]", true, true); // 현상 명
			break;
		case 2:
			Utility.SetTextWithFont(m_aItem[nListIdx].m_Title, "[5cd1e5]", true, true); // 현상 명
			break;
		case 3:
			Utility.SetTextWithFont(m_aItem[nListIdx].m_Title, "[e5d85c]", true, true); // 현상 명
			break;
		case 4:
			Utility.SetTextWithFont(m_aItem[nListIdx].m_Title, "[b677ff]", true, true); // 현상 명
			break;
		case 5:
			Utility.SetTextWithFont(m_aItem[nListIdx].m_Title, "[ff7700]", true, true); // 현상 명
			break;
		default:
			Utility.SetTextWithFont(m_aItem[nListIdx].m_Title, string.Empty, true, true); // 현상 명
			break;
		}

		// The localized name is appended to that prefix; for example, grade 2 yields "[5cd1e5]"
		// followed by the name.
		Utility.SetTextWithFont(m_aItem[nListIdx].m_Title, m_aItem[nListIdx].m_Title.text + data.aName[(int)Main.m_eLanguage], true, true); // 현상 명
		CpLabel.ResizeLabel_X(m_aItem[nListIdx].m_Title, 370f);
		
		Utility.SetTextWithFont(m_aItem[nListIdx].m_Desc, string.Format(KW.Get("STR_MSG_WANTED02"), data.nPower.ToString()), true, true); // 설명 : 캣츠 추천전투력 230000 이상 필수
		
		CStageData tblStage = StageTbl.GetData(data.strStage);
		// Fills icons from the stage's mob list; an entry with no unit data hides its icon.
		for(int i=0; i<5; ++i)
		{
			CUnitData tblUnit = UnitTbl.GetData(tblStage.aMobIcon[i]);
			if(tblUnit != null  && m_aItem[nListIdx].m_aUnitIcon[i] != null)
			{
				// The icon gets a fresh info object with only its table row set.
				CUnitInfo ui = new CUnitInfo();
				ui.tbl = tblUnit;
				
				m_aItem[nListIdx].m_aUnitIcon[i].UpdateUI(ui, false, true, true);
				m_aItem[nListIdx].m_aUnitIcon[i].gameObject.SetActive(true);
			}
			else if(m_aItem[nListIdx].m_aUnitIcon[i] != null)
				m_aItem[nListIdx].m_aUnitIcon[i].gameObject.SetActive(false);	
		}
		
		// 도전하기 버튼
		Utility.SetTextWithFont(m_aItem[nListIdx].m_ulChallenge, KW.Get("STR_WANTED_CHALLENGE"), true, true);
		
		// 보상
		CpTweenCmd.Texture(m_aItem[nListIdx].m_RewardIcon.gameObject, "UITexture_Icon_Item", data.strIcon, 0f, false, eShader.Alpha);
		// Reward line reads "X " + strDesc + the localized piece suffix.
		Utility.SetTextWithFont(m_aItem[nListIdx].m_Reward, "X " + data.strDesc + KW.Get("STR_MSG_PIECE"), true, true);
	}

	public static void ShowArousalStoneInfo()
	{
		Utility.SetTextWithFont(m_This.m_ulArousal, KW.Get("STR_WANTED_AROUSAL"), true, true);
		CItemData itemTbl = ItemTbl.GetData("Arousal00");
		CItem item = new CItem();
		item.m_Tbl = itemTbl;

		m_This.m_ArousalSlot.UpdateData(item, -1);
	}
}
