/*
 * Fills one unit icon widget from one of four inputs: a bare icon code, a unit table row, a unit
 * instance, or explicit code, grade, attribute and level values. Each entry point loads the icon
 * texture through CpTweenCmd.Texture, except the invalid-unit branch, which loads nothing. It then
 * picks sprite names by switching on enums and toggles the optional child widgets, skipping any
 * whose reference is null. Level text comes from the static LevelToString helpers, which show
 * "Max" once a grade-dependent cap is reached. The last call decides what is shown, and the table
 * and unit-info overloads keep their input in m_Tbl and m_UnitInfo.
 */
using System;
using UnityEngine;

public class CpUI_UnitIcon : MonoBehaviour
{
	/// <summary>
	/// Set only by the CUnitInfo overload, and only after that input passes validation.
	/// </summary>
	[HideInInspector]
	public CUnitInfo m_UnitInfo;

	/// <summary>
	/// Set only by the CUnitData overload, after its null check.
	/// </summary>
	[HideInInspector]
	public CUnitData m_Tbl;

	/// <summary>
	/// Every entry point uses this without a null check, so it must be assigned.
	/// </summary>
	public UITexture m_Icon;

	public UISprite m_Attribute;

	public UILabel m_Lv;

	public UISprite m_Type;

	public UISprite m_Grade;

	public UISprite m_usTrans;

	public UILabel m_ulEnchant;

	/// <summary>
	/// Atlas name for the placeholder question icon that UpdateUI_Icon loads when it gets an empty
	/// code.
	/// </summary>
	private string m_strQuestion = "UITexture_Icon_Etc";

	/// <summary>
	/// The caps match LevelToString: Normal 20, Magic 30, Rare 40, Master 50, Unique 60. Legend
	/// here stays at a fixed 70, so a Legend pet at level 70 shows "Max" and at 69 shows "69". An
	/// unmatched grade logs and returns the plain number.
	/// </summary>
	public static string LevelToStringPet(eGrade grade, byte byLevel, byte byUpgrade)
	{
		string result = byLevel.ToString();
		switch (grade)
		{
		case eGrade.Normal:
			if (20 <= (int)byLevel)
			{
				result = "Max";
			}
			break;
		case eGrade.Magic:
			if (30 <= (int)byLevel)
			{
				result = "Max";
			}
			break;
		case eGrade.Rare:
			if (40 <= (int)byLevel)
			{
				result = "Max";
			}
			break;
		case eGrade.Master:
			if (50 <= (int)byLevel)
			{
				result = "Max";
			}
			break;
		case eGrade.Unique:
			if (60 <= (int)byLevel)
			{
				result = "Max";
			}
			break;
		case eGrade.Legend:
			if (70 <= (int)byLevel)
			{
				result = "Max";
			}
			break;
		default:
			CpDebug.Log("invalid Grade");
			break;
		}
		return result;
	}

	/// <summary>
	/// Gives the level as text, or "Max" once the level reaches its grade's cap. An unmatched grade
	/// logs and returns the plain number.
	/// </summary>
	public static string LevelToString(eGrade grade, byte byLevel, byte byUpgrade)
	{
		string result = byLevel.ToString();
		switch (grade)
		{
		case eGrade.Normal:
			if (20 <= (int)byLevel)
			{
				result = "Max";
			}
			break;
		case eGrade.Magic:
			if (30 <= (int)byLevel)
			{
				result = "Max";
			}
			break;
		case eGrade.Rare:
			if (40 <= (int)byLevel)
			{
				result = "Max";
			}
			break;
		case eGrade.Master:
			if (50 <= (int)byLevel)
			{
				result = "Max";
			}
			break;
		case eGrade.Unique:
			if (60 <= (int)byLevel)
			{
				result = "Max";
			}
			break;
		case eGrade.Legend:
			// Only Legend raises its cap with upgrades, by two per step. With byUpgrade 3 the cap
			// is 70 + 6 = 76, so level 75 shows "75" and level 76 shows "Max". The sum is computed
			// as int, so it cannot wrap around as a byte.
			if (70 + byUpgrade * 2 <= (int)byLevel)
			{
				result = "Max";
			}
			break;
		default:
			CpDebug.Log("invalid Grade");
			break;
		}
		return result;
	}

