/*
 * Manages a card combination of up to three material cards, chosen by serial, from selection
 * through preview, cost check, the server request and the applied result. Show clears all state
 * and opens the UI. Picking a card fills the first empty slot, and clicking a slot removes it and
 * shifts the rest left; both then rebuild the preview through CalcResultCard. SendCardMix checks
 * the materials and money before sending. RecvCardMix applies the server's money, removed cards
 * and result card, then resets the selection.
 */
using UnityEngine;
using NETWORK;
using NETWORK.Protocol;

public class CardMix
{
	/// <summary>
	/// One preview entry: a distinct material table, how many selected cards share it, and the
	/// table found through its makeCode.
	/// </summary>
	public struct RESULT_INFO
	{
		public CItemData materialTbl;
		public int			nCnt;
		public CItemData	resultTbl;

		public void Init()
		{
			materialTbl = null;
			nCnt = 0;
			resultTbl = null;
		}
	}
	/// <summary>
	/// Set by Show; the handlers check it before refreshing.
	/// </summary>
	static CpUI_CardMix m_UI = null;
	/// <summary>
	/// Serial 0 marks an empty slot, and ClickCardSlot keeps the filled slots packed at the front.
	/// </summary>
	public static long[]		m_aMaterialCard = new long[3];
	/// <summary>
	/// CalcCardMixCost reads this cache, so the cost reflects the last CalcResultCard or
	/// SendCardMix.
	/// </summary>
	public static CCard[]	m_aTempCard = new CCard[3];

	public static RESULT_INFO[] m_aResultInfo = new RESULT_INFO[3];

	public static void Init()
	{
		for(int i = 0; i < 3; ++i)
		{
			m_aMaterialCard[i] = 0;
			m_aTempCard[i] = null;
			m_aResultInfo[i].Init();
		}
	}

	public static bool IsShow()
	{
		return CpUI_CardMix.IsShow();
	}

	public static void Show(bool bShow, int nSelectSlot = 6)
	{
		// Selections are cleared on every call, including when hiding.
		Init();

		m_UI = CpUI_CardMix.Show(bShow, 0);
	}

	public static void ProcSelectCardInInvenCardPopUp(CCard card)
	{
		if(card == null)
			return;

		if(m_UI == null)
			return;

		// A card that is already selected is ignored.
		for(int i = 0; i < 3; ++i)
		{
			if(m_aMaterialCard[i] == card.m_Data.Serial)
				return;
		}

		// When all three slots are full, nothing is added, but the preview and UI still refresh.
		for(int i = 0; i < 3; ++i)
		{
			if(m_aMaterialCard[i] == 0)
			{
				m_aMaterialCard[i] = card.m_Data.Serial;
				break;
			}
		}

		CalcResultCard();

		m_UI.UpdateUI();
	}

	public static bool IsInSelectedCards(long serial)
	{
		if(serial == 0)
			return false;

		for(int i = 0; i < 3; ++i)
		{
			if(m_aMaterialCard[i] == serial)
				return true;
		}

		return false;
	}

	public static void ClickCardSlot(int nSlotIdx)
	{
		if(nSlotIdx < 0 || nSlotIdx >= 3)
			return;

		m_aMaterialCard[nSlotIdx] = 0;
		// Each later serial moves one slot left, so clicking slot 0 of [A,B,C] gives [B,C,0].
		for(int i = nSlotIdx; i < 3; ++i)
		{
			if(i+1 >= 3 ||
				i+1 >= m_aMaterialCard.Length)
			{
				m_aMaterialCard[i] = 0;
				break;
			}

			m_aMaterialCard[i] = m_aMaterialCard[i+1];
		}

		CalcResultCard();

		if(m_UI != null)
			m_UI.UpdateUI();
	}

