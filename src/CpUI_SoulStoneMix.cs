/*
 * Shows the soul stone mixing window as a single static instance. Show(true) creates it from the
 * SoulStoneMix prefab on first use. Every Show(true) then reapplies the localized labels and
 * redraws from shared SoulStoneMix state: up to three material stones, the result table and the
 * mix cost. Show(false) destroys the window and clears the instance.
 */
using UnityEngine;

/// <summary>
/// Show Mix Window
/// </summary>
public class CpUI_SoulStoneMix : MonoBehaviour
{
    public CpUI_ItemSlot[] m_aMaterial = new CpUI_ItemSlot[3];
    public CpUI_ItemSlot m_Result;
    public UILabel m_ulMixCost;

    /// <summary>
    /// 구문 처리
    /// </summary>
    public UILabel m_ulKW_Title;
    public UILabel m_ulKW_MixCost;
    public UILabel m_ulKW_Mix;
    public UILabel m_ulKW_Select;

    #region TempCode <= 다른 UI합성과 연관이 있어 보이는 코드

    static private CpUI_SoulStoneMix m_This = null;
    static public bool IsShow() { return (m_This != null ? true : false); }
    static public CpUI_SoulStoneMix Show(bool bShow, int nUIState = 0)
    {
        if (bShow == false)
        {
            if (m_This == null)
                return null;

            Destroy(m_This.gameObject);
            m_This = null;
            return null;
        }

        if (m_This == null)
        {
            GameObject go = ResourceMgr.Instantiate("UI", "SoulStoneMix", eLoadType.AssetBundle);
            m_This = go.GetComponent<CpUI_SoulStoneMix>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_SoulStoneMix 없음 Prefabs/UI/SoulStoneMix");
                return null;
            }
            go.transform.parent = UIMgr.UINormal.transform;
            go.transform.localPosition = new Vector3(0, 0, -40);
            go.transform.localScale = Vector3.one;
        }

        // Runs on every Show(true), so calling Show again after changing the mix state refreshes
        // an open window.
        m_This.UpdateKW();
        m_This.UpdateUI();

        return m_This;
    }

    #endregion

    public void UpdateKW()
    {
        Utility.SetTextWithFont(m_ulKW_Title, KW.Get("STR_SOUL_STONE_01"), true, true);
        Utility.SetTextWithFont(m_ulKW_MixCost, KW.Get("STR_CARDMIX_00"), true, true);
        Utility.SetTextWithFont(m_ulKW_Mix, KW.Get("STR_CARDMIX_15_2"), true, true);
        Utility.SetTextWithFont(m_ulKW_Select, KW.Get("STR_SOUL_STONE_02"), true, true);
    }

    public void UpdateUI()
    {
        int nMaterialUse = 0;
        
        // Material UI
        for (int i = 0; i < 3; ++i)
        {
            // A slot shows only when its stone exists and passes IsValid. Filled slots need not be
            // contiguous: stones in slots 0 and 2 leave slot 1 hidden.
            if (SoulStoneMix.m_aTempSoulStone[i] != null && SoulStoneMix.m_aTempSoulStone[i].IsValid())
            {
                m_aMaterial[i].gameObject.SetActive(true);
                m_aMaterial[i].UpdateData(SoulStoneMix.m_aTempSoulStone[i]);
                ++nMaterialUse;
            }
			else
			{
                m_aMaterial[i].gameObject.SetActive(false);
			}
    	}

        // 연금스톤하세요 메시지
        if( nMaterialUse > 0 )
        {
            // The select prompt shows only while no material slot is filled.
            m_ulKW_Select.gameObject.SetActive(false);
        }
        else
        {
            m_ulKW_Select.gameObject.SetActive(true);
        }

        // Result UI
        if (SoulStoneMix.m_ResultTbl == null)
        {
            // The result slot stays hidden until SoulStoneMix has a result table, and the cost
            // label below is updated in either case.
            m_Result.gameObject.SetActive(false);
        }
        else
        {
            m_Result.gameObject.SetActive(true);
            m_Result.UpdateData(SoulStoneMix.m_ResultTbl);
        }

        // WON
        Utility.SetTextWithFont(m_ulMixCost, SoulStoneMix.CalcSoulStoneMixCost().ToString(), true, true);
    }
        
}
