/*
 * Represents one entry in the labyrinth dungeon list: a click is forwarded to the open labyrinth
 * panel with this item's index, which that panel assigns. The panel also calls back to place the
 * item's mark and to choose its background texture.
 */
using UnityEngine;

public class CpUI_Labyrinth_List_Item : MonoBehaviour
{
	public UILabel   m_ulDungeonName;

	public UITexture m_utSelectArrow;
	public UITexture m_utRootItemMark;
	public UITexture m_utSelectBackGround;
	
	public int m_nDungeonIndex;
	
	
	public void DownBtnAndSelectDungeon()
	{
		// Needs CpUI_Labyrinth.m_This to be set, which happens only while the panel is open.
		CpUI_Labyrinth.m_This.SendMessage("BtnDownAndSelectDungeon",m_nDungeonIndex);	
	}
	
	/// <summary>
	/// Places the mark to the right of the name label with a spacing of 10.
	/// </summary>
	public void SetTexturePos()
	{
		CpLabel.SetTexturePosFromLabel_Auto(CpLabel.eSortType.RIGHT, m_ulDungeonName, m_utRootItemMark, 10);
	}

	/// <summary>
	/// False gives the inactive background; true, the default, gives the active texture for indexes
	/// 0 to 4, and other indexes leave it unchanged.
	/// </summary>
	public void SetSelectBackGround(bool bCanEnter = true)
	{
		if(bCanEnter == false)
		{
			CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Labyrinth", "Stage_Inactive", 0.0f, false);			
			return;
		}
		
		switch(m_nDungeonIndex)
		{
		case 0: // Fire
			CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Labyrinth", "Stage_Active_Fire", 0.0f, false);
			break;
		case 1: // Water
			CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Labyrinth", "Stage_Active_Water", 0.0f, false);
			break;
		case 2: // Tree
			CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Labyrinth", "Stage_Active_Tree", 0.0f, false);
			break;
		case 3: // Steel
			CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Labyrinth", "Stage_Active_Steel", 0.0f, false);
			break;
		case 4: // Earth
			CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Labyrinth", "Stage_Active_Earth", 0.0f, false);
			break;
		}
	}
}
