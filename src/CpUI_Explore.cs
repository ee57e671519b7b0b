/*
 * Drives the explore-screen HUD: static LoadRes caches the "Explore" prefab from the asset bundle,
 * and the instance methods copy player and stage data into labels, sprites and gauges. Several
 * methods size or place one widget from another's rendered width, because labels change width with
 * their text. Stage progress is CurProcCnt divided by the step count, capped at 100.
 * Init_StageInfo sets that progress at once, while UpdateUI_Stage animates it over 1.5 s.
 */
using UnityEngine;
using NETWORK;
using NETWORK.Protocol;

public class CpUI_Explore : MonoBehaviour {
	static CpUI_Explore   m_This;
	static GameObject  m_Res;
	static public int m_nAttrState = -1;
	public UIPanel m_Cursor;
	static int m_nState = 0;			//Command 입력 가능 판단 변수 

	//인터페이스 
	public UIButton m_btnExplore;
	public BoxCollider m_MsgCollider;



	//백그라운드
	public UIPanel m_TouchEffect_0;
	public UIPanel m_TouchEffect_1;

	
	//버튼 정보들...
	public GameObject m_goAttrInfo;
	public GameObject m_goAttr;
	public GameObject m_goAttr_Mini;
	public GameObject m_btnBattleRoomInfo;
	public GameObject m_btnBattleInfo;
	public GameObject m_btnReturn;

	public GameObject m_goAutoInfo;
	public UISprite m_AutoSprite;

	public UISprite m_usAp;
	public UISprite m_usSp;
	public UILabel m_ulSp;
	public UILabel m_ulAp;
	public UILabel m_ulFriend;

	public GameObject m_goStageInfo;
	public GameObject m_goStageGauge;
	public UILabel m_ulStageName;
	public UILabel m_ulLvTitle;
	public UILabel m_ulLvValue;
	public UILabel m_ulPercent;
	public UILabel m_ulCostSP;
	public UISprite m_usStageAttr;
	public UISprite m_usGauge;
	public UISprite m_usChar;
	
	public GameObject m_goPartyAPInfo;
	public UILabel m_ulPartyAPTitle;
	public UILabel m_ulPartyAPValue;

	public GameObject m_goQuestInfo;
	public UISprite m_usQuestIcon;
	public UISprite m_usQuestBG;
	public UILabel m_ulQuestTitle;
	public UILabel m_ulQuestDesc;

	public UILabel m_ulMenuUnit;
	public UILabel m_ulMenuParty;
	public UILabel m_ulMenuShop;
	public UILabel m_ulMenuFriend;
	public UILabel m_ulMenuLobby;
	public UILabel m_ulMenuReturn;
	public UILabel m_ulAutoExplore;

	public UISprite m_usKingdom = null;
	Color m_colBlack = new Color(0,0,0,1);


	//---------------------------------------------------------------------------------------
	static public void LoadRes() {
		// Keeps the loaded prefab in a static field until ReleaseRes clears it.
		m_Res = ResourceMgr.Load("UI","Explore", eLoadType.AssetBundle) as GameObject;
	}

	static public void ReleaseRes() {
		m_Res =  null;
	}

	public void UpdateKW() {
		Utility.SetTextWithFont(m_ulMenuUnit,KW.Get("STR_MENU_UNIT"), true, true);
		Utility.SetTextWithFont(m_ulMenuParty,KW.Get("STR_MENU_PARTYORGANIZE"), true, true);
		Utility.SetTextWithFont(m_ulMenuShop,KW.Get("STR_MENU_STORE"), true, true);
		Utility.SetTextWithFont(m_ulMenuFriend,KW.Get("STR_MENU_FRIEND"), true, true);
		Utility.SetTextWithFont(m_ulMenuLobby,KW.Get("STR_MENU_LOBBY"), true, true);
		Utility.SetTextWithFont(m_ulMenuReturn,KW.Get("HT_OPTION_9_14"), true, true);
	}

	public void UpdateUI_KingdomInfo() {
		if (m_usKingdom == null) return;

		// Any faction other than Carnavan gets the second emblem.
		if (User.data.byKingdom == (byte)eKingdom.Carnavan) { 
			m_usKingdom.spriteName = "Img_Mark_Kanavan";
		}
		else { 
			m_usKingdom.spriteName = "Img_Mark_Serdin";
		}
		m_usKingdom.MakePixelPerfect();
	}

