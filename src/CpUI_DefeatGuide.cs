/*
 * Fills a guide panel from the DefeatGuideTbl row found by casting an eDefeat value to ushort.
 * UpdateUI sets an icon sprite and localized title, description and terms text chosen by the row's
 * eDefeatType. UpdateUI_Reward shows a fixed "no guide" message, fills the reward slots from
 * RewardSys.m_aReward, and sets the shared CpUI_Reward.m_bReceiveReward flag.
 */
using UnityEngine;

public class CpUI_DefeatGuide : MonoBehaviour
{
	public UISprite m_usIcon;
	public UILabel m_ulTitle;
	public UILabel m_ulDesc;
	public UILabel m_ulTerms;
	public UITexture m_uITexture;
	public UILabel m_ulBtn;

	/// <summary>
	/// One slot per entry of the three RewardSys.m_aReward entries read by UpdateUI_Reward; the
	/// initializer only creates null references, so each element must be assigned in the inspector.
	/// </summary>
	public CpUI_RewardSlot[] m_cpReward = new CpUI_RewardSlot[3];
	
	/// <summary>
	/// The switch follows the row's eDefeatType rather than eState itself. nValue fills the {0} of
	/// the per-type terms string. A type not listed leaves the icon and the three labels as they
	/// were.
	/// </summary>
	public void UpdateUI(eDefeat eState, int nValue)
	{
		CDefeatData Tbl = DefeatGuideTbl.GetData((ushort)eState);
		switch(Tbl.eDefeatType)
		{
		case eDefeat.eUnitUpgrade:
			m_usIcon.spriteName = "Btn_Unit_Infor_evolve";
			// "[ffaa00]" is an NGUI color tag that tints the text after it.
			Utility.SetTextWithFont(m_ulTitle, "[ffaa00]"+KW.Get(Tbl.Title));
			Utility.SetTextWithFont(m_ulDesc, KW.Get(Tbl.Desc));
			Utility.SetTextWithFont(m_ulTerms, "[ffaa00]" + string.Format(KW.Get("STR_DEFEATGUIDE_00"), nValue));
			break;
		case eDefeat.eEquipItem:
			m_usIcon.spriteName = "Btn_Item_make";
			Utility.SetTextWithFont(m_ulTitle, "[ffaa00]" + KW.Get(Tbl.Title));
			Utility.SetTextWithFont(m_ulDesc, KW.Get(Tbl.Desc));
			Utility.SetTextWithFont(m_ulTerms, "[ffaa00]" + string.Format(KW.Get("STR_DEFEATGUIDE_01"), nValue));
			break;
		case eDefeat.eChageEquipItem:
			m_usIcon.spriteName = "Btn_Item_make";
			Utility.SetTextWithFont(m_ulTitle, "[ffaa00]" + KW.Get(Tbl.Title));
			Utility.SetTextWithFont(m_ulDesc, KW.Get(Tbl.Desc));
			Utility.SetTextWithFont(m_ulTerms, "[ffaa00]" + string.Format(KW.Get("STR_DEFEATGUIDE_02"), nValue));
			break;
		case eDefeat.eSkillUpgrade:
			m_usIcon.spriteName = "Btn_SkillLvUp";
			Utility.SetTextWithFont(m_ulTitle, "[ffaa00]" + KW.Get(Tbl.Title));
			Utility.SetTextWithFont(m_ulDesc, KW.Get(Tbl.Desc));
			Utility.SetTextWithFont(m_ulTerms, "[ffaa00]" + string.Format(KW.Get("STR_DEFEATGUIDE_03"), nValue));
			break;
		case eDefeat.eQuestReward:
			m_usIcon.spriteName = "Btn_Quest";
			Utility.SetTextWithFont(m_ulTitle, "[ffaa00]" + KW.Get(Tbl.Title));
			Utility.SetTextWithFont(m_ulDesc, KW.Get(Tbl.Desc));
			Utility.SetTextWithFont(m_ulTerms, "[ffaa00]" + string.Format(KW.Get("STR_DEFEATGUIDE_04"), nValue));
			break;
		case eDefeat.eReceiveGift:
			m_usIcon.spriteName = "Btn_Lobby_mail";
			Utility.SetTextWithFont(m_ulTitle, "[ffaa00]" + KW.Get(Tbl.Title));
			Utility.SetTextWithFont(m_ulDesc, KW.Get(Tbl.Desc));
			Utility.SetTextWithFont(m_ulTerms, "[ffaa00]" + string.Format(KW.Get("STR_DEFEATGUIDE_05"), nValue));
			break;
		// These two cases have no terms, so nValue is ignored and the terms label is cleared.
		case eDefeat.eNothing:
			m_usIcon.spriteName = "Btn_Quest_Reward";
            Utility.SetTextWithFont(m_ulTitle, "[ffaa00]" + KW.Get(Tbl.Title));
			Utility.SetTextWithFont(m_ulDesc, KW.Get(Tbl.Desc));
			Utility.SetTextWithFont(m_ulTerms, string.Empty);
			break;
		case eDefeat.eFirstDefeat:
			m_usIcon.spriteName = "Btn_Quest_Reward";
			Utility.SetTextWithFont(m_ulTitle, "[ffaa00]" + KW.Get(Tbl.Title));
			Utility.SetTextWithFont(m_ulDesc, KW.Get(Tbl.Desc));
			Utility.SetTextWithFont(m_ulTerms, string.Empty);
			break;
		}

		// Runs after the switch so the resize sees the new text.
		CpLabel.ResizeLabel_X(m_ulTitle, 280f);
		CpLabel.ResizeLabel_X(m_ulTerms, 360f);

		// Optional widget; panels without a button leave it unassigned.
		if (m_ulBtn != null)
			Utility.SetTextWithFont(m_ulBtn, KW.Get("STR_QUEST_02"));
	}

