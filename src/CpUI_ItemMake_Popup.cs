/*
 * Drives a crafting popup that shows one recipe (its result, up to four material slots and a gold
 * cost), sends the make request and applies the server's answer to the local inventory. There is
 * one live instance, held in static m_This: Show(true) creates it and Show(false) or Release
 * clears it. Most static methods do nothing, or assume it exists. The static m_ListResult is a
 * chain of recipe levels: UpdateUI seeds it, UpdateList pushes a clicked material, and
 * SelectTreeList and RevertItemList trim it. The last entry is always the recipe SendItemMake
 * crafts. Unit materials are auto-picked into m_MaterialUnit, can be replaced through the unit
 * picker popup, and pass equipment and grade checks before sending; RecvItemMake then updates
 * money, items, essences and units, shows the result and steps the chain back one level.
 */
using UnityEngine;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;

public class CpUI_ItemMake_Popup : MonoBehaviour {
	/// <summary>
	/// The one live popup instance; set by Show(true) and nulled by Release, and read by the static
	/// methods as "the popup".
	/// </summary>
	public static	CpUI_ItemMake_Popup	m_This			= null;
	/// <summary>
	/// Unit picker opened from a unit material slot; ProcClickInvenUnitPopUpSlot ignores clicks
	/// while this is null.
	/// </summary>
	public static 	CpUI_InvenUnitPopUp	m_CpUI_InvenUnitPopUp   = null;

	public CpUI_ItemSlot                m_cpDesignItem          = null;

	public CpUI_ItemSlot                m_cpResultItem		    = null;
	public CpUI_UnitIcon                m_cpResultUnit		    = null;

	/// <summary>
	/// The four material arrays below run parallel by index: slot i shows recipe material row i.
	/// </summary>
	public CpUI_ItemSlot[]              m_cpMaterialItem	    = new CpUI_ItemSlot[4];
	public CpUI_UnitIcon[]              m_cpMaterialUnit       	= new CpUI_UnitIcon[4];
	/// <summary>
	/// Mask over unit slot i, hidden by Update_MatItemList once any eligible owned unit of the
	/// required kind is found.
	/// </summary>
	public UISprite[]					m_usUnitMask	        = new UISprite[4];
	/// <summary>
	/// Serial of the unit chosen for material slot i, 0 meaning none; SendItemMake sends these for
	/// UNIT rows and aborts on a 0.
	/// </summary>
	public long[]						m_MaterialUnit	        = new long[4];

	/// <summary>
	/// Set by OpenInvenUnitPopUp; m_slotIdx tells ProcClickInvenUnitPopUpSlot which material slot
	/// receives the picked unit.
	/// </summary>
	public CUnitInfo					m_UnitInfo;
	public int 							m_slotIdx;

	/// <summary>
	/// Chain slots; Update_ListInfo skips m_ListResult entries past index 2, and SelectTreeList
	/// only accepts indexes below this length.
	/// </summary>
	public CpUI_ItemSlot[]				m_cpList			    = new CpUI_ItemSlot[3];

	public CpUI_ItemSlot				m_cpStageInfoItem		= null;

	public GameObject[]					m_goDesignGrade			= new GameObject[6];
	public UILabel 						m_ulStageInfoName 		= null;
	public UILabel[]					m_ulMaterialCount		= new UILabel[4];

	// default pivot of gameObject.
	public GameObject					m_usSelectList	        = null;
	public UILabel 						m_ulDesignName	        = null;    // pivot of widget is left
	public UISprite 					m_usDesignIcon	        = null;
	public UILabel 						m_ulDesignDesc	        = null;

	public GameObject[]					m_goStageInfo			= new GameObject[3];
	public CpUI_StageInfo[]				m_cpStageInfo			= new CpUI_StageInfo[3];

	// Cost objects.
	public UILabel 						m_ulCostText	        = null;
	public UILabel 						m_ulCostValue	        = null;
	public UISprite 					m_usCostIcon	        = null;

	// Button Labels.
	public UILabel 						m_ulBtnIM_Sell	        = null;
	public UILabel 						m_ulBtnIM_Explore	    = null;
	public UILabel 						m_ulBtnIM_Make	        = null;
	public UISprite 					m_usBtnIM_Sell	        = null;
	public UISprite 					m_usBtnIM_Explore	    = null;
	public UISprite 					m_usBtnIM_Make	        = null;
	public GameObject 					m_goBtnIM_Sell	        = null;
	public GameObject 					m_goBtnIM_Explore	    = null;
	public GameObject 					m_goBtnIM_Make	        = null;

	// Material objects.
	public UISprite 					m_usMaterialLine        = null;
	public GameObject 					m_goIM_ListInfo	        = null;
	public GameObject 					m_goIM_StageInfo	    = null;
	public UILabel						m_uIMethod				= null;
	public UILabel 						m_ulDefaultList			= null;

	public GameObject					m_goCost				= null;

	public UISprite 					m_usCenterBG	        = null;
	public UISprite 					m_usBG			        = null;
	public GameObject 					m_goList			    = null;
	public GameObject 					m_goStageItem		    = null;
	public GameObject 					m_goScale			    = null;
	public GameObject 					m_goBtnReturn			= null;

	/// <summary>
	/// Set by CheckUnit after the grade confirm box, so SendItemMake's next pass skips the confirm;
	/// SendItemMake resets it after sending a request.
	/// </summary>
	public static bool					m_bCheckGrade			= false;

	/// <summary>
	/// One distinct material with its total needed count; CanMakeItem merges recipe rows that name
	/// the same table row into one of these.
	/// </summary>
	public class CMaterialInfo
	{
		public CItemData tbl;
		public int nCnt;
		public CMaterialInfo()
		{
			tbl = null;
			nCnt = 0;
		}
	}
	/// <summary>
	/// Cast from a recipe row's nMatType and from a response's nResultType; by declaration order
	/// UNIT is 0 and ITEM is 1.
	/// </summary>
	public enum eMatType
	{
		UNIT,
		ITEM,
		CNT,
	}

	/// <summary>
	/// One chain level: strDesignCode picks the recipe (SelectTreeList and SendItemMake read it),
	/// strDefaultCode picks the icon drawn in the chain slot (Update_ListInfo reads it).
	/// </summary>
	public struct sListType
	{
		public string strDesignCode;
		public string strDefaultCode;
	}
	/// <summary>
	/// Static, so it outlives the popup object; only Release and SelectTreeList remove entries.
	/// </summary>
	private static List<sListType>		m_ListResult            = new List<sListType>();

	//--------------------------------------------------
	// Show - 
	// Return : CpUI_ItemMake_Popup
	//--------------------------------------------------
	public static CpUI_ItemMake_Popup Show(bool bShow)
	{
		// Showing creates the popup only once but refreshes it on each call; hiding destroys it
		// and clears the static state.
		if (bShow)
		{
			if (m_This == null)
			{
				// Loaded from an asset bundle and placed under the normal UI root at z -60, in
				// front of it.
				GameObject pObject = ResourceMgr.Instantiate("UI", "ItemMake_Popup", eLoadType.AssetBundle);

				pObject.transform.parent 			= UIMgr.UINormal.transform;
				pObject.transform.localScale		= Vector3.one;
				pObject.transform.localPosition 	= new Vector3(0, 0, -60);

				m_This = pObject.GetComponent<CpUI_ItemMake_Popup>();

				// Starts tutorial step 3 only when step 2 is done and step 3 is not, and only when
				// the popup is first created.
				if (!Tutorial.CheckTutorial( eTutorial_1.Item_Make_3 ) && Tutorial.CheckTutorial( eTutorial_1.Item_Make_2 ))
				{
					Tutorial.StartTutorial( eTutorial_1.Item_Make_3 );
				}
			}
			// Each call appends an entry to m_ListResult through Update_ItemInfo.
			m_This.UpdateUI();
		}
		else
		{
			// Nothing open: returns null without touching the static state.
			if (m_This == null) return m_This;
			Destroy(m_This.gameObject);
			// Release after Destroy clears the chain and the instance reference, so the next
			// Show(true) starts from an empty chain.
			Release();
		}

		return m_This;
	}

