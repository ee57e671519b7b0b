/*
 * Holds one card as its raw CARD_DATA, four decoded option effects and an item table row, and
 * IsValid counts a card as usable only when that row is set. Copy and Swarp move all three parts
 * between cards. UpdateCard rebuilds the option effects from the raw option type and value pairs,
 * and Init clears everything.
 */
using System;
using NETWORK;
using NETWORK.Protocol;


public class CCard
{
	public CARD_DATA m_Data;

	public CONT_EFFECT[] m_aOption;

	public CItemData m_Tbl;

	public CCard()
	{
		m_Data = new CARD_DATA(true);
		// Exactly four option slots exist; Init, UpdateCard and Copy all assume indices 0 to 3, so
		// the array size must match them.
		m_aOption = new CONT_EFFECT[4];
		m_aOption[0] = new CONT_EFFECT();
		m_aOption[1] = new CONT_EFFECT();
		m_aOption[2] = new CONT_EFFECT();
		m_aOption[3] = new CONT_EFFECT();

		Init();
	}

	public CCard(CCard card)
	{
		m_Data = new CARD_DATA(true);
		m_aOption = new CONT_EFFECT[4];
		m_aOption[0] = new CONT_EFFECT();
		m_aOption[1] = new CONT_EFFECT();
		m_aOption[2] = new CONT_EFFECT();
		m_aOption[3] = new CONT_EFFECT();
		
		Init();

		// Init runs before Copy, so a null source still leaves a fully cleared card, because Copy
		// returns false without touching any field.
		Copy(card);
	}

	//====================================
	// Func
	//====================================
	public bool Copy(CCard card)
	{
		if (card == null)
		{
			return false;
		}

		m_Data.Copy(card.m_Data);
		// Copies the option values (CONT_EFFECT is a struct), so each card keeps its own.
		m_aOption[0] = card.m_aOption[0];
		m_aOption[1] = card.m_aOption[1];
		m_aOption[2] = card.m_aOption[2];
		m_aOption[3] = card.m_aOption[3]; 
		m_Tbl = card.m_Tbl;
		return true;
	}

	//====================================
	// Func
	//====================================
	public void Init()
	{
		// The serial read here belongs to the data about to be discarded, so the key must be
		// removed before m_Data is replaced.
		DB.Delete_NewKey(m_Data.Serial.ToString());

		m_Data = new CARD_DATA(true);
		for (int i = 0; i < 4; ++i)
		{
			m_aOption[i].Init();
		}
		m_Tbl = null;
	}

	//====================================
	// Func
	//====================================
	public bool IsValid()
	{
		if (m_Tbl == null)
		{
			return false;
		}

		return true;
	}

	//====================================
	// Func
	//====================================
	public bool Swarp(CCard card)
	{
		if (card == null)
		{
			return false;
		}

		// The snapshot keeps this card's values, because the first Copy overwrites them before
		// they can reach card.
		CCard temp = new CCard(this);
		Copy(card);
		card.Copy(temp);
		return true;
	}
	//====================================
	// Func
	//====================================

	public void UpdateCard()
	{ 
		for (int i = 0; i < 4; ++i)
		{
			m_aOption[i].Init();
			// Each slot is reset before conversion, so its effect depends only on aOptionType[i]
			// and aOptionValue[i] and never on an earlier value.
			CItem.ConvertOptionEffToContEff((eOptionEff)m_Data.aOptionType[i], m_Data.aOptionValue[i], ref m_aOption[i]);
		}
	}



	//====================================
	// Func
	//====================================
	public static int CalcUnEquipCardCost(int nGrade)
	{
		// Grades 0 to 5 map to fixed costs that double from grade 1 upward; for example, grade 3
		// gives 100000. Any other grade leaves nCost at 0.
		int nCost = 0;
		switch (nGrade)
		{
			case 0: nCost = 5000; break;
			case 1:	nCost = 25000; break;
			case 2:	nCost = 50000; break;
			case 3: nCost = 100000; break;
			case 4:	nCost = 200000; break;
			case 5:	nCost = 400000; break;
		}
		return nCost;
	}
}
