/*
 * Fills one battle message widget from a BRMSG_DATA packet: a unit icon, the user name and, for
 * some message types, a damage value. Trailing side labels are placed just after the
 * variable-width text.
 */
using NETWORK;
using NETWORK.Protocol;
using UnityEngine;

public class CpUI_BRMsg : MonoBehaviour
{
	public UITexture icon;

	public UILabel userName;

	public UILabel userNameSide;

	public UILabel dmg;

	public UILabel dmgSide;

	public eBRMsg type;

	/// <summary>
	/// Opens a developer message box and returns when the icon widget is missing, leaving all
	/// labels untouched.
	/// </summary>
	public void Init(BRMSG_DATA data)
	{
		if (icon == null || icon.gameObject == null)
		{
			MsgBox.Open(eMsgBoxType.Dev, " (CpUI_BRMsg.Init())", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
			return;
		}
		CUnitData data2 = UnitTbl.GetData(data.wUnitIdx);
		// An unknown unit index falls back to a fixed default icon code instead of leaving the
		// icon empty.
		if (data2 != null)
		{
			CpTweenCmd.Texture(icon.gameObject, "UITexture_Icon_Unit", data2.IconCode, 0f, ignoreTime: false, eShader.Alpha);
		}
		else
		{
			CpTweenCmd.Texture(icon.gameObject, "UITexture_Icon_Unit", "Elesis000", 0f, ignoreTime: false, eShader.Alpha);
		}
		Utility.SetTextWithFont(userName, data.szName);
		// Only Name and LeaveFriend messages move the side label, placing it 10 units past the
		// name's scaled width.
		if ((type == eBRMsg.Name || type == eBRMsg.LeaveFriend) && userNameSide != null)
		{
			Vector2 relativeSize = userName.relativeSize;
			float num = relativeSize.x * userName.transform.localScale.x;
			float x = userName.transform.localPosition.x + num + 10f;
			userNameSide.transform.localPosition = new Vector3(x, userNameSide.transform.localPosition.y, userNameSide.transform.localPosition.z);
		}
		// Only LeaveFriend messages show the damage value and align dmgSide the same way.
		if (type == eBRMsg.LeaveFriend)
		{
			Utility.SetTextWithFont(dmg, data.nDmg.ToString());
			if (dmgSide != null)
			{
				Vector2 relativeSize2 = dmg.relativeSize;
				float num2 = relativeSize2.x * dmg.transform.localScale.x;
				float x2 = dmg.transform.localPosition.x + num2 + 10f;
				dmgSide.transform.localPosition = new Vector3(x2, dmgSide.transform.localPosition.y, dmgSide.transform.localPosition.z);
			}
		}
	}
}