	public static void Release()
	{
		m_ListResult.Clear();

		m_This = null;
	}
	
	//--------------------------------------------------
	// Update - 
	//--------------------------------------------------
	public void UpdateUI()
	{
		// Order matters: Update_ItemInfo resets the slots and seeds the chain, the Book variant
		// re-lays the popup and adds its own entry, and Update_ListInfo then draws whatever
		// entries exist.
		Update_ItemInfo();

		Update_ItemInfo_Book();

		Update_ListInfo();

		UpdateUI_KW();
	}

	public void UpdateUI_KW()
	{
		Utility.SetTextWithFont(m_ulCostText, KW.Get("STR_HOH_SUMMONCOST"), true, true);

		Utility.SetTextWithFont(m_ulBtnIM_Make, KW.Get("STR_MSG_MAKING"), true, true);

		Utility.SetTextWithFont(m_uIMethod, KW.Get("STR_LODING_33_4"), true, true);
	}

	/// <summary>
	/// Validates and sends a make request for the deepest chain entry. Missing table rows end it
	/// silently; unmet conditions end it with a message box. A grade confirm also ends it, and
	/// CheckUnit later calls it again.
	/// </summary>
	public static void SendItemMake()
	{
		if (m_This == null)
			return;

		if (m_ListResult == null )
			return;

		// The crafted design is the last chain entry; earlier entries are only the path that led
		// to it.
		string strDesignCode = m_ListResult[m_ListResult.Count-1].strDesignCode;

		// makeCode links the item row to its recipe row in ItemMakeDataTbl.
		string strMakeCode = ItemTbl.GetData( strDesignCode ).makeCode;

		CItemMakeData MakeDataTbl = ItemMakeDataTbl.GetData(strMakeCode);

		if( MakeDataTbl == null )
			return;

		CItemData itemTbl   = ItemTbl.GetData(strDesignCode);

		if (itemTbl == null)
			return; 

		// Tutorial step 4 starts before CanMakeItem runs, so it advances even when the make is
		// then refused.
		if (!Tutorial.CheckTutorial( eTutorial_1.Item_Make_4 ) && Tutorial.CheckTutorial( eTutorial_1.Item_Make_3 ))
		{
			Tutorial.StartTutorial( eTutorial_1.Item_Make_4 );
		}

		// CanMakeItem shows its own message on refusal, so nothing more is shown here.
		if (!CanMakeItem(itemTbl))
			return;

		// One serial per recipe material row, all starting at 0; an ITEM row with no held match
		// stays 0.
		long[]	aSerial  = new long[MakeDataTbl.aInfo.material.aItem.Length];
		for (int i = 0; i < aSerial.Length; i++) 
		{
			aSerial[i] = 0;
		}
        
		for (int i = 0; i < MakeDataTbl.aInfo.material.aItem.Length; i++)
		{
			switch ((CpUI_ItemMake_Popup.eMatType)MakeDataTbl.aInfo.material.aItem[i].nMatType)
			{
			case CpUI_ItemMake_Popup.eMatType.ITEM:

				// An ITEM row takes the first valid held item with the row's code. The piece scan
				// after it overwrites that serial on a match, so a matching piece takes priority.
				for (int j = 0; j < User.Item.Count; ++j)
				{
					if (User.Item[j].IsValid() == false)
						continue;

					if (User.Item[j].m_Tbl.code == MakeDataTbl.aInfo.material.aItem[i].code)
					{
						aSerial[i] = User.Item[j].m_Data.Serial;
						break;
					}
				}

				// Scans a fixed 50 piece slots.
				for (int j = 0; j < 50; ++j)
				{
					if (User.Piece[j].IsValid() == false)
						continue;
					
					if (User.Piece[j].m_Tbl.code == MakeDataTbl.aInfo.material.aItem[i].code)
					{
						aSerial[i] = User.Piece[j].m_Data.Serial;
						break;
					}
				}

				break;

			case CpUI_ItemMake_Popup.eMatType.UNIT:

                // A UNIT row uses the serial chosen in Update_MatItemList or the picker; a 0 means
                // no eligible unit and aborts with a message.
                if (m_This.m_MaterialUnit[i] > 0)
                {
                    CUnitInfo unitInfo = User.GetUnit(m_This.m_MaterialUnit[i]);

                    if (unitInfo == null || unitInfo.tbl == null)
                        return;

                    // A unit wearing any equipment aborts the whole request.
                    for (var equipIdx = 0; equipIdx < unitInfo.equip.Length; ++equipIdx)
                    {
                        if (unitInfo.equip[equipIdx] != null && unitInfo.equip[equipIdx].m_Tbl != null)
                        {
                            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_WARNINGUNITEQUIP"), KW.Get("STR_MSG_WARNING"));
                            return;
                        }
                    }
                    
                    //컨펌창
                    if ((int)unitInfo.tbl.grade >= (int)eGrade.Magic)
                    {
                        if (m_bCheckGrade == false)
                        {
                            MsgBox.Open(eMsgBoxType.TwoButton, KW.Get("STR_MSG_WARNINGUNITMAGIC"), KW.Get("STR_MSG_WARNING"), eCmd.IM_CheckUnit);
                            return;
                        }
                    }
                    
                    aSerial[i] = m_This.m_MaterialUnit[i];
                }
                else
                {
                    MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_LACKITEM"));
                    return;
                }

				break;
			}
		}

		// Network Send..??
		NETWORK.Protocol.ITEM_MAKE_REQ_C_TO_S	pPct = new NETWORK.Protocol.ITEM_MAKE_REQ_C_TO_S(true);
		// Slot 0 of the packet is the base. For Weapon and Armor, byMakeIdx is 1 and slot 0
		// carries the table index wIdx. For every other type, byMakeIdx is 0 and slot 0 carries a
		// held item's serial.
		switch( itemTbl.itemType )
		{
		case eItemType.Weapon	:
		case eItemType.Armor	:
			pPct.byMakeIdx	= 1;
			pPct.aSerial[0] = itemTbl.wIdx;
			break;
		case eItemType.Necklace:
		case eItemType.Ring	   :
		case eItemType.Design  :
		default:
			pPct.byMakeIdx	= 0;
			// The right-hand tooltip item is used when it is the shown recipe; otherwise a held
			// item of the shown design code is used.
			pPct.aSerial[0] = TooltipItem.aItem[1].m_Data.Serial;
			// If no held item matches the code either, the tooltip item's serial set above is
			// still sent.
			if (TooltipItem.aItem[1].m_Tbl == null || TooltipItem.aItem[1].m_Tbl.code != strDesignCode)
			{
				for (int j = 0; j < User.Item.Count; ++j)
				{
					if (User.Item[j].IsValid() && User.Item[j].m_Tbl.code == strDesignCode)
					{
						pPct.aSerial[0] = User.Item[j].m_Data.Serial;
						break;
					}
				}
			}
			break;
		}
		// Packet slots 1 to 4 carry material rows 0 to 3, so the recipe's material array must hold
		// at least four rows.
		pPct.aSerial[1]	= aSerial[0];
		pPct.aSerial[2]	= aSerial[1];
		pPct.aSerial[3]	= aSerial[2];
		pPct.aSerial[4]	= aSerial[3];
		
		Net.Send(LINE.GAME, MSGT.USER, (ushort)eGameMsgType.USER_ITEM_MAKE_REQ, pPct);      
        // Cleared only after a send, so every later request asks for the grade confirm again.
        m_bCheckGrade = false;
    }
	
	/// <summary>
	/// Applies a make response to money, items, essences and units, then shows the result and steps
	/// the chain back one level.
	/// </summary>
	public static void RecvItemMake(ref NETWORK.Protocol.ITEM_MAKE_RES_S_TO_C recv)
	{
		// The unequip result only shows a message; no local state changes.
		if (recv.nResult == (int)CMD_RESULT.USER_ITEM_MAKE_REQ_UNEQUIP)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNEQUIP"));
			return;
		}

