/*
 * Holds inspector-set labels, icon and buttons for one note row; it has no logic.
 */
using UnityEngine;

public class CpUI_Note_Item : MonoBehaviour
{
	public UILabel					m_UserName;
	public UILabel					m_Time;
	public UISprite					m_MessageIcon;
	public UILabel					m_Message;
	public GameObject				m_goDelBtn;
	public UILabel					m_DelBtn;
	public GameObject				m_goReplyBtn;
	public UILabel					m_ReplyBtn;
}
