/*
 * Fills one stage card from a stage table row: the name in the current language, a group-step
 * index with a boss tag on every fifth stage, up to four monster icons and three item icons. A
 * null row hides the whole card, while "-1" or unknown ids hide single slots.
 */
using UnityEngine;

public class CpUI_Area_Endless_Info_Item : MonoBehaviour {

	public UISprite m_StageBg;
	public UILabel m_StageIndex;
	public UILabel m_StageName;
	public UISprite m_FrameBG;
	public CpUI_UnitIcon[] m_aUnitSlot			= new CpUI_UnitIcon[4];
	public CpUI_ItemSlot[] m_aItemSlot			= new CpUI_ItemSlot[3];

	public void UpdateUI(CStageData tbl)
	{
		if(tbl == null)
		{
			gameObject.SetActive(false);
			return;
		}

		Utility.SetTextWithFont(m_StageName, tbl.Name[(int)Main.m_eLanguage], true, true);

		// wIdx 12 gives Stage 3-2; wIdx 10 gives Stage 2-5, and the next step appends the boss
		// tag.
		Utility.SetTextWithFont(m_StageIndex, string.Format("{0} {1}-{2}", "Stage", Mathf.Ceil((tbl.wIdx)/5.0f), ((tbl.wIdx%5)==0?5:(tbl.wIdx%5)).ToString()), true, true);

		if(tbl.wIdx % 5 == 0)
		{
			Utility.SetTextWithFont(m_StageIndex, m_StageIndex.text + "[ Boss ]", true, true);
		}

		for(int i = 0; i < 4; ++i)
		{
			if(tbl.aMobIcon[i] == "-1")
			{
				m_aUnitSlot[i].gameObject.SetActive(false);
				continue;
			}

			CUnitData data = UnitTbl.GetData(tbl.aMobIcon[i]);

			if(data == null)
			{
				m_aUnitSlot[i].gameObject.SetActive(false);
				continue;
			}

			// The level comes from the mob info entry with the same index and is cast to byte.
			m_aUnitSlot[i].UpdateUI(data.IconCode, data.grade, data.attribute, (byte)tbl.aMobInfo[i].nBaseLv, 0);
		}

		for(int i = 0; i < 3; ++i)
		{
			if(tbl.aItemIcon[i] == "-1")
			{
				m_aItemSlot[i].gameObject.SetActive(false);
				continue;
			}

			CItemData data = ItemTbl.GetData(tbl.aItemIcon[i]);

			if(data == null)
			{
				m_aItemSlot[i].gameObject.SetActive(false);
				continue;
			}

			m_aItemSlot[i].UpdateData(data);	  
			m_aItemSlot[i].gameObject.SetActive(true);	  
		}


		// Shows the card again if an earlier null row had hidden it.
		if(!gameObject.activeSelf)
			gameObject.SetActive(true);
	}
}
