/*
 * Updates an inventory panel's sort label and slot-count display from text passed in by callers.
 */
using UnityEngine;

public class CpUI_InvenInfo : MonoBehaviour
{
    public GameObject   m_goSort;

    public UISprite     m_usSortSpr;
    public UILabel      m_ulSortLabel;
    public UISprite     m_ulSortHighLowBg;


    public GameObject   m_goSlot;
    public GameObject   m_goSlotAdd;
    public UILabel      m_ulSlotCnt;
    public UISprite      m_ulSlotSpr;


    public void UpdateSlot(string strCnt, bool bAddActive = true)
    {
        m_goSlot.SetActive(true);
        // The add control hides when bAddActive is false; the slot root is always shown.
        m_goSlotAdd.SetActive(bAddActive);
        Utility.SetTextWithFont(m_ulSlotCnt, strCnt);
    }

    public void UpdateSort(string strSort)
    {
        Utility.SetTextWithFont(m_ulSortLabel, strSort);
        
    }
}
