/*
 * Fills a small stage card for a quest navigation target. UpdateUI_ExploreInfo dispatches on the
 * navigation type. Five special modes get a localized centre title and an icon texture named by
 * strStage. Regular stages get their name, an attribute icon, an "area - stage" number and a
 * frame. Any other type hides the card, and each path sets the card's active state itself.
 * GetMaxRewardTex is separate and shows the stage's max-level reward as an item slot or a unit
 * icon, tinted grey when bUnlock is false.
 */
using UnityEngine;

public class CpUI_StageInfo : MonoBehaviour
{
	public UILabel			m_ulName = null;
	public UILabel			m_ulCenterName = null;
	public UILabel			m_ulNumber = null;
	public UITexture		m_utStageIcon = null;
	public UISprite			m_usStageRank = null;
    public UILabel			m_ulReward = null;
    public UISprite            m_usReward = null;

	public GameObject		m_goStageInfo = null;
	public GameObject		m_goReward = null;
    public UISprite         m_usStageFrame = null;

    public CpUI_ItemSlot m_RewardMaxItem = null;
    public CpUI_UnitIcon m_RewardMaxUnit = null;
    public UITexture m_utMaxItem = null;
    public UITexture m_utMaxUnit = null;

    public void UpdateUI_ExploreInfo(eQuestNaviType type, string strStage)
    {
        // Returns early when gameObject compares as null, leaving the card untouched.
        if (null == gameObject)
            return;

        switch (type)
        {
            case eQuestNaviType.Endless:
            case eQuestNaviType.Wanted:
            case eQuestNaviType.Raid:
            case eQuestNaviType.HallOfHeroes:
            case eQuestNaviType.BattleArena:
                UpdateUI_EtcStage(type, strStage);
                break;

            case eQuestNaviType.Stage: UpdateUI_Stage(strStage); break;
            default:    UpdateUI_Event();   break;
        }
    }

    public void UpdateUI_Event()
    {
        gameObject.SetActive(false);
    }

    public void UpdateUI_EtcStage(eQuestNaviType type, string strStage)
    {
        // Unlisted types return before the icon or active state changes, so the card keeps its
        // current state.
        switch (type)
        {
            case eQuestNaviType.Endless:        Utility.SetTextWithFont(m_ulCenterName, KW.Get("STR_TITLE_04"), true, true); break;
            case eQuestNaviType.Wanted:         Utility.SetTextWithFont(m_ulCenterName, KW.Get("STR_TITLE_06"), true, true); break;
            case eQuestNaviType.Raid:           Utility.SetTextWithFont(m_ulCenterName, KW.Get("STR_TITLE_05"), true, true); break;
            case eQuestNaviType.HallOfHeroes:   Utility.SetTextWithFont(m_ulCenterName, KW.Get("STR_TITLE_26"), true, true); break;
            case eQuestNaviType.BattleArena:    Utility.SetTextWithFont(m_ulCenterName, KW.Get("STR_TITLE_07"), true, true); break;
            default: return;
        }

        // Here strStage is used directly as the texture name, not as a stage code.
        CpTweenCmd.Texture(m_utStageIcon.gameObject, "UITexture_Icon_Etc", strStage);
        m_utStageIcon.MakePixelPerfect();

        // Name and number are cleared so the centre title is the only text shown.
        Utility.SetTextWithFont(m_ulName, string.Empty, true, true);
        Utility.SetTextWithFont(m_ulNumber, string.Empty, true, true);

        gameObject.SetActive(true);
    }

    public void UpdateUI_Stage(string strStage)
    {
        CStageData stage = StageTbl.GetData(strStage);
        // An unknown stage code hides the card.
        if (null == stage)
        {
            gameObject.SetActive(false);
            return;
        }

        Utility.SetTextWithFont(m_ulName, stage.Name[(int)Main.m_eLanguage], true, true);
        Utility.SetTextWithFont(m_ulCenterName, string.Empty, true, true);

        // Area and stage indices come from WorldMap, and the area is shifted in bands: 8 to 14
        // subtract 1, 15 to 33 subtract 2, and 34 and above subtract 16; for example 9 becomes 8,
        // 20 becomes 18 and 40 becomes 24.
        int nArea = WorldMap.Get_AreaIdxFromStage_Trans(strStage);
        int nStage = WorldMap.get_StageIdxFromStage_Trans(strStage);
        if(8 <= nArea && nArea < 15)
            --nArea;
        else if(15 <= nArea && nArea < 34)
            nArea -= 2;
        else if(34 <= nArea)
            nArea -= 16;
        // Whether the stage can be entered picks the "_On" or "_Off" texture suffix; locked stages
        // also get the grey [929292] colour prefix on the number instead of "[-]".
        bool bCanOpen = WorldMap.Get_CanStageEnter(strStage);
        
        string strColor = "[-]";
        string strIcon = WorldMap.Get_StageIcon(nArea - 1, nStage - 1);
        // For an attribute with no mapped name the base is empty, so the texture name becomes just
        // "_On" or "_Off".
        string strStageIcon = GetStageIconName(stage.attribute);
        if (bCanOpen)
        {
            strIcon += "_On";
            strStageIcon += "_On";
        }
        else
        {
            strIcon += "_Off";
            strStageIcon += "_Off";
            strColor = "[929292]";
        }
        CpTweenCmd.Texture(m_utStageIcon.gameObject, "UITexture_Icon_Etc", strStageIcon);
        m_utStageIcon.MakePixelPerfect();
        // The displayed number comes from the pure stage index modulo 10: 0 gives BOSS with
        // Frame_Worldmap_02, 5 gives Frame_Worldmap_01, and others give Frame_Worldmap_00; for
        // example pure 15 shows "N - 5" and pure 20 shows "N - BOSS".
        nStage = WorldMap.Get_StageIdxFromStage_Pure(strStage);
        nStage %= 10;
        if (nStage == 0)
        {
            Utility.SetTextWithFont(m_ulNumber, strColor + nArea + " - BOSS", true, true);
            m_usStageFrame.spriteName = "Frame_Worldmap_02";
        }
        else if (nStage == 5)
        {
            Utility.SetTextWithFont(m_ulNumber, strColor + nArea + " - " + nStage, true, true);
            m_usStageFrame.spriteName = "Frame_Worldmap_01";
        }
        else
        {
            Utility.SetTextWithFont(m_ulNumber, strColor + nArea + " - " + nStage, true, true);
            m_usStageFrame.spriteName = "Frame_Worldmap_00";
        }

        // Resizing happens after the text is set, so it matches the final number text.
        CpLabel.ResizeLabel(m_ulNumber);

        gameObject.SetActive(true);
    }

