/*
 * Builds and lays out a single popup that lists an item's equip type, main stat, random options,
 * upgrade bonuses and set bonuses. show(true) instantiates the prefab once and caches the list
 * panel position, clip range and camera position into statics. It then runs UpdateStyle, UpdateKW,
 * UpdateItemInfo and UpdateUI in that order; each reads the item and UI mode from
 * CpResetItemOption and dereferences m_This. UpdateUI walks a running y offset downward, filling
 * option slots and divider sprites in sequence, then clears whatever slots and lines it did not
 * use. show(false) schedules destruction of the object and drops the instance.
 */
using  UnityEngine;

public class CpUI_Reset_Item_Option : MonoBehaviour
{
	public CpUI_Item_Option_Slot[] m_ItemOptions;
	public UILabel m_ulResetText;
	public UILabel m_ulCancelText;
	public UILabel m_ulTicketUseText;
	public CpUI_ItemSlot m_ResetItem;
	public UILabel m_ulItemResetOptionTitle;
	public UISprite m_usItemResetOptionMark;
	public UISprite[] m_usLine;
	public GameObject m_goBtn0;
	public GameObject m_goBtn1;
	public GameObject m_goBtn2;
	public GameObject m_Cam;
	public GameObject m_goScrollBackGround;	// 스크롤창 백그라운드
	public UIPanel m_panelOpList;
	public GameObject m_goBg;		// 배경 그림
	/// <summary>
	/// Baselines captured once when the prefab is created. UpdateStyle always derives from these
	/// copies rather than from the live panel, so calling it again does not stack offsets: the clip
	/// y is lowered by 35 exactly once.
	/// </summary>
	public static Vector4 m_clipRangeSize;
	public static Vector3 m_vecListPos;
	public static Vector3 m_vecMovePos;
	/// <summary>
	/// Origin for every slot and divider; UpdateUI adds its running y offset to this y.
	/// </summary>
	public static Vector3 m_InitOptionPosition = new Vector3(118.0f, 225.0f, -10.0f);
	/// <summary>
	/// UpdateUI overwrites this with 30 before using it as the line height, so the initializer only
	/// matters before the first layout.
	/// </summary>
	public static float m_fFontSize = 36.0f;
	public GameObject m_goGrade;
	public UILabel m_ulGrade;
	public UIDraggablePanel m_udpDesc;
	/// <summary>
	/// The one live popup; every static Update method uses it without a null check, so they may run
	/// only after show(true) has created it.
	/// </summary>
	public static CpUI_Reset_Item_Option m_This= null;
	public static CpUI_Reset_Item_Option show(bool bShow)
	{
		if(bShow == false)
		{
			// In Book mode, closing also hides the item-make popup, even when no instance of this
			// popup exists.
			if(CpResetItemOption.m_eUIType == eUIType.Book)
				CpUI_ItemMake_Popup.Show(false);

			if(m_This == null)
				return null;
			
		    // Destruction is deferred slightly, but the reference is cleared at once, so a
		    // following show(true) instantiates a fresh object.
		    CpTweenCmd.Destroy(m_This.gameObject, 0.01f);
			m_This = null;
			return null;
		}

		// Only the first show creates the object; later calls just refresh the existing one.
		if(m_This == null)
		{
			GameObject	kNewObject	= (GameObject)ResourceMgr.Instantiate("UI","Item_Reset_Option" , eLoadType.AssetBundle);
			m_This									= kNewObject.GetComponent<CpUI_Reset_Item_Option>();

			kNewObject.transform.parent				= UIMgr.UIClipping.transform;
			kNewObject.transform.localPosition		= new Vector3(0, 0, -40.0f);
			kNewObject.transform.localScale			= new Vector3(1,1,1);
			
			UIMgr.AdjustUISize(kNewObject);
			// The snapshot is taken after AdjustUISize, so the baselines include that adjustment.
			m_vecListPos = m_This.m_panelOpList.transform.localPosition;
			m_clipRangeSize= m_This.m_panelOpList.clipRange;
			m_vecMovePos = m_This.m_Cam.transform.localPosition;
		}
		
		// Style comes first so visibility and positions are set before texts are filled in and the
		// rows are laid out.
		UpdateStyle();
		UpdateKW();
		UpdateItemInfo();
		UpdateUI();
		
		return m_This;


	}
	
