/*
 * Drives the equipment upgrade panel, where slot 0 holds the item being upgraded and slots 1 to 5
 * hold the items fed into it. Show creates one shared instance, and UpdateUI rebuilds every label,
 * gauge and option box from ItemUpgrade.m_aItem and the user's items. ItemUpgrade_Efx plays the
 * result as a chain of static steps. Each source effect flies to slot 0 and calls
 * Play_ArriveEvent, which starts the gauge. Update runs StartAni and GaugeAni every frame, and
 * when the gauge finishes it calls Play_UpgradeEfx to launch the next source, until the last one
 * refreshes the panel and the inventory.
 */
using UnityEngine;

public class CpUI_ItemUpgrade : MonoBehaviour
{
	/// <summary>
	/// Blockers switched on for the whole animation chain and switched off again by Play_UpgradeEfx
	/// or by the missing-row exit in Play_ArriveEvent.
	/// </summary>
	public GameObject		m_MsgBlock;
	public GameObject		m_MsgBlockTop;
	public GameObject		m_goUpOption;
	public UILabel			m_ulOptionName;
	public UILabel			m_ulAfter;
	public UILabel			m_ulBefore;
	/// <summary>
	/// Sprite names that grey out or light up a box. UpdateUI, GaugeAni and UpdateUI_DefaultInfo
	/// use them for the next-level box.
	/// </summary>
	private string			m_strBoxDisable = "Img_Box00_Gray";
	private string			m_strBoxEnable = "Img_Box00";

	public GameObject		m_goUpExOption;
	/// <summary>
	/// Three extra-option rows, one unlocked for every five upgrade levels.
	/// </summary>
	public UISprite[]		m_aExOpEnable = new UISprite[3];
	public UILabel[]		m_aExOpName = new UILabel[3];
	public UILabel[]		m_aExOpValue = new UILabel[3];

	public UILabel			m_ulCost;
	public UILabel			m_ulCostGold;
	public UILabel			m_ulCostTitle;
	public UILabel			m_uldesc0;
	public UILabel			m_uldesc1;
	public UILabel			m_ulName;
	public UILabel			m_ulTitle;
	public UILabel			m_ulUpgradeValue;
	public UILabel			m_ulUpCur;
	public UILabel			m_ulUpNext;
	public UILabel			m_ulExp;
	public UISprite			m_usGageCurExp;
	public UISprite			m_usGageMinExp;
	public UISprite			m_usGageMaxExp;
	public GameObject		m_goArrowMin;
	public GameObject		m_goArrowMax;
	public UILabel			m_ulArrowMax;
	public UILabel			m_ulArrowMin;
	public UISprite			m_usPrevBox;
	public UISprite			m_usNextBox;
	public UISprite			m_usItemType;
	public UILabel			m_ulBtnUpgrade;

	public GameObject		m_goDefaultObj;
	public GameObject		m_goUpgradeLabelObj;
	public UISprite			m_usDefaultPlus;
	public UILabel			m_ulDefaultLabel;
	public UILabel			m_ulGradeText_0;
	public UILabel			m_ulGradeText_1;
	public UILabel			m_ulGradeUpgrade;

	/// <summary>
	/// Local x where the gauge starts. UpdateUI_CurrGague places the min and max arrows at this x
	/// plus the gauge width times the fill.
	/// </summary>
	private float			m_fArrowInitPos = -390.5f;

	/// <summary>
	/// The gauge animation state is static so that the static callbacks Play_ArriveEvent and
	/// Play_UpgradeEfx can set it up for GaugeAni, which reads it on the instance.
	/// </summary>
	private static bool		m_bGaugeAni = false;
	private static float	m_fCurrExp;
	private static float	m_fTargetExp;
	private static float	m_fGaugeSpeed = 0f;
	/// <summary>
	/// Seconds one gauge fill takes. The speed is the gained exp divided by this value, so each
	/// source's exp fills in one second.
	/// </summary>
	private static float	m_fGaugePerSecond = 1f;

	/// <summary>
	/// Rate row for the level the gauge is currently filling. It is null between sources, and
	/// GaugeAni does nothing while it is null unless the item has reached level 14.
	/// </summary>
	private static CEquipUpgradeRateData m_UpgradeInfo;
	/// <summary>
	/// Rows where the total exp would land in the worst case and the best case, found by
	/// Set_MinMaxInfo. Each one changes only when its walk advances at least one level.
	/// </summary>
	private CEquipUpgradeRateData m_MinUpgradeInfo;
	private CEquipUpgradeRateData m_MaxUpgradeInfo;
	private float			m_fMaxExp;
	private float			m_fMinExp;

	public CpItemUpgradeEffect	m_cpUpgradeEffect;
	private const int		MAX_LAMP = 5;
	public CpUI_ItemSlot[]	m_aItem = new CpUI_ItemSlot[6];
	/// <summary>
	/// One effect per source slot. Five is enough because ItemUpgrade_Efx never creates more than
	/// the five sources in slots 1 to 5.
	/// </summary>
	private static CpItemUpgradeEfx[] m_cpUpgradeEfx = new CpItemUpgradeEfx[MAX_LAMP];
	private static string	m_strResultEfx = string.Empty;


	/// <summary>
	/// Position in the effect chain. It starts at 1, and Play_UpgradeEfx moves effect m_nCurrIdx -
	/// 1 and then adds one, so Play_ArriveEvent reads its gain entry at m_nCurrIdx - 2.
	/// </summary>
	public static int		m_nCurrIdx = -1;
	/// <summary>
	/// One more than the number of active slots, slot 0 included. Sources to animate therefore
	/// number m_nTotalCnt - 2.
	/// </summary>
	public static int		m_nTotalCnt = -1;
	public static bool		m_bStartAni = false;
	public static float		m_fStartDelay = 0f;