	/// <summary>
	/// The title and message are always the "no guide" strings. Reward slots change only for
	/// eNothing, eFirstDefeat and eUnitUpgrade rows; other types leave the slots as they were.
	/// </summary>
	public void UpdateUI_Reward(eDefeat eState)
	{
		CDefeatData Tbl = DefeatGuideTbl.GetData((ushort)eState);
		
		if (m_uITexture != null)
		{
			// Skipped when no texture is assigned.
			CpTweenCmd.Texture(m_uITexture.gameObject, "UITexture_UnitPortrait", "Por_QuestNPC1", 0, false);
		}

		Utility.SetTextWithFont(m_ulTitle, "[ffaa00]"+KW.Get("STR_NOGUIDE"));
		Utility.SetTextWithFont(m_ulDesc, KW.Get("STR_MSG_NOGUIDE"));

		switch(Tbl.eDefeatType)
		{
		case eDefeat.eNothing:
		case eDefeat.eFirstDefeat:
		case eDefeat.eUnitUpgrade:
			for (int i = 0; i < 3; ++i)
			{
				// A listed type with nonzero wIdx shows and fills slot i. A listed type with wIdx
				// 0 leaves the slot's active state unchanged. Any other type hides it.
				switch ((eRewardType)RewardSys.m_aReward[i].byType)
				{
				case eRewardType.Unit:
				case eRewardType.Item:
				case eRewardType.Card:
				case eRewardType.Gold:
				case eRewardType.HeroCoin:
				case eRewardType.Gem:
				case eRewardType.GP:
				case eRewardType.GCoin:
					if (RewardSys.m_aReward[i].wIdx != 0)
					{
						m_cpReward[i].gameObject.SetActive(true);
						m_cpReward[i].UpdateData(RewardSys.m_aReward[i]);
					}
					break;

				default:
					m_cpReward[i].gameObject.SetActive(false);
					break;
				}
			}
			break;
		}

		// Ends true if any entry has nonzero wIdx, otherwise false. Example: wIdx {0,5,0} sets
		// false at i=0, then true at i=1 and stops.
		for (int i = 0; i < 3; ++i)
		{
			if (RewardSys.m_aReward[i].wIdx != 0)
			{
				CpUI_Reward.m_bReceiveReward = true;
				break;
			}

			CpUI_Reward.m_bReceiveReward = false;
		}
	}
}
