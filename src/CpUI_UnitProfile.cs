/*
 * Shows one unit's profile in a single shared panel with four tabs: skills with their upgrade
 * state and costs, computed stats with equipment and option breakdowns, story text, and chain
 * bonuses. LoadRes creates the prefab once and keeps it in m_This. Show activates it, stores the
 * layout mode in m_eType and calls UpdateUI, which redraws the tab headers, the selected tab's
 * panel, the toggle and the alarm, then applies the Book or Chatting layout on top. The unit shown
 * is read from UnitProfile.m_UnitInfo, and the selected tab lives in the static m_eUIState, so it
 * carries over between Show calls. The stats tab layers numbers on a copied unit, while option
 * effects collect in m_effectUIdata and m_OpUICodeList until Init_EffectUIData clears them.
 */
using UnityEngine;


public class CpUI_UnitProfile : MonoBehaviour
{
    /// <summary>
    /// Selects which of the four panels UpdateUI_Panel shows and which header UpdateUI_Tab
    /// highlights; CNT only counts the members. UpdateUI_Tab switches Chain back to Skill when the
    /// unit has no chain codes.
    /// </summary>
    public enum eUIState
    {
        Skill, Ability, Story, Chain, CNT
    }

    /// <summary>
    /// Layout mode, set by Show from its nUIState argument (0 Default, 1 Book, 2 Chatting by member
    /// order). Book and Chatting move the panel to an overlay layer, hide the skill alarm and
    /// rewrite the skill names with the level first.
    /// </summary>
    public enum eType
    {
        Default, Book, Chatting, CNT
    }

    public UISprite[]       m_usSkillFrame              = new UISprite[5];
    public UISprite[]       m_usLine                    = new UISprite[13];
    public UISprite[]       m_usSkillBG                 = new UISprite[14];

    public UILabel          m_StoryText                 = null;

    public GameObject       m_goEquip;
    public GameObject       m_goStory;
    public GameObject       m_goStoryIcon;
    public GameObject       m_goSkillUp_Efx             = null;
    public GameObject       m_goTab;

    public UIDraggablePanel m_goSkill;
    public UIDraggablePanel m_udpSkill                  = null;
    public UIDraggablePanel m_udpAbility                = null;
    public UIDraggablePanel m_udpStory                  = null;
    public UIDraggablePanel m_udpChain                  = null;

    public UILabel          m_ulKeyward0;
    public UILabel          m_UlKeyward1;

    public UILabel          m_KW_Tab_0;
    public UILabel          m_KW_Tab_1;
    public UILabel          m_KW_Tab_2;
    public UILabel          m_KW_Tab_3;

    /// <summary>
    /// Rows of the stats list. Entries 0 to 12 are the fixed stats in the order strength,
    /// dexterity, intelligence, attack, AP, physical defence, magic defence, health, attack
    /// distance, attack speed, hit, dodge, critical. UpdateUI_KW, UpdateUI_AbilityIcon and
    /// UpdateUI_Ability all rely on this order. Entry 13 onward holds one row per collected option
    /// effect.
    /// </summary>
    public CpUI_AbilityData[]   m_Ability;

    public UILabel          m_ulClass;
    public UILabel          m_ulAttribute;
    public UILabel          m_ulTribe;

    public UISprite         m_usClass;
    public UISprite         m_usAttribute;

    public GameObject       m_goAbilityInfo;

    public UISprite         m_usDescBtn;
    public UILabel          m_ulDescBtn;

    public GameObject       m_goAbilLabelObj;

    public UISprite         m_usFrameLine;
    public UILabel          m_ulPowerValue;

    public UISprite         m_usSkillAlram;

    public UISprite         m_usBG;
    public UISprite         m_usFrameBG;
    public UISprite         m_usTapBG;

    public GameObject       m_goDescBtn;

    public UILabel          m_ulClassTitle;
    public UILabel          m_ulAttributeTilte;
    public UILabel          m_ulPowerTitle;

    public UISprite         m_usStoryBG;
    public UISprite         m_usClose;
    public UITexture        m_utBlack;

    public GameObject       m_goNextBtn;

    /// <summary>
    /// m_goTabEach[3] is the chain tab button; UpdateUI_Tab hides it when every chain code of the
    /// unit is "-1".
    /// </summary>
    public GameObject[]     m_usLevelBtn                = new GameObject[5];
    public GameObject[]     m_goTabEach                 = new GameObject[4];

    /// <summary>
    /// Tab backgrounds, indexed like eUIState. The selected tab gets the Enable sprite and depth 1
    /// so it draws above the others at -1. Only the first three m_aTabInfo entries are switched by
    /// UpdateUI_Tab.
    /// </summary>
    public UISprite[]       m_aTabImg                   = new UISprite[4];
    public GameObject[]     m_aTabInfo                  = new GameObject[4];

    /// <summary>
    /// Skill rows, filled in order by UpdateUI_Skill with the valid non-special skills. Rows past
    /// the last filled one are hidden, so row index and skill slot index differ whenever a slot is
    /// skipped.
    /// </summary>
    public CpUI_SkillSlot[] m_cpSkill                   = new CpUI_SkillSlot[5];
    /// <summary>
    /// Chain rows, one per entry of the unit's strChainCode. Rows with no chain table entry, and
    /// rows past the code count, are hidden.
    /// </summary>
    public CpUI_ChainSlot[] m_cpChain                   = new CpUI_ChainSlot[5];
    public GameObject       m_goChain;

    /// <summary>
    /// Per-instance accumulator indexed by eContEff. UpdateUI_ListCheeckAndSetContEff marks which
    /// entries may be shown, and UpdateUI_AbilitySetContEffectData sums contributions into them
    /// during one stats refresh.
    /// </summary>
    public EffectUIData[]   m_effectUIdata              = new EffectUIData[(int)eContEff.CNT];

    public GameObject       m_goChainHelp               = null;

    /// <summary>
    /// One option effect's running display state. ContEff equals its own index for effects that may
    /// be shown and stays CNT for effects that are filtered out. Addvalue and Multivalue are sums,
    /// and bAddValue picks which one is printed. bFirst is set once the effect is in
    /// m_OpUICodeList. bCount false means the effect is shown as a fixed 1 instead of a sum.
    /// </summary>
    public struct EffectUIData
    {
        public      eContEff    ContEff;
        public      float       Addvalue;
        public      float       Multivalue;
        public      bool        bAddValue;

        public      bool        bFirst;
        public      bool        bCount;
    }

    /// <summary>
    /// Counts how many equipped items belong to one set table, so that
    /// UpdateUI_SetContEffUIFromItemOp can grant the set bonuses for that many pieces.
    /// </summary>
    public struct SetItemCheeckData
    {
        public      SetItemData    SetTbl;
        public      byte           SetCount;
    }

    /// <summary>
    /// Vertical scale given to m_usFrameLine on the Skill tab; the Ability tab uses m_fAbilitySize
    /// (462) instead.
    /// </summary>
    private float m_fDefaultSize        = 526;
    private float m_fAbilitySize        = 462;
    /// <summary>
    /// Step and offset used only by Set_AbilityDescPos: each entry moves down 40, or 80 when it has
    /// a breakdown, and the value label sits 16 above its title.
    /// </summary>
    private float m_fSizePos            = -40;
    private float m_fValueLabelPos      = 16;

    /// <summary>
    /// The one panel instance, created by LoadRes. Every static method reads through it, and most
    /// of them assume it is set.
    /// </summary>
    private static CpUI_UnitProfile m_This = null;

    /// <summary>
    /// Currently selected tab. It is static and Show does not reset it, so reopening the panel
    /// returns to the last tab unless Check_Tutorial or UpdateUI_Tab changes it.
    /// </summary>
    public static CpUI_UnitProfile.eUIState m_eUIState;
    public static CpUI_UnitProfile.eType    m_eType;
    /// <summary>
    /// Vertical spacing of stats rows: row i is placed at 48 * i, so the first option row (index
    /// 13) sits at 624.
    /// </summary>
    public static float                     m_fHeight           = 48;


    /// <summary>
    /// Option effects in the order they were first met during one stats refresh. Entry i is drawn
    /// in m_Ability[13 + i], and m_OpCount is the number of entries in use. Init_EffectUIData
    /// resets the count after each refresh.
    /// </summary>
    public static eContEff[]    m_OpUICodeList      = new eContEff[50];
    public static ushort                    m_OpCount;


    /// <summary>
    /// Set to true once UpdateUI_ListCheeckAndSetContEff has filled m_effectUIdata for this
    /// instance.
    /// </summary>
    private bool                            m_bCheeckShowOptionList     = false;

    /// <summary>
    /// Scratch table for set counting, with room for two distinct sets. A third distinct set on one
    /// unit is not counted.
    /// </summary>
    private static SetItemCheeckData[]      setItemCheeck               = new SetItemCheeckData[2];



    public void     Init()
    {

    }

    /// <summary>
    /// Creates the panel from the "UnitProfile" prefab in the UI asset bundle and stores its
    /// component in m_This. If the component is missing it logs and returns with m_This still null.
    /// Otherwise it parents the object under UIMgr.UIClipping, resets its local placement, adjusts
    /// the UI size and leaves it inactive for Show to turn on.
    /// </summary>
    public static void LoadRes()
    {
        GameObject aObj = ResourceMgr.Instantiate("UI", "UnitProfile", eLoadType.AssetBundle);
        m_This = aObj.GetComponent<CpUI_UnitProfile>();

        if (m_This == null)
        {
            CpDebug.Log("UnitProfile is Nothing. Prefabs/UI/UnitProfile");
            return;
        }

        m_This.Init();
        
        // The parent is set first because the localPosition and localScale that follow are
        // measured against that new parent.
        aObj.transform.parent        = UIMgr.UIClipping.transform;
        aObj.transform.localPosition = Vector3.zero;
        aObj.transform.localScale    = Vector3.one;

        UIMgr.AdjustUISize(aObj);

        // Starts hidden. UpdateUI does nothing while the object is inactive, so Show must activate
        // it before redrawing.
        m_This.gameObject.SetActive(false);
    }


    /// <summary>
    /// Hides or shows the shared panel and returns it, or null when hidden or refused. On show,
    /// unitInfo is checked only for null; the data drawn comes from UnitProfile.m_UnitInfo, so that
    /// must already hold the unit. nUIState chooses the layout mode, not the tab.
    /// </summary>
    public static CpUI_UnitProfile      Show(bool bShow = true, CUnitInfo unitInfo = null, bool bDestroyImmediately = false, int nUIState = 0)
    {
        if (!bShow)
        {
            if (m_This == null)
            {
                return null;
            }

            // Hiding also resets the layer, position and backgrounds, so the next Default open
            // does not inherit a Book or Chatting layout.
            m_This.gameObject.SetActive(false);
            UpdateUI_State_Reset();
            return null;
        }
        else
        {
            if (unitInfo == null)
            {
                return null;
            }

            // First use creates the panel lazily; later calls reuse the same instance.
            if (m_This == null)
            {
                LoadRes();
            }

            // Cast without a range check: 0 gives Default, 1 Book, 2 Chatting, and any other value
            // matches none of UpdateUI's cases, so it draws like Default.
            m_eType = (eType)nUIState;

            // Activation must come before UpdateUI, which returns early on an inactive object.
            m_This.gameObject.SetActive(true);
            UpdateUI();
            
            m_This.Check_Tutorial();
        }

        return m_This;
    }

