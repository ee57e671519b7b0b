/*
 * Runs the unit enchant screen as a single static instance that Show creates, rebuilds or
 * destroys. Show stores the requested state in the static UIState, then UpdateUI reads the base
 * unit id from UnitEnchant, looks it up as a pet or a unit, lays out the state-specific widgets
 * and refreshes labels, material slot, cost and arrow, and the next-level preview. SetSlotUi
 * clears material slot tables that UpdateUI_ArrowAndGold later tests to enable the arrow, so their
 * order inside UpdateUI matters. A static step counter advanced in Update plays two sounds and
 * then reopens the screen in the Result state. Enchant level 10 is treated as the cap throughout.
 */
using UnityEngine;
using NETWORK.Protocol;

using System.Text;

public class CpUI_UnitEnchant : MonoBehaviour
{
    /// <summary>
    /// Live instance, or null while the screen is hidden; every static entry point goes through it.
    /// </summary>
    public static CpUI_UnitEnchant m_This;
    /// <summary>
    /// Static, so it outlives the instance; Show(false) resets it to BaseUnit, and every UpdateUI_*
    /// method branches on it.
    /// </summary>
    public static  eState          UIState;


    /// <summary>
    /// Its m_EvUnitInfo being null is how SetSlotUi, UpdateUI_ArrowAndGold and CompareRetuenLog
    /// detect that no unit is selected.
    /// </summary>
    public CpUI_TooltipUnitEvolution m_SelectUnit;                      //기준기본량
    public CpUI_TooltipUnitEvolution m_ResultUnit;                      //results
    /// <summary>
    /// Only index 0 is filled by UpdateUI_Material, but the Default state writes count text into
    /// all three, so all three entries must be assigned.
    /// </summary>
    public CpUI_ItemSlot[] m_aUIMaterialItem = new CpUI_ItemSlot[3];    //Material


    public GameObject        m_UIBaseUnit_Root;
    public GameObject        m_Material;
    public CpUI_UnitSlot     m_UIMaterialUnit;
    public GameObject        m_UIResultUnit_Root;
    public GameObject        m_White;
    public UIPanel           m_Bg_White;
    public UIPanel           m_Result_TouchScreen;
    public UILabel           m_Cost;
    public UILabel           m_ulSelectHero;
    public UILabel           m_ulResultHero;
    public UILabel           m_ulUpGrade;
    public UILabel           m_ulEvolution;
    public UILabel           m_ulUpGradeCost;
    public UILabel           m_ulUpGradeButton;
    public UILabel           m_ulSuccession;
    public UILabel           m_ulEnchant;
    public UILabel           m_ulTranscendence;
    public UILabel           m_ulArousal;

    public GameObject        m_UIResult;
    public GameObject        m_goResultEffect_KR;
    public GameObject        m_goPetResultEffect_KR;
    public GameObject        m_goResultEffect_EN;
    public GameObject        m_goResultEffect_JP;

    public GameObject        m_goArrowEnable;
    public GameObject        m_goArrowDisable;
    public Camera            m_UnitCam;
    public GameObject        m_UnitRoot;
    /// <summary>
    /// Created once by UpdateUI_UnitRes and then reused for later results.
    /// </summary>
    [HideInInspector]
    public GameObject        m_UnitEffect;
    /// <summary>
    /// Replaced on every UpdateUI_UnitRes call; the previous model is destroyed first.
    /// </summary>
    [HideInInspector]
    public GameObject        m_Unit;
    public GameObject        m_Effect_0;

    public GameObject        m_MsgBlock;
    public UILabel           m_ulBaseUnitEncahnt;
    public UILabel           m_ulResultUnitEncahnt;
    private CUnitData        m_cdResult = null;

    /// <summary>
    /// Substitute-piece slot, shown only when owned pieces fall short and at least one substitute
    /// piece is owned.
    /// </summary>
    public CpUI_ItemSlot     m_UlMasterPiece;

    public GameObject        m_tab_Enchant;
    public GameObject        m_tab_Transcendence;
    public GameObject        m_tab_Arousal;
    public Transform         m_helpBtn;

