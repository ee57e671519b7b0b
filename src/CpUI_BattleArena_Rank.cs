/*
 * Shows the battle arena ranking as a pooled scrolling list. Show creates the panel once under the
 * clipping UI root, then sets its title and binds the list. The list calls UpdateUI_RankSlot with
 * a slot index and a data index, and that method fills one of nine row views from
 * BattleArena.m_aRankData. Show(false) destroys the panel and clears the static instance.
 */
using UnityEngine;

public class CpUI_BattleArena_Rank : MonoBehaviour
{
    public enum eUIState
    {
        Rank,
        Info,
        CNT,
    }

    public static CpUI_BattleArena_Rank m_This = null;
    public static CpUI_BattleArena_Rank Show(bool bShow)
    {
        if (false == bShow)
        {
            if (null == m_This) return null;
            GameObject.Destroy(m_This.gameObject);
            m_This = null;
            return null;
        }

        if (null == m_This)
        {
            GameObject goPrefabs = ResourceMgr.Instantiate("UI", "BattleArena_Ranking", eLoadType.AssetBundle);
            m_This = goPrefabs.GetComponent<CpUI_BattleArena_Rank>();
            if (null == m_This)
            {
                CpDebug.Log("CpUI_Chatting 없음 Prefabs/UI/BattleArena_Ranking");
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
        Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_BA_RANK"), true, true);
    }

    public void UpdateUI()
    {
        // The callback is rebound and the item count is read from m_aRankData on every call, so
        // showing again picks up a changed list before every slot is repositioned and redrawn.
        m_ulRankList.onUpdateList = new CpUIList.OnUpdateList(UpdateUI_RankSlot);
        m_ulRankList.m_nItemCnt = BattleArena.m_aRankData.Count;
        m_ulRankList.Reposition();
        m_ulRankList.UpdateListAll();
    }

    /// <summary>
    /// Returns -1 while the panel is not open; otherwise it maps a visible slot to its data index
    /// through the list.
    /// </summary>
    public static int GetDataIdx(int nListIdx)
    {
        if (null == m_This) return -1;
        return m_This.m_ulRankList.GetDataIdx(nListIdx);
    }

    public void UpdateUI_RankSlot(int nListIdx, int nDataIdx)
    {
        // A slot index outside the nine row views is only logged. A data index past the data, such
        // as when there are fewer entries than views, hides that row.
        if (0 > nListIdx || m_cpRankInfo.Length <= nListIdx)
        {
            CpDebug.Log(nDataIdx);
            return;
        }
        if (0 > nDataIdx || nDataIdx >= BattleArena.m_aRankData.Count)
        {
            m_cpRankInfo[nListIdx].gameObject.SetActive(false);
            return;
        }
        m_cpRankInfo[nListIdx].gameObject.SetActive(true);
        m_cpRankInfo[nListIdx].UpdateUI(BattleArena.m_aRankData[nDataIdx]);
    }

    public UILabel m_ulTitle;

    public CpUIList m_ulRankList;

    public CpUI_BattleArena_RankInfo[] m_cpRankInfo = new CpUI_BattleArena_RankInfo[9];
}
