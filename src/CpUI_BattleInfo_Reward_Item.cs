/*
 * Fills one reward row of a ranking reward list from one of four reward table types, each carrying
 * an index and three reward entries. A shared helper picks the rank medal texture from the index
 * and toggles the class description label, which gets the table's Descript text when the index is
 * above 3. Each of the three reward entries is looked up in the unit or item table by its type and
 * drives the matching label and item slot. A null table hides the row; otherwise the row is
 * activated at the end.
 */
using UnityEngine;
using NETWORK.Protocol;

public class CpUI_BattleInfo_Reward_Item : MonoBehaviour
{
    /// <summary>
    /// Scale reapplied to each item reward label before its text is set and resized, so a label
    /// shrunk for a previous row starts again from this size.
    /// </summary>
    public Vector3 m_RewardFontDefaultScale = new Vector3(26.0f, 26.0f, 1.0f);
    public UILabel m_ClassText = null;
    public UITexture m_Texture_RankMark = null;
    public UITexture m_Texture_Reward_Item_List = null;

    /// <summary>
    /// The three labels and three item slots pair up by index with the table's three reward
    /// entries; all loops assume exactly three of each.
    /// </summary>
    public UILabel[] m_aReward = new UILabel[3];
    public CpUI_ItemSlot[] m_aItemSlot = new CpUI_ItemSlot[3];

    /// <summary>
    /// nListIdx is not read here; the same steps are repeated for the other raid and end-of-season
    /// table types.
    /// </summary>
    public void UpdateUI(CRaidRewData tbl, int nListIdx)
    {
        if (null == tbl)
        {
            gameObject.SetActive(false);
            return;
        }
        // Indexes 1 to 3 hide the class text and show a medal; any other index, including 0, shows
        // the class text and the fourth texture.
        RankSpriteUpdate(tbl.nIdx);

        // Only indexes above 3 rewrite the class text, so for an index of 0 or below the label
        // becomes visible but keeps whatever text it last had.
        if(tbl.nIdx > 3)
        {
            Utility.SetTextWithFont(m_ClassText, tbl.Descript);

        }
        for (int i = 0; i < 3; ++i)
        {
            switch((eRewardType)tbl.aReward[i].nType)
            {
                case eRewardType.Unit:
                {
                    CUnitData UnitTbl = global::UnitTbl.GetData(tbl.aReward[i].Code);
                    // A missing unit entry jumps to the next reward with continue, skipping both
                    // the label and slot update, so that slot keeps the content from its previous
                    // use.
                    if (null == UnitTbl) continue;
                    // Unit rewards show only the name and the piece word, with no amount, and the
                    // slot is activated without UpdateData being called on it.
                    Utility.SetTextWithFont( m_aReward[i], string.Format("{0} {1} ", UnitTbl.aName[ (int)Main.m_eLanguage], KW.Get("STR_MSG_PIECE")));
                    m_aItemSlot[i].gameObject.SetActive(true);
                }
                break;

                case eRewardType.Item:
                case eRewardType.Card:
				case eRewardType.Gold:
				case eRewardType.HeroCoin:
				case eRewardType.Gem:
				case eRewardType.GP:
				case eRewardType.GCoin:
				{
                    CItemData ItemTbl = global::ItemTbl.GetData(tbl.aReward[i].Code);
                    
					// Every currency-like type is resolved through the item table by Code; an
					// unknown code leaves this slot unchanged, as with units.
					if (null == ItemTbl) continue;
					
					m_aReward[i].gameObject.transform.localScale = m_RewardFontDefaultScale;
					Utility.SetTextWithFont(m_aReward[i], string.Format("{0} {1}{2}", ItemTbl.aName[(int)Main.m_eLanguage], tbl.aReward[i].nValue, KW.Get("STR_MSG_PIECE")));
					// Shrinks the label horizontally so text such as "Name 500" plus the piece
					// word fits within 280 units.
					CpLabel.ResizeLabel_X(m_aReward[i], 280.0f);

                    m_aItemSlot[i].UpdateData( ItemTbl);
                    // The slot's count label shows the raw amount separately from the combined
                    // text above.
                    Utility.SetTextWithFont( m_aItemSlot[i].m_Count, tbl.aReward[i].nValue.ToString());

                    m_aItemSlot[i].gameObject.SetActive(true);
                }
                break;

                default:
                {
                    // Unrecognized reward types clear the label and hide the slot, which is how
                    // rows with fewer than three rewards blank their unused entries.
                    Utility.SetTextWithFont( m_aReward[i], string.Empty);
                    m_aItemSlot[i].gameObject.SetActive(false);
                }
                break;
            }
        }
                
          
        if (false == gameObject.activeSelf)
        {
            gameObject.SetActive( true);
        }       
    }