    /// <summary>
    /// Reused for the cost text; its Length is reset to 0 before each use so old digits do not
    /// accumulate.
    /// </summary>
    StringBuilder            sbGold = new StringBuilder();
    /// <summary>
    /// The Material state has empty branches in every switch of this class, so showing with it
    /// leaves the current display as it was.
    /// </summary>
    public enum eState
    {
        BaseUnit   = 0,

        Material    ,

        Result      ,

        // 초기상태
        Default     ,

        CNT         ,
    }

    #region 성장 단계
    //합성 단계.
    public static int m_nStep = -1;
    #endregion

    /// <summary>
    /// Hiding destroys the instance and resets UIState; showing creates the prefab only once but
    /// sets UIState and calls UpdateUI on every call, so calling Show again with another state
    /// re-renders the existing instance.
    /// </summary>
    public static CpUI_UnitEnchant Show(bool bShow, eState state = eState.Default, bool bDestroyImmediately = false)
    {
        if (false == bShow )
        {
            if (null != m_This)
            {
                Destroy(m_This.gameObject);

                UIState = eState.BaseUnit;

                m_This = null;
            }

            return null;
        }

        // First show only: load, parent under the clipping root, fit to the screen size and fade
        // alpha from 0.3 to 1.
        if (null == m_This)
        {
            GameObject uiObj    = ResourceMgr.Instantiate("UI", "UnitEnchant", eLoadType.AssetBundle);

            m_This  = uiObj.GetComponent<CpUI_UnitEnchant>();

            if (null == m_This)
            {
                CpDebug.Log("CpUI_Option is Nothing. Prefabs/UI/UnitEnchant");

                return null;
            }

            uiObj.transform.parent  = UIMgr.UIClipping.transform;
            uiObj.transform.localPosition = Vector3.zero;
            uiObj.transform.localScale = Vector3.one;

            UIMgr.AdjustUISize(uiObj);

            CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 1f, 0, UITweener.Method.EaseOut, UITweener.Style.Once);
        }

        // Must be set before UpdateUI, since every refresh method reads the static state rather
        // than a parameter.
        UIState = state;

        m_This.UpdateUI();

