/*
 * Shows a smaller popup with one tile per quest reward: an icon, a localized name and grade
 * sprites. Show(true) instantiates the prefab under the normal UI root, stores the component and
 * quest in statics and calls UpdateUI, which runs UpdateKW and then UpdateUI_RewardItem.
 * Show(false) fades and destroys the object and clears m_This so later calls return early.
 */
using UnityEngine;

public class CpUI_QuestReward_S : MonoBehaviour
{
    public static CpUI_QuestReward_S m_This;
    public static CQuestData m_QuestTbl = null;

    public GameObject[] m_goRewardObj = new GameObject[3];
    public cQuestReward[] m_Reward = new cQuestReward[3];
	
	[System.Serializable]
    public class cQuestReward
    {
        public CpUI_UnitIcon   m_RewardUnit;
        public CpUI_ItemSlot   m_RewardItem;
        public UILabel         m_ulTitle;
        public UISprite        m_usBG;
        /// <summary>
        /// One sprite per grade step; grades 0 through 5 fit the six entries.
        /// </summary>
        public UISprite[]      m_usGrade = new UISprite[6];

    }
    
    public static void Show(bool bShow, CQuestData questTbl = null)
    {
        if(!bShow)
        {
            if (m_This == null)
                return;

            // Same 0.1 s fade followed by a 0.11 s destroy as the larger reward popup, but the
            // quest window is not redrawn here.
            CpTweenCmd.Alpha(m_This.gameObject, 0.1f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            CpTweenCmd.Destroy(m_This.gameObject, 0.11f, false);

            m_This = null;

            return;
        }
        
        GameObject tempObj = ResourceMgr.Instantiate("UI", "Quest_Reward_S", eLoadType.AssetBundle);
        tempObj.transform.parent        = UIMgr.UINormal.transform;
        tempObj.transform.localScale    = UnityEngine.Vector3.one;
        tempObj.transform.localPosition = new UnityEngine.Vector3(0, 0, -30);

        m_This = tempObj.GetComponent<CpUI_QuestReward_S>();
        if (m_This == null)
        {
            CpDebug.Log("CpUI_QuestMent 없음 Prefabs/UI/Quest_Reward");
            return;
        }
    
        m_QuestTbl = questTbl;

        UpdateUI();
    }

    public static void UpdateUI()
    {
        if (m_This == null)
            return;

        UpdateKW();

        UpdateUI_RewardItem();
    }

    public static void UpdateKW()
    {
        if (m_This == null)
            return;
        
        if (m_QuestTbl == null)
            return;
    
    }

    public static void UpdateUI_RewardItem()
    {
		if (m_This == null)
			return;

		if (m_QuestTbl == null)
			return;

		for (int i = 0; i < m_QuestTbl.aReward.Length; i++)
		{
			// All grade sprites are hidden first so a slot filled for a lower grade doesn't keep
			// sprites lit by an earlier call.
			for (int j = 0; j < m_This.m_Reward[i].m_usGrade.Length; j++)
				m_This.m_Reward[i].m_usGrade[j].gameObject.SetActive(false);

			// A code not nine characters long marks an empty slot, which InitSlot hides.
			if (m_QuestTbl.aReward[i].Code.Length != 9)
			{
				InitSlot(i);

				continue;
			}

			if (m_This.m_goRewardObj[i] == null)
				continue;

			CItem	 ItemInfo = new CItem();
			CUnitInfo UnitInfo = new CUnitInfo();
			switch ((eRewardType)m_QuestTbl.aReward[i].nType)
			{
				case eRewardType.Unit:
					CUnitData unitData = UnitTbl.GetData(m_QuestTbl.aReward[i].Code);
					// A failed lookup just hides the slot and breaks out of the switch; nothing is
					// counted or repositioned in this popup.
					if (unitData == null)
					{
						InitSlot(i);
					}
					else
					{
						m_This.m_Reward[i].m_RewardItem.gameObject.SetActive(false);
						m_This.m_Reward[i].m_RewardUnit.gameObject.SetActive(true);

						UnitInfo.tbl = unitData;
						UnitInfo.data.byLevel = 1;
						m_This.m_Reward[i].m_RewardUnit.UpdateUI(UnitInfo, true, true, true);

						Utility.SetTextWithFont(m_This.m_Reward[i].m_ulTitle, unitData.aName[(int)Main.m_eLanguage], true, true);
                        // Grade is zero-based, so j runs through grade inclusive: grade 0 lights
                        // one sprite, grade 2 lights three.
                        for (int j = 0; j <= (int)unitData.grade; j++) // 등급은 0베이스
                            m_This.m_Reward[i].m_usGrade[j].gameObject.SetActive(true);
                    }
					break;
				// Items and cards show their stack count through UpdateData with -1, while the
				// currency cases below pass the count to UpdateMsgData.
				case eRewardType.Item:
				case eRewardType.Card:
                    CItemData itemData = ItemTbl.GetData(m_QuestTbl.aReward[i].Code);
                    if (itemData == null)
					{
						InitSlot(i);
					}
					else
					{
						m_This.m_Reward[i].m_RewardItem.gameObject.SetActive(true);
						m_This.m_Reward[i].m_RewardUnit.gameObject.SetActive(false);

						ItemInfo.m_Tbl = itemData;
						ItemInfo.m_Data.nCount = m_QuestTbl.aReward[i].nCnt;
						m_This.m_Reward[i].m_RewardItem.UpdateData(ItemInfo, -1);
                        Utility.SetTextWithFont(m_This.m_Reward[i].m_ulTitle, itemData.aName[(int)Main.m_eLanguage], true, true);
                        for (int j = 0; j <= itemData.nGrade; j++) // 등급은 0베이스
                            m_This.m_Reward[i].m_usGrade[j].gameObject.SetActive(true);
                    }
					break;
				case eRewardType.Gold:
				case eRewardType.HeroCoin:
				case eRewardType.Gem:
				case eRewardType.GP:
                case eRewardType.GCoin:
					itemData = ItemTbl.GetData(m_QuestTbl.aReward[i].Code);
					if (itemData == null)
					{
						InitSlot(i);
					}
					else
					{
						m_This.m_Reward[i].m_RewardItem.gameObject.SetActive(true);
						m_This.m_Reward[i].m_RewardUnit.gameObject.SetActive(false);

						ItemInfo.m_Tbl = itemData;
						ItemInfo.m_Data.nCount = m_QuestTbl.aReward[i].nCnt;
						m_This.m_Reward[i].m_RewardItem.UpdateMsgData(ItemInfo, ItemInfo.m_Data.nCount);
						Utility.SetTextWithFont(m_This.m_Reward[i].m_ulTitle, itemData.aName[(int)Main.m_eLanguage], true, true);
                        for (int j = 0; j <= itemData.nGrade; j++) // 등급은 0베이스
                            m_This.m_Reward[i].m_usGrade[j].gameObject.SetActive(true);
                    }
                    break;
				// Unhandled types keep the tile shown with neither widget; its title label is not
				// rewritten.
				default:
					m_This.m_Reward[i].m_RewardItem.gameObject.SetActive(false);
					m_This.m_Reward[i].m_RewardUnit.gameObject.SetActive(false);
					break;
			}
		}
	}

	/// <summary>
	/// Hides the slot's tile object; unlike the larger popup there is no frame sprite to reset.
	/// </summary>
	private static void InitSlot(int nSlot)
	{
		if (m_This == null)
			return;

		if (nSlot < 0 || nSlot >= m_This.m_goRewardObj.Length)
			return;

		m_This.m_goRewardObj[nSlot].SetActive(false);
	}
}
