/*
 * Shows the battle arena record list the same way as the ranking list: created once under the
 * clipping root, title set, and a pooled list bound to BattleArena.m_aRecordData through
 * UpdateUI_RecordSlot with nine row views. Closing also refreshes the arena's alert display
 * through CpUI_BattleArena.UpdateUI_Alram.
 */
using UnityEngine;

public class CpUI_BattleArena_Record : MonoBehaviour
{
    public static CpUI_BattleArena_Record m_This = null;
    public static CpUI_BattleArena_Record Show(bool bShow)
    {
        if (false == bShow)
        {
            // Runs on every close request, even when the panel was never opened, because it comes
            // before the instance check.
            CpUI_BattleArena.UpdateUI_Alram();
            if (null == m_This) return null;
            GameObject.Destroy(m_This.gameObject);
            m_This = null;
            return null;
        }

        if (null == m_This)
        {
            GameObject goPrefabs = ResourceMgr.Instantiate("UI", "BattleArena_Record", eLoadType.AssetBundle);
            m_This = goPrefabs.GetComponent<CpUI_BattleArena_Record>();
            if (null == m_This)
            {
                CpDebug.Log("CpUI_Chatting 없음 Prefabs/UI/BattleArena_Record");
                return null;
            }
            goPrefabs.transform.parent = UIMgr.UIClipping.transform;
            goPrefabs.transform.localPosition = new Vector3(0.0f, 0.0f, -100.0f);
            goPrefabs.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            UIMgr.AdjustUISize(goPrefabs);
        }
        m_This.UpdateUI_KW();
        m_This.UpdateUI();

        return m_This;
    }

    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_BATTLEINFO_LIST"), true, true);
    }
    public void UpdateUI()
    {
        // Rebinding the callback and recounting on each call lets a repeated show reflect new
        // record data.
        m_ulRankList.onUpdateList = new CpUIList.OnUpdateList(UpdateUI_RecordSlot);
        m_ulRankList.m_nItemCnt = BattleArena.m_aRecordData.Count;
        m_ulRankList.Reposition();
        m_ulRankList.UpdateListAll();
    }

    public void UpdateUI_RecordSlot(int nListIdx, int nDataIdx)
    {
        // Same guards as the ranking slots: out-of-pool slot indices are logged and skipped, and
        // data indices past the records hide the row.
        if (0 > nListIdx || m_cpRecordInfo.Length <= nListIdx)
        {
            CpDebug.Log(nDataIdx);
            return;
        }
        if (0 > nDataIdx || nDataIdx >= BattleArena.m_aRecordData.Count)
        {
            m_cpRecordInfo[nListIdx].gameObject.SetActive(false);
            return;
        }
        m_cpRecordInfo[nListIdx].gameObject.SetActive(true);
        m_cpRecordInfo[nListIdx].UpdateUI(BattleArena.m_aRecordData[nDataIdx]);
    }

    /// <summary>
    /// Returns -1 while no panel exists; otherwise the list maps the slot to its data index.
    /// </summary>
    public static int GetDataIdx(int nListIdx)
    {
        if (null == m_This) return -1;
        return m_This.m_ulRankList.GetDataIdx(nListIdx);
    }

    public CpUIList m_ulRankList;
    public UILabel m_ulTitle;

    public CpUI_BattleArena_RecordInfo[] m_cpRecordInfo = new CpUI_BattleArena_RecordInfo[9];
}
