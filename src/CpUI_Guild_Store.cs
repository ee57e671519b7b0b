/*
 * Drives the guild store window as a single instance in m_This. Show builds it once, and every
 * call then rewires the list callback and rebuilds the item list from Guild.m_aStoreData. It also
 * refreshes the texts, the arena rank icon and the player's guild points. Each visible row hands
 * its store entry to a CpUI_GuildStore_Slot, which draws it.
 */
using UnityEngine;
using System;
using System.Text;

public class CpUI_Guild_Store : MonoBehaviour
{
    static public CpUI_Guild_Store m_This = null;

    public UIDraggablePanel m_DragablePanel = null;
    public CpUIList m_CpUIList = null;

    public UITexture m_utGuildNPC = null;
    public UITexture m_utRank = null;
    public UILabel m_ulLevelText = null;
    public UILabel m_ulLevel = null;
    public UILabel m_ulSpeech = null;

    public CpUI_GuildStore_Slot[] m_aSelectGachaSlot = new CpUI_GuildStore_Slot[18];

    StringBuilder m_sbGuildPoint = new StringBuilder();

    /// <summary>
    /// Returns true whenever an instance exists, whether or not it is active.
    /// </summary>
    public static bool IsShow()
    {
        if (m_This == null)
        {
            return false;
        }
        return true;
    }

    public static CpUI_Guild_Store Show(bool bShow)
    {
        if (bShow == false)
        {
            if (m_This == null)
                return null;

            CpDestroy.Begin(m_This.gameObject, 0.0f);
            return null;
        }

        if (m_This == null)
        {
            GameObject go = ResourceMgr.Instantiate("UI", "Guild_Store", eLoadType.AssetBundle);
            m_This = go.GetComponent<CpUI_Guild_Store>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Store");
                return null;
            }
            go.transform.parent = UIMgr.UIClipping.transform;
            go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            UIMgr.AdjustUISize(go);
        }


        // Rewired on every Show, not only at creation.
        m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;
        m_This.Update_UI();
        m_This.Update_KW();
        return m_This;
    }

    public void Update_UI()
    {
        m_CpUIList.m_nItemCnt = Guild.m_aStoreData.Count;
        m_CpUIList.m_nStartLineIdx = 0;
        m_CpUIList.Reposition();
        m_CpUIList.UpdateListAll();
        // Pulls the scrolled content back inside the panel bounds after the list is rebuilt.
        m_DragablePanel.RestrictWithinBounds(false);
    }

    public void Update_KW()
    {
        Utility.SetTextWithFont(m_ulLevelText, KW.Get("STR_GUILD83"), true, true);
        Utility.SetTextWithFont(m_ulSpeech, KW.Get("STR_MSG_GUILDSTORE01"), true, true);

        // The rank icon follows the player's battle arena ranking, mapped to a class and then to
        // its sprite.
        string strEnable = BattleArena.GetArenaClassSpriteName(BattleArena.GetArenaClass(User.BattleArenaData.nRanking));
        CpTweenCmd.Texture(m_utRank.gameObject, "UITexture_Icon_Rank", strEnable, 0.0f, false, eShader.Alpha);

        CpTweenCmd.Texture(m_utGuildNPC.gameObject, "UITexture_Etc", "StoreNPC2", 0.0f, false, eShader.Alpha);

        NETWORK.Protocol.GUILD_MEMBER_DATA data = Guild.GetMyGuildInfo();
        if (data == null)
            return;

        // Setting Length to 0 empties the reused builder before the point total is formatted with
        // group separators, e.g. 12345 becomes 12,345.
        m_sbGuildPoint.Length = 0;
        m_sbGuildPoint.AppendFormat("{0}", data.nGuildPoint.ToString("n0"));
        Utility.SetTextWithFont(m_ulLevel, m_sbGuildPoint.ToString(), true, true);

    }

    public void UpdateUI_Slot(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_aSelectGachaSlot.Length)
        {
            return;
        }
        if (nDataIdx < 0 || nDataIdx >= Guild.m_aStoreData.Count)
        {
            m_aSelectGachaSlot[nListIdx].gameObject.SetActive(false);
            return;
        }
        // A null entry returns without changing the row, so the row keeps whatever it showed
        // before.
        if (null == Guild.m_aStoreData[nDataIdx])
        {
            return;
        }
        m_aSelectGachaSlot[nListIdx].Update_Slot(Guild.m_aStoreData[nDataIdx]);
    }
}
