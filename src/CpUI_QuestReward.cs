/*
 * Shows a popup with a quest's name, purpose, description and rewards laid out in three slots.
 * Show(true) instantiates the prefab, stores its component in the static m_This and the quest in
 * m_QuestTbl, then calls UpdateUI, which fills text through UpdateKW and slots through
 * UpdateUI_RewardItem. The update methods return early while m_This is null, so calls after
 * Show(false) do nothing. Hiding fades and destroys the object and redraws the quest window if it
 * is open.
 */
using System;
using UnityEngine;

public class CpUI_QuestReward : MonoBehaviour
{
    /// <summary>
    /// Live popup instance; set by Show(true) and cleared by Show(false) before the object is
    /// actually destroyed.
    /// </summary>
    public static CpUI_QuestReward m_This = null;
    public static CQuestData m_QuestTbl = null;

	public GameObject m_goBG;
	public UISprite m_usBG;

	public GameObject m_goButton;
	public UISprite m_usButton;
	public UILabel m_ulButton;

	public UILabel m_ulTitle_0;
	public UILabel m_ulTitle_1;
	public UILabel m_ulTitle_2;

	public UILabel m_ulDescription;
	public UILabel m_ulReward;
	
	public UISprite m_usQuestIcon;
	public GameObject[] m_goRewardObj = new GameObject[3];
	public cQuestReward[] m_Reward = new cQuestReward[3];

	private static string m_strAbleFrame = "Img_Quest_Reward01";
	private static string m_strDisableFrame = "Img_Quest_Reward02";

	private static UnityEngine.Vector3 m_vLeftPos = new Vector3(-150, -149, -1);
	private static UnityEngine.Vector3 m_vCenterPos = new Vector3(0, -149, -1);
	private static UnityEngine.Vector3 m_vRightPos = new Vector3(150, -149, -1);
	private static UnityEngine.Vector3 m_vReLeftPos = new Vector3(-75, -149, -1);
	private static UnityEngine.Vector3 m_vReRightPos = new Vector3(75, -149, -1);

	[System.Serializable]
    public class cQuestReward
    {
        public CpUI_UnitIcon   m_RewardUnit;
        public CpUI_ItemSlot   m_RewardItem;
        public UISprite        m_usFrame;
    }
    
