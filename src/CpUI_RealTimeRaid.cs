/*
 * Drives the real-time raid stage selection screen. LoadRes instantiates the prefab under the
 * clipping UI root and leaves it inactive. Show(true) loads it if needed, wires the list's update
 * callback to UpdateUI_Slot, refreshes RealTimeRaid's stage info and redraws. UpdateUI places the
 * selection marker, fills in the selected stage's title, challenge count and five reward slots,
 * then rebuilds the scrolling list. The list calls UpdateUI_Slot for each slot, which draws every
 * stage icon except the selected one, whose slot carries the _Select texture.
 */
using UnityEngine;

public class CpUI_RealTimeRaid : MonoBehaviour
{
    public static CpUI_RealTimeRaid m_This = null;
    public static void LoadRes()
    {
        GameObject goUI = (GameObject)ResourceMgr.Instantiate("UI", "RealTimeRaid");
        m_This = goUI.GetComponent<CpUI_RealTimeRaid>();
        if (m_This == null)
        {
            CpDebug.Log("CpUI_SelectRaid 없음 Prefabs/UI/RealTimeRaid");
            return;
        }

        goUI.transform.parent = UIMgr.UIClipping.transform;
        goUI.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
        goUI.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        UIMgr.AdjustUISize(goUI);
        // Left inactive, so the screen appears only when Show(true) activates it after filling it.
        goUI.SetActive(false);
    }

    public static CpUI_RealTimeRaid Show(bool bShow, bool bDestroyImmediately = false)
    {
        if (bShow == false)
        {
            if (m_This == null) { return null; }

            m_This.gameObject.SetActive(false);

            GameObject.Destroy(m_This.gameObject);

            return null;
        }

        if (m_This == null)
        {
            LoadRes();
        }

        // Set on every Show(true), so the list's per-slot refresh calls this instance's
        // UpdateUI_Slot.
        m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;
        // Stage info is refreshed before UpdateUI, which reads RealTimeRaid.m_SeletedStage and
        // m_nSelectIdx.
        RealTimeRaid.SetStageInfo();

        m_This.UpdateUI();
        m_This.gameObject.SetActive(true);
        return m_This;
    }

    public CpUIList m_CpUIList;
    /// <summary>
    /// Eighteen list slots; the list slot index passed to UpdateUI_Slot indexes these three arrays.
    /// </summary>
    public UITexture[] m_aUtSlot = new UITexture[18];
    public GameObject[] m_aGoSlot_Root = new GameObject[18];    
    public GameObject[] m_aGoSlot_Img = new GameObject[18];

    public CpUI_ItemSlot[] m_giftSlot = new CpUI_ItemSlot[5];

    public GameObject m_goReady;
    public UITexture m_utSlot_Left;
    public UILabel m_ulStageTitle;
    public UILabel m_ulSubdue;
    public UILabel m_ulGiftTitle;
    public UILabel m_ulRaidTitle;
    public UILabel m_ulReadyBtn;
    public UILabel m_ulContent_First;
    public UILabel m_ulChallenge;

    public Transform m_goSelectSlot;

    public void UpdateUI()
    {
        // 항상 기본값이 처음에 위치해 있는다.
        if (RealTimeRaid.m_nSelectIdx == -1)
        {
            m_goSelectSlot.transform.localPosition = new Vector3(0f, 0f, m_goSelectSlot.transform.localPosition.z);
        }
        else
        {
            // m_nSelectIdx is a list slot index, so the marker takes that slot root's local
            // position.
            m_goSelectSlot.localPosition = m_aGoSlot_Root[RealTimeRaid.m_nSelectIdx].transform.localPosition;
        }

        m_goReady.SetActive(true);
        m_CpUIList.gameObject.SetActive(true);

        UpdateUI_StageInfo();

        // The list length is the number of real-time raid stages; UpdateListAll then calls
        // UpdateUI_Slot for each slot.
        m_CpUIList.m_nItemCnt = StageTbl.m_aRealTimeRaid.Count;
        m_CpUIList.UpdateListAll();
        m_CpUIList.Reposition();
    }

