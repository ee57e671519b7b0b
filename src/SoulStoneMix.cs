/*
 * Collects up to three soul stones that share one table entry, shows the stone they make and the
 * mix cost, and sends a mix request. The server's answer removes the used stones, adds the new
 * one, and shows it as a reward. Serials live in m_aMaterialSoulStone, and the resolved items live
 * in m_aTempSoulStone. CalcResultSoulStone and SendSoulStoneMix refresh the resolved items, and
 * CalcSoulStoneMixCost reads them, so the cost is current only after one of those has run.
 */
using UnityEngine;
using NETWORK.Protocol;
using NETWORK;

public class SoulStoneMix
{
	/// <summary>
	/// Pairs a material table entry and count with a result table entry; Init resets all three.
	/// </summary>
	public struct RESULT_INFO
	{
		public CItemData materialTbl;
		public int nCnt;

		public CItemData resultTbl;

		private static CpUI_SoulStoneMix m_UI = null;
		
		public void Init()
		{
			materialTbl = null;
			nCnt = 0;
			
			resultTbl = null;
		}
	}
	
	private static CpUI_SoulStoneMix m_UI = null;

	public static long[] m_aMaterialSoulStone = new long[3];
	public static CItem[] m_aTempSoulStone = new CItem[3];
	public static CItemData m_ResultTbl = null;

	public static void Init()
	{
		m_ResultTbl = null;
		for(int i = 0; i < 3; ++i){
			m_aMaterialSoulStone[i] = 0;
			m_aTempSoulStone[i] = null;
		}
	}

	public static bool IsShow()
	{
		return CpUI_SoulStoneMix.IsShow();
	}

	/// <summary>
	/// Clears any previous selection before opening, so the screen always starts empty.
	/// </summary>
	public static void Show(bool bShow, int nSelectSlot = 6)
	{
		Init ();
		
		m_UI = CpUI_SoulStoneMix.Show(bShow, 0);
	}

	public static void ProcSelectSoulStoneInInvenItemPopUp(CItem soulStone)
	{
		if(soulStone == null || soulStone.IsValid() == false)
		{
			return;
		}
		
		if(m_UI == null)
		{
			return;
		}

		// A stone already selected is ignored, so each serial fills at most one slot.
		for(int i = 0; i < 3; ++i){
			if(m_aMaterialSoulStone[i] == soulStone.m_Data.Serial){
				return;
			}
		}

		if(m_aMaterialSoulStone[0] == 0){
			m_aMaterialSoulStone[0] = soulStone.m_Data.Serial;
		}else{
			CItem _firstItem = User.GetSoulStone(m_aMaterialSoulStone[0]);
			if(_firstItem == null || _firstItem.IsValid() == false){
				return;
			}

			// Later stones must share the first stone's table entry (compared by reference);
			// others are ignored. When all three slots are full, no slot changes, but the result
			// and screen still refresh.
			if(_firstItem.m_Tbl != soulStone.m_Tbl){
				return;
			}

			for(int i = 0; i < 3; ++i){
				if(m_aMaterialSoulStone[i] == 0){
					m_aMaterialSoulStone[i] = soulStone.m_Data.Serial;
					break;
				}
			}
		}

		CalcResultSoulStone();

		m_UI.UpdateUI ();
	}

	public static bool IsInSelectedSoulStones(long serial)
	{
		if(serial == 0)
		{
			return false;
		}

		for(int i = 0; i < 3; ++i)
		{
			if(m_aMaterialSoulStone[i] == serial)
			{
				return true;
			}
		}
		
		return false;
	}
		
	public static void ClickSoulStoneSlot(int nSlotIdx)
	{
		if(nSlotIdx < 0 || nSlotIdx >= 3)
		{
			return;
		}

		// Clears the slot and shifts later ones down, so [A,B,C] with slot 0 clicked becomes
		// [B,C,0].
		m_aMaterialSoulStone[nSlotIdx] = 0;

		for(int i = nSlotIdx; i < 3; ++i)
		{
			if(i + 1 >= 3 || i+1 >= m_aMaterialSoulStone.Length)
			{
				m_aMaterialSoulStone[i] = 0;
				break;
			}
			
			m_aMaterialSoulStone[i] = m_aMaterialSoulStone[i+1];
		}

		CalcResultSoulStone();
		
		if(m_UI != null)
		{
			m_UI.UpdateUI();
		}
	}