		// Only OK and the essence result go on; every other result is logged and dropped.
		if (recv.nResult != (int)CMD_RESULT.OK && recv.nResult != (int)CMD_RESULT.USER_ITEM_MAKE_ESSENCE)
		{
			CpDebug.Log("recv wrong data");
			return;
		}

		// all types.
		User.data.nMoney	= recv.nMoney;

		// byMakeIdx 2 is the essence path. The created essence is added, then up to 10 changed
		// entries (ending at the first serial 0) are matched against the 10 essence slots. A count
		// of 0 clears the slot; any other count overwrites it.
		if( recv.byMakeIdx == 2 )
		{
			User.AddEssence( new ITEM_DATA(recv.Create), true );

			for(int j = 0 ; j < 10 ; ++j)
			{
				if(recv.aItem[j].Serial == 0)
					break;

				for(int i = 0 ; i < 10 ; ++i)
				{
					if(User.Essence[i].IsValid() == false)
						continue;

					if( User.Essence[i].m_Data.Serial != recv.aItem[j].Serial )
					{
						continue;
					}
					else
					{
						if(0 == recv.aItem[j].wCnt)
						{
							User.Essence[i].Init();
						}
						else
						{
							User.Essence[i].m_Data.nCount = recv.aItem[j].wCnt;
						}
					}
				}
			}
		}
		else
		{
			// Result type 1 (ITEM) adds the created item; a unit result adds nothing to the item
			// list here.
			if( recv.nResultType == 1)  // weapon & armor & essence
			{
				User.AddItem( new ITEM_DATA(recv.Create), true );
			}

			for(int i = 0 ; i < 10 ; ++i)
			{
				if(recv.aItem[i].Serial == 0)
					break;

				// Each changed serial is looked up in User.Item first; bFlag skips the essence
				// search once an item took the new count.
				bool		bFlag = false;
				foreach(CItem pItem in User.Item)
				{
					if(pItem.IsValid() == false)
						continue;

					if( pItem.m_Data.Serial != recv.aItem[i].Serial )
					{
						continue;
					}
					else
					{
						if(0 == recv.aItem[i].wCnt)
						{
							// A count of 0 clears the item and keeps scanning, leaving bFlag
							// false, so the essence slots are searched for the same serial too.
							pItem.Init();
							continue;
						}
						pItem.m_Data.nCount = recv.aItem[i].wCnt;
						bFlag = true;
						break;
					}
				}
				if(bFlag)
					continue;

				for	(int j = 0 ; j < 10 ; ++j)
				{
				    if (User.Essence[j].IsValid() == false)
				    	continue;
				
				    if( User.Essence[j].m_Data.Serial != recv.aItem[i].Serial )
				    {
				    	continue;
				    }
				    else
				    {
				    	if(0 == recv.aItem[i].wCnt)
				    	{
				    		User.Essence[j].Init();
				    		continue;
				    	}
				    	User.Essence[j].m_Data.nCount = recv.aItem[i].wCnt;
				    	bFlag = true;
				    	break;
				    }
				}
			}
		}

		// The response lists up to four consumed unit serials; each positive one is removed from
		// the user's units.
		for(int i = 0 ; i < 4 ; ++i)
		{
			if(recv.aSerial[i] > 0)
			{
				User.RemoveUnit(recv.aSerial[i]);
			}
		}

		// Refreshes the unit inventory only if it is open, then the tray, so both show the new
		// money and units.
		if( InvenUnit.m_CpUI_InvenUnit != null)
		{
			InvenUnit.m_CpUI_InvenUnit.UpdateUI();
		}

		CpUI_TrayUserInfo.UpdateUI_UserInfo();

		switch((eMatType)recv.nResultType)
		{
			case eMatType.UNIT:

				// A unit result closes the right tooltip and shows the reward popup for the unit
				// row named by wResultUnit.
				TooltipItem.Close( eTTSide.Right );

				Store.m_UnitTbl = UnitTbl.GetData(recv.wResultUnit);
		
				CpUI_Store_Reward.Show( true, eRewardType.Unit );

				break;

			case eMatType.ITEM:
				// A display-only item is built from the created data so the confirm box can show
				// its name, icon and grade.
				CItem		kResultItem = new CItem();
				kResultItem.m_Data = new ITEM_DATA(recv.Create);
				kResultItem.m_Tbl = ItemTbl.GetData(recv.Create.wIdx);
				
				// These defaults are overwritten at once from the result's table row.
				eGrade iGrade  = eGrade.CNT;
				string strIcon = "default";
				iGrade  = (eGrade)kResultItem.m_Tbl.nGrade;
				strIcon = kResultItem.m_Tbl.iconResCode;

				SoundMgr.PlayUIEffectSound("Shop_Buy", 0.0f, 1.0f, -1, eLoadType.AssetBundle);

				// The essence result hands off to the essence exchange screen instead of the
				// confirm box.
				if (recv.nResult == (int)CMD_RESULT.USER_ITEM_MAKE_ESSENCE)
				{
					CpUI_Exchange_Essence.RecvExchangeEssence();
				}
				else
				{
					string kMsgStr = string.Empty;
					// The box text depends on byMakeIdx: 2 (essence path) uses one key, every
					// other value the other.
					if( recv.byMakeIdx == 2 )
					{
						kMsgStr	= KW.Get("STR_EXTRACTION_12");
					}
					else
					{
						kMsgStr	= KW.Get("STR_MESSAGE_79");
					}

					MsgBox.Open( eMsgBoxType.ConfirmItem, 
						kMsgStr, 
						kResultItem.m_Tbl.aName[(int)Main.m_eLanguage], 
						eCmd.CloseMsgBox, 
						eCmd.CloseMsgBox, 
						"default", 
						"default", 
						kResultItem.m_Tbl.code, 
						recv.nCreateCnt, 
						-1, 
						strIcon, 
						iGrade );
				}

				break;
		}

		if( CpUI_InvenItem.m_This != null )
		{
			CpUI_InvenItem.m_This.UpdateUI();
		}

		// Steps the chain back one level now that the deepest recipe has been made.
		RevertItemList();