	/// <summary>
	/// Shows only the icon and hides the attribute and level widgets. With the default empty code
	/// it loads the question-mark texture from m_strQuestion's atlas; otherwise it loads from the
	/// unit atlas.
	/// </summary>
	public void UpdateUI_Icon(string strIcon = "", byte byUpgrade = 0)
	{
		if (m_Attribute != null)
		{
			m_Attribute.gameObject.SetActive(false);
		}
		if (m_Lv != null)
		{
			m_Lv.gameObject.SetActive(false);
		}
		if (strIcon == string.Empty)
		{
			CpTweenCmd.Texture(m_Icon.gameObject, m_strQuestion, "icon_question", 0f, false, eShader.Alpha);
		}
		else
		{
			CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Unit", strIcon, 0f, false, eShader.Alpha);
		}
		if (m_usTrans != null)
		{
			// The frame is placed on the icon and takes the icon's scale less 2 in x and 3 in y.
			// For example, an icon scale of (100, 100, 1) gives (98, 97, 1). The other two methods
			// that use m_usTrans apply the same transform.
			m_usTrans.gameObject.transform.localPosition = m_Icon.gameObject.transform.localPosition;
			Vector3 localScale = m_Icon.gameObject.transform.localScale;
			localScale.x -= 2f;
			localScale.y -= 3f;
			m_usTrans.gameObject.transform.localScale = localScale;
			// Upgrades 1 through 5 select a frame sprite. Zero, and any value above 5, clear the
			// sprite name.
			switch (byUpgrade)
			{
			default:
				m_usTrans.spriteName = string.Empty;
				break;
			case 1:
				m_usTrans.spriteName = "Img_Line_Transcendence1";
				break;
			case 2:
				m_usTrans.spriteName = "Img_Line_Transcendence2";
				break;
			case 3:
				m_usTrans.spriteName = "Img_Line_Transcendence3";
				break;
			case 4:
				m_usTrans.spriteName = "Img_Line_Transcendence4";
				break;
			case 5:
				m_usTrans.spriteName = "Img_Line_Transcendence5";
				break;
			}
			// The frame is deactivated first and reactivated only when byUpgrade is positive. An
			// upgrade above 5 therefore leaves the frame active with an empty sprite name.
			m_usTrans.gameObject.SetActive(false);
			if (0 < byUpgrade)
			{
				m_usTrans.gameObject.SetActive(true);
			}
		}
	}