	public static void CalcResultSoulStone()
	{
		// 1. clear
		m_ResultTbl = null;

		// 2. set temp serialized item node
		for(int i = 0; i < 3; ++i){
			m_aTempSoulStone[i] = User.GetSoulStone(m_aMaterialSoulStone[i]);
			if(m_aTempSoulStone[i] == null || m_aTempSoulStone[i].m_Tbl == null){
				continue;
			}
            
			// The result comes from the first stone that resolves; all selected stones share a
			// table entry, so any of them would give the same makeCode.
			if(m_ResultTbl == null){
				m_ResultTbl = ItemTbl.GetData(m_aTempSoulStone[i].m_Tbl.makeCode);
			}
		}
	}

	public static int CalcSoulStoneMixCost()
	{
		int nCost = 0;
		
		for(int i = 0; i < 3; ++i){
			if(m_aTempSoulStone[i] == null || m_aTempSoulStone[i].IsValid() == false){
				continue;
			}

			// Adds a fixed price per stone grade; grades not listed add nothing. Three Rare stones
			// cost 3 × 1500 = 4500.
			switch((eGrade) m_aTempSoulStone[i].m_Tbl.nGrade)
			{
				case eGrade.Normal:
					nCost += 100;
				break;
				case eGrade.Magic:
					nCost += 500;
				break;
				case eGrade.Rare:
					nCost += 1500;
				break;
				case eGrade.Master:
					nCost += 5000;
				break;
				case eGrade.Unique:
					nCost += 10000;
				break;
				case eGrade.Legend:
					nCost += 20000;
				break;
			}
		}

		return nCost;
	}

	public static void SendSoulStoneMix()
	{

		// A mix needs all three slots filled with valid stones. This loop also refreshes the
		// resolved items that the cost below reads.
		for(int i = 0; i < 3; ++i)
		{
			m_aTempSoulStone[i] = User.GetSoulStone(m_aMaterialSoulStone[i]);
			if(m_aTempSoulStone[i] == null || m_aTempSoulStone[i].IsValid() == false)
			{
				MsgBox.Open (eMsgBoxType.OneButton, KW.Get ("STR_SOUL_STONE_03"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
				
				return;
			}
		}

		int nMixCost = CalcSoulStoneMixCost();

		if(User.data.nMoney < nMixCost)
		{
			MsgBox.Open (eMsgBoxType.OneButton, KW.Get ("STR_SOUL_STONE_04"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
			
			return;
		}

		CpDebug.Log("SendCardMix");
		
		SoundMgr.PlayUIEffectSound ("CardMix_Select", 0.0f, 1.0f, -1.0f, eLoadType.AssetBundle);
		
		SOUL_STONE_MIX_REQ_C_TO_S send = new SOUL_STONE_MIX_REQ_C_TO_S(true);
		
		for(int i = 0; i < 3; ++i)
		{
			send.aSoulStoneSerial[i] = m_aMaterialSoulStone[i];
		}

		Net.Send(LINE.GAME, MSGT.USER, (short)SAT.SOUL_STONE_MIX_REQ_C_TO_S, send);
	}
	
	public static void RecvSoulStoneMix(ref SOUL_STONE_MIX_RES_S_TO_C recv)
	{
		User.data.nMoney = recv.nMoney;

		CpUI_TrayUserInfo.UpdateUI_UserInfo();

		// soul stone remove
		for(int i = 0; i < 3; ++i){
			if(recv.aRemoveSoulStone[i] == 0){
				continue;
			}

			CItem temp = User.GetSoulStone(recv.aRemoveSoulStone[i]);
			if(temp != null){
				temp.Init();
			}
		}

		// soul stone make
		if(recv.ResultSoulStone.wIdx != 0){
			User.AddSoulStone(new ITEM_DATA(recv.ResultSoulStone), true);
		}

		Init();

		if(m_UI != null)
		{
			m_UI.UpdateUI();
		}

        InvenItem.Show(true, (int)InvenItem.eUISubState.SoulStone, 0, false);
        // Show runs Init again and reopens the mix screen beside the inventory popup, so the popup
        // list drops the used stones.
        if( CpUI_InvenItemPopUp.IsShow() )
        {
            Show(true);

            CpUI_InvenItemPopUp.UpdateUI_ItemList(false);
        }

		// The reward popup reads the new stone's data and table entry from these Store fields.
		Store.m_ItemData = new ITEM_DATA(recv.ResultSoulStone);
		Store.m_ItemTbl = ItemTbl.GetData(recv.ResultSoulStone.wIdx);
		CpUI_Store_Reward.Show(true, eRewardType.Item);
	}
}
