/*
 * Draws one chat line into a single label plus an optional grade sprite, choosing colour, text and
 * position by the message type. Player and guild chat use vecDestLabelPos and may show the arena
 * class sprite. Notices, alarms and item or unit announcements use vecLeftLabelPos. Announcements
 * build their text from a localised format string in a language taken from the sender ID.
 */
using UnityEngine;

//===============================================================================
// 功能 : 채팅리스트 UI
//===============================================================================
public class CpUI_ChatList : MonoBehaviour
{
	public UILabel m_ulChatMsg = null;
	public UISprite m_usGrade = null;

	public void UpdateUI(CChatting chat, Vector3 vecLeftLabelPos, Vector3 vecDestLabelPos)
	{
		// A null chat leaves the row as it was.
		if (chat == null)
			return;

		switch (chat.m_eType)
		{
		case eChatting.Defalut:
		case eChatting.Guild:
		{
			if (chat.m_nChatLine == 0)
			{
				m_ulChatMsg.color = new Color(1.0f, 1.0f, 1.0f);
				Utility.SetTextWithFont(m_ulChatMsg, chat.m_strID + ": " + chat.m_strMsg, false, true);
				m_ulChatMsg.transform.localPosition = vecDestLabelPos;
				m_usGrade.gameObject.SetActive(true);
				m_usGrade.spriteName = BattleArena.GetArenaClassSpriteName(chat.m_eClass); 
			}
			else if (chat.m_nChatLine == 1)
			{
				m_ulChatMsg.color = new Color(1.0f, 1.0f, 1.0f);
				Utility.SetTextWithFont(m_ulChatMsg, chat.m_strMsg, false, true);
				m_ulChatMsg.transform.localPosition = vecDestLabelPos;
				m_usGrade.gameObject.SetActive(true);
				m_usGrade.spriteName = BattleArena.GetArenaClassSpriteName(chat.m_eClass); 
			}
			else
			{
				// Any other line value joins ID and message with no separator and hides the
				// sprite.
				m_ulChatMsg.color = new Color(1.0f, 1.0f, 1.0f);
				Utility.SetTextWithFont(m_ulChatMsg, chat.m_strID + chat.m_strMsg, false, true);
				m_ulChatMsg.transform.localPosition = vecDestLabelPos;
				m_usGrade.gameObject.SetActive(false);
			}
			break;
		}
		case eChatting.Notice:
		{
			m_ulChatMsg.color = new Color(1.0f, 0.0f, 0.0f);
			Utility.SetTextWithFont(m_ulChatMsg, chat.m_strMsg, true,true);
			m_ulChatMsg.transform.localPosition = vecLeftLabelPos;
			m_usGrade.gameObject.SetActive(false);
			
			break;
		}
		case eChatting.SystemAlram:
		{
			m_ulChatMsg.color = new Color(1.0f, 1.0f, 0.0f);
			Utility.SetTextWithFont(m_ulChatMsg, chat.m_strMsg, true, true);
			m_ulChatMsg.transform.localPosition = vecLeftLabelPos;
			m_usGrade.gameObject.SetActive(false);
			break;
		}
		case eChatting.Item:
		{
			// If the table lookup fails, nothing is updated, so the reused row keeps its previous
			// text.
			CItemData itemTbl = ItemTbl.GetData(chat.m_wIndex);
			if (itemTbl != null)
			{
				m_ulChatMsg.color = new Color(1.0f, 1.0f, 1.0f);
				eLanguage language = Utility.GetLanguage(chat.m_strID);
				// When the sender ID yields CNT, the client's own language is used for both the
				// format string and the item name.
				if (language == eLanguage.CNT)
				{
					language = Main.m_eLanguage;
				}
				// The grade is shown starting from 1, so nGrade 0 appears as "★1". {0} is the
				// sender ID and {1} the bracketed name. Each "[-]" closes an NGUI colour tag.
				Utility.SetTextWithFont(m_ulChatMsg, string.Format(KW.Get(language, "STR_MESSAGE_69") + "[-]", chat.m_strID, "[ ★" + (itemTbl.nGrade + 1) + "  " + itemTbl.aName[(int)language] + "] [-]"), false, true);
				m_ulChatMsg.transform.localPosition = vecLeftLabelPos;
				m_usGrade.gameObject.SetActive(false);
			}
			break;
		}
		case eChatting.Unit:
		{
			CUnitData unitTbl = UnitTbl.GetData(chat.m_wIndex);
			if (unitTbl != null)
			{
				m_ulChatMsg.color = new Color(1.0f, 1.0f, 0.0f);
				eLanguage language = Utility.GetLanguage ( chat.m_strID );
				if (language == eLanguage.CNT)
				{
					language = Main.m_eLanguage;
				}
				// Same layout as the item case, in yellow, with the unit grade enum cast to int
				// and shown starting from 1.
				Utility.SetTextWithFont(m_ulChatMsg, string.Format(KW.Get(language, "STR_MESSAGE_69") + "[-]", chat.m_strID, "[ ★" +((int)unitTbl.grade +1) +"  "+ unitTbl.aName[(int)language] + "] [-]"), false, true);
				m_ulChatMsg.transform.localPosition = vecLeftLabelPos;
				m_usGrade.gameObject.SetActive(false);
			}	
			break;
		}
		default:
		{
			// Unknown types keep the label's previous colour and position and only replace the
			// text.
			Utility.SetTextWithFont(m_ulChatMsg, chat.m_strMsg, true,true);			
			m_usGrade.gameObject.SetActive(false);
			
			break;
		}
		}
	}
}
