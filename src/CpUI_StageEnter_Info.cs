/*
 * Fills a stage-entry panel from the selected stage in Stage.m_Stage and the player's current
 * area. UpdateUI first sets the localized titles and the button sprites. It then writes the stage
 * number and name, places the attribute icon to the left of the name, and sets the rank star and
 * the dungeon experience gauge. Finally it rebuilds the reward rows: every reward slot is hidden
 * and cleared, then filled again from the stage table, so each call replaces what the previous
 * stage showed.
 */
using UnityEngine;

public class CpUI_StageEnter_Info : MonoBehaviour
{
    public UISprite		m_usLvMaxRewardComplete = null;

	/// <summary>
	/// Item slots filled by index in step with the stage table's aItemIcon entries.
	/// </summary>
	public CpUI_ItemSlot[]		m_RewardItem = new CpUI_ItemSlot[5];
    public CpUI_ItemSlot		m_RewardMaxItem = null;

	/// <summary>
	/// Unit icons filled by index from aMobIcon positions 0 to 4.
	/// </summary>
	public CpUI_UnitIcon[]		m_RewardUnit = new CpUI_UnitIcon[5];
    public CpUI_UnitIcon		m_RewardMaxUnit = null;

    public UISprite		m_usRank = null;
    public UILabel		m_ulStageName = null;
    public UILabel		m_ulDungeonExp = null;
    public UILabel		m_ulMaxRewardTitle = null;
    public UILabel      m_ulQuickBattleCnt = null;
    public UILabel      m_ulQuickBattleBtnTitle = null;
    public UILabel      m_ulQuickBattle5BtnTitle = null;
    public UILabel      m_ulEnterBtnTitle = null;
    public UILabel		m_ulEnterBtnDesc_0 = null;
	public UILabel		m_ulEnterBtnDesc_1 = null;
	public UILabel		m_ulUnitTitle = null;
	public UILabel		m_ulItemTitle = null;

	public UISprite		m_usAttr = null;
	public UISprite		m_usGague = null;
	public CpCmd m_cmdEnter;

    public UISprite m_usEnter = null;
    public UISprite m_usQuickBattle = null;
    public UISprite m_usQuickBattle_5 = null;