    public static void Show(bool bShow, CQuestData questTbl = null)
    {
        if(!bShow)
        {
            if (m_This == null)
                return;

            // The fade lasts 0.1 s and the destroy is delayed 0.11 s, so the object is removed
            // just after it has faded out.
            CpTweenCmd.Alpha(m_This.gameObject, 0.1f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            CpTweenCmd.Destroy(m_This.gameObject, 0.11f, false);

            // Passing the window's own m_UIState redraws it in its current UI state rather than a
            // default one.
            if (CpUI_Quest.IsShow())
                CpUI_Quest.Show(true, (int)CpUI_Quest.m_UIState, false);

            // Cleared at once rather than after the 0.11 s destroy, so the static methods stop
            // touching the fading object.
            m_This = null;

            return;
        }
        
        GameObject tempObj = ResourceMgr.Instantiate("UI", "Quest_Reward", eLoadType.AssetBundle);
        tempObj.transform.parent        = UIMgr.UIClipping.transform;
        tempObj.transform.localScale    = UnityEngine.Vector3.one;
        tempObj.transform.localPosition = new UnityEngine.Vector3(0, 0, -15);

        UIMgr.AdjustUISize(tempObj);

        m_This = tempObj.GetComponent<CpUI_QuestReward>();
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
    
		// Name and Purpose are per-language arrays indexed by the current language enum; the
		// literal two-character backslash-n sequence in the purpose becomes a space so it reads as
		// one line.
		Utility.SetTextWithFont(m_This.m_ulTitle_0, m_QuestTbl.Name[(int)Main.m_eLanguage]															, true, true);
		Utility.SetTextWithFont(m_This.m_ulTitle_1, KW.Get("STR_MESSAGE_27_20")																		, true, true);
		Utility.SetTextWithFont(m_This.m_ulTitle_2, m_QuestTbl.Purpose[(int)Main.m_eLanguage].Replace("\\n", " ")										, true, true);
		Utility.SetTextWithFont(m_This.m_ulDescription, Q_KW.Get(m_QuestTbl.Substance)																, true, true);
		Utility.SetTextWithFont(m_This.m_ulReward, KW.Get("STR_MESSAGE_27_21")																		, true, true);
		Utility.SetTextWithFont(m_This.m_ulButton, KW.Get("STR_OK")																					, true, true);
    }

    public static void UpdateUI_RewardItem()
    {
		if (m_This == null)
			return;

		if (m_QuestTbl == null)
			return;

		m_This.m_usQuestIcon.spriteName = Quest.GetQuestIconCode(m_QuestTbl);
		m_This.m_usQuestIcon.MakePixelPerfect();

		// Counts slots that passed the code-length and null checks, including slots of an
		// unhandled reward type; it picks the layout below.
		int nRewardCnt = 0;
		for (int i = 0; i < m_QuestTbl.aReward.Length; i++)
		{
			// A reward code that is not exactly nine characters marks an empty slot; it is hidden
			// and not counted.
			if (m_QuestTbl.aReward[i].Code.Length != 9)
			{
				InitSlot(i);

				continue;
			}

			if (m_This.m_goRewardObj[i] == null)
				continue;

			// Set before the type lookup; a failed lookup calls InitSlot, which switches the frame
			// back to the disabled sprite.
			m_This.m_Reward[i].m_usFrame.spriteName = m_strAbleFrame;

			CItem	 ItemInfo = new CItem();
			CUnitInfo UnitInfo = new CUnitInfo();
			switch ((eRewardType)m_QuestTbl.aReward[i].nType)
			{
				case eRewardType.Unit:
					CUnitData unitData = UnitTbl.GetData(m_QuestTbl.aReward[i].Code);
					if (unitData == null)
					{
						InitSlot(i);

						continue;
					}
					m_This.m_Reward[i].m_RewardItem.gameObject.SetActive(false);
					m_This.m_Reward[i].m_RewardUnit.gameObject.SetActive(true);
					UnitInfo.tbl = unitData;
					UnitInfo.data.byLevel = 1;
					m_This.m_Reward[i].m_RewardUnit.UpdateUI(UnitInfo, true, true, true);
					break;

				case eRewardType.Item:
				case eRewardType.Card:
				case eRewardType.Gold:
				case eRewardType.HeroCoin:
				case eRewardType.Gem:
				case eRewardType.GP:
					CItemData itemData = ItemTbl.GetData(m_QuestTbl.aReward[i].Code);
					if (itemData == null)
					{
						InitSlot(i);

						continue;
					}
					m_This.m_Reward[i].m_RewardItem.gameObject.SetActive(true);
					m_This.m_Reward[i].m_RewardUnit.gameObject.SetActive(false);
					ItemInfo.m_Tbl = itemData;
					// Item-like rewards, including currencies, show the reward's nCnt as the stack
					// count.
					ItemInfo.m_Data.nCount = m_QuestTbl.aReward[i].nCnt;
					m_This.m_Reward[i].m_RewardItem.UpdateData(ItemInfo, -1);
					break;
				default:
					m_This.m_Reward[i].m_RewardItem.gameObject.SetActive(false);
					m_This.m_Reward[i].m_RewardUnit.gameObject.SetActive(false);
					break;
			}
			nRewardCnt++;
		}

		// Positions go by array index, so slots 0..n-1 get the layout for n. Example: codes of
		// lengths 9, 9, 0 give nRewardCnt 2, putting slots 0 and 1 at x -75 and 75. A count of 0
		// falls into default, like 3.
		switch (nRewardCnt)
		{
			case 1:
				m_This.m_goRewardObj[0].transform.localPosition = m_vCenterPos;
				break;

			case 2:
				m_This.m_goRewardObj[0].transform.localPosition = m_vReLeftPos;
				m_This.m_goRewardObj[1].transform.localPosition = m_vReRightPos;
				break;

			case 3:
			default:
				m_This.m_goRewardObj[0].transform.localPosition = m_vCenterPos;
				m_This.m_goRewardObj[1].transform.localPosition = m_vLeftPos;
				m_This.m_goRewardObj[2].transform.localPosition = m_vRightPos;
				break;
		}
	}

	/// <summary>
	/// Marks a slot as empty by hiding its object and giving its frame the disabled sprite;
	/// out-of-range indexes are ignored.
	/// </summary>
	private static void InitSlot(int nSlot)
	{
		if (m_This == null)
			return;

		if (nSlot < 0 || nSlot >= m_This.m_goRewardObj.Length)
			return;

		m_This.m_goRewardObj[nSlot].SetActive(false);
		m_This.m_Reward[nSlot].m_usFrame.spriteName = m_strDisableFrame;
	}
}