	/// <summary>
	/// Builds the quest line from the first story quest as purpose text plus a coloured "(current /
	/// target)" suffix. The background is then stretched to the text, and the icon and text are
	/// laid out leftward from x = 640.
	/// </summary>
	public void UpdateUI_QuestInfo() {
		if (m_ulQuestTitle == null) return;
		if (User.QuestInfo[(int)eQuestType.Story][0] == null) return;

		//---------------------------------------------
		string strValue =  User.QuestInfo[(int)eQuestType.Story][0].m_Tbl.Purpose[(int)Main.m_eLanguage];
		strValue += " [E2BA51]("+(User.QuestInfo[(int)eQuestType.Story][0].m_Data.nGoalCnt).ToString()+" / "+User.QuestInfo[(int)eQuestType.Story][0].m_Tbl.nTargetValue+")";
		Utility.SetTextWithFont(m_ulQuestTitle, strValue, true, true);

		// Example: a rendered title 200 wide makes the background 280, puts the icon at 640 - 280
		// = 360 and the title at 410.
		float fWidth = m_ulQuestTitle.relativeSize.x * m_ulQuestTitle.transform.localScale.x;
		Vector3 vBGScale = m_usQuestBG.transform.localScale;
		vBGScale.x = fWidth + 80f;
		m_usQuestBG.transform.localScale = vBGScale;

		Vector3 vPos = m_usQuestIcon.transform.localPosition;
		vPos.x = 640f - vBGScale.x;
		m_usQuestIcon.transform.localPosition = vPos;

		vPos = m_ulQuestTitle.transform.localPosition;
		vPos.x = 640f - vBGScale.x + 50f;
		m_ulQuestTitle.transform.localPosition = vPos;
	}

	/// <summary>
	/// Each widget is updated only if assigned, so layouts without the SP or AP bars can use this
	/// method; the fill amounts are the current-to-max ratios.
	/// </summary>
	public void UpdateUI_SpAp() { 
		if( m_ulSp != null ) {
			Utility.SetTextWithFont(m_ulSp,(User.data.nSp).ToString()+"/"+(User.data.nSpMax).ToString(), true, true);
		}

		if( m_usSp != null ) {
			m_usSp.fillAmount = (float)User.data.nSp / (float)User.data.nSpMax;
		}

		if( m_ulAp != null ) {
			Utility.SetTextWithFont(m_ulAp,(User.data.nAp).ToString()+"/"+(User.data.nApMax).ToString(), true, true);
		}

		if( m_usAp != null ) {
			m_usAp.fillAmount = (float)User.data.nAp/(float)User.data.nApMax;
		}

	}

