/*
 * Shows a quest info popup as one shared instance. Show(true, quest) instantiates the prefab once
 * under the normal UI root, fades it and its child panels in over 0.3 seconds, then fills it
 * through UpdateUI. Show(false) fades everything out, destroys it after 0.4 seconds, and clears
 * the static reference. UpdateUI writes the title, goal, description and icon from the quest's
 * table row, then shows each of three reward slots as a unit or item with name and grade stars, or
 * hides it.
 */
using UnityEngine;

public class CpUI_QuestInfo : MonoBehaviour {

	/// <summary>
	/// Shared instance, null while no popup exists; only Show sets or clears it.
	/// </summary>
	public static CpUI_QuestInfo m_This;

	public UISprite m_QuestIcon;
	public UILabel m_QuestTitle;
	public UILabel m_QuestGoal;
	public UILabel m_QuestDesc;

	/// <summary>
	/// Slots match by index the first three entries of the quest table's reward array.
	/// </summary>
	public CpUI_QuestInfo_Item[] m_aQuestReward = new CpUI_QuestInfo_Item[3];

	public static void Show(bool bShow, CQuest quest = null)
	{
		if(!bShow)
		{
			// Hiding when no popup is open does nothing.
			if(m_This == null)
				return;

			CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);

			UIPanel[] aPanel = m_This.gameObject.GetComponentsInChildren<UIPanel>();
			foreach(UIPanel panel in aPanel)
			{
				CpTweenCmd.Alpha(panel.gameObject, 0.3f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			}

			// The 0.4 second delay outlasts the 0.3 second fade, so the fade can finish before the
			// object goes.
			CpTweenCmd.Destroy(m_This.gameObject, 0.4f, false);

			// Cleared at once rather than after destruction, so a Show during the fade-out builds
			// a new instance instead of reusing the fading one.
			m_This = null;
			return;
		}

		if(quest == null)
			return;

		// An open popup is only refilled with the new quest, with no second fade-in.
		if(m_This == null)
		{
			GameObject goPrefab = ResourceMgr.Instantiate("UI", "QuestInfo", eLoadType.AssetBundle);

			m_This = goPrefab.GetComponent<CpUI_QuestInfo>();
			if(m_This == null)
			{
				CpDebug.Log("CpUI_QuestInfo 없음 Prefabs/UI/QuestInfo");
				return;
			}

			goPrefab.transform.parent			= UIMgr.UINormal.transform;
			goPrefab.transform.localPosition	= new Vector3(0f, 0f, 0f);
			goPrefab.transform.localScale		= new Vector3(1f, 1f, 1f);

			CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 1f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);

			UIPanel[] aPanel = m_This.gameObject.GetComponentsInChildren<UIPanel>();
			foreach(UIPanel panel in aPanel)
			{
				// Panels start fully transparent so the tween fades them in from invisible.
				panel.alpha = 0f;
				CpTweenCmd.Alpha(panel.gameObject, 0.3f, 1f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			}
		}

		m_This.UpdateUI(quest);
	}

	public void UpdateUI(CQuest quest)
	{
		if(quest == null || quest.m_Tbl == null)
			return;

		Utility.SetTextWithFont(m_QuestTitle, quest.m_Tbl.Name[(int)Main.m_eLanguage], true, true);
		string strGoal = quest.m_Tbl.Purpose[(int)Main.m_eLanguage];
		// Line breaks in the goal text become spaces, keeping it on one line.
		strGoal = strGoal.Replace("\n", " ");
		Utility.SetTextWithFont(m_QuestGoal, strGoal, true, true);
		Utility.SetTextWithFont(m_QuestDesc, quest.m_Tbl.Substance, true, true);

		CpDebug.Log((int)quest.m_Tbl.ePurpose);

		m_QuestIcon.spriteName = Quest.GetQuestIconCode(quest.m_Tbl);
		m_QuestIcon.MakePixelPerfect();

		// Three rewards are always read, so aReward must hold at least three entries.
		for(int i=0; i<3; ++i)
		{
			// A type of -1 marks an empty reward slot, which is hidden.
			if(quest.m_Tbl.aReward[i].nType == -1)
			{
				m_aQuestReward[i].gameObject.SetActive(false);
				continue;
			}

			switch((eRewardType)quest.m_Tbl.aReward[i].nType)
			{
				case eRewardType.Unit:
				{
					CUnitData tblUnit = UnitTbl.GetData(quest.m_Tbl.aReward[i].Code);
					if(tblUnit == null)
					{
						m_aQuestReward[i].gameObject.SetActive(false);
						break;
					}

					m_aQuestReward[i].gameObject.SetActive(true);

					m_aQuestReward[i].m_Item.gameObject.SetActive(false);
					m_aQuestReward[i].m_Unit.gameObject.SetActive(true);

					CUnitInfo info = new CUnitInfo();
					info.tbl = tblUnit;


					m_aQuestReward[i].m_Unit.UpdateUI(info, true, true, true);


					Utility.SetTextWithFont(m_aQuestReward[i].m_RewardName, tblUnit.aName[(int)Main.m_eLanguage], true, true);

					// Stars for indices 0 through grade are shown, so grade 2 lights three of the
					// six.
					for(int j=0; j<6; ++j)
					{
						if(j <= (int)tblUnit.grade)
							m_aQuestReward[i].m_aStar[j].gameObject.SetActive(true);
						else
							m_aQuestReward[i].m_aStar[j].gameObject.SetActive(false);
					}
				}
				break;

				case eRewardType.Item:
				{
					CItemData tblItem = ItemTbl.GetData(quest.m_Tbl.aReward[i].Code);
					if(tblItem == null)
					{
						m_aQuestReward[i].gameObject.SetActive(false);
						break;
					}

					m_aQuestReward[i].gameObject.SetActive(true);

					m_aQuestReward[i].m_Item.gameObject.SetActive(true);
					m_aQuestReward[i].m_Unit.gameObject.SetActive(false);

					CItem item = new CItem();
					item.m_Tbl = tblItem;
					// The reward row's count is shown on the item slot.
					item.m_Data.nCount = quest.m_Tbl.aReward[i].nCnt;
					m_aQuestReward[i].m_Item.UpdateData(item, -1);

					Utility.SetTextWithFont(m_aQuestReward[i].m_RewardName, tblItem.aName[(int)Main.m_eLanguage], true, true);

					for(int j=0; j<6; ++j)
					{
						if(j <= tblItem.nGrade)
							m_aQuestReward[i].m_aStar[j].gameObject.SetActive(true);
						else
							m_aQuestReward[i].m_aStar[j].gameObject.SetActive(false);
					}
				}
				break;

				// Reward types other than unit or item hide their slot.
				default:
					m_aQuestReward[i].gameObject.SetActive(false);
				break;
			}
		}
	}
}
