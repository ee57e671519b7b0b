/*
 * Shows one unit's 3D model beside its name, level cap, power, experience gage, grade, class and
 * transcendence marks, for several screens chosen by eUnitUseType. UpdateUI is the entry point: it
 * checks the info, then runs the layout, text, grade, model, class and transcendence updates in
 * that order, each reading the same CUnitInfo. The model is held in m_EvUnit under m_UnitRoot and
 * drawn by m_UnitCam. The layout step moves that camera's viewport and position for each screen,
 * and Init or the next UpdateUI_UnitRes deletes the model through UnitMgr.
 */
using UnityEngine;
public class CpUI_TooltipUnitEvolution : MonoBehaviour {

	public static CpUI_TooltipUnitEvolution m_This;
    /// <summary>
    /// CNT is a count marker, not a screen; UpdateUI_Layout has no case for it and leaves the
    /// layout as it was.
    /// </summary>
    public enum eUnitUseType
    {
        UnitEvolution,
        UnitEvolutionResult,
        UnitSuccession,
        UnitSuccessionMaterial,
        UnitSuccessionResult,
		UnitTranscendence,
		UnitTranscendenceMaterial,
		UnitTranscendenceResult,
        RaidWatingm,
        CNT
    };

    /// <summary>
    /// Holds the last info that passed the check in UpdateUI; it is not cleared when a later check
    /// fails.
    /// </summary>
    public CUnitInfo m_EvUnitInfo;
    public CUnit m_EvUnit;
    public GameObject m_Scale;
    public Camera m_UnitCam;
    public GameObject m_UnitRoot;

    public UIPanel m_upTop;
    public UILabel m_UnitName;
    public UILabel m_Lv;
    public GameObject m_goPosRoot;
    public UILabel m_ulPower;
    public UITexture m_utAttributeBG;
    public UISprite m_GradeMark_0;
    public UISprite m_GradeMark_1;
    public UISprite m_GradeMark_2;
    public UISprite m_GradeMark_3;
    public UISprite m_GradeMark_4;
    public UISprite m_GradeMark_5;
    public UISprite m_ExpGage;
    public UILabel m_ExpRate;

    public UISprite m_Grade;
    public UISprite m_Class;
    public UISprite m_usTranscendence;

    /// <summary>
    /// Releases the displayed model through UnitMgr and does nothing when no model exists.
    /// </summary>
    public void Init()
    {
        if( m_EvUnit != null ) 
		{
			UnitMgr.Delete( m_EvUnit );
			m_EvUnit = null;
        }

		m_EvUnit = null; 
	}
	public void UpdateUI( CUnitInfo unitInfo , eUnitUseType eState , int nIdx =0 )
    {
        // Bad input hides the whole tooltip through m_Scale and skips every sub-update, since
        // those read tbl without checking it.
        if( unitInfo == null || unitInfo.IsValid() == false || unitInfo.tbl == null )
        {
			m_Scale.SetActive( false );
			return;
        }

        m_EvUnitInfo = unitInfo;
        m_Scale.SetActive( true );

        // Layout runs first, so the camera and root are placed before the model is created under
        // m_UnitRoot.
        UpdateUI_Layout(eState , nIdx);
        UpdateUI_Info( unitInfo , eState );
        UpdateUI_Grade(unitInfo);
        UpdateUI_UnitRes(unitInfo);
        UpdateUI_Class(unitInfo);
        UpdateUI_Transcendence(unitInfo);
    }

