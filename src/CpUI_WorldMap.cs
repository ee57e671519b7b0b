/*
 * Runs the world map screen as a single shared panel, created by LoadRes on the first Show and
 * reached through the static m_This. UpdateUI reads the current area from WorldMap and tweens the
 * background to that area. It lays the area's stages out on one of two alternating slot lists and
 * places the party leader's model beside the current stage. It also refreshes the difficulty menu,
 * the area debuff label and the clear-gift reward. Static fields hold the sub-state, the menu
 * toggle and the quick-battle counters, shared by the static entry points and the instance
 * methods, so Show must run before instance methods are used. Update closes the difficulty menu on
 * outside clicks, changes area on a horizontal swipe, and drives a paced run of up to five
 * quick-battle requests.
 */
using NETWORK;
using NETWORK.Protocol;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Component on the world map prefab root. Public fields are wired in the prefab; the fields hidden
/// from the inspector are filled at runtime by LoadRes.
/// </summary>
public class CpUI_WorldMap : MonoBehaviour
{
    /// <summary>
    /// Parent that LoadRes attaches the stage enter panel to.
    /// </summary>
    public GameObject			m_goLayerMid;

    /// <summary>
    /// Instance of the stage enter panel, created in LoadRes; UpdateUI_EnterInfo shows it only in
    /// the StageInfo sub-state.
    /// </summary>
    [HideInInspector]
    public GameObject			m_goStageInfo;
    [HideInInspector]
    public CpUI_StageEnter_Info m_StageEnterInfo;

    /// <summary>
    /// Background root whose local position UpdateUI tweens to the entry of m_avAreaPos for the
    /// selected map index.
    /// </summary>
    public GameObject			m_goBG;
    /// <summary>
    /// First background texture set, active for area indices up to 19; m_goBGTex2 takes its place
    /// for higher indices.
    /// </summary>
    public GameObject			m_goBGTex;
    public GameObject			m_goBGTex2;
    /// <summary>
    /// Effect roots, switched by Set_Effect: m_goEfx for map indices below 7, m_goEfx2 otherwise.
    /// </summary>
    public GameObject			m_goEfx;
    public GameObject			m_goEfx2;

    /// <summary>
    /// m_goStage_0 and m_goStage_1 parent the two stage slot lists built in LoadRes; m_goItemInfo
    /// is hidden every time the enter info is refreshed.
    /// </summary>
    public GameObject			m_goInterface;
    public GameObject			m_goStage_0;
    public GameObject			m_goStage_1;
    public GameObject			m_goItemInfo;
    public UITexture			m_utBG;
    public UILabel				m_ulBtnReturn;

    /// <summary>
    /// Container for the leader model; while it is active, UpdateUI_UnitRes keeps the existing
    /// model instead of rebuilding it.
    /// </summary>
    public GameObject			m_goMyInfo;
    public UITexture			m_utMyInfo;
    public GameObject			m_goMyInfoEfx;
    /// <summary>
    /// Camera used to project the model container and the target stage into screen space when
    /// choosing which way the model faces.
    /// </summary>
    public GameObject			m_goMyCam;
    public GameObject			m_goMyUnitObj;
    /// <summary>
    /// Leader model currently shown; it is deleted through UnitMgr before a replacement is created.
    /// </summary>
    public CUnit				m_Unit;
    public UITexture			m_texAreaName;
    /// <summary>
    /// Difficulty drop-down; its active state always mirrors m_bStageToggle after
    /// UpdateUI_ToggleLvMenu runs, and its parent's name counts as a click that keeps it open.
    /// </summary>
    public GameObject			m_goExpendMenu;
    public UISprite				m_usExFrame;
    public UISprite				m_usExArrow;
    public UILabel				m_ulExMenu;
    public UILabel				m_ulExNormal;
    public UILabel				m_ulExHero;
    public UILabel				m_ulExLegend;

    /// <summary>
    /// Suffixes appended to the attribute icon name to choose the unlocked (_On) or locked (_Off)
    /// stage icon.
    /// </summary>
    static string				m_strOff = "_Off";
    static string				m_strOn  = "_On";

    /// <summary>
    /// Effect objects; Set_Effect toggles only entries 1 and 7, as a pair, based on stage clear and
    /// tutorial progress.
    /// </summary>
    public GameObject[]		m_goEfxObj = new GameObject[8];
    [HideInInspector]
    public CpUI_StageInfo[]	m_StageInfo_0 = new CpUI_StageInfo[10];
    [HideInInspector]
    public CpUI_StageInfo[]	m_StageInfo_1 = new CpUI_StageInfo[10];

    /// <summary>
    /// Stage slot positions indexed by map index (0 to 10) and stage index (0 to 9), filled by
    /// Set_StagePostion in Awake.
    /// </summary>
    static Vector3[,] m_aStagePos = new Vector3[11, 10];
    /// <summary>
    /// Background position for each map index, filled by Set_AreaPosition in Awake.
    /// </summary>
    static Vector3[] m_avAreaPos = new Vector3[11];

    /// <summary>
    /// A swipe must be released within this many seconds of the press, or it is dropped.
    /// </summary>
    float			fLimitTime	= 1f;
    /// <summary>
    /// Minimum horizontal travel, in screen pixels, that a released swipe needs to change area.
    /// </summary>
    float			fDistance	= 200f;
    /// <summary>
    /// True from a mouse press until release or timeout; it is cleared whenever the sub-state is
    /// not Area.
    /// </summary>
    bool			bScroll;
    float			fdTime;
    /// <summary>
    /// fDestPos_X holds the press x and fCheckPos_X the release x; their difference decides the
    /// swipe direction.
    /// </summary>
    float			fDestPos_X;
    float			fCheckPos_X;

    /// <summary>
    /// The two ship buttons show one at a time: m_utFrostlandBtn for area indices up to 19,
    /// m_utXeniaBtn above that; m_goDifficult appears only with the first.
    /// </summary>
    public UITexture			m_utFrostlandBtn;
    public UITexture			m_utXeniaBtn;
    public GameObject			m_goDifficult;
    public UILabel				m_ulAreaDebuff;

    /// <summary>
    /// Clear-gift summary on the map HUD, refreshed by UpdataUI_ClearGift_Hud.
    /// </summary>
    public GameObject			m_CG_Hud_Root;
    public CpUI_ItemSlot		m_CG_Hud_Slot;
    public UILabel				m_ulCG_Hud_Title;
    public UILabel				m_ulCG_Hud_StarNum;

    /// <summary>
    /// Clear-gift detail window, filled by Set_ClearGift_Win; its star text is copied from the HUD
    /// label, so the HUD must be refreshed first.
    /// </summary>
    public GameObject			m_CG_Win_Root;
    public CpUI_ItemSlot		m_CG_Win_Slot;
    public UILabel				m_ulCG_Win_Title;
    public UILabel				m_ulCG_Win_StarNum;
    public UILabel				m_ulCG_Win_Benefit;
    public UISprite				m_usCG_Win_Btn;
    public UILabel				m_ulCG_Win_Btn;
    /// <summary>
    /// Gift item of the current area as resolved by UpdataUI_ClearGift_Hud, or null when the area
    /// has none; Set_ClearGift_Win reads it.
    /// </summary>
    public CItemData			m_curGiftData;
    public UISprite				m_usCG_Win_Gage;
    public eRewardType			m_giftType;
    /// <summary>
    /// Highlight that is active only while the gift state is Possible.
    /// </summary>
    public GameObject			m_goEffect;

    /// <summary>
    /// Builds the singleton on first use: instantiates the map and its stage enter panel, then
    /// makes twenty slots from one loaded template, ten under each list root. m_This is set first
    /// because every later step reaches the panel through it. The map ends parented under UINormal
    /// and inactive, so Show's SetActive(true) is what reveals it.
    /// </summary>
    public static void LoadRes()
    {
        GameObject obj = ResourceMgr.Instantiate("UI", "WorldMap", eLoadType.AssetBundle);
        UIMgr.ApplyShader(obj);
        m_This = obj.GetComponent<CpUI_WorldMap>();

        GameObject objInfo = ResourceMgr.Instantiate("UI", "WorldMap_StageInfo", eLoadType.AssetBundle);
        objInfo.transform.parent = m_This.m_goLayerMid.transform;
        m_This.m_goStageInfo = objInfo;
        m_This.m_StageEnterInfo = objInfo.GetComponent<CpUI_StageEnter_Info>();

        // Stage List
        GameObject stageSlot = ResourceMgr.Load("UI", "WorldMap_StageSlot", eLoadType.AssetBundle) as GameObject;
        // Slot GameObjects are named by their index, and each CpCmd carries Value[0] as the slot
        // index and Value[1] as the list (0 or 1), so a click can tell which slot of which list
        // was hit.
        for (int i = 0; i < 10; ++i)
        {
            GameObject stageSlotObj = Instantiate(stageSlot);
            stageSlotObj.transform.parent = m_This.m_goStage_0.transform;
            stageSlotObj.name = i.ToString();
            m_This.m_StageInfo_0[i] = stageSlotObj.GetComponent<CpUI_StageInfo>();
            m_This.m_StageInfo_0[i].GetComponent<CpCmd>().Value[0] = i;
            m_This.m_StageInfo_0[i].GetComponent<CpCmd>().Value[1] = 0;
        }
        for (int i = 0; i < 10; ++i)
        {
            GameObject stageSlotObj = Instantiate(stageSlot);
            stageSlotObj.transform.parent = m_This.m_goStage_1.transform;
            stageSlotObj.name = i.ToString();
            m_This.m_StageInfo_1[i] = stageSlotObj.GetComponent<CpUI_StageInfo>();
            m_This.m_StageInfo_1[i].GetComponent<CpCmd>().Value[0] = i;
            m_This.m_StageInfo_1[i].GetComponent<CpCmd>().Value[1] = 1;
        }

        // Local scale and position are reset after reparenting so the map sits at the origin of
        // the UI root at unit scale.
        obj.transform.parent = UIMgr.UINormal.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        obj.SetActive(false);
    }