    /// <summary>
    /// bBlock only chooses the button sprites, through UpdateUI_BTN.
    /// </summary>
    public void UpdateUI(bool bBlock)
	{
		int	  nBattleTicket = Stage.m_Stage.tbl.nBattleTicket;

		UpdateUI_KW();
		UpdateUI_BTN(bBlock);

		// The stage's position in the current area's stage list, found by matching wIdx, gives its
		// displayed number; if no entry matches, the name label keeps its previous text.
		for( int nIdx = 0; nIdx < User.CurArea.aStage.Count; ++nIdx )
		{
			CStage info = User.CurArea.aStage[nIdx];
			if( info.tbl.wIdx == Stage.m_Stage.tbl.wIdx )
			{
				int	nArea = User.CurArea.tbl.nIdx;
				// Shifts the area index to the displayed area number in bands: 8 to 14 subtract 1
				// (10 becomes 9), 15 to 20 subtract 2 (16 becomes 14), and 35 to 38 subtract 16
				// (36 becomes 20); all other indices are shown unchanged.
				if( 8 <= nArea && nArea < 15)
					--nArea;
				else if(15 <= nArea && nArea < 21)
					nArea -= 2;
				else if(35 <= nArea && nArea < 39)
					nArea -= 16;

				// Every tenth stage in the list (positions 10, 20, ...) is labelled BOSS, so nIdx
				// 9 gives "N-BOSS" while nIdx 3 gives "N-4".
				if( ((nIdx + 1)%10) == 0 )
					Utility.SetTextWithFont( m_ulStageName,  "[FFFFFF]" + nArea.ToString() + "-BOSS " + "[ffaa00]" + Stage.m_Stage.tbl.Name[(int)Main.m_eLanguage], true, true );
				else
					Utility.SetTextWithFont( m_ulStageName,  "[FFFFFF]" + nArea.ToString() + "-" + (nIdx + 1).ToString() + " " + "[ffaa00]" + Stage.m_Stage.tbl.Name[(int)Main.m_eLanguage], true, true );

				break;
			}
		}
		
		m_usAttr.spriteName = UnitProfile.Get_AttributeSpr_L(Stage.m_Stage.tbl.attribute);
		m_usAttr.transform.localScale = new Vector3( 70.0f, 70.0f, 1.0f );
		
		// The name label's rendered width is relativeSize.x times its x scale, and half of it is
		// taken from the label's x, then 40 more, so the icon sits left of the name; width 200 at
		// scale 1 with the label at x 0 puts the icon at -140.
		Vector2 vSizeStageName = m_ulStageName.relativeSize;
		float fHalfHeight = vSizeStageName.x * m_ulStageName.transform.localScale.x * 0.5f;
		float fx = m_ulStageName.transform.localPosition.x - fHalfHeight - 35.0f - 5.0f;
		m_usAttr.transform.localPosition = new Vector3( fx, m_usAttr.transform.localPosition.y, m_usAttr.transform.localPosition.z );

        // Ranks 0 to 3 choose the matching star sprite; any other value falls back to the
        // zero-star sprite.
        switch( Stage.m_Stage.m_Data.byRank )
        {
        case 0:		m_usRank.spriteName = "Img_RN_StageStar_00";		break;
        case 1:	    m_usRank.spriteName = "Img_RN_StageStar_01";		break;
        case 2:		m_usRank.spriteName = "Img_RN_StageStar_02";		break;
        case 3:		m_usRank.spriteName = "Img_RN_StageStar_03";		break;
		default:	m_usRank.spriteName = "Img_RN_StageStar_00";		break;
		}
		// Fill is wExp over nDungeonExp, so 30 of 120 gives 0.25; both are cast to float, so a
		// zero nDungeonExp gives infinity or NaN instead of throwing.
		m_usGague.fillAmount = ((float)Stage.m_Stage.m_Data.wExp / (float)Stage.m_Stage.tbl.nDungeonExp);
        m_usGague.gameObject.SetActive(true);
        Utility.SetTextWithFont( m_ulDungeonExp,  Stage.m_Stage.m_Data.wExp.ToString() + " / " + Stage.m_Stage.tbl.nDungeonExp, true, true );
        // Shows the ticket count the stage needs and, in brackets, how many "RaidTick0" items the
        // user holds, for example "x 1( 7 )".
        Utility.SetTextWithFont( m_ulQuickBattleCnt, "x "+ nBattleTicket + "( " + User.GetItemCnt(ItemTbl.GetData("RaidTick0")).ToString() +" )" , true, true );
        // The localized format string takes the stage's nPower as its argument.
        Utility.SetTextWithFont( m_ulEnterBtnDesc_1, string.Format(KW.Get("STR_MESSAGE_27_19"), Stage.m_Stage.tbl.nPower) , true, true );
		
		// reward Arry
		for( int i = 0; i < m_RewardItem.Length; ++i )
		{
			// Hiding and nulling every slot first ensures that rewards from a previously shown
			// stage cannot remain visible.
			m_RewardItem[i].gameObject.SetActive( false );
			m_RewardItem[i].m_Tbl = null;
			m_RewardItem[i].m_Item = null;
		}

		for( int i = 0; i < m_RewardUnit.Length; ++i )
		{
			m_RewardUnit[i].gameObject.SetActive( false );
			m_RewardUnit[i].m_UnitInfo = null;
		}

		// Runs exactly five times, so aMobIcon must have at least five entries; a code with no
		// unit table row hides that slot.
		for( int i = 0; i < 5; ++i )
		{
			CUnitData tbl = UnitTbl.GetData(Stage.m_Stage.tbl.aMobIcon[i]);
			if( tbl != null && m_RewardUnit[i] != null )
			{
				CUnitInfo	info = new CUnitInfo();	info.tbl = tbl;
				m_RewardUnit[i].UpdateUI( info, false, true, true );
				m_RewardUnit[i].gameObject.SetActive(true);
			}
			else
			{
				m_RewardUnit[i].gameObject.SetActive(false);
			}
		}

		// "-1" marks an empty entry, and skipped slots stay hidden from the reset above.
		for( int i = 0; i < Stage.m_Stage.tbl.aItemIcon.Length; ++i )
		{
			if( Stage.m_Stage.tbl.aItemIcon[i] == "-1" )	continue;

			CItemData tbl = ItemTbl.GetData( Stage.m_Stage.tbl.aItemIcon[i] );
			if( tbl != null && m_RewardItem[i] != null )
			{
				CItem		item = new CItem();		item.m_Tbl = tbl;
				m_RewardItem[i].UpdateData( item, -1 );
				m_RewardItem[i].gameObject.SetActive(true);
			}
		}
		
		// Both max-level reward widgets start hidden; at most one is shown, and reward kinds not
		// listed below show nothing.
		m_usLvMaxRewardComplete.gameObject.SetActive( false );

		m_RewardMaxItem.gameObject.SetActive( false );
		m_RewardMaxUnit.gameObject.SetActive( false );

		switch((eRewardType)Stage.m_Stage.tbl.nMaxlv_Kind)
		{
		case eRewardType.Item:
		case eRewardType.Card:
		case eRewardType.Gold:
		case eRewardType.HeroCoin:
		case eRewardType.Gem:
		case eRewardType.GP:
		case eRewardType.GCoin:
			// Every currency and item kind is looked up in the item table by Maxlv_Code; weapons
			// and armor go through UpdateData, and all other item types go through UpdateMsgData
			// with nMaxlv_Count.
			CItemData	tblReward = ItemTbl.GetData(Stage.m_Stage.tbl.Maxlv_Code);
			CItem		item = new CItem();	item.m_Tbl = tblReward;
			if( tblReward != null  )
			{
				switch( tblReward.itemType )
				{
				case eItemType.Weapon:
				case eItemType.Armor:
					m_RewardMaxItem.UpdateData( item, -1 );
					m_RewardMaxItem.gameObject.SetActive(true);
					break;
				default:
					m_RewardMaxItem.UpdateMsgData( item, Stage.m_Stage.tbl.nMaxlv_Count );
					m_RewardMaxItem.gameObject.SetActive(true);
					break;
				}
			}
			break;
		
		case eRewardType.Unit:
			CUnitData	tblUnit = UnitTbl.GetData(Stage.m_Stage.tbl.Maxlv_Code);
			if( tblUnit != null )
			{
				CUnitInfo info = new CUnitInfo();	info.tbl = tblUnit;
				m_RewardMaxUnit.UpdateUI( info, false, true, true );
				m_RewardMaxUnit.gameObject.SetActive(true);
			}
			break;
		}
	}

