/*
 * Fills one row of the quest list from a quest: icon, localized title and purpose, progress text
 * and gauge, up to three reward icons, and the button set for the quest's state. UpdateUI, its
 * only method, rewrites the row's widgets from the quest object it is given. It also clamps an
 * overshooting goal count on that object and moves it to the Reward state, which the state switch
 * at the end then uses.
 */
using UnityEngine;

public class CpUI_Quest_Item : MonoBehaviour
{
    public UISprite m_QuestIcon;
    public UILabel  m_QuestTitle;
    public UILabel  m_QuestDesc;
    public UILabel  m_QuestGoalCount;
    public UISprite m_QuestGoalGage;

	public CpUI_ItemSlot[]  m_aItemSlot = new CpUI_ItemSlot[3];
	public CpUI_UnitIcon[]  m_aUnitIcon = new CpUI_UnitIcon[3];
    
    public UILabel  m_RewardBtnLabel;
    public UILabel  m_NaviBtnLabel;

    public GameObject m_Clear;

    public UISprite m_FrameBG;

	public GameObject m_goBtnReward;
	public GameObject m_goBtnNavigation;

	public UISprite m_usBtnReward;

	/// <summary>
	/// Gauge x scale at 100% progress; the gauge is drawn by scaling its transform.
	/// </summary>
	private float Gage_ScaleX_MAX = 573.5f;

