/*
 * Shows the player's card inventory as one popup instance whose slots a scrolling list fills on
 * demand. Show creates the instance once and wires the list's update callback to
 * UpdateUI_Slot_Card. It then sorts the inventory and rebuilds the static m_aInvenCard from
 * User.Card, and the list asks for each visible slot by list and data index. The static m_eUIState
 * decides which cards are listed and what a click does: a tooltip in Default mode, or a hand-off
 * to CardMix in CardMix mode. Close destroys the instance and resets the state.
 */
using UnityEngine;
using System.Collections.Generic;

public class CpUI_InvenCardPopUp : MonoBehaviour
{
    public enum eUIState
    {
        Default,    //디폴트 열람
        CardMix,    //카드 조합
        CNT
    }

    /// <summary>
    /// Static and set by every Show call, even when the popup is already open, so it switches the
    /// mode of an existing instance; Close sets it to CNT, which no switch below handles.
    /// </summary>
    public static eUIState      m_eUIState;

    public GameObject   m_goMoveRoot;
    public CpUIList     m_CpUIList_Card;
    public UILabel      m_ulTitle;     //타이틀
    /// <summary>
    /// One entry per visible list slot; UpdateUI_Slot_Card ignores list indices outside these 40.
    /// </summary>
    public CpUI_CardSlot[]     m_aCard = new CpUI_CardSlot[40];
    [HideInInspector]
    public eTTSide      m_eSide = eTTSide.Right;

    /// <summary>
    /// Rebuilt by UpdateUI_CardList; data indices from the list point into it, so it must be
    /// rebuilt before the list refreshes.
    /// </summary>
    public static List<CCard> m_aInvenCard = new List<CCard>();


    // Static Variable
    static private CpUI_InvenCardPopUp m_This = null;
    // =============================================================

    public static CpUI_InvenCardPopUp Show(eTTSide side = eTTSide.Right, eUIState state = eUIState.Default)
    {
        m_eUIState = state;

         // Placement and the list callback are set only on creation, so a later Show with a
         // different side does not move an open popup.
         if( m_This == null )
        {
            GameObject go = ResourceMgr.Instantiate("UI", "Inven_Card_PopUp", eLoadType.AssetBundle);
            m_This = go.GetComponent<CpUI_InvenCardPopUp>();
            if( m_This == null )
            {
                CpDebug.Log("UnitProfile is Nothing. Prefabs/UI/Inven_Card_PopUp");
                return null;
            }

            go.transform.parent = UIMgr.UIClipping.transform;
            go.transform.localPosition = new Vector3( 0f, 0f, -20f );
            go.transform.localScale = Vector3.one;

            UIMgr.AdjustUISize( go );

            Transform tr = go.transform.FindChild("move_root/scale");
            if (tr != null)
            {
                tr.localScale = new Vector3(UIMgr.fResRate, 1f, 1f);
            }

            tr = go.transform.FindChild("move_root/panel_clipping");
            UIMgr.AdjustUISize_Clipping(tr, UIMgr.fResRate);
    
            m_This.m_CpUIList_Card.onUpdateList = m_This.UpdateUI_Slot_Card;

            m_This.m_eSide = side;
            switch (m_This.m_eSide)
            {
                case eTTSide.Left:
                    m_This.m_goMoveRoot.transform.localPosition = new Vector3(-620.0f* UIMgr.fResRate, 0f, 0f);
                    break;
                case eTTSide.Right:
                    m_This.m_goMoveRoot.transform.localPosition = new Vector3(0f, 0f, 0f);
                    break;
            }
        }

        // Sorting runs on every Show, before the list is rebuilt from User.Card, so the new order
        // shows.
        InvenSort.Sort(eInven.eCard);

        UpdateUI();

        return m_This;
    }

    public static void Close()
    {
        if( m_This == null )
            return;

        Destroy(m_This.gameObject);
        m_This = null;
        m_eUIState = eUIState.CNT;
    }

    public static bool IsShow()
    {
        if( m_This == null )
            return false;

        return true;
    }

    // =============================================================