    /// <summary>
    /// Fixes effect shaders and fills the static position tables that UpdateUI and Set_StageInfo
    /// index; both tables hold the same constants on every run.
    /// </summary>
    void Awake()
    {
        Set_EfxShader();
        Set_AreaPosition();
        Set_StagePostion();
    }

    /// <summary>
    /// Walks every Renderer below this object, inactive ones included, and reassigns each
    /// material's shader to the one that Shader.Find returns for the same name. The change is made
    /// on sharedMaterials, so it affects every renderer using those materials.
    /// </summary>
    void Set_EfxShader()
    {
        Renderer[] rends = gameObject.GetComponentsInChildren<Renderer>(true);
        for (int r = 0; r < rends.Length; ++r)
        {
            // Renderers without a material array, and empty material slots, are skipped.
            if (rends[r].sharedMaterials == null)
                continue;
            for (int m = 0; m < rends[r].sharedMaterials.Length; m++)
            {
                if (rends[r].sharedMaterials[m] != null)
                    rends[r].sharedMaterials[m].shader = Shader.Find(rends[r].sharedMaterials[m].shader.name);
            }
        }
    }

    /// <summary>
    /// Rows 0 to 6 serve area indices up to 19, reduced modulo WorldMap.MAX_AREA_COUNT. Rows 7 to
    /// 10 serve area indices 34 and above, through index minus 27; for example, area 36 uses row 9.
    /// </summary>
    static void Set_AreaPosition()
    {
        m_avAreaPos[0] = new Vector3(2127.4f, 561f, 0f);
        m_avAreaPos[1] = new Vector3(1309.5f, 995f, 0f);
        m_avAreaPos[2] = new Vector3(0.8f, 1078.1f, 0f);
        m_avAreaPos[3] = new Vector3(-1055.3f, 427f, 0f);
        m_avAreaPos[4] = new Vector3(-2137.4f, -60f, 0f);
        m_avAreaPos[5] = new Vector3(981.6f, -683.4f, 0f);
        m_avAreaPos[6] = new Vector3(-1548.4f, -1085f, 0f);

        m_avAreaPos[7] = new Vector3(847f, 536f, 0f);
        m_avAreaPos[8] = new Vector3(-680f, 455f, 0f);
        m_avAreaPos[9] = new Vector3(-13f, -40f, 0f);
        m_avAreaPos[10] = new Vector3(5f, -590f, 0f);
    }
    /// <summary>
    /// Each row lists the ten slot positions of one map index, in stage order; the row must match
    /// the m_avAreaPos entry with the same index.
    /// </summary>
    static void Set_StagePostion()
    {
        // Gaia
        m_aStagePos[0, 0] = new Vector3(-2631f, -520f, 0f);
        m_aStagePos[0, 1] = new Vector3(-2547.8f, -675f, 0f);
        m_aStagePos[0, 2] = new Vector3(-2461.8f, -837.8f, 0f);
        m_aStagePos[0, 3] = new Vector3(-2255f, -821f, 0f);
        m_aStagePos[0, 4] = new Vector3(-2117f, -712f, 0f);
        m_aStagePos[0, 5] = new Vector3(-2157.2f, -517f, 0f);
        m_aStagePos[0, 6] = new Vector3(-2154f, -339f, 0f);
        m_aStagePos[0, 7] = new Vector3(-1892f, -330f, 0f);
        m_aStagePos[0, 8] = new Vector3(-1778.4f, -474f, 0f);
        m_aStagePos[0, 9] = new Vector3(-1728f, -632.3272f, 0f);

        // Atajia
        m_aStagePos[1, 0] = new Vector3(-1778.342f, -1037.326f, 0f);
        m_aStagePos[1, 1] = new Vector3(-1537.409f, -1143.141f, 0f);
        m_aStagePos[1, 2] = new Vector3(-1342.058f, -1266.863f, 0f);
        m_aStagePos[1, 3] = new Vector3(-1022.985f, -1206.63f, 0f);
        m_aStagePos[1, 4] = new Vector3(-1162.987f, -1092.675f, 0f);
        m_aStagePos[1, 5] = new Vector3(-1316.012f, -988.4883f, 0f);
        m_aStagePos[1, 6] = new Vector3(-1553.688f, -890.8129f, 0f);
        m_aStagePos[1, 7] = new Vector3(-1205.5f, -872f, 0f);
        m_aStagePos[1, 8] = new Vector3(-1012.2f, -754.7f, 0f);
        m_aStagePos[1, 9] = new Vector3(-1351.229f, -776.1946f, 0f);

        // Soara
        m_aStagePos[2, 0] = new Vector3(-500.4f, -950f, 0f);
        m_aStagePos[2, 1] = new Vector3(-360.5f, -1077.8f, 0f);
        m_aStagePos[2, 2] = new Vector3(-157.8f, -1086.4f, 0f);
        m_aStagePos[2, 3] = new Vector3(11.6f, -951.1f, 0f);
        m_aStagePos[2, 4] = new Vector3(201.3f, -876.7f, 0f);
        m_aStagePos[2, 5] = new Vector3(327.4f, -1005.3f, 0f);
        m_aStagePos[2, 6] = new Vector3(105.2f, -1114.4f, 0f);
        m_aStagePos[2, 7] = new Vector3(271f, -1235.4f, 0f);
        m_aStagePos[2, 8] = new Vector3(38.3f, -1331.3f, 0f);
        m_aStagePos[2, 9] = new Vector3(-336f, -1216.2f, 0f);

        // Bison
        m_aStagePos[3, 0] = new Vector3(958.5f, -711.8f, 0f);
        m_aStagePos[3, 1] = new Vector3(1210.1f, -639f, 0f);
        m_aStagePos[3, 2] = new Vector3(1069.8f, -510.85f, 0f);
        m_aStagePos[3, 3] = new Vector3(1286.97f, -400.545f, 0f);
        m_aStagePos[3, 4] = new Vector3(1436.578f, -279.6639f, 0f);
        m_aStagePos[3, 5] = new Vector3(1183.857f, -189.8897f, 0f);
        m_aStagePos[3, 6] = new Vector3(1001.472f, -316.4463f, 0f);
        m_aStagePos[3, 7] = new Vector3(671.9712f, -309.2155f, 0f);
        m_aStagePos[3, 8] = new Vector3(762.5384f, -453.2528f, 0f);
        m_aStagePos[3, 9] = new Vector3(611.6544f, -628.2553f, 0f);

        // Noah
        m_aStagePos[4, 0] = new Vector3(1605.265f, 170.8355f, 0f);
        m_aStagePos[4, 1] = new Vector3(1709.3f, 32f, 0f);
        m_aStagePos[4, 2] = new Vector3(1653.7f, -140.1f, 0f);
        m_aStagePos[4, 3] = new Vector3(1850f, -220.5f, 0f);
        m_aStagePos[4, 4] = new Vector3(2025.5f, -134f, 0f);
        m_aStagePos[4, 5] = new Vector3(2053.1f, 32f, 0f);
        m_aStagePos[4, 6] = new Vector3(1990.099f, 197f, 0f);
        m_aStagePos[4, 7] = new Vector3(2329.612f, 286.47f, 0f);
        m_aStagePos[4, 8] = new Vector3(2343f, -22f, 0f);
        m_aStagePos[4, 9] = new Vector3(2501.902f, 141.9561f, 0f);

        //Neko
        m_aStagePos[5, 0] = new Vector3(-725.2217f, 437.2626f, 0f);
        m_aStagePos[5, 1] = new Vector3(-646.688f, 616.4929f, 0f);
        m_aStagePos[5, 2] = new Vector3(-678.8862f, 761.4445f, 0f);
        m_aStagePos[5, 3] = new Vector3(-790.8f, 878.0676f, 0f);
        m_aStagePos[5, 4] = new Vector3(-1007.1f, 909.4f, 0f);
        m_aStagePos[5, 5] = new Vector3(-1322.9f, 839f, 0f);
        m_aStagePos[5, 6] = new Vector3(-1463.7f, 696.2897f, 0f);
        m_aStagePos[5, 7] = new Vector3(-1305f, 587.2388f, 0f);
        m_aStagePos[5, 8] = new Vector3(-1160f, 463f, 0f);
        m_aStagePos[5, 9] = new Vector3(-970f, 619.3817f, 0f);

        // Vega
        m_aStagePos[6, 0] = new Vector3(1163.69f, 1244f, 0f);
        m_aStagePos[6, 1] = new Vector3(1084f, 1104.1f, 0f);
        m_aStagePos[6, 2] = new Vector3(1105.8f, 935f, 0f);
        m_aStagePos[6, 3] = new Vector3(1257.3f, 782f, 0f);
        m_aStagePos[6, 4] = new Vector3(1536.247f, 911.625f, 0f);
        m_aStagePos[6, 5] = new Vector3(1802.61f, 839.1938f, 0f);
        m_aStagePos[6, 6] = new Vector3(1813.543f, 1038.68f, 0f);
        m_aStagePos[6, 7] = new Vector3(1916.341f, 1207.884f, 0f);
        m_aStagePos[6, 8] = new Vector3(1688f, 1322f, 0f);
        m_aStagePos[6, 9] = new Vector3(1503f, 1185f, 0f);

        // Wasuan
        m_aStagePos[7, 0] = new Vector3(-1276f, -652f, 0f);
        m_aStagePos[7, 1] = new Vector3(-1124f, -461f, 0f);
        m_aStagePos[7, 2] = new Vector3(-951f, -382f, 0f);
        m_aStagePos[7, 3] = new Vector3(-788f, -420f, 0f);
        m_aStagePos[7, 4] = new Vector3(-955f, -561f, 0f);
        m_aStagePos[7, 5] = new Vector3(-858f, -712f, 0f);
        m_aStagePos[7, 6] = new Vector3(-671f, -739f, 0f);
        m_aStagePos[7, 7] = new Vector3(-505f, -788f, 0f);
        m_aStagePos[7, 8] = new Vector3(-417f, -645f, 0f);
        m_aStagePos[7, 9] = new Vector3(-555f, -502f, 0f);

        //Ajajia
        m_aStagePos[8, 0] = new Vector3(110f, -730f, 0f);
        m_aStagePos[8, 1] = new Vector3(171f, -543f, 0f);
        m_aStagePos[8, 2] = new Vector3(304f, -383f, 0f);
        m_aStagePos[8, 3] = new Vector3(395f, -603f, 0f);
        m_aStagePos[8, 4] = new Vector3(583f, -703f, 0f);
        m_aStagePos[8, 5] = new Vector3(650f, -493f, 0f);
        m_aStagePos[8, 6] = new Vector3(829f, -630f, 0f);
        m_aStagePos[8, 7] = new Vector3(1045f, -566f, 0f);
        m_aStagePos[8, 8] = new Vector3(900f, -379f, 0f);
        m_aStagePos[8, 9] = new Vector3(1117f, -331f, 0f);

        // Entres 
        m_aStagePos[9, 0] = new Vector3(-8f, -206f, 0f);
        m_aStagePos[9, 1] = new Vector3(-242f, -180f, 0f);
        m_aStagePos[9, 2] = new Vector3(-424f, -111f, 0f);
        m_aStagePos[9, 3] = new Vector3(-219f, -7f, 0f);
        m_aStagePos[9, 4] = new Vector3(2f, 60f, 0f);
        m_aStagePos[9, 5] = new Vector3(190f, -58f, 0f);
        m_aStagePos[9, 6] = new Vector3(417f, -33f, 0f);
        m_aStagePos[9, 7] = new Vector3(407f, 160f, 0f);
        m_aStagePos[9, 8] = new Vector3(213f, 207f, 0f);
        m_aStagePos[9, 9] = new Vector3(-1f, 258f, 0f);

        // Total
        m_aStagePos[10, 0] = new Vector3(-3f, 473f, 0f);
        m_aStagePos[10, 1] = new Vector3(175f, 504f, 0f);
        m_aStagePos[10, 2] = new Vector3(353f, 457f, 0f);
        m_aStagePos[10, 3] = new Vector3(417f, 633f, 0f);
        m_aStagePos[10, 4] = new Vector3(213f, 698f, 0f);
        m_aStagePos[10, 5] = new Vector3(-3f, 727f, 0f);
        m_aStagePos[10, 6] = new Vector3(-179f, 653f, 0f);
        m_aStagePos[10, 7] = new Vector3(-299f, 508f, 0f);
        m_aStagePos[10, 8] = new Vector3(-418f, 614f, 0f);
        m_aStagePos[10, 9] = new Vector3(-508f, 414f, 0f);
    }
    /// <summary>
    /// Sub-state of the screen, set from the integer passed to Show. Area enables swiping and hides
    /// the enter panel, StageInfo shows the enter panel, and any other value takes the Area branch
    /// in UpdateUI_EnterInfo. CNT is the value before the first Show.
    /// </summary>
    public enum eUISubState
    {
        Area,
        StageInfo,
        Kingdom_WaR,