	private static CpUI_ItemUpgrade m_This = null;

	//======================================================================================
	public static CpUI_ItemUpgrade Show(bool bShow)
	//======================================================================================
	{
		if (false == bShow)
		{
			if (null == m_This)
				return null;

			ItemUpgrade.UpgradeCancel();

			Destroy(m_This.gameObject);
			m_This = null;
			return null;
		}
		
		if (null == m_This)
		{
			GameObject ui_3d			= ResourceMgr.Instantiate("UI", "ItemUpgrade", eLoadType.AssetBundle);
			UIMgr.ApplyShader(ui_3d);
			m_This = ui_3d.GetComponent<CpUI_ItemUpgrade>();

			if (null == m_This)
			{
				CpDebug.Log("CpUI_ItemUpgrade 없음 Prefabs/UI/ItemUpgrade");
				return null;
			}

			ui_3d.transform.parent		= UIMgr.UINormal.transform;
			ui_3d.transform.localPosition= new Vector3(0, 0, -10);
			ui_3d.transform.localScale	= Vector3.one;
		}

		m_This.UpdateUI();
		m_This.UpdateUI_KW();
		m_This.UpdateUI_Tutorial();
		// Clears any effects still left over from an earlier upgrade animation.
		CpGarbageEfx.AllDestroy();

		return m_This;
	}
	
	//======================================================================================
	private void InitialUI()
	//======================================================================================
	{
		m_cpUpgradeEffect.enabled = false;

		UpdateUI();
	}


	//======================================================================================
	public void UpdateUI_DefaultSource()
	//======================================================================================
	{
		for (int i = 0; i < 6; i++)
		{
			if (0 == i)
				continue;

			if (0 == ItemUpgrade.m_aItem[i])
				continue;

			Utility.SetTextWithFont(m_ulDefaultLabel, string.Empty, true, true);
			m_ulDefaultLabel.gameObject.SetActive(false);
			return;
		}

		m_ulDefaultLabel.gameObject.SetActive(true);
		return;
	}

	//======================================================================================
	public void UdpateUI_Default(bool bDefault = true)
	//======================================================================================
	{
		m_goDefaultObj.SetActive(bDefault);

		if (bDefault)
		{
			Utility.SetTextWithFont(m_ulDefaultLabel, KW.Get("STR_ITUPGRADE_21_16"), true, true);
			m_goUpgradeLabelObj.SetActive(false);
			m_ulCost.gameObject.SetActive(false);
		}
		else
		{
			Utility.SetTextWithFont(m_ulDefaultLabel, KW.Get("STR_ITUPGRADE_21_3"), true, true); 
			m_goUpgradeLabelObj.SetActive(true);
			m_ulCost.gameObject.SetActive(true);
		}
	}

	//======================================================================================
	public void UpdateUI_KW()
	//======================================================================================
	{
		if(m_goUpgradeLabelObj.activeSelf)
		{
			Utility.SetTextWithFont(m_ulDefaultLabel, KW.Get("STR_ITUPGRADE_21_3"), true, true);
		}

		Utility.SetTextWithFont(m_ulCostTitle,	KW.Get("STR_ITUPGRADE_21_8"), true, true);
		Utility.SetTextWithFont(m_ulBtnUpgrade,	KW.Get("HT_ITEM_4_29"), true, true);
		Utility.SetTextWithFont(m_ulGradeText_0, KW.Get("STR_ITUPGRADE_21_20"), true, true);
		Utility.SetTextWithFont(m_ulGradeText_1, KW.Get("STR_ITUPGRADE_21_20"), true, true);
		Utility.SetTextWithFont(m_ulGradeUpgrade, KW.Get("STR_ITUPGRADE_21_19"), true, true);
		Utility.SetTextWithFont(m_ulArrowMax, KW.Get("STR_MAX"), true, true);
		Utility.SetTextWithFont(m_ulArrowMin, KW.Get("STR_MIN"), true, true);
	}

	//======================================================================================
	public void UpdateUI_UpgradeInfo(CItem item)
	//======================================================================================
	{
		if (null != item)
		{
			// Square-bracket hex codes are color tags. For example, a +7 item reads as 7 in orange
			// followed by a white "/ max".
			Utility.SetTextWithFont(m_ulUpgradeValue, "[ffba00]" + item.m_Data.byUpgrade.ToString() + "[ffffff] / " + Def.ITEM_UPGRADE_MAX.ToString(), true, true);
			UdpateUI_Default(false);
		}
		else
		{
			Utility.SetTextWithFont(m_ulUpgradeValue, "[ffba00]0[ffffff] / " + Def.ITEM_UPGRADE_MAX.ToString(), true, true);
			UdpateUI_Default();
		}

	}