    /// <summary>
    /// Starts the next tutorial step when its two earlier steps are done. If Skill_Upgrade_2 is not
    /// yet done, it may force the Skill tab and redraw before starting that step. The
    /// Upgrade_Unit_2 branch is reached only after Skill_Upgrade_2 counts as done.
    /// </summary>
    void Check_Tutorial()
    {

        if (Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_2) == false)
        {
            if (Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_0) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Skill_Upgrade_1) == true)
            {
                // Forces the Skill tab for the tutorial. UpdateUI is called again because Show has
                // already drawn the previously selected tab.
                m_eUIState = eUIState.Skill;


                UpdateUI();

                Tutorial.StartTutorial(eTutorial_0.Skill_Upgrade_2);

                return;
            }
        }
        else if (Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_2) == false)
        {
            if (Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_0) == true &&
                Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_1) == true)
            {
                Tutorial.StartTutorial(eTutorial_0.Upgrade_Unit_2);
                return;
            }
        }
    }




    /// <summary>
    /// Writes the localized tab names and the titles of the 13 fixed stats rows. The title order
    /// must match the value order in UpdateUI_Ability and the icons in UpdateUI_AbilityIcon, and
    /// m_Ability needs at least 13 entries.
    /// </summary>
    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_KW_Tab_0, KW.Get("STR_SKILL"));
        Utility.SetTextWithFont(m_KW_Tab_1, KW.Get("STR_MSG_UNITINVEN_17"));
        Utility.SetTextWithFont(m_KW_Tab_2, KW.Get("STR_STORY"));
        Utility.SetTextWithFont(m_KW_Tab_3, KW.Get("STR_CHAIN_00"));


        int nCount = 0;

        Utility.SetTextWithFont(m_Ability[nCount++].ul_title, KW.Get("STR_STRENGTH"));
        Utility.SetTextWithFont(m_Ability[nCount++].ul_title, KW.Get("STR_DEXTERITY"));
        Utility.SetTextWithFont(m_Ability[nCount++].ul_title, KW.Get("STR_INTELLIGENCE"));
        Utility.SetTextWithFont(m_Ability[nCount++].ul_title, KW.Get("STR_ATTACK"));
        Utility.SetTextWithFont(m_Ability[nCount++].ul_title, KW.Get("STR_AP"));
        Utility.SetTextWithFont(m_Ability[nCount++].ul_title, KW.Get("STR_PHYDEFENCE"));
        Utility.SetTextWithFont(m_Ability[nCount++].ul_title, KW.Get("STR_MAGDEFENCE"));
        Utility.SetTextWithFont(m_Ability[nCount++].ul_title, KW.Get("STR_HEALTH"));
        Utility.SetTextWithFont(m_Ability[nCount++].ul_title, KW.Get("STR_ATKDIST"));
        Utility.SetTextWithFont(m_Ability[nCount++].ul_title, KW.Get("STR_ATTACKSPEED"));
        Utility.SetTextWithFont(m_Ability[nCount++].ul_title, KW.Get("STR_HITRATE"));
        Utility.SetTextWithFont(m_Ability[nCount++].ul_title, KW.Get("STR_DODGERATE"));
        Utility.SetTextWithFont(m_Ability[nCount++].ul_title, KW.Get("STR_CRITICALRATE"));
    }


    /// <summary>
    /// Full redraw of the shared panel. It does nothing if the panel is not loaded or is inactive.
    /// </summary>
    public static void      UpdateUI()
    {
        if (m_This == null) return;
        if (!m_This.gameObject.activeSelf) return;

        m_This.UpdateUI_KW();
        // Runs before UpdateUI_Panel because it may switch m_eUIState from Chain to Skill, and the
        // panel must be drawn for the final tab.
        UpdateUI_Tab();
        UpdateUI_Panel();

        UpdateUI_ToggleMenu();
        UpdateUI_SkillAlram();

        // Runs after the panels are rebuilt; UpdateUI_SkillUp registers its effect objects with
        // CpGarbageEfx.
        CpGarbageEfx.AllDestroy();

        // The Book and Chatting layouts run last so their overrides win over what UpdateUI_Panel
        // just set.
        switch (m_eType)
        {
            case eType.Default:
                break;

            case eType.Book:
                UpdateUI_BookProfile();
                break;

            case eType.Chatting:
                UpdateUI_ChattingProfile();
                break;
        }
    }

    /// <summary>
    /// Shows the alarm when Get_SkillUpEnable finds at least one skill that can level up. Book and
    /// Chatting always hide it afterwards.
    /// </summary>
    public static void      UpdateUI_SkillAlram()
    {
        if (m_This == null) return;

        // 기본
        m_This.m_usSkillAlram.gameObject.SetActive(Get_SkillUpEnable());

        if (m_eType == eType.Book || m_eType == eType.Chatting)
        {
            m_This.m_usSkillAlram.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the state of the stats breakdown toggle. DB.Load_StatInfo picks both the sprite and
    /// the label color tag, and UpdateUI_Ability reads the same flag to decide whether breakdowns
    /// are shown.
    /// </summary>
    public static void      UpdateUI_ToggleMenu()
    {
        if (m_This == null) return;
        
        if (DB.Load_StatInfo())
        {
            m_This.m_usDescBtn.spriteName = "ChkBtn_RN_01_Enable";            
            Utility.SetTextWithFont(m_This.m_ulDescBtn, "[FFBA00]" + KW.Get("STR_MSG_UNITINVEN_18"));
        }
        else
        {
            m_This.m_usDescBtn.spriteName = "ChkBtn_RN_01_Disable";            
            Utility.SetTextWithFont(m_This.m_ulDescBtn, "[597EA5]" + KW.Get("STR_MSG_UNITINVEN_18"));
        }
    }

    /// <summary>
    /// Shows exactly one of the four draggable panels for m_eUIState and fills it. It has no null
    /// check on m_This, so it needs the panel to be loaded; UpdateUI checks that before calling it.
    /// Story and Chain hide the frame line, while Skill and Ability set its vertical scale to 526
    /// and 462.
    /// </summary>
    public static void      UpdateUI_Panel()
    {
        switch (m_eUIState)
        {
            case eUIState.Skill:
                {
                    m_This.m_udpSkill.gameObject.SetActive(true);
                    m_This.m_udpAbility.gameObject.SetActive(false);
                    m_This.m_udpStory.gameObject.SetActive(false);
                    m_This.m_udpChain.gameObject.SetActive(false);

                    m_This.m_goAbilityInfo.SetActive(false);
                    m_This.m_goStoryIcon.SetActive(false);

                    Vector3 scale = m_This.m_usFrameLine.transform.localScale;
                    scale.y = m_This.m_fDefaultSize;

                    m_This.m_usFrameLine.transform.localScale = scale;
                    m_This.m_usFrameLine.gameObject.SetActive(true);

                    // The slots are filled and shown before the panel's spring is disabled and its
                    // position reset.
                    m_This.UpdateUI_Skill();

					m_This.m_udpSkill.DisableSpring();

                    // Book and Chatting keep the current scroll position; the Default mode scrolls
                    // the skill list back to its reset position on each redraw.
                    if (m_eType != eType.Book && m_eType != eType.Chatting)
                    {
                        m_This.m_udpSkill.ResetPosition();
                    }

                    m_This.m_usStoryBG.gameObject.SetActive(false);
                }
                break;

            case eUIState.Ability:
                {
                    m_This.m_udpSkill.gameObject.SetActive(false);
                    m_This.m_udpAbility.gameObject.SetActive(true);
                    m_This.m_udpStory.gameObject.SetActive(false);
                    m_This.m_udpChain.gameObject.SetActive(false);

                    m_This.m_goAbilityInfo.SetActive(true);
                    m_This.m_goStoryIcon.SetActive(false);

                    Vector3 scale = m_This.m_usFrameLine.transform.localScale;
                    scale.y = m_This.m_fAbilitySize;

                    m_This.m_usFrameLine.transform.localScale = scale;
                    m_This.m_usFrameLine.gameObject.SetActive(true);

                    m_This.m_usStoryBG.gameObject.SetActive(false);
                    // The stats are recomputed from UnitProfile.m_UnitInfo on every switch to this
                    // tab.
                    m_This.UpdateUI_Ability(UnitProfile.m_UnitInfo);
                }
                break;

            case eUIState.Story:
                {
                    m_This.m_udpSkill.gameObject.SetActive(false);
                    m_This.m_udpAbility.gameObject.SetActive(false);
                    m_This.m_udpStory.gameObject.SetActive(true);
                    m_This.m_udpChain.gameObject.SetActive(false);

                    m_This.m_goAbilityInfo.SetActive(false);
                    m_This.m_goStoryIcon.SetActive(true);

                    m_This.m_usFrameLine.gameObject.SetActive(false);
                    m_This.m_usStoryBG.gameObject.SetActive(true);
                    m_This.UpdateUI_Story(UnitProfile.m_UnitInfo);
                }
                break;
            case eUIState.Chain:
                {
                    m_This.m_udpSkill.gameObject.SetActive(false);
                    m_This.m_udpAbility.gameObject.SetActive(false);
                    m_This.m_udpStory.gameObject.SetActive(false);
                    m_This.m_udpChain.gameObject.SetActive(true);

                    m_This.m_goAbilityInfo.SetActive(false);
                    m_This.m_goStoryIcon.SetActive(false);

                    m_This.m_usFrameLine.gameObject.SetActive(false);
                    m_This.m_usStoryBG.gameObject.SetActive(false);
                    m_This.UpdateUI_Chain(UnitProfile.m_UnitInfo);
                }
                break;


                
            default:
                break;
        }
    }

    /// <summary>
    /// Highlights the header for m_eUIState: the Enable sprite, depth 1 and gold text (1, 0.72, 0)
    /// for the selected tab, and the Disable sprite, depth -1 and gray text for the rest. The chain
    /// help object is visible only on the Chain tab. Afterwards it hides the chain tab when the
    /// unit has no real chain codes, and falls back to the Skill tab if Chain was selected.
    /// </summary>
    public static void      UpdateUI_Tab()
    {
        switch (m_eUIState)
        {
            case eUIState.Skill:
                {
                    m_This.m_aTabImg[0].spriteName = "Btn_RN_Tab01_Enable";
                    m_This.m_aTabImg[1].spriteName = "Btn_RN_Tab01_Disable";
                    m_This.m_aTabImg[2].spriteName = "Btn_RN_Tab01_Disable";
                    m_This.m_aTabImg[3].spriteName = "Btn_RN_Tab01_Disable";

                    m_This.m_aTabImg[0].depth = 1;
                    m_This.m_aTabImg[1].depth = -1;
                    m_This.m_aTabImg[2].depth = -1;
                    m_This.m_aTabImg[3].depth = -1;

                    m_This.m_KW_Tab_0.color = new Color(1, 0.72f, 0);
                    m_This.m_KW_Tab_1.color = new Color(0.45f, 0.48f, 0.52f);
                    m_This.m_KW_Tab_2.color = new Color(0.45f, 0.48f, 0.52f);
                    m_This.m_KW_Tab_3.color = new Color(0.45f, 0.48f, 0.52f);

                    m_This.m_aTabInfo[0].SetActive(true);
                    m_This.m_aTabInfo[1].SetActive(false);
                    m_This.m_aTabInfo[2].SetActive(false);

                    m_This.m_goChainHelp.gameObject.SetActive(false);
                }
                break;

            case eUIState.Ability:
                {
                    m_This.m_aTabImg[0].spriteName = "Btn_RN_Tab01_Disable";
                    m_This.m_aTabImg[1].spriteName = "Btn_RN_Tab01_Enable";
                    m_This.m_aTabImg[2].spriteName = "Btn_RN_Tab01_Disable";
                    m_This.m_aTabImg[3].spriteName = "Btn_RN_Tab01_Disable";

                    m_This.m_aTabImg[0].depth = -1;
                    m_This.m_aTabImg[1].depth = 1;
                    m_This.m_aTabImg[2].depth = -1;
                    m_This.m_aTabImg[3].depth = -1;

                    m_This.m_KW_Tab_0.color = new Color(0.45f, 0.48f, 0.52f);
                    m_This.m_KW_Tab_1.color = new Color(1, 0.72f, 0);
                    m_This.m_KW_Tab_2.color = new Color(0.45f, 0.48f, 0.52f);
                    m_This.m_KW_Tab_3.color = new Color(0.45f, 0.48f, 0.52f);

                    m_This.m_aTabInfo[0].SetActive(false);
                    m_This.m_aTabInfo[1].SetActive(true);
                    m_This.m_aTabInfo[2].SetActive(false);

                    m_This.m_goChainHelp.gameObject.SetActive(false);
                }
                break;

            case eUIState.Story:
                {
                    m_This.m_aTabImg[0].spriteName = "Btn_RN_Tab01_Disable";
                    m_This.m_aTabImg[1].spriteName = "Btn_RN_Tab01_Disable";
                    m_This.m_aTabImg[2].spriteName = "Btn_RN_Tab01_Enable";
                    m_This.m_aTabImg[3].spriteName = "Btn_RN_Tab01_Disable";

                    m_This.m_aTabImg[0].depth = -1;
                    m_This.m_aTabImg[1].depth = -1;
                    m_This.m_aTabImg[2].depth = 1;
                    m_This.m_aTabImg[3].depth = -1;

                    m_This.m_KW_Tab_0.color = new Color(0.45f, 0.48f, 0.52f);
                    m_This.m_KW_Tab_1.color = new Color(0.45f, 0.48f, 0.52f);
                    m_This.m_KW_Tab_2.color = new Color(1, 0.72f, 0);
                    m_This.m_KW_Tab_3.color = new Color(0.45f, 0.48f, 0.52f);

                    m_This.m_aTabInfo[0].SetActive(false);
                    m_This.m_aTabInfo[1].SetActive(false);
                    m_This.m_aTabInfo[2].SetActive(true);

                    m_This.m_goChainHelp.gameObject.SetActive(false);
                }
                break;
                
            case eUIState.Chain:
                {
                    m_This.m_aTabImg[0].spriteName = "Btn_RN_Tab01_Disable";
                    m_This.m_aTabImg[1].spriteName = "Btn_RN_Tab01_Disable";
                    m_This.m_aTabImg[2].spriteName = "Btn_RN_Tab01_Disable";
                    m_This.m_aTabImg[3].spriteName = "Btn_RN_Tab01_Enable";

                    m_This.m_aTabImg[0].depth = -1;
                    m_This.m_aTabImg[1].depth = -1;
                    m_This.m_aTabImg[2].depth = -1;
                    m_This.m_aTabImg[3].depth = 1;

                    m_This.m_KW_Tab_0.color = new Color(0.45f, 0.48f, 0.52f);
                    m_This.m_KW_Tab_1.color = new Color(0.45f, 0.48f, 0.52f);
                    m_This.m_KW_Tab_2.color = new Color(0.45f, 0.48f, 0.52f);
                    m_This.m_KW_Tab_3.color = new Color(1, 0.72f, 0);

                    m_This.m_goChainHelp.gameObject.SetActive(true);
                }
                break;

            default:
                break;
        }

        //--------------
        // Chain
        //--------------
        m_This.m_goTabEach[3].gameObject.SetActive(true);

        // Counts "-1" codes. The tab is hidden only when every code is "-1": {"-1","-1"} gives 2
        // of 2 and hides it, {"C1","-1"} gives 1 of 2 and keeps it. An empty code array also gives
        // 0 of 0 and hides it.
        int nUnitChainCodeChk = 0;
        for (int i = 0; i < UnitProfile.m_UnitInfo.tbl.strChainCode.Length; i++)
        {
            if (UnitProfile.m_UnitInfo.tbl.strChainCode[i] == "-1")
                nUnitChainCodeChk++;
        }

        if (nUnitChainCodeChk == UnitProfile.m_UnitInfo.tbl.strChainCode.Length)
        {
            m_This.m_goTabEach[3].gameObject.SetActive(false);


            // Chain is no longer reachable, so the selection moves to Skill. The recursive call
            // then redraws every header for Skill and ends after one level, because the state is
            // no longer Chain.
            if (m_eUIState == eUIState.Chain)
            {
                m_eUIState = eUIState.Skill;

                m_This.m_aTabImg[0].spriteName = "Btn_RN_Tab01_Enable";
                m_This.m_aTabImg[0].depth = 1;

                m_This.m_KW_Tab_0.color = new Color(1, 0.72f, 0);

                m_This.m_goChainHelp.gameObject.SetActive(false);

                UpdateUI_Tab();
            }
            return;
        }
    }


    /// <summary>
    /// Plays the skill-up effect on the row that shows skill slot nSkillIdx. The row is found by
    /// counting valid non-special slots before nSkillIdx, the same walk UpdateUI_Skill uses to fill
    /// rows. For example, with slots 0 and 1 valid, slot 2 invalid and nSkillIdx 3, the count is 2
    /// and the effect lands on m_cpSkill[2].
    /// </summary>
    public void UpdateUI_SkillUp(int nSkillIdx)
    {
        if (UnitProfile.m_UnitInfo == null || !UnitProfile.m_UnitInfo.IsValid())
        {
            return;
        }

        if (m_goSkillUp_Efx == null) return;

        // If nSkillIdx is never matched (skipped or invalid), the loop runs to the end and
        // nSkillCount equals the number of valid non-special slots.
        int nSkillCount = 0;
        for (int nSkill = 0; nSkill < (int)eSkillSlot.CNT; nSkill++)
        {
            if (nSkill == (int)eSkillSlot.SKILL_SPECIAL_0) continue;

            if (!UnitProfile.m_UnitInfo.aSkill[nSkill].IsValid()) continue;

            if (nSkill == nSkillIdx)
            {
                break;
            }

            nSkillCount++;
        }

        if (nSkillCount >= m_cpSkill.Length)
        {
            return;
        }

        if (m_cpSkill[nSkillCount] == null)
        {
            return;
        }

        // The copy is parented to the row at its local origin and unit scale, and registered with
        // CpGarbageEfx so the next UpdateUI clears it.
        GameObject goEfx = Instantiate(m_goSkillUp_Efx) as GameObject;

        goEfx.transform.parent          = m_cpSkill[nSkillCount].transform;
        goEfx.transform.localPosition   = Vector3.zero;
        goEfx.transform.localScale      = Vector3.one;

        CpGarbageEfx.Add(goEfx, CpGarbageEfx.eType.Normal);
    }

    /// <summary>
    /// Returns true as soon as one valid non-special skill has a nonzero nSkillUpLvAdjust and
    /// passes SkillSys.CanSkillLvUp. It returns false when the panel is not loaded. The unit is
    /// read from UnitProfile.m_UnitInfo, which must be set.
    /// </summary>
    public static bool          Get_SkillUpEnable()
    {
        // 스킬에 대한 정보는 알고 있으므로 그냥 다 세팅함.
        bool    bRet        = false;

        if (m_This == null) return bRet;

        for (int nSkill = 0; nSkill < (int)eSkillSlot.CNT; nSkill++)
        {
            if (nSkill == (int)eSkillSlot.SKILL_SPECIAL_0) continue;

            if (!UnitProfile.m_UnitInfo.aSkill[nSkill].IsValid()) continue;

            // A zero adjust marks a skill that never levels, so it cannot raise the alarm.
            if (UnitProfile.m_UnitInfo.aSkill[nSkill].tbl.nSkillUpLvAdjust == 0) continue;

            if (!SkillSys.CanSkillLvUp(UnitProfile.m_UnitInfo, nSkill)) continue;

            bRet = true;
            break;
        }

        return bRet;
    }

    /// <summary>
    /// Fills one row per valid non-special skill slot, in slot order, with icon, type label, name
    /// and level, description and upgrade controls, then hides the unused rows. Slots below 2 are
    /// labelled "Active n", SKILL_AIRCRAFT_0 is "Special", and the rest are "Passive n", each
    /// counter starting at 1. For example, valid slots 0, 1 and two passives give Active 1, Active
    /// 2, Passive 1, Passive 2.
    /// </summary>
    public void UpdateUI_Skill()
    {
        if (UnitProfile.m_UnitInfo == null || !UnitProfile.m_UnitInfo.IsValid())
        {            
            return;
        }

        int nTypeCnt_Active     = 1;
        int nTypeCnt_Passive    = 1;
        int nSkillCount         = 0;
        for (int nSkill = 0; nSkill < (int)eSkillSlot.CNT; nSkill++)
        {
            if (nSkill == (int)eSkillSlot.SKILL_SPECIAL_0) continue;

            if (!UnitProfile.m_UnitInfo.aSkill[nSkill].IsValid()) continue;
            
            CSkillData      pSkillData      = UnitProfile.m_UnitInfo.aSkill[nSkill].tbl;
            byte            nSkillLevel     = (byte)UnitProfile.m_UnitInfo.GetSkillLevel(nSkill);

            string strTex = "UITexture_Icon_Skill";
            CpTweenCmd.Texture(m_cpSkill[nSkillCount].m_utSkillIcon.gameObject, strTex, pSkillData.icon, 0, false);

            if (nSkill < 2)
            {
                Utility.SetTextWithFont(m_cpSkill[nSkillCount].m_ulSkillType, "Active " + nTypeCnt_Active, true, true);
                ++nTypeCnt_Active;
            }
            else if(nSkill == (int)eSkillSlot.SKILL_AIRCRAFT_0)
            {

                Utility.SetTextWithFont(m_cpSkill[nSkillCount].m_ulSkillType, "Special", true, true);
            }
            else
            { 
                Utility.SetTextWithFont(m_cpSkill[nSkillCount].m_ulSkillType, "Passive " + nTypeCnt_Passive, true, true);
                ++nTypeCnt_Passive;
            }
            int nSkillLvMax = SkillSys.GetSkillLvMax(nSkill, UnitProfile.m_UnitInfo);

            // The name shows the current level while it is below SkillSys.GetSkillLvMax, and
            // "Lv.MAX" once it reaches it.
            if (nSkillLevel < nSkillLvMax)
            {
                Utility.SetTextWithFont(m_cpSkill[nSkillCount].m_ulSkillName, pSkillData.aName[(int)Main.m_eLanguage] + " Lv." + nSkillLevel, true, true);
            }
            else
            {
                Utility.SetTextWithFont(m_cpSkill[nSkillCount].m_ulSkillName, pSkillData.aName[(int)Main.m_eLanguage] + " Lv.MAX" , true, true);
            }

            string strDesc_1 = string.Empty;

            switch ((eStageType)pSkillData.nContents)
            {
                case eStageType.Normal:
                    strDesc_1 = "STR_MSG_SKILL_00";
                    break;
                case eStageType.Labyrinth:
                    strDesc_1 = "STR_MSG_SKILL_01";
                    break;
                case eStageType.Raid:
                    strDesc_1 = "STR_MSG_SKILL_02";
                    break;
                case eStageType.Wanted:
                    strDesc_1 = "STR_MSG_SKILL_03";
                    break;
                case eStageType.BattleArena:
                    strDesc_1 = "STR_MSG_SKILL_04";
                    break;
                case eStageType.TrialTower:
                    strDesc_1 = "STR_MSG_SKILL_05";
                    break;
                case eStageType.GuildRaid:
                    strDesc_1 = "STR_MSG_SKILL_06";
                    break;
                case eStageType.Tutorial:
                    strDesc_1 = "STR_MSG_SKILL_07";
                    break;
                case eStageType.GuildWar:
                    strDesc_1 = "STR_MSG_SKILL_08";
                    break;
                case eStageType.HallOfHeroes:
                    strDesc_1 = "STR_MSG_SKILL_09";
                    break;
                case eStageType.EndlessDungeon:
                    strDesc_1 = "STR_MSG_SKILL_10";
                    break;
                case eStageType.EventDungeon:
                    strDesc_1 = "STR_MSG_SKILL_11";
                    break;
                case eStageType.DefenseDungeon:
                    strDesc_1 = "STR_MSG_SKILL_11";
                    break;
                default:
                    strDesc_1 = "STR_MSG_SKILL";
                    break;

            }

            // Book and Chatting put the level before the name and write the label text directly,
            // replacing the text set above. A skill with zero nSkillUpLvAdjust is always shown as
            // MAX there.
            if (m_eType == eType.Book || m_eType == eType.Chatting)
            {
                int nLv = SkillSys.GetSkillLvMax(nSkill, UnitProfile.m_UnitInfo);

                if (pSkillData.nSkillUpLvAdjust == 0)
                {
                    m_cpSkill[nSkillCount].m_ulSkillName.text = "Lv.MAX " + pSkillData.aName[(int)Main.m_eLanguage];
                }
                else
                {
                    if (nSkillLevel < nLv)
                    {
                        m_cpSkill[nSkillCount].m_ulSkillName.text = "Lv." + nSkillLevel + " " + pSkillData.aName[(int)Main.m_eLanguage];
                    }
                    else
                    {
                        m_cpSkill[nSkillCount].m_ulSkillName.text = "Lv.MAX " + pSkillData.aName[(int)Main.m_eLanguage];
                    }
                }

                // Stored level times the per-level adjust, compared with the level cap to tell
                // "below cap but blocked" from "at cap".
                int nSkillAdjust    = UnitProfile.m_UnitInfo.data.aSkillLevel[nSkill] * pSkillData.nSkillUpLvAdjust;
                int nSkillMaxAdjust = SkillSys.GetSkillLvMax(nSkill, UnitProfile.m_UnitInfo);

                if (pSkillData.nSkillUpLvAdjust == 0)
                {
                    m_cpSkill[nSkillCount].m_usSkillLevelUp.spriteName = "Img_Book_Plus_Off";
                }
                else
                {
                    // The plus mark is dimmed when the skill never levels, or when it cannot level
                    // now yet is still below the cap; otherwise it is lit.
                    if (!SkillSys.CanSkillLvUp(UnitProfile.m_UnitInfo, nSkill) && nSkillAdjust < nSkillMaxAdjust)
                    {
                        m_cpSkill[nSkillCount].m_usSkillLevelUp.spriteName = "Img_Book_Plus_Off";
                    }
                    else
                    {
                        m_cpSkill[nSkillCount].m_usSkillLevelUp.spriteName = "Img_Book_Plus";
                    }
                }
            }

            Utility.SetTextWithFont(m_cpSkill[nSkillCount].m_ulSkillDesc, SkillSys.GetSkillDescription(UnitProfile.m_UnitInfo, UnitProfile.m_UnitInfo.aSkill[nSkill].tbl, nSkillLevel), true, true);

            m_cpSkill[nSkillCount].gameObject.SetActive(true);







            // The upgrade controls take the first matching case in order: blocked but below cap
            // (gray button, required unit level, cost); adjust zero or at cap (gray button, MAX);
            // otherwise an active plus button with its cost.
            int nAdjust     = UnitProfile.m_UnitInfo.data.aSkillLevel[nSkill] * pSkillData.nSkillUpLvAdjust;
            int nLvMax      = SkillSys.GetSkillLvMax(nSkill, UnitProfile.m_UnitInfo);


            if (!SkillSys.CanSkillLvUp(UnitProfile.m_UnitInfo, nSkill) && nAdjust < nLvMax)
            {
                // The term label shows the unit level needed for the next skill level, scaled
                // larger than the MAX text used below.
                int nNeedUnitLv = SkillSys.NeedUnitLvForNextSkillLvUp(UnitProfile.m_UnitInfo, nSkill);

                m_cpSkill[nSkillCount].m_goSkillEnable.SetActive(true);

                m_cpSkill[nSkillCount].m_usGold.gameObject.SetActive(true);
                m_cpSkill[nSkillCount].m_ulCostValue.gameObject.SetActive(true);
                
                m_cpSkill[nSkillCount].m_usSkillBtn.spriteName = "Img_Box00_Gray";
                m_cpSkill[nSkillCount].m_usSkillBtn.GetComponent<UIButtonColor>().enabled = false;
                m_cpSkill[nSkillCount].m_goSkillDisable.SetActive(true);

                Utility.SetTextWithFont(m_cpSkill[nSkillCount].m_ulSkillTerm, "[392500]" + nNeedUnitLv);
                m_cpSkill[nSkillCount].m_ulSkillTerm.transform.localScale = new Vector3(24.0f, 26.0f, 1);

                // Cost is base gold plus level times adjust times the gold factor, truncated. For
                // example, 1000 base, level 3, adjust 2 and factor 50 give 1000 + 300 = 1300,
                // which turns red when it exceeds User.data.nMoney.
                int nCost = pSkillData.nSkillUpGold + (int)(UnitProfile.m_UnitInfo.data.aSkillLevel[nSkill] * pSkillData.nSkillUpLvAdjust * pSkillData.fSkillUpGoldAdjust);

                if (nCost > User.data.nMoney)
                {
                    Utility.SetTextWithFont(m_cpSkill[nSkillCount].m_ulCostValue, "[FF0000]" + nCost);
                }
                else
                {
                    Utility.SetTextWithFont(m_cpSkill[nSkillCount].m_ulCostValue, "[FEB41F]" + nCost);
                }
            }
            else if (nAdjust == 0 || nAdjust >= nLvMax)
            {
                m_cpSkill[nSkillCount].m_goSkillEnable.SetActive(true);

                m_cpSkill[nSkillCount].m_usGold.gameObject.SetActive(true);
                m_cpSkill[nSkillCount].m_ulCostValue.gameObject.SetActive(true);
                
                // At byUpgrade 5 the gold icon and cost are hidden for maxed skills.
                if (UnitProfile.m_UnitInfo.data.byUpgrade == 5)
                {
                    m_cpSkill[nSkillCount].m_usGold.gameObject.SetActive(false);
                    m_cpSkill[nSkillCount].m_ulCostValue.gameObject.SetActive(false);
                }

                int nCost = pSkillData.nSkillUpGold + (int)(UnitProfile.m_UnitInfo.data.aSkillLevel[nSkill] * pSkillData.nSkillUpLvAdjust * pSkillData.fSkillUpGoldAdjust);

                if (nCost > User.data.nMoney)
                {
                    Utility.SetTextWithFont(m_cpSkill[nSkillCount].m_ulCostValue, "[FF0000]" + nCost);
                }
                else
                {
                    Utility.SetTextWithFont(m_cpSkill[nSkillCount].m_ulCostValue, "[FEB41F]" + nCost);
                }

                m_cpSkill[nSkillCount].m_usSkillBtn.spriteName = "Img_Box00_Gray";
                m_cpSkill[nSkillCount].m_usSkillBtn.GetComponent<UIButtonColor>().enabled = false;
                m_cpSkill[nSkillCount].m_goSkillDisable.SetActive(true);

                Utility.SetTextWithFont(m_cpSkill[nSkillCount].m_ulSkillTerm, "[392500]MAX");
                m_cpSkill[nSkillCount].m_ulSkillTerm.transform.localScale = new Vector3(17.44f, 20.2f, 1);
            }
            else
            {
                m_cpSkill[nSkillCount].m_goSkillEnable.SetActive(true);

                m_cpSkill[nSkillCount].m_usGold.gameObject.SetActive(true);
                m_cpSkill[nSkillCount].m_ulCostValue.gameObject.SetActive(true);
                
                m_cpSkill[nSkillCount].m_usSkillBtn.spriteName = "Btn_RN_Plus";
                m_cpSkill[nSkillCount].m_usSkillBtn.GetComponent<UIButtonColor>().enabled = true;
                m_cpSkill[nSkillCount].m_goSkillDisable.SetActive(false);
                                
                int nCost = pSkillData.nSkillUpGold + (int)(UnitProfile.m_UnitInfo.data.aSkillLevel[nSkill] * pSkillData.nSkillUpLvAdjust * pSkillData.fSkillUpGoldAdjust);

                if (nCost > User.data.nMoney)
                {
                    Utility.SetTextWithFont(m_cpSkill[nSkillCount].m_ulCostValue, "[FF0000]" + nCost);
                }
                else
                {
                    Utility.SetTextWithFont(m_cpSkill[nSkillCount].m_ulCostValue, "[FEB41F]" + nCost);
                }
            }

            nSkillCount++;
        }   


        // Rows from the last filled index up to 5 are hidden, so a unit with three visible skills
        // hides rows 3 and 4.
        if (nSkillCount < 5)
        {
            for (int i = nSkillCount; i < 5; i++)
            {
                m_cpSkill[i].gameObject.SetActive(false);
            }
        }


        // The Book mode hides the enable and disable overlays on every row, including hidden ones;
        // UpdateUI_State_Reset turns them back on.
        if (m_eType == eType.Book)
        {
            for (int i = 0; i < m_This.m_cpSkill.Length; i++)
            {
                m_This.m_cpSkill[i].m_goSkillDisable.gameObject.SetActive(false);
                m_This.m_cpSkill[i].m_goSkillEnable.gameObject.SetActive(false);
            }
        }
    }



    /// <summary>
    /// Adds one option effect to the per-effect sums for the current stats refresh. Effects out of
    /// range, or still marked CNT because UpdateUI_ListCheeckAndSetContEff did not list them, are
    /// dropped, so that method must run first. The first hit of an effect appends it to
    /// m_OpUICodeList and zeroes its sums.
    /// </summary>
    public void UpdateUI_AbilitySetContEffectData(CONT_EFFECT contEffect)
    {
        if ((int)contEffect.eEffect < 0 || (int)contEffect.eEffect >= (int)eContEff.CNT)
        {
            return;
        }

        if ((int)m_effectUIdata[(int)contEffect.eEffect].ContEff >= (int)eContEff.CNT)
        {
            return;
        }

        int nIndex = (int)contEffect.eEffect;

        if (!m_effectUIdata[(int)contEffect.eEffect].bFirst)
        {
            m_OpUICodeList[m_OpCount++] = contEffect.eEffect;

            m_effectUIdata[nIndex].bFirst = true;
            m_effectUIdata[nIndex].Addvalue = 0.0f;
            m_effectUIdata[nIndex].Multivalue = 0.0f;
        }


        // Effects with bCount false are shown as a fixed 1, however many sources grant them.
        if (!m_effectUIdata[(int)contEffect.eEffect].bCount)
        {// 횟수로 표시하는 옵션은 무조건 1로.
            m_effectUIdata[nIndex].bAddValue = true;
            m_effectUIdata[nIndex].Addvalue = 1.0f;
            return;
        }

        // A nonzero add value switches the display to additive and a nonzero multiply value
        // switches it to percent, so the last such contribution decides. For example, +5 add then
        // +0.1 multiply shows 10.0%; a later +3 add would switch back and show 8.
        if (contEffect.fAddValue != 0.0f)
        {
            m_effectUIdata[nIndex].bAddValue = true;
            m_effectUIdata[nIndex].Addvalue += contEffect.fAddValue;
        }

        if (contEffect.fMultiValue != 0.0f)
        {
            m_effectUIdata[nIndex].bAddValue = false;
            m_effectUIdata[nIndex].Multivalue += contEffect.fMultiValue;
        }
    }

    /// <summary>
    /// Sets the fixed icons of the 13 stats rows, then names each option row's icon "Icon_" plus
    /// its enum name, such as Icon_LifeSteal. It reads m_OpCount, so it must run before
    /// Init_EffectUIData resets it.
    /// </summary>
    public void UpdateUI_AbilityIcon()
    {
        m_Ability[0].us_icon.spriteName = "Icon_Str";
        m_Ability[1].us_icon.spriteName = "Icon_Dex";
        m_Ability[2].us_icon.spriteName = "Icon_Int";
        m_Ability[3].us_icon.spriteName = "Icon_PAttack";
        m_Ability[4].us_icon.spriteName = "Icon_MAttack";
        m_Ability[5].us_icon.spriteName = "Icon_PDefense";
        m_Ability[6].us_icon.spriteName = "Icon_MDefense";
        m_Ability[7].us_icon.spriteName = "Icon_Life";
        m_Ability[8].us_icon.spriteName = "Icon_AttackDist";
        m_Ability[9].us_icon.spriteName = "Icon_AttackSpd";
        m_Ability[10].us_icon.spriteName = "Icon_Accuracy";
        m_Ability[11].us_icon.spriteName = "Icon_Dodge";
        m_Ability[12].us_icon.spriteName = "Icon_Critical";

        // Option.
        for (int i = 0; i < m_OpCount; i++)
        {
            m_Ability[i + 13].us_icon.spriteName = "Icon_" + m_OpUICodeList[i].ToString();
        }
    }

    public void UpdateUI_ListCheeckAndSetContEff()
    {
        // This runs once per instance, the first time its table is needed; the flag lives on the
        // instance with the table, so a panel made anew by LoadRes fills its own.
        if (!m_bCheeckShowOptionList)
        {
            // Every effect starts filtered out (ContEff = CNT) and summed (bCount = true). Only
            // the effects listed below are then marked displayable, and ImmuneSkill is switched to
            // fixed-1 display.
            for (int i = 0; i < (int)eContEff.CNT; i++)
            {
                m_effectUIdata[i].ContEff = eContEff.CNT;
                m_effectUIdata[i].bCount = true;
            }
            m_effectUIdata[(int)eContEff.ImmuneSkill].bCount = false;
            m_effectUIdata[(int)eContEff.ReduceCoolTime].ContEff = eContEff.ReduceCoolTime;
            m_effectUIdata[(int)eContEff.FixedDamage].ContEff = eContEff.FixedDamage;
            m_effectUIdata[(int)eContEff.AddDmgToDefencer].ContEff = eContEff.AddDmgToDefencer;
            m_effectUIdata[(int)eContEff.AddDmgToAttacker].ContEff = eContEff.AddDmgToAttacker;
            m_effectUIdata[(int)eContEff.AddDmgToSupporter].ContEff = eContEff.AddDmgToSupporter;
            m_effectUIdata[(int)eContEff.AddDmgToMage].ContEff = eContEff.AddDmgToMage;
            m_effectUIdata[(int)eContEff.AddDmgToHuman].ContEff = eContEff.AddDmgToHuman;
            m_effectUIdata[(int)eContEff.AddDmgToEarth].ContEff = eContEff.AddDmgToEarth;
            m_effectUIdata[(int)eContEff.AddDmgToMonster].ContEff = eContEff.AddDmgToMonster;
            m_effectUIdata[(int)eContEff.AddDmgToBerkas].ContEff = eContEff.AddDmgToBerkas;
            m_effectUIdata[(int)eContEff.AddDmgToTree].ContEff = eContEff.AddDmgToTree;
            m_effectUIdata[(int)eContEff.AddDmgToFire].ContEff = eContEff.AddDmgToFire;
            m_effectUIdata[(int)eContEff.AddDmgToWater].ContEff = eContEff.AddDmgToWater;
            m_effectUIdata[(int)eContEff.AddDmgToIron].ContEff = eContEff.AddDmgToIron;
            m_effectUIdata[(int)eContEff.ReduceDmgByDefencer].ContEff = eContEff.ReduceDmgByDefencer;
            m_effectUIdata[(int)eContEff.ReduceDmgByAttacker].ContEff = eContEff.ReduceDmgByAttacker;
            m_effectUIdata[(int)eContEff.ReduceDmgBySupporter].ContEff = eContEff.ReduceDmgBySupporter;
            m_effectUIdata[(int)eContEff.ReduceDmgByMage].ContEff = eContEff.ReduceDmgByMage;
            m_effectUIdata[(int)eContEff.ReduceDmgByTree].ContEff = eContEff.ReduceDmgByTree;
            m_effectUIdata[(int)eContEff.ReduceDmgByFire].ContEff = eContEff.ReduceDmgByFire;
            m_effectUIdata[(int)eContEff.ReduceDmgByWater].ContEff = eContEff.ReduceDmgByWater;
            m_effectUIdata[(int)eContEff.ReduceDmgByEarth].ContEff = eContEff.ReduceDmgByEarth;
            m_effectUIdata[(int)eContEff.ReduceDmgByIron].ContEff = eContEff.ReduceDmgByIron;
            m_effectUIdata[(int)eContEff.ReduceDmgByHuman].ContEff = eContEff.ReduceDmgByHuman;
            m_effectUIdata[(int)eContEff.ReduceDmgByMonster].ContEff = eContEff.ReduceDmgByMonster;
            m_effectUIdata[(int)eContEff.ReduceDmgByBerkas].ContEff = eContEff.ReduceDmgByBerkas;
            m_effectUIdata[(int)eContEff.ReduceDmgByAD].ContEff = eContEff.ReduceDmgByAD;
            m_effectUIdata[(int)eContEff.ReduceDmgByAP].ContEff = eContEff.ReduceDmgByAP;
            m_effectUIdata[(int)eContEff.ReduceDmg].ContEff = eContEff.ReduceDmg;
            m_effectUIdata[(int)eContEff.RecoveryRate].ContEff = eContEff.RecoveryRate;
            m_effectUIdata[(int)eContEff.AddHeal].ContEff = eContEff.AddHeal;
            m_effectUIdata[(int)eContEff.GainGold].ContEff = eContEff.GainGold;
            m_effectUIdata[(int)eContEff.GainItem].ContEff = eContEff.GainItem;
            m_effectUIdata[(int)eContEff.GainUnitExp].ContEff = eContEff.GainUnitExp;
            m_effectUIdata[(int)eContEff.AddSpecialGage].ContEff = eContEff.AddSpecialGage;
            m_effectUIdata[(int)eContEff.AddCriDmg].ContEff = eContEff.AddCriDmg;
            m_effectUIdata[(int)eContEff.LifeSteal].ContEff = eContEff.LifeSteal;
            m_effectUIdata[(int)eContEff.AddSkillLv_Active].ContEff = eContEff.AddSkillLv_Active;
            m_effectUIdata[(int)eContEff.AddSkillLv_Passive].ContEff = eContEff.AddSkillLv_Passive;
            m_effectUIdata[(int)eContEff.AddSkillLv_All].ContEff = eContEff.AddSkillLv_All;
            m_effectUIdata[(int)eContEff.ReflectADDmg].ContEff = eContEff.ReflectADDmg;
            m_effectUIdata[(int)eContEff.ReflectAPDmg].ContEff = eContEff.ReflectAPDmg;
            m_effectUIdata[(int)eContEff.Tenacity].ContEff = eContEff.Tenacity;
            m_effectUIdata[(int)eContEff.ImmuneSkill].ContEff = eContEff.ImmuneSkill;

            m_bCheeckShowOptionList = true;
        }
    }

    /// <summary>
    /// Adds the option effects that come from anything other than equipment. A fresh copy of info
    /// with only equipment applied gives the equipment share of each effect, and that share is
    /// subtracted from each active effect in infoData before it is accumulated. Item options are
    /// already counted by UpdateUI_SetContEffUIFromItemOp, so this avoids counting them twice. For
    /// example, LifeSteal 8 in total with 5 from equipment adds 3.
    /// </summary>
    public void UpdateUI_SetContEffUISkillOp(CUnitInfo infoData, CUnitInfo info)
    {
        CUnitInfo copyInfo = new CUnitInfo();
        copyInfo.Copy(info);

        for (int i = 0; i < (int)eContEff.CNT; i++)
        {
            copyInfo.aContEffect[i].Init();
        }

        CUnit.ApplyEquip(copyInfo);

        for (int i = 0; i < infoData.aContEffect.Length; i++)
        {
            CONT_EFFECT effData = infoData.aContEffect[i];

            if (!effData.bActive)
            {
                continue;
            }
            effData.eEffect = (eContEff)i;
            effData.fAddValue -= copyInfo.aContEffect[i].fAddValue;
            effData.fMultiValue -= copyInfo.aContEffect[i].fMultiValue;
            UpdateUI_AbilitySetContEffectData(effData);
        }
    }

    /// <summary>
    /// Adds option effects read from the equipped items themselves: four base options per item, the
    /// upgrade extra options, card options, and set bonuses. Empty slots (no m_Tbl) are skipped.
    /// Set pieces are counted in the static two-slot table and granted at the end.
    /// </summary>
    public void UpdateUI_SetContEffUIFromItemOp(CUnitInfo infoData)
    {
        int nSetItemCnt = 0;
        
        for (int nIndex = 0; nIndex < (int)eEquipSlot.CNT; nIndex++)
        {
            if (infoData.equip[nIndex].m_Tbl == null)
            {
                continue;
            }

            CItem item = infoData.equip[nIndex];

            for (int i = 0; i < 4; i++)
            {
                UpdateUI_AbilitySetContEffectData(item.m_aOption[i]);
            }

            // One extra option per 5 upgrade levels, truncated: byUpgrade 5 to 9 gives 1, and 10
            // gives 2.
            int nExOptionCnt = (int)(item.m_Data.byUpgrade * 0.2);
            for (int j = 0; j < nExOptionCnt; j++)
            {
                UpdateUI_AbilitySetContEffectData(item.m_aUpExOption[j]);
            }

            for (int l = 0; l < item.m_aCard.Length; l++)
            {
                if (item.m_aCard[l] == null)
                {
                    continue;
                }

                // Cards contribute option 0 on items whose type is 0 or Ring, and option 2 on any
                // other item type.
                if ((int)item.m_Tbl.itemType == 0 || item.m_Tbl.itemType == eItemType.Ring)
                {
                    UpdateUI_AbilitySetContEffectData(item.m_aCard[l].m_aOption[0]);
                }
                else
                {
                    UpdateUI_AbilitySetContEffectData(item.m_aCard[l].m_aOption[2]);
                }
            }

            if( item.m_SetTbl != null )
            {

                bool check = false;
                // A set already seen gets one more piece; a new set takes a free slot only while
                // fewer than two sets are tracked.
                for( int i = 0; i < nSetItemCnt; i++ )
                {
                    if( setItemCheeck[i].SetTbl == item.m_SetTbl )
                    {
                        check = true;
                        setItemCheeck[i].SetCount++;
                        break;
                    }
                }

                if( !check )
                {
                    if( nSetItemCnt < 2 )
                    {
                        setItemCheeck[nSetItemCnt].SetTbl     = item.m_SetTbl;
                        setItemCheeck[nSetItemCnt++].SetCount = 1;
                    }
                }
            }
        }

        // A set with n pieces grants its first n - 1 effects, so 3 pieces give EffData[0] and
        // EffData[1], and a single piece gives nothing. Resetting SetCount leaves the table ready
        // for the next refresh, which also overwrites the entries from index 0.
        for( int i = 0; i < nSetItemCnt; i++ )
        {
            if( setItemCheeck[i].SetTbl == null )
            {
                continue;
            }
            else if( setItemCheeck[i].SetCount < 2 )
            {
                continue;
            }

            CONT_EFFECT[] SetContEffData = setItemCheeck[i].SetTbl.EffData;
            for( int j = 0; j < setItemCheeck[i].SetCount - 1; j++ )
            {
                UpdateUI_AbilitySetContEffectData( SetContEffData[j] );
            }
            setItemCheeck[i].SetCount = 0;
        }
    }

    /// <summary>
    /// Fills one stats row per collected option, starting at row 13, with the option name, its
    /// value and its position. Values are printed without sign. Additive sums are shown as they
    /// are. Multiply sums are turned into percent in place with one decimal: 0.125 shows "12.5%"
    /// and -0.05 shows "5.0%". Because the stored sum is changed, it must be re-zeroed on the next
    /// refresh, which the bFirst reset in Init_EffectUIData ensures.
    /// </summary>
    public void UpdateUI_SetContEffUILabelAndPos()
    {
        for (int i = 0; i < m_OpCount; i++)
        {
            int nCount = i + 13;

            m_Ability[nCount].ul_title.transform.localScale = new Vector3(29.6f, 30, 1);

            Utility.SetTextWithFont(m_Ability[nCount].ul_title, TooltipItem.GetOptionString(m_OpUICodeList[i]));
            CpLabel.ResizeLabel_X(m_Ability[nCount].ul_title, 400);

            if (m_effectUIdata[(int)m_OpUICodeList[i]].bAddValue)
            {
                if (m_effectUIdata[(int)m_OpUICodeList[i]].Addvalue > 0.0f)
                {
                    Utility.SetTextWithFont(m_Ability[nCount].ul_value, m_effectUIdata[(int)m_OpUICodeList[i]].Addvalue.ToString());
                }
                else
                {
                    Utility.SetTextWithFont(m_Ability[nCount].ul_value, (-m_effectUIdata[(int)m_OpUICodeList[i]].Addvalue).ToString());
                }
            }
            else
            {
                m_effectUIdata[(int)m_OpUICodeList[i]].Multivalue *= 100.0f;

                if (m_effectUIdata[(int)m_OpUICodeList[i]].Multivalue > 0.0f)
                {
                    Utility.SetTextWithFont(m_Ability[nCount].ul_value, m_effectUIdata[(int)m_OpUICodeList[i]].Multivalue.ToString("f1") + "%");
                }
                else
                {
                    Utility.SetTextWithFont(m_Ability[nCount].ul_value, (-m_effectUIdata[(int)m_OpUICodeList[i]].Multivalue).ToString("f1") + "%");
                }
            }

            // The extra-info label starts just right of the title, at the x that Get_AbilityPos
            // computes from the title's drawn width.
            m_Ability[nCount].ul_ability.transform.localPosition = Get_AbilityPos(m_Ability[nCount].ul_title);

            m_Ability[nCount].ActiveTrue();
            m_Ability[nCount].SetPos(m_fHeight * nCount);

        }
    }

    /// <summary>
    /// Computes and draws the stats tab for info in three layers on a copy: base stats with effects
    /// cleared, then with equipment and chain applied, then with passives and the other bonuses
    /// applied. Rows show the final layer and, when the stat-info toggle is on, a breakdown into
    /// base, equipment and other parts. It also collects and draws option effects, sets power,
    /// attribute and class labels, and clears the option list at the end.
    /// </summary>
    public void UpdateUI_Ability(CUnitInfo info)
    {
        if (info == null || info.tbl == null)
        {
            return;
        }

        CUnitInfo copyInfo = new CUnitInfo();
        // Copy makes a separate unit, so clearing the effects and the Apply calls below leave the
        // caller's unit data as it was.
        copyInfo.Copy(info);

        // The list scrolls back to its reset offset before the rows are rebuilt.
        m_udpAbility.SetDragAmount(0, m_udpAbility.relativePositionOnReset.y, false);

        for (int i = 0; i < m_Ability.Length; i++)
        {
            m_Ability[i].Init();
        }

        for (int i = 0; i < (int)eContEff.CNT; i++)
        {
            copyInfo.aContEffect[i].Init();
        }

        /////////////////////////////////////////////////////////////////////////////
        // 기본 정보
        /////////////////////////////////////////////////////////////////////////////


        float fPureStr      = CUnit.Calc_Str(copyInfo);
        // These base values are taken before any Apply call, so they hold the unit's own stats
        // with every option effect cleared.
        float fPureDex      = CUnit.Calc_Dex(copyInfo);
        float fPureInt      = CUnit.Calc_Int(copyInfo);
        float fPureAd       = CUnit.Calc_AD(copyInfo);
        float fPureAp       = CUnit.Calc_AP(copyInfo);
        float fPureAdDef    = CUnit.Calc_ADDef(copyInfo);
        float fPureApReg    = CUnit.Calc_APReg(copyInfo);
        float fPureAtkSpd   = CUnit.Calc_AttackSpeed(copyInfo);
        float fPureAtkDist  = CUnit.Calc_AttackDist(copyInfo);
        float fPureHp       = CUnit.Calc_Health_Max(copyInfo);
        float fPureHit      = CUnit.Calc_HitRate(copyInfo);
        float fPureDodge    = CUnit.Calc_DodgeRate(copyInfo);
        float fPureCiritical= CUnit.Calc_CiriticalRate(copyInfo);


        // The middle layer includes both equipment and chain, so the green part of each breakdown
        // covers both.
        CUnit.ApplyEquip(copyInfo);
        CUnit.ApplyChain(copyInfo);

        // The filter table must be ready before any effect is accumulated; item options are
        // collected here from the equipped items.
        UpdateUI_ListCheeckAndSetContEff();
        UpdateUI_SetContEffUIFromItemOp(copyInfo);

        float fEquipStr         = CUnit.Calc_Str(copyInfo);
        float fEquipDex         = CUnit.Calc_Dex(copyInfo);
        float fEquipInt         = CUnit.Calc_Int(copyInfo);
        float fEquipAd          = CUnit.Calc_AD(copyInfo);
        float fEquipAp          = CUnit.Calc_AP(copyInfo);
        float fEquipAdDef       = CUnit.Calc_ADDef(copyInfo);
        float fEquipApReg       = CUnit.Calc_APReg(copyInfo);
        float fEquipAtkSpd      = CUnit.Calc_AttackSpeed(copyInfo);
        float fEquipAtkDist     = CUnit.Calc_AttackDist(copyInfo);
        float fEquipHp          = CUnit.Calc_Health_Max(copyInfo);
        float fEquipHit         = CUnit.Calc_HitRate(copyInfo);
        float fEquipDodge       = CUnit.Calc_DodgeRate(copyInfo);
        float fEquipCiritical   = CUnit.Calc_CiriticalRate(copyInfo);

        float fTalentStr        = 0;
        float fTalentDex        = 0;
        float fTalentInt        = 0;
        float fTalentAd         = 0;     
        float fTalentAp         = 0;      
        float fTalentAdDef      = 0;   
        float fTalentApReg      = 0;   
        float fTalentAtkSpd     = 0;  
        float fTalentAtkDist    = 0;
        float fTalentHp         = 0;      
        float fTalentHit        = 0;      
        float fTalentDodge      = 0;   
        float fTalentCiritical  = 0;

        // The final layer adds passives, medal, enchant and transcendence to the equipped stats.
        {
            CUnit.ApplyPassive(copyInfo, 0, null);
            CUnit.ApplyMedal(copyInfo, 0);
            CUnit.ApplyEnchant(copyInfo, 0);
            CUnit.ApplyTranscendence(copyInfo, 0);

            fTalentStr          = CUnit.Calc_Str(copyInfo);
            fTalentDex          = CUnit.Calc_Dex(copyInfo);
            fTalentInt          = CUnit.Calc_Int(copyInfo);
            fTalentAd           = CUnit.Calc_AD(copyInfo);       
            fTalentAp           = CUnit.Calc_AP(copyInfo);       
            fTalentAdDef        = CUnit.Calc_ADDef(copyInfo);    
            fTalentApReg        = CUnit.Calc_APReg(copyInfo);    
            fTalentAtkSpd       = CUnit.Calc_AttackSpeed(copyInfo); 
            fTalentAtkDist      = CUnit.Calc_AttackDist(copyInfo);
            fTalentHp           = CUnit.Calc_Health_Max(copyInfo);     
            fTalentHit          = CUnit.Calc_HitRate(copyInfo);       
            fTalentDodge        = CUnit.Calc_DodgeRate(copyInfo);    
            fTalentCiritical    = CUnit.Calc_CiriticalRate(copyInfo);

            UpdateUI_SetContEffUISkillOp(copyInfo, info);
        }

        int nCnt = 0;
        // Integer-formatted stats use "n0". Attack distance uses one decimal. Attack speed is
        // divided by 1000 with two decimals, so 1250 shows 1.25 followed by the localized seconds
        // word. Hit, dodge and critical are divided by 10, so 155 shows "15.5%".
        Utility.SetTextWithFont(m_Ability[nCnt++].ul_value, fTalentStr.ToString("n0"));
        Utility.SetTextWithFont(m_Ability[nCnt++].ul_value, fTalentDex.ToString("n0"));
        Utility.SetTextWithFont(m_Ability[nCnt++].ul_value, fTalentInt.ToString("n0"));
        Utility.SetTextWithFont(m_Ability[nCnt++].ul_value, fTalentAd.ToString("n0"));
        Utility.SetTextWithFont(m_Ability[nCnt++].ul_value, fTalentAp.ToString("n0"));
        Utility.SetTextWithFont(m_Ability[nCnt++].ul_value, fTalentAdDef.ToString("n0"));
        Utility.SetTextWithFont(m_Ability[nCnt++].ul_value, fTalentApReg.ToString("n0"));
        Utility.SetTextWithFont(m_Ability[nCnt++].ul_value, fTalentHp.ToString("n0"));
        Utility.SetTextWithFont(m_Ability[nCnt++].ul_value, fTalentAtkDist.ToString("f1"));
        Utility.SetTextWithFont(m_Ability[nCnt++].ul_value, (fTalentAtkSpd / 1000.0f).ToString("f2") + KW.Get("STR_SECOND"));
        Utility.SetTextWithFont(m_Ability[nCnt++].ul_value, (fTalentHit / 10.0f).ToString("f1") + "%");
        Utility.SetTextWithFont(m_Ability[nCnt++].ul_value, (fTalentDodge / 10.0f).ToString("f1") + "%");
        Utility.SetTextWithFont(m_Ability[nCnt++].ul_value, (fTalentCiritical / 10.0f).ToString("f1") + "%");


        // Only the 13 fixed rows are placed here; option rows are placed by
        // UpdateUI_SetContEffUILabelAndPos.
        for (int i = 0; i < 13; i++)
        {
            m_Ability[i].ul_ability.transform.localPosition = Get_AbilityPos(m_Ability[i].ul_title);

            m_Ability[i].ActiveTrue();
            m_Ability[i].SetPos(m_fHeight * i);
        }

        UpdateUI_SetContEffUILabelAndPos();

        /////////////////////////////////////////////////////////////////////////////
        // 현재 상태 정보
        /////////////////////////////////////////////////////////////////////////////
        nCnt = 0;
        // With the stat-info toggle on, each fixed row gets its breakdown. The attack distance row
        // stays blank, and attack speed uses its own seconds formatter.
        if (DB.Load_StatInfo())
        {
            Utility.SetTextWithFont(m_Ability[nCnt++].ul_ability, Get_AbilityValue(fPureStr, fEquipStr, fTalentStr));
            Utility.SetTextWithFont(m_Ability[nCnt++].ul_ability, Get_AbilityValue(fPureDex, fEquipDex, fTalentDex));
            Utility.SetTextWithFont(m_Ability[nCnt++].ul_ability, Get_AbilityValue(fPureInt, fEquipInt, fTalentInt));
            Utility.SetTextWithFont(m_Ability[nCnt++].ul_ability, Get_AbilityValue(fPureAd, fEquipAd, fTalentAd));
            Utility.SetTextWithFont(m_Ability[nCnt++].ul_ability, Get_AbilityValue(fPureAp, fEquipAp, fTalentAp));
            Utility.SetTextWithFont(m_Ability[nCnt++].ul_ability, Get_AbilityValue(fPureAdDef, fEquipAdDef, fTalentAdDef));
            Utility.SetTextWithFont(m_Ability[nCnt++].ul_ability, Get_AbilityValue(fPureApReg, fEquipApReg, fTalentApReg));
            Utility.SetTextWithFont(m_Ability[nCnt++].ul_ability, Get_AbilityValue(fPureHp, fEquipHp, fTalentHp));
            Utility.SetTextWithFont(m_Ability[nCnt++].ul_ability, string.Empty);
            Utility.SetTextWithFont(m_Ability[nCnt++].ul_ability, Get_AtkSpdValue(fPureAtkSpd, fEquipAtkSpd, fTalentAtkSpd));
            Utility.SetTextWithFont(m_Ability[nCnt++].ul_ability, Get_AbilityValue(fPureHit, fEquipHit, fTalentHit) + "%");
            Utility.SetTextWithFont(m_Ability[nCnt++].ul_ability, Get_AbilityValue(fPureDodge, fEquipDodge, fTalentDodge) + "%");
            Utility.SetTextWithFont(m_Ability[nCnt++].ul_ability, Get_AbilityValue(fPureCiritical, fEquipCiritical, fTalentCiritical) + "%");

            for (int i = 0; i < 13; i++)
            {
                m_Ability[i].AbilityActiveTrue();
            }
        }
        else
        {
            for (int i = 0; i < 13; i++)
            {
                m_Ability[i].AbilityActivefalse();
            }
        }
        
        /////////////////////////////////////////////////////////////////////////////
        // 세팅 공통.
        /////////////////////////////////////////////////////////////////////////////

        Utility.SetTextWithFont(m_ulPowerValue, CUnit.Calc_Power(copyInfo).ToString());

        // Only the five listed attributes and classes set their label and icon; any other value
        // leaves what the previous unit showed.
        switch (info.attribute)
        {
            case eAttribute.Earth:
                Utility.SetTextWithFont(m_ulAttribute, KW.Get("STR_EARTHATTRIBUTE"));
                m_usAttribute.spriteName = UnitProfile.Get_AttributeSpr_L(info.attribute);
                m_usAttribute.MakePixelPerfect();
                break;
            case eAttribute.Fire:
                Utility.SetTextWithFont(m_ulAttribute, KW.Get("STR_FIREATTRIBUTE"));
                m_usAttribute.spriteName = UnitProfile.Get_AttributeSpr_L(info.attribute);
                m_usAttribute.MakePixelPerfect();
                break;
            case eAttribute.Iron:
                Utility.SetTextWithFont(m_ulAttribute, KW.Get("STR_IRONATTRIBUTE"));
                m_usAttribute.spriteName = UnitProfile.Get_AttributeSpr_L(info.attribute); 
                m_usAttribute.MakePixelPerfect();
                break;
            case eAttribute.Tree:
                Utility.SetTextWithFont(m_ulAttribute, KW.Get("STR_TREEATTRIBUTE"));
                m_usAttribute.spriteName = UnitProfile.Get_AttributeSpr_L(info.attribute); 
                m_usAttribute.MakePixelPerfect();
                break;
            case eAttribute.Water:
                Utility.SetTextWithFont(m_ulAttribute, KW.Get("STR_WATERATTRIBUTE"));
                m_usAttribute.spriteName = UnitProfile.Get_AttributeSpr_L(info.attribute);
                m_usAttribute.MakePixelPerfect();
                break;
        }


        switch (info.tbl.classType)
        {
            case eClassType.Attacker:
                Utility.SetTextWithFont(m_ulClass, KW.Get("STR_LODING_33_5"));
                m_usClass.spriteName = UnitProfile.Get_ClassSpr_S(info.tbl.classType);
                m_usClass.MakePixelPerfect();
                break;
            case eClassType.Defencer:
                Utility.SetTextWithFont(m_ulClass, KW.Get("STR_LODING_33_7"));
                m_usClass.spriteName = UnitProfile.Get_ClassSpr_S(info.tbl.classType);
                m_usClass.MakePixelPerfect();
                break;
            case eClassType.Etc:
                Utility.SetTextWithFont(m_ulClass, string.Empty);
                m_usClass.spriteName = UnitProfile.Get_ClassSpr_S(info.tbl.classType);
				m_usClass.MakePixelPerfect();
                break;
            case eClassType.Supporter:
                Utility.SetTextWithFont(m_ulClass, KW.Get("STR_LODING_33_8"));
                m_usClass.spriteName = UnitProfile.Get_ClassSpr_S(info.tbl.classType);
                m_usClass.MakePixelPerfect();
                break;
            case eClassType.Mage:
                Utility.SetTextWithFont(m_ulClass, KW.Get("STR_LODING_33_9"));
                m_usClass.spriteName = UnitProfile.Get_ClassSpr_S(info.tbl.classType);
                m_usClass.MakePixelPerfect();
                break;
        }

        Utility.SetTextWithFont(m_ulTribe, string.Empty);
        
        // Icons read the collected option list, so they come before Init_EffectUIData clears it.
        UpdateUI_AbilityIcon();
        Init_EffectUIData();


    }


    /// <summary>
    /// Ends a stats refresh: clears bFirst for each collected effect and empties the list. The sums
    /// stay as they are until the next first hit zeroes them.
    /// </summary>
    public void                 Init_EffectUIData()
    {
        for (int i = 0; i < m_OpCount; i++)
        {
            m_effectUIdata[(int)m_OpUICodeList[i]].bFirst = false;
        }
        m_OpCount = 0;
    }

    /// <summary>
    /// Moves a title and value label pair one step below vPrevPos: 40 down when base, equipment and
    /// total are equal, 80 down otherwise. The value goes 16 above the title. For example, with
    /// vPrevPos.y at -100 and differing values, the title goes to -180 and the value to -164. The
    /// new position is not returned, so a caller must read it from the labels.
    /// </summary>
    public void                 Set_AbilityDescPos( float fPure, float fEquip, float fTotal, Vector3 vPrevPos, UILabel ulValue, UILabel ulTitle )
    {
        Vector3 pos         = vPrevPos;
        Vector3 titlePos    = ulTitle.transform.localPosition;
        Vector3 valuePos    = ulValue.transform.localPosition;

        if( fPure == fEquip && fEquip == fTotal )
        {
            pos.y += m_fSizePos;
        }
        else
        {
            pos.y += m_fSizePos * 2;
        }

        titlePos.y = pos.y;
        valuePos.y = pos.y + m_fValueLabelPos;

        ulTitle.transform.localPosition = titlePos;
        ulValue.transform.localPosition = valuePos;
    }
    
    /// <summary>
    /// Returns a point 10 units past the label's right edge, taken as its x plus relativeSize.x
    /// times scale.x. For example, x 20, relative width 3.5 and scale 29.6 give 20 + 103.6 + 10 =
    /// 133.6. A null label gives the origin.
    /// </summary>
    public Vector3              Get_AbilityPos( UILabel label )
    {
        Vector3                 vRet        = Vector3.zero;

        if (label == null)
        {
            return vRet;
        }

        vRet = label.transform.localPosition;

        vRet = new Vector3( vRet.x + label.relativeSize.x * label.transform.localScale.x + 10, vRet.y, vRet.z);

        return vRet;
    }

    /// <summary>
    /// Builds the attack speed breakdown in seconds (milliseconds / 1000), or an empty string when
    /// the total equals the base. The sign of each part follows the direction of its change, and
    /// the printed amount is its absolute size. For example, base 1500, equipment layer 1400 and
    /// total 1300 give "(1.50 - 0.10 - 0.10)" with seconds words and color tags.
    /// </summary>
    public string               Get_AtkSpdValue(float fPure, float fEquip, float fTotal)
    {
        string      strRet      = string.Empty;

        if (fTotal == fPure)
        {
            return strRet;
        }

        string      strSpace            = "[C2C0C0]";
        
        strRet += strSpace + "([888888]" + (fPure / 1000.0f).ToString("f2") + KW.Get("STR_SECOND");
        if (fEquip != fPure)
        {
            if ((fEquip - fPure) < 0)
            {
                strRet += strSpace + " - " + "[80A500]" + Mathf.Abs((fEquip - fPure) / 1000.0f).ToString("f2") + KW.Get("STR_SECOND");
            }
            else
            {
                strRet += strSpace + " + " + "[80A500]" + Mathf.Abs((fEquip - fPure) / 1000.0f).ToString("f2") + KW.Get("STR_SECOND");
            }
        }

        if (fTotal != fEquip)
        {
            if ((fTotal - fEquip) < 0)
            {
                strRet += strSpace + " - " + "[B76001]" + Mathf.Abs((fEquip - fTotal) / 1000.0f).ToString("f2") + KW.Get("STR_SECOND");
            }
            else
            {
                strRet += strSpace + " + " + "[B76001]" + Mathf.Abs((fEquip - fTotal) / 1000.0f).ToString("f2") + KW.Get("STR_SECOND");
            }
        }

        strRet += strSpace + ")";
        
        return strRet;
    }

    /// <summary>
    /// Builds "(base + equipment part + other part)" with color tags, leaving out any part that is
    /// zero, or returns empty when the total equals the base. For example, base 100, equipment
    /// layer 130 and total 145 give "(100 + 30 + 15)". A negative part is printed with its own
    /// minus sign after the plus.
    /// </summary>
    public string               Get_AbilityValue( float fPure, float fEquip, float fTotal )
    {
        string      strRet      = string.Empty;

        if (fTotal == fPure)
        {
            return strRet;
        }

        string      strSpace            = "[C2C0C0]";

        strRet += strSpace + "([888888]" + fPure.ToString("n0");

        if (fEquip != fPure)
        {
            strRet += strSpace + " + " + "[80A500]" + (fEquip - fPure).ToString("n0");
        }

        if (fTotal != fEquip)
        {
            strRet += strSpace + " + " + "[B76001]" + (fTotal - fEquip).ToString("n0");
        }

        strRet += strSpace + ")";
        
        return strRet;
    }

    /// <summary>
    /// Total minus the sum of both given parts: total 50, base 20 and equipment 10 give 20.
    /// </summary>
    public float                GetPassive_Value( float fTotal, float fPure, float fEquip )
    {
        return fTotal - (fPure + fEquip);
    }



    /// <summary>
    /// Shows the unit's description in the current language, indexed by Main.m_eLanguage.
    /// </summary>
    public void UpdateUI_Story(CUnitInfo info)
    {
        if (info == null || info.tbl == null)
        {
            return;
        }

        Utility.SetTextWithFont(m_StoryText, info.tbl.aDescription[(int)Main.m_eLanguage]);
    }



    //////////////////////////////////////////////////////////////////////////
    // 도감 /////////////////////////////////////////////////////////////////
    //////////////////////////////////////////////////////////////////////////


    public static void     UpdateUI_BookProfile()
    {
        // Book layout: moves the whole panel to the GUI_TOP_TRAY layer at a fixed overlay
        // position, hides the main background, resizes the frame, shows the close button and the
        // dark backdrop, and shows the skill level up and down marks. It then adjusts the current
        // tab. UpdateUI_State_Reset undoes these changes.
        Utility.SetLayer(m_This.gameObject, LayerMask.NameToLayer("GUI_TOP_TRAY"), true);

        Vector3 pos = m_This.gameObject.transform.localPosition;
        m_This.gameObject.transform.localPosition = new Vector3(-69.58f, 24.27f, -180);

        m_This.m_usBG.gameObject.SetActive(false);
        m_This.m_usFrameBG.transform.localPosition = new Vector3(636, -347, 22);
        m_This.m_usFrameBG.transform.localScale = new Vector3(1132, 624, 1);

        m_This.m_usFrameLine.gameObject.SetActive(true);
        m_This.m_usClose.gameObject.SetActive(true);
        m_This.m_utBlack.gameObject.SetActive(true);

        for (int i = 0; i < m_This.m_cpSkill.Length; i++)
        {
            m_This.m_cpSkill[i].m_usSkillLevelUp.gameObject.SetActive(true);
            m_This.m_cpSkill[i].m_usSkillLevelDown.gameObject.SetActive(true);
        }

        m_This.m_goNextBtn.SetActive(false);

        // Only Skill, Ability and Story get extra changes; the Chain tab keeps the generic
        // overlay.
        switch (m_eUIState)
        {
            case eUIState.Skill:
                {
                    // 보유 스킬 처리
                    for (int i = 0; i < m_This.m_cpSkill.Length; i++)
                    {
                        m_This.m_cpSkill[i].m_goSkillDisable.gameObject.SetActive(false);
                        m_This.m_cpSkill[i].m_goSkillEnable.gameObject.SetActive(false);
                    }

                    m_This.m_usStoryBG.gameObject.SetActive(false);
                }
                break;

            case eUIState.Ability:
                {
                    m_This.m_ulPowerTitle.color = new Color(1, 1, 1);
                    m_This.m_goDescBtn.SetActive(false);

                    for (int i = 0; i < 13; i++)
                    {
                        m_This.m_Ability[i].us_bg.gameObject.SetActive(true);
                    }

                    m_This.m_usStoryBG.gameObject.SetActive(false);
                }
                break;

            case eUIState.Story:
                {
                    m_This.m_StoryText.color = new Color(1, 1, 1);
                    m_This.m_usStoryBG.gameObject.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Chatting layout: the same overlay as the Book layout, except that the skill level up and
    /// down marks are hidden, so the profile is read-only. UpdateUI_State_Reset undoes it.
    /// </summary>
    public static void     UpdateUI_ChattingProfile()
    {
        Utility.SetLayer(m_This.gameObject, LayerMask.NameToLayer("GUI_TOP_TRAY"), true);

        Vector3 pos = m_This.gameObject.transform.localPosition;
        m_This.gameObject.transform.localPosition = new Vector3(-69.58f, 24.27f, -180);

        m_This.m_usBG.gameObject.SetActive(false);
        m_This.m_usFrameBG.transform.localPosition = new Vector3(636, -347, 22);
        m_This.m_usFrameBG.transform.localScale = new Vector3(1132, 624, 1);

        m_This.m_usFrameLine.gameObject.SetActive(true);
        m_This.m_usClose.gameObject.SetActive(true);
        m_This.m_utBlack.gameObject.SetActive(true);

        for (int i = 0; i < m_This.m_cpSkill.Length; i++)
        {
            m_This.m_cpSkill[i].m_usSkillLevelUp.gameObject.SetActive(false);
            m_This.m_cpSkill[i].m_usSkillLevelDown.gameObject.SetActive(false);
        }

        m_This.m_goNextBtn.SetActive(false);

        switch (m_eUIState)
        {
            case eUIState.Skill:
                {
                    // 보유 스킬 처리
                    for (int i = 0; i < m_This.m_cpSkill.Length; i++)
                    {
                        m_This.m_cpSkill[i].m_goSkillDisable.gameObject.SetActive(false);
                        m_This.m_cpSkill[i].m_goSkillEnable.gameObject.SetActive(false);
                    }

                    m_This.m_usStoryBG.gameObject.SetActive(false);
                }
                break;

            case eUIState.Ability:
                {
                    m_This.m_ulPowerTitle.color = new Color(1, 1, 1);
                    m_This.m_goDescBtn.SetActive(false);

                    for (int i = 0; i < 13; i++)
                    {
                        m_This.m_Ability[i].us_bg.gameObject.SetActive(true);
                    }

                    m_This.m_usStoryBG.gameObject.SetActive(false);
                }
                break;

            case eUIState.Story:
                {
                    m_This.m_StoryText.color = new Color(1, 1, 1);
                    m_This.m_usStoryBG.gameObject.SetActive(true);
                }
                break;
        }
    }

    /// <summary>
    /// Restores the default layout that Book and Chatting change: GUI_MID layer, origin position,
    /// main background, frame size, hidden close and backdrop, hidden level marks, visible skill
    /// overlays, and the default colors of the power title and story text. It has no null check on
    /// m_This, so the panel must be loaded; Show checks this before calling.
    /// </summary>
    public static void      UpdateUI_State_Reset()
    {
        Utility.SetLayer(m_This.gameObject, LayerMask.NameToLayer("GUI_MID"), true);

        Vector3 pos = m_This.gameObject.transform.localPosition;
        m_This.gameObject.transform.localPosition = new Vector3(0, 0, 0);

        m_This.m_usBG.gameObject.SetActive(true);
        m_This.m_usFrameBG.transform.localPosition = new Vector3(627, -347, 0);
        m_This.m_usFrameBG.transform.localScale = new Vector3(1256, 624, 1);

        m_This.m_usFrameLine.gameObject.SetActive(true);
        m_This.m_usClose.gameObject.SetActive(false);
        m_This.m_utBlack.gameObject.SetActive(false);

        for (int i = 0; i < m_This.m_cpSkill.Length; i++)
        {
            m_This.m_cpSkill[i].m_usSkillLevelUp.gameObject.SetActive(false);
            m_This.m_cpSkill[i].m_usSkillLevelDown.gameObject.SetActive(false);
        }

        for (int i = 0; i < m_This.m_cpSkill.Length; i++)
        {
            m_This.m_cpSkill[i].m_goSkillDisable.gameObject.SetActive(true);
            m_This.m_cpSkill[i].m_goSkillEnable.gameObject.SetActive(true);
        }

        m_This.m_goDescBtn.SetActive(true);
        m_This.m_ulPowerTitle.color = new Color(252.0f / 255.0f, 192.0f / 255.0f, 35.0f / 255.0f);
        m_This.m_StoryText.color = new Color(254.0f / 255.0f, 244.0f / 255.0f, 188.0f / 255.0f);

        m_This.m_usStoryBG.gameObject.SetActive(false);

        for (int i = 0; i < 13; i++)
        {
            m_This.m_Ability[i].us_bg.gameObject.SetActive(true);
        }

        m_This.m_goNextBtn.SetActive(false);
    }

    /// <summary>
    /// Fills one chain row per chain code of info. A code with no ChainTbl entry hides its row.
    /// Each chain lists its hero names, orange for heroes the user owns per User.CheckChainUnit and
    /// gray otherwise. Name and effect are orange only when every listed hero is owned. Rows past
    /// the number of codes are hidden, so strChainCode must not be longer than m_cpChain.
    /// </summary>
    public void UpdateUI_Chain(CUnitInfo info)
    {
        if (info.tbl == null)
        {
            return;
        }

        for (int i = 0; i < info.tbl.strChainCode.Length; i++)
        {
            CChainData tblData = ChainTbl.GetData(info.tbl.strChainCode[i]);

            // 체인 없음
            if (tblData == null) 
            {
                m_cpChain[i].gameObject.SetActive(false);
            }
            else
            {
                string condition = string.Empty;

                bool check = true;
                for (int j = 0; j < (int)eUnitChainNumb.CNT; j++)
                {
                    CUnitData unitData = UnitTbl.GetData(tblData.HeroCode[j]);

                    // Hero codes with no unit table entry are left out of the list and do not
                    // count against the chain.
                    if (unitData == null)
                    {
                        continue;
                    }

                    if (j != 0 && unitData != null)
                    {
                        condition += ", ";
                    }

                    if (User.CheckChainUnit(tblData.HeroCode[j]))
                    {
                        condition += "[ffa900]" + unitData.aName[(int)Main.m_eLanguage];
                    }
                    else
                    {
                        condition += "[aaaaaa]" + unitData.aName[(int)Main.m_eLanguage];
                        check = false;
                    }
                }

                if (check)
                {
                    // The bonus is shown as a flat add when fAddValue is nonzero, otherwise as
                    // fMultiValue times 100 with a percent sign, so 0.15 shows "15%".
                    if (tblData.EffData.fAddValue != 0.0f)
                    {
                        Utility.SetTextWithFont(m_cpChain[i].m_ulEffect, KW.Get("STR_CHAIN_02") + " : [ffa900]" + TooltipItem.GetOptionString(tblData.EffData.eEffect) + " + " + tblData.EffData.fAddValue);
                    }
                    else
                    {
                        Utility.SetTextWithFont(m_cpChain[i].m_ulEffect, KW.Get("STR_CHAIN_02") + " : [ffa900]" + TooltipItem.GetOptionString(tblData.EffData.eEffect) + " + " + tblData.EffData.fMultiValue * 100.0f + "%");
                    }

                    Utility.SetTextWithFont(m_cpChain[i].m_ulName, "[ffa900]" + tblData.aName[(int)Main.m_eLanguage]);
                }
                else
                {
                    if (tblData.EffData.fAddValue != 0.0f)
                    {
                        Utility.SetTextWithFont(m_cpChain[i].m_ulEffect, KW.Get("STR_CHAIN_02") + " : [aaaaaa]" + TooltipItem.GetOptionString(tblData.EffData.eEffect) + " + " + tblData.EffData.fAddValue);
                    }
                    else
                    {
                        Utility.SetTextWithFont(m_cpChain[i].m_ulEffect, KW.Get("STR_CHAIN_02") + " : [aaaaaa]" + TooltipItem.GetOptionString(tblData.EffData.eEffect) + " + " + tblData.EffData.fMultiValue * 100.0f + "%");
                    }

                    Utility.SetTextWithFont(m_cpChain[i].m_ulName, "[aaaaaa]" + tblData.aName[(int)Main.m_eLanguage]);
                }

                Utility.SetTextWithFont(m_cpChain[i].m_ulCondition, KW.Get("STR_CHAIN_03") + " : " + condition);
                m_cpChain[i].gameObject.SetActive(true);
            }
        }

        // Rows from the number of codes up to the array size are hidden, so leftover rows from a
        // unit with more chains do not stay visible.
        for (int i = info.tbl.strChainCode.Length; i < m_cpChain.Length; i++)
        {
            m_cpChain[i].gameObject.SetActive(false);
        }
    }

}
