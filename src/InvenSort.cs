/*
 * Keeps the player's inventory sort settings, drives the scrolling sort-menu popup and supplies
 * the comparison functions that put unit, pet, item, card, piece and soul stone lists in order.
 * Each inventory has a sort key and a High/Low direction in static fields. Init and Load read them
 * from a comma-separated PlayerPrefs string, and Save writes them back. Show builds the menu.
 * Dragging or clicking moves a slot toward CENTER_Y, and Update and UpdatePosition animate it and
 * lay the other slots out around it. ClickMenu or ClickSortBtn then calls ProcSort, which stores
 * the chosen key and refreshes whichever inventory screen is open. Sort picks a Comparison from
 * the stored key and direction and hands it to the matching User sort.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class InvenSort
{
	/// <summary>
	/// PlayerPrefs key under which Save stores and Load reads the whole settings string.
	/// </summary>
	private const string INVEN_SORT = "NEW_INVEN_SORT";
	/// <summary>
	/// Local y at which the selected slot rests. UpdatePosition scales slots by their distance from
	/// it, and onDragFinished measures from it.
	/// </summary>
	private const float CENTER_Y = -23.75f;
	/// <summary>
	/// Unscaled height of one menu slot. UpdatePosition multiplies it by each slot's y scale to
	/// stack the slots edge to edge.
	/// </summary>
	private const float SLOT_HEIGHT = 80f;

	/// <summary>
	/// Root of the popup instantiated by Show, or null while the popup is closed.
	/// </summary>
	private static GameObject m_Root;
	/// <summary>
	/// Inventory the popup and the sort calls work on. Show sets it, ToggleSortHighLow overwrites
	/// it, and Release resets it to eUnit.
	/// </summary>
	private static eInven m_CurInven;
	/// <summary>
	/// Slot that Update is gliding toward CENTER_Y. It is null when nothing is moving, which
	/// includes during a drag.
	/// </summary>
	private static GameObject m_CenterObject;
	/// <summary>
	/// Slot that most recently finished gliding to the centre. ClickMenu only applies a sort when
	/// the clicked slot is this one.
	/// </summary>
	private static GameObject m_LastClickMenu;

	/// <summary>
	/// Per-inventory sort key and direction. The initializers apply until Init or Load runs. Piece
	/// and soul stone reuse the item key enum, and the pet branch of unit upgrade stores its key in
	/// m_Sort_Item.
	/// </summary>
	public static eSortUnit m_Sort_Unit = eSortUnit.Date;
	public static eHighLow m_Sort_Unit_HighLow = eHighLow.High;
	public static eSortItem m_Sort_Item = eSortItem.Date;
	public static eHighLow m_Sort_Item_HighLow = eHighLow.High;
	public static eSortCard m_Sort_Card = eSortCard.Date;
	public static eHighLow m_Sort_Card_HighLow = eHighLow.High;
	public static eSortItem m_Sort_Piece = eSortItem.Date;
	public static eHighLow m_Sort_Piece_HighLow = eHighLow.High;
	public static eSortItem m_Sort_SoulStone = eSortItem.Date;
	public static eHighLow m_Sort_SoulStone_HighLow = eHighLow.High;

	/// <summary>
	/// Whether the popup is open. Update does nothing while it is false.
	/// </summary>
	private static bool m_bShow = false;
	/// <summary>
	/// Active menu slots in child order. A slot's list index is also the sort value written to its
	/// CpCmd and passed to ProcSort.
	/// </summary>
	private static List<GameObject> m_aSlot = new List<GameObject>();
	/// <summary>
	/// Distance at which Update snaps the moving slot onto CENTER_Y. A value of 0 means it has not
	/// been computed yet for the current glide.
	/// </summary>
	private static float m_fThreshold = 0f;

	public InvenSort()
	{
	}

	public static bool bShow
	{
		get { return m_bShow; }
		set { m_bShow = value; }
	}

	public static eInven CurInven
	{
		get { return m_CurInven; }
		set { m_CurInven = value; }
	}

	/// <summary>
	/// On the first run, with no stored key, it writes defaults before loading. Unit, item and card
	/// default to Grade and piece and soul stone to Date, all High, which differ from the field
	/// initializers. Load then reads the string back, so the fields always match what is stored.
	/// </summary>
	public static void Init()
	{
		if (!PlayerPrefs.HasKey(INVEN_SORT))
		{
			m_Sort_Unit = eSortUnit.Grade;
			m_Sort_Unit_HighLow = eHighLow.High;
			m_Sort_Item = eSortItem.Grade;
			m_Sort_Item_HighLow = eHighLow.High;
			m_Sort_Card = eSortCard.Grade;
			m_Sort_Card_HighLow = eHighLow.High;
			m_Sort_Piece = eSortItem.Date;
			m_Sort_Piece_HighLow = eHighLow.High;
			m_Sort_SoulStone = eSortItem.Date;
			m_Sort_SoulStone_HighLow = eHighLow.High;
			Save();
		}

		// Also runs when the key already exists, so saved choices replace the initializer values.
		Load();
	}

	/// <summary>
	/// Writes the ten settings as integers in a fixed order: unit, item, card, piece and soul
	/// stone, each key followed by its direction. Load reads them positionally, so the two methods
	/// must list the fields in the same order.
	/// </summary>
	public static void Save()
	{
		string sValue = string.Empty;
		sValue += ((int)m_Sort_Unit).ToString() + ",";
		sValue += ((int)m_Sort_Unit_HighLow).ToString() + ",";
		sValue += ((int)m_Sort_Item).ToString() + ",";
		sValue += ((int)m_Sort_Item_HighLow).ToString() + ",";
		sValue += ((int)m_Sort_Card).ToString() + ",";
		sValue += ((int)m_Sort_Card_HighLow).ToString() + ",";
		sValue += ((int)m_Sort_Piece).ToString() + ",";
		sValue += ((int)m_Sort_Piece_HighLow).ToString() + ",";
		sValue += ((int)m_Sort_SoulStone).ToString() + ",";
		sValue += ((int)m_Sort_SoulStone_HighLow).ToString();

		// Only sets the PlayerPrefs value. Writing it to disk is left to Unity's own PlayerPrefs
		// saving.
		PlayerPrefs.SetString(INVEN_SORT, sValue);
	}

	/// <summary>
	/// Restores the ten fields from the saved string by position.
	/// </summary>
	public static void Load()
	{
		// A missing key is first filled with the current field values, so the reads below just
		// restore those same values.
		if (!PlayerPrefs.HasKey(INVEN_SORT))
			Save();

		string sValue = PlayerPrefs.GetString(INVEN_SORT);
		// A string with fewer than ten fields is accepted. Each field is read only while entries
		// remain, so a four-value string updates the unit and item settings and leaves card, piece
		// and soul stone at their current values. A non-numeric entry makes Convert.ToInt32 throw
		// a FormatException.
		string[] aValue = sValue.Split(new char[] { ',' });
		int nIndex = 0;

		// nIndex advances only when a value is consumed. The guards therefore stop at the first
		// missing position, and no later position is ever skipped.
		if (aValue.Length > nIndex)
			m_Sort_Unit = (eSortUnit)Convert.ToInt32(aValue[nIndex++]);
		if (aValue.Length > nIndex)
			m_Sort_Unit_HighLow = (eHighLow)Convert.ToInt32(aValue[nIndex++]);
		if (aValue.Length > nIndex)
			m_Sort_Item = (eSortItem)Convert.ToInt32(aValue[nIndex++]);
		if (aValue.Length > nIndex)
			m_Sort_Item_HighLow = (eHighLow)Convert.ToInt32(aValue[nIndex++]);
		if (aValue.Length > nIndex)
			m_Sort_Card = (eSortCard)Convert.ToInt32(aValue[nIndex++]);
		if (aValue.Length > nIndex)
			m_Sort_Card_HighLow = (eHighLow)Convert.ToInt32(aValue[nIndex++]);
		if (aValue.Length > nIndex)
			m_Sort_Piece = (eSortItem)Convert.ToInt32(aValue[nIndex++]);
		if (aValue.Length > nIndex)
			m_Sort_Piece_HighLow = (eHighLow)Convert.ToInt32(aValue[nIndex++]);
		if (aValue.Length > nIndex)
			m_Sort_SoulStone = (eSortItem)Convert.ToInt32(aValue[nIndex++]);
		if (aValue.Length > nIndex)
			m_Sort_SoulStone_HighLow = (eHighLow)Convert.ToInt32(aValue[nIndex++]);
	}

	/// <summary>
	/// Clears the popup state without destroying anything. Show(false) calls it after starting the
	/// close animation. The sort settings themselves are left alone.
	/// </summary>
	public static void Release()
	{
		m_Root = null;
		m_bShow = false;
		// m_CurInven falls back to the unit inventory until the next Show sets it again.
		m_CurInven = eInven.eUnit;
		m_aSlot.Clear();
		m_LastClickMenu = null;
		m_fThreshold = 0f;
	}

	/// <summary>
	/// With bShow true it opens the popup for the given inventory. It instantiates the prefab,
	/// labels and wires one slot per available sort option, and centres the first slot. With false
	/// it animates the popup out and clears state, and the type argument is ignored.
	/// </summary>
	public static void Show(bool bShow, eInven type)
	{
		if (bShow)
		{
			m_bShow = true;
			m_CurInven = type;
			m_aSlot.Clear();

			// Loads the popup prefab from an asset bundle and parents it under the UI clipping
			// root.
			m_Root = ResourceMgr.Instantiate("UI", "InvenSort", eLoadType.AssetBundle);
			m_Root.transform.parent = UIMgr.UIClipping.transform;
			m_Root.transform.localScale = new Vector3(1f, 1f, 1f);
			UIMgr.AdjustUISize(m_Root);
			// The z of -20 places the popup in front of the UI at depth 0 under the same parent.
			m_Root.transform.localPosition = new Vector3(0f, 0f, -20f);

			// Both panels slide in from one screen height below over 0.3 s.
			UIMgr.seSlideFromBottom(m_Root.transform.Find("panel_clipping").gameObject, true, Screen.height, 0.3f, 0f);
			UIMgr.seSlideFromBottom(m_Root.transform.Find("scale").gameObject, true, Screen.height, 0.3f, 0f);

			// Number of sort options shown for each inventory. Inventories not listed keep 0,
			// which hides every slot. Pet unit-upgrade shows 9 options and other unit upgrades 11.
			int nMenuCount = 0;
			switch (m_CurInven)
			{
				case eInven.eUnit:
					nMenuCount = 11;
					break;
				case eInven.eItem:
					nMenuCount = 9;
					break;
				case eInven.eCard:
					nMenuCount = 4;
					break;
				case eInven.eUnitUpgrade:
					nMenuCount = (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet) ? 9 : 11;
					break;
				case eInven.ePiece:
					nMenuCount = 9;
					break;
				case eInven.eSoulStone:
					nMenuCount = 9;
					break;
			}

			// Children at or beyond nMenuCount are hidden and never enter m_aSlot, so the list
			// index of each added slot equals its child index.
			Transform sScale = m_Root.transform.Find("panel_clipping/scale");
			for (int nIndex = 0; nIndex < sScale.childCount; nIndex++)
			{
				if (nIndex >= nMenuCount)
				{
					sScale.GetChild(nIndex).gameObject.SetActive(false);
					continue;
				}

				GameObject sSlot = sScale.GetChild(nIndex).gameObject;

				// The slot index is cast straight to the inventory's sort enum for its label. Unit
				// upgrade uses unit labels even in pet mode. Values without a text case are
				// labelled "None".
				switch (m_CurInven)
				{
					case eInven.eUnit:
						SetSlotLabel(sSlot, GetString((eSortUnit)nIndex));
						break;
					case eInven.eItem:
						SetSlotLabel(sSlot, GetString((eSortItem)nIndex));
						break;
					case eInven.eCard:
						SetSlotLabel(sSlot, GetString((eSortCard)nIndex));
						break;
					case eInven.eUnitUpgrade:
						SetSlotLabel(sSlot, GetString((eSortUnit)nIndex));
						break;
					case eInven.ePiece:
						SetSlotLabel(sSlot, GetString((eSortItem)nIndex));
						break;
					case eInven.eSoulStone:
						SetSlotLabel(sSlot, GetString((eSortItem)nIndex));
						break;
				}

				// Stores the slot index in the click command, presumably so the click reaches
				// ClickMenu with that index.
				CpCmd sCmd = sSlot.GetComponent<CpCmd>();
				if (sCmd != null)
					sCmd.Value[0] = nIndex;

				// Every visible slot is expected to carry a CpDrag. The three callbacks make the
				// whole list scroll, whichever slot is dragged.
				CpDrag sDrag = sSlot.GetComponent<CpDrag>();
				sDrag.onDragStart = onDradStart;
				sDrag.onDraging = onDraging;
				sDrag.onDragFinished = onDragFinished;

				m_aSlot.Add(sSlot);
			}

			// Puts the first option at CENTER_Y and lays the others out below it right away, so
			// the menu opens with slot 0 selected without animation.
			if (m_aSlot.Count > 0)
			{
				m_CenterObject = m_aSlot[0];
				Vector3 vPos = m_CenterObject.transform.localPosition;
				vPos.y = CENTER_Y;
				m_CenterObject.transform.localPosition = vPos;
				UpdatePosition(m_CenterObject);
			}
		}
		else
		{
			// The popup root is destroyed 0.5 s later, after the 0.3 s slide out to two screen
			// heights. A second call with no root skips straight to Release.
			m_bShow = false;

			if (m_Root != null)
			{
				UIMgr.seSlideFromBottom(m_Root.transform.Find("panel_clipping").gameObject, false, Screen.height * 2f, 0.3f, 0f);
				UIMgr.seSlideFromBottom(m_Root.transform.Find("scale").gameObject, false, Screen.height * 2f, 0.3f, 0f);
				CpDestroy.Begin(m_Root, 0.5f);
			}

			Release();
		}
	}

	/// <summary>
	/// Sets a slot's "label" child text through Utility.SetTextWithFont and skips the slot when the
	/// child has no UILabel.
	/// </summary>
	private static void SetSlotLabel(GameObject aSlot, string aText)
	{
		UILabel sLabel = aSlot.transform.Find("label").GetComponent<UILabel>();
		if (sLabel != null)
			Utility.SetTextWithFont(sLabel, aText, true, true);
	}

	public static void UpdateUI()
	{
	}

	/// <summary>
	/// Stacks every slot vertically around centerObject, keeping its current y, then rescales all
	/// slots by their distance from CENTER_Y. It does nothing when centerObject is not in m_aSlot.
	/// </summary>
	public static void UpdatePosition(GameObject centerObject)
	{
		int nCenter = m_aSlot.IndexOf(centerObject);
		if (nCenter == -1)
			return;

		// Walks downward from the centre slot's lower edge. That edge is taken as half an unscaled
		// SLOT_HEIGHT even though the centre slot itself may be scaled. For example, with the
		// centre at -23.75 and the next slot at scale 1.0, fY starts at -63.75 and that slot is
		// placed at -103.75.
		float fY = m_aSlot[nCenter].transform.localPosition.y - SLOT_HEIGHT * 0.5f;
		for (int i = nCenter + 1; i < m_aSlot.Count; i++)
		{
			// Each slot's own current scale sets how much room it takes. Scales come from the
			// previous call's resize pass, so positions and sizes settle together over successive
			// frames.
			float fHalf = SLOT_HEIGHT * m_aSlot[i].transform.localScale.y * 0.5f;
			m_aSlot[i].transform.localPosition = new Vector3(m_aSlot[i].transform.localPosition.x, fY - fHalf, 0f);
			fY -= fHalf * 2f;
		}

		// Same walk upward, starting from the centre slot's upper edge.
		fY = m_aSlot[nCenter].transform.localPosition.y + SLOT_HEIGHT * 0.5f;
		for (int i = nCenter - 1; i >= 0; i--)
		{
			float fHalf = SLOT_HEIGHT * m_aSlot[i].transform.localScale.y * 0.5f;
			m_aSlot[i].transform.localPosition = new Vector3(m_aSlot[i].transform.localPosition.x, fY + fHalf, 0f);
			fY += fHalf * 2f;
		}

		// Scale runs linearly from 1.1 at CENTER_Y down to 1.0 at 30 units away or more. A slot 15
		// units off gets 0.1 - 0.05 + 1 = 1.05.
		for (int i = 0; i < m_aSlot.Count; i++)
		{
			float fDistance = Mathf.Abs(m_aSlot[i].transform.localPosition.y - CENTER_Y);
			if (fDistance > 30f)
				fDistance = 30f;

			float fScale = 0.1f - fDistance / 30f * 0.1f + 1f;
			m_aSlot[i].transform.localScale = new Vector3(fScale, fScale, fScale);
		}
	}

	/// <summary>
	/// Runs each frame while the popup is open. It springs m_CenterObject toward CENTER_Y, relays
	/// out the list around it, and snaps it into place once it is close enough.
	/// </summary>
	public static void Update()
	{
		if (!m_bShow)
			return;

		if (m_CenterObject == null)
			return;

		bool bArrived = false;
		Vector3 vTarget = m_CenterObject.transform.localPosition;
		vTarget.y = CENTER_Y;

		// The snap distance is fixed once per glide at 0.5% of the starting gap. A slot starting
		// 80 units away snaps within 0.4. A slot already on CENTER_Y gets 0, which still snaps
		// because the spring result equals the target.
		if (m_fThreshold == 0f)
			m_fThreshold = (vTarget - m_CenterObject.transform.localPosition).magnitude * 0.005f;

		// NGUI's SpringLerp moves the slot a frame-rate-independent fraction of the remaining gap,
		// with strength 8.
		Vector3 vPos = NGUIMath.SpringLerp(m_CenterObject.transform.localPosition, vTarget, 8f, Time.deltaTime);
		if (m_fThreshold >= Vector3.Magnitude(vPos - vTarget))
		{
			vPos = vTarget;
			bArrived = true;
		}

		m_CenterObject.transform.localPosition = vPos;
		UpdatePosition(m_CenterObject);

		// Ending the glide records the slot as the last centred menu, which arms ClickMenu, and
		// resets the threshold for the next glide.
		if (bArrived)
		{
			m_LastClickMenu = m_CenterObject;
			m_CenterObject = null;
			m_fThreshold = 0f;
		}
	}

	/// <summary>
	/// Clearing the glide target stops Update from fighting the user's drag.
	/// </summary>
	public static void onDradStart(CpDrag cpDrag)
	{
		m_CenterObject = null;
	}

	public static void onDraging(CpDrag cpDrag)
	{
		UpdatePosition(cpDrag.gameObject);
	}

	/// <summary>
	/// Picks the visible slot nearest CENTER_Y as the new glide target. Update then eases it
	/// exactly onto the centre. With equal distances the earlier slot wins, and with no visible
	/// slots the target stays null.
	/// </summary>
	public static void onDragFinished(CpDrag cpDrag)
	{
		float fNearest = float.MaxValue;
		for (int i = 0; i < m_aSlot.Count; i++)
		{
			if (!m_aSlot[i].activeInHierarchy)
				continue;

			float fDistance = Mathf.Abs(m_aSlot[i].transform.localPosition.y - CENTER_Y);
			if (fDistance < fNearest)
			{
				fNearest = fDistance;
				m_CenterObject = m_aSlot[i];
			}
		}
	}

	/// <summary>
	/// A click on any slot other than the one that last settled in the centre only scrolls it
	/// there. Clicking it again once it has arrived applies that sort and closes the popup. Indices
	/// outside the slot list are ignored.
	/// </summary>
	public static void ClickMenu(int nMenuIdx)
	{
		if (nMenuIdx < 0 || nMenuIdx >= m_aSlot.Count)
			return;

		if (m_LastClickMenu != m_aSlot[nMenuIdx])
		{
			m_CenterObject = m_aSlot[nMenuIdx];
			return;
		}

		// ProcSort runs before Show(false) because Show(false) calls Release, which resets
		// m_CurInven to eUnit.
		ProcSort(nMenuIdx);
		Show(false, m_CurInven);
	}

	/// <summary>
	/// Picking the sort that is already active flips its High/Low direction. Either way ProcSort
	/// then applies the value and the settings are saved.
	/// </summary>
	public static void ClickSortBtn(int nValue)
	{
		bool bSame = false;

		switch (m_CurInven)
		{
			case eInven.eUnit:
				bSame = ((int)m_Sort_Unit == nValue);
				break;
			case eInven.eItem:
				bSame = ((int)m_Sort_Item == nValue);
				break;
			case eInven.eCard:
				bSame = ((int)m_Sort_Card == nValue);
				break;
			case eInven.eUnitUpgrade:
				// In pet mode values 0 and 1 stand for the pet-upgrade date and grade keys kept in
				// m_Sort_Item. Any other value never counts as a repeat.
				if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
				{
					if (nValue == 0)
						bSame = (m_Sort_Item == eSortItem.PetUpgradeDate);
					else if (nValue == 1)
						bSame = (m_Sort_Item == eSortItem.PetUpgradeGrade);
				}
				else
				{
					bSame = ((int)m_Sort_Unit == nValue);
				}
				break;
			case eInven.ePiece:
				bSame = ((int)m_Sort_Piece == nValue);
				break;
			case eInven.eSoulStone:
				bSame = ((int)m_Sort_SoulStone == nValue);
				break;
		}

		// The toggle is passed the current inventory, so the m_CurInven it sets does not change.
		if (bSame)
			ToggleSortHighLow((int)m_CurInven);

		ProcSort(nValue);
		Save();
	}

	/// <summary>
	/// Stores nSortType as the key of the current inventory, then refreshes that inventory's screen
	/// if it is open. It does not sort the lists itself or save.
	/// </summary>
	public static void ProcSort(int nSortType)
	{
		switch (m_CurInven)
		{
			case eInven.eUnit:
				m_Sort_Unit = (eSortUnit)nSortType;
				break;
			case eInven.eItem:
				m_Sort_Item = (eSortItem)nSortType;
				break;
			case eInven.eCard:
				m_Sort_Card = (eSortCard)nSortType;
				break;
			case eInven.eUnitUpgrade:
				// Pet mode maps menu positions 0 to 2 onto three item keys. Other values leave
				// m_Sort_Item unchanged.
				if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
				{
					switch (nSortType)
					{
						case 0:
							m_Sort_Item = eSortItem.PetUpgradeDate;
							break;
						case 1:
							m_Sort_Item = eSortItem.PetUpgradeGrade;
							break;
						case 2:
							m_Sort_Item = eSortItem.Type;
							break;
					}
				}
				else
				{
					m_Sort_Unit = (eSortUnit)nSortType;
				}
				break;
			case eInven.ePiece:
				m_Sort_Piece = (eSortItem)nSortType;
				break;
			case eInven.eSoulStone:
				m_Sort_SoulStone = (eSortItem)nSortType;
				break;
		}

		// Screen refresh per inventory. Unit sorting refreshes the party screen, and the four
		// item-like inventories share the item inventory screen.
		switch (m_CurInven)
		{
			case eInven.eUnit:
				if (Party.IsShow())
					Party.m_CpUI_Party.UpdateUI();
				break;
			case eInven.eItem:
			case eInven.eCard:
			case eInven.ePiece:
			case eInven.eSoulStone:
				if (InvenItem.IsShow())
					InvenItem.m_CpUI_InvenItem.UpdateUI();
				break;
			case eInven.eUnitUpgrade:
				// For pets the selected material items are cleared before the list is rebuilt, so
				// the material info shows an empty selection.
				if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
				{
					if (UnitUpgrade.IsShow())
					{
						UnitUpgrade.m_MaterialItemList.Clear();
						UnitUpgrade.m_CpUI_UnitUpgrade.UpdateUI_MaterialUnitInfo();
						UnitUpgrade.ProcMakeInvenItem();
					}
				}
				else if (UnitUpgrade.IsShow())
				{
					UnitUpgrade.ProcMakeInvenUnit();
				}
				break;
		}
	}

	/// <summary>
	/// Returns the opposite direction. Any value other than High becomes High.
	/// </summary>
	private static eHighLow Toggle(eHighLow aValue)
	{
		return (aValue == eHighLow.High) ? eHighLow.Low : eHighLow.High;
	}

	/// <summary>
	/// Flips the direction of the given inventory and refreshes the matching screen. The argument
	/// also becomes m_CurInven.
	/// </summary>
	public static void ToggleSortHighLow(int nInven)
	{
		m_CurInven = (eInven)nInven;

		switch (m_CurInven)
		{
			case eInven.eUnit:
				m_Sort_Unit_HighLow = Toggle(m_Sort_Unit_HighLow);
				break;
			case eInven.eItem:
				m_Sort_Item_HighLow = Toggle(m_Sort_Item_HighLow);
				break;
			case eInven.eCard:
				m_Sort_Card_HighLow = Toggle(m_Sort_Card_HighLow);
				break;
			case eInven.eUnitUpgrade:
				if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
					m_Sort_Item_HighLow = Toggle(m_Sort_Item_HighLow);
				else
					m_Sort_Unit_HighLow = Toggle(m_Sort_Unit_HighLow);
				break;
			case eInven.ePiece:
				m_Sort_Piece_HighLow = Toggle(m_Sort_Piece_HighLow);
				break;
			case eInven.eSoulStone:
				m_Sort_SoulStone_HighLow = Toggle(m_Sort_SoulStone_HighLow);
				break;
		}

		// For units the first open screen wins: the item inventory, then the party screen, then
		// the unit inventory, which is given the current unit key.
		switch (m_CurInven)
		{
			case eInven.eUnit:
				if (InvenItem.IsShow())
					InvenItem.m_CpUI_InvenItem.UpdateUI();
				else if (Party.IsShow())
					Party.m_CpUI_Party.UpdateUI();
				else if (InvenUnit.m_CpUI_InvenUnit != null)
					CpUI_InvenUnit.Update_Sort(m_Sort_Unit);
				break;
			case eInven.eItem:
			case eInven.eCard:
			case eInven.ePiece:
				if (InvenItem.IsShow())
					InvenItem.m_CpUI_InvenItem.UpdateUI();
				break;
			case eInven.eUnitUpgrade:
				if (UnitUpgrade.IsShow())
					UnitUpgrade.m_CpUI_UnitUpgrade.UpdateUI();
				break;
		}
	}

	/// <summary>
	/// Toggles the direction for whatever the item screen's left panel shows. A request for eItem
	/// is always honoured. Any other request is redirected to card or unit when the left panel
	/// shows one of them, and is otherwise kept.
	/// </summary>
	public static void ToggleSortHighLowInven(int nInven)
	{
		eInven eTarget = (eInven)nInven;
		if (eTarget != eInven.eItem)
		{
			eInven eLeft = InvenItem.GetLeftUIState();
			if (eLeft == eInven.eCard || eLeft == eInven.eUnit)
				eTarget = eLeft;
		}

		ToggleSortHighLow((int)eTarget);
	}

	/// <summary>
	/// Sorts the user's list for an inventory with its stored key and direction. Pet unit-upgrade
	/// sorts with the item settings, and other unit upgrades with the unit settings.
	/// </summary>
	public static void Sort(eInven inven)
	{
		switch (inven)
		{
			case eInven.eUnit:
				Sort_Unit();
				break;
			case eInven.eItem:
				Sort_Item();
				break;
			case eInven.eCard:
				Sort_Card();
				break;
			case eInven.eUnitUpgrade:
				if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
					Sort_Item();
				else
					Sort_Unit();
				break;
			case eInven.ePiece:
				Sort_Piece();
				break;
			case eInven.eSoulStone:
				Sort_SoulStone();
				break;
		}
	}

	/// <summary>
	/// Builds the unit comparison from m_Sort_Unit and its direction. Attribute, Favorite, Slime
	/// and ExpSlime have a single order and ignore the direction. An unknown key falls back to
	/// newest first.
	/// </summary>
	public static void Sort_Unit()
	{
		bool bHigh = (m_Sort_Unit_HighLow == eHighLow.High);
		Comparison<CUnitInfo> sComparison;

		switch (m_Sort_Unit)
		{
			case eSortUnit.Date:
				sComparison = bHigh ? new Comparison<CUnitInfo>(Sort_Unit_Date_New) : Sort_Unit_Date_Old;
				break;
			case eSortUnit.Grade:
				sComparison = bHigh ? new Comparison<CUnitInfo>(Sort_Unit_Grade_High) : Sort_Unit_Grade_Low;
				break;
			case eSortUnit.Level:
				sComparison = bHigh ? new Comparison<CUnitInfo>(Sort_Unit_Level_High) : Sort_Unit_Level_Low;
				break;
			case eSortUnit.Atk:
				sComparison = bHigh ? new Comparison<CUnitInfo>(Sort_Unit_Atk_High) : Sort_Unit_Atk_Low;
				break;
			case eSortUnit.Def:
				sComparison = bHigh ? new Comparison<CUnitInfo>(Sort_Unit_Def_High) : Sort_Unit_Def_Low;
				break;
			case eSortUnit.Health:
				sComparison = bHigh ? new Comparison<CUnitInfo>(Sort_Unit_Health_High) : Sort_Unit_Health_Low;
				break;
			case eSortUnit.Party:
				sComparison = bHigh ? new Comparison<CUnitInfo>(Sort_Unit_Party_High) : Sort_Unit_Party_Low;
				break;
			case eSortUnit.Attribute:
				sComparison = Sort_Unit_Attribute;
				break;
			case eSortUnit.Favorite:
				sComparison = Sort_Unit_Favorite;
				break;
			case eSortUnit.Slime:
				sComparison = Sort_Unit_Slime;
				break;
			case eSortUnit.ExpSlime:
				sComparison = Sort_Unit_ExpSlime;
				break;
			default:
				sComparison = Sort_Unit_Date_New;
				break;
		}

		// The one comparison is applied to both the unit list and the pet list.
		User.SortUnit(sComparison);
		User.SortPet(sComparison);
	}

	/// <summary>
	/// Item counterpart of Sort_Unit. Item applies a single order whatever the direction. The
	/// pet-upgrade keys set by ProcSort are handled here, and unknown keys fall back to newest
	/// first.
	/// </summary>
	public static void Sort_Item()
	{
		bool bHigh = (m_Sort_Item_HighLow == eHighLow.High);
		Comparison<CItem> sComparison;

		switch (m_Sort_Item)
		{
			case eSortItem.Date:
				sComparison = bHigh ? new Comparison<CItem>(Sort_Item_Date_New) : Sort_Item_Date_Old;
				break;
			case eSortItem.Type:
				sComparison = bHigh ? new Comparison<CItem>(Sort_Item_Type_High) : Sort_Item_Type_Low;
				break;
			case eSortItem.Grade:
				sComparison = bHigh ? new Comparison<CItem>(Sort_Item_Grade_High) : Sort_Item_Grade_Low;
				break;
			case eSortItem.Atk:
				sComparison = bHigh ? new Comparison<CItem>(Sort_Item_Atk_High) : Sort_Item_Atk_Low;
				break;
			case eSortItem.Def:
				sComparison = bHigh ? new Comparison<CItem>(Sort_Item_Def_High) : Sort_Item_Def_Low;
				break;
			case eSortItem.Item:
				sComparison = Sort_Item_Select;
				break;
			case eSortItem.PetUpgradeDate:
				sComparison = bHigh ? new Comparison<CItem>(Sort_Item_PetUpgrade_Date_High) : Sort_Item_PetUpgrade_Date_Low;
				break;
			case eSortItem.PetUpgradeGrade:
				sComparison = bHigh ? new Comparison<CItem>(Sort_Item_PetUpgrade_Grade_High) : Sort_Item_PetUpgrade_Grade_Low;
				break;
			case eSortItem.Count:
				sComparison = bHigh ? new Comparison<CItem>(Sort_Item_Count_High) : Sort_Item_Count_Low;
				break;
			default:
				sComparison = Sort_Item_Date_New;
				break;
		}

		User.SortItem(sComparison);
	}

	/// <summary>
	/// Card sort with date, grade, attack and defence keys. Other values fall back to newest first.
	/// </summary>
	public static void Sort_Card()
	{
		bool bHigh = (m_Sort_Card_HighLow == eHighLow.High);
		Comparison<CCard> sComparison;

		switch (m_Sort_Card)
		{
			case eSortCard.Date:
				sComparison = bHigh ? new Comparison<CCard>(Sort_Card_Date_New) : Sort_Card_Date_Old;
				break;
			case eSortCard.Grade:
				sComparison = bHigh ? new Comparison<CCard>(Sort_Card_Grade_High) : Sort_Card_Grade_Low;
				break;
			case eSortCard.Atk:
				sComparison = bHigh ? new Comparison<CCard>(Sort_Card_Atk_High) : Sort_Card_Atk_Low;
				break;
			case eSortCard.Def:
				sComparison = bHigh ? new Comparison<CCard>(Sort_Card_Def_High) : Sort_Card_Def_Low;
				break;
			default:
				sComparison = Sort_Card_Date_New;
				break;
		}

		User.Card.Sort(sComparison);
	}

	/// <summary>
	/// Pieces support only date and count. Any other stored key behaves like newest first.
	/// </summary>
	public static void Sort_Piece()
	{
		bool bHigh = (m_Sort_Piece_HighLow == eHighLow.High);
		Comparison<CItem> sComparison;

		switch (m_Sort_Piece)
		{
			case eSortItem.Date:
				sComparison = bHigh ? new Comparison<CItem>(Sort_Item_Date_New) : Sort_Item_Date_Old;
				break;
			case eSortItem.Count:
				sComparison = bHigh ? new Comparison<CItem>(Sort_Item_Count_High) : Sort_Item_Count_Low;
				break;
			default:
				sComparison = Sort_Item_Date_New;
				break;
		}

		User.SortPiece(sComparison);
	}

	/// <summary>
	/// Soul stones support only date and grade. Any other key behaves like newest first.
	/// </summary>
	public static void Sort_SoulStone()
	{
		bool bHigh = (m_Sort_SoulStone_HighLow == eHighLow.High);
		Comparison<CItem> sComparison;

		switch (m_Sort_SoulStone)
		{
			case eSortItem.Date:
				sComparison = bHigh ? new Comparison<CItem>(Sort_Item_Date_New) : Sort_Item_Date_Old;
				break;
			case eSortItem.Grade:
				sComparison = bHigh ? new Comparison<CItem>(Sort_Item_Grade_High) : Sort_Item_Grade_Low;
				break;
			default:
				sComparison = Sort_Item_Date_New;
				break;
		}

		User.SortSoulStone(sComparison);
	}

	// Valid entries come first; returns true when validity alone decides the order.
	private static bool CompareValid(bool bLhsValid, bool bRhsValid, out int nResult)
	{
		// Two invalid entries also count as decided, with result 0, so callers never read data
		// from them. Only when both are valid does the caller go on to its own keys.
		nResult = 0;
		if (!bLhsValid && !bRhsValid)
			return true;

		if (bLhsValid && !bRhsValid)
		{
			nResult = -1;
			return true;
		}

		if (!bLhsValid && bRhsValid)
		{
			nResult = 1;
			return true;
		}

		return false;
	}

	#region Unit
	/// <summary>
	/// Final tiebreak for units: ascending wIdx, then the larger Serial first. It never returns 0
	/// for two valid units.
	/// </summary>
	public static int Sort_Unit_wIdx_Low(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.data.wIdx == rhs.data.wIdx)
			return lhs.data.Serial > rhs.data.Serial ? -1 : 1;

		return lhs.data.wIdx < rhs.data.wIdx ? -1 : 1;
	}

	/// <summary>
	/// Larger tDate first, with ties broken by Sort_Unit_wIdx_Low. Date_Old only reverses the tDate
	/// step and keeps the tiebreak.
	/// </summary>
	public static int Sort_Unit_Date_New(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.data.tDate == rhs.data.tDate)
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return lhs.data.tDate > rhs.data.tDate ? -1 : 1;
	}

	public static int Sort_Unit_Date_Old(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.data.tDate == rhs.data.tDate)
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return lhs.data.tDate < rhs.data.tDate ? -1 : 1;
	}

	/// <summary>
	/// Grade comes from the unit's table entry (tbl), not its instance data. Equal grades fall back
	/// to wIdx and Serial.
	/// </summary>
	public static int Sort_Unit_Grade_High(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.tbl.grade == rhs.tbl.grade)
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return lhs.tbl.grade > rhs.tbl.grade ? -1 : 1;
	}

	public static int Sort_Unit_Grade_Low(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.tbl.grade == rhs.tbl.grade)
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return lhs.tbl.grade < rhs.tbl.grade ? -1 : 1;
	}

	public static int Sort_Unit_Level_High(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.data.byLevel == rhs.data.byLevel)
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return lhs.data.byLevel > rhs.data.byLevel ? -1 : 1;
	}

	public static int Sort_Unit_Level_Low(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.data.byLevel == rhs.data.byLevel)
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return lhs.data.byLevel < rhs.data.byLevel ? -1 : 1;
	}

	/// <summary>
	/// Attack is recomputed through CUnit.Calc_AD on every comparison, up to four times per pair,
	/// so the order reflects current stats.
	/// </summary>
	public static int Sort_Unit_Atk_High(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (CUnit.Calc_AD(lhs) == CUnit.Calc_AD(rhs))
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return CUnit.Calc_AD(lhs) > CUnit.Calc_AD(rhs) ? -1 : 1;
	}

	public static int Sort_Unit_Atk_Low(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (CUnit.Calc_AD(lhs) == CUnit.Calc_AD(rhs))
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return CUnit.Calc_AD(lhs) < CUnit.Calc_AD(rhs) ? -1 : 1;
	}

	public static int Sort_Unit_Def_High(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (CUnit.Calc_ADDef(lhs) == CUnit.Calc_ADDef(rhs))
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return CUnit.Calc_ADDef(lhs) > CUnit.Calc_ADDef(rhs) ? -1 : 1;
	}

	public static int Sort_Unit_Def_Low(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (CUnit.Calc_ADDef(lhs) == CUnit.Calc_ADDef(rhs))
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return CUnit.Calc_ADDef(lhs) < CUnit.Calc_ADDef(rhs) ? -1 : 1;
	}

	public static int Sort_Unit_Health_High(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (CUnit.Calc_Health_Max(lhs) == CUnit.Calc_Health_Max(rhs))
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return CUnit.Calc_Health_Max(lhs) > CUnit.Calc_Health_Max(rhs) ? -1 : 1;
	}

	public static int Sort_Unit_Health_Low(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (CUnit.Calc_Health_Max(lhs) == CUnit.Calc_Health_Max(rhs))
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return CUnit.Calc_Health_Max(lhs) < CUnit.Calc_Health_Max(rhs) ? -1 : 1;
	}

	/// <summary>
	/// Same pattern on attack speed, computed by CUnit.Calc_AttackSpeed.
	/// </summary>
	public static int Sort_Unit_AtkSpeed_High(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (CUnit.Calc_AttackSpeed(lhs) == CUnit.Calc_AttackSpeed(rhs))
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return CUnit.Calc_AttackSpeed(lhs) > CUnit.Calc_AttackSpeed(rhs) ? -1 : 1;
	}

	public static int Sort_Unit_AtkSpeed_Low(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (CUnit.Calc_AttackSpeed(lhs) == CUnit.Calc_AttackSpeed(rhs))
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return CUnit.Calc_AttackSpeed(lhs) < CUnit.Calc_AttackSpeed(rhs) ? -1 : 1;
	}

	/// <summary>
	/// Ascending table attribute, then wIdx and Serial. Sort_Unit passes no direction to it.
	/// </summary>
	public static int Sort_Unit_Attribute(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.tbl.attribute == rhs.tbl.attribute)
			return Sort_Unit_wIdx_Low(lhs, rhs);

		return lhs.tbl.attribute < rhs.tbl.attribute ? -1 : 1;
	}

	/// <summary>
	/// Units with a nonzero bChoice come first, then wIdx and Serial.
	/// </summary>
	public static int Sort_Unit_Favorite(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.data.bChoice != 0 && rhs.data.bChoice == 0)
			return -1;
		if (lhs.data.bChoice == 0 && rhs.data.bChoice != 0)
			return 1;

		return Sort_Unit_wIdx_Low(lhs, rhs);
	}

	/// <summary>
	/// Matches the unit's base code against a fixed list of codes. Sort_Unit_Slime uses it to put
	/// those units first.
	/// </summary>
	private static bool IsSlime(CUnitInfo aUnit)
	{
		string sCode = aUnit.tbl.strBaseCode;
		return sCode == "FSlime00" || sCode == "TSlime00" || sCode == "WSlime00" || sCode == "MSlime00" || sCode == "ESlilme00";
	}

	/// <summary>
	/// Same check against a second list of base codes, used by Sort_Unit_ExpSlime.
	/// </summary>
	private static bool IsExpSlime(CUnitInfo aUnit)
	{
		string sCode = aUnit.tbl.strBaseCode;
		return sCode == "EventCh00" || sCode == "EventCh01" || sCode == "EventCh02" || sCode == "EventCh03";
	}

	/// <summary>
	/// Matching units come first, and within each group the order is higher grade, then attribute,
	/// then wIdx.
	/// </summary>
	public static int Sort_Unit_Slime(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		bool bLhs = IsSlime(lhs);
		bool bRhs = IsSlime(rhs);
		if (bLhs && !bRhs)
			return -1;
		if (!bLhs && bRhs)
			return 1;

		return Sort_Slime_Grade(lhs, rhs);
	}

	public static int Sort_Unit_ExpSlime(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		bool bLhs = IsExpSlime(lhs);
		bool bRhs = IsExpSlime(rhs);
		if (bLhs && !bRhs)
			return -1;
		if (!bLhs && bRhs)
			return 1;

		return Sort_Unit_wIdx_Low(lhs, rhs);
	}

	/// <summary>
	/// Higher grade first. Equal grades go through Sort_Unit_Attribute, which ends in the wIdx
	/// tiebreak.
	/// </summary>
	private static int Sort_Slime_Grade(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.tbl.grade == rhs.tbl.grade)
			return Sort_Unit_Attribute(lhs, rhs);

		return lhs.tbl.grade > rhs.tbl.grade ? -1 : 1;
	}

	/// <summary>
	/// Orders two units that are both in a party by party index, then slot within the party. It
	/// returns 0 when either is outside every party, which leaves the caller to tiebreak.
	/// </summary>
	private static int ComparePartySlot(CUnitInfo lhs, CUnitInfo rhs, int nLhsParty, int nRhsParty)
	{
		if (nLhsParty == -1 || nRhsParty == -1)
			return 0;

		int nLhsMember = GetPartyMemberIdx(lhs);
		int nRhsMember = GetPartyMemberIdx(rhs);

		if (nLhsParty < nRhsParty)
			return -1;
		if (nLhsParty > nRhsParty)
			return 1;
		if (nLhsMember < nRhsMember)
			return -1;
		if (nLhsMember > nRhsMember)
			return 1;

		return 0;
	}

	/// <summary>
	/// Party members before non-members, then by party and slot. Units in neither, or in the same
	/// slot, fall back to the high-grade order.
	/// </summary>
	public static int Sort_Unit_Party_High(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		int nLhsParty = GetPartyIdx(lhs);
		int nRhsParty = GetPartyIdx(rhs);
		if (nLhsParty != -1 && nRhsParty == -1)
			return -1;
		if (nLhsParty == -1 && nRhsParty != -1)
			return 1;

		nResult = ComparePartySlot(lhs, rhs, nLhsParty, nRhsParty);
		if (nResult != 0)
			return nResult;

		return Sort_Unit_Grade_High(lhs, rhs);
	}

	/// <summary>
	/// Non-members come first here, but members still follow in ascending party and slot order, and
	/// ties still use the high-grade comparison.
	/// </summary>
	public static int Sort_Unit_Party_Low(CUnitInfo lhs, CUnitInfo rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		int nLhsParty = GetPartyIdx(lhs);
		int nRhsParty = GetPartyIdx(rhs);
		if (nLhsParty == -1 && nRhsParty != -1)
			return -1;
		if (nLhsParty != -1 && nRhsParty == -1)
			return 1;

		nResult = ComparePartySlot(lhs, rhs, nLhsParty, nRhsParty);
		if (nResult != 0)
			return nResult;

		return Sort_Unit_Grade_High(lhs, rhs);
	}

	/// <summary>
	/// Scans only the first party set, User.aParty[0], at 5 parties of 6 slots, and returns the
	/// party holding the unit's Serial. It returns -1 for a null unit or no match. A unit listed
	/// twice reports its first position.
	/// </summary>
	public static int GetPartyIdx(CUnitInfo unit)
	{
		if (unit == null)
			return -1;

		for (int nParty = 0; nParty < 5; nParty++)
		{
			for (int nMember = 0; nMember < 6; nMember++)
			{
				if (User.aParty[0][nParty][nMember].serial == unit.data.Serial)
					return nParty;
			}
		}

		return -1;
	}

	/// <summary>
	/// Same scan as GetPartyIdx, returning the slot index (0 to 5) instead of the party.
	/// </summary>
	public static int GetPartyMemberIdx(CUnitInfo unit)
	{
		if (unit == null)
			return -1;

		for (int nParty = 0; nParty < 5; nParty++)
		{
			for (int nMember = 0; nMember < 6; nMember++)
			{
				if (User.aParty[0][nParty][nMember].serial == unit.data.Serial)
					return nMember;
			}
		}

		return -1;
	}
	#endregion

	#region Item
	/// <summary>
	/// Item tiebreak: ascending wIdx, then the larger Serial first.
	/// </summary>
	public static int Sort_Item_wIdx_Low(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.m_Data.wIdx == rhs.m_Data.wIdx)
			return lhs.m_Data.Serial > rhs.m_Data.Serial ? -1 : 1;

		return lhs.m_Data.wIdx < rhs.m_Data.wIdx ? -1 : 1;
	}

	/// <summary>
	/// Larger m_Data.tDate first, ties by wIdx and Serial. Most other item comparisons end here.
	/// </summary>
	public static int Sort_Item_Date_New(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.m_Data.tDate == rhs.m_Data.tDate)
			return Sort_Item_wIdx_Low(lhs, rhs);

		return lhs.m_Data.tDate > rhs.m_Data.tDate ? -1 : 1;
	}

	public static int Sort_Item_Date_Old(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.m_Data.tDate == rhs.m_Data.tDate)
			return Sort_Item_wIdx_Low(lhs, rhs);

		return lhs.m_Data.tDate < rhs.m_Data.tDate ? -1 : 1;
	}

	/// <summary>
	/// "High" here is ascending item type and "Low" is descending. Within a type, items run newest
	/// first.
	/// </summary>
	public static int Sort_Item_Type_High(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.m_Tbl.itemType == rhs.m_Tbl.itemType)
			return Sort_Item_Date_New(lhs, rhs);

		return lhs.m_Tbl.itemType < rhs.m_Tbl.itemType ? -1 : 1;
	}

	public static int Sort_Item_Type_Low(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.m_Tbl.itemType == rhs.m_Tbl.itemType)
			return Sort_Item_Date_New(lhs, rhs);

		return lhs.m_Tbl.itemType > rhs.m_Tbl.itemType ? -1 : 1;
	}

	/// <summary>
	/// Groups by ascending item type first, whatever the direction, and applies the direction only
	/// to nGrade inside a type. Ties go newest first.
	/// </summary>
	public static int Sort_Item_Grade_High(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.m_Tbl.itemType == rhs.m_Tbl.itemType)
		{
			if (lhs.m_Tbl.nGrade == rhs.m_Tbl.nGrade)
				return Sort_Item_Date_New(lhs, rhs);

			return lhs.m_Tbl.nGrade > rhs.m_Tbl.nGrade ? -1 : 1;
		}

		return lhs.m_Tbl.itemType < rhs.m_Tbl.itemType ? -1 : 1;
	}

	public static int Sort_Item_Grade_Low(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.m_Tbl.itemType == rhs.m_Tbl.itemType)
		{
			if (lhs.m_Tbl.nGrade == rhs.m_Tbl.nGrade)
				return Sort_Item_Date_New(lhs, rhs);

			return lhs.m_Tbl.nGrade < rhs.m_Tbl.nGrade ? -1 : 1;
		}

		return lhs.m_Tbl.itemType < rhs.m_Tbl.itemType ? -1 : 1;
	}

	// Sum of the base table effects (first three) of the given kind.
	private static float GetItemTableEffect(CItem aItem, eContEff aEffect)
	{
		// Only the three base table effects are read. For example, with effects AD 10, AD 5 and
		// another kind, asking for AD gives 15.
		float fSum = 0f;
		for (int i = 0; i < 3; i++)
		{
			if (aItem.m_Tbl.aEffect[i].eEffect == aEffect)
				fSum += aItem.m_Tbl.aEffect[i].fAddValue;
		}
		return fSum;
	}

	/// <summary>
	/// Compares summed table attack. Equal sums, including two items with no attack, fall back to
	/// newest first.
	/// </summary>
	public static int Sort_Item_Atk_High(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		float fLhs = GetItemTableEffect(lhs, eContEff.AD);
		float fRhs = GetItemTableEffect(rhs, eContEff.AD);
		if (fLhs == fRhs)
			return Sort_Item_Date_New(lhs, rhs);

		return fLhs > fRhs ? -1 : 1;
	}

	public static int Sort_Item_Atk_Low(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		float fLhs = GetItemTableEffect(lhs, eContEff.AD);
		float fRhs = GetItemTableEffect(rhs, eContEff.AD);
		if (fLhs == fRhs)
			return Sort_Item_Date_New(lhs, rhs);

		return fLhs < fRhs ? -1 : 1;
	}

	public static int Sort_Item_Def_High(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		float fLhs = GetItemTableEffect(lhs, eContEff.ADDef);
		float fRhs = GetItemTableEffect(rhs, eContEff.ADDef);
		if (fLhs == fRhs)
			return Sort_Item_Date_New(lhs, rhs);

		return fLhs > fRhs ? -1 : 1;
	}

	public static int Sort_Item_Def_Low(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		float fLhs = GetItemTableEffect(lhs, eContEff.ADDef);
		float fRhs = GetItemTableEffect(rhs, eContEff.ADDef);
		if (fLhs == fRhs)
			return Sort_Item_Date_New(lhs, rhs);

		return fLhs < fRhs ? -1 : 1;
	}

	/// <summary>
	/// Items with a table grade from 0 to 5 inclusive come first. Both groups are then ordered by
	/// Sort_Item_Grade.
	/// </summary>
	public static int Sort_Item_Select(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		bool bLhs = lhs.m_Tbl.nGrade >= 0 && lhs.m_Tbl.nGrade <= 5;
		bool bRhs = rhs.m_Tbl.nGrade >= 0 && rhs.m_Tbl.nGrade <= 5;
		if (bLhs && !bRhs)
			return -1;
		if (!bLhs && bRhs)
			return 1;

		return Sort_Item_Grade(lhs, rhs);
	}

	/// <summary>
	/// Matches the item's table code against three fixed codes treated as pet upgrade materials.
	/// </summary>
	private static bool IsPetUpgradeMaterial(CItem aItem)
	{
		string sCode = aItem.m_Tbl.code;
		return sCode == "ItemUp000" || sCode == "Item00008" || sCode == "Item00007";
	}

	// Pet upgrade materials come first; returns true when that alone decides the order.
	private static bool ComparePetUpgradeMaterial(CItem lhs, CItem rhs, out int nResult)
	{
		// Validity decides first, then material status. false means both items sit in the same
		// group.
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return true;

		bool bLhs = IsPetUpgradeMaterial(lhs);
		bool bRhs = IsPetUpgradeMaterial(rhs);
		if (bLhs && !bRhs)
		{
			nResult = -1;
			return true;
		}
		if (!bLhs && bRhs)
		{
			nResult = 1;
			return true;
		}

		return false;
	}

	/// <summary>
	/// Materials first, then the ordinary date or grade order. The four pet-upgrade comparisons
	/// differ only in that second step.
	/// </summary>
	public static int Sort_Item_PetUpgrade_Date_High(CItem lhs, CItem rhs)
	{
		int nResult;
		if (ComparePetUpgradeMaterial(lhs, rhs, out nResult))
			return nResult;

		return Sort_Item_Date_New(lhs, rhs);
	}

	public static int Sort_Item_PetUpgrade_Date_Low(CItem lhs, CItem rhs)
	{
		int nResult;
		if (ComparePetUpgradeMaterial(lhs, rhs, out nResult))
			return nResult;

		return Sort_Item_Date_Old(lhs, rhs);
	}

	public static int Sort_Item_PetUpgrade_Grade_High(CItem lhs, CItem rhs)
	{
		int nResult;
		if (ComparePetUpgradeMaterial(lhs, rhs, out nResult))
			return nResult;

		return Sort_Item_Grade_High(lhs, rhs);
	}

	public static int Sort_Item_PetUpgrade_Grade_Low(CItem lhs, CItem rhs)
	{
		int nResult;
		if (ComparePetUpgradeMaterial(lhs, rhs, out nResult))
			return nResult;

		return Sort_Item_Grade_Low(lhs, rhs);
	}

	/// <summary>
	/// An item whose type, cast to int, is above 3 is placed after the other, checking the left
	/// side first. Otherwise lower nGrade comes first, then newer.
	/// </summary>
	private static int Sort_Item_Grade(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if ((int)lhs.m_Tbl.itemType > 3)
			return 1;
		if ((int)rhs.m_Tbl.itemType > 3)
			return -1;

		if (lhs.m_Tbl.nGrade == rhs.m_Tbl.nGrade)
			return Sort_Item_Date_New(lhs, rhs);

		return lhs.m_Tbl.nGrade < rhs.m_Tbl.nGrade ? -1 : 1;
	}

	/// <summary>
	/// Larger stack count first, ties newest first. Count_Low reverses only the count step.
	/// </summary>
	public static int Sort_Item_Count_High(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.m_Data.nCount == rhs.m_Data.nCount)
			return Sort_Item_Date_New(lhs, rhs);

		return lhs.m_Data.nCount > rhs.m_Data.nCount ? -1 : 1;
	}

	public static int Sort_Item_Count_Low(CItem lhs, CItem rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.m_Data.nCount == rhs.m_Data.nCount)
			return Sort_Item_Date_New(lhs, rhs);

		return lhs.m_Data.nCount < rhs.m_Data.nCount ? -1 : 1;
	}
	#endregion

	#region Best equipment
	/// <summary>
	/// True only when the tooltip shows a unit that has table data. The class-based and equip
	/// checks depend on it.
	/// </summary>
	private static bool HasTooltipUnit()
	{
		return TooltipUnit.m_UnitInfo != null && TooltipUnit.m_UnitInfo.tbl != null;
	}

	// Higher best option value first; 0 when equal.
	private static int CompareBestOption(eContEff aEffect, CItem lhs, CItem rhs, bool bFlag)
	{
		// The bFlag argument is passed straight to User.GetBestItemOptValue. The class comparison
		// passes true and the gain-option sorts pass false.
		if (User.GetBestItemOptValue(aEffect, lhs, bFlag) > User.GetBestItemOptValue(aEffect, rhs, bFlag))
			return -1;
		if (User.GetBestItemOptValue(aEffect, lhs, bFlag) < User.GetBestItemOptValue(aEffect, rhs, bFlag))
			return 1;
		return 0;
	}

	// Option that matters most for the class of the unit shown in the tooltip.
	private static int CompareClassOption(CItem lhs, CItem rhs)
	{
		if (!HasTooltipUnit())
			return 0;

		// Attacker uses AD, Defencer Health_Max, Mage AP and Supporter AddHeal. Any other class,
		// or no tooltip unit, returns 0 so the next key decides.
		switch (TooltipUnit.m_UnitInfo.tbl.classType)
		{
			case eClassType.Attacker:
				return CompareBestOption(eContEff.AD, lhs, rhs, true);
			case eClassType.Defencer:
				return CompareBestOption(eContEff.Health_Max, lhs, rhs, true);
			case eClassType.Mage:
				return CompareBestOption(eContEff.AP, lhs, rhs, true);
			case eClassType.Supporter:
				return CompareBestOption(eContEff.AddHeal, lhs, rhs, true);
		}

		return 0;
	}

	// Items of the slot first, then those the tooltip unit can equip; 0 when undecided.
	private static int CompareSlotAndEquip(CItem lhs, CItem rhs, eItemType aSlot)
	{
		// Items of the requested slot type lead. Equip checks only apply between two items that
		// are both in the slot or both outside it.
		if (lhs.m_Tbl.itemType == aSlot && rhs.m_Tbl.itemType != aSlot)
			return -1;
		if (lhs.m_Tbl.itemType != aSlot && rhs.m_Tbl.itemType == aSlot)
			return 1;

		// Without a tooltip unit, equipability is skipped and 0 is returned.
		if (HasTooltipUnit())
		{
			bool bLhs = CUnitInfo.CanEquip(TooltipUnit.m_UnitInfo.tbl, lhs.m_Tbl);
			bool bRhs = CUnitInfo.CanEquip(TooltipUnit.m_UnitInfo.tbl, rhs.m_Tbl);
			if (bLhs && !bRhs)
				return -1;
			if (!bLhs && bRhs)
				return 1;
		}

		return 0;
	}

	/// <summary>
	/// Higher table grade first, or 0 when equal.
	/// </summary>
	private static int CompareGrade(CItem lhs, CItem rhs)
	{
		if (lhs.m_Tbl.nGrade > rhs.m_Tbl.nGrade)
			return -1;
		if (lhs.m_Tbl.nGrade < rhs.m_Tbl.nGrade)
			return 1;
		return 0;
	}

	/// <summary>
	/// Last tiebreak for best-equipment sorts: higher nValue, then higher byUpgrade, then newest.
	/// </summary>
	private static int CompareValueUpgradeDate(CItem lhs, CItem rhs)
	{
		if (lhs.m_Data.nValue > rhs.m_Data.nValue)
			return -1;
		if (lhs.m_Data.nValue < rhs.m_Data.nValue)
			return 1;
		if (lhs.m_Data.byUpgrade > rhs.m_Data.byUpgrade)
			return -1;
		if (lhs.m_Data.byUpgrade < rhs.m_Data.byUpgrade)
			return 1;

		return Sort_Item_Date_New(lhs, rhs);
	}

	// Grade first, then the option that suits the tooltip unit's class.
	private static int Sort_Item_Best_Std(CItem lhs, CItem rhs, eItemType aSlot)
	{
		// Order of keys: validity, slot and equipability, grade, the class option, then value,
		// upgrade and date.
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		nResult = CompareSlotAndEquip(lhs, rhs, aSlot);
		if (nResult != 0)
			return nResult;

		nResult = CompareGrade(lhs, rhs);
		if (nResult != 0)
			return nResult;

		nResult = CompareClassOption(lhs, rhs);
		if (nResult != 0)
			return nResult;

		return CompareValueUpgradeDate(lhs, rhs);
	}

	// The given gain option first, then grade.
	private static int Sort_Item_Best_Option(CItem lhs, CItem rhs, eItemType aSlot, eContEff aEffect)
	{
		// Same as Sort_Item_Best_Std except that the requested gain option replaces the class
		// option and comes before grade.
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		nResult = CompareSlotAndEquip(lhs, rhs, aSlot);
		if (nResult != 0)
			return nResult;

		nResult = CompareBestOption(aEffect, lhs, rhs, false);
		if (nResult != 0)
			return nResult;

		nResult = CompareGrade(lhs, rhs);
		if (nResult != 0)
			return nResult;

		return CompareValueUpgradeDate(lhs, rhs);
	}

	/// <summary>
	/// Fixed-slot wrappers for List.Sort. The four Std variants rank by grade, then class stat.
	/// </summary>
	public static int Sort_Item_BestWeapon_Std(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Std(lhs, rhs, eItemType.Weapon);
	}

	public static int Sort_Item_BestArmor_Std(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Std(lhs, rhs, eItemType.Armor);
	}

	public static int Sort_Item_BestNecklace_Std(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Std(lhs, rhs, eItemType.Necklace);
	}

	public static int Sort_Item_BestRing_Std(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Std(lhs, rhs, eItemType.Ring);
	}

	/// <summary>
	/// The gold, item and unit-exp variants below rank by that gain option before grade.
	/// </summary>
	public static int Sort_Item_BestWeapon_Gold(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Option(lhs, rhs, eItemType.Weapon, eContEff.GainGold);
	}

	public static int Sort_Item_BestArmor_Gold(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Option(lhs, rhs, eItemType.Armor, eContEff.GainGold);
	}

	public static int Sort_Item_BestNecklace_Gold(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Option(lhs, rhs, eItemType.Necklace, eContEff.GainGold);
	}

	public static int Sort_Item_BestRing_Gold(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Option(lhs, rhs, eItemType.Ring, eContEff.GainGold);
	}

	public static int Sort_Item_BestWeapon_Item(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Option(lhs, rhs, eItemType.Weapon, eContEff.GainItem);
	}

	public static int Sort_Item_BestArmor_Item(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Option(lhs, rhs, eItemType.Armor, eContEff.GainItem);
	}

	public static int Sort_Item_BestNecklace_Item(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Option(lhs, rhs, eItemType.Necklace, eContEff.GainItem);
	}

	public static int Sort_Item_BestRing_Item(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Option(lhs, rhs, eItemType.Ring, eContEff.GainItem);
	}

	public static int Sort_Item_BestWeapon_Exp(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Option(lhs, rhs, eItemType.Weapon, eContEff.GainUnitExp);
	}

	public static int Sort_Item_BestArmor_Exp(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Option(lhs, rhs, eItemType.Armor, eContEff.GainUnitExp);
	}

	public static int Sort_Item_BestNecklace_Exp(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Option(lhs, rhs, eItemType.Necklace, eContEff.GainUnitExp);
	}

	public static int Sort_Item_BestRing_Exp(CItem lhs, CItem rhs)
	{
		return Sort_Item_Best_Option(lhs, rhs, eItemType.Ring, eContEff.GainUnitExp);
	}
	#endregion

	#region Item option
	// Sum of the item's own options (four slots) of the given kind.
	private static float GetItemOption(CItem aItem, eContEff aEffect, bool bMulti)
	{
		// Reads the four rolled options of the item instance (m_aOption), not its table effects.
		float fSum = 0f;
		for (int i = 0; i < 4; i++)
		{
			if (aItem.m_aOption[i].eEffect == aEffect)
				fSum += bMulti ? aItem.m_aOption[i].fMultiValue : aItem.m_aOption[i].fAddValue;
		}
		return fSum;
	}

	/// <summary>
	/// Sums one option kind on both items and orders by bHigh. Unlike the Sort_ comparisons it
	/// returns 0 on equal sums with no tiebreak, so equal items may end in any order.
	/// </summary>
	private static int Get_Item_Option(CItem lhs, CItem rhs, eContEff aEffect, bool bMulti, bool bHigh)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		float fLhs = GetItemOption(lhs, aEffect, bMulti);
		float fRhs = GetItemOption(rhs, aEffect, bMulti);
		if (fLhs == fRhs)
			return 0;

		if (bHigh)
			return fLhs > fRhs ? -1 : 1;

		return fLhs < fRhs ? -1 : 1;
	}

	public static int Get_Item_Atk_High(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.AD, false, true);
	}

	public static int Get_Item_Atk_Low(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.AD, false, false);
	}

	public static int Get_Item_Ap_High(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.AP, false, true);
	}

	public static int Get_Item_Ap_Low(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.AP, false, false);
	}

	public static int Get_Item_Def_High(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.ADDef, false, true);
	}

	public static int Get_Item_Def_Low(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.ADDef, false, false);
	}

	public static int Get_Item_Reg_High(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.APReg, false, true);
	}

	public static int Get_Item_Reg_Low(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.APReg, false, false);
	}

	/// <summary>
	/// Attack speed is compared on its multiplier values. Every other Get_Item_ pair uses additive
	/// values.
	/// </summary>
	public static int Get_Item_AtkSpd_High(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.AttackSpeed, true, true);
	}

	public static int Get_Item_AtkSpd_Low(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.AttackSpeed, true, false);
	}

	public static int Get_Item_Hp_High(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.Health_Max, false, true);
	}

	public static int Get_Item_Hp_Low(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.Health_Max, false, false);
	}

	public static int Get_Item_HitRate_High(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.HitRate, false, true);
	}

	public static int Get_Item_HitRate_Low(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.HitRate, false, false);
	}

	public static int Get_Item_Dodge_High(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.DodgeRate, false, true);
	}

	public static int Get_Item_Dodge_Low(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.DodgeRate, false, false);
	}

	public static int Get_Item_Critical_High(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.CriticalRate, false, true);
	}

	public static int Get_Item_Critical_Low(CItem lhs, CItem rhs)
	{
		return Get_Item_Option(lhs, rhs, eContEff.CriticalRate, false, false);
	}
	#endregion

	#region Card
	/// <summary>
	/// Card tiebreak: ascending wIdx from the card data, then the larger Serial first.
	/// </summary>
	public static int Sort_Card_wIdx_Low(CCard lhs, CCard rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.m_Data.wIdx == rhs.m_Data.wIdx)
			return lhs.m_Data.Serial > rhs.m_Data.Serial ? -1 : 1;

		return lhs.m_Data.wIdx < rhs.m_Data.wIdx ? -1 : 1;
	}

	public static int Sort_Card_Date_New(CCard lhs, CCard rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.m_Data.tDate == rhs.m_Data.tDate)
			return Sort_Card_wIdx_Low(lhs, rhs);

		return lhs.m_Data.tDate > rhs.m_Data.tDate ? -1 : 1;
	}

	public static int Sort_Card_Date_Old(CCard lhs, CCard rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.m_Data.tDate == rhs.m_Data.tDate)
			return Sort_Card_wIdx_Low(lhs, rhs);

		return lhs.m_Data.tDate < rhs.m_Data.tDate ? -1 : 1;
	}

	/// <summary>
	/// Cards are ordered by grade, and within a grade by ascending table wIdx. Cards with the same
	/// table entry then run newest first.
	/// </summary>
	public static int Sort_Card_Grade_High(CCard lhs, CCard rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.m_Tbl.nGrade == rhs.m_Tbl.nGrade)
		{
			// Grade_Low keeps this ascending table-wIdx step and only reverses the grade order.
			if (lhs.m_Tbl.wIdx == rhs.m_Tbl.wIdx)
				return Sort_Card_Date_New(lhs, rhs);

			return lhs.m_Tbl.wIdx < rhs.m_Tbl.wIdx ? -1 : 1;
		}

		return lhs.m_Tbl.nGrade > rhs.m_Tbl.nGrade ? -1 : 1;
	}

	public static int Sort_Card_Grade_Low(CCard lhs, CCard rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		if (lhs.m_Tbl.nGrade == rhs.m_Tbl.nGrade)
		{
			if (lhs.m_Tbl.wIdx == rhs.m_Tbl.wIdx)
				return Sort_Card_Date_New(lhs, rhs);

			return lhs.m_Tbl.wIdx < rhs.m_Tbl.wIdx ? -1 : 1;
		}

		return lhs.m_Tbl.nGrade < rhs.m_Tbl.nGrade ? -1 : 1;
	}

	// Sum of the card table effects (first three) of the given kind.
	private static float GetCardTableEffect(CCard aCard, eContEff aEffect)
	{
		// Sums the first three table effects of the given kind, the card counterpart of
		// GetItemTableEffect.
		float fSum = 0f;
		for (int i = 0; i < 3; i++)
		{
			if (aCard.m_Tbl.aEffect[i].eEffect == aEffect)
				fSum += aCard.m_Tbl.aEffect[i].fAddValue;
		}
		return fSum;
	}

	/// <summary>
	/// Summed table attack, then newest first on equal sums. The defence pair uses ADDef the same
	/// way.
	/// </summary>
	public static int Sort_Card_Atk_High(CCard lhs, CCard rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		float fLhs = GetCardTableEffect(lhs, eContEff.AD);
		float fRhs = GetCardTableEffect(rhs, eContEff.AD);
		if (fLhs == fRhs)
			return Sort_Card_Date_New(lhs, rhs);

		return fLhs > fRhs ? -1 : 1;
	}

	public static int Sort_Card_Atk_Low(CCard lhs, CCard rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		float fLhs = GetCardTableEffect(lhs, eContEff.AD);
		float fRhs = GetCardTableEffect(rhs, eContEff.AD);
		if (fLhs == fRhs)
			return Sort_Card_Date_New(lhs, rhs);

		return fLhs < fRhs ? -1 : 1;
	}

	public static int Sort_Card_Def_High(CCard lhs, CCard rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		float fLhs = GetCardTableEffect(lhs, eContEff.ADDef);
		float fRhs = GetCardTableEffect(rhs, eContEff.ADDef);
		if (fLhs == fRhs)
			return Sort_Card_Date_New(lhs, rhs);

		return fLhs > fRhs ? -1 : 1;
	}

	public static int Sort_Card_Def_Low(CCard lhs, CCard rhs)
	{
		int nResult;
		if (CompareValid(lhs.IsValid(), rhs.IsValid(), out nResult))
			return nResult;

		float fLhs = GetCardTableEffect(lhs, eContEff.ADDef);
		float fRhs = GetCardTableEffect(rhs, eContEff.ADDef);
		if (fLhs == fRhs)
			return Sort_Card_Date_New(lhs, rhs);

		return fLhs < fRhs ? -1 : 1;
	}
	#endregion

	#region Menu text
	/// <summary>
	/// Menu label for a unit sort key, looked up through KW.Get. Keys without a case, including
	/// Party, Slime and ExpSlime, are labelled with the literal "None".
	/// </summary>
	public static string GetString(eSortUnit sort)
	{
		switch (sort)
		{
			case eSortUnit.Date:
				return KW.Get("STR_ARRAY_GETUNIT");
			case eSortUnit.Grade:
				return KW.Get("STR_ARRAY_GRADE");
			case eSortUnit.Level:
				return KW.Get("STR_ARRAY_LEVEL");
			case eSortUnit.Atk:
				return KW.Get("STR_ARRAY_HIGHATTACK");
			case eSortUnit.Def:
				return KW.Get("STR_ARRAY_HIGHDEFENCE");
			case eSortUnit.Health:
				return KW.Get("STR_ARRAY_HIGHHP");
			case eSortUnit.Attribute:
				return KW.Get("STR_ARRAY_ATTRIBUTE");
			case eSortUnit.Favorite:
				return KW.Get("STR_ARRAY_FAVOURITE");
			default:
				return "None";
		}
	}

	/// <summary>
	/// Item labels cover only Date, Type, Grade, Atk and Def. Other keys, such as Count or the
	/// pet-upgrade keys, show "None".
	/// </summary>
	public static string GetString(eSortItem sort)
	{
		switch (sort)
		{
			case eSortItem.Date:
				return KW.Get("STR_ARRAY_GETUNIT");
			case eSortItem.Type:
				return KW.Get("STR_ARRAY_TYPE");
			case eSortItem.Grade:
				return KW.Get("STR_ARRAY_GRADE");
			case eSortItem.Atk:
				return KW.Get("STR_ARRAY_HIGHATTACK");
			case eSortItem.Def:
				return KW.Get("STR_ARRAY_HIGHDEFENCE");
			default:
				return "None";
		}
	}

	/// <summary>
	/// Card labels for the four card keys. Any other value shows "None".
	/// </summary>
	public static string GetString(eSortCard sort)
	{
		switch (sort)
		{
			case eSortCard.Date:
				return KW.Get("STR_ARRAY_GETUNIT");
			case eSortCard.Grade:
				return KW.Get("STR_ARRAY_GRADE");
			case eSortCard.Atk:
				return KW.Get("STR_ARRAY_HIGHATTACK");
			case eSortCard.Def:
				return KW.Get("STR_ARRAY_HIGHDEFENCE");
			default:
				return "None";
		}
	}
	#endregion
}
