/*
 * Maps item grades, unit grades and unit attributes to sprite name strings. Item frames depend on
 * item type: weapons and armor use the unit-icon grade names, and other types use the item-icon
 * names. Units use the item-icon names only when bFrame is set. Grades outside Normal to Legend
 * fall back to grade 0, and a null table gives the unit-icon grade 0 name.
 */
using LitJson;
using System.Xml.Serialization;
using System.Security.Cryptography;


public class Icon
{
	#region 등급 이미지
	/// <summary>
	/// nGrade is cast to eGrade, so any number outside the six named grades takes the default,
	/// grade 0.
	/// </summary>
	public static string GetGradeSpriteName(CItemData tbl)
	{
		if (tbl == null)
			return "Img_UnitIcon_Grade_0";

		switch (tbl.itemType)
		{
			case eItemType.Weapon:
			case eItemType.Armor:
			{
				switch ((eGrade)tbl.nGrade)
				{
					case eGrade.Normal:
						return "Img_UnitIcon_Grade_0";
					case eGrade.Magic:
						return "Img_UnitIcon_Grade_1";
					case eGrade.Rare:
						return "Img_UnitIcon_Grade_2";
					case eGrade.Master:
						return "Img_UnitIcon_Grade_3";
					case eGrade.Unique:
						return "Img_UnitIcon_Grade_4";
					case eGrade.Legend:
						return "Img_UnitIcon_Grade_5";
					default:
						return "Img_UnitIcon_Grade_0";
				}
			}
			default:
			{
				switch ((eGrade)tbl.nGrade)
				{
					case eGrade.Normal:
						return "Img_ItemIcon_grade_0";
					case eGrade.Magic:
						return "Img_ItemIcon_grade_1";
					case eGrade.Rare:
						return "Img_ItemIcon_grade_2";
					case eGrade.Master:
						return "Img_ItemIcon_grade_3";
					case eGrade.Unique:
						return "Img_ItemIcon_grade_4";
					case eGrade.Legend:
						return "Img_ItemIcon_grade_5";
					default:
						return "Img_ItemIcon_grade_0";
				}
			}
		}
	}

	/// <summary>
	/// With bFrame, units get the same names as non-weapon, non-armor items. Otherwise they get the
	/// unit-icon names.
	/// </summary>
	public static string GetGradeSpriteName(CUnitData tbl, bool bFrame = false)
	{
		if (tbl == null)
			return "Img_UnitIcon_Grade_0";

		if (bFrame)
		{
			switch (tbl.grade)
			{
				case eGrade.Normal:
					return "Img_ItemIcon_grade_0";
				case eGrade.Magic:
					return "Img_ItemIcon_grade_1";
				case eGrade.Rare:
					return "Img_ItemIcon_grade_2";
				case eGrade.Master:
					return "Img_ItemIcon_grade_3";
				case eGrade.Unique:
					return "Img_ItemIcon_grade_4";
				case eGrade.Legend:
					return "Img_ItemIcon_grade_5";
				default:
					return "Img_ItemIcon_grade_0";
			}
		}

		switch (tbl.grade)
		{
			case eGrade.Normal:
				return "Img_UnitIcon_Grade_0";
			case eGrade.Magic:
				return "Img_UnitIcon_Grade_1";
			case eGrade.Rare:
				return "Img_UnitIcon_Grade_2";
			case eGrade.Master:
				return "Img_UnitIcon_Grade_3";
			case eGrade.Unique:
				return "Img_UnitIcon_Grade_4";
			case eGrade.Legend:
				return "Img_UnitIcon_Grade_5";
			default:
				return "Img_UnitIcon_Grade_0";
		}
	}
	#endregion

	#region 유닛 속성 이미지
	/// <summary>
	/// Any attribute not listed gets the fire sprite, the same name Fire returns.
	/// </summary>
	public static string GetAttributeSpriteName(eAttribute eAtt)
	{
		switch (eAtt)
		{
		case eAttribute.Earth:
			return "Img_Battle_material_ground";
		case eAttribute.Fire:
			return "Img_Battle_material_fire";
		case eAttribute.Iron:
			return "Img_Battle_material_metal";
		case eAttribute.Tree:
			return "Img_Battle_material_tree";
		case eAttribute.Water:
			return "Img_Battle_material_water";
		}
		return "Img_Battle_material_fire";
	}
	#endregion
}
