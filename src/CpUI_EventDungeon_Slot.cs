/*
 * A single dungeon entry in the event dungeon list: it holds the name label, selection arrow and
 * highlight background, and sends presses to the open event dungeon screen along with its index.
 * That screen sets the name text and decides which slot is highlighted, and the slot only picks
 * the background texture for its own index.
 */
using UnityEngine;

public class CpUI_EventDungeon_Slot : MonoBehaviour
{
	public UILabel m_ulDungeonName;
	public UITexture m_utSelectArrow;
	public UITexture m_utRootItemMark;
	public UITexture m_utSelectBackGround;

	/// <summary>
	/// Must match this slot's position in CpUI_EventDungeon.m_aDungeonListItem, since the screen
	/// uses it both as the selected dungeon type and as the array index.
	/// </summary>
	public int m_nDungeonIndex = 0;

	/// <summary>
	/// SendMessage calls BtnDownAndSelectDungeon by name on the screen's object. This needs a live
	/// screen, because m_This is null once it is hidden.
	/// </summary>
	public void DownBtnAndSelectDungeon()
	{
		CpUI_EventDungeon.m_This.SendMessage("BtnDownAndSelectDungeon", m_nDungeonIndex);
	}

	public void SetTexturePos()
	{
		CpLabel.SetTexturePosFromLabel_Auto(CpLabel.eSortType.RIGHT, m_ulDungeonName, m_utRootItemMark, 10);
	}

	/// <summary>
	/// False picks the "00" texture for unselected slots, and true, the default, picks the "01"
	/// texture for the selected one. Indices 3 and 4 use the same art as index 0, and any index
	/// outside 0 to 4 leaves the texture unchanged.
	/// </summary>
	public void SetSelectBackGround(bool bCanEnter = true)
	{
		if(!bCanEnter)
		{
			switch(m_nDungeonIndex)
			{
				case 0:
					CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Etc","Stage_Active_One00", 0.0f, false, eShader.Alpha);
					break;

				case 1:
					CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Etc","Stage_Active_Two00", 0.0f, false, eShader.Alpha);
					break;

				case 2:
					CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Etc","Stage_Active_Three00", 0.0f, false, eShader.Alpha);
					break;

				case 3:
					CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Etc","Stage_Active_One00", 0.0f, false, eShader.Alpha);
					break;

				case 4:
					CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Etc","Stage_Active_One00", 0.0f, false, eShader.Alpha);
					break;
			}
		}
		else
		{
			switch(m_nDungeonIndex)
			{
				case 0:
					CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Etc","Stage_Active_One01", 0.0f, false, eShader.Alpha);
					break;

				case 1:
					CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Etc","Stage_Active_Two01", 0.0f, false, eShader.Alpha);
					break;

				case 2:
					CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Etc","Stage_Active_Three01", 0.0f, false, eShader.Alpha);
					break;

				case 3:
					CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Etc","Stage_Active_One01", 0.0f, false, eShader.Alpha);
					break;

				case 4:
					CpTweenCmd.Texture(m_utSelectBackGround.gameObject, "UITexture_Etc","Stage_Active_One01", 0.0f, false, eShader.Alpha);
					break;
			}
		}
	}
}
