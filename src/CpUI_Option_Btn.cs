/*
 * Button in a selection list that carries a SendData payload. In guild mode, a press opens a
 * confirmation message box chosen from the guild grade and the payload's int. The payload is then
 * passed to CpUI_Select_Option and the selection UI is closed.
 */
using UnityEngine;
using System.Security.Cryptography;

public class CpUI_Option_Btn : MonoBehaviour 
{
	#region editor fields
	public UILabel m_label;
	public UITexture m_texture;
	public GameObject m_Btn;
	#endregion //editor fields
	#region fields
	/// <summary>
	/// Payload filled through the Set*Data methods and passed by reference to
	/// CpUI_Select_Option.BtnCmd.
	/// </summary>
	public CpUI_Select_Option.SendData m_Data;
	#endregion //fields

	#region methods
	void Init()
	{
		m_Data.Init ();
		m_label.gameObject.SetActive (false);
		m_texture.gameObject.SetActive (false);
		m_Btn.SetActive (false);
	}

	public void SetIntData(int n)
	{
		m_Data.SetInt (n);
	}
	public void SetBoolData(bool b)
	{
		m_Data.SetBool (b);
	}
	public void SetStringData(string str)
	{
		m_Data.SetString (str);
	}

	/// <summary>
	/// Places the button at the reference object's local position, raised by fHeight on y.
	/// </summary>
	public void SetPosY(GameObject referenceObj, float fHeight)
	{
		Vector3 v = referenceObj.transform.localPosition;
		v.y += fHeight;

		m_Btn.transform.localPosition = v;
	}

	/// <summary>
	/// Acts only when the selection UI is in Guild mode; any other mode does nothing.
	/// </summary>
	public void BtnCmd()
	{
		eSelectOptionUIType type = CpUI_Select_Option.eUIType;

		switch (type)
		{
		case eSelectOptionUIType.Guild:
			{
				CmdGuild ();
			}
			break;
		}
	}

	public void CmdGuild()
	{
		eGuildGrade myGrade = Guild.WhatIsHisGrade (UserProfile.m_strUserName);
		eGuildGrade guildGrade = Guild.GetGuildGrade ();

		// Only for a guild master: n 0, 1 and 2 each open a different confirmation. For n 1, a
		// failed ViceMasterCheck shows a one-button notice instead.
		if (guildGrade == eGuildGrade.eGD_Master && m_Data.n == 0) 
		{
			MsgBox.Open (eMsgBoxType.TwoButton, KW.Get ("STR_MSG_GUILD22"), KW.Get ("STR_MSG_GUILD67"), eCmd.Vertical_Option_Send, eCmd.CloseMsgBox);
		}
		else if (guildGrade == eGuildGrade.eGD_Master && m_Data.n == 1)
		{
			if (Guild.ViceMasterCheck ()) 
			{
				MsgBox.Open (eMsgBoxType.TwoButton, KW.Get ("STR_MSG_GUILD69"), KW.Get ("STR_MSG_GUILD67"), eCmd.Vertical_Option_Send, eCmd.CloseMsgBox);
			} 
			else 
			{
				MsgBox.Open (eMsgBoxType.OneButton, KW.Get ("STR_MSG_GUILD71"), null, eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			}
		}
		else if (guildGrade == eGuildGrade.eGD_Master && m_Data.n == 2)
		{
			MsgBox.Open (eMsgBoxType.TwoButton, KW.Get ("STR_MSG_GUILD70"), KW.Get ("STR_MSG_GUILD67"), eCmd.Vertical_Option_Send, eCmd.CloseMsgBox);
		}

		// Runs after whichever branch ran, including when no message box opened.
		CpUI_Select_Option.BtnCmd (ref m_Data);
		CpUI_Select_Option.ActiveOff ();
	}

	public void labelActiveTrue()
	{
		m_Btn.gameObject.SetActive (true);
		m_label.gameObject.SetActive (true);
	}

	public void TextureActiveTrue()
	{
		m_texture.gameObject.SetActive (true);
	}
	#endregion //methods
}