	public static void UpdateStyle()
	{
		// Book and Chatting hide the camera, move the popup to the top tray layer, hide all three
		// buttons, enlarge the backgrounds and set a 540-high clip window. ResetOption only turns
		// the buttons on and the grade off; it leaves camera, layer, scales and clip range as they
		// are.
		switch(CpResetItemOption.m_eUIType)
		{
		case eUIType.Book:
			m_This.m_Cam.SetActive(false);
			CpUI_Store_Reward.ChangeLayer(m_This.transform, LayerMask.NameToLayer("GUI_TOP_TRAY"));
			
			if(Book.m_bFindDesign)
				m_This.gameObject.transform.localPosition		= new Vector3(233.0f*UIMgr.fResRate, 12.0f, -61.0f);
			else
				m_This.gameObject.transform.localPosition		= new Vector3(0.0f, 0.0f, -61.0f);
			
			m_This.m_goBtn0.SetActive(false);
			m_This.m_goBtn1.SetActive(false);
			m_This.m_goBtn2.SetActive(false);
			
			
			m_This.m_goScrollBackGround.transform.localScale = new Vector3(9.0f, 525.0f, 1.0f);
			m_This.m_goBg.transform.localScale	= new Vector3(1800.0f, 1000.0f, 1.0f);				// 백 그람이 크기 조정
			m_This.m_panelOpList.transform.localPosition = m_vecListPos;
			Vector4 vec4 = m_clipRangeSize;
			vec4.y -= 35.0f;
			vec4.w = 540.0f;
			m_This.m_panelOpList.clipRange = vec4;

			Vector3 spos = m_vecMovePos;
			spos.x = -220.0f;
			m_This.m_Cam.transform.localPosition = spos;


			// The grade row appears only in Book mode, and only for a soul stone with table data.
			if(CpResetItemOption.m_ResetOptionItem != null && CpResetItemOption.m_ResetOptionItem.m_Tbl != null && CpResetItemOption.m_ResetOptionItem.m_Tbl.itemType == eItemType.SoulStone)
				m_This.m_goGrade.SetActive(true);
			else
				m_This.m_goGrade.SetActive(false);

			break;
			
		case eUIType.Chatting:
			m_This.m_Cam.SetActive(false);
			CpUI_Store_Reward.ChangeLayer(m_This.transform, LayerMask.NameToLayer("GUI_TOP_TRAY"));
						
			m_This.gameObject.transform.localPosition		= new Vector3(0, 0, -91.0f);
			
			m_This.m_goBtn0.SetActive(false);
			m_This.m_goBtn1.SetActive(false);
			m_This.m_goBtn2.SetActive(false);
			
			m_This.m_goScrollBackGround.transform.localScale = new Vector3(9.0f, 525.0f, 1.0f);
			m_This.m_goBg.transform.localScale	= new Vector3(1800.0f, 1000.0f, 1.0f);				// 백 그람이 크기 조정
			m_This.m_panelOpList.transform.localPosition = m_vecListPos;
			Vector4 vec4Chat = m_clipRangeSize;
			vec4Chat.y -= 35.0f;
			vec4Chat.w = 540.0f;
			m_This.m_panelOpList.clipRange = vec4Chat;

			Vector3 sposChat = m_vecMovePos;
			sposChat.x = -220.0f;
			m_This.m_Cam.transform.localPosition = sposChat;
			
			m_This.m_goGrade.SetActive(false);
			break;
			
		case eUIType.ResetOption:
			m_This.m_goBtn0.SetActive(true);
			m_This.m_goBtn1.SetActive(true);
			m_This.m_goBtn2.SetActive(true);
			
			m_This.m_goGrade.SetActive(false);
			
			break;
		}
	}
	
	public static void UpdateItemInfo()
	{
		m_This.m_ResetItem.UpdateData(CpResetItemOption.m_ResetOptionItem);
	}
	
	public static void UpdateKW()
	{
		//리셋
		Utility.SetTextWithFont(m_This.m_ulResetText, KW.Get("STR_EQUIPOPTION"));
		
		//취소
		Utility.SetTextWithFont(m_This.m_ulCancelText, KW.Get("STR_CANCLE"));
		
		//리셋 티켓이 사용 됩니다.
		Utility.SetTextWithFont(m_This.m_ulTicketUseText, KW.Get("STR_EQUIPOPTION06"));
		//등급
		Utility.SetTextWithFont(m_This.m_ulGrade, KW.Get("STR_MSG_UNITINVEN_09"));
		
		
		// Resizing runs after the text is set, so it acts on the new strings.
		CpLabel.ResizeLabel_X(m_This.m_ulResetText, 125.0f);
		CpLabel.ResizeLabel_X(m_This.m_ulCancelText, 125.0f);
		CpLabel.ResizeLabel_X(m_This.m_ulTicketUseText, 125.0f);
	}
	