    /// <summary>
    /// nListIdx is a slot in the 18-slot view and nDataIdx is an index into
    /// StageTbl.m_aRealTimeRaid; a slot past the end of the table has its image root hidden.
    /// </summary>
    public void UpdateUI_Slot(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_aUtSlot.Length) { return; }
        if (nDataIdx < 0 || nDataIdx >= StageTbl.m_aRealTimeRaid.Count)
        {
            m_aGoSlot_Img[nListIdx].gameObject.SetActive(false);
            return;
        }

        // Item View에서 선택된 선택된 슬롯의 모양은 좌하단에 표시되기때문에 감춰줌
        if (StageTbl.m_aRealTimeRaid[nDataIdx].wIdx == RealTimeRaid.m_SeletedStage.wIdx) { return; }

        CStageData stageData = StageTbl.m_aRealTimeRaid[nDataIdx];
        if (stageData == null) { return; }

        string strSlotPath = stageData.strStageIcon;
        if (RealTimeRaid.m_SeletedStage == null || RealTimeRaid.m_SeletedStage != stageData)
        {
            strSlotPath = stageData.strStageIcon;
        }

        // Stages other than the selected one get their plain icon texture.
        CpTweenCmd.Texture(m_aUtSlot[nListIdx].gameObject, "UITexture_Etc", strSlotPath, 0f, false, eShader.Alpha);
        m_aUtSlot[nListIdx].gameObject.SetActive(true);
    }

    private void UpdateUI_StageInfo()
    {
        if (RealTimeRaid.m_SeletedStage == null) { return; }

        // The challenge text is formatted with the user's raid count and a fixed 5 as its two
        // arguments.
        Utility.SetTextWithFont(m_ulChallenge, string.Format(KW.Get("STR_RAID_STAGE03"), User.data.byRealRaidCnt, 5));

        UpdateUI_SelectSlot();

        // Stage names are stored per language and indexed by the eLanguage value cast to int.
        Utility.SetTextWithFont(m_ulStageTitle, string.Format("{0}", RealTimeRaid.m_SeletedStage.Name[(int)Main.m_eLanguage]));
        // One CItem is reused: each pass replaces its m_Tbl with the table row for the stage's
        // reward id, and a slot whose id has no row is hidden.
        CItem item = new CItem();
        for (int i = 0; i < 5; i++)
        {
            item.m_Tbl = ItemTbl.GetData(RealTimeRaid.m_SeletedStage.aItemIcon[i]);
            if (item.m_Tbl == null) { m_giftSlot[i].gameObject.SetActive(false); }
            else                    { m_giftSlot[i].UpdateMsgData(item, 0); }
        }
        Utility.SetTextWithFont(m_ulSubdue, string.Format(KW.Get("STR_RAID_STAGE00"), RealTimeRaid.m_SeletedStage.nClearPoint));
        Utility.SetTextWithFont(m_ulGiftTitle, KW.Get("STR_RAID_STAGE01"));

        Utility.SetTextWithFont(m_ulContent_First, KW.Get("STR_RAID_STAGE02"));
        Utility.SetTextWithFont(m_ulReadyBtn, KW.Get("STR_MESSAGE_45"));
    }

    private void UpdateUI_SelectSlot()
    {
        // Converts the selected list slot to a data index; on -1, the first stage is used and slot
        // 6 is taken as the selected slot.
        int nDataIdx = m_CpUIList.GetDataIdx(RealTimeRaid.m_nSelectIdx);
        if (nDataIdx == -1)
        {
            nDataIdx = 0;
            RealTimeRaid.m_nSelectIdx = 6;
        }

        // The selected stage's icon name gets suffixes: an icon X loads X_Select into its list
        // slot and X_Big into the large left preview.
        string strSlotPath = StageTbl.m_aRealTimeRaid[nDataIdx].strStageIcon + "_Select";
        string strSlotPath_Left = StageTbl.m_aRealTimeRaid[nDataIdx].strStageIcon + "_Big";

        CpTweenCmd.Texture(m_aUtSlot[RealTimeRaid.m_nSelectIdx].gameObject, "UITexture_Etc", strSlotPath, 0f, false, eShader.Alpha);
        CpTweenCmd.Texture(m_utSlot_Left.gameObject, "UITexture_Etc", strSlotPath_Left, 0f, false, eShader.Alpha);
    }
}