		// Keeps the right tooltip in line with the response: it refreshes if the tooltip shows the
		// created item. If it shows a changed item, it copies that item's new state, or closes
		// when the user no longer holds it.
		if( TooltipItem.IsShow(eTTSide.Right) == true )
		{
			if ( TooltipItem.aItem[1].IsValid() == false )
				return;

			if(recv.Create.Serial == TooltipItem.aItem[1].m_Data.Serial)
			{
				TooltipItem.UpdateUI( eTTSide.Right );
				return;
			}
			else
			{
				for(int i = 0 ; i < 10 ; ++i)
				{
					if(recv.aItem[i].Serial == 0)
					{
						break;
					}

					if(recv.aItem[i].Serial == TooltipItem.aItem[1].m_Data.Serial)
					{
						CItem		currentItem;
						currentItem = User.GetItem(recv.aItem[i].Serial);
						
						if( currentItem != null )
						{
							TooltipItem.aItem[1].Copy(currentItem);
							TooltipItem.UpdateUI( eTTSide.Right );
							break;
						}
						else
						{
							TooltipItem.Close( eTTSide.Right );
						}
					}
				}
			}
		}

	}

	/// <summary>
	/// Checks gold, then free space and material counts for the item's type. Weapon and Armor also
	/// need one empty item slot. Design counts the design itself as a material. Every other type
	/// returns false without a message.
	/// </summary>
	public static bool CanMakeItem(CItemData itemTbl)
	{
		if (itemTbl == null)
			return false;

		CItemMakeData MakeDataTbl = ItemMakeDataTbl.GetData(itemTbl.makeCode);
		if (MakeDataTbl == null)
			return false;

		//	Gold
		if (MakeDataTbl.aInfo.material.nGold < 0 ||
			MakeDataTbl.aInfo.material.nGold > User.data.nMoney)
		{
			CpDebug.Log("CanMakeItem - Gold Enough");
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_FRIEND_7_24"));
			return false;
		}

		//	Making Case
		switch( (eItemType)itemTbl.itemType )
		{
		case eItemType.Weapon	:
		case eItemType.Armor	:
			{
				// make list.
				List<CMaterialInfo>	kMaterial = new List<CMaterialInfo>();
				
				// check equipment slot count.
				if (User.GetEmptyItemSlotCnt() < 1)
				{
					MsgBox.Open(eMsgBoxType.OneButton, KW.Get("HT_STORE_12_1"));
					return false;
				}

				// check material.
				for(int i = 0 ; i < 4 ; ++i )
				{
					CItemData pItemTbl = ItemTbl.GetData(MakeDataTbl.aInfo.material.aItem[i].code);
					if( pItemTbl == null )
						continue;

					// check already acquire itemTbl.
					bool bFlag = false;
					for(int j = 0 ; j < kMaterial.Count ; ++j)
					{
						if(kMaterial[j].tbl == pItemTbl)
						{
							bFlag = true;
							kMaterial[j].nCnt += MakeDataTbl.aInfo.material.aItem[i].nCnt;
							break;
						}
					}
					if(bFlag == false)
					{
						CMaterialInfo		kNewMatInfo = new CMaterialInfo();
						kNewMatInfo.tbl = pItemTbl;
						kNewMatInfo.nCnt = MakeDataTbl.aInfo.material.aItem[i].nCnt;
						kMaterial.Add(kNewMatInfo);
					}
				}
				// count check.
				for( int i = 0 ; i < kMaterial.Count ; ++i )
				{
				    int nhave = User.GetItemCnt(kMaterial[i].tbl);
				    int nNeed = kMaterial[i].nCnt;


					// Weapon and Armor materials are all counted with GetItemCnt, whatever their
					// item type.
					if (User.GetItemCnt(kMaterial[i].tbl) < kMaterial[i].nCnt)
					{
						MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_ITUPGRADE_21_3"));
						return false;
					}
				}
				
			}
			return true;
			
		case eItemType.Design:
			{
				// make list.
				List<CMaterialInfo>	kMaterial = new List<CMaterialInfo>();

				// 설계도 체크.
				CMaterialInfo		kDsginItem = new CMaterialInfo();
				// The design itself needs one copy. If a recipe row names the same design, its
				// count is added: a row of that design ×1 makes the need 2.
				kDsginItem.tbl = itemTbl;
				kDsginItem.nCnt = 1;
				kMaterial.Add(kDsginItem);
				
				// check material.
				for(int i = 0 ; i < 4 ; ++i )
				{
					CItemData pItemTbl = ItemTbl.GetData(MakeDataTbl.aInfo.material.aItem[i].code);
					if( pItemTbl == null )
						continue;

					// check already acquire itemTbl.
					bool bFlag = false;
					for(int j = 0 ; j < kMaterial.Count ; ++j)
					{
						if(kMaterial[j].tbl == pItemTbl)
						{
							bFlag = true;
							kMaterial[j].nCnt += MakeDataTbl.aInfo.material.aItem[i].nCnt;
							break;
						}
					}
					if(bFlag == false)
					{
						CMaterialInfo		kNewMatInfo = new CMaterialInfo();
						kNewMatInfo.tbl = pItemTbl;
						kNewMatInfo.nCnt = MakeDataTbl.aInfo.material.aItem[i].nCnt;
						kMaterial.Add(kNewMatInfo);
					}
				}
				// count check.
				for( int i = 0 ; i < kMaterial.Count ; ++i )
				{
                    int nHave = User.GetItemCnt(kMaterial[i].tbl);
                    int nNeed = kMaterial[i].nCnt;

				    // Essence and Piece materials are counted from their own stores; everything
				    // else from the item store.
				    if (kMaterial[i].tbl.itemType == eItemType.Essence)
				    {
				        if (User.GetEssenceCnt(kMaterial[i].tbl) < kMaterial[i].nCnt)
				        {
				            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_LACKITEM"));
				            return false;
				        }
				    }
				    else if (kMaterial[i].tbl.itemType == eItemType.Piece)
				    {
				        if (User.GetPieceCnt(kMaterial[i].tbl) < kMaterial[i].nCnt)
				        {
				            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_LACKITEM"));
				            return false;
				        }
				    }
				    else if (User.GetItemCnt(kMaterial[i].tbl) < kMaterial[i].nCnt)
					{
						MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_LACKITEM"));
						return false;
					}
				}

			}
			return true;
			
		// Returns false with no message, so SendItemMake stops silently.
		default: // Enchant etc..
			{
				return false;
			}
		}
	}

	/// <summary>
	/// Steps the chain back one level. With at most one entry, it instead clears the inventory
	/// selection and closes the right tooltip, and the popup keeps its content.
	/// </summary>
	public static void RevertItemList()
	{
		if (m_This == null)
			return;
		if(m_ListResult.Count <= 1)
		{
			InvenItem.m_LastSelect_Item = -1;
			InvenItem.m_CpUI_InvenItem.ReleaseSelect_Item();

			TooltipItem.Close( eTTSide.Right );
		}
		else
		{
			// Targets the second-to-last entry: with 3 entries, index 1 is selected and the last
			// entry is dropped.
			int	nListIdx = m_ListResult.Count;
			nListIdx = nListIdx - 2;

			SelectTreeList(nListIdx);
		}
	}

	/// <summary>
	/// Makes chain entry listIdx the current recipe by dropping every entry after it. An index
	/// outside the three chain slots, or the current last index, does nothing.
	/// </summary>
	public static void SelectTreeList(int listIdx)
	{
		if (m_This == null)
			return;

		if(listIdx < 0 || listIdx >= m_This.m_cpList.Length)
			return;
		if(listIdx == (m_ListResult.Count-1))
			return;

		CItemData itemTbl = ItemTbl.GetData(m_ListResult[listIdx].strDesignCode);
		if (itemTbl == null)
			return;

		// Removes from the end backwards so the indexes still to be visited stay valid. Example: 3
		// entries and listIdx 0 remove index 2, then index 1.
		for (int i = m_ListResult.Count - 1; i >= 0; --i)
		{
			if (i > listIdx)
			{
				m_ListResult.RemoveAt(i);
			}
		}

		Update_ListInfo();

		// Update_GetType redraws the recipe or stage view for the new current entry.
		Update_GetType(itemTbl);

		m_This.m_goBtnReturn.SetActive(false);
	}

	/// <summary>
	/// Appends one chain level for tbl. For a Design, the icon code is the recipe's result item
	/// when that row exists, else the design's own code; for other types both codes are tbl's code.
	/// </summary>
	public static void Add_ListInfo(CItemData tbl)
	{
		if (tbl == null)
		{
			CpDebug.Log("Add_ListInfo - tbl is Null");
			return;
		}

		CItem item = new CItem();
		item.m_Tbl = tbl;

		sListType kNewStruct;

		switch( tbl.itemType )
		{
			case eItemType.Design:
				kNewStruct.strDesignCode = tbl.code;

				CItemMakeData itemMkTbl = ItemMakeDataTbl.GetData(tbl.makeCode);

				if (itemMkTbl != null)
				{
					CItemData item2 = ItemTbl.GetData(itemMkTbl.aInfo.resultItem);
					if (item2 != null)
					{
						kNewStruct.strDefaultCode = itemMkTbl.aInfo.resultItem;
					}
					else
					{
						kNewStruct.strDefaultCode = tbl.code;
					}
				}
				else
				{
					kNewStruct.strDefaultCode = tbl.code;
				}
				break;
			default:
				kNewStruct.strDesignCode = tbl.code;
				kNewStruct.strDefaultCode = tbl.code;
				break;
		}

		m_ListResult.Add(kNewStruct);
	}

	/// <summary>
	/// nValue is a material slot index: the material shown there becomes a new chain level, and the
	/// recipe or stage view and Book layout switch to it.
	/// </summary>
	public static void UpdateList(int nValue)
	{
		if( m_This == null )
			return;

		if( m_This.m_cpMaterialItem[nValue] == null )
			return;

		CItemData itemTbl = m_This.m_cpMaterialItem[nValue].m_Tbl;

		if( itemTbl == null )
			return;

		Add_ListInfo( itemTbl );

		Update_ListInfo();

		Update_GetType( itemTbl );

		UpdateListUI_Book();
	}

	/// <summary>
	/// Records which material slot is being replaced and its current unit before opening the
	/// picker; nUIState is cast straight to the picker's state enum.
	/// </summary>
	public static void OpenInvenUnitPopUp(int nUIState, int nValue)
	{
		m_This.m_UnitInfo = null;
		m_This.m_UnitInfo = User.GetUnit(m_This.m_MaterialUnit[nValue]);
		m_This.m_slotIdx  = nValue;

		m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(true, (CpUI_InvenUnitPopUp.eUIState)nUIState );
	}

	/// <summary>
	/// Seeds the popup. It zeroes the chosen unit serials, hides all material slots, takes the item
	/// from the Book selection in Book state or from the right tooltip otherwise, and draws its
	/// recipe. A chain entry with both codes equal to the item's code is added only when the item
	/// has a recipe row.
	/// </summary>
	public static void Update_ItemInfo()
	{
		if (m_This == null)
			return;

		for (int i = 0; i < m_This.m_MaterialUnit.Length; ++i )
		{
			m_This.m_MaterialUnit[i] = 0;
		}

		for (int i = 0; i < m_This.m_cpMaterialItem.Length; ++i)
		{
			m_This.m_cpMaterialItem[i].gameObject.SetActive(false);
			m_This.m_ulMaterialCount[i].gameObject.SetActive(false);
			m_This.m_cpMaterialUnit[i].gameObject.SetActive(false);
		}

		CItemData tbl = null;

		// Book
		if( UIMgr.CurUIState == eUI.Book )
		{
			// In Book state an item is taken only when the Book is in design-finding mode and has
			// a selection.
			if( Book.m_bFindDesign && Book.m_SelectedItemData != null )
			{
				tbl = Book.m_SelectedItemData.m_Tbl;
			}
		}
		else
		{
			if (TooltipItem.aItem[1] != null && TooltipItem.aItem[1].m_Tbl != null)
			{
				tbl = TooltipItem.aItem[1].m_Tbl;
			}
		}


		// Item Material List.
		Update_MatItemList (tbl);

		CItemMakeData itemMkTbl = ItemMakeDataTbl.GetData(tbl.makeCode);
		if( itemMkTbl == null )
			return;

		CItem item = new CItem();
		item.m_Tbl = ItemTbl.GetData(itemMkTbl.aInfo.resultItem);

		sListType kNewStruct;
		kNewStruct.strDesignCode   = tbl.code;
		kNewStruct.strDefaultCode  = tbl.code;

		m_ListResult.Add(kNewStruct);
	}

	/// <summary>
	/// Book state only. It finds the design whose recipe makes the Book's selected item, draws that
	/// recipe, appends it to the chain and moves the widgets to the Book layout.
	/// </summary>
	public static void Update_ItemInfo_Book()
	{
		if (m_This == null )
			return;

		if( UIMgr.CurUIState != eUI.Book )
			return;

		for( int i = 0; i < m_This.m_cpMaterialItem.Length; ++i)
		{
			m_This.m_cpMaterialItem[i].gameObject.SetActive(false);
			m_This.m_ulMaterialCount[i].gameObject.SetActive(false);
		}

		// Book Design -> ResultItemCode -> Build Idx ??
		int nIdx = 1;
		for( int i = 1; i <= ItemMakeDataTbl.CountData(); ++i )
		{
			if (ItemMakeDataTbl.GetData(i).aInfo.resultItem == Book.m_SelectedItemData.m_Tbl.code)
			{
				break;
			}
			++nIdx;
		}

		if (nIdx > ItemMakeDataTbl.CountData())
			return;

		CItem tbl = new CItem();
		// Finds the first item row whose makeCode is that recipe's code, which is the design that
		// makes the selected item; the scan stops at the first missing row.
		for( int i = 1; i <= ItemTbl.CountData(); ++i )
		{
			CItemData _tbl = ItemTbl.GetData((ushort)i);
			CItemMakeData _makeTbl = ItemMakeDataTbl.GetData(nIdx);

			if( _tbl == null || _makeTbl == null )
				break;

			if( _tbl.makeCode == _makeTbl.code )
			{
				tbl.m_Tbl = ItemTbl.GetData((ushort)i);
				break;
			}
		}

		if( tbl.m_Tbl == null || tbl == null)
			return;
		

		Update_MatItemList (tbl.m_Tbl);

		sListType kNewStruct;
		kNewStruct.strDesignCode  = tbl.m_Tbl.code;
		kNewStruct.strDefaultCode = tbl.m_Tbl.code;

		m_ListResult.Add( kNewStruct );

		// Popup object.
		Utility.SetLayer( m_This.gameObject, LayerMask.NameToLayer( "GUI_TOP_TRAY" ) , true );

		// Make Scale Object Change.
		m_This.m_goScale.transform.localPosition = new Vector3( -80.0f, -14.0f, -10.0f );
		
		// Cost material Change.
		m_This.m_goCost.SetActive( true );
		
		m_This.m_goCost.transform.localPosition = new Vector3( 120.0f, -295.0f, -3.0f );

		m_This.m_ulCostText.transform.localPosition = new Vector3( -15.0f,
			m_This.m_ulCostText.transform.localPosition.y, m_This.m_ulCostText.transform.localPosition.z );

		m_This.m_ulCostValue.transform.localPosition = new Vector3( 320.0f, 
			m_This.m_ulCostValue.transform.localPosition.y, m_This.m_ulCostValue.transform.localPosition.z );

		// Design name change.
		m_This.m_ulDesignName.color = new Color( 1.0f, 1.0f, 1.0f );
        // Design cost color change
        m_This.m_ulCostValue.color = new Color(0.66f, 0.66f, 0.66f, 1.00f);
		
		// Make Button Disable.
		m_This.m_goBtnIM_Make.SetActive(false);
		
		// Center BackGround Image Hide.
		m_This.m_usCenterBG.gameObject.SetActive(false);
		
		// BG
		m_This.m_usBG.spriteName = "Frame_RN01_NoTitleLine";
		m_This.m_usBG.transform.localPosition 	= new Vector3(-314.0f, -8.0f, -3.0f);
		m_This.m_usBG.transform.localScale		= new Vector3(460.0f, 616.0f, 1.0f);
		
		// List object.
		m_This.m_goList.transform.localPosition = new Vector3(-417.0f, 193.0f, -3.0f);
		
		// Must be selected icon size change.
		for (int i = 0; i < m_This.m_cpMaterialItem.Length; ++i)
		{
			if( m_This.m_cpMaterialItem[i].GetComponentInChildren<UITexture>() == null )
				break;
			
			m_This.m_cpMaterialItem[i].GetComponentInChildren<UITexture>().transform.localScale = new Vector3(145.0f, 145.0f, 1.0f);
		}
		
		// Material Line & Icon position modify.
		if( m_This.m_cpMaterialItem[3].gameObject.activeSelf )
		{
			Vector3 _scale = m_This.m_usMaterialLine.transform.localScale;
			m_This.m_usMaterialLine.transform.localScale = new Vector3(405.0f, _scale.y, _scale.z);
			
			m_This.m_cpMaterialItem[0].transform.localPosition = new Vector3(-335.0f, -84.0f, -10.0f);
			m_This.m_cpMaterialItem[1].transform.localPosition = new Vector3(-126.0f, -84.0f, -10.0f);
			m_This.m_cpMaterialItem[2].transform.localPosition = new Vector3(99.0f, -84.0f, -10.0f);
			m_This.m_cpMaterialItem[3].transform.localPosition = new Vector3(325.0f, -84.0f, -10.0f);
		}
		
		// Make list UI modify.
		Vector3 _pos = m_This.m_goIM_ListInfo.transform.localPosition;
		m_This.m_goIM_ListInfo.transform.localPosition = new Vector3( _pos.x, 33.0f, _pos.z );
	}

	/// <summary>
	/// In Book state, hides every chain slot and sets the close sprite on the selection marker;
	/// outside Book state it does nothing.
	/// </summary>
	public static void CloseItemList()
	{
		if( UIMgr.CurUIState != eUI.Book )
			return;

		for(int i = 0 ; i < m_This.m_cpList.Length ; ++i)
		{
			m_This.m_cpList[i].gameObject.SetActive(false);
		}

		m_This.m_usSelectList.GetComponent<UISprite>().spriteName = "Btn_RN_Close";
	}

	/// <summary>
	/// Book-only layout for the stage view; shows the return button that SelectTreeList hides.
	/// </summary>
	public static void UpdateListUI_Book()
	{
		if( m_This == null )
			return;

		if( UIMgr.CurUIState != eUI.Book )
			return;

		m_This.m_goBtnReturn.SetActive( true );

		m_This.m_goBtnReturn.transform.localPosition = new Vector3( -120.0f, m_This.m_goBtnReturn.transform.localPosition.y
			, m_This.m_goBtnReturn.transform.localPosition.z );

		m_This.m_goStageItem.transform.localPosition = new Vector3( 34.0f, 294.0f, -10.0f );
		m_This.m_goStageItem.transform.localScale = new Vector3( 0.8f, 0.8f, 1.0f );

		m_This.m_ulDefaultList.lineWidth = 450;

		m_This.m_ulStageInfoName.lineWidth = 400;
		
		CpLabel.ResizeLabel_X(m_This.m_ulStageInfoName, 300.0f );

		for( int i = 0; i < m_This.m_goStageInfo.Length; ++i )
		{
			Vector3 _pos = m_This.m_goStageInfo[i].transform.localPosition;
			// Rows stack 90 units apart from 120: rows 0, 1, 2 sit at y 120, 30 and -60.
			m_This.m_goStageInfo[i].transform.localPosition = new Vector3( 22.0f, 120.0f - (90.0f * (float)i), _pos.z );

			m_This.m_goStageInfo[i].transform.localScale = new Vector3( 0.74f, 0.75f, 1.0f );
		}
	}

	/// <summary>
	/// Draws up to three chain entries by their icon code after hiding all slots. It needs a live
	/// popup, as it reads m_This without a check.
	/// </summary>
	public static void Update_ListInfo()
	{
		for (int i = 0; i < m_This.m_cpList.Length; ++i)
		{
			m_This.m_cpList[i].gameObject.SetActive(false);
		}

		for( int i = 0 ; i < m_ListResult.Count ; ++i )
		{
			CItemData tbl = ItemTbl.GetData(m_ListResult[i].strDefaultCode);
			if (tbl == null)
				continue;

			if( i >= m_This.m_cpList.Length )
				continue;

			m_This.m_cpList[i].UpdateData(tbl);
			m_This.m_cpList[i].gameObject.SetActive(true);

			Vector3 pos = m_This.m_cpList[i].transform.localPosition;
			pos.y -= 6.0f;
			// The marker moves to each drawn slot in turn, so it ends 6 units below the last drawn
			// one.
			m_This.m_usSelectList.transform.localPosition = pos;
		}

		// In Book state this hides the slots just drawn.
		CloseItemList();
	}

	/// <summary>
	/// Chooses between the recipe view and the stage view. A Design shows its recipe. Other types
	/// route by eNaviType: Make shows a recipe without the default label; Endless, Wanted, Raid,
	/// HallOfHeroes and BattleArena show one stage row from a navigation code. Stage and the
	/// remaining types show three rows from strArea, and the remaining types also show the default
	/// label.
	/// </summary>
	public static void Update_GetType(CItemData tbl)
	{
		// Material ItemList is show?
		// Stage & Quest info is show?
		eItemType eType = tbl.itemType;

		switch(eType)
		{
			case eItemType.Design:
				{
					Update_MatItemList(tbl);
					
					m_This.m_goIM_ListInfo.SetActive(true);
					m_This.m_goIM_StageInfo.SetActive(false);
				}
				break;
			default:
				switch(tbl.eNaviType)
				{
					case eQuestNaviType.Make:
					{
						Update_MatItemList(tbl);
						
						m_This.m_goIM_ListInfo.SetActive(true);
						m_This.m_goIM_StageInfo.SetActive(false);

						m_This.m_ulDefaultList.gameObject.SetActive(false);
					}
					break;
					case eQuestNaviType.Endless:
					case eQuestNaviType.Wanted:
					case eQuestNaviType.Raid:
					case eQuestNaviType.HallOfHeroes:
					case eQuestNaviType.BattleArena:
					{
						for( int i = 0; i < m_This.m_goStageInfo.Length; ++i )
						{
							m_This.m_goStageInfo[i].SetActive(false);
						}

						m_This.m_cpStageInfo[0].UpdateUI_ExploreInfo( tbl.eNaviType, TooltipExplore.GetNavigationCode(tbl.eNaviType) );
						m_This.m_goStageInfo[0].SetActive(true);

						m_This.m_cpStageInfoItem.UpdateData(tbl);

						Utility.SetTextWithFont(m_This.m_ulStageInfoName, tbl.aName[(int)Main.m_eLanguage], true, true);

						m_This.m_goIM_ListInfo.SetActive(false);
						m_This.m_goIM_StageInfo.SetActive(true);

						m_This.m_ulDefaultList.gameObject.SetActive(false);
					}
					break;
					case eQuestNaviType.Stage:
					{
						for( int i = 0; i < m_This.m_goStageInfo.Length; ++i )
						{
							m_This.m_cpStageInfo[i].UpdateUI_ExploreInfo( tbl.eNaviType, tbl.strArea[i] );
						}
						
						m_This.m_cpStageInfoItem.UpdateData(tbl);

						Utility.SetTextWithFont(m_This.m_ulStageInfoName, tbl.aName[(int)Main.m_eLanguage], true, true);

						m_This.m_goIM_ListInfo.SetActive(false);
						m_This.m_goIM_StageInfo.SetActive(true);

						m_This.m_ulDefaultList.gameObject.SetActive(false);
					}
					break;
					default:
					{
						for( int i = 0; i < m_This.m_goStageInfo.Length; ++i )
						{
							m_This.m_cpStageInfo[i].UpdateUI_ExploreInfo( tbl.eNaviType, tbl.strArea[i] );
						}

						m_This.m_cpStageInfoItem.UpdateData(tbl);

						Utility.SetTextWithFont(m_This.m_ulStageInfoName, tbl.aName[(int)Main.m_eLanguage], true, true);

						m_This.m_goIM_ListInfo.SetActive(false);
						m_This.m_goIM_StageInfo.SetActive(true);

						Utility.SetTextWithFont( m_This.m_ulDefaultList, KW.Get("STR_ITMAKE_24_1"), true, true );
						m_This.m_ulDefaultList.gameObject.SetActive(true);
					}
					break;
				}
				break;
		}		
	}

	/// <summary>
	/// nValue is the stage row clicked, used as an index into strArea. Stage items jump to that
	/// stage's info on the world map; other navigation types are handed to TooltipExplore.
	/// </summary>
	public static void CheckToStage(int nValue)
	{
		CpDebug.Log("Check Next Stage Type");

		CItemData tbl = m_This.m_cpStageInfoItem.m_Tbl;
		if (tbl == null)
			return;
		
		switch(tbl.eNaviType)
		{
		case eQuestNaviType.Stage:
			{
				string strStageCode = tbl.strArea[nValue];
				
				// The "-1" code is only logged; the search still runs and finds nothing for it.
				if (strStageCode == "-1")
				{
					CpDebug.Log("Stage Code wrong - code : " + strStageCode );
				}
				
				// Searches every area for the stage code; a locked stage shows a message and stops
				// without changing scene.
				for (int i = 0; i < User.aArea.Count; ++i)
				{
					for (int j = 0; j < User.aArea[i].aStage.Count; ++j)
					{
						if (User.aArea[i].aStage[j].code == strStageCode)
						{
							if (User.aArea[i].aStage[j].bUnlock == false)
							{
								MsgBox.Open( eMsgBoxType.OneButton, "해당 스테이지를 먼저 완료 해야합니다");
								return;
							}

							// Current area and stage are set before the scene change so the world
							// map opens on this stage's info.
							User.CurArea = User.aArea[i];

							Stage.m_strStageCode = strStageCode;
							Stage.m_strAreaCode = User.CurArea.code;
							Stage.m_Stage = User.aArea[i].aStage[j];

							SceneMgr.ChangeScene(eScene.Lobby, eUI.World, true, (int)CpUI_WorldMap.eUISubState.StageInfo );
							return;
						}
					}
				}
			}
			break;
		default:
			{
				TooltipExplore.MoveToStage( tbl.eNaviType );
			}
			break;
		}
	}

	/// <summary>
	/// Draws a recipe: result, material slots with counts, gold cost, line sprite and slot
	/// positions. If the recipe or its result row is missing, it returns early and the material
	/// slots keep their earlier state.
	/// </summary>
	public static void Update_MatItemList(CItemData tbl)
	{
		string strMakeCode = tbl.makeCode;

		CItemMakeData itemMkTbl = ItemMakeDataTbl.GetData(strMakeCode);

		if (itemMkTbl == null)
		{
			CpDebug.Log("Item Name is = " + tbl.aName[(int)Main.m_eLanguage]);
			CpDebug.Log("CItemMakeData is Null - Code : " + strMakeCode);
			return;
		}

		m_This.m_cpResultItem.gameObject.SetActive(false);
		m_This.m_cpResultUnit.gameObject.SetActive(false);

		CItemData tbl2 = null;
		CUnitData tbl3   = null;

		
		switch ((eMatType)itemMkTbl.aInfo.nResultType)
		{
			case eMatType.ITEM:

			// The same resultItem code is looked up as an item or as a unit depending on
			// nResultType.
			tbl2 = ItemTbl.GetData(itemMkTbl.aInfo.resultItem);
			
			if (tbl2 == null)
			{
				m_This.m_cpResultItem.gameObject.SetActive(false);
				CpDebug.Log("Result Item is Empty");
				return;
			}
			
			m_This.m_cpResultItem.UpdateData(tbl2);
			
			Utility.SetTextWithFont(m_This.m_ulDesignName, tbl2.aName[(int)Main.m_eLanguage], true, true);
			
			CpLabel.ResizeLabel_X(m_This.m_ulDesignName, 360.0f);
			
			m_This.m_cpResultItem.gameObject.SetActive(true);
			
			break;

			case eMatType.UNIT:
			tbl3 = UnitTbl.GetData(itemMkTbl.aInfo.resultItem);

			if (tbl3 == null)
			{
				m_This.m_cpResultUnit.gameObject.SetActive(false);
				CpDebug.Log("Result Unit is Empty");
				return;
			}

			m_This.m_cpResultUnit.UpdateUI(tbl3, false);

			m_This.m_cpResultUnit.m_Grade.gameObject.SetActive(true);

			Utility.SetTextWithFont(m_This.m_ulDesignName, tbl3.aName[(int)Main.m_eLanguage], true, true);

			CpLabel.ResizeLabel_X(m_This.m_ulDesignName, 360.0f);

			m_This.m_cpResultUnit.gameObject.SetActive(true);

			break;
		}

		if (tbl2 == null && tbl3 == null )
		{
			return;
		}

		for (int i = 0; i < m_This.m_cpMaterialItem.Length; ++i)
		{
			m_This.m_cpMaterialItem[i].gameObject.SetActive(false);
			m_This.m_ulMaterialCount[i].gameObject.SetActive(false);
			m_This.m_cpMaterialUnit[i].gameObject.SetActive(false);
		}

		// Only the first nMatCount rows are drawn, each into the slot with the same index.
		for (int i = 0; i < itemMkTbl.aInfo.nMatCount; ++i)
		{
			if (itemMkTbl.aInfo.material.aItem[i].nMatType ==  (int)eMatType.ITEM)
			{
				CItemData tblMaterialItemTbl = ItemTbl.GetData(itemMkTbl.aInfo.material.aItem[i].code);

				int nMyCount = 0;

				// Check material tbl valid.
				if( tblMaterialItemTbl == null )
					continue;

				// check control valid.
				if( m_This.m_cpMaterialItem[i] == null )
					continue;

				m_This.m_cpMaterialItem[i].UpdateData(tblMaterialItemTbl);

				m_This.m_cpMaterialItem[i].gameObject.SetActive(true);

				if ( tblMaterialItemTbl.itemType == eItemType.Essence )
				{
					nMyCount = User.GetEssenceCnt(tblMaterialItemTbl);
				}
				else if ( tblMaterialItemTbl.itemType == eItemType.Piece )
				{
					nMyCount = User.GetPieceCnt(tblMaterialItemTbl);
				}
				else
				{
					nMyCount = User.GetItemCount(tblMaterialItemTbl.wIdx);
				}

				int nNeedCount = itemMkTbl.aInfo.material.aItem[i].nCnt;
				
				// Make String.
				string strCnt = string.Empty;
				// Short counts are wrapped in NGUI red color markup: having 1 of 3 gives
				// "[FF0000]1[-]/3".
				if( nMyCount >= nNeedCount )
				{
					strCnt = string.Format( "{0}/{1}", nMyCount, nNeedCount );
				}
				else
				{
					strCnt = string.Format( "[FF0000]{0}[-]/{1}", nMyCount, nNeedCount );
				}

				Utility.SetTextWithFont(m_This.m_ulMaterialCount[i], strCnt, true, true);

				m_This.m_ulMaterialCount[i].gameObject.SetActive(true);

				// book pop-up setting.
				if( UIMgr.CurUIState == eUI.Book )
				{
					// The Book shows only the needed count, since it is a reference view.
					strCnt = nNeedCount.ToString();
					
					Utility.SetTextWithFont( m_This.m_ulMaterialCount[i], strCnt, true, true );
				}
			}
			else if (itemMkTbl.aInfo.material.aItem[i].nMatType == (int)eMatType.UNIT)
			{
				CUnitData unitTbl = UnitTbl.GetData(itemMkTbl.aInfo.material.aItem[i].code);

				if (unitTbl == null)
					continue;

				if (m_This.m_cpMaterialUnit[i] == null )
					continue;
                
                // Auto-picks a unit. Among the first 150 unit slots, units in the party, in
                // defense or serving as leader are skipped. The first unit of the required kind is
                // picked, and a later one of the same grade and lower level replaces it. Example:
                // a level-10 Rare is picked, a later level-4 Rare replaces it, and a later level-1
                // Magic does not.
                m_This.m_usUnitMask[i].gameObject.SetActive(true);
                m_This.m_MaterialUnit[i] = 0;

				for( int k = 0; k < 150; ++k )
				{
					CUnitInfo _unitInfo = User.GetUnitAt( k );

					if( _unitInfo == null || _unitInfo.tbl == null )
						continue;

					if( Party.IsPartyMember( _unitInfo ) ||
					    Party.IsDefenseMember( _unitInfo ) ||
					    ( _unitInfo.data.Serial == User.data.m_nLeaderUnitSerial ) )
						continue;

					if (unitTbl.Code == _unitInfo.tbl.Code)
					{
						m_This.m_usUnitMask[i].gameObject.SetActive(false);
						if( m_This.m_MaterialUnit[i] <= 0 )
						{
							m_This.m_MaterialUnit[i] = _unitInfo.data.Serial;
						}
						else
						{
							if (_unitInfo.tbl.grade == User.GetUnit( m_This.m_MaterialUnit[i] ).tbl.grade) 
							{
								if( _unitInfo.data.byLevel < User.GetUnit( m_This.m_MaterialUnit[i] ).data.byLevel )
								{
									m_This.m_MaterialUnit[i] = _unitInfo.data.Serial;
								}
							}

						}
					}
				}
				
				CUnitInfo unitInfo = User.GetUnit( m_This.m_MaterialUnit[i] );

				// With no eligible unit, the slot shows the required unit's table icon and a star
				// sprite chosen by its grade.
				if( unitInfo == null || unitInfo.tbl == null )
				{
					m_This.m_cpMaterialUnit[i].UpdateUI(unitTbl, false);
					
					m_This.m_cpMaterialUnit[i].m_Grade.gameObject.SetActive(true);

					string strGradeImg = string.Empty;

					switch( unitTbl.grade )
					{
						case eGrade.Normal:
							strGradeImg = "Img_RN_Star_11";
							break;
						case eGrade.Magic:
							strGradeImg = "Img_RN_Star_10";
							break;
						case eGrade.Rare:
							strGradeImg = "Img_RN_Star_09";
							break;
						case eGrade.Master:
							strGradeImg = "Img_RN_Star_08";
							break;
						case eGrade.Unique:
							strGradeImg = "Img_RN_Star_07";
							break;
						case eGrade.Legend:
							strGradeImg = "Img_RN_Star_00";
							break;
					}
					m_This.m_cpMaterialUnit[i].m_Grade.spriteName = strGradeImg;
					m_This.m_cpMaterialUnit[i].m_Grade.MakePixelPerfect();
				}
				else
				{

					m_This.m_cpMaterialUnit[i].UpdateUI(unitInfo, true, true, true);
				}

				m_This.m_cpMaterialUnit[i].gameObject.SetActive(true);
			}

		}

		if (itemMkTbl.aInfo.material.nGold > User.data.nMoney)
		{
			// The cost turns red when the user's money is below it; values are grouped with "n0".
			string strPrice = string.Format( "[FF0000]{0}", itemMkTbl.aInfo.material.nGold.ToString("n0") );
				
			Utility.SetTextWithFont(m_This.m_ulCostValue, strPrice, true, true);
		}
		else
		{
			Utility.SetTextWithFont(m_This.m_ulCostValue, itemMkTbl.aInfo.material.nGold.ToString("n0"), true, true);
		}

		// Material Line image modify.
		string strImagName = string.Empty;
		// Line sprite by material count; any other count leaves the sprite name empty.
		switch (itemMkTbl.aInfo.nMatCount)
		{
		case 1:
			strImagName = "Img_Make_UpArrow";
			break;
		case 2:
			strImagName = "Img_MakeLine2";
			break;
		case 3:
			strImagName = "Img_MakeLine3";
			break;
		case 4:
			strImagName = "Img_MakeLine4";
			break;
		default:
			break;
		}
		m_This.m_usMaterialLine.spriteName = strImagName;
		m_This.m_usMaterialLine.MakePixelPerfect();

		// Slots are laid out symmetrically by material count; item and unit slots share positions
		// because only one of them shows per row.
		switch (itemMkTbl.aInfo.nMatCount)
		{
		case 1:
			m_This.m_cpMaterialItem[0].transform.localPosition = new Vector3(-5.65f, -84.5f, -10.0f);
			m_This.m_cpMaterialUnit[0].transform.localPosition = new Vector3(-5.65f, -84.5f, -10.0f);
			break;
		case 2:
			m_This.m_cpMaterialItem[0].transform.localPosition = new Vector3(-123.6f, -84.5f, -10.0f);
			m_This.m_cpMaterialItem[1].transform.localPosition = new Vector3(111.3f, -84.5f, -10.0f);

			m_This.m_cpMaterialUnit[0].transform.localPosition = new Vector3(-123.6f, -84.5f, -10.0f);
			m_This.m_cpMaterialUnit[1].transform.localPosition = new Vector3(111.3f, -84.5f, -10.0f);
			break;
		case 3:
			m_This.m_cpMaterialItem[0].transform.localPosition = new Vector3(-249.5f, -84.5f, -10.0f);
			m_This.m_cpMaterialItem[1].transform.localPosition = new Vector3(-14.2f, -84.5f, -10.0f);
			m_This.m_cpMaterialItem[2].transform.localPosition = new Vector3(224.9f, -84.5f, -10.0f);

			m_This.m_cpMaterialUnit[0].transform.localPosition = new Vector3(-249.5f, -84.5f, -10.0f);
			m_This.m_cpMaterialUnit[1].transform.localPosition = new Vector3(-14.2f, -84.5f, -10.0f);
			m_This.m_cpMaterialUnit[2].transform.localPosition = new Vector3(224.9f, -84.5f, -10.0f);
			break;
		case 4:
			m_This.m_cpMaterialItem[0].transform.localPosition = new Vector3(-359.9f, -84.5f, -10.0f);
			m_This.m_cpMaterialItem[1].transform.localPosition = new Vector3(-121.3f, -84.5f, -10.0f);
			m_This.m_cpMaterialItem[2].transform.localPosition = new Vector3(109.8f, -84.5f, -10.0f);
			m_This.m_cpMaterialItem[3].transform.localPosition = new Vector3(347.5f, -84.5f, -10.0f);

			m_This.m_cpMaterialUnit[0].transform.localPosition = new Vector3(-359.9f, -84.5f, -10.0f);
			m_This.m_cpMaterialUnit[1].transform.localPosition = new Vector3(-121.3f, -84.5f, -10.0f);
			m_This.m_cpMaterialUnit[2].transform.localPosition = new Vector3(109.8f, -84.5f, -10.0f);
			m_This.m_cpMaterialUnit[3].transform.localPosition = new Vector3(347.5f, -84.5f, -10.0f);

			// The Book uses a wider line and its own four positions.
			if( UIMgr.CurUIState == eUI.Book )
			{
				Vector3 _scale = m_This.m_usMaterialLine.transform.localScale;

				m_This.m_usMaterialLine.transform.localScale = new Vector3(405.0f, _scale.y, _scale.z);

				m_This.m_cpMaterialItem[0].transform.localPosition = new Vector3(-335.0f, -84.0f, -10.0f);
				m_This.m_cpMaterialItem[1].transform.localPosition = new Vector3(-126.0f, -84.0f, -10.0f);
				m_This.m_cpMaterialItem[2].transform.localPosition = new Vector3(99.0f, -84.0f, -10.0f);
				m_This.m_cpMaterialItem[3].transform.localPosition = new Vector3(325.0f, -84.0f, -10.0f);
			}

			break;
		default:
			break;
		}
	}

	public static void CloseInvenUnitPopUp()
	{
		CpUI_InvenUnitPopUp.Show(false);
	}

	/// <summary>
	/// Handles a picker click. It maps the UI row to a data index, ignores invalid or out-of-range
	/// rows, stores the unit's serial in the slot recorded by OpenInvenUnitPopUp, closes the picker
	/// and redraws that slot.
	/// </summary>
	public static void ProcClickInvenUnitPopUpSlot(int nUIIdx)
	{
		if (m_CpUI_InvenUnitPopUp == null)
		{
			return;
		}

		int nDataIdx = m_CpUI_InvenUnitPopUp.m_CpUIList.GetDataIdx(nUIIdx);
		if (nDataIdx < 0 || nDataIdx >= CpUI_InvenUnitPopUp.m_aInven.Count)
		{
			return;
		}

		if( CpUI_InvenUnitPopUp.m_aInven[nDataIdx].IsValid() == false )
		{
			return;
		}

		m_This.m_MaterialUnit[m_This.m_slotIdx] = CpUI_InvenUnitPopUp.m_aInven[nDataIdx].data.Serial;

		m_CpUI_InvenUnitPopUp = CpUI_InvenUnitPopUp.Show(false);

		CUnitInfo unitInfo = User.GetUnit(m_This.m_MaterialUnit[m_This.m_slotIdx]);

		m_This.m_cpMaterialUnit[m_This.m_slotIdx].UpdateUI(unitInfo, true, true, true);
	}

    /// <summary>
    /// Handler for the grade confirm box; it sets the flag first so SendItemMake's grade check
    /// passes on the call that follows.
    /// </summary>
    public static void CheckUnit()
    {
        m_bCheckGrade = true;

        SendItemMake();
    }
}
