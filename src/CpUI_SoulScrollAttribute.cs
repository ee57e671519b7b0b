/*
 * Lists the active abilities of the soul scroll on the tooltip's current page. Init must run first
 * to create 33 rows under m_scale. UpdateUI then calls SortingEffect to refresh that scroll's
 * abilities and pack the active ones into m_SortedEffect, and fills one row per entry, placing
 * rows 45 units apart.
 */
using UnityEngine;

/// <summary>
/// 영혼 스크롤 속성을 보여주는 UI
/// </summary>
public class CpUI_SoulScrollAttribute : MonoBehaviour
{
    public Vector3 m_InitOptionPosition = new Vector3(118.0f, 225.0f, -10.0f);
    public Vector4 m_clipRangeSize;
    public Vector3 m_vecListPos;
    public Vector3 m_vecMovePos;
    public UILabel m_ulItemResetOptionTitle;
    public UISprite m_usItemResetOptionMark;
    public UILabel m_ulScrollName;
    public UIPanel m_panelOpList;
    public GameObject m_scale;
    public GameObject m_goScrollBackGround;
    public UIDraggablePanel m_udpDesc;
    public CONT_EFFECT[] m_SortedEffect = null;
    public CpUI_AbilityData[] m_ItemOptions = new CpUI_AbilityData[33];

    public float m_fFontSize = 36.0f;
    /// <summary>
    /// 초기화
    /// </summary>
    public void Init()
    {
        // The prefab is loaded once and cloned for each of the 33 rows.
        GameObject TempObj = ResourceMgr.Load("UI", "SoulScrollAbilityData", eLoadType.AssetBundle) as GameObject;

        /// 리스트 옵션들은 최대 33개이다.
        for (int i = 0; i < 33; ++i)
        {
            GameObject list = GameObject.Instantiate(TempObj) as GameObject;
            list.transform.parent = m_scale.transform;
            list.name = i.ToString();

            m_ItemOptions[i] = list.GetComponent<CpUI_AbilityData>();
            list.transform.localPosition = new Vector3(-330.0f, 0.0f, -20.0f);
        }

        // 영혼 스크롤, 리스트 타이틀
        Utility.SetTextWithFont(m_ulScrollName, KW.Get("STR_SOUL00"), true, true);
    }

    public void UpdateUI()
    {        
        SortingEffect();  // 담아와주는 과정 부터 거침

        if (m_SortedEffect == null)
            return;

        for (int i = 0; i < m_SortedEffect.Length; ++i )
        {
            // An out-of-range effect ends the whole update, so rows after it keep whatever they
            // showed before.
            if( (int)m_SortedEffect[i].eEffect < 0 || (int)m_SortedEffect[i].eEffect >= (int)eAbility.CNT)
                return;

            // 비활성화 리스트 숨겨줌
            if( m_SortedEffect[i].bActive == false )
            {

                m_ItemOptions[i].go_obj.SetActive(false);
                continue;
            }

            m_ItemOptions[i].ActiveTrue();

            // Row i sits at offset 45 * i, so the fourth row (i = 3) sits at 135.
            m_ItemOptions[i].SetPos( 45 * i);
            Utility.SetTextWithFont(m_ItemOptions[i].ul_title, TooltipItem.GetOptionString(m_SortedEffect[i].eEffect), true, true);
            Utility.SetTextWithFont(m_ItemOptions[i].ul_value, TooltipItem.GetValueString(m_SortedEffect[i]), true, true);
        }

    }

    /// <summary>
    /// 담아와주는 과정
    /// </summary>
    public void SortingEffect()
    {
        CONT_EFFECT[] TempData = null; 

        User.aSoulScroll[(int)TooltipSoulScroll.m_eScrollPage].UpdateAbility(); 
        TempData = User.aSoulScroll[(int)TooltipSoulScroll.m_eScrollPage].m_aContEffect; 
        
        // With no effect array, m_SortedEffect keeps what the previous call left, so UpdateUI
        // redraws stale data unless nothing was ever stored.
        if (TempData == null)
            return;
        
        m_SortedEffect = new CONT_EFFECT[33];
        int nCount = 0;

        // 회전성 서핑보드와 합체라이온 오브젝트는 *33까지 할 수 있다.
        // 타입이 맞는 것들만 필터링 해서 넣어준다. 순서는 영향없다.
        for (int i = 0; i < TempData.Length; ++i )
        {
            if (TempData[i].bActive == false )
                continue;

            // Active effects are packed from index 0 in source order. For example, if only source
            // entries 1 and 4 are active, they land at 0 and 1.
            m_SortedEffect[nCount] = TempData[i];
            nCount += 1;
        }
    }
}
