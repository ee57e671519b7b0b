/*
 * Keeps the static state of the item crafting screen and runs the make request and its reply. The
 * screen fills m_BaseItemTbl, m_ItemMakeTbl and the serial fields. ProcSendItemMake(int) stores
 * the chosen result index, checks CanMakeItem, and opens a confirm box carrying
 * eCmd.ProcSendItemMake; the parameterless ProcSendItemMake then calls SendItemMake, which packs
 * the serials into the request. RecvItemMake applies the server reply to the user's money and
 * inventory. Init must run before any send, because it allocates m_aMaterialSerial.
 */
using UnityEngine;
using System.Collections.Generic;
using NETWORK.Protocol;
using NETWORK;

public class ItemMake
{
	/// <summary>
	/// One distinct item requirement: the table row, and the total count needed across the base
	/// item and all material slots.
	/// </summary>
	public class CMaterialInfo
	{
		public CItemData tbl = null;
		public int nCnt = 0;
	}

	/// <summary>
	/// Make List Slot
	/// </summary>
	public struct sResult
	{
		public GameObject root;
		public UISprite icon;
		public UISprite grade;
		public UILabel name;
		
		public GameObject gradeMark_0;
		public GameObject gradeMark_1;
		public GameObject gradeMark_2;
		public GameObject gradeMark_3;
	}

	public const int MATERIAL_CNT = 4;
	
	static public CItemData m_BaseItemTbl = null;
	static public CItemMakeData m_ItemMakeTbl;
	
	static public int m_nResultItemIdx;
	static public long m_BaseItemSerial;
	/// <summary>
	/// Indexed as [result index 0..1, material slot 0..3]. It stays null until Init runs.
	/// </summary>
	static public long [,] m_aMaterialSerial;
	
	
	public static CpUI_ItemMake m_CpUI_ItemMake;
	
	public static void Init()
	{
		m_aMaterialSerial = new long [2, MATERIAL_CNT];
	}
	
	public static void Show(bool bShow, int nSubState = 0, bool bDestroyImmediately = false)
	{
		m_CpUI_ItemMake = CpUI_ItemMake.Show(bShow, nSubState, bDestroyImmediately);
	}
	
	public static void UpdateUI()
	{
		// update ui
		CpUI_ItemMake.UpdateMake();
	}

	public static void SendItemMake()
	{
		if(m_BaseItemTbl == null || m_ItemMakeTbl == null)
		{
			return;
		}

		// Only result indexes 0 and 1 are accepted, matching the first dimension of
		// m_aMaterialSerial.
		if(m_nResultItemIdx < 0 || m_nResultItemIdx >= 2)
		{
			return;
		}
		
		if(!CanMakeItem(m_BaseItemTbl, m_ItemMakeTbl, m_nResultItemIdx))
		{
			return;
		}

		// aSerial slot 0 carries the base item serial, and slots 1 to 4 carry the four material
		// serials stored for the chosen result row.
		ITEM_MAKE_REQ_C_TO_S send = new ITEM_MAKE_REQ_C_TO_S(true);
		send.byMakeIdx = (byte)m_nResultItemIdx;
		send.aSerial[0] = m_BaseItemSerial;
		send.aSerial[1] = m_aMaterialSerial[send.byMakeIdx, 0];
		send.aSerial[2] = m_aMaterialSerial[send.byMakeIdx, 1];
		send.aSerial[3] = m_aMaterialSerial[send.byMakeIdx, 2];
		send.aSerial[4] = m_aMaterialSerial[send.byMakeIdx, 3];
		
		Net.Send(LINE.GAME, MSGT.USER, (short)SAT.ITEM_MAKE_REQ_C_TO_S, send);
	}
	