        CNT
    }

    /// <summary>
    /// Live instance, null until LoadRes runs; every static entry point returns early while it is
    /// null.
    /// </summary>
    public static CpUI_WorldMap	m_This = null;
    public static eUISubState	m_eUIState = eUISubState.CNT;
    /// <summary>
    /// Which slot list (0 or 1) holds the area currently shown; Set_StageInfo only ever stores 0 or
    /// 1 here.
    /// </summary>
    static int					m_nListIdx = 0;
    /// <summary>
    /// Open state of the difficulty menu; it is flipped by Show_StageToggle and cleared on area
    /// change, on a repeated or unreachable difficulty, and on clicks outside the menu.
    /// </summary>
    public static bool			m_bStageToggle = false;

    /// <summary>
    /// Batch quick-battle state: the flag keeps Update sending, m_nQuickBattleProcCnt counts
    /// requests already sent, and the send time paces them at least one second apart.
    /// </summary>
    public static bool			m_bDoingQuickBattle_5 = false;
    public static int			m_nQuickBattleProcCnt = 0;
    public static int			m_nQuickBattleRecvCnt = 0;
    public static float			m_fLastQuickBattleSendTime = 0;
    /// <summary>
    /// Passed straight to the stage enter panel's UpdateUI.
    /// </summary>
    public static bool			m_bBlock = false;

    /// <summary>
    /// Hiding deactivates the panel and the leader model and clears the current area code;
    /// deactivation also runs OnDisable, which clears the stage code. Showing loads the panel on
    /// first use, applies strCode when one is given, sets the sub-state and rebuilds all text and
    /// layout. Calling Show(false) before any Show(true) does nothing and returns null.
    /// </summary>
    public static CpUI_WorldMap Show(bool bShow, int nSubState = 0, string strCode = "")
    {
        if (!bShow)
        {
            if (m_This == null)
                return null;

            m_This.gameObject.SetActive(false);
            m_This.m_goMyInfo.SetActive(false);

            WorldMap.m_strCurrAreaCode = string.Empty;

            return null;
        }

        if (m_This == null)
            LoadRes();

        if (strCode != string.Empty)
            WorldMap.m_strCurrAreaCode = strCode;
        // While Endless_Dungeon_7 is done but Move_World_0 is not, the first area is forced
        // regardless of strCode, so the map opens where that tutorial step expects it.
        if (Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_7) && !Tutorial.CheckTutorial(eTutorial_1.Move_World_0))
            WorldMap.m_strCurrAreaCode = "AreaN0000";

        m_This.gameObject.SetActive(true);

        // The integer sub-state is cast directly to eUISubState; 0 is Area and 1 is StageInfo.
        m_eUIState = (CpUI_WorldMap.eUISubState)nSubState;
        m_This.UpdateUI_KW();
        m_This.UpdateUI();

