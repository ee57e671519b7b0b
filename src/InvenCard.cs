/*
 * Drives the card inventory view by counting valid cards against the slot capacity, sorting, and
 * showing one UI slot per card index. UpdateUI sets the count label and then calls
 * UpdateUI_Card(sort), which sorts, hides every slot and refreshes each index. Slot i displays
 * User.Card[i], so the slots and the card list are matched by index after sorting. ProcAddSlot
 * only opens a confirmation while no message box is showing; otherwise it adds capacity and saves.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NETWORK;
using NETWORK.Protocol;

public class InvenCard
{
	/// <summary>
	/// A slot index of -1 after Init means no slot is set.
	/// </summary>
	public struct sTargetItemInfo
	{
		public CItem	item;
		public int		nCardSlotIdx;

		public void Init()
		{
			item = null;
			nCardSlotIdx = -1;
		}
	}

	public static CpGridCard m_GridCard;
	public static sTargetItemInfo TargetItem;

	static UILabel	m_SlotCnt;

	static List<CpUI_CardSlot> m_aSlot = new List<CpUI_CardSlot>();

	public static void UpdateUI()
	{
		int nCardCnt = 0;
		// Only valid cards are counted, so 7 valid cards with a capacity of 20 show "7 / 20".
		foreach(CCard m_CardItem in User.Card)
		{
			if(m_CardItem.IsValid())
				nCardCnt++;
		}

		Utility.SetTextWithFont(m_SlotCnt, nCardCnt.ToString() + " / " + User.data.byCardSlotCnt.ToString(), true, true);

		UpdateUI_Card(InvenSort.m_Sort_Card);
	}

	public static void UpdateUI_Card(eSortCard sort)
	{
		// The sort is stored before sorting so that UpdateUI can reuse it on later refreshes.
		InvenSort.m_Sort_Card = sort;
		InvenSort.Sort(eInven.eCard);
		// 장착 카드 UI 처리
		for(int i = 0; i < m_aSlot.Count; ++i)
		{
			// Every slot is hidden first, and then only slots holding valid cards are shown again.
			if(m_aSlot[i].gameObject != null)
				m_aSlot[i].gameObject.SetActive(false);
		}

		for(int i = 0; i < m_aSlot.Count; ++i)
		{
			UpdateUI_Card(i);
		}
	}

	public static void UpdateUI_Card(int nIdx)
	{
		if(nIdx >= m_aSlot.Count)
			return;

		if(m_aSlot[nIdx].gameObject == null)
			return;

		// User.Card must have an entry for each slot index.
		if(!User.Card[nIdx].IsValid())
		{
			m_aSlot[nIdx].gameObject.SetActive(false);
			return;
		}

		m_aSlot[nIdx].gameObject.SetActive(true);
		m_aSlot[nIdx].m_grade.gameObject.SetActive(true);
		m_aSlot[nIdx].m_select.gameObject.SetActive(false);

		m_aSlot[nIdx].UpdateData(User.Card[nIdx].m_Tbl);
	}

	public static void onDragStart(CpDrag cpDrag)
	{
	}

	public static void onDraging(CpDrag cpDrag)
	{
	}

	public static void onDragFinished(CpDrag cpDrag)
	{
		CpDebug.Log(cpDrag.m_vecLast);

		// Keeps the smallest absolute x position among the active slots.
		float f = float.MaxValue;
		for (int i=0; i<m_aSlot.Count; ++i) {
			if(!m_aSlot[i].gameObject.activeInHierarchy)
				continue;

			float f0 = Mathf.Abs(m_aSlot[i].gameObject.transform.position.x);
			if ( f0 < f ) {
				f = f0;
			}
		}

	}

	public static void ClickCardSlot(int nIdx)
	{
		if(nIdx < 0 || nIdx >= m_aSlot.Count)
			return;

		// The grid scrolls so that the clicked slot is centered.
		m_GridCard.Recenter(m_aSlot[nIdx].gameObject);
	}

	public static void ProcEquipCard()
	{
	}

	public static void SendEquipCard()
	{
	}

	public static void ProcAddSlot()
	{
		if(!MsgBox.bShow)
		{
			MsgBox.Open(eMsgBoxType.TwoButtonWithImg, KW.Get("STR_ADDCARDSLOT2"), "default", eCmd.InvenCard_AddSlot, eCmd.CloseMsgBox, KW.Get("STR_GOBUY"));
			return;
		}

		// Capacity grows by five and is capped at 100, so 98 becomes 100.
		User.data.byCardSlotCnt += 5;
		if(User.data.byCardSlotCnt > 100)
			User.data.byCardSlotCnt = 100;

		UpdateUI();
		// The new capacity is saved after the UI is refreshed.
		DB.Save();
	}
}