	public static void RecvItemMake(ref ITEM_MAKE_RES_S_TO_C recv)
	{
		// Money is overwritten with the server's value, not adjusted locally.
		User.data.nMoney = recv.nMoney;
		
		User.AddItem(new ITEM_DATA(recv.Create), true);

		// The reply lists up to ten changed stacks, and a zero Serial ends the list early.
		for (int loop = 0; loop < 10; ++loop) {
			if(recv.aItem[loop].Serial == 0){
				break;
			}

			// Every valid inventory item with the matching serial is updated. A reported count of
			// zero clears the slot with Init; any other count overwrites the stack count.
			foreach(CItem item in User.Item)
			{
				if(item.IsValid() != true)
					continue;
				
				if(item.m_Data.Serial == recv.aItem[loop].Serial){
					if(recv.aItem[loop].wCnt == 0){
						item.Init();
					}else{
						item.m_Data.nCount = recv.aItem[loop].wCnt;
					}
				}
				
			}
		}
		
		CpUI_TrayUserInfo.UpdateUI_UserInfo();
	}

	public static void ProcClickMaterialItem(int nResultItemIdx, int nMaterialIdx)
	{
		if(nResultItemIdx < 0 || nResultItemIdx >= 2)
		{
			return;
		}
		
		if(nMaterialIdx < 0 || nMaterialIdx >= MATERIAL_CNT)
		{
			return;
		}
		
		if(m_ItemMakeTbl == null)
		{
			return;
		}
		
		// Looks up the table row for the material at nMaterialIdx of the current recipe. Any
		// earlier check that fails returns without doing anything.
		CItemData tbl = ItemTbl.GetData(m_ItemMakeTbl.aInfo.material.aItem[nMaterialIdx].code);
		
		if(tbl == null)
		{
			return;
		}
		
		CItem item = new CItem();
		item.m_Tbl = tbl;
	}
	
	public static void ProcClickResultItem(int nResultItemIdx)
	{
		if(nResultItemIdx < 0 || nResultItemIdx >= 2)
		{
			return;
		}
		
		if(m_ItemMakeTbl == null)
		{
			return;
		}
		
		CItemData tbl = ItemTbl.GetData(m_ItemMakeTbl.aInfo.resultItem);

		if(tbl == null)
		{
			return;
		}
		
		CItem item = new CItem();
		item.m_Tbl = tbl;
	}
	