	/// <summary>
	/// Fills the stage header and snaps the progress gauge and character marker to the current step
	/// with no animation.
	/// </summary>
	public void Init_StageInfo() {
		Utility.SetTextWithFont(m_ulStageName, Stage.m_Stage.tbl.Name[(int)Main.m_eLanguage], true, true);
		Utility.SetTextWithFont(m_ulLvValue,Stage.m_Stage.Level.ToString(), true, true);
		Utility.SetTextWithFont(m_ulCostSP,"SP -"+Stage.m_Stage.tbl.nCostSP.ToString(), true, true);

		string strSpr = string.Empty;
		strSpr = UnitProfile.Get_AttributeSpr_L(Stage.m_Stage.tbl.attribute);

		m_usStageAttr.spriteName = strSpr;
		m_usStageAttr.MakePixelPerfect();

		UnityEngine.Vector3 vecTemp = m_ulLvValue.transform.localPosition; 
		float fValue = 0;
		fValue = m_ulLvValue.relativeSize.x * m_ulLvValue.transform.localScale.x;
		// The level title is placed right after the rendered width of the level number, and the
		// attribute icon 20 units past the end of the stage name.
		m_ulLvTitle.transform.localPosition = new Vector3(vecTemp.x+fValue, vecTemp.y, vecTemp.z);

		vecTemp = m_ulStageName.transform.localPosition; 
		fValue = 0;
		fValue = m_ulStageName.relativeSize.x * m_ulStageName.transform.localScale.x;
		m_usStageAttr.transform.localPosition = new Vector3(vecTemp.x+fValue+20, m_usStageAttr.transform.localPosition.y , m_usStageAttr.transform.localPosition.z);
		
		//-------------------------------------------------------------
		//현 진행 상태로 맞추기 
		Vector3 vPlayerPos = m_usChar.transform.localPosition;
		// Progress is CurProcCnt clamped at 0 and divided by nStepCnt capped at 100. Example: 25
		// of 50 steps gives 0.5, so "50%" is shown, and with a sprite inner width of 400 the gauge
		// is 200 and the marker moves to x = 200.
		int nProcCount = Mathf.Max(0, Stage.m_Stage.CurProcCnt);
		int nMaxCount = Mathf.Min(100, Stage.m_Stage.tbl.nStepCnt);
		float fGaugeScale =  (float)nProcCount / (float)nMaxCount;
		
		Utility.SetTextWithFont(m_ulPercent, ((int)(fGaugeScale*100)).ToString()+"%", true, true);
		
		Vector3 vGaugeScale = m_usGauge.transform.localScale;
		vGaugeScale.x = m_usGauge.GetAtlasSprite().inner.width* fGaugeScale;
		// The gauge width is floored at 0.01 so it never has zero scale.
		if( vGaugeScale.x < 0.01f)						vGaugeScale.x = 0.01f;
			m_usGauge.transform.localScale = vGaugeScale;
		
		fGaugeScale = ( (float)m_usGauge.GetAtlasSprite().inner.width * fGaugeScale);
		vPlayerPos.x = fGaugeScale;
		m_usChar.transform.localPosition = vPlayerPos;

	}
	/// <summary>
	/// Animates the gauge, marker and percent label to the current progress over 1.5 s, using the
	/// same ratio as Init_StageInfo.
	/// </summary>
	public void UpdateUI_Stage() {
		// At step 1 or below, everything is first snapped to the empty state so the tweens start
		// from zero rather than from a previous stage's position.
		if (Stage.m_Stage.CurProcCnt <= 1) {			
			m_usGauge.transform.localScale = new Vector3(0.01f, m_usGauge.transform.localScale.y, m_usGauge.transform.localScale.z);
			m_usChar.transform.localPosition = new Vector3( (m_usGauge.GetAtlasSprite().inner.width*0.01f), m_usChar.transform.localPosition.y, m_usChar.transform.localPosition.z);
			CpTweenCmd.Label(m_ulPercent.gameObject, "0%", m_colBlack, 0, false);
		}

		int nProcCount = Mathf.Max(0, Stage.m_Stage.CurProcCnt);
		int nMaxCount = Mathf.Min(100, Stage.m_Stage.tbl.nStepCnt);
		float fGaugeScale = (float)nProcCount / (float)nMaxCount;
		
		CpTweenCmd.Label(m_ulPercent.gameObject, ((int)(fGaugeScale*100)).ToString()+"%", m_colBlack, 1.5f, false);
	

		fGaugeScale = ( (float)m_usGauge.GetAtlasSprite().inner.width * fGaugeScale);

		//----------------------------------------------------
		Vector3 vPlayerPos = m_usChar.transform.localPosition;
		Vector3 vToPlayerPos = new Vector3(fGaugeScale, vPlayerPos.y, vPlayerPos.z);
		CpTweenCmd.Position(m_usChar.gameObject, 1.5f, vToPlayerPos, 0, UITweener.Method.Linear, UITweener.Style.Once, false);
		
		
		//----------------------------------------------------
		Vector3 vGaugeScale = m_usGauge.transform.localScale;
		if( vGaugeScale.x < 0.01f)						vGaugeScale.x = 0.01f;
		
		Vector3 vToGaugeScale = new Vector3(fGaugeScale, vGaugeScale.y, vGaugeScale.z);
		CpTweenCmd.Scale(m_usGauge.gameObject, 1.5f, vToGaugeScale, 0, UITweener.Method.Linear, UITweener.Style.Once, false);
	}
}