    /// <summary>
    /// Places the model root and the render camera for each screen. The camera rect is in
    /// normalized viewport units, so a rect x of 0.336 starts the view about a third of the screen
    /// width from the left.
    /// </summary>
    public void UpdateUI_Layout(eUnitUseType eState , int nIdx=0 )
    {
        switch(eState)
        {
            case eUnitUseType.UnitEvolution:
                {
                    m_goPosRoot.transform.localPosition = new Vector3(-161.89f, -13f, 0f);
                    m_goPosRoot.transform.localScale = new Vector3(0.86f, 0.85f, 1f);
                    m_UnitCam.transform.localPosition = new Vector3(-1680.201f, 153.5798f, 7048.801f);
                    m_UnitRoot.transform.localPosition = new Vector3(-1675.307f, -9.233032f, 4174.059f);
                    m_UnitCam.rect = new Rect(0.15f, 0.26f, 0.16f, 0.49f);
                }
                break;
            // Result screens move only the viewport rect and keep the camera and root positions
            // set by the previous layout.
            case eUnitUseType.UnitEvolutionResult:
				{ 
                    m_UnitCam.rect = new Rect(0.7f, 0.26f, 0.196f, 0.49f);
				}
                break;
            // Succession and transcendence share one placement on the left. Camera and root shift
            // along x by similar amounts, so the model stays in front of the camera.
            case eUnitUseType.UnitSuccession:
            case eUnitUseType.UnitTranscendence:
                {
                    m_goPosRoot.transform.localPosition = new Vector3(-161.89f, -13f, 0f);
                    m_goPosRoot.transform.localScale = new Vector3(0.86f, 0.85f, 1f);
                    m_UnitCam.transform.localPosition = new Vector3(-1892f, 153.5798f, 7048.801f);
                    m_UnitRoot.transform.localPosition = new Vector3(-1902f, -9.233032f, 4174.059f);
                    m_UnitCam.rect = new Rect(0.078f, 0.26f, 0.16f, 0.49f);
                }
                break;
            case eUnitUseType.UnitSuccessionMaterial:
                {
                    m_goPosRoot.transform.localPosition = new Vector3(-161.89f, -13f, 0f);
                    m_goPosRoot.transform.localScale = new Vector3(0.86f, 0.85f, 1f);
                    m_UnitCam.transform.localPosition = new Vector3(-1680.201f, 153.5798f, 7048.801f);
                    m_UnitRoot.transform.localPosition = new Vector3(-1675.307f, -9.233032f, 4174.059f);
                    m_UnitCam.rect = new Rect(0.336f, 0.26f, 0.16f, 0.49f);
                }
                break;
            case eUnitUseType.UnitTranscendenceMaterial:
                {
                    m_goPosRoot.transform.localPosition = new Vector3(-161.89f, -13f, 0f);
                    m_goPosRoot.transform.localScale = new Vector3(0.86f, 0.85f, 1f);
                    m_UnitCam.transform.localPosition = new Vector3(-1680f, 153.5798f, 7048.801f);
                    m_UnitRoot.transform.localPosition = new Vector3(-1670f, -9.233032f, 4174.059f);
                    m_UnitCam.rect = new Rect(0.336f, 0.26f, 0.16f, 0.49f);
                }
                break;
            case eUnitUseType.UnitSuccessionResult:
            case eUnitUseType.UnitTranscendenceResult:
                {
                    m_UnitCam.rect = new Rect(0.693f, 0.25f, 0.205f, 0.49f);
                }
                break;
            // Raid waiting places up to five units side by side: nIdx 0 to 4 picks a camera and
            // root column and a viewport start about 0.195 apart. Any other index leaves the
            // camera where it was.
            case eUnitUseType.RaidWatingm:
                {
                    m_goPosRoot.transform.localPosition = new Vector3(0f, 0f, 0f);
                    m_goPosRoot.transform.localScale = new Vector3(0.86f, 0.85f, 1f);
                    switch (nIdx)
                    {
                        case 0:
                            {
                                m_UnitCam.transform.localPosition = new Vector3(-3624f, 153.5798f, 7048.801f);
                                m_UnitRoot.transform.localPosition = new Vector3(-3614f, -9.233032f, 4174.059f);
                                m_UnitCam.rect = new Rect(0.028f, 0.24f, 0.16f, 0.49f);
                            }
                            break;
                        case 1:
                            {
                                m_UnitCam.transform.localPosition = new Vector3(-2508f, 153.5798f, 7048.801f);
                                m_UnitRoot.transform.localPosition = new Vector3(-2498f, -9.233032f, 4174.059f);
                                m_UnitCam.rect = new Rect(0.223f, 0.24f, 0.16f, 0.49f);
                            }
                            break;
                        case 2:
                            {
                                m_UnitCam.transform.localPosition = new Vector3(-1680f, 153.5798f, 7048.801f);
                                m_UnitRoot.transform.localPosition = new Vector3(-1670f, -9.233032f, 4174.059f);
                                m_UnitCam.rect = new Rect(0.42f, 0.24f, 0.16f, 0.49f);
                            }
                            break;
                        case 3:
                            {
                                m_UnitCam.transform.localPosition = new Vector3(-100f, 153.5798f, 7048.801f);
                                m_UnitRoot.transform.localPosition = new Vector3(-110f, -9.233032f, 4174.059f);
                                m_UnitCam.rect = new Rect(0.615f, 0.24f, 0.16f, 0.49f);
                            }
                            break;
                        case 4:
                            {
                                m_UnitCam.transform.localPosition = new Vector3(1326f, 153.5798f, 7048.801f);
                                m_UnitRoot.transform.localPosition = new Vector3(1354f, -9.233032f, 4174.059f);
                                m_UnitCam.rect = new Rect(0.810f, 0.24f, 0.16f, 0.49f);
                            }
                            break;
                    }
                }
                break;

        }
    }
    /// <summary>
    /// Builds the name and level texts, power, attribute background and experience gage from the
    /// table row and instance data.
    /// </summary>
    public void UpdateUI_Info( CUnitInfo unitInfo , eUnitUseType eState )
    {
		string strUnitName = unitInfo.tbl.aName[ ( int )Main.m_eLanguage ];
		// Pets show their upgrade count after the name and other units their enchant count, so a
		// unit enchanted three times reads "Name +3"; zero adds nothing.
		if(unitInfo.tbl.unitDataType == eUnitDataType.Pet)
		{
			if(unitInfo.data.byUpgrade > 0)
				strUnitName += " +" + unitInfo.data.byUpgrade;
		}
		else
		{
			if( unitInfo.data.byEnchant > 0 )
				strUnitName += " +" + unitInfo.data.byEnchant;
		}
		
		Utility.SetTextWithFont( m_UnitName, strUnitName, true, true );
        string strText;
        strText = "Lv." + unitInfo.data.byLevel.ToString() + "/";

        if (m_ulPower != null)
        {
            Utility.SetTextWithFont(m_ulPower, CUnit.Calc_Power(unitInfo).ToString(), true, true);
        }

        // The level cap rises by ten per grade, from Normal 20 to Legend 70. For non-pet Legend
        // units each upgrade adds 2, so level 45 with byUpgrade 3 gives "Lv.45/76". An unknown
        // grade clears the whole text, level included.
        if(unitInfo.tbl.unitDataType == eUnitDataType.Pet)
        {
            switch (unitInfo.tbl.grade)
            {
                case eGrade.Normal: { strText += 20.ToString(); } break;
                case eGrade.Magic: { strText += 30.ToString(); } break;
                case eGrade.Rare: { strText += 40.ToString(); } break;
                case eGrade.Master: { strText += 50.ToString(); } break;
                case eGrade.Unique: { strText += 60.ToString(); } break;
                case eGrade.Legend: { strText += 70.ToString(); } break;
                default: { strText = string.Empty; } break;
            }
        }
        else
        {
            switch (unitInfo.tbl.grade)
            {
                case eGrade.Normal: { strText += 20.ToString(); } break;
                case eGrade.Magic: { strText += 30.ToString(); } break;
                case eGrade.Rare: { strText += 40.ToString(); } break;
                case eGrade.Master: { strText += 50.ToString(); } break;
                case eGrade.Unique: { strText += 60.ToString(); } break;
                case eGrade.Legend: { strText += (70 + (unitInfo.data.byUpgrade * 2)).ToString(); } break;
                default: { strText = string.Empty; } break;
            }
        }

		Utility.SetTextWithFont( m_Lv, strText, true, true );
		
        switch (unitInfo.tbl.attribute)
        {
            case eAttribute.Fire: { CpTweenCmd.Texture(m_utAttributeBG.gameObject, "UITexture_Etc", "Img_Char_ProfileBg_fire"); } break;
            case eAttribute.Iron: { CpTweenCmd.Texture(m_utAttributeBG.gameObject, "UITexture_Etc", "Img_Char_ProfileBg_metal"); } break;
            case eAttribute.Earth: { CpTweenCmd.Texture(m_utAttributeBG.gameObject, "UITexture_Etc", "Img_Char_ProfileBg_ground"); } break;
            case eAttribute.Tree: { CpTweenCmd.Texture(m_utAttributeBG.gameObject, "UITexture_Etc", "Img_Char_ProfileBg_tree"); } break;
            case eAttribute.Water: { CpTweenCmd.Texture(m_utAttributeBG.gameObject, "UITexture_Etc", "Img_Char_ProfileBg_water"); } break;
        }

		// Reads the next level's row and uses the grade as an index into its per-grade
		// total-experience arrays, so the gage shows progress within the current level only.
		CUnitExpData tblData	= UnitExpTbl.GetData( unitInfo.data.byLevel + 1 );

		if( tblData != null )
		{
			int nAttrIdx		= ( int )unitInfo.tbl.grade;

			int nExp			= unitInfo.data.nExp - tblData.aPrevNeedTotalExp[ nAttrIdx ];
			int nNeedExp		= tblData.aNeedTotalExp[ nAttrIdx ] - tblData.aPrevNeedTotalExp[ nAttrIdx ];
			
			// Example: a previous total of 1000, a next total of 1500 and nExp 1250 give 250/500 =
			// 0.5, a half-full gage and "50%"; the percent is truncated, not rounded. When no row
			// exists for the next level, the gage and label keep their earlier values.
			float fRate			= ( float )nExp / ( float )nNeedExp;
			m_ExpGage.fillAmount = fRate;
			
			Utility.SetTextWithFont( m_ExpRate, ( ( int )( fRate * 100f ) ).ToString() + "%", true , true );
		}
    }
    /// <summary>
    /// Maps grade to a star sprite from one to six; an unmapped grade keeps the previous sprite,
    /// and an unassigned m_Grade skips the whole step.
    /// </summary>
    public void UpdateUI_Grade(CUnitInfo unitInfo)
    {
        if (m_Grade != null)
        {
            switch (unitInfo.tbl.grade)
            {
                case eGrade.Normal:
                    {
                        m_Grade.spriteName = "Img_RN_Star_01";
                    }
                    break;
                case eGrade.Magic:
                    {
                        m_Grade.spriteName = "Img_RN_Star_02";
                    }
                    break;
                case eGrade.Rare:
                    {
                        m_Grade.spriteName = "Img_RN_Star_03";
                    }
                    break;
                case eGrade.Master:
                    {
                        m_Grade.spriteName = "Img_RN_Star_04";
                    }
                    break;
                case eGrade.Unique:
                    {
                        m_Grade.spriteName = "Img_RN_Star_05";
                    }
                    break;
                case eGrade.Legend:
                    {
                        m_Grade.spriteName = "Img_RN_Star_06";
                    }
                    break;
            }
        }
    }