	public static void ProcSendItemMake(int nResultItemIdx)
	{
		if(nResultItemIdx < 0 || nResultItemIdx >= 2)
		{
			return;
		}

		m_nResultItemIdx = nResultItemIdx;

		if(!CanMakeItem())
		{
			// On failure, a one-button box is shown and no confirm command is queued.
			MsgBox.Open(eMsgBoxType.OneButton, "재료 또는 골드가 부족합니다", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);

			return;
		}

		// The confirm box opens only when no message box is already showing.
		if(!MsgBox.bShow)
		{
			MsgBox.Open(eMsgBoxType.TwoButton, KW.Get("STR_MSG_MAKINGITEM"), "default", eCmd.ProcSendItemMake, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
		}
	}

	public static void ProcSendItemMake()
	{
		CpDebug.Log("Send Item Make");
		
		if(m_nResultItemIdx < 0 || m_nResultItemIdx >= 2)
		{
			return;
		}
		
		SendItemMake();
	}

	public static void ItemMakeComplete()
	{
		if(m_BaseItemTbl != null)
		{
			m_BaseItemSerial = 0;
			// Scans the inventory for an item of the base item's type. If several match, the last
			// one found wins; if none match, the serial stays 0.
			foreach(CItem item in User.Item)
			{
				if(item.m_Data.wIdx == m_BaseItemTbl.wIdx){
					m_BaseItemSerial = item.m_Data.Serial;
				}
			}
		}
	}
	
	public static bool CanMakeItem()
	{
		return CanMakeItem(m_BaseItemTbl, m_ItemMakeTbl, m_nResultItemIdx);
	}

	/// <summary>
	/// Checks the recipe match, result index, product, gold and item counts. The base item counts
	/// as one unit of itself, and material slots that resolve to the same row are summed. Example:
	/// base A with slots A×2 and B×3 gives A:3 and B:3, so the user needs at least three of each.
	/// Slots whose code resolves to no row are skipped. The result index is only range-checked; the
	/// materials always come from makeTbl.aInfo.
	/// </summary>
	public static bool CanMakeItem(CItemData baseItemTbl, CItemMakeData makeTbl, int nResultIdx)
	{
		if(makeTbl == null)
		{
			return false;
		}
		
		// The base item must point at this recipe through its makeCode.
		if(baseItemTbl == null || baseItemTbl.makeCode != makeTbl.code)
		{
			return false;
		}
		
		if(nResultIdx < 0 || nResultIdx >= 2)
		{
			return false;
		}
		
		// A resultItem of "-1" is refused.
		if(makeTbl.aInfo.resultItem == "-1")
		{
			return false;
		}

		// Both a negative gold cost and a cost above the user's current money fail.
		if((makeTbl.aInfo.material.nGold < 0) || (makeTbl.aInfo.material.nGold > User.data.nMoney))
		{
			return false;
		}

		List<CMaterialInfo> m_List = new List<CMaterialInfo>();

		CMaterialInfo baseInfo = new CMaterialInfo();
		baseInfo.tbl = baseItemTbl;
		baseInfo.nCnt = 1;
		m_List.Add(baseInfo);

		for(int i = 0; i < MATERIAL_CNT; ++i)
		{
			CItemData tbl = ItemTbl.GetData(makeTbl.aInfo.material.aItem[i].code);
			if(tbl == null)
			{
				continue;
			}

			bool bAlreadyAdd = false;

			for(int j = 0; j < m_List.Count; ++j)
			{
				// Rows are compared by reference, so merging depends on ItemTbl returning the same
				// instance for the same code.
				if(m_List[j].tbl == tbl)
				{
					bAlreadyAdd = true;

					m_List[j].nCnt += makeTbl.aInfo.material.aItem[i].nCnt;

					break;
				}
			}

			if(bAlreadyAdd == false)
			{
				CMaterialInfo info = new CMaterialInfo();
				info.tbl = tbl;
				info.nCnt = makeTbl.aInfo.material.aItem[i].nCnt;
				m_List.Add(info);
			}
		}

		for(int i = 0; i < m_List.Count; ++i)
		{
			if(User.GetItemCnt(m_List[i].tbl) < m_List[i].nCnt)
			{
				return false;
			}
		}
		
		return true;
	}
	
	/// <summary>
	/// Runs the same checks as the three-argument overload, without the result index range test.
	/// </summary>
	public static bool CanMakeItem(CItemData baseItemTbl, CItemMakeData makeTbl)
	{
		if(makeTbl == null)
		{
			return false;
		}
		
		if(baseItemTbl == null || baseItemTbl.makeCode != makeTbl.code)
		{
			return false;
		}
		
		if(makeTbl.aInfo.resultItem == "-1")
		{
			return false;
		}
		if((makeTbl.aInfo.material.nGold < 0) || (makeTbl.aInfo.material.nGold > User.data.nMoney))
		{
			return false;
		}
		
		List<CMaterialInfo> m_List = new List<CMaterialInfo>();
		
		CMaterialInfo baseInfo = new CMaterialInfo();
		baseInfo.tbl = baseItemTbl;
		baseInfo.nCnt = 1;
		m_List.Add(baseInfo);
		
		for(int i = 0; i < MATERIAL_CNT; ++i)
		{
			CItemData tbl = ItemTbl.GetData(makeTbl.aInfo.material.aItem[i].code);
			if(tbl == null)
			{
				continue;
			}
			
			bool bAlreadyAdd = false;
			
			for(int j = 0; j < m_List.Count; ++j)
			{
				if(m_List[j].tbl == tbl)
				{
					bAlreadyAdd = true;
					
					m_List[j].nCnt += makeTbl.aInfo.material.aItem[i].nCnt;
					
					break;
				}
			}
			
			if(bAlreadyAdd == false)
			{
				CMaterialInfo info = new CMaterialInfo();
				info.tbl = tbl;
				info.nCnt = makeTbl.aInfo.material.aItem[i].nCnt;
				m_List.Add(info);
			}
		}
		
		for(int i = 0; i < m_List.Count; ++i)
		{
			if(User.GetItemCnt(m_List[i].tbl) < m_List[i].nCnt)
			{
				return false;
			}
		}
		
		return true;
	}
	
}