        return m_This;
    }

    /// <summary>
    /// Shows or hides the stage enter panel for the current sub-state, then advances the tutorial.
    /// Each branch of an else-if chain picks the first unfinished step in a fixed order and starts
    /// it only if that step's prerequisites are met, so at most one step starts per call.
    /// </summary>
    public static void UpdateUI_EnterInfo()
    {
        if (m_This == null)
            return;

        switch (m_eUIState)
        {
            case eUISubState.StageInfo:
                m_This.m_StageEnterInfo.UpdateUI(m_bBlock);
                m_This.m_goStageInfo.SetActive(true);
                m_This.m_goItemInfo.SetActive(false);

                // StageInfo chain, in order: Enter_Stage_0_2 (needs 0_0 and 0_1), Enter_Stage_0_1
                // (needs 0_0), Enter_Stage_1_1 (needs 1_0), Move_World_2 (needs Move_World_0 and
                // Move_World_1).
                if (!Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_2))
                {
                    if (Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_0) && Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_1))
                    {
                        Tutorial.StartTutorial(eTutorial_0.Enter_Stage_0_2);
                    }
                }
                else if (!Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_1))
                {
                    if (Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_0))
                    {
                        Tutorial.StartTutorial(eTutorial_0.Enter_Stage_0_1);
                    }
                }
                else if (!Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_1_1))
                {
                    if (Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_1_0))
                    {
                        Tutorial.StartTutorial(eTutorial_0.Enter_Stage_1_1);
                    }
                }
                else if (!Tutorial.CheckTutorial(eTutorial_1.Move_World_2))
                {
                    if (Tutorial.CheckTutorial(eTutorial_1.Move_World_0) && Tutorial.CheckTutorial(eTutorial_1.Move_World_1))
                    {
                        Tutorial.StartTutorial(eTutorial_1.Move_World_2);
                    }
                }
                break;
            case eUISubState.Area:
            default:
                m_This.m_goStageInfo.SetActive(false);
                m_This.m_goItemInfo.SetActive(false);
                
                // Area chain, in order: Enter_Stage_0_1 (needs 0_0), Enter_Stage_1_0 (needs
                // Stage1000 cleared), Move_World_0 (needs Endless_Dungeon_7 and Stage1009
                // cleared), Move_World_1 (needs area AreaN0001 to be current), then
                // Tutorial_Frosiland1.
                if (!Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_1))
                {
                    if (Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_0_0))
                    {
                        Tutorial.StartTutorial(eTutorial_0.Enter_Stage_0_1);
                    }
                }
                else if (!Tutorial.CheckTutorial(eTutorial_0.Enter_Stage_1_0))
                {
                    if (Stage.CheckStageClear("Stage1000"))
                    {
                        Tutorial.StartTutorial(eTutorial_0.Enter_Stage_1_0);
                    }
                }
				else if (!Tutorial.CheckTutorial(eTutorial_1.Move_World_0))
				{
					if (Tutorial.CheckTutorial(eTutorial_1.Endless_Dungeon_7) && Stage.CheckStageClear("Stage1009"))
					{
						Tutorial.StartTutorial(eTutorial_1.Move_World_0);
					}
				}
				else if (!Tutorial.CheckTutorial(eTutorial_1.Move_World_1))
				{
					if (WorldMap.m_strCurrAreaCode == "AreaN0001")
					{
						Tutorial.StartTutorial(eTutorial_1.Move_World_1);
					}
				}

                else if (!Tutorial.CheckTutorial(eTutorial_3.Tutorial_Frosiland1))
                {
                    // 필드 연출 후 월드 맵으로 이동
                    if (Stage.CheckStageClear("StagL6009") && WorldMap.m_bFirstEnter == true)
                    {
                        // The tutorial is started before Show switches to AreaL0001; Show runs
                        // UpdateUI, which calls this method again.
                        Tutorial.StartTutorial(eTutorial_3.Tutorial_Frosiland1);
                        Show(true, 0, "AreaL0001");
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Applies localized text to the return button, every slot's reward label and the clear-gift
    /// titles; it expects both slot arrays to be filled by LoadRes.
    /// </summary>
    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_ulBtnReturn, KW.Get("STR_RETURN"), true, true);

        for (int i = 0; i < m_StageInfo_0.Length; i++)
            Utility.SetTextWithFont(m_StageInfo_0[i].m_ulReward, KW.Get("STR_ED_GETREWARD"), true, true);

        for (int i = 0; i < m_StageInfo_1.Length; i++)
            Utility.SetTextWithFont(m_StageInfo_1[i].m_ulReward, KW.Get("STR_ED_GETREWARD"), true, true);

        Utility.SetTextWithFont(m_ulCG_Hud_Title, KW.Get("STR_Area_Clear01"), true, true);
        Utility.SetTextWithFont(m_ulCG_Win_Title, KW.Get("STR_Area_Clear01"), true, true);
        Utility.SetTextWithFont(m_ulCG_Win_Btn, KW.Get("STR_MSG_UNITINVEN_11"), true, true);
    }

    /// <summary>
    /// Turns the screen-space step from vDest to vTarget into a facing vector. x takes the sign of
    /// the horizontal step, y is always the absolute vertical step, and z repeats that magnitude
    /// with the vertical sign. For example, a step of (-60, 60) gives (-60, 60, 60), and (60, -60)
    /// gives (60, 60, -60).
    /// </summary>
    Vector3 Clac_CharRotate(Vector3 vDest, Vector3 vTarget)
    {
        Vector3 vRet = vTarget - vDest;
        Vector3 vNor = new Vector3(Mathf.Abs(vRet.x), Mathf.Abs(vRet.y), Mathf.Abs(vRet.y));

        if (vRet.x < 0 && vRet.y >= 0)
        {
            vRet = vNor;
            vRet.x = -vNor.x;
        }
        else if (vRet.x < 0 && vRet.y < 0)
        {
            vRet = vNor;
            vRet.x = -vNor.x;
            vRet.z = -vNor.z;
        }
        else if (vRet.x >= 0 && vRet.y < 0)
        {
            vRet = vNor;
            vRet.z = -vNor.z;
        }
        else
        {
            vRet = vNor;
        }
        return vRet;
    }

    /// <summary>
    /// Rebuilds the leader model inside m_goMyInfo and points it at target, or backwards when there
    /// is no target, then sets it running. Nothing is rebuilt while the container is active, so a
    /// new model appears only after the container has been hidden.
    /// </summary>
    public void UpdateUI_UnitRes(CUnitInfo unitInfo, GameObject target = null)
    {
        if (unitInfo == null || unitInfo.tbl == null)
            return;
        if (m_goMyInfo.activeSelf)
            return;

        if (m_Unit != null)
        {
            UnitMgr.Delete(m_Unit);
        }

        m_Unit = UnitMgr.CreateUnit(unitInfo, eUnitType.Worldmap, ePartyPos.FrontLeft);
        if (m_Unit == null)
        {
            CpDebug.Log("m_Unit is null - Failed Create at UnitMgr");
            return;
        }
        // Shadow and box collider are turned off; a disabled collider takes no part in physics
        // raycasts such as the one in Default_ToggleMenu.
        m_Unit.Active_Shadow(false);

        var BoxCol = m_Unit.gameObject.GetComponentInChildren<BoxCollider>();
        if (BoxCol != null)
            m_Unit.gameObject.GetComponentInChildren<BoxCollider>().enabled = false;

        m_goMyInfo.transform.localScale = Vector3.one;
        m_Unit.gameObject.transform.parent = m_goMyInfo.transform;
        m_Unit.gameObject.transform.localPosition = new Vector3(0f, 0f, 0f);
        
        // The whole model hierarchy is moved onto the GUI_MID layer, recursively.
        Change_Layers(m_Unit.gameObject.transform, "GUI_MID");

        float fScale = 1;
        if (m_Unit.ActCtrl != null)
        {
            fScale = m_Unit.ActCtrl.ScaleInUI;
            // Both branches choose the facing the same way, from the screen positions of the
            // container and the target as seen by m_goMyCam. The branch taken depends only on
            // whether the model has a view_CamPosition child; otherwise Dummy_Center is used.
            Transform tr = m_Unit.gameObject.transform.Find("view_CamPosition");
            if (tr != null)
            {
                if (target == null)
                {
                    m_Unit.ActCtrl.Set_MoveDir(Vector3.back);
                }
                else
                {
                    Vector3 vDest = new Vector3();
                    Vector3 vTarget = new Vector3();

                    vDest = m_goMyCam.GetComponent<Camera>().WorldToScreenPoint(m_goMyInfo.transform.position);
                    vTarget = m_goMyCam.GetComponent<Camera>().WorldToScreenPoint(target.transform.position);

                    vDest = Clac_CharRotate(vDest, vTarget);
                    m_Unit.ActCtrl.Set_MoveDir(vDest);
                }
            }
            else
            {
                tr = m_Unit.ActCtrl.Dummy_Center.transform;
                if (tr != null)
                {
                    // vCamLocal starts as a camera offset but is either unused or replaced by the
                    // Clac_CharRotate result before it reaches Set_MoveDir.
                    Vector3 vCamLocal = m_goMyCam.transform.localPosition - tr.localPosition;
                    if (target == null)
                    {
                        m_Unit.ActCtrl.Set_MoveDir(Vector3.back);
                    }
                    else
                    {
                        Vector3 vDest = new Vector3();
                        Vector3 vTarget = new Vector3();
                        vDest = m_goMyCam.GetComponent<Camera>().WorldToScreenPoint(m_goMyInfo.transform.position);
                        vTarget = m_goMyCam.GetComponent<Camera>().WorldToScreenPoint(target.transform.position);
                        vCamLocal = Clac_CharRotate(vDest, vTarget);

                        m_Unit.ActCtrl.Set_MoveDir(vCamLocal);
                    }
                }
            }
        }
        m_Unit.UnitState = eUnitState.Run;
        m_goMyInfo.transform.localScale = new Vector3(1f, 1f, 1f);
    }

    /// <summary>
    /// Places the leader model at stage obj, facing target. A null obj, a party with no leader, or
    /// a failed unit creation hides the container instead.
    /// </summary>
    public void Set_UserInfo(GameObject obj, GameObject target)
    {
        if (obj == null)
        {
            m_goMyInfo.SetActive(false);
            return;
        }

        CPartyInfo.CParty party = User.aParty[0].CurParty;
        // vLocal copies the stage position but keeps the container's own z, so the later placement
        // changes only x and y.
        Vector3 vLocal = obj.transform.localPosition;
        vLocal.z = m_goMyInfo.transform.localPosition.z;
        m_goMyInfo.transform.localPosition = obj.transform.localPosition;
        
        string strIconCode = string.Empty;
        // Scans the six slots of the first party's current party; a slot counts only with a unit,
        // a serial other than -1 and the leader flag. If several slots match, the last one wins.
        for (int i = 0; i < 6; i++)
        {
            if (party != null && party[i].unit != null && party[i].serial != -1L && party[i].bLeader)
            {
                strIconCode = party[i].unit.tbl.IconCode;
                UpdateUI_UnitRes(User.GetUnit(party[i].unit.data.Serial), target);
            }
        }

        if (strIconCode == string.Empty || m_Unit == null)
        {
            m_goMyInfo.SetActive(false);
            return;
        }

        // The model sits 20 units below the stage slot, at the container's original depth.
        vLocal.y = obj.transform.localPosition.y - 20f;
        m_goMyInfo.transform.localPosition = vLocal;

        CpTweenCmd.Active(this.gameObject, m_goMyInfo, true, 0f);
    }    

    /// <summary>
    /// Clearing the stage code whenever the map is deactivated means a reopened map starts with no
    /// stage selected.
    /// </summary>
    private void OnDisable()
    {
        Stage.m_strStageCode = string.Empty;
    }

    /// <summary>
    /// Full refresh for the area chosen by WorldMap.Get_EnterArea; an out-of-range index leaves the
    /// screen unchanged. If that area is already current, only the enter info and clear gift are
    /// refreshed. Otherwise it commits the area, saves its code under WD_LAST_STAGE, plays its BGM,
    /// switches backgrounds and buttons, tweens the map and lays out the stages.
    /// </summary>
    public void UpdateUI()
    {
        // 현재 설정된 지역 셋팅
        int nAreaIdx = WorldMap.Get_EnterArea();
        if (nAreaIdx < 0 || nAreaIdx >= User.aArea.Count)
            return;

        string strStageCode = WorldMap.Get_LastStage_Code();

        // 지역이 동일할 경우 UI갱신 필요 없음
        if (User.CurArea != null && User.CurArea.code == User.aArea[nAreaIdx].code)
        {
            UpdateUI_EnterInfo();
            // With bUpdate false, Set_StageInfo returns at once, so the existing slot layout stays
            // as it is.
            Set_StageInfo(nAreaIdx, false);

            WorldMap.Set_ClearGift_Data();
            m_This.UpdataUI_ClearGift_Hud();

            return;
        }

        User.CurArea = User.aArea[nAreaIdx];
        WorldMap.m_strCurrAreaCode = User.aArea[nAreaIdx].code;
        PlayerPrefs.SetString("WD_LAST_STAGE", User.aArea[nAreaIdx].code);
        SoundMgr.PlayBGM(User.CurArea.tbl.BGM, 1f, eLoadType.AssetBundle);

        // Area indices up to 19 use the first map set, with the Frostland button and the
        // difficulty menu; higher indices use the second set.
        if (nAreaIdx <= 19)
        {
            m_utFrostlandBtn.gameObject.SetActive(true);

            // The ship button texture changes once StagL6009 is cleared and Tutorial_Frosiland2 is
            // done.
            if (Stage.CheckStageClear("StagL6009") && Tutorial.CheckTutorial(eTutorial_3.Tutorial_Frosiland2))
            {
                CpTweenCmd.Texture(m_utFrostlandBtn.gameObject, "UITexture_Icon_Etc", "Btn_worldmap_ship00", 0f, false, eShader.Alpha);
            }
            else
            {
                CpTweenCmd.Texture(m_utFrostlandBtn.gameObject, "UITexture_Icon_Etc", "Btn_worldmap_ship01", 0f, false, eShader.Alpha);
            }

            m_utXeniaBtn.gameObject.SetActive(false);

            m_goBGTex.SetActive(true);
            m_goBGTex2.SetActive(false);

            m_goDifficult.SetActive(true);
        }
        else
        {
            m_utXeniaBtn.gameObject.SetActive(true);
            m_utFrostlandBtn.gameObject.SetActive(false);
            
            CpTweenCmd.Texture(m_utXeniaBtn.gameObject, "UITexture_Icon_Etc", "Btn_worldmap_ship00.png", 0f, false, eShader.Alpha);

            m_goBGTex.SetActive(false);
            m_goBGTex2.SetActive(true);

            m_goDifficult.SetActive(false);
        }

        // Map 위치 설정(Tween으로 이동)
        int nMapIdx = 0;
        // Area indices up to 19 wrap modulo MAX_AREA_COUNT, indices from 34 map to 7 and above,
        // and indices from 20 to 33 keep map index 0.
        if (nAreaIdx <= 19)
            nMapIdx = nAreaIdx % WorldMap.MAX_AREA_COUNT;
        else if (nAreaIdx >= 34)
            nMapIdx = nAreaIdx - 27;

        Set_Effect(nMapIdx);

        // The background glides to the map's position over 0.4 seconds with ease-in-out.
        CpTweenCmd.Position(m_goBG, 0.4f, m_avAreaPos[nMapIdx], 0f, UITweener.Method.EaseInOut, UITweener.Style.Once);

        UpdateUI_EnterInfo();

        // Changing area closes the difficulty menu.
        m_bStageToggle = false;
        UpdateUI_ToggleLvMenu();
        Set_StageInfo(nAreaIdx, true);

        UpdateUI_AreaDebuff();
        
        WorldMap.Set_ClearGift_Data();
        m_This.UpdataUI_ClearGift_Hud();
        // The gift window is closed by default whenever the area changes.
        m_This.Set_ClearGift_Win();
    }

    /// <summary>
    /// Lays out the current area's stages on one of the two slot lists. If the list recorded in
    /// m_nListIdx already sits on this map's first position, it is reused; otherwise the other list
    /// takes over and m_nListIdx swaps. For example, list 0 showing map 2 and a move to map 3 makes
    /// list 1 active, while list 0 stays where it was.
    /// </summary>
    public void Set_StageInfo(int nAreaIdx, bool bUpdate)
    {
        if (bUpdate == false)
            return;

        CpTweenCmd.Active(this.gameObject, m_goStage_0, true, 0f);
        CpTweenCmd.Active(this.gameObject, m_goStage_1, true, 0f);

        GameObject goCurStage = null;
        GameObject goTutoStage = null;


        // These placeholder arrays are always replaced by one of the slot lists below.
        CpUI_StageInfo[] aStageListA = new CpUI_StageInfo[m_StageInfo_0.Length];
        CpUI_StageInfo[] aStageListB = new CpUI_StageInfo[m_StageInfo_0.Length];
        
        int nMapIdx = 0;

        if(nAreaIdx <= 19)
            nMapIdx = nAreaIdx % WorldMap.MAX_AREA_COUNT;
        if (nAreaIdx >= 34)
            nMapIdx = nAreaIdx - 27;

        if (m_nListIdx == 0)
        {
            if (m_StageInfo_0[0].transform.localPosition == m_aStagePos[nMapIdx, 0])
            {
                // For map index 5 the list not in use is moved to row 0 positions, and for map
                // index 10 to row 7; the same rule holds in all four branches.
                if (nMapIdx == 5)
                    SetStagePosition(m_StageInfo_1, 0);
                if (nMapIdx == 10)
                    SetStagePosition(m_StageInfo_1, 7);
                aStageListA = m_StageInfo_0;
                aStageListB = m_StageInfo_1;
                m_nListIdx = 0;
            }
            else
            {
                if (nMapIdx == 5)
                    SetStagePosition(m_StageInfo_0, 0);
                if (nMapIdx == 10)
                    SetStagePosition(m_StageInfo_0, 7);
                aStageListA = m_StageInfo_1;
                aStageListB = m_StageInfo_0;
                m_nListIdx = 1;
            }
        }
        else if (m_nListIdx == 1)
        {
            if (m_StageInfo_1[0].transform.localPosition == m_aStagePos[nMapIdx, 0])
            {
                if (nMapIdx == 5)
                    SetStagePosition(m_StageInfo_0, 0);
                if (nMapIdx == 10)
                    SetStagePosition(m_StageInfo_0, 7);
                aStageListA = m_StageInfo_1;
                aStageListB = m_StageInfo_0;
                m_nListIdx = 1;
            }
            else
            {
                if (nMapIdx == 5)
                    SetStagePosition(m_StageInfo_1, 0);
                if (nMapIdx == 10)
                    SetStagePosition(m_StageInfo_1, 7);
                aStageListA = m_StageInfo_0;
                aStageListB = m_StageInfo_1;
                m_nListIdx = 0;
            }
        }


        // One slot per stage of the current area; the area must have no more than the ten slots a
        // list holds.
        for (int i = 0; i < User.CurArea.aStage.Count; i++)
        {
            aStageListA[i].transform.localPosition = m_aStagePos[nMapIdx, i];
            // In area index 34, the first stage is forced unlocked once Stage5009 is cleared.
            if (Stage.CheckStageClear("Stage5009") && nAreaIdx == 34)
                User.CurArea.aStage[0].bUnlock = true;

            // The current stage is the last played stage, unless a just-cleared stage is set in
            // WorldMap. The stage after it becomes the facing target only if it exists, has table
            // data and a code other than "-1".
            if (WorldMap.m_clearStage == null)
            {                
                if (User.CurArea.aStage[i].code == WorldMap.Get_LastStage_Code())
                {
                    goCurStage = aStageListA[i].gameObject;
                    if (i + 1 < User.CurArea.aStage.Count && User.CurArea.aStage[i + 1].tbl != null && User.CurArea.aStage[i + 1].code != "-1")
                        goTutoStage = aStageListA[i + 1].gameObject;
                }
            }
            else
            {
                if (User.CurArea.aStage[i].code == WorldMap.m_clearStage.code)
                {
                    goCurStage = aStageListA[i].gameObject;
                    if (i + 1 < User.CurArea.aStage.Count && User.CurArea.aStage[i + 1].tbl != null && User.CurArea.aStage[i + 1].code != "-1")
                        goTutoStage = aStageListA[i + 1].gameObject;
                }
            }

            bool bUnlock = User.CurArea.aStage[i].bUnlock;

            // Stage Icon
            if (bUnlock)
            {
                // Icon name is the attribute base plus _On; GetStageIconName returns an empty base
                // for attributes it does not list.
                string strIcon = GetStageIconName(StageTbl.GetData(User.CurArea.aStage[i].code).attribute) + m_strOn;
                CpTweenCmd.Texture(aStageListA[i].m_utStageIcon.gameObject, "UITexture_Icon_Etc", strIcon, 0f, false, eShader.Alpha);
                aStageListA[i].GetMaxRewardTex(StageTbl.GetData(User.CurArea.aStage[i].code), bUnlock);

                // The last stage of an area is labelled BOSS instead of getting a number.
                if (i + 1 == User.CurArea.aStage.Count)
                    Utility.SetTextWithFont(aStageListA[i].m_ulNumber, "[FFFFFF]"  + "BOSS", true, true);
                else
                {
                    // The area number shown is the table index shifted down: 8 to 14 lose 1, 15 to
                    // 21 lose 2, 35 and above lose 16. For example, index 16 with the third stage
                    // reads 14-3.
                    int nAreaTblIdx = User.CurArea.tbl.nIdx;

                    if (nAreaTblIdx > 7 && nAreaTblIdx < 15)
                        nAreaTblIdx--;
                    else if (nAreaTblIdx > 14 && nAreaTblIdx <= 21)
                        nAreaTblIdx -= 2;
                    else if (nAreaTblIdx >= 35)
                        nAreaTblIdx -= 16;

                    Utility.SetTextWithFont(aStageListA[i].m_ulNumber, "[FFFFFF]" + nAreaTblIdx + "-" + (i + 1), true, true);
                }

                Utility.SetTextWithFont(aStageListA[i].m_ulName, "[6bbfda]" + StageTbl.GetData(User.CurArea.aStage[i].code).Name[(int)Main.m_eLanguage], true, true);
            }
            else
            {
                // Locked stages use the same layout with the _Off icon and grey label colours.
                string strIcon = GetStageIconName(StageTbl.GetData(User.CurArea.aStage[i].code).attribute) + m_strOff;
                CpTweenCmd.Texture(aStageListA[i].m_utStageIcon.gameObject, "UITexture_Icon_Etc", strIcon, 0f, false, eShader.Alpha);
                aStageListA[i].GetMaxRewardTex(StageTbl.GetData(User.CurArea.aStage[i].code), bUnlock);

                if (i + 1 == User.CurArea.aStage.Count)
                    Utility.SetTextWithFont(aStageListA[i].m_ulNumber, "[AAAAAA]" + "BOSS", true, true);
                else
                {
                    int nAreaTblIdx = User.CurArea.tbl.nIdx;

                    if (nAreaTblIdx > 7 && nAreaTblIdx < 15)
                        nAreaTblIdx--;
                    else if (nAreaTblIdx > 14 && nAreaTblIdx <= 21)
                        nAreaTblIdx -= 2;
                    else if (nAreaTblIdx >= 35)
                        nAreaTblIdx -= 16;

                    Utility.SetTextWithFont(aStageListA[i].m_ulNumber, "[AAAAAA]" + nAreaTblIdx + "-" + (i + 1), true, true);
                }

                Utility.SetTextWithFont(aStageListA[i].m_ulName, "[878787]" + StageTbl.GetData(User.CurArea.aStage[i].code).Name[(int)Main.m_eLanguage], true, true);
            }

            // Repositions the stage icon to the left of the number label, following the label's
            // text width.
            CpLabel.SetTexturePosFromLabel_Auto(CpLabel.eSortType.LEFT, aStageListA[i].m_ulNumber, aStageListA[i].m_utStageIcon);

            // 별 개수 설정
            switch (User.CurArea.aStage[i].m_Data.byRank)
            {
                case 0: aStageListA[i].m_usStageRank.spriteName = "Img_RN_StageStar_00"; break;
                case 1: aStageListA[i].m_usStageRank.spriteName = "Img_RN_StageStar_01"; break;
                case 2: aStageListA[i].m_usStageRank.spriteName = "Img_RN_StageStar_02"; break;
                case 3: aStageListA[i].m_usStageRank.spriteName = "Img_RN_StageStar_03"; break;
                default: aStageListA[i].m_usStageRank.spriteName = "Img_RN_StageStar_00"; break;
            }

            // When the stage is at its table level limit and its experience has reached the
            // table's dungeon experience, the reward badge replaces the stage info.
            if (User.CurArea.aStage[i].Level == User.CurArea.aStage[i].tbl.nLimitLv &&
                User.CurArea.aStage[i].m_Data.wExp >= User.CurArea.aStage[i].tbl.nDungeonExp)
            {
                aStageListA[i].m_goReward.SetActive(true);
                aStageListA[i].m_goStageInfo.SetActive(false);
            }
            else
            {
                aStageListA[i].m_goReward.SetActive(false);
                aStageListA[i].m_goStageInfo.SetActive(true);
            }
        }

        // Null stage arguments here hide the leader model.
        Set_UserInfo(goCurStage, goTutoStage);
    }

    /// <summary>
    /// Refreshes the three difficulty option labels, names the current difficulty on the menu
    /// button, and shows the drop-down when m_bStageToggle is set. A difficulty other than 0, 1 or
    /// 2 leaves the button label unchanged.
    /// </summary>
    public static void UpdateUI_ToggleLvMenu()
    {
        if (m_This == null)
            return;

        Utility.SetTextWithFont(m_This.m_ulExNormal, KW.Get("STR_DIFFICULTY_00"), true, true);
        Utility.SetTextWithFont(m_This.m_ulExHero, KW.Get("STR_DIFFICULTY_01"), true, true);
        Utility.SetTextWithFont(m_This.m_ulExLegend, KW.Get("STR_DIFFICULTY_02"), true, true);

        switch (WorldMap.Get_CurrDifficultLv())
        {
            case 0: Utility.SetTextWithFont(m_This.m_ulExMenu, KW.Get("STR_DIFFICULTY_00"), true, true); break;
            case 1: Utility.SetTextWithFont(m_This.m_ulExMenu, KW.Get("STR_DIFFICULTY_01"), true, true); break;
            case 2: Utility.SetTextWithFont(m_This.m_ulExMenu, KW.Get("STR_DIFFICULTY_02"), true, true); break;
        }

        m_This.m_goExpendMenu.SetActive(m_bStageToggle);
    }

    public static void Show_StageToggle()
    {
        bool bToggle = true;
        if (m_This == null)
            return;

        // XOR with true flips the open state on each call.
        m_bStageToggle ^= bToggle;
        UpdateUI_ToggleLvMenu();
    }

    /// <summary>
    /// Switches to difficulty nValue and refreshes the map. A request for the current difficulty,
    /// or for one above what Get_CanMaxStageCode allows, only closes the menu; the second also
    /// shows a message for difficulty 1 or 2.
    /// </summary>
    public static void Change_DifficultLv(int nValue)
    {
        if (m_This == null)
            return;

        // Current difficulty is the last area index divided by MAX_AREA_COUNT in integers, except
        // that indices of 14 and above always count as 3.
        int nCurrLv = WorldMap.Get_LastArea() / WorldMap.MAX_AREA_COUNT;
        if (WorldMap.Get_LastArea() >= 14)
            nCurrLv = 3;

        // 이미 설정된 난이도인 경우
        if (nCurrLv == nValue)
        {
            CpDebug.Log("Already Same Difficulty Lv");
            m_bStageToggle = false;
            UpdateUI_ToggleLvMenu();
            return;
        }

        int nMaxLv = WorldMap.Get_CanMaxStageCode() / WorldMap.MAX_AREA_COUNT;
        // 플레이 불가능 난이도인 경우
        if (nValue > nMaxLv)
        {
            if (nValue == 1)
                CenterMsg.Show(KW.Get("STR_MSG_DIFFICULTY_00"));
            else if (nValue == 2)
                CenterMsg.Show(KW.Get("STR_MSG_DIFFICULTY_01"));

            m_bStageToggle = false;
            UpdateUI_ToggleLvMenu();
            return;
        }

        int nAreaIdx = -1;

        // The area last used at that difficulty is preferred; a negative result falls back to
        // WorldMap.Get_LastAreaLv.
        nAreaIdx = WorldMap.Load_UserAreaIdx(nValue);
        if (nAreaIdx < 0)
            nAreaIdx = WorldMap.Get_LastAreaLv(nValue);

        Stage.m_strAreaCode = User.aArea[nAreaIdx].code;
        WorldMap.m_strCurrAreaCode = Stage.m_strAreaCode;
        m_This.UpdateUI();
    }

    /// <summary>
    /// Keeps the difficulty menu open only if the ray hits a stage slot, a difficulty option or the
    /// menu's parent, matched by object name; any other hit, or no hit at all, closes it.
    /// </summary>
    void Default_ToggleMenu(Ray ray)
    {
        RaycastHit hit;
        // World에서 Ray를 발사하여 충돌체가 있는지 확인
        if (Physics.Raycast(ray, out hit))
        {
            // 스테이지 또는 난이도 메뉴 클릭시 유지
            bool bKeep = hit.transform.name.Contains("stage_slot_") ||
                hit.transform.name.Contains("hero") ||
                hit.transform.name.Contains("normal") ||
                hit.transform.name.Contains("legend");

            if (!bKeep && hit.transform.name != m_goExpendMenu.transform.parent.name)
            {
                m_bStageToggle = false;
            }
        }
        else
        {
            m_bStageToggle = false;
        }

        UpdateUI_ToggleLvMenu();
    }

    /// <summary>
    /// Quick-battle pacing runs first, before any sub-state checks, so a batch continues while the
    /// map is open in any sub-state. Swipes are read only in the Area sub-state and while no quest
    /// dialog is shown.
    /// </summary>
    void Update()
    {
        Update_ProcQuickBattle_5();

        // UI가 비활성화 되어있으면 무시
        if (m_This == null)
            return;

        if (CpUI_QuestMent.IsShow())
            return;

        if (m_eUIState != eUISubState.Area)
        {
            bScroll = false;
            return;
        }

        // 월드맵 메뉴 비활성화시 난이도 메뉴 비활성화 처리
        if (Input.GetMouseButtonDown(0) && m_bStageToggle)
        {
            Ray ray = UIMgr.UICamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
            Default_ToggleMenu(ray);
            return;
        }

        if (Input.GetMouseButtonDown(0) && !bScroll)
        {
            bScroll = true;
            fdTime = 0;
            fDestPos_X = Input.mousePosition.x;
            fCheckPos_X = fDestPos_X;
        }

        // The swipe window counts from the press; holding past fLimitTime cancels the gesture
        // without changing area.
        if (bScroll)
        {
            fdTime += Time.deltaTime;
            if (fdTime >= fLimitTime)
            {
                bScroll = false;
                fdTime = 0;
                return;
            }

            if (Input.GetMouseButtonUp(0))
            {
                bScroll = false;
                fdTime = 0;
                fCheckPos_X = Input.mousePosition.x;
                
                // Press x minus release x: pressing at 800 and releasing at 500 gives 300, which
                // reaches the 200 limit and moves to the next area. Dragging right gives a
                // negative value and moves to the previous area, and a travel of 150 does nothing.
                float fBet = fDestPos_X - fCheckPos_X;
                
                if (Mathf.Abs(fBet) < fDistance)    return;

                if (fBet < 0)
                    WorldMap.PrevArea();
                else
                    WorldMap.NextArea();
            }
        }

    }

    /// <summary>
    /// Sends the next batch request once a second has passed since the last one, and ends the batch
    /// after five sends, resetting both counters.
    /// </summary>
    void Update_ProcQuickBattle_5()
    {
        if (m_bDoingQuickBattle_5 == false)
            return;
        if (m_fLastQuickBattleSendTime + 1f > Time.time)
            return;

        if (m_nQuickBattleProcCnt >= 5)
        {
            m_bDoingQuickBattle_5 = false;

            m_nQuickBattleProcCnt = 0;
            m_nQuickBattleRecvCnt = 0;
            return;
        }
        else
        {
            ProcUseQuickBattle();
        }
    }

    /// <summary>
    /// Sends one quick-battle request for the selected stage after checking tickets, a rank of 3,
    /// stamina and inventory. Any failed check shows its message and clears the batch flag, which
    /// stops a running batch. The send counter and timestamp change only when a request is actually
    /// sent.
    /// </summary>
    public static void ProcUseQuickBattle()
    {
        if (Stage.m_Stage == null)
            return;
        if (Stage.m_Stage.tbl == null)
            return;
        if (User.CurArea.tbl == null)
            return;

        // Ticket cost comes from the stage table and is checked against the count of the RaidTick0
        // item.
        int ticketCost = Stage.m_Stage.tbl.nBattleTicket;

        CItemData ticketData = ItemTbl.GetData("RaidTick0");
        if (ticketData == null) return;

        if (User.GetItemCnt(ticketData) < ticketCost)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_STAGEINFO_00"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            m_bDoingQuickBattle_5 = false;
            return;
        }

        if (Stage.m_Stage.m_Data.byRank < 3)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_STAGEINFO_01"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            m_bDoingQuickBattle_5 = false;
            return;
        }

        // Cost type 0 checks SP and 1 checks AP, both against the table's nCostSP. When short, the
        // buy dialog opens if none of the seven drink items are held, and the use dialog opens
        // otherwise.
        switch (Stage.m_Stage.tbl.nCostType)
        {
            case 0:
                if (User.data.nSp < Stage.m_Stage.tbl.nCostSP)
                {
                    if (User.GetItemCount((int)eItemCode.Sp_Drink_1) <= 0 &&
                        User.GetItemCount((int)eItemCode.Sp_Drink_2) <= 0 &&
                        User.GetItemCount((int)eItemCode.Sp_Drink_3) <= 0 &&
                        User.GetItemCount((int)eItemCode.Sp_Drink_4) <= 0 &&
                        User.GetItemCount((int)eItemCode.Sp_Drink_5) <= 0 &&
                        User.GetItemCount((int)eItemCode.Sp_Drink_6) <= 0 &&
                        User.GetItemCount((int)eItemCode.Sp_Drink_7) <= 0)
                        MsgBox.Open(eMsgBoxType.BuySp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    else
                        MsgBox.Open(eMsgBoxType.UseSp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    m_bDoingQuickBattle_5 = false;
                    return;
                }
                break;
            case 1:
                if (User.data.nAp < Stage.m_Stage.tbl.nCostSP)
                {
                    if (User.GetItemCount((int)eItemCode.Ap_Drink_1) <= 0 &&
                        User.GetItemCount((int)eItemCode.Ap_Drink_2) <= 0 &&
                        User.GetItemCount((int)eItemCode.Ap_Drink_3) <= 0 &&
                        User.GetItemCount((int)eItemCode.Ap_Drink_4) <= 0 &&
                        User.GetItemCount((int)eItemCode.Ap_Drink_5) <= 0 &&
                        User.GetItemCount((int)eItemCode.Ap_Drink_6) <= 0 &&
                        User.GetItemCount((int)eItemCode.Ap_Drink_7) <= 0)
                        MsgBox.Open(eMsgBoxType.BuyAp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    else
                        MsgBox.Open(eMsgBoxType.UseAp, "default", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    m_bDoingQuickBattle_5 = false;
                    return;
                }
                break;
        }
        if (Party.CheckInvenForEnterStage() == false)
        {
            m_bDoingQuickBattle_5 = false;
            return;
        }

        m_nQuickBattleProcCnt += 1;
        m_fLastQuickBattleSendTime = Time.time;

        QUICKBATTLE_REQ_C_TO_S send = new QUICKBATTLE_REQ_C_TO_S(true);
        send.wStageIdx = Stage.m_Stage.tbl.wIdx;
        send.nTicketCost = ticketCost;
        Net.Send(LINE.GAME, MSGT.BATTLE, (int)MSGT_BATTLE._QUICKBATTLE_REQ_C_TO_S, send);
    }

    /// <summary>
    /// Starts a batch of up to five quick battles: resets the counters, clears the reward list and
    /// sends the first request now; Update sends the rest.
    /// </summary>
    public static void ProcUseQuickBattle_5()
    {
        m_bDoingQuickBattle_5 = true;
        m_nQuickBattleProcCnt = 0;
        m_nQuickBattleRecvCnt = 0;

        CpUI_Reward_QuickBattle.InitRewardList();

        ProcUseQuickBattle();
    }

    /// <summary>
    /// Sets the layer on tr and, recursively, on every descendant.
    /// </summary>
    public static void Change_Layers(Transform tr, string name)
    {
        tr.gameObject.layer = LayerMask.NameToLayer(name);

        foreach (Transform t in tr)
        {
            Change_Layers(t, name);
        }
    }

    /// <summary>
    /// Maps a stage attribute to its world map icon base name; unlisted attributes give an empty
    /// string.
    /// </summary>
    public string GetStageIconName(eAttribute eAttribute)
    {
        string strRet = string.Empty;
        
        switch (eAttribute)
        {
            case eAttribute.Tree: strRet += "Img_Material_Tree_Worldmap"; break;
            case eAttribute.Fire: strRet += "Img_Material_Fire_Worldmap"; break;
            case eAttribute.Earth: strRet += "Img_Material_Ground_Worldmap"; break;
            case eAttribute.Iron: strRet += "Img_Material_Metal_Worldmap"; break;
            case eAttribute.Water: strRet += "Img_Material_Water_Worldmap"; break;
        }

        return strRet;
    }

    /// <summary>
    /// Map indices below 7 use the first effect set, in which effect 7 replaces effect 1 once
    /// StagL6009 is cleared and Tutorial_Frosiland1 is done. Higher indices use the second set.
    /// </summary>
    void Set_Effect(int nIdx)
    {
        if (nIdx < 7)
        {
            if (Stage.CheckStageClear("StagL6009") && Tutorial.CheckTutorial(eTutorial_3.Tutorial_Frosiland1))
            {
                m_goEfxObj[1].SetActive(false);
                m_goEfxObj[7].SetActive(true);
            }
            else
            {
                m_goEfxObj[1].SetActive(true);
                m_goEfxObj[7].SetActive(false);
            }

            m_goEfx.SetActive(true);
            m_goEfx2.SetActive(false);
        }
        else
        {
            m_goEfx.SetActive(false);
            m_goEfx2.SetActive(true);
        }
    }

    /// <summary>
    /// Moves every slot of stageInfo to row nStagePos of m_aStagePos; the loop length comes from
    /// m_StageInfo_0, so stageInfo needs at least as many entries.
    /// </summary>
    public void SetStagePosition(CpUI_StageInfo[] stageInfo, int nStagePos)
    {
        for (int i = 0; i < m_StageInfo_0.Length; i++)
        {
            stageInfo[i].transform.localPosition = m_aStagePos[nStagePos, i];
        }
    }

    /// <summary>
    /// Shows the debuff text of the current area's table entry; a null area code leaves the label
    /// as it is.
    /// </summary>
    public void UpdateUI_AreaDebuff()
    {
        if (WorldMap.m_strCurrAreaCode != null)
        {
            CAreaData aData = AreaTbl.GetData(WorldMap.m_strCurrAreaCode);
            m_This.m_ulAreaDebuff.gameObject.SetActive(true);

            // For an unrecognized debuff type, Get_Debuff_Str hides the label and returns an empty
            // string, so the label ends hidden and blank.
            Utility.SetTextWithFont(m_This.m_ulAreaDebuff, Get_Debuff_Str(aData.nAreaDebuff), true, true);
        }
    }

    /// <summary>
    /// Maps each area debuff type to its localized string; any other type hides the debuff label
    /// and returns an empty string.
    /// </summary>
    string Get_Debuff_Str(eAreaDebuffType areaDebuffType)
    {
        string strRet = string.Empty;

        switch (areaDebuffType)
        {
            case eAreaDebuffType.PTree: strRet = KW.Get("STR_Area00000");  break;
            case eAreaDebuffType.PFire: strRet = KW.Get("STR_Area00001"); break;
            case eAreaDebuffType.PGround: strRet = KW.Get("STR_Area00002"); break; 
            case eAreaDebuffType.PMetal: strRet = KW.Get("STR_Area00003"); break;
            case eAreaDebuffType.PWater: strRet = KW.Get("STR_Area00004"); break;
            case eAreaDebuffType.FMonter: strRet = KW.Get("STR_Area00005"); break;
            case eAreaDebuffType.FVasin: strRet = KW.Get("STR_Area00006"); break;
            default:
                m_This.m_ulAreaDebuff.gameObject.SetActive(false);
                m_This.m_ulAreaDebuff.text =  "BUG";
                
                break;
        }

        return strRet;
    }

    #region Clear Gift ==========================================================================
    // 클리어 보상 정보
    // Hud = CG
    // Win = CG_Win
    public void UpdataUI_ClearGift_Hud()
    {
        // Resolves the area's clear gift and fills the HUD for the gift state held in WorldMap. A
        // gift code of "0" or an unknown item clears m_curGiftData and hides the slot. Incomplete
        // and Possible show stars as current / total, for example "12 / 30"; Possible also lights
        // m_goEffect, and Complete shows localized completed text.
        string strGift = User.CurArea.tbl.strClearGift;

        m_curGiftData = ItemTbl.GetData(strGift);

        if (strGift.Equals("0") || m_curGiftData == null)
        {
            m_curGiftData = null;
            m_CG_Hud_Slot.gameObject.SetActive(false);
            m_ulCG_Hud_Title.text			= "BUG";
            m_ulCG_Hud_StarNum.text			= "BUG";
            return;
        }
        
        if (m_curGiftData == null)
            return;

        switch (WorldMap.m_eGfitState)
        {
            case eGiftState.Incomplete:
                Utility.SetTextWithFont(m_This.m_ulCG_Hud_StarNum, string.Format("{0} / {1}", WorldMap.m_curStarNum,WorldMap.m_totalStarNum), true, true);
                m_CG_Hud_Slot.UpdateData(m_curGiftData);
                m_CG_Hud_Slot.gameObject.SetActive(true);
                m_goEffect.SetActive(false);
                break;
            case eGiftState.Possible:
                Utility.SetTextWithFont(m_This.m_ulCG_Hud_StarNum, string.Format("{0} / {1}", WorldMap.m_curStarNum, WorldMap.m_totalStarNum), true, true);
                m_CG_Hud_Slot.UpdateData(m_curGiftData);
                m_CG_Hud_Slot.gameObject.SetActive(true);
                m_goEffect.SetActive(true);
                break;
            case eGiftState.Complete:
                Utility.SetTextWithFont(m_This.m_ulCG_Hud_StarNum, KW.Get("STR_Area_Clear03"), true, true);
                m_CG_Hud_Slot.UpdateData(m_curGiftData);
                m_CG_Hud_Slot.gameObject.SetActive(true);
                m_goEffect.SetActive(false);
                break;
            default:
                Debug.LogFormat("CpUI_WorldMap.UpdataUI_ClearGift_Hud() -- BUG");
                break;
        }

    }

    /// <summary>
    /// Closes the gift window by default. With bShow true it copies the HUD star text, shows the
    /// gift with the table's gift count and sets the button sprite and gauge by gift state. When no
    /// gift is resolved, it shows a grey button and hides the gauge.
    /// </summary>
    public void Set_ClearGift_Win(bool bShow = false)
    {
        if(bShow == false)
        {
            m_CG_Win_Root.SetActive(false);
        }
        else
        {
            m_CG_Win_Root.SetActive(true);

            m_usCG_Win_Gage.gameObject.SetActive(true);
            
            Utility.SetTextWithFont(m_This.m_ulCG_Win_StarNum, m_This.m_ulCG_Hud_StarNum.text, true, true);

            if (m_curGiftData == null)
            {
                Debug.LogFormat("CpUI_WorldMap.Set_ClearGift_Win() -- BUG");
                m_This.m_usCG_Win_Btn.spriteName = "Img_Box00_Gray";
                m_ulCG_Win_Title.text			= "BUG";
                m_ulCG_Hud_StarNum.text			= "BUG";
                m_CG_Win_Slot.gameObject.SetActive(true);
                m_usCG_Win_Gage.gameObject.SetActive(false);
                return;
            }

            CItemData itemData = ItemTbl.GetData(User.CurArea.tbl.strClearGift);
            CItem item = new CItem();
            item.m_Tbl = itemData;
            m_CG_Win_Slot.UpdateMsgData(item, User.CurArea.tbl.nClearGiftNum);
            Utility.SetTextWithFont(m_This.m_ulCG_Win_Benefit, m_curGiftData.aName[(int)Main.m_eLanguage], true, true);

            switch (WorldMap.m_eGfitState)
            {
                case eGiftState.Incomplete:
                    m_This.m_usCG_Win_Btn.spriteName = "Img_Box00_Gray";
                    // Fill is current stars over total; for example, 12 of 30 stars gives 0.4.
                    // Possible and Complete both show a full gauge.
                    m_usCG_Win_Gage.fillAmount = (float)1 / (float)WorldMap.m_totalStarNum * (float)WorldMap.m_curStarNum;
                    break;
                case eGiftState.Possible:
                    m_This.m_usCG_Win_Btn.spriteName = "Btn_RN02";
                    m_usCG_Win_Gage.fillAmount = 1;
                    break;
                case eGiftState.Complete:
                    m_This.m_usCG_Win_Btn.spriteName = "Img_Box00_Gray";
                    m_usCG_Win_Gage.fillAmount = 1;
                    break;
                default:
                    break;
            }
        }
    }

    #endregion
}