	public static void CalcResultCard()
	{
		for(int i = 0; i < 3; ++i)
		{
			m_aResultInfo[i].Init();
		}

		for(int j = 0; j < 3; ++j)
		{
			// Slots whose card or table cannot be resolved are skipped.
			m_aTempCard[j] = User.GetCard(m_aMaterialCard[j]);
			if(m_aTempCard[j] == null || m_aTempCard[j].m_Tbl == null)
				continue;

			bool bIsInserted = false;
			// Cards sharing a wIdx are counted in one entry, so two copies of X and one Y give
			// {X,2} and {Y,1}.
			for(int i = 0; i < 3; ++i)
			{
				if(m_aResultInfo[i].materialTbl != null &&
					m_aResultInfo[i].materialTbl.wIdx == m_aTempCard[j].m_Tbl.wIdx)
				{
					bIsInserted = true;
					m_aResultInfo[i].nCnt++;
					break;
				}
			}

			if(bIsInserted == false)
			{
				for(int i = 0; i < 3; ++i)
				{
					if(m_aResultInfo[i].materialTbl != null)
						continue;

					m_aResultInfo[i].materialTbl = m_aTempCard[j].m_Tbl;
					m_aResultInfo[i].resultTbl = ItemTbl.GetData(m_aTempCard[j].m_Tbl.makeCode);
					m_aResultInfo[i].nCnt++;
					break;
				}
			}
		}
	}

	public static int CalcCardMixCost()
	{
		int nReturn = 0;
		for(int i = 0; i < 3; ++i)
		{
			if(m_aTempCard[i] == null || !m_aTempCard[i].IsValid())
				continue;

			// Grades that are not listed add nothing; Normal, Rare and Legend together cost
			// 100+1500+20000 = 21600.
			switch((eGrade)m_aTempCard[i].m_Tbl.nGrade)
			{
			case eGrade.Normal:
				nReturn += 100; break;
			case eGrade.Magic:
				nReturn += 500; break;
			case eGrade.Rare:
				nReturn += 1500; break;
			case eGrade.Master:
				nReturn += 5000; break;
			case eGrade.Unique:
				nReturn += 10000; break;
			case eGrade.Legend:
				nReturn += 20000; break;
			}
		}
		return nReturn;
	}

	public static void SendCardMix()
	{
		// 모든 재료 카드가 유효한지 확인
		for(int i = 0; i < 3; ++i)
		{
			// The cache is refreshed here so the cost check uses current cards, and any slot that
			// cannot be resolved stops the send.
			m_aTempCard[i] = User.GetCard(m_aMaterialCard[i]);
			if(m_aTempCard[i] == null || !m_aTempCard[i].IsValid())
			{
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_CARDMIX_01"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				return;
			}
		}

		int nCost = CalcCardMixCost();
		if(User.data.nMoney < nCost)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_24"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return;
		}

		CpDebug.Log("SendCardMix");

		SoundMgr.PlayUIEffectSound("CardMix_Select");

		NETWORK.Protocol.CARD_MIX_REQ_C_TO_S send = new NETWORK.Protocol.CARD_MIX_REQ_C_TO_S(true);
		for(int i = 0; i < 3; ++i)
		{
			send.aCardSerial[i] = m_aMaterialCard[i];
		}

		Net.Send(LINE.GAME, MSGT.USER, 117, send);
	}

	public static void RecvCardMix(ref CARD_MIX_RES_S_TO_C recv)
	{
		// The local money is replaced by the value the server reports.
		User.data.nMoney = recv.nMoney;
		CpUI_TrayUserInfo.UpdateUI_UserInfo();

		// 재료로 사용된 카드 지우기
		for(int i = 0; i <  3; ++i)
		{
			// Zero entries mean there is no card to remove.
			if(recv.aRemoveCard[i] == 0)
				continue;

			CCard card = User.GetCard(recv.aRemoveCard[i]);
			if(card != null)
				card.Init();
		}

		// 합성된 카드
		if(recv.ResultCard.wIdx != 0)
			User.AddCard(new CARD_DATA(recv.ResultCard), true);

		Init();

		if(m_UI != null)
			m_UI.UpdateUI();

		InvenItem.Show(true, 1, 0, false);

		// Reopening the mix UI resets it once more, leaving it empty beside the refreshed card
		// list.
		if(CpUI_InvenCardPopUp.IsShow())
		{
			Show(true, 6);
			CpUI_InvenCardPopUp.UpdateUI_CardList(false);
		}

		// The reward popup reads the result card through these Store fields.
		Store.m_CardData = new CARD_DATA(recv.ResultCard);
		Store.m_CardTbl = ItemTbl.GetData(recv.ResultCard.wIdx);
		CpUI_Store_Reward.Show(true, eRewardType.Card);
	}
}