    public void UpdateUI(CQuest quest)
    {
        if (quest == null)
            return;

        m_QuestIcon.spriteName = Quest.GetQuestIconCode(quest.m_Tbl);
        m_QuestIcon.MakePixelPerfect();

        Utility.SetTextWithFont(m_QuestTitle, quest.m_Tbl.Name[(int)Main.m_eLanguage]   , true, true);
        Utility.SetTextWithFont(m_QuestDesc , quest.m_Tbl.Purpose[(int)Main.m_eLanguage], true, true);

        // Written with the raw count; the Reward and Clear states overwrite it below in a colored
        // form.
        Utility.SetTextWithFont(m_QuestGoalCount, quest.m_Data.nGoalCnt.ToString() + "/" + quest.m_Tbl.nTargetValue.ToString(), true, true);

		// 퀘스트 목표 달성률(%)을 UI에 갱신한다.
		{
			Vector3 tmpScale = m_QuestGoalGage.transform.localScale;
			// Clamping changes the caller's quest data, not just the display: a count of 12 with a
			// target of 10 becomes 10 and the state becomes Reward.
			if (quest.m_Data.nGoalCnt > quest.m_Tbl.nTargetValue)
			{
				quest.m_Data.nGoalCnt = quest.m_Tbl.nTargetValue;
				quest.m_Data.byState = (byte)eQuestState.Reward;
			}

            // A zero target would divide by zero and a zero count would draw an empty bar, so both
            // hide the gauge.
            if (quest.m_Tbl.nTargetValue == 0 || quest.m_Data.nGoalCnt == 0)
            {
                m_QuestGoalGage.gameObject.SetActive(false);
            }
            else
            {
                m_QuestGoalGage.gameObject.SetActive(true);
				// Example: 3 of 10 gives 0.3 and an x scale of 0.3 × 573.5 = 172.05; after
				// clamping the ratio is at most 1.
				float fRatio = (float)quest.m_Data.nGoalCnt / (float)quest.m_Tbl.nTargetValue;

				m_QuestGoalGage.transform.localScale = new Vector3((fRatio * Gage_ScaleX_MAX), tmpScale.y, tmpScale.z);
			}
        }

        // 보상 리스트 갱신 (이미지, count)
		CItem	 ItemInfo = new CItem();
		CUnitInfo UnitInfo = new CUnitInfo();
		// Fixed three slots, matching the three item slots and unit icons; each branch hides the
		// widget type it does not use.
		for ( int i = 0; i < 3; ++i )
        {
			// Codes that are not exactly nine characters mean no reward in that slot.
			if (quest.m_Tbl.aReward[i].Code.Length != 9)
			{
				m_aItemSlot[i].gameObject.SetActive(false);
				m_aUnitIcon[i].gameObject.SetActive(false);

				continue;
			}

			switch ((eRewardType)quest.m_Tbl.aReward[i].nType)
			{
				case eRewardType.Unit:
					m_aItemSlot[i].gameObject.SetActive(false);

					CUnitData unitData = UnitTbl.GetData(quest.m_Tbl.aReward[i].Code);
					if (unitData == null)
					{
						m_aUnitIcon[i].gameObject.SetActive(false);
					}
					else
					{
						m_aUnitIcon[i].gameObject.SetActive(true);
						UnitInfo.tbl = unitData;
						UnitInfo.data.byLevel = 1;
						m_aUnitIcon[i].UpdateUI(UnitInfo, true, true, true);
					}
					break;

				case eRewardType.Item:
                // SP and AP rewards share the item path; Card and the currency cases below do the
                // same lookup and show the same nCnt count.
                case eRewardType.SP:
                case eRewardType.AP:
                    m_aUnitIcon[i].gameObject.SetActive(false);

					CItemData itemData = ItemTbl.GetData(quest.m_Tbl.aReward[i].Code);
					if (itemData == null)
					{
						m_aItemSlot[i].gameObject.SetActive(false);
					}
					else
					{
						m_aItemSlot[i].gameObject.SetActive(true);
						ItemInfo.m_Tbl = itemData;
						ItemInfo.m_Data.nCount = quest.m_Tbl.aReward[i].nCnt;
						m_aItemSlot[i].UpdateData(ItemInfo, -1);
					}
					break;

				case eRewardType.Card:
					m_aUnitIcon[i].gameObject.SetActive(false);

					itemData = ItemTbl.GetData(quest.m_Tbl.aReward[i].Code);
					if (itemData == null)
					{
						m_aItemSlot[i].gameObject.SetActive(false);
					}
					else
					{
						m_aItemSlot[i].gameObject.SetActive(true);
						ItemInfo.m_Tbl = itemData;
						ItemInfo.m_Data.nCount = quest.m_Tbl.aReward[i].nCnt;
						m_aItemSlot[i].UpdateData(ItemInfo, -1);
					}
					break;
				case eRewardType.Gold:
				case eRewardType.HeroCoin:
				case eRewardType.Gem:
				case eRewardType.GP:
                case eRewardType.GCoin:
					m_aUnitIcon[i].gameObject.SetActive(false);

					itemData = ItemTbl.GetData(quest.m_Tbl.aReward[i].Code);
					if (itemData == null)
					{
						m_aItemSlot[i].gameObject.SetActive(false);
					}
					else
					{
						m_aItemSlot[i].gameObject.SetActive(true);
						ItemInfo.m_Tbl = itemData;
						ItemInfo.m_Data.nCount = quest.m_Tbl.aReward[i].nCnt;
						m_aItemSlot[i].UpdateData(ItemInfo, -1);
					}

					break;
				default:
					m_aItemSlot[i].gameObject.SetActive(false);
					m_aUnitIcon[i].gameObject.SetActive(false);
					break;
			}
        }
        
        // Each known state sets the button pair, frame sprite and clear marker; any other state
        // leaves them as they were.
        switch((eQuestState)quest.m_Data.byState)
        {
            case eQuestState.Play:
                Utility.SetTextWithFont(m_NaviBtnLabel, KW.Get("STR_QUEST_02"), true, true);
                m_FrameBG.spriteName = "Frame_List01_02";
				m_goBtnReward.SetActive(false);
				m_goBtnNavigation.SetActive(true);
				m_Clear.SetActive(false);

				// Quests that don't use navigation swap the navigation button for the reward
				// button with its own sprite, even while still in play.
				if ((quest.m_Tbl != null) &&
					(quest.m_Tbl.eNaviType == eQuestNaviType.NaviNotUse))
				{
					Utility.SetTextWithFont(m_RewardBtnLabel, KW.Get("STR_QUEST_01"), true, true);
					m_usBtnReward.spriteName = "Btn_RN05";
					m_goBtnReward.SetActive(true);
					m_goBtnNavigation.SetActive(false);
				}
				break;

            case eQuestState.Reward:
				// The [FFB800] prefix is an NGUI color tag that tints the completed count.
				Utility.SetTextWithFont(m_QuestGoalCount, "[FFB800]" + quest.m_Data.nGoalCnt.ToString() + "/" + quest.m_Tbl.nTargetValue.ToString(), true, true);
				Utility.SetTextWithFont(m_RewardBtnLabel, KW.Get("STR_QUEST_01"), true, true);
                Utility.SetTextWithFont(m_NaviBtnLabel, KW.Get("STR_QUEST_02"), true, true);
                m_FrameBG.spriteName = "Frame_List01_03";
				m_usBtnReward.spriteName = "Btn_RN02";
                m_goBtnReward.SetActive(true);
                m_goBtnNavigation.SetActive(false);
				m_Clear.SetActive(false);
                break;

            case eQuestState.Clear:
				Utility.SetTextWithFont(m_QuestGoalCount, "[FFB800]" + quest.m_Data.nGoalCnt.ToString() + "/" + quest.m_Tbl.nTargetValue.ToString(), true, true);
				Utility.SetTextWithFont(m_NaviBtnLabel, KW.Get("STR_QUEST_02"), true, true);
                m_FrameBG.spriteName = "Frame_List01_03";
                // Cleared quests keep the reward button visible and show the clear marker.
                m_goBtnReward.SetActive(true);
                m_goBtnNavigation.SetActive(false);
				m_Clear.SetActive(true);
                break;
        }
    }
}