    public void UpdateUI_Transcendence(CUnitInfo unitInfo)
    {
        // The mark is hidden for pets and for units without upgrades. byUpgrade 1 to 5 picks the
        // matching sprite, and a higher value keeps the mark visible with its previous sprite.
        if(unitInfo.data.byUpgrade <= 0 || (unitInfo.tbl != null && unitInfo.tbl.unitDataType == eUnitDataType.Pet))
        {
            m_usTranscendence.gameObject.SetActive(false);
            return;
        }
        m_usTranscendence.gameObject.SetActive(true);
        switch (unitInfo.data.byUpgrade)
        {
            case 1: { m_usTranscendence.spriteName = "Img_Unit_Transcendence_1"; } break;
            case 2: { m_usTranscendence.spriteName = "Img_Unit_Transcendence_2"; } break;
            case 3: { m_usTranscendence.spriteName = "Img_Unit_Transcendence_3"; } break;
            case 4: { m_usTranscendence.spriteName = "Img_Unit_Transcendence_4"; } break;
            case 5: { m_usTranscendence.spriteName = "Img_Unit_Transcendence_5"; } break;
        }
        // Resizes the widget to the chosen sprite's own pixel size.
        m_usTranscendence.MakePixelPerfect();
    }

    /// <summary>
    /// Rebuilds the preview model on every call: any existing model is deleted, and a new
    /// tooltip-type unit is created from the info.
    /// </summary>
    public void UpdateUI_UnitRes( CUnitInfo unitInfo )
    {
        if( unitInfo == null || unitInfo.tbl == null ) return;

        // When the current model has the same table index, its transcendence effect is switched on
        // for upgraded non-pet units and off otherwise, before the model is deleted.
        if (m_EvUnit != null)
        {
            if (m_EvUnit.Tbl != null && m_EvUnit.Tbl.wIdx == unitInfo.tbl.wIdx)
            {
                if(m_EvUnit.ActCtrl.Effect_Transcendence != null)
                {
                    if (unitInfo.data.byUpgrade > 0)
                        m_EvUnit.ActCtrl.Effect_Transcendence.SetActive(true);
                    else
                        m_EvUnit.ActCtrl.Effect_Transcendence.SetActive(false);

                    if(unitInfo.tbl.unitDataType == eUnitDataType.Pet)
                        m_EvUnit.ActCtrl.Effect_Transcendence.SetActive(false);
                }
            }

            UnitMgr.Delete(m_EvUnit);
        }

        // The new model is created without a shadow and placed at m_UnitRoot's origin, so the root
        // position set by the layout step puts it in the camera's view.
        m_EvUnit = UnitMgr.CreateUnit( unitInfo, eUnitType.ToolTip, ePartyPos.FrontRight , -1 , -1 , false , false );
        m_EvUnit.Active_Shadow( false );
        m_EvUnit.gameObject.transform.parent = m_UnitRoot.transform;
        m_EvUnit.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
		float fScale = 1f;
		// ScaleInUI comes from the unit's action controller and gives each model its own uniform
		// scale in the UI.
		fScale = m_EvUnit.ActCtrl.ScaleInUI;
        m_EvUnit.gameObject.transform.localScale = new Vector3( fScale , fScale , fScale );
    }

	private void UpdateUI_Class( CUnitInfo unitInfo )
	{
		string	strSprite		= string.Empty;

		switch( unitInfo.tbl.classType )
		{
			case eClassType.Defencer:	{ strSprite = "Img_UnitType_Tanker_s"; }	break;
			case eClassType.Attacker:	{ strSprite = "Img_UnitType_Dealer_s"; }	break;
			case eClassType.Supporter:	{ strSprite = "Img_UnitType_Healer_s"; }	break;
			case eClassType.Mage:	{ strSprite = "Img_UnitType_Supporter_s"; }	break;
			// Etc and unknown classes hide the icon, and the other cases show it again.
			case eClassType.Etc:		{ m_Class.gameObject.SetActive( false ); strSprite = string.Empty; break; }
			default:				{ m_Class.gameObject.SetActive( false ); strSprite = string.Empty; break; }
		}
		// The icon is shown and enabled again here, because an earlier Etc or unknown class may
		// have hidden it.
		if( strSprite != string.Empty )
		{
			m_Class.spriteName = strSprite;
			m_Class.gameObject.SetActive( true );
			m_Class.enabled = true;
		}
	}
}
