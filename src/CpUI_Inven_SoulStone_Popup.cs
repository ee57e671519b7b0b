/*
 * Shows a popup listing the player's soul stones, leaving out invalid ones and any already chosen
 * for mixing. One live popup at a time is kept in the static m_This, and every static entry point
 * returns early while it is null. Show loads the prefab, attaches it under the clipping root and
 * refreshes it. UpdateUI_ItemList rebuilds the shared static item list and slot count.
 * UpdateUI_Slot_Item draws one slot widget from a list index and a data index, and GetItemByUIIdx
 * maps a UI index back to an item through the same list.
 */
using UnityEngine;
using System.Collections.Generic;

//======================================================================================//
//                                                                                      //
//                          소울스톤 선택 팝업 (CpUI_Inven_SoulStone_Popup)                         //
//                                                                                      //
//======================================================================================//
public class CpUI_Inven_SoulStone_Popup : MonoBehaviour
{
    public GameObject m_goMoveRoot;

    public CpUIList m_CpUIList_Item;        
    public GameObject m_goTab;              // 탭 4개를 포함한 부모 객체

    public UISprite m_usFrameBG;
    public UISprite m_usTitleBG;

    /// <summary>
    /// Forty slot widgets; UpdateUI_Slot_Item logs and ignores any list index outside 0..39.
    /// </summary>
    public CpUI_ItemSlot[] m_aItem     = new CpUI_ItemSlot[40];

    public UISprite[] m_aTabBg          = new UISprite[4];
    public UILabel[] m_aTabLabel        = new UILabel[4];

    /// <summary>
    /// The single open popup; null means the popup is not shown, which IsShow reports and each
    /// static method checks first.
    /// </summary>
    static CpUI_Inven_SoulStone_Popup  m_This = null;

    /// <summary>
    /// Filtered soul stones rebuilt by UpdateUI_ItemList; data indices in UpdateUI_Slot_Item and
    /// GetItemByUIIdx point into this list.
    /// </summary>
    public static List<CItem> m_aInvenItem = new List<CItem>();
    /// <summary>
    /// Number of slots the user owns, which can be larger than the item count; the extra slots are
    /// drawn as empty frames.
    /// </summary>
    public static int m_nInvenSlotCnt = 0;

    //----------------------------------------------------------//
    // 보이는지 여부
    public static bool IsShow()
    {
        return (m_This != null ? true : false );
    }

    //----------------------------------------------------------//
    // 보이기 조절
    public static CpUI_Inven_SoulStone_Popup Show(bool bShow)
    {
        if (bShow == false)
        {
            if (m_This == null) return null;

            Destroy(m_This.gameObject);
            return null;
        }
        else
        {
            if (m_This == null)
            {
                GameObject goObj = ResourceMgr.Instantiate("UI" , "Inven_SoulStone_PopUp" ,eLoadType.AssetBundle );
                m_This = goObj.GetComponent<CpUI_Inven_SoulStone_Popup>();
                // If the prefab lacks this component, the error is logged and m_This stays null,
                // so the next Show(true) tries to load it again.
                if( m_This == null )
                {
                    CpDebug.Log("UnitProfile is Nothing. Prefabs/UI/Inven_SoulStone_PopUp" );
                    return null;
                }

                goObj.transform.parent      = UIMgr.UIClipping.transform;
                goObj.transform.localPosition  = new Vector3(5f, 0f, -20f);
                goObj.transform.localScale  = Vector3.one;

                // Stretches only the x axis by the resolution rate, and the clipping panel is
                // adjusted with the same rate; a missing "scale" child is skipped.
                Transform trTmp = goObj.transform.FindChild("move_root/scale");
                if (trTmp != null)
                    trTmp.localScale = new Vector3(UIMgr.fResRate, 1f,1f);

                trTmp = goObj.transform.FindChild("move_root/panel_clipping");
                UIMgr.AdjustUISize_Clipping(trTmp, UIMgr.fResRate);

            }
        }

        // Runs for a new popup and for one already open, so calling Show(true) again refreshes the
        // list.
        UpdateUI();

        // 아이템 리스트 최신 정렬로 강제
        InvenSort.Sort(eInven.eItem);
        return m_This;
    }

    //----------------------------------------------------------//
    // 닫기
    public static void    Close()
    {
        if (m_This == null) return;
        
        Destroy(m_This.gameObject);
        m_This = null;
    }

    //----------------------------------------------------------//
    // 갱신
    public static void UpdateUI()
    {
        if (m_This == null) return;
        
        UpdateUI_ItemList();
        UpdateKW();
    }