	/// <summary>
	/// A null row returns at once and leaves the previous display as it was. If bPixelControl is
	/// true or the UI state is CharBoard, MakePixelPerfect is skipped and sprites keep their
	/// current size. A table row carries no instance level, so level and grade are hidden at the
	/// end.
	/// </summary>
	public void UpdateUI(CUnitData tbl, bool bPixelControl = false)
	{
		if (tbl == null)
		{
			return;
		}
		m_Tbl = tbl;
		if (m_Type != null)
		{
			m_Type.gameObject.SetActive(true);
			// A classType with no case here keeps whatever sprite name was set before.
			switch (tbl.classType)
			{
			case eClassType.Attacker:
				m_Type.spriteName = "Img_UnitType_Dealer_s";
				break;
			case eClassType.Defencer:
				m_Type.spriteName = "Img_UnitType_Tanker_s";
				break;
			case eClassType.Mage:
				m_Type.spriteName = "Img_UnitType_Supporter_s";
				break;
			case eClassType.Supporter:
				m_Type.spriteName = "Img_UnitType_Healer_s";
				break;
			}
			if (!bPixelControl && UIMgr.CurUIState != eUI.CharBoard)
			{
				m_Type.MakePixelPerfect();
			}
		}
		m_Icon.gameObject.SetActive(true);
		CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Unit", tbl.IconCode, 0f, false, eShader.Alpha);
		m_Icon.gameObject.SetActive(true);
		if (m_Attribute != null)
		{
			m_Attribute.gameObject.SetActive(true);
			switch (tbl.attribute)
			{
			case eAttribute.Earth:
				m_Attribute.spriteName = "Img_Material_Ground_S";
				break;
			case eAttribute.Fire:
				m_Attribute.spriteName = "Img_Material_Fire_S";
				break;
			case eAttribute.Iron:
				m_Attribute.spriteName = "Img_Material_Metal_S";
				break;
			case eAttribute.Tree:
				m_Attribute.spriteName = "Img_Material_Tree_S";
				break;
			case eAttribute.Water:
				m_Attribute.spriteName = "Img_Material_Water_S";
				break;
			default:
				m_Attribute.spriteName = string.Empty;
				break;
			}
			if (!bPixelControl && UIMgr.CurUIState != eUI.CharBoard)
			{
				m_Attribute.MakePixelPerfect();
			}
		}
		if (m_Lv != null)
		{
			m_Lv.gameObject.SetActive(false);
		}
		if (m_Grade != null)
		{
			m_Grade.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// For null, invalid or table-less input, this hides the icon, level and attribute and returns.
	/// The type, grade, frame and enchant widgets then keep their earlier state, and m_UnitInfo is
	/// not overwritten.
	/// </summary>
	public void UpdateUI(CUnitInfo unitInfo, bool bShowLabel = true, bool bLvMax = true, bool bAttributePixel = true)
	{
		if (unitInfo == null || !unitInfo.IsValid() || unitInfo.tbl == null)
		{
			m_Icon.gameObject.SetActive(false);
			if (m_Lv != null)
			{
				m_Lv.gameObject.SetActive(false);
			}
			if (m_Attribute != null)
			{
				m_Attribute.gameObject.SetActive(false);
			}
			return;
		}
		m_UnitInfo = unitInfo;
		string iconCode = unitInfo.tbl.IconCode;
		CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Unit", iconCode, 0f, false, eShader.Alpha);
		m_Icon.gameObject.SetActive(true);
		if (m_usTrans != null)
		{
			m_usTrans.gameObject.transform.localPosition = m_Icon.gameObject.transform.localPosition;
			Vector3 localScale = m_Icon.gameObject.transform.localScale;
			localScale.x -= 2f;
			localScale.y -= 3f;
			m_usTrans.gameObject.transform.localScale = localScale;
			// The frame is shown only for non-pet units with a positive upgrade. Pets show their
			// upgrade as the "+N" label at the end of this method instead.
			if (0 < unitInfo.data.byUpgrade && unitInfo.tbl.unitDataType != eUnitDataType.Pet)
			{
				m_usTrans.gameObject.SetActive(true);
				switch (unitInfo.data.byUpgrade)
				{
				default:
					m_usTrans.spriteName = string.Empty;
					break;
				case 1:
					m_usTrans.spriteName = "Img_Line_Transcendence1";
					break;
				case 2:
					m_usTrans.spriteName = "Img_Line_Transcendence2";
					break;
				case 3:
					m_usTrans.spriteName = "Img_Line_Transcendence3";
					break;
				case 4:
					m_usTrans.spriteName = "Img_Line_Transcendence4";
					break;
				case 5:
					m_usTrans.spriteName = "Img_Line_Transcendence5";
					break;
				}
			}
			else
			{
				m_usTrans.gameObject.SetActive(false);
			}
		}
		if (m_Attribute != null)
		{
			// This overload takes the attribute sprite from UnitProfile.Get_AttributeSpr_L, not
			// from the local switch the other overloads use, and MakePixelPerfect runs only when
			// bAttributePixel is set.
			string text = UnitProfile.Get_AttributeSpr_L(unitInfo.tbl.attribute);
			m_Attribute.spriteName = text;
			m_Attribute.gameObject.SetActive(true);
			if (bAttributePixel)
			{
				m_Attribute.MakePixelPerfect();
			}
		}
		if (m_Lv != null)
		{
			// If bShowLabel is false, the label is hidden. If bLvMax is false, the raw level is
			// shown with no "Max" cap. Otherwise pets go through LevelToStringPet, so their Legend
			// cap does not depend on upgrades.
			if (bShowLabel)
			{
				if (bLvMax)
				{
					if (unitInfo.tbl.unitDataType == eUnitDataType.Pet)
					{
						m_Lv.text = "Lv." + LevelToStringPet(unitInfo.tbl.grade, unitInfo.data.byLevel, unitInfo.data.byUpgrade);
					}
					else
					{
						m_Lv.text = "Lv." + LevelToString(unitInfo.tbl.grade, unitInfo.data.byLevel, unitInfo.data.byUpgrade);
					}
				}
				else
				{
					m_Lv.text = "Lv." + unitInfo.data.byLevel;
				}
				m_Lv.gameObject.SetActive(true);
			}
			else
			{
				m_Lv.gameObject.SetActive(false);
			}
		}
		if (m_Type != null)
		{
			switch (unitInfo.tbl.classType)
			{
			case eClassType.Attacker:
				m_Type.spriteName = "Img_UnitType_Dealer_s";
				break;
			case eClassType.Defencer:
				m_Type.spriteName = "Img_UnitType_Tanker_s";
				break;
			case eClassType.Mage:
				m_Type.spriteName = "Img_UnitType_Supporter_s";
				break;
			case eClassType.Supporter:
				m_Type.spriteName = "Img_UnitType_Healer_s";
				break;
			}
			// Unlike the table overload, this always calls MakePixelPerfect, whatever the UI
			// state.
			m_Type.MakePixelPerfect();
		}
		if (m_Grade != null)
		{
			// Grades map to star sprites 01 through 06. An unmatched grade keeps the previous
			// sprite.
			switch (unitInfo.tbl.grade)
			{
			case eGrade.Normal:
				m_Grade.spriteName = "Img_RN_Star_01";
				break;
			case eGrade.Magic:
				m_Grade.spriteName = "Img_RN_Star_02";
				break;
			case eGrade.Rare:
				m_Grade.spriteName = "Img_RN_Star_03";
				break;
			case eGrade.Master:
				m_Grade.spriteName = "Img_RN_Star_04";
				break;
			case eGrade.Unique:
				m_Grade.spriteName = "Img_RN_Star_05";
				break;
			case eGrade.Legend:
				m_Grade.spriteName = "Img_RN_Star_06";
				break;
			}
		}
		// The enchant label is handled last, so returning early here skips nothing else.
		if (!(m_ulEnchant != null))
		{
			return;
		}
		// Pets show byUpgrade and other units show byEnchant, in both cases as "+N". A zero value
		// hides the label; for example, a non-pet with byEnchant 7 shows "+7".
		if (unitInfo.tbl.unitDataType == eUnitDataType.Pet)
		{
			if (0 < unitInfo.data.byUpgrade)
			{
				m_ulEnchant.gameObject.SetActive(true);
				Utility.SetTextWithFont(m_ulEnchant, "+" + unitInfo.data.byUpgrade, true, true);
			}
			else
			{
				m_ulEnchant.gameObject.SetActive(false);
			}
		}
		else if (0 < unitInfo.data.byEnchant)
		{
			m_ulEnchant.gameObject.SetActive(true);
			Utility.SetTextWithFont(m_ulEnchant, "+" + unitInfo.data.byEnchant, true, true);
		}
		else
		{
			m_ulEnchant.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// This overload changes neither m_UnitInfo nor m_Tbl. It uses m_Attribute and m_Lv without
	/// null checks, so both must be assigned before it is called. The level always goes through
	/// LevelToString, never the pet variant, so the Legend cap depends on byUpgrade.
	/// </summary>
	public void UpdateUI(string code, eGrade Grade, eAttribute Attribute, byte byLevel, byte byUpgrade = 0)
	{
		string text = code;
		CpTweenCmd.Texture(m_Icon.gameObject, "UITexture_Icon_Unit", text, 0f, false, eShader.Alpha);
		m_Icon.gameObject.SetActive(true);
		if (m_usTrans != null)
		{
			m_usTrans.gameObject.transform.localPosition = m_Icon.gameObject.transform.localPosition;
			Vector3 localScale = m_Icon.gameObject.transform.localScale;
			localScale.x -= 2f;
			localScale.y -= 3f;
			m_usTrans.gameObject.transform.localScale = localScale;
			switch (byUpgrade)
			{
			default:
				m_usTrans.spriteName = string.Empty;
				break;
			case 1:
				m_usTrans.spriteName = "Img_Line_Transcendence1";
				break;
			case 2:
				m_usTrans.spriteName = "Img_Line_Transcendence2";
				break;
			case 3:
				m_usTrans.spriteName = "Img_Line_Transcendence3";
				break;
			case 4:
				m_usTrans.spriteName = "Img_Line_Transcendence4";
				break;
			case 5:
				m_usTrans.spriteName = "Img_Line_Transcendence5";
				break;
			}
			m_usTrans.gameObject.SetActive(false);
			if (0 < byUpgrade)
			{
				m_usTrans.gameObject.SetActive(true);
			}
		}
		// An unmatched attribute clears the sprite name. The widget is still activated further
		// down.
		switch (Attribute)
		{
		case eAttribute.Earth:
			m_Attribute.spriteName = "Img_Material_Ground_S";
			break;
		case eAttribute.Fire:
			m_Attribute.spriteName = "Img_Material_Fire_S";
			break;
		case eAttribute.Iron:
			m_Attribute.spriteName = "Img_Material_Metal_S";
			break;
		case eAttribute.Tree:
			m_Attribute.spriteName = "Img_Material_Tree_S";
			break;
		case eAttribute.Water:
			m_Attribute.spriteName = "Img_Material_Water_S";
			break;
		default:
			m_Attribute.spriteName = string.Empty;
			break;
		}
		if (m_Grade != null)
		{
			switch (Grade)
			{
			case eGrade.Normal:
				m_Grade.spriteName = "Img_RN_Star_01";
				break;
			case eGrade.Magic:
				m_Grade.spriteName = "Img_RN_Star_02";
				break;
			case eGrade.Rare:
				m_Grade.spriteName = "Img_RN_Star_03";
				break;
			case eGrade.Master:
				m_Grade.spriteName = "Img_RN_Star_04";
				break;
			case eGrade.Unique:
				m_Grade.spriteName = "Img_RN_Star_05";
				break;
			case eGrade.Legend:
				m_Grade.spriteName = "Img_RN_Star_06";
				break;
			}
		}
		m_Lv.text = "Lv." + LevelToString(Grade, byLevel, byUpgrade);
		m_Attribute.gameObject.SetActive(true);
		m_Lv.gameObject.SetActive(true);
	}
}