    public static void UpdateUI()
    {
        if (m_This == null)
            return;

        m_This.UpdateUI_KW();
        UpdateUI_CardList();
    }

    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_ITEM_22_4"));
    }
    

    public static void UpdateUI_CardList(bool bResetPos = true)
    {
        if (m_This == null)
            return;

        m_aInvenCard.Clear();

        // In CardMix mode, cards whose serial CardMix already holds are left out, so the list
        // shrinks as cards are picked.
        switch (m_eUIState)
        {
            case eUIState.Default:  for (int i = 0; i < User.Card.Count; i++) { m_aInvenCard.Add(User.Card[i]); }   break;
            case eUIState.CardMix:  for (int i = 0; i < User.Card.Count; i++) { if (CardMix.IsInSelectedCards(User.Card[i].m_Data.Serial)) continue; m_aInvenCard.Add(User.Card[i]); }   break;
        }

        // Passing false keeps the item count and position, as the CardMix click path does so the
        // view doesn't jump.
        if( bResetPos )
        {
            m_This.m_CpUIList_Card.m_nItemCnt = User.data.byCardSlotCnt;
            m_This.m_CpUIList_Card.Reposition();
        }
        m_This.m_CpUIList_Card.UpdateListAll();
    }

    public void UpdateUI_Slot_Card(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_aCard.Length) 
        {
            CpDebug.Log(nDataIdx);
            return;
        }

        // The range check uses User.Card.Count, not m_aInvenCard.Count: with 10 cards and 2 picked
        // in CardMix, data indices 8 and 9 show empty frames and index 10 onward hides the slot.
        if (nDataIdx < 0 || nDataIdx >= User.Card.Count)
        {
            m_aCard[nListIdx].gameObject.SetActive(false);
            return;
        }

        m_aCard[nListIdx].gameObject.SetActive(true);

        if (nDataIdx >= m_aInvenCard.Count || m_aInvenCard[nDataIdx].IsValid() == false)
        {
            m_aCard[nListIdx].m_name.gameObject.SetActive(false);
            m_aCard[nListIdx].m_new.gameObject.SetActive(false);
            m_aCard[nListIdx].m_select.gameObject.SetActive(false);
            m_aCard[nListIdx].m_texcard.gameObject.SetActive(false);
            m_aCard[nListIdx].m_grade.spriteName = "Frame_RN_CardEmpty";
            return;
        }

        m_aCard[nListIdx].m_name.gameObject.SetActive(true);
        m_aCard[nListIdx].m_select.gameObject.SetActive(true);
        m_aCard[nListIdx].m_texcard.gameObject.SetActive(true);
        m_aCard[nListIdx].m_select.gameObject.SetActive(false);
        m_aCard[nListIdx].UpdateData( m_aInvenCard[nDataIdx] );
    }

    public static void ProcClickCardSlot( int nUIIdx )
    {
        if (m_This == null)
            return;

        // Maps the clicked slot to an index into m_aInvenCard; an out-of-range or invalid card
        // makes the click do nothing, tutorial check included.
        int nDataIdx = m_This.m_CpUIList_Card.GetDataIdx(nUIIdx);

        if (nDataIdx < 0 || nDataIdx >= m_aInvenCard.Count)
            return;

        if (m_aInvenCard[nDataIdx].IsValid() == false)
            return;

        switch (m_eUIState)
        {
            case eUIState.Default: TooltipItem.Show(m_aInvenCard[nDataIdx], TooltipItem.eUIState.Equip, m_This.m_eSide);  break;
            // After CardMix takes the card, the list is rebuilt without resetting position so the
            // picked card drops out in place.
            case eUIState.CardMix: CardMix.ProcSelectCardInInvenCardPopUp( m_aInvenCard[nDataIdx] ); UpdateUI_CardList(false);  break;
        }

        TutorialCheck();
       
    }

    public static CCard GetCardByUIIdx( int nUIIdx )
    {
        if (m_This == null)
            return null;

        int nDataIdx = m_This.m_CpUIList_Card.GetDataIdx(nUIIdx);

        // Like ProcClickCardSlot, this reads m_aInvenCard, so it returns the card shown in the
        // slot.
        if (nDataIdx < 0 || nDataIdx >= m_aInvenCard.Count)
            return null;

        if (m_aInvenCard[nDataIdx].IsValid() == false)
            return null;

        return m_aInvenCard[nDataIdx];
    }

    // =============================================================
    public static void TutorialCheck()
    {
        // Starts Equip_Item_8 only when it has not been checked yet and steps 0 through 7 all
        // have.
        if (!Tutorial.CheckTutorial(eTutorial_0.Equip_Item_8))
        {
            if (Tutorial.CheckTutorial(eTutorial_0.Equip_Item_0) &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_1) &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_2) &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_3) &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_4) &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_5) &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_6) &&
                Tutorial.CheckTutorial(eTutorial_0.Equip_Item_7))
            {
                Tutorial.StartTutorial(eTutorial_0.Equip_Item_8);
            }
        }
    }
        
}