	/// <summary>
	/// A blocked state puts Btn_RN05 on all three buttons, otherwise Btn_RN02; only the sprites
	/// change.
	/// </summary>
	public void UpdateUI_BTN(bool bBlock)
    {
        if( true == bBlock )
        {
            m_usEnter.spriteName = "Btn_RN05";
            m_usQuickBattle.spriteName = "Btn_RN05";
            m_usQuickBattle_5.spriteName = "Btn_RN05";
        }
        else
        {
            m_usEnter.spriteName = "Btn_RN02";
            m_usQuickBattle.spriteName = "Btn_RN02";
            m_usQuickBattle_5.spriteName = "Btn_RN02";
        }
    }

    /// <summary>
    /// Writes the localized fixed titles; UpdateUI calls this first, so each refresh picks up the
    /// current language.
    /// </summary>
    public void UpdateUI_KW()
	{
		Utility.SetTextWithFont( m_ulMaxRewardTitle, KW.Get("STR_MESSAGE_70"), true, true );
		Utility.SetTextWithFont( m_ulEnterBtnDesc_0, KW.Get("STR_MESSAGE_27_18"), true, true );
		Utility.SetTextWithFont( m_ulUnitTitle, KW.Get("STR_STAGEINFO_00"), true, true );
		Utility.SetTextWithFont( m_ulItemTitle, KW.Get("STR_MESSAGE_27_21"), true, true );
		Utility.SetTextWithFont( m_ulQuickBattleBtnTitle, KW.Get("STR_STAGEINFO_01"), true, true );
        Utility.SetTextWithFont( m_ulQuickBattle5BtnTitle, KW.Get("STR_STAGEINFO_02"), true, true );
        Utility.SetTextWithFont( m_ulEnterBtnTitle, KW.Get("HT_FRIEND_7_28"), true, true );
	}
}