    /// <summary>
    /// Maps the five attributes to worldmap material sprite base names; any other value returns an
    /// empty string.
    /// </summary>
    public string GetStageIconName(eAttribute eAttribute)
    {
        string strRet = string.Empty;
        switch (eAttribute)
        {
            case global::eAttribute.Tree: strRet += "Img_Material_Tree_Worldmap"; break;
            case global::eAttribute.Fire: strRet += "Img_Material_Fire_Worldmap"; break;
            case global::eAttribute.Earth: strRet += "Img_Material_Ground_Worldmap"; break;
            case global::eAttribute.Iron: strRet += "Img_Material_Metal_Worldmap"; break;
            case global::eAttribute.Water: strRet += "Img_Material_Water_Worldmap"; break;
        }
        return strRet;
    }

    /// <summary>
    /// Uses the same reward-kind split as the stage-entry panel, but shows one widget and hides the
    /// other explicitly. A failed table lookup, or an unlisted kind, leaves both widgets as they
    /// were. The matching texture is tinted 0.66 grey when bUnlock is false and reset to white
    /// otherwise, and a texture that is not set is skipped.
    /// </summary>
    public void GetMaxRewardTex(CStageData stage, bool bUnlock )
    {
        switch ((eRewardType)stage.nMaxlv_Kind)
        {
            case eRewardType.Item:
            case eRewardType.Card:
            case eRewardType.Gold:
            case eRewardType.HeroCoin:
            case eRewardType.Gem:
            case eRewardType.GP:
            case eRewardType.GCoin:
                CItemData tblReward = ItemTbl.GetData(stage.Maxlv_Code);
                CItem item = new CItem();	item.m_Tbl = tblReward;
                if (tblReward != null)
                {
                    // Weapons and armor show through UpdateData; every other item type shows
                    // nMaxlv_Count through UpdateMsgData, with the same show, hide and tint steps
                    // either way.
                    switch (tblReward.itemType)
                    {
                        case eItemType.Weapon:
                        case eItemType.Armor:
                            m_RewardMaxItem.UpdateData(item, -1);
                            m_RewardMaxItem.gameObject.SetActive(true);
                            m_RewardMaxUnit.gameObject.SetActive(false);

							if( bUnlock == false
                             && m_utMaxItem != null )
							{
								m_utMaxItem.color = new Vector4(0.66f, 0.66f, 0.66f, 1.0f);
							}
                            else if( m_utMaxItem != null )
							{
								m_utMaxItem.color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
							}
							break;
                        default:
                            m_RewardMaxItem.UpdateMsgData(item, stage.nMaxlv_Count);
                            m_RewardMaxItem.gameObject.SetActive(true);
                            m_RewardMaxUnit.gameObject.SetActive(false);

							if( bUnlock == false
                             && m_utMaxItem != null )
							{
								m_utMaxItem.color = new Vector4(0.66f, 0.66f, 0.66f, 1.0f);
							}
							else if( m_utMaxItem != null )
							{
								m_utMaxItem.color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
							}
							break;
                    }
                }
                break;

            case eRewardType.Unit:
                // The unit reward is built from a fresh CUnitInfo holding only the table row, the
                // same way the stage-entry panel builds its unit icons.
                CUnitData tblUnit = UnitTbl.GetData(stage.Maxlv_Code);
                if (tblUnit != null)
                {
                    CUnitInfo info = new CUnitInfo(); info.tbl = tblUnit;
                    m_RewardMaxUnit.UpdateUI(info, false, true, true);
                    m_RewardMaxUnit.gameObject.SetActive(true);
                    m_RewardMaxItem.gameObject.SetActive(false);

					if( bUnlock == false
                     && m_utMaxUnit != null )
					{
						m_utMaxUnit.color = new Vector4(0.66f, 0.66f, 0.66f, 1.0f);
					}
					else if( m_utMaxUnit != null )
					{
						m_utMaxUnit.color = new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
					}
				}
                break;
        }
    }
}