	//======================================================================================
	public void UpdateUI()
	//======================================================================================
	{
		for (int i = 0; i < 6; i++)
		{
			CItem item = User.GetItem(ItemUpgrade.m_aItem[i]);

			if (null != item && item.IsValid() == true)
			{
				// A separate CItem carrying the same data and table is handed to the slot, with
				// its count set to 1, so each slot shows a single item.
				CItem uiitem		= new CItem();
				uiitem.m_Data		= item.m_Data;
				uiitem.m_Tbl		= item.m_Tbl;
				uiitem.m_Data.nCount= 1;

				m_aItem[i].gameObject.SetActive(true);
				m_aItem[i].UpdateData(uiitem);
			}
			else
			{
				m_aItem[i].gameObject.SetActive(false);
			}
		}

		// Id 0 marks an empty slot, so those entries stay null and the code below treats them as
		// absent.
		CItem[] aItem = new CItem[6];

		for (int i = 0; i < 6; i++)
		{
			if (0 == ItemUpgrade.m_aItem[i])
				continue;

			aItem[i] = User.GetItem(ItemUpgrade.m_aItem[i]);
		}


		UpdateUI_UpgradeInfo(aItem[0]);


		if (null != aItem[0])
		{
			// Rate rows are keyed by the level being worked toward, so a +3 item reads row 4.
			CEquipUpgradeRateData info = EquipUpgradeRateTbl.GetData((ushort)(aItem[0].m_Data.byUpgrade + 1));

			if (null != info)
			{
				Utility.SetTextWithFont(m_ulExp, (aItem[0].m_Data.nExp - info.nPrevAccumExp).ToString() + "/" + (info.nNeedAccumExp - info.nPrevAccumExp).ToString(), true, true);

				float fMaxExp			= 0f;
				float fMinExp			= 0f;
				int nCnt				= 0;

				// Best case: the sum of the table upgrade exp of every valid source. The worst
				// case below is that sum scaled by ItemUpgrade.F_MIN_PERCENT.
				for (int i = 0; i < 6; i++)
				{
					if (0 == i || null == aItem[i] || aItem[i].IsValid() == false)
					{
						continue;
					}

					nCnt++;
					fMaxExp += aItem[i].m_Tbl.nUpgradeExp;
				}

				fMinExp = fMaxExp * ItemUpgrade.F_MIN_PERCENT;

				// Both totals become cumulative exp only when a source exists. With no sources
				// they stay 0, and the arrows below are hidden.
				if (nCnt > 0)
				{
					fMaxExp += aItem[0].m_Data.nExp;
					fMinExp += aItem[0].m_Data.nExp;
				}

				byte byUpgrade = aItem[0].m_Data.byUpgrade;
				
				// Walks up the rate rows while the best-case total covers a row's needed exp. It
				// stops at level 14, at a missing row, or after 100 steps. For example, with 150
				// exp, 160 exp of sources, and a row whose need is 300, the total of 310 moves
				// byUpgrade up one and moves info to the next row.
				for (int i = 0; i < 100; i++)
				{
					if (fMaxExp < info.nNeedAccumExp)
						break;

					if (byUpgrade == 14)
					{
						break;
					}

					byUpgrade += 1;

					CEquipUpgradeRateData target = EquipUpgradeRateTbl.GetData((ushort)(byUpgrade + 1));

					if (null == target)
					{
						break;
					}

					info = target;
				}

				// Clamps both totals to the top of the row reached, so the fractions below never
				// pass 1.
				if (fMaxExp > info.nNeedAccumExp)
					fMaxExp = info.nNeedAccumExp;

				if (fMinExp > info.nNeedAccumExp)
					fMinExp = info.nNeedAccumExp;

				float fCurrent = 0f;
				float fMax = 0f;
				float fMin = 0f;

				// The current-exp bar shows partial progress only when the best case stays within
				// the present level. Once the walk has moved up, the new row starts empty.
				if (byUpgrade == aItem[0].m_Data.byUpgrade)
					fCurrent = (aItem[0].m_Data.nExp - info.nPrevAccumExp) / (float)(info.nNeedAccumExp - info.nPrevAccumExp);
				else
					fCurrent = 0f;


				// Fractions within the row reached: (total - prev) / (need - prev). For example,
				// prev 300, need 600 and total 310 give about 0.033.
				if (fMinExp < info.nPrevAccumExp)
					fMin = 0f;
				else
					fMin = (fMinExp - info.nPrevAccumExp) / (info.nNeedAccumExp - info.nPrevAccumExp);

				fMax = (fMaxExp - info.nPrevAccumExp) / (info.nNeedAccumExp - info.nPrevAccumExp);

				fCurrent = Mathf.Max(fCurrent, 0);
				fCurrent = Mathf.Min(fCurrent, 1);
				fMax = Mathf.Max(fMax, 0);
				fMax = Mathf.Min(fMax, 1);
				fMin = Mathf.Max(fMin, 0);
				fMin = Mathf.Min(fMin, 1);


				m_usGageCurExp.fillAmount = fCurrent;
				m_usGageMinExp.fillAmount = fMin;
				m_usGageMaxExp.fillAmount = fMax;
				
				Utility.SetTextWithFont(m_ulUpCur, byUpgrade.ToString(), true, true);
				Utility.SetTextWithFont(m_ulUpNext, (byUpgrade + 1).ToString(), true, true);
				
				if (nCnt > 0)
				{
					// With sources present, the text shows the best-case exp inside the row
					// reached, not the item's own exp.
					Utility.SetTextWithFont(m_ulExp, ((int)Mathf.Abs(fMaxExp - info.nPrevAccumExp)).ToString() + "/" + (info.nNeedAccumExp - info.nPrevAccumExp).ToString(), true, true);
				}
				else
				{
					Utility.SetTextWithFont(m_ulExp, (aItem[0].m_Data.nExp - info.nPrevAccumExp).ToString() + "/" + (info.nNeedAccumExp - info.nPrevAccumExp).ToString(), true, true);
				}
				
				if (nCnt > 0)
				{
					// MIN
					//

					if (fMinExp < info.nPrevAccumExp)
					{
						m_goArrowMin.gameObject.SetActive(false);
					}
					else
					{
						m_goArrowMin.gameObject.SetActive(true);
						// Each arrow's x is the gauge's x plus its width, taken from localScale.x,
						// times its fill, so the arrow sits at the end of the filled part.
						m_goArrowMin.transform.localPosition = new Vector3(m_usGageMinExp.transform.localPosition.x + m_usGageMinExp.transform.localScale.x * m_usGageMinExp.fillAmount, m_goArrowMin.transform.localPosition.y, m_goArrowMin.transform.localPosition.z);
					}

					// MAX
					//

					m_goArrowMax.gameObject.SetActive(true);
					m_goArrowMax.transform.localPosition = new Vector3(m_usGageMaxExp.transform.localPosition.x + m_usGageMaxExp.transform.localScale.x * m_usGageMaxExp.fillAmount, m_goArrowMax.transform.localPosition.y, m_goArrowMax.transform.localPosition.z);
				}
				else
				{
					m_goArrowMin.gameObject.SetActive(false);
					m_goArrowMax.gameObject.SetActive(false);
				}
			}
			else
			{
                // No rate row exists for the next level. At the maximum level the gauge is drawn
                // full with the labels 14 and 15. Any other missing row falls back to the zeroed
                // default.
                if (aItem[0].m_Data.byUpgrade == Def.ITEM_UPGRADE_MAX)
                {
                    CEquipUpgradeRateData infos = EquipUpgradeRateTbl.GetData(aItem[0].m_Data.byUpgrade); // 15
                    
                    Utility.SetTextWithFont(m_ulUpCur, "14", true, true);
                    Utility.SetTextWithFont(m_ulUpNext, "15", true, true);
                    Utility.SetTextWithFont(m_ulExp, (infos.nNeedAccumExp - infos.nPrevAccumExp).ToString() + "/" + (infos.nNeedAccumExp - infos.nPrevAccumExp).ToString(), true, true);
                    m_usGageCurExp.fillAmount = 1f;
                    m_usGageMinExp.fillAmount = 0f;
                    m_usGageMaxExp.fillAmount = 0f;
                    m_goArrowMin.gameObject.SetActive(false);
                    m_goArrowMax.gameObject.SetActive(false);
                    m_usNextBox.spriteName = m_strBoxEnable;
                }
                else
                {
                    UpdateUI_DefaultInfo();
                }
			}
		}
		else
		{
			UpdateUI_DefaultInfo();
		}




		// 왼쪽 슬롯에 있는 아이템 정보 표시
		//
		if (null != aItem[0])
		{
			m_goUpOption.SetActive(true);

			Utility.SetTextWithFont(m_ulOptionName, TooltipItem.GetOptionFromItemType(aItem[0].m_Tbl.itemType), true, true);
			
			CEquipUpgradeData upgradeData	= EquipUpgradeTbl.GetData(aItem[0].m_Tbl.UpgradeCode);
			
			if (null != upgradeData)
			{
				Utility.SetTextWithFont(m_ulBefore, "+" + ((int)aItem[0].m_fUpAddValue).ToString(), true, true);

				if (aItem[0].m_Data.byUpgrade >= Def.ITEM_UPGRADE_MAX)
				{
					Utility.SetTextWithFont(m_ulAfter, "+" + ((int)aItem[0].m_fUpAddValue).ToString(), true, true);
					m_usNextBox.spriteName = m_strBoxEnable;
				}
				else
				{
					// aPlus is indexed by the current level, and that entry is shown as the bonus
					// after the next upgrade.
					Utility.SetTextWithFont(m_ulAfter, "+" + upgradeData.aPlus[aItem[0].m_Data.byUpgrade].ToString(), true, true);
					m_usNextBox.spriteName = m_strBoxDisable;
				}
			}
			else
			{
				m_goUpOption.SetActive(false);
			}
		}
		else
		{
			m_goUpOption.SetActive(false);
		}






		// 추가 옵션
		// 
		if (null != aItem[0])
		{
			m_goUpExOption.SetActive(true);

			// One extra option unlocks every five levels, so a +11 item lights rows 0 and 1 and
			// leaves row 2 grey.
			int nCnt = aItem[0].m_Data.byUpgrade / 5;
			for (int i = 0; i < 3; i++)
			{
				// 추가옵션이 존재하는 해당 옵션일 경우
				if ((aItem[0].m_aUpExOption[i].eEffect != eContEff.CNT) && i < nCnt)
				{
					m_aExOpEnable[i].spriteName = "Img_Box00";

					Utility.SetTextWithFont(m_aExOpName[i], TooltipItem.GetOptionString(aItem[0].m_aUpExOption[i].eEffect), true, true);

					m_aExOpName[i].color = new Color(1f, 0.72f, 0f);
					m_aExOpValue[i].gameObject.SetActive(true);

					// A flat value is shown as it is. Otherwise the multiplier is shown times 100,
					// so 0.05 reads "+5". If both are zero the value label is shown without being
					// rewritten.
					if (0f != aItem[0].m_aUpExOption[i].fAddValue)
					{
						if (0 < aItem[0].m_aUpExOption[i].fAddValue)
						{
							Utility.SetTextWithFont(m_aExOpValue[i], "+" + aItem[0].m_aUpExOption[i].fAddValue.ToString("n0"), true, true);
						}
						else
						{
							Utility.SetTextWithFont(m_aExOpValue[i], aItem[0].m_aUpExOption[i].fAddValue.ToString("n0"), true, true);
						}
					}
					else if (0f != aItem[0].m_aUpExOption[i].fMultiValue)
					{
						if (0 < aItem[0].m_aUpExOption[i].fMultiValue)
						{
							Utility.SetTextWithFont(m_aExOpValue[i], "+" + (aItem[0].m_aUpExOption[i].fMultiValue * 100).ToString("n0"), true, true);
						}
						else
						{
							Utility.SetTextWithFont(m_aExOpValue[i], (aItem[0].m_aUpExOption[i].fMultiValue * 100).ToString("n0"), true, true);
						}
					}

					CpLabel.ResizeLabel(m_aExOpName[i], 0);
					CpLabel.ResizeLabel(m_aExOpValue[i], 0);

				}
				else
				{
					m_aExOpEnable[i].spriteName = "Img_Box00_Gray";
					
					// A locked row shows the level that unlocks it, (i + 1) * 5, which gives 5, 10
					// and 15.
					Utility.SetTextWithFont(m_aExOpName[i], ((i + 1) * 5).ToString() + KW.Get("STR_ITUPGRADE_21_18"), true, true);

					m_aExOpName[i].color = new Color(0.7f, 0.7f, 0.7f);
					
					CpLabel.ResizeLabel(m_aExOpName[i], 0);

					m_aExOpValue[i].gameObject.SetActive(false);
				}
			}
		}
		else
		{
			m_goUpExOption.SetActive(false);
		}

		int nCost = 0;

		if (null != aItem[0])
		{
			CEquipUpgradeData data = null;

			if (null != aItem[0])
			{
				// The item name comes from the table in the current language, with " +N" added
				// only from level 1 upward.
				string strName = aItem[0].m_Tbl.aName[(int)Main.m_eLanguage];

				if (aItem[0].m_Data.byUpgrade > 0)
					strName = strName + " +" + (aItem[0].m_Data.byUpgrade).ToString();

				Utility.SetTextWithFont(m_ulName, strName, true, true);

				data = EquipUpgradeTbl.GetData(aItem[0].m_Tbl.UpgradeCode);
			}

			nCost = ItemUpgrade.GetUpgradeCost(aItem[0]);
			m_usItemType.spriteName = TooltipItem.GetItemTypeSprite(aItem[0].m_Tbl.itemType);
			m_usItemType.gameObject.SetActive(true);
		}
		else
		{
			Utility.SetTextWithFont(m_ulName, string.Empty, true, true);
			m_usItemType.gameObject.SetActive(false);
		}

		// Red when the user's money is below the cost, orange otherwise. With no target the cost
		// stays 0.
		if (nCost > User.data.nMoney)
		{
			Utility.SetTextWithFont(m_ulCost, "[ff0000]" + nCost.ToString(), true, true);
		}
		else
		{
			Utility.SetTextWithFont(m_ulCost, "[feb41f]" + nCost.ToString(), true, true);
		}

		UpdateUI_DefaultSource();
	}