    //----------------------------------------------------------//
    public static void UpdateKW()
    {
        if (m_This == null) return;        
    }

    //----------------------------------------------------------//
    // 아이템 슬롯 리스트 갱신
    public static void UpdateUI_ItemList()
    {
        if (m_This == null) return;
        
        // Reset before refilling so that repeated refreshes do not add the same stones twice.
        m_nInvenSlotCnt = 0;
        m_aInvenItem.Clear();

        // 슬롯 갯수 갱신
        m_nInvenSlotCnt = User.data.bySoulStoneSlotCnt;

        // 아이템 리스트 업데이트
        for (int i = 0; i < User.SoulStone.Count; i++)
        {
            if (User.SoulStone[i].IsValid() == false) continue;
            // Stones already placed in the mix selection are matched by serial and left out, so
            // the same stone cannot be picked twice.
            if (SoulStoneMix.IsInSelectedSoulStones(User.SoulStone[i].m_Data.Serial) == true)
                continue;

            m_aInvenItem.Add(User.SoulStone[i]);
        }
    }

    //----------------------------------------------------------//
    // 아이템 슬롯 UI 갱신 (상시 갱신)
    public void UpdateUI_Slot_Item(int nListIdx, int nDataIdx)
    {
        if (nListIdx >= m_aItem.Length || nListIdx < 0)
        {
            CpDebug.Log(nListIdx);
            return;
        }

        // Example with 20 owned slots and 12 listed stones: data indices 0..11 draw items, 12..19
        // draw empty frames, and 20 or more hide the slot entirely.
        if (nDataIdx >= m_nInvenSlotCnt || nDataIdx < 0)
        {
            m_aItem[nListIdx].gameObject.SetActive(false);
            return;
        }
        m_aItem[nListIdx].gameObject.SetActive(true);

        // 인벤 데이터가 없는 커넥션
        if (nDataIdx >= m_aInvenItem.Count || !m_aInvenItem[nDataIdx].IsValid())
        {
            // Empty frame: every overlay is hidden and the background switches to the empty-slot
            // sprite.
            m_aItem[nListIdx].m_Icon.gameObject.SetActive(false);
            m_aItem[nListIdx].m_Select.gameObject.SetActive(false);
            m_aItem[nListIdx].m_Count.gameObject.SetActive(false);
            m_aItem[nListIdx].m_Grade.gameObject.SetActive(false);
            m_aItem[nListIdx].m_Mask.gameObject.SetActive(false);
            m_aItem[nListIdx].m_Upgrade.gameObject.SetActive(false);
            m_aItem[nListIdx].m_goNewObj.SetActive(false);
            m_aItem[nListIdx].m_Bg.spriteName = "Frame_RN_ItemEmpty";
        }
        // 인벤 데이터가 있는 커넥션
        else
        {
            // Filled slot: the base overlays are turned on and selection and mask are cleared
            // before UpdateData fills them from the item.
            m_aItem[nListIdx].m_Bg.spriteName = "Frame_RN_Item";
            m_aItem[nListIdx].m_Icon.gameObject.SetActive(true);
            m_aItem[nListIdx].m_Count.gameObject.SetActive(true);
            m_aItem[nListIdx].m_Grade.gameObject.SetActive(true);
            m_aItem[nListIdx].m_Upgrade.gameObject.SetActive(true);
            m_aItem[nListIdx].m_Mask.gameObject.SetActive(false);
            m_aItem[nListIdx].m_Select.gameObject.SetActive(false);
            m_aItem[nListIdx].UpdateData(m_aInvenItem[nDataIdx], -1);
        }
    }

    //----------------------------------------------------------//
    // 슬롯 Click
    public static void ProcClickItemSlot(int nUIIdx)
    {
        if (m_This == null)
            return;
    }

    //----------------------------------------------------------//
    // 슬롯 UIIdx 로부터 인벤토리 실제 인덱스 구해서 아이템 리턴
    public static CItem GetItemByUIIdx(int nUIIdx)
    {
        if (m_This == null)
            return null;

        // The list control converts the on-screen slot index into a data index, which is then
        // bounds-checked against the list and validated before use.
        int nInvenIdx = m_This.m_CpUIList_Item.GetDataIdx(nUIIdx);

        if (nInvenIdx < 0 || nInvenIdx >= m_aInvenItem.Count)
            return null;

        if (m_aInvenItem[nInvenIdx].IsValid() == false) return null;
        return m_aInvenItem[nInvenIdx];
    }
}