	/// <summary>
	/// Layout pass: y starts at 0 and moves down row by row, Loc_count is the next free slot and
	/// line is the next free divider. For example, the equip-type row sits at y 0. After 10 + 30 +
	/// 10 its divider lands at 225 - 50 + 8 = 183, and the next row starts at -60.
	/// </summary>
	public static void UpdateUI()
	{
		float spaceHeight = 10.0f;
		float y = 0.0f;
		m_fFontSize = 30.0f;
		int i = 0;
		int Loc_count = 0;
		int line = 0;
		
		CItemOptionData OpData;
		
		CpUI_Item_Option_Slot[] ItemOptions = m_This.m_ItemOptions;
		CItem _Proxy = CpResetItemOption.m_ResetOptionItem;
		
		//아이템 이름에 등급 표시 시 필요. 필요한건 CItem이 필요.
		TooltipItem._UpdateUI_Tooltip_Name(ref m_This.m_ulItemResetOptionTitle, ref _Proxy);
		
		//리셋
		Utility.SetTextWithFont(m_This.m_ulResetText, KW.Get("STR_EQUIPOPTION"));
		
		//취소
		Utility.SetTextWithFont(m_This.m_ulCancelText, KW.Get("STR_CANCLE"));
		
		// 장착 옵션
		if(_Proxy.m_Tbl.eEquipType >=0 &&_Proxy.m_Tbl.eEquipType < eClassType.CNT)
		{
			// This row shows only the equip-type name; its number and value labels are blanked.
			ItemOptions[Loc_count].ActiveTrue();
			Utility.SetTextWithFont(ItemOptions[Loc_count].m_ulOption_Name, TooltipItem.GetEquipTypeString(_Proxy.m_Tbl.eEquipType));
			ItemOptions[Loc_count].m_ulOption_Num.text = string.Empty;
			ItemOptions[Loc_count].m_ulOption_Value.text = string.Empty;
			
			ItemOptions[Loc_count].SetLocalPosition(m_InitOptionPosition, y);
			y -= spaceHeight;
			y -= m_fFontSize;
			y -= spaceHeight;
			
			m_This.m_usLine[line].gameObject.SetActive(true);
			// The index reads the current sprite's x and then advances line, so the next divider
			// uses the next sprite.
			m_This.m_usLine[line].gameObject.transform.localPosition = new Vector3(m_This.m_usLine[line++].transform.localPosition.x, m_InitOptionPosition.y + y+8.0f, m_InitOptionPosition.z);
			
			y -= spaceHeight;
			Loc_count++;
		}
		
		//컨트롤러
		switch(_Proxy.m_Tbl.itemType)
		{
		// The four equipment types get a main-stat row: Weapon maps to AD, Ring to AP, Necklace to
		// APReg and Armor to ADDef. The value shows "min ~ max", or a single number when both are
		// equal. The row takes two font heights plus 10, which is 70 at size 30.
		case eItemType.Weapon:
		case eItemType.Armor:
		case eItemType.Necklace:
		case eItemType.Ring:
			eContEff cont = eContEff.CNT;
			switch(_Proxy.m_Tbl.itemType)
			{
			case eItemType.Weapon:
				cont = eContEff.AD;
				break;
			case eItemType.Ring:
				cont = eContEff.AP;
				break;
			case eItemType.Necklace:
				cont = eContEff.APReg;
				break;
			case eItemType.Armor:
				cont = eContEff.ADDef;
				break;
			}
			
			ItemOptions[Loc_count].ActiveTrue();
			ItemOptions[Loc_count].m_ulOption_Name.color= new Vector4(1.0f, 0.72f, 0.0f, 1.0f);
			Utility.SetTextWithFont(ItemOptions[Loc_count].m_ulOption_Name, TooltipItem.GetOptionString(cont));
			ItemOptions[Loc_count].m_ulOption_Num.text = string.Empty;
			ItemOptions[Loc_count].m_nOptionCount = 0;
			
			if(_Proxy.m_Tbl.nValueMin != _Proxy.m_Tbl.nValueMax)
			{
				Utility.SetTextWithFont(ItemOptions[Loc_count].m_ulOption_Value, _Proxy.m_Tbl.nValueMin.ToString() + " ~ " + _Proxy.m_Tbl.nValueMax.ToString());
			}
			else
			{
				Utility.SetTextWithFont(ItemOptions[Loc_count].m_ulOption_Value, _Proxy.m_Tbl.nValueMin.ToString());
			}
			
			ItemOptions[Loc_count].SetLocalPosition(m_InitOptionPosition, y);
			y -= m_fFontSize * 2.0f + 10.0f;
			break;
		// Other types clear this slot, but Loc_count still advances below, so the slot index stays
		// reserved and y drops by 40.
		default:
			ItemOptions[Loc_count].Init();
			y-= m_fFontSize + 10.0f;
			break;
		}
		
		Loc_count++;
		// 아이템 타입
		m_This.m_usItemResetOptionMark.spriteName = TooltipItem.GetItemTypeSprite(_Proxy.m_Tbl.itemType);
		m_This.m_usItemResetOptionMark.MakePixelPerfect();
		
		// 아이템 옵션
		for(i = 0; i < _Proxy.m_Tbl.aItemOpt.Length ; i++)
		{
			// Options with a zero or negative rate are skipped without using a slot.
			if(_Proxy.m_Tbl.aItemOpt[i].nRate <= 0)		continue;
			
			ItemOptions[Loc_count].m_ulOption_Name.text = string.Empty;
			ItemOptions[Loc_count].m_ulOption_Num.text = string.Empty;
			ItemOptions[Loc_count].m_ulOption_Value.text = string.Empty;
			ItemOptions[Loc_count].m_nOptionCount = 0;
			
			ItemOptions[Loc_count].m_ulOption_Num.color= new Vector4(1.0f, 0.72f, 0.0f, 1.0f);
			ItemOptions[Loc_count].m_ulOption_Name.color= new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
			ItemOptions[Loc_count].m_ulOption_Value.color= new Vector4(1.0f, 0.72f, 0.0f, 1.0f);
			ItemOptions[Loc_count].ActiveTrue();
			ItemOptions[Loc_count].m_ulOption_Num.gameObject.SetActive(true);
			
			
			ItemOptions[Loc_count].SetLocalPosition(m_InitOptionPosition, y);
			
			y-=spaceHeight;
			

			OpData = ItemOptionTbl.GetData(_Proxy.m_Tbl.aItemOpt[i].option);
			// 장비의 순위 여부 조건 체크
			if(_Proxy.m_Tbl.aItemOpt[i].nRate >= 1000)
			{
				Utility.SetTextWithFont(ItemOptions[Loc_count].m_ulOption_Num, KW.Get("STR_MENU_OPTION") + Loc_count);
			}
			else
			{
				Utility.SetTextWithFont(ItemOptions[Loc_count].m_ulOption_Num, KW.Get("STR_MENU_OPTION") + (Loc_count) + "  " + KW.Get("STR_EQUIPOPTION09"));
				
			}
			
			SetLabelRamdomOp(ref ItemOptions[Loc_count], ref OpData);
			
			// Height is one font line per option line plus one; two option lines give (2 + 1) * 30
			// = 90.
			y -= ((ItemOptions[Loc_count].m_nOptionCount + 1) * m_fFontSize);
			
			Loc_count++;
		}
		
		if(_Proxy.m_Tbl.itemType == eItemType.Weapon || _Proxy.m_Tbl.itemType == eItemType.Ring || 
		   _Proxy.m_Tbl.itemType == eItemType.Necklace || _Proxy.m_Tbl.itemType == eItemType.Armor)
			
		{
			// Takes back one font height of the gap left by the last option before placing the
			// divider.
			y += m_fFontSize;
			
			m_This.m_usLine[line].gameObject.SetActive(true);
			m_This.m_usLine[line].gameObject.transform.localPosition = new Vector3(m_This.m_usLine[line++].transform.localPosition.x, m_InitOptionPosition.y + y+8.0f, m_InitOptionPosition.z);
			
			y -= spaceHeight;
			
			ItemOptions[Loc_count].ActiveTrue();
			ItemOptions[Loc_count].m_ulOption_Num.text = string.Empty;
			ItemOptions[Loc_count].m_ulOption_Name.text = string.Empty;
			ItemOptions[Loc_count].m_ulOption_Value.text = string.Empty;
			ItemOptions[Loc_count].m_nOptionCount = 0;
			
			ItemOptions[Loc_count].m_ulOption_Name.color= new Vector4(1.0f, 0.72f, 0.0f, 1.0f);
			ItemOptions[Loc_count].m_ulOption_Value.color= new Vector4(1.0f, 0.72f, 0.0f, 1.0f);
			
			
			
			Utility.SetTextWithFont(ItemOptions[Loc_count].m_ulOption_Name, KW.Get("STR_CARDTOOLTIP_03"));
				//강화 같은 경우 표시 해줘야 잘못된 강화를 방지 할 수 있다.
			if(CpResetItemOption.m_eUIType != eUIType.Book)
				Utility.SetTextWithFont(ItemOptions[Loc_count].m_ulOption_Value, _Proxy.m_Data.byUpgrade.ToString() + KW.Get("STR_ITUPGRADE_21_20"));
			
			ItemOptions[Loc_count].SetLocalPosition(m_InitOptionPosition, y);
			
			y -= (m_fFontSize+20.0f);
			Loc_count++;
			 
			// Three upgrade rows are taken from strUpgradeOpt[0..2], with labels suffixed 5, 10
			// and 15; the table must hold at least three entries.
			for(i = 0 ; i <3  ; i++)
			{	
				Utility.SetTextWithFont(ItemOptions[Loc_count].m_ulOption_Num, KW.Get("HT_ITEM_4_29") + ((i + 1) * 5));
				ItemOptions[Loc_count].ActiveTrue();
				ItemOptions[Loc_count].m_ulOption_Num.gameObject.SetActive(true);
				ItemOptions[Loc_count].m_ulOption_Name.text = string.Empty;
				ItemOptions[Loc_count].m_ulOption_Value.text = string.Empty;
				
				
				ItemOptions[Loc_count].m_ulOption_Num.color= new Vector4(1.0f, 0.72f, 0.0f, 1.0f);
				ItemOptions[Loc_count].m_ulOption_Name.color= new Vector4(1.0f, 1.0f, 1.0f, 1.0f);
				ItemOptions[Loc_count].m_ulOption_Value.color= new Vector4(1.0f, 0.72f, 0.0f, 1.0f);
				
				
				y -= spaceHeight;

				ItemOptions[Loc_count].SetLocalPosition(m_InitOptionPosition, y);					

				OpData = ItemOptionTbl.GetData(_Proxy.m_Tbl.strUpgradeOpt[i]);
				
				SetLabelRamdomOp(ref ItemOptions[Loc_count], ref OpData);
				
				y -= ((ItemOptions[Loc_count].m_nOptionCount + 1) * m_fFontSize);
				Loc_count++;
			}
		}
		
		// A=세트코드
		// B = 함께 장착했을때 필요치
		// AB = 총 9자리
		
		if(CpResetItemOption.m_eUIType == eUIType.Book && _Proxy.m_Tbl.SetItemCode.Length == 9)
		{
			// Set bonuses appear only in Book mode with a 9-character set code that the set table
			// resolves.
			SetItemData	pData	= SetItemTbl.GetData(_Proxy.m_Tbl.SetItemCode);

			if(pData != null)
			{
				y += m_fFontSize;
				
				m_This.m_usLine[line].gameObject.SetActive(true);
				// Unlike the earlier dividers, this one gets no +8 offset.
				m_This.m_usLine[line].gameObject.transform.localPosition = new Vector3(m_This.m_usLine[line++].transform.localPosition.x, m_InitOptionPosition.y + y, m_InitOptionPosition.z);
				
				y -= spaceHeight;
				
				
				Utility.SetTextWithFont(ItemOptions[Loc_count].m_ulOption_Name, KW.Get("STR_SetItem01"));
				ItemOptions[Loc_count].m_ulOption_Num.text = string.Empty;
				ItemOptions[Loc_count].m_ulOption_Value.text = string.Empty;
				ItemOptions[Loc_count].m_nOptionCount = 0;
				
				ItemOptions[Loc_count].SetLocalPosition(m_InitOptionPosition, y);
				y -= (m_fFontSize+5.0f);
				
				ItemOptions[Loc_count].SetColor(CpUI_Item_Option_Slot.eUserColor.Yellow);
				
				ItemOptions[Loc_count].ActiveTrue();
				Loc_count++;
				
				CONT_EFFECT[] EffData = pData.EffData;
				// The loop stops at the first effect outside the eContEff range. Rows are labeled
				// i + 2, so the first effect carries 2 and the second carries 3.
				for(i = 0 ; i  < EffData.Length ; i++)
				{
					if((int)EffData[i].eEffect >= (int)eContEff.CNT || (int)EffData[i].eEffect < 0)	
						break;
					
					ItemOptions[Loc_count].SetColor(CpUI_Item_Option_Slot.eUserColor.Gray);
					Utility.SetTextWithFont(ItemOptions[Loc_count].m_ulOption_Name, KW.Get("STR_SetItem00") + (i+2).ToString() + " " + TooltipItem.GetOptionString(EffData[i].eEffect));
					Utility.SetTextWithFont(ItemOptions[Loc_count].m_ulOption_Value, TooltipItem.GetValueString(EffData[i]));
					
					ItemOptions[Loc_count].SetLocalPosition(m_InitOptionPosition, y);
					ItemOptions[Loc_count].ActiveTrue();	
					ItemOptions[Loc_count].m_ulOption_Num.gameObject.SetActive(false); 
					 
					y -= ((ItemOptions[Loc_count].m_nOptionCount + 1) * m_fFontSize);
					Loc_count++;
				}
			}
		}
		
		
		// Slots from Loc_count on are cleared and dividers from line on are hidden, so rows left
		// over from a previous, longer layout disappear.
		for(i = 0 ; i < ItemOptions.Length ; ++i)
		{
			if(i >= Loc_count)
				ItemOptions[i].Init();
		}
		
		for(i = 0 ; i < m_This.m_usLine.Length ; ++i)
		{
			if(i >= line)
				m_This.m_usLine[i].gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Appends one line per option with a positive rate to the slot's name and value labels and
	/// counts those lines in m_nOptionCount. The caller must blank the texts and reset the count
	/// first; null arguments make it return with nothing changed.
	/// </summary>
	public static void SetLabelRamdomOp(ref CpUI_Item_Option_Slot OptionSlot, ref CItemOptionData OpData)
	{
		if(OptionSlot == null || OpData == null) 
			return;
		
		// One effect struct is reused; its additive and multiplicative parts are zeroed before
		// each option's conversion.
		CONT_EFFECT ContEff = new CONT_EFFECT();
		ContEff.fAddValue = 0.0f;
		ContEff.fMultiValue = 0.0f;
		
		for(int j = 0 ; j < OpData.aOption.Length ; j++)
		{
			if(OpData.aOption[j].nRate <= 0) continue;
			
			if(j>0)
			{
				OptionSlot.m_ulOption_Name.text += "\n";
				OptionSlot.m_ulOption_Value.text += "\n";
			}
			
			ContEff.fAddValue = 0.0f;
			ContEff.fMultiValue = 0.0f;
			OptionSlot.m_nOptionCount++;
			
			CItem.ConvertOptionEffToContEff((eOptionEff)OpData.aOption[j].nOption, OpData.aOption[j].fMin,ref ContEff);
			OptionSlot.m_ulOption_Name.text += TooltipItem.GetOptionString(ContEff.eEffect);
			OptionSlot.m_ulOption_Value.text += TooltipItem.GetValueString(ContEff);
			
			// The conversion at fMax overwrites the struct after the min text has already been
			// appended; the max is added as " ~ max" only when fMin and fMax differ.
			CItem.ConvertOptionEffToContEff((eOptionEff)OpData.aOption[j].nOption, OpData.aOption[j].fMax, ref ContEff);
			if(OptionSlot.m_ulOption_Value.text != string.Empty &&
			   OpData.aOption[j].fMin != OpData.aOption[j].fMax)
			{
				OptionSlot.m_ulOption_Value.text += " ~ " + TooltipItem.GetValueString(ContEff);
			}
		}
		
		// The accumulated text is reapplied through SetTextWithFont so the font handling covers
		// the whole multi-line string.
		Utility.SetTextWithFont(OptionSlot.m_ulOption_Name, OptionSlot.m_ulOption_Name.text);
		Utility.SetTextWithFont(OptionSlot.m_ulOption_Value, OptionSlot.m_ulOption_Value.text);
	}
}
