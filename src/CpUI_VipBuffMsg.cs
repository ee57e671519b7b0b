/*
 * Shows the buff effects granted by every VIP grade up to the player's current one, merged so each
 * effect type appears once with summed values. LoadRes builds the popup once, hidden under the
 * clipping UI root, and hooks the list's update callback to UpdateUI_Slot. Show activates it and
 * calls UpdateUI, which rebuilds the merged data and tells the list how many rows to draw.
 */
using UnityEngine;
using System.Collections.Generic;

public class CpUI_VipBuffMsg: MonoBehaviour
{
    static GameObject m_Res;
    public static CpUI_VipBuffMsg m_This = null;

    public static void LoadRes()
    {
        GameObject obj = ResourceMgr.Instantiate("UI", "VipBuffMsg", eLoadType.AssetBundle);
        m_This = obj.GetComponent<CpUI_VipBuffMsg>();
        if (m_This == null)
        {
            CpDebug.Log("CpUI_InvenItem 없음 Prefabs/UI/VipBuffMsg"); return;
        }

        m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;
        obj.transform.parent = UIMgr.UIClipping.transform;
        obj.transform.localPosition = new Vector3(0f, 0f, -50);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);

        UIMgr.AdjustUISize(obj);

        obj.SetActive(false);

    }

    public static CpUI_VipBuffMsg Show(bool bShow, bool bDestroyImmediately = false)
    {
        if (bShow == false)
        {
            if (m_This == null)
                return null;

            // m_This is left set here; the null test in the next Show decides whether LoadRes runs
            // again.
            CpDestroy.Begin(m_This.gameObject, 0f);

            return null;
        }

        if (m_This == null)
            LoadRes();

        m_This.gameObject.SetActive(true);
        m_This.UpdateUI();
        return m_This;
    }

    public CpUIList m_CpUIList;
    public UILabel m_ulTitle;
    public CpUI_VipBuffSlot[] m_aBuffSlot = new CpUI_VipBuffSlot[4 * 3];
    
    [HideInInspector]
    public List<CONT_EFFECT> m_aBuffList = new List<CONT_EFFECT>();
    [HideInInspector]
    public List<CONT_EFFECT> m_aBuffTbl = new List<CONT_EFFECT>();

    public void UpdateUI()
    {
        UpdateUI_Data();
        // The data must be rebuilt first, because the row count is taken from m_aBuffList.
        m_CpUIList.m_nItemCnt = m_aBuffList.Count;
        m_CpUIList.Reposition();
        m_CpUIList.UpdateListAll();

        // 텍스트 출력
        Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_NVIP08"), true, true);
    }

    public void UpdateUI_Slot(int nListIdx, int nDataIdx)
    {
        // nListIdx picks a pooled slot and nDataIdx a row in m_aBuffList; a data index past the
        // end hides that slot instead of filling it.
        if (nListIdx < 0 || nListIdx >= m_aBuffSlot.Length)
        {
            CpDebug.Log(nListIdx);
            return;
        }

        if (nDataIdx < 0 || nDataIdx >= m_aBuffList.Count)
        {
             m_aBuffSlot[nListIdx].gameObject.SetActive(false);
            return;
        }

        m_aBuffSlot[nListIdx].UpdateUI(m_aBuffList[nDataIdx]);
    }

    public void UpdateUI_Data()
    {
        m_aBuffList.Clear();
        m_aBuffTbl.Clear();
        // Walks table ids 1 through nVipGrade inclusive, so nVipGrade 3 reads ids 1, 2 and 3; a
        // missing row stops the walk and later grades are ignored.
        for (int i = 0; i < User.data.nVipGrade; i++)
        {
            CVipData vipTbl = VipTbl.GetData((ushort)(i+1));
            if (vipTbl == null)
                break;

            for (int j = 0; j < 3; j++)
            {
                // Each grade row carries three buff codes, and "-1" or empty marks an unused one.
                if (vipTbl.aBuff[j] == "-1" || vipTbl.aBuff[j] == string.Empty)
                    continue;

                CSkillData skillData = SkillTbl.GetData(vipTbl.aBuff[j]);
                if (skillData == null)
                    continue;

                for (int _i = 0; _i < skillData.aPassiveEffect.Length; _i++)
                {
                    // Entries with both add and multiply at zero change nothing and are dropped.
                    if(skillData.aPassiveEffect[_i].fAddValue != 0f || skillData.aPassiveEffect[_i].fMultiValue != 0f)
                        m_aBuffTbl.Add(skillData.aPassiveEffect[_i]);
                }
            }
        }

        // Merges by effect type in first-seen order: an attack entry of add 10, multiply 0.05
        // followed by an attack entry of add 20 collapse into one attack entry with add 30,
        // multiply 0.05.
        for (int i = 0; i < m_aBuffTbl.Count; i++)
        {
            bool isOverlap = false;

            if (i == 0)
                m_aBuffList.Add(m_aBuffTbl[0]);
            else
            {
                for (int j = 0; j < m_aBuffList.Count; j++)
                {
                    if (m_aBuffTbl[i].eEffect == m_aBuffList[j].eEffect)
                    {
                        CONT_EFFECT temp = new CONT_EFFECT();
                        temp = m_aBuffList[j];
                        temp.fAddValue += m_aBuffTbl[i].fAddValue;
                        temp.fMultiValue += m_aBuffTbl[i].fMultiValue;
                        m_aBuffList[j] = temp;
                        isOverlap = true;
                        break;
                    }
                }

                if(!isOverlap)
                    m_aBuffList.Add(m_aBuffTbl[i]);

            }
        }
    }
}