    /// <summary>
    /// Same flow as the raid reward overload, including the 280-unit label width, for this reward
    /// table type.
    /// </summary>
    public void UpdateUI(CRealRaidRewData tbl, int nListIdx)
    {
        if (null == tbl)
        {
            gameObject.SetActive(false);
            return;
        }
        RankSpriteUpdate(tbl.nIdx);

        if (tbl.nIdx > 3)
        {
            Utility.SetTextWithFont(m_ClassText, tbl.Descript);

        }
        for (int i = 0; i < 3; ++i)
        {
            switch ((eRewardType)tbl.aReward[i].nType)
            {
                case eRewardType.Unit:
                    {
                        CUnitData UnitTbl = global::UnitTbl.GetData(tbl.aReward[i].Code);
                        if (null == UnitTbl) continue;

                        Utility.SetTextWithFont(m_aReward[i], string.Format("{0} {1} ", UnitTbl.aName[(int)Main.m_eLanguage], KW.Get("STR_MSG_PIECE")));
                        m_aItemSlot[i].gameObject.SetActive(true);
                    }
                    break;

                case eRewardType.Item:
                case eRewardType.Card:
				case eRewardType.Gold:
				case eRewardType.HeroCoin:
				case eRewardType.Gem:
				case eRewardType.GP:
				case eRewardType.GCoin:
				{
                    CItemData ItemTbl = global::ItemTbl.GetData(tbl.aReward[i].Code);

					if (null == ItemTbl) continue;
					
					m_aReward[i].gameObject.transform.localScale = m_RewardFontDefaultScale;
					Utility.SetTextWithFont(m_aReward[i], string.Format("{0} {1}{2}", ItemTbl.aName[(int)Main.m_eLanguage], tbl.aReward[i].nValue, KW.Get("STR_MSG_PIECE")));
					CpLabel.ResizeLabel_X(m_aReward[i], 280.0f);

                    m_aItemSlot[i].UpdateData(ItemTbl);
                    Utility.SetTextWithFont(m_aItemSlot[i].m_Count, tbl.aReward[i].nValue.ToString());

                    m_aItemSlot[i].gameObject.SetActive(true);
                }
                break;

                default:
                    {
                        Utility.SetTextWithFont(m_aReward[i], string.Empty);
                        m_aItemSlot[i].gameObject.SetActive(false);
                    }
                    break;
            }
        }


        if (false == gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Same flow as the raid reward overloads except that item labels are resized to 285 units
    /// instead of 280.
    /// </summary>
    public void UpdateUI(CEndRewData tbl, int nListIdx)
    {
        if (null == tbl)
        {
            gameObject.SetActive(false);
            return;
        }

        RankSpriteUpdate(tbl.nIdx);

        if (tbl.nIdx > 3)
        {
            Utility.SetTextWithFont(m_ClassText, tbl.Descript);

        }
        for (int i = 0; i < 3; ++i)
        {
            switch ((eRewardType)tbl.aReward[i].nType)
            {
                case eRewardType.Unit:
                    {
                        CUnitData UnitTbl = global::UnitTbl.GetData(tbl.aReward[i].Code);
                        if (null == UnitTbl) continue;

                        Utility.SetTextWithFont(m_aReward[i], string.Format("{0} {1} ", UnitTbl.aName[(int)Main.m_eLanguage], KW.Get("STR_MSG_PIECE")));
                        m_aItemSlot[i].gameObject.SetActive(true);
                    }

                    break;

                case eRewardType.Item:
                case eRewardType.Card:
				case eRewardType.Gold:
				case eRewardType.HeroCoin:
				case eRewardType.Gem:
				case eRewardType.GP:
				case eRewardType.GCoin:
				{
                    CItemData ItemTbl = global::ItemTbl.GetData(tbl.aReward[i].Code);
					
					if (null == ItemTbl) continue;
					
					m_aReward[i].gameObject.transform.localScale = m_RewardFontDefaultScale;
                    Utility.SetTextWithFont(m_aReward[i], string.Format("{0} {1}{2}", ItemTbl.aName[(int)Main.m_eLanguage], tbl.aReward[i].nValue, KW.Get("STR_MSG_PIECE")));
								
					CpLabel.ResizeLabel_X(m_aReward[i], 285.0f);

                    m_aItemSlot[i].UpdateData(ItemTbl);
                    Utility.SetTextWithFont(m_aItemSlot[i].m_Count, tbl.aReward[i].nValue.ToString());

                    m_aItemSlot[i].gameObject.SetActive(true);
                }
                break;

                default:
                    {
                        Utility.SetTextWithFont(m_aReward[i], string.Empty);
                        m_aItemSlot[i].gameObject.SetActive(false);
                    }
                    break;
            }
        }


        if (false == gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Lighter variant: item labels get no scale reset or width resize, the item slots are never
    /// activated here, and unknown reward types leave the label and slot untouched, so their
    /// earlier state shows through.
    /// </summary>
    public void UpdateUI(CKwRewData tbl)
    {
        if (null == tbl)
        {
            gameObject.SetActive(false);
            return;
        }
        RankSpriteUpdate(tbl.nIdx);

        if(tbl.nIdx > 3)
        {
            Utility.SetTextWithFont(m_ClassText, tbl.Descript);

        }
        for (int i = 0; i < 3; ++i)
        {
            switch ((eRewardType)tbl.aReward[i].nType)
            {
                case eRewardType.Unit:
                    {
                        CUnitData UnitTbl = global::UnitTbl.GetData(tbl.aReward[i].Code);
                        if (null == UnitTbl) continue;

                        Utility.SetTextWithFont(m_aReward[i], string.Format("{0} {1} ", UnitTbl.aName[(int)Main.m_eLanguage], KW.Get("STR_MSG_PIECE")));
                    }
                    break;

                case eRewardType.Item:
                case eRewardType.Card:
				case eRewardType.Gold:
				case eRewardType.HeroCoin:
				case eRewardType.Gem:
				case eRewardType.GP:
				case eRewardType.GCoin:
				{
                    CItemData ItemTbl = global::ItemTbl.GetData(tbl.aReward[i].Code);
                    if (null == ItemTbl) continue;

                    // This format ends with a trailing space, unlike the other overloads' item
                    // format.
                    Utility.SetTextWithFont(m_aReward[i], string.Format("{0} {1}{2} ", ItemTbl.aName[(int)Main.m_eLanguage], tbl.aReward[i].nValue, KW.Get("STR_MSG_PIECE")));
 
                    m_aItemSlot[i].UpdateData(ItemTbl);
                    Utility.SetTextWithFont(m_aItemSlot[i].m_Count, tbl.aReward[i].nValue.ToString());
                }
                break;

                default:
                    break;
            }
        }
                
          
        if (false == gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }       
    }
    /// <summary>
    /// Chooses the medal texture by index and shows the class text label only for indexes outside 1
    /// to 3; it does not set that label's text.
    /// </summary>
    private void RankSpriteUpdate(int Index)
    {
        switch(Index)
        {
            case 1:
                m_ClassText.gameObject.SetActive(false);
                CpTweenCmd.Texture(m_Texture_RankMark.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward01", 0, false, eShader.Alpha);
                break;

            case 2:
                m_ClassText.gameObject.SetActive(false);
                CpTweenCmd.Texture(m_Texture_RankMark.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward02", 0, false, eShader.Alpha);
                break;

            case 3:
                m_ClassText.gameObject.SetActive(false);
                CpTweenCmd.Texture(m_Texture_RankMark.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward03", 0, false, eShader.Alpha);
                break;

            // Covers every index other than 1, 2 and 3, including 0 and negative values.
            default:
                m_ClassText.gameObject.SetActive(true);
                CpTweenCmd.Texture(m_Texture_RankMark.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward04", 0, false, eShader.Alpha);
                break;
               
        }
    }

    /// <summary>
    /// Empty overload with no callers in the shown code.
    /// </summary>
    private void RankSpriteUpdate()
    {
    }
}
