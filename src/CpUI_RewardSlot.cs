/*
 * Fills one reward slot from a network REWARD record. Units are shown through the unit icon, while
 * items and cards go to the item slot. Currency types are mapped to an item-table index and then
 * shown as items. UpdateData returns true when the slot is filled. When the type is not handled or
 * the table lookup returns null, it calls Disable_Obj and returns false. On success exactly one of
 * m_goUnit and m_goItem is left active. The name label and grade sprite are optional and are
 * skipped when unassigned.
 */
using UnityEngine;

public class CpUI_RewardSlot : MonoBehaviour {
    public GameObject m_goUnit;
    public GameObject m_goItem;

    public UILabel m_ulName;

    public CpUI_ItemSlot m_cpItem;
    public CpUI_UnitIcon m_cpUnit;

    public UISprite m_usGrade;

    public bool UpdateData( NETWORK.Protocol.REWARD data ) 
    {
        // byType arrives as a raw value and is cast to eRewardType, so any value without a case
        // here falls to default and empties the slot.
        switch( (eRewardType)data.byType ) {
        case eRewardType.Unit:
            CUnitData tblUnit = UnitTbl.GetData( data.wIdx );
            if( tblUnit == null ) {
                Disable_Obj();
                return false;
            }

            // The CUnitInfo is built fresh from the table row with level forced to 1, so the icon
            // shows the base unit from the table, not any unit the player already owns.
            CUnitInfo info = new CUnitInfo();
            info.tbl = tblUnit;
            info.data.byLevel = 1;

            m_cpUnit.UpdateUI( info, true, true, true );
            
            m_goUnit.SetActive(true);
            m_goItem.SetActive(false);

            if( m_ulName != null ) {
                // The name comes from the table's per-language name array, indexed by the current
                // Main.m_eLanguage.
                Utility.SetTextWithFont( m_ulName, info.tbl.aName[(int)Main.m_eLanguage], true, true );
            }

            if( m_usGrade != null ) {
                // A grade outside these six cases assigns nothing, so the sprite keeps whatever
                // name it had before this call.
                switch( tblUnit.grade ) {
                case eGrade.Normal:     m_usGrade.spriteName = "Img_RN_Star_01"; break;
                case eGrade.Magic:      m_usGrade.spriteName = "Img_RN_Star_02"; break;
                case eGrade.Rare:       m_usGrade.spriteName = "Img_RN_Star_03"; break;
                case eGrade.Master:     m_usGrade.spriteName = "Img_RN_Star_04"; break;
                case eGrade.Unique:     m_usGrade.spriteName = "Img_RN_Star_05"; break;
                case eGrade.Legend:     m_usGrade.spriteName = "Img_RN_Star_06"; break;
                }
            }

            break;
        case eRewardType.Item: // Item
        case eRewardType.Card: // Card
            CItemData tblItem = ItemTbl.GetData( data.wIdx );
            if( tblItem == null ) {
                Disable_Obj();
                return false;
            }

            CItem item = new CItem();
            item.m_Tbl = tblItem;
            // nOverlapedCnt carries the stack count that the item slot displays.
            item.m_Data.nCount = data.nOverlapedCnt;
            m_cpItem.UpdateData( item, -1 );

            m_goUnit.SetActive(false);
            m_goItem.SetActive(true);

            if( m_ulName != null ) {
                Utility.SetTextWithFont( m_ulName, item.m_Tbl.aName[(int)Main.m_eLanguage], true, true );
            }

            if( m_usGrade != null ) {
                // Item grades are stored as a number and cast to eGrade, so they use the same six
                // star sprites as units.
                switch( (eGrade)tblItem.nGrade ) {
                case eGrade.Normal:     m_usGrade.spriteName = "Img_RN_Star_01"; break;
                case eGrade.Magic:      m_usGrade.spriteName = "Img_RN_Star_02"; break;
                case eGrade.Rare:       m_usGrade.spriteName = "Img_RN_Star_03"; break;
                case eGrade.Master:     m_usGrade.spriteName = "Img_RN_Star_04"; break;
                case eGrade.Unique:     m_usGrade.spriteName = "Img_RN_Star_05"; break;
                case eGrade.Legend:     m_usGrade.spriteName = "Img_RN_Star_06"; break;
                }
            }
            break;
        
        // 재화는 모두 아이템으로 처리.
        case eRewardType.Gold: // 골드와 영웅코인 
        case eRewardType.HeroCoin:
        case eRewardType.Gem:
        case eRewardType.GP:
        case eRewardType.SP:
        case eRewardType.AP:
        case eRewardType.GCoin: // 길드 코인
            // idx stays 0 for SP, AP and any other listed type without an inner case, and then the
            // record's own wIdx is used instead. For example, Gold looks up item 1 and GCoin looks
            // up item 780, while SP looks up data.wIdx.
            ushort idx = 0;
            switch( (eRewardType)data.byType ) {
            case eRewardType.Gold:    idx = 1; break;
            case eRewardType.HeroCoin: idx = 2;  break;
            case eRewardType.Gem: idx = 3;  break;
            case eRewardType.GP:    idx = 4; break;
            case eRewardType.GCoin:    idx = 780; break;
            }

            if( idx == 0 ) {
                idx = data.wIdx;
            }


            CItemData tblGold = ItemTbl.GetData( idx );
            if( tblGold == null ) {
                Disable_Obj();
                return false;
            }

            CItem itemGold = new CItem();
            itemGold.m_Tbl = tblGold;
            itemGold.m_Data.nCount = data.nOverlapedCnt;
            m_cpItem.UpdateData( itemGold, -1 );

            m_goUnit.SetActive(false);
            m_goItem.SetActive(true);

            // The currency branch sets no grade sprite, so m_usGrade keeps the sprite left by an
            // earlier call.
            if( m_ulName != null ) {
                Utility.SetTextWithFont( m_ulName, itemGold.m_Tbl.aName[(int)Main.m_eLanguage], true, true );
            }

            break;
        default:
            Disable_Obj();
            return false;
        }

        return true;
    }

    /// <summary>
    /// Hides both the unit and item children and clears the name label, but leaves the grade sprite
    /// as it was.
    /// </summary>
    public void Disable_Obj() {
        m_goUnit.SetActive(false);
        m_goItem.SetActive(false);
        if( m_ulName != null ) {
            Utility.SetTextWithFont( m_ulName, string.Empty, true, true );
        }
    }
}