        return m_This;
    }


    /// <summary>
    /// Order: tab layout, base unit lookup, state-specific layout, then labels, material slot, cost
    /// and arrow, and the result preview, which all run in every state.
    /// </summary>
    public void UpdateUI()
    {
        SetTabButtonPos();
        //베이스 유닛. 유닛 교배의 기초가 되는 유닛을 들고옴. 
        CUnitInfo baseUnit = null;
        // Pets are looked up with User.GetPet and every other unit type with User.GetUnit, both by
        // the same stored id.
        switch (UnitEnchant.m_eUnit)
        {
            case eUnitDataType.Pet:
                baseUnit = User.GetPet(UnitEnchant.m_lBaseUnit);
                break;
            default:
                baseUnit = User.GetUnit(UnitEnchant.m_lBaseUnit);
                break;
        }

        //ui타입 default, baseUnit 선택 전 , Metrial 재료가 선택 된 창, Result 결과를 표시하는 창
        switch (UIState)
        {
            case eState.BaseUnit:
                if (baseUnit != null && baseUnit.IsValid())
                {
                    m_SelectUnit.Init();
                    m_SelectUnit.UpdateUI(baseUnit, CpUI_TooltipUnitEvolution.eUnitUseType.UnitEvolution, 0);
                }
                else
                {
                    // A missing or invalid base unit clears the selection, which later steps read
                    // as no unit selected.
                    m_SelectUnit.m_EvUnitInfo = null;
                }
                SetSlotUi();
                TweenAlpha.Begin(m_UIResultUnit_Root, 0.1f, 1f);
                // Resets only x and y so the root keeps its depth.
                m_UIResultUnit_Root.transform.localPosition = new Vector3(0, 0, m_UIResultUnit_Root.transform.localPosition.z);
                m_UIResult.SetActive(false);
                m_Result_TouchScreen.gameObject.SetActive(false);
                m_White.gameObject.SetActive(false);
                m_MsgBlock.SetActive(false);
                m_Effect_0.SetActive(false);
                break;
            case eState.Material:
                break;
            case eState.Result:
                m_White.gameObject.SetActive(true);
                m_Bg_White.alpha = 1f;
                // White overlay starts fully opaque and fades to 0 over 2 seconds after a 0.2
                // second delay.
                TweenAlpha ta = TweenAlpha.Begin(m_Bg_White.gameObject, 2f, 0);
                ta.delay = 0.2f;

                //////////////////////////////////////////////////////////////
                switch (Main.m_eLanguage)
                {
                    case eLanguage.KR:
                        // Only Korean has a separate pet result effect; Japanese has its own, and
                        // all other languages use the English one.
                        if (UnitEvolution.m_eUnit == eUnitDataType.Pet)
                        {
                            m_goPetResultEffect_KR.SetActive(true);
                        }
                        else
                        {
                            m_goResultEffect_KR.SetActive(true);
                        }
                        break;

                    case eLanguage.JP:
                        m_goResultEffect_JP.SetActive(true);
                        break;
                    default:
                        m_goResultEffect_EN.SetActive(true);
                        break;
                }
                //////////////////////////////////////////////////////////////

                m_UIResult.SetActive(true);
                TweenAlpha.Begin(m_UIResult, 0.1f, 1f);
                m_Result_TouchScreen.gameObject.SetActive(true);
                m_Result_TouchScreen.alpha = 0f;
                // The touch prompt starts at alpha 0 and ping-pongs toward 1 over 0.6 seconds, so
                // it keeps pulsing until hidden.
                ta = TweenAlpha.Begin(m_Result_TouchScreen.gameObject, 0.6f, 1f);
                ta.style    = UITweener.Style.PingPong;
                ta.method   = UITweener.Method.EaseInOut;
                // The result model is looked up in the same list as the base unit, hero or pet.
                CUnitInfo resultUnit = baseUnit;
                if (resultUnit != null && resultUnit.IsValid())
                {
                    UpdateUI_UnitRes(resultUnit.tbl);
                }
                SetSlotUi();
                break;
            // Idle layout: cost 0, each of the three count labels reads a red 0 followed by a
            // white /0 (NGUI colour tags), and the arrow is disabled.
            case eState.Default:
                m_UIResult.SetActive(false);
                m_Result_TouchScreen.gameObject.SetActive(false);
                m_White.gameObject.SetActive(false);
                Utility.SetTextWithFont(m_Cost, "0", true, true);
                for (int i = 0; i < 3; i++)
                {
                    m_aUIMaterialItem[i].m_Count.text = "[ff0000]0[ffffff]/0";
                }
                m_goArrowEnable.SetActive(false);
                m_goArrowDisable.SetActive(true);
                break;
        }

        // These four run after every state branch, so each must handle every state itself.
        UpdateUI_KW();
        UpdateUI_Material(baseUnit);
        UpdateUI_ArrowAndGold();
        UpdateUI_ResultUnit(baseUnit);

    }

    //UI 의 KW 를 업데이트
    public void UpdateUI_KW()
    {
        //입력 유닛
        Utility.SetTextWithFont(m_ulSelectHero, KW.Get("STR_MSG_EVOLUTION_00"), true, true);

        //결과 유닛 . 입력 유닛 에 들어간 유닛은 교배 되어서 결과 유닛이 될것으로 예상됨.
        Utility.SetTextWithFont(m_ulResultHero, KW.Get("STR_PET12"), true, true);

        //합성비용 . 교배의 결과 소비해서 만들어낼 골드 량
        Utility.SetTextWithFont(m_ulUpGradeCost, KW.Get("STR_ITUPGRADE_21_8"), true, true);

        //유닛합성 . 유닛 교배의 이름이 될 것으로 예상 //사용 X
        Utility.SetTextWithFont(m_ulUpGradeButton, KW.Get("HT_ITEM_4_29"), true, true);

        //유닛 승급 . UpGrade 에 관련된 메뉴 툴팁인 것으로 보인다. //사용 X
        Utility.SetTextWithFont(m_ulUpGrade, KW.Get("STR_MSG_UNITUPGRADE_04"), true, true);

        //진화    . UpGrade 에 관련된 메뉴 툴팁
        Utility.SetTextWithFont(m_ulEvolution, KW.Get("STR_MSG_UNITUPGRADE_05"), true, true);

        //계승
        Utility.SetTextWithFont(m_ulSuccession, KW.Get("STR_SUCCESSION_01"), true, true);

        //초월
        Utility.SetTextWithFont(m_ulTranscendence, KW.Get("STR_TRANSCENDENCE_01"), true, true);

        //강화
        Utility.SetTextWithFont(m_ulEnchant, KW.Get("HT_ITEM_4_29"), true, true);

        //각성
        Utility.SetTextWithFont(m_ulArousal, KW.Get("STR_AROUSAL01"), true, true);
    }

    /// <summary>
    /// Shows the enchant material slot only in the BaseUnit state, for a valid unit below enchant
    /// 10; every other case hides both the material and substitute slots.
    /// </summary>
    public void UpdateUI_Material(CUnitInfo baseUnit)
    {
        switch (UIState)
        {
            case eState.BaseUnit:
                if (baseUnit != null && baseUnit.IsValid() && baseUnit.data.byEnchant < 10)
                {
                    //현재 유닛이 강화에 사용하는 강화조각의 Tbl 구조체를 가져옴.
                    CItemData materialData = ItemTbl.GetData(baseUnit.tbl.strEnchantMaterial);
                    CItemData MasterPieceData = ItemTbl.GetData((ushort)10999);         //거장의 성조각 = 유닛강화시 대체조각으로 사용되는 마스터 피스

                    //현재 유닛이 강화에 사용하는 강화조각이 없거나 틀림.
                    if (materialData == null)
                    {
                        m_UlMasterPiece.gameObject.SetActive(false);
                        m_aUIMaterialItem[0].gameObject.SetActive(false);
                    }
                    else
                    {
                        //강화 조각 있음.
                        m_aUIMaterialItem[0].gameObject.SetActive(true);
                        m_aUIMaterialItem[0].UpdateData(materialData);

                        //강화를 하려면 필요한 조각의 수
                        int nNeedPieceCnt = UnitEnchant.GetEnchantNeedMaterialCount(baseUnit.data.byEnchant + 1);

                        //가지고 있는 업글 조각 수.
                        int nHavePiece = User.GetPieceCnt(materialData);
                        //마스터 조각 가지고 있는거.
                        int nMasterPieceCnt = User.GetPieceCnt(MasterPieceData);

                        // Example: need 5, own 2, substitutes 4 gives 2 + 4 >= 5, so the count
                        // reads a white 5/5 and the substitute slot shows 3 (5 - 2); with only 2
                        // substitutes it reads a red 4/5 and the substitute slot shows 2.
                        if (nHavePiece < nNeedPieceCnt)
                        {
                            // With no owned pieces the icon and its number are hidden, and only
                            // the count label remains.
                            if (nHavePiece <= 0)
                            {
                                m_aUIMaterialItem[0].m_Icon.gameObject.SetActive(false);
                                m_aUIMaterialItem[0].m_sortNum.gameObject.SetActive(false);
                            }
                            else
                            {
                                m_aUIMaterialItem[0].m_Icon.gameObject.SetActive(true);
                                m_aUIMaterialItem[0].m_sortNum.gameObject.SetActive(true);
                                m_aUIMaterialItem[0].m_sortNum.text = nHavePiece.ToString();
                            }

                            //가지고 있는 것과 모자르는 것 둘다 있으면.
                            if (nMasterPieceCnt > 0)
                            {
                                m_UlMasterPiece.gameObject.SetActive(true);
                                m_UlMasterPiece.UpdateData(MasterPieceData);
                                if (nMasterPieceCnt + nHavePiece >= nNeedPieceCnt)
                                {
                                    m_aUIMaterialItem[0].m_Count.text = "[ffffff]" + nNeedPieceCnt + "[ffffff]/" + nNeedPieceCnt;
                                    m_UlMasterPiece.m_sortNum.text = $"{nNeedPieceCnt - nHavePiece}";
                                }
                                else
                                {
                                    m_aUIMaterialItem[0].m_Count.text = "[ff0000]" + $"{nHavePiece + nMasterPieceCnt}" + "[ffffff]/" + nNeedPieceCnt;
                                    m_UlMasterPiece.m_sortNum.text = nMasterPieceCnt.ToString();
                                }

                            }
                            else
                            {
                                m_aUIMaterialItem[0].m_Count.text = "[ff0000]" + nHavePiece + "[ffffff]/" + nNeedPieceCnt;
                                m_UlMasterPiece.gameObject.SetActive(false);
                            }

                        }
                        else
                        {
                            // Owned pieces cover the cost, so no substitutes are shown and the
                            // count reads need/need.
                            m_UlMasterPiece.gameObject.SetActive(false);
                            m_aUIMaterialItem[0].m_sortNum.text = nNeedPieceCnt.ToString();
                            m_aUIMaterialItem[0].m_Count.text = nNeedPieceCnt + "/" + nNeedPieceCnt;
                        }
                    }



                }
                else
                {
                    m_UlMasterPiece.gameObject.SetActive(false);
                    m_aUIMaterialItem[0].gameObject.SetActive(false);
                }
                break;
            case eState.Material:
                break;
            // Result and Default hide both slots.
            case eState.Result:
            case eState.Default:
                m_UlMasterPiece.gameObject.SetActive(false);
                m_aUIMaterialItem[0].gameObject.SetActive(false);
                break;
        }

    }

    /// <summary>
    /// Preview of the next enchant level, shown only in the BaseUnit state for a valid unit that
    /// has a material item and is below enchant 10; all other cases reset and hide the preview.
    /// </summary>
    public void UpdateUI_ResultUnit(CUnitInfo baseUnit)
	{
        switch (UIState)
        {
            case eState.BaseUnit:
                if (baseUnit != null && baseUnit.IsValid())
                {
                    //현재 유닛이 강화에 사용하는 강화조각의 Tbl 구조체를 가져옴.
                    CItemData materialData = ItemTbl.GetData(baseUnit.tbl.strEnchantMaterial);

                    //현재 유닛이 강화에 사용하는 강화조각이 없거나 틀림.
                    if (materialData == null || baseUnit.data.byEnchant >= 10)
                    {
                        m_ResultUnit.Init();
                        m_ResultUnit.gameObject.SetActive(false);
                        m_ResultUnit.m_goPosRoot.gameObject.SetActive(false);
                    }
                    else
                    {
                        m_ResultUnit.gameObject.SetActive(true);
                        m_ResultUnit.m_goPosRoot.gameObject.SetActive(true);

                        // The preview gets its own CUnitInfo filled by Copy, and its enchant is
                        // raised by one so it shows the next level.
                        CUnitInfo dataKeeper = new CUnitInfo();
                        dataKeeper.Copy(baseUnit);
                        dataKeeper.data.byEnchant++;
                        m_ResultUnit.Init();
                        m_ResultUnit.UpdateUI(dataKeeper, CpUI_TooltipUnitEvolution.eUnitUseType.UnitEvolutionResult);
                    }
                }
                else
                {
                    m_ResultUnit.Init();
                    m_ResultUnit.gameObject.SetActive(false);
                    m_ResultUnit.m_goPosRoot.gameObject.SetActive(false);
                }
                
                break;
            case eState.Material:

                break;
            case eState.Result:
            case eState.Default:
                m_ResultUnit.Init();
                m_ResultUnit.gameObject.SetActive(false);
                m_ResultUnit.m_goPosRoot.gameObject.SetActive(false);
                break;
        }
	}

    /// <summary>
    /// Depth first: children are processed before this node, then every non-null material on this
    /// node that has _Color gets the new alpha with its rgb kept. Returns false when this node has
    /// no Renderer, but its children have already been processed; the recursive return values are
    /// ignored.
    /// </summary>
    public bool SetAlpha(Transform tf, float fAlpha)
    {
        if( null == tf.gameObject)
        {
            return false;
        }
        for( int i = 0; i < tf.childCount; i++)
        {
            SetAlpha( tf.GetChild(i), fAlpha);
        }

        if( tf.gameObject.GetComponent<Renderer>() == null)
        {
            return false;
        }

        
        for( int i = 0; i< tf.GetComponent<Renderer>().materials.Length;i++)
        {
            if ( null == tf.GetComponent<Renderer>().materials[i])
            {
                continue;
            }
            if ( false == tf.GetComponent<Renderer>().materials[i].HasProperty("_Color"))
            {
                continue;
            }

            tf.GetComponent<Renderer>().materials[i].color = new Color(tf.GetComponent<Renderer>().materials[i].color.r , tf.GetComponent<Renderer>().materials[i].color.g, tf.GetComponent<Renderer>().materials[i].color.b, fAlpha);
        }
        
        return true;
    }

    /// <summary>
    /// Destroys any previous model, builds a fresh CUnitInfo from default UNIT_DATA(true) and the
    /// given table, and spawns a tooltip unit under m_UnitRoot. The effect is created only once,
    /// the success sound plays, and the root's layer is applied again to the whole tree.
    /// </summary>
    public void UpdateUI_UnitRes(CUnitData unitTbl)
    {
        if (unitTbl == null)
        {
            return;
        }
        
        if (m_Unit != null)
        {
            Destroy(m_Unit);
        }
        m_Unit = null;

        {
            CUnitInfo unitinfo = new CUnitInfo();
            // Only the table comes from the caller; level and enchant come from the default data,
            // not the base unit's.
            unitinfo.data = new UNIT_DATA(true);
            unitinfo.tbl = unitTbl;

            CUnit unit = new CUnit();
            unit = UnitMgr.CreateUnit(unitinfo, eUnitType.ToolTip, ePartyPos.CNT, -1, -1, false, false);


            m_Unit = unit.gameObject;
            m_Unit.transform.parent = m_UnitRoot.transform;
            m_Unit.transform.localPosition = new Vector3(0, 0, 0);
        }


        if (m_UnitEffect == null)
        {
            GameObject effectTbl = null;

            effectTbl = EffectMgr.GetData("UI_EvolutionEffect");

            // Falls back to another effect name when the evolution effect is not found.
            if (effectTbl == null)
            {
                CpDebug.Log("evolutionEffect 이펙트 리소스를 찾을 수 없습니다.");
                effectTbl = EffectMgr.GetData("Bullet_Arrow001");
            }

            m_UnitEffect = Instantiate(effectTbl) as GameObject;

            if (m_UnitEffect != null)
            {
                m_UnitEffect.transform.parent = m_UnitRoot.transform;
                m_UnitEffect.transform.localPosition = new Vector3(0, 0, 0);
            }
        }


        SoundMgr.PlayUIEffectSound("UnitEvolution_success");
        // NGUITools.SetLayer applies the layer recursively, so the newly parented model and effect
        // take the root's layer.
        NGUITools.SetLayer(m_UnitRoot, m_UnitRoot.layer);
    }

    /// <summary>
    /// Advances the static m_nStep once per frame when something sets it to 0. Frame 0 activates
    /// the message block and plays the first sound, frame 1 plays the second, frame 2 reopens this
    /// screen in the Result state through UIMgr, and frame 3 hides the block and returns to -1,
    /// which matches no case.
    /// </summary>
    public void Update()
    {
        switch (m_nStep)
        {
            case 0:
                m_MsgBlock.SetActive(true);
                SoundMgr.PlayUIEffectSound("CharEvolution_1");
                ++m_nStep;
                break;
            case 1:
                SoundMgr.PlayUIEffectSound("CharEvolution_2");
                ++m_nStep;
                break;
            case 2:
                UIMgr.Show(eUI.UnitEnchant, (int)eState.Result);
                ++m_nStep;
                break;
            case 3:
                m_MsgBlock.SetActive(false);
                m_nStep = -1;
                break;
        }
    }



    /// <summary>
    /// Hides the first effect object; the BaseUnit layout hides it as well.
    /// </summary>
    public void onFinish()
    {
        m_Effect_0.SetActive(false);
    }

    /// <summary>
    /// Pets hide the enchant and arousal tabs and move the transcendence tab and help button left;
    /// every other unit type shows all tabs at their wider positions.
    /// </summary>
    private void SetTabButtonPos()
    {
        switch (UnitEnchant.m_eUnit)
        {
            case eUnitDataType.Pet:
                {
                    m_tab_Enchant.SetActive(false);
                    m_tab_Transcendence.transform.localPosition = new Vector3(-30f ,247f, 15f);
                    m_tab_Arousal.SetActive(false);
                    m_helpBtn.localPosition = new Vector3(83f, 252f, 15f);
                    break;
                }
            default:
                {
                    m_tab_Enchant.SetActive(true);
                    m_tab_Transcendence.transform.localPosition = new Vector3(133f, 247f, 15f);
                    m_tab_Arousal.SetActive(true);
                    m_helpBtn.localPosition = new Vector3(405f, 252f, 15f);
                    break;
                }
        }
    }

    /// <summary>
    /// Requires m_SelectUnit.m_EvUnitInfo to be non-null, since the first line reads it unchecked.
    /// Example: enchant 3 writes 3 and 4 and shows both labels.
    /// </summary>
    private void SetUlEnchant()
    {
        m_ulBaseUnitEncahnt.text = m_SelectUnit.m_EvUnitInfo.data.byEnchant.ToString();
        m_ulResultUnitEncahnt.text = (m_SelectUnit.m_EvUnitInfo.data.byEnchant + 1).ToString();

        // Without a material table neither level is shown.
        if ( m_aUIMaterialItem[0].m_Tbl == null)
        {
            m_ulBaseUnitEncahnt.transform.gameObject.SetActive(false);
            m_ulResultUnitEncahnt.gameObject.SetActive(false);
            return;
        }
        //최대 강화에 도달했다면
        if ( m_SelectUnit.m_EvUnitInfo.data.byEnchant >= 10)
        {
            // At the cap only the current level is shown and the cost reads 0.
            m_ulBaseUnitEncahnt.gameObject.SetActive(true);
            m_ulResultUnitEncahnt.gameObject.SetActive(false);
            m_Cost.text = "0";

            return;
        }
        //업그레이드 전이라면
        else if ( m_SelectUnit.m_EvUnitInfo.data.byEnchant <= 0)
        {
            // At enchant 0 only the next level is shown.
            m_ulBaseUnitEncahnt.transform.gameObject.SetActive(false);
            m_ulResultUnitEncahnt.gameObject.SetActive(true);
            return;
        }


        m_ulBaseUnitEncahnt.transform.gameObject.SetActive(true);
        m_ulResultUnitEncahnt.gameObject.SetActive(true);
        return;
    }

    /// <summary>
    /// Acts on the status string from CompareRetuenLog; only Nono_Select returns early, while the
    /// other two statuses still reach the selection-slot visibility below.
    /// </summary>
    private void SetSlotUi()
    {
        string _return = CompareRetuenLog();

        // 강화 할 유닛을 선택하지 않았음.
        if ( "Nono_Select" == _return)
        {
            // 재료 출력을 하지 않습니다.
            m_aUIMaterialItem[0].m_Tbl = null;
            // Clearing these tables is what keeps UpdateUI_ArrowAndGold from enabling the arrow.
            m_UlMasterPiece.m_Tbl = null;
            return;
        }

        // 강화 가능한 유닛이지만 10강 이므로 강화할 수 없음.
        if ( "Level Over" == _return)
        {
            // Level cap: no materials, disabled arrow and zero cost.
            m_aUIMaterialItem[0].m_Tbl = null;
            m_UlMasterPiece.m_Tbl = null;
            m_goArrowEnable.SetActive(false);
            m_goArrowDisable.SetActive(true);
            m_Cost.text = "0";
        }

        // 강화 할 수 없는 유닛이라면 강화 단계 , 재료 처리를 하지 않습니다.
        if ( "Impossible Enchant" == _return)
        {
            // No material item for this unit: same as the cap case, except the cost text is left
            // as it is.
            m_aUIMaterialItem[0].m_Tbl = null;
            m_UlMasterPiece.m_Tbl = null;
            m_goArrowEnable.SetActive(false);
            m_goArrowDisable.SetActive(true);
        }
        // The selection slot stays active either way; only its inner root depends on a unit being
        // selected.
        if (m_SelectUnit.m_EvUnitInfo != null)
        {
            m_SelectUnit.gameObject.SetActive(true);
            m_SelectUnit.m_goPosRoot.gameObject.SetActive(true);
        }
        else
        {
            m_SelectUnit.gameObject.SetActive(true);
            m_SelectUnit.m_goPosRoot.gameObject.SetActive(false);
        }
        
    }

    /// <summary>
    /// Sets the cost text and arrow state from the selected unit's next-level gold cost, the user's
    /// money and whether any material table is set.
    /// </summary>
    private void UpdateUI_ArrowAndGold()
    {
        if( null == m_SelectUnit.m_EvUnitInfo)
        {
            // No selection: zero cost in the normal gold colour and a disabled arrow.
            m_Cost.text = "[feb41f]0";
            m_goArrowEnable.SetActive(false);
            m_goArrowDisable.SetActive(true);
            return;
        }
        //만렙 표시 생각.
        if (m_SelectUnit.m_EvUnitInfo.data.byEnchant >= 10)
        {
            // At the cap only the cost is zeroed; the arrow keeps whatever SetSlotUi set.
            m_Cost.text = "0";
        }
        else
        {
            //이미 비용계산까지 완료된 상태로 나오게 됨.
            int nEnchantNeedCost = UnitEnchant.GetEnchantNeedGoldCost(m_SelectUnit.m_EvUnitInfo.data.byEnchant + 1);

            // The cost is formatted with the n0 format, e.g. 12500 becomes 12,500 where the
            // culture groups digits with commas, and is shown red when money is short and in gold
            // colour otherwise.
            if ((User.data.nMoney) < nEnchantNeedCost)
            {
                sbGold.Length = 0;
                sbGold.AppendFormat("{0}", nEnchantNeedCost.ToString("n0"));
                Utility.SetTextWithFont(m_Cost, "[ff0000]" + sbGold.ToString(), true, true);
            }
            else
            {
                sbGold.Length = 0;
                sbGold.AppendFormat("{0}", nEnchantNeedCost.ToString("n0"));
                Utility.SetTextWithFont(m_Cost, "[feb41f]" + sbGold.ToString(), true, true);
            }



            // The arrow is enabled only when money covers the cost and at least one of the
            // material or substitute tables is set.
            if (nEnchantNeedCost <= User.data.nMoney)
            {
                //돈은 충분한데 아직 합성 재료가 아무것도 올라오지 않았을 경우
                //화살표 비활성화
                if ( null == m_UlMasterPiece.m_Tbl && null == m_aUIMaterialItem[0].m_Tbl)
                {
                    // With no material tables the cost text is also replaced by a plain 0.
                    m_goArrowEnable.SetActive(false);
                    m_goArrowDisable.SetActive(true);
                    m_Cost.text = "0";
                }
                //합성조각 혹은 거장의 성조각이 하나라도 올라와 있다면 화살표 활성화
                else if( null != m_UlMasterPiece.m_Tbl || null != m_aUIMaterialItem[0].m_Tbl)
                {
                    m_goArrowEnable.SetActive(true);
                    m_goArrowDisable.SetActive(false);
                }
            }
            else
            {
                m_goArrowEnable.SetActive(false);
                m_goArrowDisable.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Returns a status code that callers compare by exact string, so the spellings must stay as
    /// they are. Checks run in order: no selection, enchant 10 or more, no material item for the
    /// unit's enchant material.
    /// </summary>
    public string CompareRetuenLog()
    {
        // 강화 할 유닛을 선택하지 않았음.
        if (null == m_SelectUnit.m_EvUnitInfo)
        {
            return "Nono_Select";
        }

        // 강화 가능한 유닛이지만 10강 이므로 강화할 수 없음.
        if (m_SelectUnit.m_EvUnitInfo.data.byEnchant >= 10)
        {
            return "Level Over";
        }


        // 강화 할 수 없는 유닛이라면 강화 단계 , 재료 처리를 하지 않습니다.
        CItemData materialData = ItemTbl.GetData(m_SelectUnit.m_EvUnitInfo.tbl.strEnchantMaterial);
        //현재 유닛이 강화에 사용하는 강화조각이 없거나 틀림.
        if (materialData == null )
        {
            return "Impossible Enchant";
        }
        // An empty string means the selected unit can be enchanted.
        return string.Empty;
    }
}