	//======================================================================================
	private void UpdateUI_DefaultInfo()
	//======================================================================================
	{
		Utility.SetTextWithFont(m_ulUpCur, "0", true, true);
		Utility.SetTextWithFont(m_ulUpNext, "1", true, true);
		Utility.SetTextWithFont(m_ulExp, "0/0", true, true);
		m_usGageCurExp.fillAmount = 0f;
		m_usGageMinExp.fillAmount = 0f;
		m_usGageMaxExp.fillAmount = 0f;
		m_goArrowMin.gameObject.SetActive(false);
		m_goArrowMax.gameObject.SetActive(false);

		m_usNextBox.spriteName = m_strBoxDisable;
	}

	//======================================================================================
	public void UpdateUI_Tutorial()
	//======================================================================================
	{
		if (false == Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_3))
		{
			if (true == Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_0) &&
			true == Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_1) &&
			true == Tutorial.CheckTutorial(eTutorial_1.Upgrade_Item_2))
			{
				Tutorial.StartTutorial(eTutorial_1.Upgrade_Item_3);
			}
		}
	}

	//======================================================================================
	public static void ItemUpgrade_Efx()
	//======================================================================================
	{
		if (null == m_This)
		{
			return;
		}

		m_nTotalCnt = 1;

		for (int i = 0; i < 6; i++)
		{
			if (m_This.m_aItem[i].gameObject.activeInHierarchy == true)
			{
				m_nTotalCnt++;
			}
		}

		// 1 here means no slot is active. With only slot 0 active the count is 2, no effect is
		// created, and the first Play_UpgradeEfx finishes the chain at once.
		if (m_nTotalCnt < 2)
		{
			return;
		}

		m_This.m_MsgBlock.SetActive(true);
		m_This.m_MsgBlockTop.SetActive(true);

		m_This.Set_MinMaxInfo();

		m_UpgradeInfo			= EquipUpgradeRateTbl.GetData((ushort)(m_This.m_aItem[0].m_Item.m_Data.byUpgrade + 1));

		m_This.UpdateUI_CurrGrade(m_This.m_aItem[0].m_Item.m_Data.byUpgrade);

		var goFile = ResourceMgr.Load("UI", "ItemUpgradeEffect", eLoadType.AssetBundle) as GameObject;

		m_nCurrIdx = 1;
		m_fStartDelay = 0;

		// Creates effects for slots 1 through m_nTotalCnt - 2. This assumes the active sources are
		// packed from slot 1 upward.
		for (int i = 0; i < m_nTotalCnt - 2; i++)
		{
			GameObject	go = GameObject.Instantiate(goFile) as GameObject;
			UIMgr.ApplyShader(go);
			go.transform.parent = m_This.m_aItem[1 + i].transform.parent.parent;
			Vector3 pos = m_This.m_aItem[1 + i].transform.localPosition;
			pos.z = -15;
			go.transform.localPosition = pos;

			go.transform.localScale = new Vector3(1f, 1f, 1f);
			m_cpUpgradeEfx[i] = go.GetComponent<CpItemUpgradeEfx>();

			if (null != m_cpUpgradeEfx[i])
			{
				m_cpUpgradeEfx[i].Target = m_This.m_aItem[0].gameObject;
				// Play_ArriveEvent runs when this effect reaches slot 0 and starts the exp gauge
				// for this source.
				m_cpUpgradeEfx[i].onFinished = Play_ArriveEvent;
				// The delay grows by 0.04 × i on top of the previous delay, so effects start at 0,
				// 0.04, 0.12, 0.24 and so on.
				m_fStartDelay += 0.04f * i;
				m_cpUpgradeEfx[i].m_fDelay = m_fStartDelay;
				if (1 + i < m_This.m_aItem.Length)
				{
					CpTweenCmd.Active(m_This.gameObject, m_This.m_aItem[1 + i].gameObject, false, m_fStartDelay);
				}

				m_cpUpgradeEfx[i].Play();
			}
			CpGarbageEfx.Add(go, CpGarbageEfx.eType.Normal);
		}

		// An extra 0.4 seconds after the last hide before the first effect is sent flying.
		m_fStartDelay += 0.4f;
		m_bStartAni = true;
	}

	//======================================================================================
	public void UpdateUI_Ability()
	//======================================================================================
	{
		CItem item = User.GetItem(ItemUpgrade.m_aItem[0]);
		
		Utility.SetTextWithFont(m_ulOptionName, TooltipItem.GetOptionFromItemType(item.m_Tbl.itemType), true, true);


		CEquipUpgradeData data		= EquipUpgradeTbl.GetData(item.m_Tbl.UpgradeCode);
		
		if (null == data)
		{
			Utility.SetTextWithFont(m_ulBefore, "+" + ((int)item.m_fUpAddValue).ToString(), true, true);
			Utility.SetTextWithFont(m_ulAfter, "+" + ((int)item.m_fUpAddValue).ToString(), true, true);
		}
		else
		{
			if (item.m_Data.byUpgrade <= data.aPlus.Length)
			{
				if (item.m_Data.byUpgrade >= Def.ITEM_UPGRADE_MAX || item.m_Data.byUpgrade - 1 < 0)
				{
					Utility.SetTextWithFont(m_ulBefore, "+" + ((int)item.m_fUpAddValue).ToString(), true, true);
					Utility.SetTextWithFont(m_ulAfter, "+" + ((int)item.m_fUpAddValue).ToString(), true, true);
				}
				else
				{
					Utility.SetTextWithFont(m_ulBefore, "+" + data.aPlus[item.m_Data.byUpgrade - 1].ToString(), true, true);
					Utility.SetTextWithFont(m_ulAfter, "+" + data.aPlus[item.m_Data.byUpgrade].ToString(), true, true);
				}
			}
			else
			{
				Utility.SetTextWithFont(m_ulBefore, "+" + ((int)item.m_fUpAddValue).ToString(), true, true);
				Utility.SetTextWithFont(m_ulAfter, "+" + ((int)item.m_fUpAddValue).ToString(), true, true);
			}
		}

		m_aItem[0].UpdateData(item);
	}

	//======================================================================================
	public void Set_MinMaxInfo()
	//======================================================================================
	{
		if (null == m_This)
		{
			return;
		}

		CItem[] aItem = new CItem[6];

		for (int i = 0; i < 6; i++)
		{
			if (0 == ItemUpgrade.m_aItem[i])
				continue;

			aItem[i] = User.GetItem(ItemUpgrade.m_aItem[i]);
		}

		CEquipUpgradeRateData info	= EquipUpgradeRateTbl.GetData((ushort)(aItem[0].m_Data.byUpgrade + 1));

		if (null != info)
		{
			Utility.SetTextWithFont(m_ulExp, (aItem[0].m_Data.nExp - info.nPrevAccumExp).ToString() + "/" + (info.nNeedAccumExp - info.nPrevAccumExp).ToString(), true, true);

			m_fMaxExp						= 0f;
			m_fMinExp						= 0f;

			for (int i = 0; i < ItemUpgrade.m_aGainMaxExp.Length; i++)
			{
				m_fMaxExp += ItemUpgrade.m_aGainMaxExp[i];
			}

			m_fMinExp = m_fMaxExp * ItemUpgrade.F_MIN_PERCENT;

			m_fMaxExp += aItem[0].m_Data.nExp;
			m_fMinExp += aItem[0].m_Data.nExp;

			byte byUpgrade = aItem[0].m_Data.byUpgrade;
			CEquipUpgradeRateData target = EquipUpgradeRateTbl.GetData((ushort)(aItem[0].m_Data.byUpgrade + 1));

			if (null != target)
			{
				for (int i = 0; i < EquipUpgradeRateTbl.GetCount(); i++)
				{
					if (m_fMaxExp < target.nNeedAccumExp)
						break;

					if (byUpgrade == 14)
					{
						break;
					}

					byUpgrade += 1;

					target = EquipUpgradeRateTbl.GetData((ushort)(byUpgrade + 1));

					if (null == target)
					{
						break;
					}

					m_MaxUpgradeInfo = target;
				}
			}

			byUpgrade = aItem[0].m_Data.byUpgrade;
			target = EquipUpgradeRateTbl.GetData((ushort)(aItem[0].m_Data.byUpgrade + 1));

			if (null != target)
			{
				for (int i = 0; i < EquipUpgradeRateTbl.GetCount(); i++)
				{
					if (m_fMinExp < target.nNeedAccumExp)
						break;

					if (byUpgrade == 14)
					{
						break;
					}

					byUpgrade += 1;

					target = EquipUpgradeRateTbl.GetData((ushort)(byUpgrade + 1));

					if (null == target)
					{
						break;
					}

					m_MinUpgradeInfo = target;
				}
			}

			m_goArrowMin.SetActive(false);
			m_goArrowMax.SetActive(false);
			m_usGageMinExp.gameObject.SetActive(false);
			m_usGageMaxExp.gameObject.SetActive(false);
		}
	}

	//======================================================================================
	public static void Play_ArriveEvent()
	//======================================================================================
	{
		int nIdx = m_nCurrIdx - 2;
		
		CItem item = User.GetItem(ItemUpgrade.m_aItem[0]);

		if (null == item)
		{
			return;
		}

		m_fCurrExp		= 0;
		m_fTargetExp	= ItemUpgrade.m_aGainExp[nIdx];

		m_fGaugeSpeed	= (m_fTargetExp - m_fCurrExp) / m_fGaugePerSecond;
		

		m_UpgradeInfo	= null;
		m_UpgradeInfo	= EquipUpgradeRateTbl.GetData((ushort)(item.m_Data.byUpgrade + 1));

		// When the next level would pass 15, a missing row is allowed and the gauge still starts.
		// GaugeAni then handles the null row.
		if (item.m_Data.byUpgrade + 1 > 15)
		{

		}
		else if (null == m_UpgradeInfo)
		{
			CpDebug.Log("Upgrade Info is Null - Call by DC");
			m_This.UpdateUI();
			m_This.m_MsgBlock.SetActive(false);
			m_This.m_MsgBlockTop.SetActive(false);

			InvenItem.m_CpUI_InvenItem.UpdateUI();
			return;
		}

		m_strResultEfx = string.Empty;

		// Result types 0, 1 and 2 pick an effect. Any other value leaves the name empty, and
		// GaugeAni then spawns no result effect.
		switch (ItemUpgrade.m_aResultType[nIdx])
		{
		case 0: m_strResultEfx = "UI_Item_Up_Normal"; break;
		case 1: m_strResultEfx = "UI_Item_Up_Good"; break;
		case 2: m_strResultEfx = "UI_Item_Up_Excellent"; break;
		}

		m_bGaugeAni = true;
	}

	//======================================================================================
	public static void Play_UpgradeEfx()
	//======================================================================================
	{
		if (m_nCurrIdx > m_nTotalCnt - 2)
		{
			for (int i = 0; i < 5; i++)
			{
				if (0 != ItemUpgrade.m_aGainExp[i])
				{
					ItemUpgrade.m_aGainExp[i] = 0;
					ItemUpgrade.m_aResultType[i] = byte.MaxValue;
					break;
				}
			}

			m_This.UpdateUI();
			m_This.m_MsgBlock.SetActive(false);
			m_This.m_MsgBlockTop.SetActive(false);

			if (null != InvenItem.m_CpUI_InvenItem)
			{
				InvenItem.m_CpUI_InvenItem.UpdateUI();
			}

			return;
		}

		// The bounds check keeps this from failing when an effect slot is null or out of range.
		int nIdx = m_nCurrIdx - 1;

		if (nIdx < m_cpUpgradeEfx.Length && nIdx >= 0 && null != m_cpUpgradeEfx[nIdx])
		{
			m_cpUpgradeEfx[nIdx].Move();
		}
		
		m_nCurrIdx++;
	}

	//======================================================================================
	private void UpdateUI_CurrGague()
	//======================================================================================
	{
		if (null == m_UpgradeInfo)
		{
			return;
		}

		// MAX
		if (null != m_MaxUpgradeInfo &&
			m_UpgradeInfo == m_MaxUpgradeInfo)
		{
			float fMax = (m_fMaxExp - m_UpgradeInfo.nPrevAccumExp) / (m_UpgradeInfo.nNeedAccumExp - m_UpgradeInfo.nPrevAccumExp);
			fMax = Mathf.Max(fMax, 0);
			fMax = Mathf.Min(fMax, 1);
			m_usGageMaxExp.fillAmount = fMax;
			
			m_goArrowMax.transform.localPosition = new Vector3(m_fArrowInitPos + m_usGageMaxExp.transform.localScale.x * fMax, m_goArrowMax.transform.localPosition.y, m_goArrowMax.transform.localPosition.z);

			m_usGageMaxExp.gameObject.SetActive(true);
			m_goArrowMax.SetActive(true);
		}
		else if (null != m_MaxUpgradeInfo &&
			m_UpgradeInfo != m_MaxUpgradeInfo)
		{
			float fMax = (m_fMaxExp - m_UpgradeInfo.nPrevAccumExp) / (m_UpgradeInfo.nNeedAccumExp - m_UpgradeInfo.nPrevAccumExp);
			fMax = Mathf.Max(fMax, 0);
			fMax = Mathf.Min(fMax, 1);
			m_usGageMaxExp.fillAmount = fMax;

			m_usGageMaxExp.gameObject.SetActive(true);
			m_goArrowMax.SetActive(false);
		}
		else 
		{
			m_usGageMaxExp.gameObject.SetActive(false);
			m_goArrowMax.SetActive(false);
		}

		// MIN
		if (null != m_MinUpgradeInfo &&
			m_UpgradeInfo == m_MinUpgradeInfo)
		{
			float fMin = (m_fMinExp - m_UpgradeInfo.nPrevAccumExp) / (m_UpgradeInfo.nNeedAccumExp - m_UpgradeInfo.nPrevAccumExp);
			fMin = Mathf.Max(fMin, 0);
			fMin = Mathf.Min(fMin, 1);
			m_usGageMinExp.fillAmount = fMin;

			m_goArrowMin.transform.localPosition = new Vector3(m_fArrowInitPos + m_usGageMinExp.transform.localScale.x * fMin, m_goArrowMin.transform.localPosition.y, m_goArrowMin.transform.localPosition.z);

			m_usGageMinExp.gameObject.SetActive(true);
			m_goArrowMin.SetActive(true);
		}
		else if (null != m_MinUpgradeInfo &&
			m_UpgradeInfo != m_MinUpgradeInfo)
		{
			float fMin = (m_fMinExp - m_UpgradeInfo.nPrevAccumExp) / (m_UpgradeInfo.nNeedAccumExp - m_UpgradeInfo.nPrevAccumExp);
			fMin = Mathf.Max(fMin, 0);
			fMin = Mathf.Min(fMin, 1);
			m_usGageMinExp.fillAmount = fMin;

			m_usGageMinExp.gameObject.SetActive(true);
			m_goArrowMin.SetActive(false);
		}
		else
		{
			m_usGageMinExp.gameObject.SetActive(false);
			m_goArrowMin.SetActive(false);
		}
	}

	//======================================================================================
	private void UpdateUI_CurrGrade(int nCurrLv)
	//======================================================================================
	{
		if (nCurrLv >= 15)
		{
			nCurrLv = 14;
		}

		Utility.SetTextWithFont(m_ulUpCur, nCurrLv.ToString(), true, true);
		Utility.SetTextWithFont(m_ulUpNext, (nCurrLv + 1).ToString(), true, true);

		UpdateUI_CurrGague();
	}


	//======================================================================================
	private void StartAni()
	//======================================================================================
	{
		if (m_bStartAni)
		{	
			m_fStartDelay		-= Time.deltaTime;

			if (m_fStartDelay < 0)
			{
				m_bStartAni		= false;
				m_fStartDelay	= 0;
				Play_UpgradeEfx();
			}
		}
	}

	//======================================================================================
	private void GaugeAni()
	//======================================================================================
	{
		if (false == m_bGaugeAni)
		{
			return;
		}

		CItem item = User.GetItem(ItemUpgrade.m_aItem[0]);
		
		if (null == item)
		{
			return;
		}


		if (null == m_UpgradeInfo)
		{
			// With no row to fill, the gauge finishes only at level 14 or above and moves the
			// chain on. Otherwise this frame does nothing.
			if (item.m_Data.byUpgrade >= 14)
			{
				m_fCurrExp = 0f;
				m_bGaugeAni = false;
				Play_UpgradeEfx();
			}
			return;
		}

		m_fCurrExp				+= Time.deltaTime * m_fGaugeSpeed;

		float fCurrent			= item.m_Data.nExp + m_fCurrExp - m_UpgradeInfo.nPrevAccumExp;
		float fMax				= m_UpgradeInfo.nNeedAccumExp - m_UpgradeInfo.nPrevAccumExp;
		float fRate				= item.m_Data.nExp + m_fCurrExp - m_UpgradeInfo.nPrevAccumExp; 

		Utility.SetTextWithFont(m_ulExp, ((int) fRate).ToString() + "/" + (m_UpgradeInfo.nNeedAccumExp - m_UpgradeInfo.nPrevAccumExp).ToString(), true, true);

		fRate					/= m_UpgradeInfo.nNeedAccumExp - m_UpgradeInfo.nPrevAccumExp;

		// The exp has gone past this row's top. For example, with prev 100, need 300 and 320
		// shown, the level goes up by one.
		if (fRate > 1 &&
			item.m_Data.nExp + m_fCurrExp - m_UpgradeInfo.nPrevAccumExp > (m_UpgradeInfo.nNeedAccumExp - m_UpgradeInfo.nPrevAccumExp))
		{
			// At the level just below the maximum or above, the level is set to the maximum and no
			// new row is loaded. The bar then keeps the value it overflowed with.
			if (item.m_Data.byUpgrade >= Def.ITEM_UPGRADE_MAX - 1)
			{
				item.m_Data.byUpgrade = Def.ITEM_UPGRADE_MAX;
				m_usNextBox.spriteName = m_strBoxEnable;
			}
			else
			{
				item.m_Data.byUpgrade++;
				// Writes the new level into the item's data and loads the row for the level after
				// it. If that row is missing, the null-row check above handles the next frame.
				m_UpgradeInfo		= EquipUpgradeRateTbl.GetData((ushort)(item.m_Data.byUpgrade + 1));
				fRate = 0f;

				GameObject go = ResourceMgr.Instantiate("Effect", "UI_Item_Up_Boost", eLoadType.AssetBundle);
				UIMgr.ApplyShader(go);
				go.transform.parent = this.gameObject.transform;
				go.transform.localPosition = new Vector3(0, 0, -5);
				go.transform.localScale = new Vector3(1f, 1f, 1f);
				CpTweenCmd.Destroy(go, 2f);
				CpGarbageEfx.Add(go, CpGarbageEfx.eType.Normal);
			}

			UpdateUI_CurrGrade(item.m_Data.byUpgrade);


			UpdateUI_Ability();
			UpdateUI_UpgradeInfo(item);
		}

		m_usGageCurExp.fillAmount	= fRate;
		
		// Ends this source. Only the whole target is added to the item's exp, because m_fCurrExp
		// held the animated amount, not stored exp. The row is cleared so the next
		// Play_ArriveEvent reloads it for the new level.
		if (m_fCurrExp >= m_fTargetExp)
		{
			m_fCurrExp = 0f;
			m_bGaugeAni = false;

			item.m_Data.nExp			+= (int)m_fTargetExp;

			m_UpgradeInfo = null;

			// Result Ani
			if (m_strResultEfx != string.Empty)
			{
				GameObject go			= ResourceMgr.Instantiate("Effect", m_strResultEfx, eLoadType.AssetBundle);
				UIMgr.ApplyShader(go);
				go.transform.parent		= this.gameObject.transform;
				go.transform.localPosition = new Vector3(0, 0, -5);
				go.transform.localScale = Vector3.one;
				CpTweenCmd.Destroy(go, 2f);
				SoundMgr.PlayUIEffectSound("ItemUp_Result");
				CpGarbageEfx.Add(go, CpGarbageEfx.eType.Normal);
			}

			Play_UpgradeEfx();
		}
	}

	//======================================================================================
	private void Update() 
	//======================================================================================
	{
		StartAni();
		GaugeAni();
	}
}
