/*
 * Drives the soul scroll panel, which has four pages of five soul stone slots each. Slots are
 * unlocked by level or by spending gems, then equipped or unequipped, and each page is tagged with
 * one stage type. The panel reads and writes player state in User.aSoulScroll, and each change is
 * followed by UpdateUI, which redraws slots, page tabs, locks, labels and the stage menu from that
 * state. Steps that need a confirmation store their target in static fields (m_eTempPage,
 * m_TempIdx, m_Gem) before opening a message box, and the later send method reads those fields
 * back. Local state is changed before the matching request goes to the game server.
 */
using System;
using NETWORK;
using NETWORK.Protocol;
using UnityEngine;


public class TooltipSoulScroll : MonoBehaviour
{
	public static TooltipSoulScroll m_This = null;
	//------------------------------------------------
	// SoulStone
	//------------------------------------------------
	public enum eAutoEquip : int
	{
		Equip = 0,
		Unequip,	
		CNT,
	}

	/// <summary>
	/// ClickEquipSlot sets this to record whether the last slot click was meant to equip or
	/// unequip.
	/// </summary>
	private static TooltipSoulScroll.eAutoEquip m_eEquipState = TooltipSoulScroll.eAutoEquip.Equip;


	//------------------------------------------------
	// State
	//------------------------------------------------
	public enum eState : int
	{
		Default = 0,
		Inventory,
		SoulScrollProfile,
		CNT,
	}

	private static TooltipSoulScroll.eState m_eState;


	//------------------------------------------------
	// SoulScrollPage
	//------------------------------------------------
	public enum eSoulScrollPage : int
	{
		LV1 = 0,
		LV50,
		LV70,
		LV100,
		CNT,
	}

	/// <summary>
	/// The current page; it indexes User.aSoulScroll, UnlockLevelTbl and the per-page UI arrays.
	/// </summary>
	public static TooltipSoulScroll.eSoulScrollPage m_eScrollPage = TooltipSoulScroll.eSoulScrollPage.LV1;
	/// <summary>
	/// Together with m_TempIdx and m_Gem, this carries the target page of a pending unlock or
	/// unequip from the click to the later send step.
	/// </summary>
	public static int m_eTempPage = 0;

	//------------------------------------------------
	// StageAble
	//------------------------------------------------
	public static eStageType[] m_CurStageType = new eStageType[4];

	/// <summary>
	/// Tracks whether the stage dropdown is open. Show_StageToggle flips it, while ChangeStageMenu,
	/// Default_ToggleMenu and Update close it.
	/// </summary>
	public static bool m_bStageToggle = false;

	//------------------------------------------------
	// Unlock
	//------------------------------------------------
	public enum eLock : int
	{
		/// <summary>
		/// These are the values stored in aLock: 0 is unlocked and 1 is locked. UpdateUI_Lock stops
		/// at any other value.
		/// </summary>
		Unlock = 0,
		Lock,
	}

	public static int m_TempIdx = 0;
	public static int m_Gem = 0;

	//------------------------------------------------
	// Static
	//------------------------------------------------

	// UnlockLevel
	public static int[,] UnlockLevelTbl = new int[4, 5]
	{
		{ 0, 25, 30, 35, 40 },
		{ 50, 55, 60, 65, 70 },
		{ 70, 75, 80, 85, 90 },
		{ 100, 105, 110, 115, 120 },
	};

	/// <summary>
	/// LoadRes sets this to the same array reference as User.aSoulScroll, and UpdateNewAlram
	/// compares references, not contents.
	/// </summary>
	public static CSoulScroll[] m_TempSoulScroll = new CSoulScroll[4];

	public static CUnitInfo m_TempUnequipUnit;
	public static CUnitInfo m_TempEquipUnit;
	public static CItem m_TempEquip;
	public static CItem m_TempUnequip;

	//------------------------------------------------
	// Auto Ref
	//------------------------------------------------

	// Start를 사용할 수 없어, Init을 대신 사용 하였습니다.
	public static void Init() 
	{
		m_TempUnequipUnit = new CUnitInfo();
		m_TempEquipUnit = new CUnitInfo();

		m_TempEquip = new CItem();
		m_TempUnequip = new CItem();
	}

	public CpCmd m_CpCmd_BtnClose;

	public GameObject m_goMenu;
	public GameObject m_goPosRoot; 
	public BoxCollider m_BG;

	public CpUI_ItemSlot[] m_aEquip = new CpUI_ItemSlot[5];
	public UISprite[] m_aEquipEnable = new UISprite[5];
	public UILabel[] m_aEquipLabel = new UILabel[5];
	public UILabel m_ulScrollName;
	public UISprite[] m_Page = new UISprite[4];
	public UILabel[] m_Label = new UILabel[5];
	public GameObject[] m_PageLock = new GameObject[4];
	public UISprite[] m_EquipLock = new UISprite[5];
	public UISprite[] m_usSelect = new UISprite[4];
	public UILabel[] m_ulScrollLabel = new UILabel[4];

	// Stage
	public UILabel m_ulStageMenu;
	public UILabel m_ulStageDefault;
	public GameObject m_goExpandMenu;
	public UILabel[] m_ulStageName = new UILabel[7];
	public UISprite[] m_usStageUse = new UISprite[7];

	// 버튼에서의 클릭이 아닌 메뉴 이외의 영역의 클릭 판단 기준(시간, 거리)
	private float fLimitTime = 1.0f;
	/// <summary>
	/// A press and release counts as a horizontal drag only if the release comes within fLimitTime
	/// seconds and the pointer has moved at least this many pixels.
	/// </summary>
	private float fDistance = 200.0f;
	private float fdTime;
	private float fDestPos_X;
	private float fCheckPos_X;
	/// <summary>
	/// Stays true from a mouse press until the release or the timeout in Update.
	/// </summary>
	private bool bScroll;

	public CpUI_SoulScrollAttribute scrollatt;
	public UILabel m_ulSoulattribute;

	public static void LoadRes()
	{
		if (m_This != null)
		{
			return;
		}

		// Builds the panel only once, then attaches the attribute widget under m_goPosRoot and
		// parents the panel to the clipping root. It leaves the panel hidden, and Show activates
		// it.
		GameObject objSoulScroll = ResourceMgr.Instantiate("UI", "Tooltip_SoulScroll", eLoadType.AssetBundle);

		m_This = objSoulScroll.GetComponent<TooltipSoulScroll>();

		// 속성치 UI 생성
		GameObject objAttribute = ResourceMgr.Load("UI", "scrollAttribute", eLoadType.AssetBundle) as GameObject;
		GameObject tmpAttribute = UnityEngine.Object.Instantiate(objAttribute) as GameObject;
		tmpAttribute.transform.parent = m_This.m_goPosRoot.transform;
		
		m_This.scrollatt = tmpAttribute.GetComponent<CpUI_SoulScrollAttribute>();
		m_This.scrollatt.Init();

		objSoulScroll.transform.parent = UIMgr.UIClipping.transform;
		objSoulScroll.transform.localScale = Vector3.one;
		objSoulScroll.transform.localPosition = new Vector3(-5.0f, -2.0f, -30.0f);

		UIMgr.AdjustUISize(objSoulScroll);

		// This is assigned before UpdateUI so that UpdateNewAlram sees the same reference.
		m_TempSoulScroll = User.aSoulScroll;
		UpdateUI();

		m_This.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns true whenever the instance exists, even when its GameObject is inactive.
	/// </summary>
	public static bool IsShow()
	{
		if (m_This == null)
		{
			return false;
		}

		return true;
	}
	
	public static TooltipSoulScroll GetThis()
	{
		if( m_This != null )
			return m_This;

		return null;
	}
	
	public static TooltipSoulScroll Show(bool bShow = true, TooltipSoulScroll.eState state = TooltipSoulScroll.eState.Default)
	{
		if (!bShow)
		{
			if (m_This == null)
			{
				return null;
			}

			m_This.gameObject.SetActive(false);
			// Once the object is destroyed, Unity's null comparison reports m_This as null, so a
			// later Show rebuilds the panel through LoadRes.
			Destroy(m_This.gameObject);
			return null;
		}

		if (m_This == null)
		{
			TooltipSoulScroll.LoadRes();
		}

		m_This.gameObject.SetActive(true);
		
		m_eState = state;

		UpdateUI();
		
		return m_This;
	}
	

	public static void UpdateUI()
	{
		// UpdateScrollPage and UpdateKW use m_This without their own check, so this guard protects
		// them.
		if (m_This == null)
		{
			return;
		}

		UpdateUI_Equip();

		UpdateScrollPage();

		UpdateUI_Lock();

		UpdateKW();

		UpdateUI_ToggleStageMenu();

		UpdateNewAlram();

		// 소울 스크롤 속성치 UI 업데이트
		m_This.scrollatt.UpdateUI();
	}


	public static void UpdateUI_Equip()
	{
		if (m_This == null)
		{
			return;
		}

		// A slot with no valid equipped item is hidden; any other slot shows the item equipped on
		// the current page.
		for (int i = 0; i < 5; i++)
		{
			if (!User.aSoulScroll[(int)TooltipSoulScroll.m_eScrollPage].m_aEquip[i].IsValid())
			{
				m_This.m_aEquip[i].gameObject.SetActive(false);
			}
			else
			{
				m_This.m_aEquip[i].gameObject.SetActive(true);

				m_This.m_aEquip[i].UpdateData(User.aSoulScroll[(int)TooltipSoulScroll.m_eScrollPage].m_aEquip[i]);
			}
		}		
	}


	//--------------------------------------
	// SoulStoneSlot
	//--------------------------------------
	public static void ClickEquipSlot(int nIdx)
	{
		// The page and slot are stored so that a later unlock confirmation or unequip can find its
		// target.
		m_eTempPage = (int)m_eScrollPage;
		m_TempIdx = nIdx;

		// 잠금 해제 가능시
		if (!CheckEquipSlotUnlock((int)m_eScrollPage, nIdx))
		{
			// 첫 슬롯 나머지 슬롯 예외처리
			if (nIdx != 0)
			{
				// A locked slot other than the first can only be unlocked once the slot before it
				// on the same page is unlocked; otherwise a notice opens.
				if(!CheckEquipSlotUnlock((int)m_eScrollPage, nIdx - 1))
				{
					string strMsg = KW.Get("STR_SOUL16");
					MsgBox.Open(eMsgBoxType.OneButton, strMsg, "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					return;
				}
			}

			// Indices 0 to 4 pass through unchanged; any other value unlocks nothing.
			switch (nIdx)
			{
				case 0:
					UnlockSoulStoneSlot((int)m_eScrollPage, 0);
					break;

				case 1:
					UnlockSoulStoneSlot((int)m_eScrollPage, 1);
					break;

				case 2:
					UnlockSoulStoneSlot((int)m_eScrollPage, 2);
					break;

				case 3:
					UnlockSoulStoneSlot((int)m_eScrollPage, 3);
					break;

				case 4:
					UnlockSoulStoneSlot((int)m_eScrollPage, 4);
					break;
			}
		}
		else
		{
			// 장착 유무
			if (User.aSoulScroll[(int)m_eScrollPage].m_aEquip[nIdx].IsValid())
			{
				m_eEquipState = TooltipSoulScroll.eAutoEquip.Unequip;

				TooltipItem.Show(User.aSoulScroll[(int)m_eScrollPage].m_aEquip[nIdx], TooltipItem.eUIState.Default, eTTSide.Left);

				UpdateUI();
			}
			else
			{
				m_eEquipState = TooltipSoulScroll.eAutoEquip.Equip;

				// An empty slot opens the inventory popup on the element tab tied to the slot
				// index: 0 Fire, 1 Water, 2 Tree, 3 Iron, 4 Earth.
				CpUI_InvenItemPopUp.eTab tab = CpUI_InvenItemPopUp.eTab.FireSS;

				switch (nIdx)
				{
					case 0:
						tab = CpUI_InvenItemPopUp.eTab.FireSS;
						break;

					case 1:
						tab = CpUI_InvenItemPopUp.eTab.WaterSS;
						break;

					case 2:
						tab = CpUI_InvenItemPopUp.eTab.TreeSS;
						break;

					case 3:
						tab = CpUI_InvenItemPopUp.eTab.IronSS;
						break;

					case 4:
						tab = CpUI_InvenItemPopUp.eTab.EarthSS;
						break;
				}

				CpUI_InvenItemPopUp.Close();

				CpUI_InvenItemPopUp.Show(CpUI_InvenItemPopUp.eUIState.SoulStoneMix, tab, eTTSide.Right);
				CpUI_InvenItemPopUp.UpdateUI(CpUI_InvenItemPopUp.eUIState.SoulStoneMix, tab);

				if (UIMgr.CurUIState != eUI.SoulScroll)
				{
					TooltipItem.Close(eTTSide.Right);
				}
			}
		}


		UpdateUI();
	}


	//--------------------------------------
	// ScrollPage
	//--------------------------------------
	public static void UpdateScrollPage()
	{
		// For each page, an unlocked first slot hides the lock label and marks only the current
		// page as selected and named. A page whose first slot is locked shows its lock label
		// instead.
		for (int i = 0; i < (int)TooltipSoulScroll.eSoulScrollPage.CNT; i++)
		{
			if (i == (int)TooltipSoulScroll.m_eScrollPage)
			{
				// Page Bar
				m_This.m_Page[i].spriteName = string.Format("scroll_0{0}", i);
			}

			// Page Label
			if (CheckEquipSlotUnlock(i, 0))
			{ 
				m_This.m_ulScrollLabel[i].gameObject.SetActive(false);

				if( i == (int)TooltipSoulScroll.m_eScrollPage )
				{ 
					// The key comes from the page number, so page 0 reads "STR_SOUL01".
					string key = string.Format("STR_SOUL0{0}", i+1);
					Utility.SetTextWithFont(m_This.m_ulScrollName, KW.Get(key));

					m_This.m_usSelect[i].gameObject.SetActive(true);
				}
				else
				{ 
					m_This.m_usSelect[i].gameObject.SetActive(false);
				}
			}
			else
			{
				m_This.m_ulScrollLabel[i].gameObject.SetActive(true);

				m_This.m_usSelect[i].gameObject.SetActive(false);
			}
		}

	}


	/// <summary>
	/// Maps 0 to 3 to a page. Other values leave changePage at LV1, but the lock checks below still
	/// use nValue.
	/// </summary>
	public static void ChangeScrollPageNumber(int nValue)
	{
		TooltipSoulScroll.eSoulScrollPage changePage = TooltipSoulScroll.eSoulScrollPage.LV1;

		switch( nValue )
		{
			case 0:
				changePage = TooltipSoulScroll.eSoulScrollPage.LV1;
				break;

			case 1:
				changePage = TooltipSoulScroll.eSoulScrollPage.LV50;
				break;

			case 2:
				changePage = TooltipSoulScroll.eSoulScrollPage.LV70;
				break;

			case 3:
				changePage = TooltipSoulScroll.eSoulScrollPage.LV100;
				break;	
		}


		// LV50, LV70, LV100 Page 오픈 가능해도 1번 슬로트는 열지 않았으면 못 열게끔
		if (!CheckEquipSlotUnlock(nValue, 0))
		{
			if (nValue != 0)
			{
				// eSoulScrollPage.CNT is 4, so this asks whether the last slot (index 4) of the
				// previous page is unlocked, the same prerequisite UnlockSoulStoneSlot applies.
				if(!CheckEquipSlotUnlock(nValue - 1, (int)TooltipSoulScroll.eSoulScrollPage.CNT))
				{
					string strMsg = KW.Get("STR_SOUL11");
					MsgBox.Open(eMsgBoxType.OneButton, strMsg, "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					return;
				}
			}
			 
				// The page is not switched here, and at most an unlock prompt opens. A later call
				// switches the page once slot 0 is unlocked.
				UnlockSoulStoneSlot(nValue, 0);
		} 
		else
		{ 
			TooltipSoulScroll.m_eScrollPage = changePage;
		}

		UpdateUI(); 
	}


	//--------------------------------------
	// Lock
	//--------------------------------------
	public static void UpdateUI_Lock()
	{		
		if (m_This == null)
		{
			return;
		}

		// Each page's lock icon follows the lock state of that page's slot 0.
		for (int i = 0; i < (int)TooltipSoulScroll.eSoulScrollPage.CNT; i++)
		{
			// An aLock value outside 0 to 1 stops the whole update, leaving this icon, the later
			// icons and the slot pass below as they were.
			if(User.aSoulScroll[i].m_Data.aLock[0] < (int)eLock.Unlock || User.aSoulScroll[i].m_Data.aLock[0] > (int)eLock.Lock)
			{
				return;
			}

			if(User.aSoulScroll[i].m_Data.aLock[0] == (int)eLock.Unlock)
			{
				m_This.m_PageLock[i].gameObject.SetActive(false);
			}
			else
			{
				m_This.m_PageLock[i].gameObject.SetActive(true);
			}
		} 

		for (int i = 0; i < 5; i++)
		{ 
			if (User.aSoulScroll[(int)TooltipSoulScroll.m_eScrollPage].m_Data.aLock[i] < (int)eLock.Unlock || User.aSoulScroll[(int)TooltipSoulScroll.m_eScrollPage].m_Data.aLock[i] > (int)eLock.Lock)
			{
				return;
			}

			if (User.aSoulScroll[(int)TooltipSoulScroll.m_eScrollPage].m_Data.aLock[i] == (int)eLock.Unlock)
			{
				// An unlocked slot shows the plus icon and the empty frame with no level label.
				m_This.m_aEquipEnable[i].spriteName = "Img_plus";
				m_This.m_aEquipEnable[i].gameObject.SetActive(true); 

				m_This.m_EquipLock[i].spriteName = "Frame_RN_ItemEmpty";

				Utility.SetTextWithFont(m_This.m_aEquipLabel[i], "");
			}

			else if (User.aSoulScroll[(int)TooltipSoulScroll.m_eScrollPage].m_Data.aLock[i] == (int)eLock.Lock)
			{ 
				m_This.m_aEquipEnable[i].gameObject.SetActive(false);
				
				m_This.m_EquipLock[i].spriteName = "scroll_lock";

				// A locked slot shows its required level from UnlockLevelTbl; for example, page 1
				// slot 2 shows "LV.60".
				Utility.SetTextWithFont(m_This.m_aEquipLabel[i], string.Format("LV.{0}", UnlockLevelTbl[(int)TooltipSoulScroll.m_eScrollPage, i]));
			}

		}
	}

	/// <summary>
	/// Returns true only when byIdx is 0 to 4 and aLock[byIdx] equals Unlock. byPage must be a
	/// valid index into User.aSoulScroll.
	/// </summary>
	public static bool CheckEquipSlotUnlock(int byPage = 0, int byIdx = 0)
	{ 
		if (byIdx < 0 || byIdx >= 5)
		{
			return false;
		}

		if (byIdx == 0 && User.aSoulScroll[byPage].m_Data.aLock[byIdx] != (int)eLock.Unlock)
		{
			return false;
		}

		if (User.aSoulScroll[byPage].m_Data.aLock[byIdx] != (int)eLock.Unlock)
		{
			return false;
		}

		return true;
	}


	public static void UnlockSoulStoneSlot(int byPage = 0, int byIdx = 0)
	{
		// byIdx 예외처리
		if (byIdx < 0 || byIdx >= 5)
		{
			return;
		}

		// 첫 슬롯이 잠금해제가 가능 한지 해당 page가 잠금해제 되있는지
		if (byIdx == 0 && User.aSoulScroll[byPage].m_Data.aLock[byIdx] != (int)eLock.Lock)
		{
			return;
		}

		// 나머지 슬롯이 잠금해제 가능한지
		if (User.aSoulScroll[byPage].m_Data.aLock[byIdx] != (int)eLock.Lock)
		{
			return;
		}

		// 잠금해제 조건정보 체크
		if (byIdx == 0 && byPage != 0)
		{
			if (User.aSoulScroll[byPage - 1].m_Data.aLock[4] != 0)
			{
				return;
			}
		}
		else if (byPage != 0 && byIdx != 0)
		{
			if (User.aSoulScroll[byPage].m_Data.aLock[byIdx - 1] != 0)
			{
				return;
			}
		}
		// -------------

		int unlockGem = CheckUnlockGem(byPage, byIdx);

		if (byIdx == 0) // 첫 슬롯 잠금해제 시
		{
			if (User.data.nGem < unlockGem)
			{
				// The message shows the shortfall and the full cost; for example, a cost of 500
				// with 320 gems shows 180 and 500.
				string strMsg = string.Format(KW.Get("STR_REFRESHSTORE_11"), unlockGem - User.data.nGem, unlockGem);
				string strMenu = KW.Get("STR_SOUL12");

				MsgBox.Open(eMsgBoxType.BuyGem, strMsg, strMenu, eCmd.ToRefreshStore, eCmd.CloseMsgBox, "default", "default", "default", unlockGem);
				return;
			}

			// The confirmation opens only when no box is showing; if one is already open, the call
			// does nothing more.
			if (!MsgBox.bShow)
			{
				string strMsg = string.Format(KW.Get("STR_SOUL06"), unlockGem);
				string strMenu = KW.Get("STR_SOUL12");

				MsgBox.Open(eMsgBoxType.UseGem, strMsg, strMenu, eCmd.TI_SendUnlockSSSlot, eCmd.CloseMsgBox, "default", "default", "default", User.data.nGem, unlockGem);

				// SendUnlockSoulStone reads these three fields, so they must be set before it
				// runs.
				m_eTempPage = byPage;
				m_TempIdx = byIdx;
				m_Gem = unlockGem;

				UpdateUI();
				return;
			}
		}
		else
		{ 
			// This follows the same flow as the first slot, only with different message keys.
			if (User.data.nGem < unlockGem)
			{
				string strMsg = string.Format(KW.Get("STR_REFRESHSTORE_11"), unlockGem - User.data.nGem, unlockGem);
				string strMenu = KW.Get("STR_SOUL13");

				MsgBox.Open(eMsgBoxType.BuyGem, strMsg, strMenu, eCmd.ToRefreshStore, eCmd.CloseMsgBox, "default", "default", "default", unlockGem);
				return;
			}

			if (!MsgBox.bShow)
			{
				string strMsg = string.Format(KW.Get("STR_SOUL10"), unlockGem);
				string strMenu = KW.Get("STR_SOUL13");
				
				MsgBox.Open(eMsgBoxType.UseGem, strMsg, strMenu, eCmd.TI_SendUnlockSSSlot, eCmd.CloseMsgBox, "default", "default", "default", User.data.nGem, unlockGem);

				m_eTempPage = byPage;
				m_TempIdx = byIdx;
				m_Gem = unlockGem;

				UpdateUI();
				return;
			}
		} 
	}


	public static void SendUnlockSoulStone()
	{
		// The unlock and the gem charge are applied locally from the stored fields before the
		// request is sent. UnlockSoulStoneSlot compared the gem balance with the cost before
		// storing m_Gem.
		User.aSoulScroll[m_eTempPage].m_Data.aLock[m_TempIdx] = (int)eLock.Unlock;
		User.data.nGem -= m_Gem;

		SOULSCROLL_UNLOCK_REQ_C_TO_S packet = new SOULSCROLL_UNLOCK_REQ_C_TO_S(true);
		packet.byIdx = m_eTempPage;
		packet.byUnlockSlot = m_TempIdx;
		 
		Net.Send(LINE.GAME, MSGT.USER, (int)MSG.SOULSCROLL_UNLOCK_REQ, packet);

		UpdateUI();
		CpUI_TrayUserInfo.UpdateUI_UserInfo(); 
	}


    //--------------------------------------
	// SoulStone
	//--------------------------------------
	public static void ProcSendEquipSoulStone(MonoBehaviour comp)
	{ 
		// If the panel is not loaded, this only opens it; the equip request goes through
		// TooltipItem only when the panel exists.
		if (!TooltipSoulScroll.IsShow())
		{ 
			TooltipSoulScroll.Show(true, TooltipSoulScroll.eState.Default);
		}
		else
		{
			TooltipItem.SendEquipSoulStone(comp);
		}
	}


	public static void ProcSendUnequipSoulStone()
	{
		//장착 해제 할 곳이 없을 시
		int emptyIdx = User.FindEmptySoulStoneSlot();

		// -1 means the inventory has no empty soul stone slot, so unequipping is refused with a
		// notice.
		if (emptyIdx == -1)
		{
			string strMsg = KW.Get("STR_SOUL15");
			MsgBox.Open(eMsgBoxType.OneButton, strMsg, "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
			return;
		}

		//장착중인 소울스톤 시리얼을 인벤의 비어있는 슬롯에 넣어줌
		CItem tempItem = User.GetSoulStone( User.aSoulScroll[m_eTempPage].m_aEquip[m_TempIdx].m_Data.Serial );
		if( tempItem == null || !tempItem.IsValid() )
		{
			return;
		}

		// The cost rises by 5000 per grade; for example, grade 0 costs 5000 and grade 2 costs
		// 15000.
		int ss_Cost = ( tempItem.m_Tbl.nGrade + 1 ) * 5000;

		User.SoulStone[emptyIdx].Swarp(tempItem);

		//장착해제를하고 비용을 제한다.
		User.data.nMoney -= ss_Cost;

		UNEQUIP_SOULSTONE_REQ_C_TO_S packet = new UNEQUIP_SOULSTONE_REQ_C_TO_S(true);
		packet.byIdx = (int)m_eScrollPage;
		// After the exchange, the packet reads the stone from User.SoulStone[emptyIdx], and the
		// scroll slot sent is its table sub type rather than m_TempIdx.
		packet.byUnequipSlot = (byte)User.SoulStone[emptyIdx].m_Tbl.nSubType;
		packet.aItemSerial = User.SoulStone[emptyIdx].m_Data.Serial;
		Net.Send(LINE.GAME, MSGT.USER, (int)MSG.UNEQUIP_SOULSTONE_REQ, packet);

		// 장착 해제될 시 UnitInfo 갱신
		UpdateUI();


		CpUI_InvenItemPopUp.UpdateUI(CpUI_InvenItemPopUp.m_eUIState, CpUI_InvenItemPopUp.m_eTab);
		CpUI_TrayUserInfo.UpdateUI_UserInfo();

		TooltipItem.Close(eTTSide.Left);
	}


	//--------------------------------
	// Unlock
	//--------------------------------
	public static int CheckUnlockGem(int byPage, int bySlot)
	{
		// Rows are pages and columns are slots. Page 0 slot 0 is free, and the first slot of each
		// later page costs the most; for example, page 2 slot 0 costs 700 and slot 1 costs 375.
		// Indices outside 4x5 throw IndexOutOfRangeException.
		int[,] unlockGem = new int[4, 5] 
		{
			{ 0, 125, 150, 175, 200 },
			{ 500, 275, 300, 325, 350 },
			{ 700, 375, 400, 425, 450 },
			{ 1000, 525, 550, 575, 600}
		};

		return unlockGem[byPage, bySlot];
	}

 
	public static bool UpdateNewAlram()
	{
		// This compares array references, not contents, so it is true only after m_TempSoulScroll
		// has been pointed at a different array than User.aSoulScroll.
		if (m_TempSoulScroll != User.aSoulScroll)
		{
			return true;
		}

		return false;
	}


	//--------------------------
	// KW
	//--------------------------
	public static void UpdateKW()
	{
		Utility.SetTextWithFont(m_This.m_ulSoulattribute, KW.Get("STR_SOUL14"));
		Utility.SetTextWithFont(m_This.m_ulStageDefault, KW.Get("STR_SOUL17"));
	}


	//--------------------------------
	// StageAble
	//--------------------------------
	public static void Show_StageToggle()
	{
		if (m_This == null)
		{
			return;
		}

		if (m_bStageToggle)
		{
			m_bStageToggle = false;
		}
		else
		{
			m_bStageToggle = true;
		}

		UpdateUI_ToggleStageMenu();
	}

	
	public static void ChangeStageMenu(int nValue)
	{
		if (m_This == null)
		{
			return;
		}

		// CNT means no stage, and any value outside 0 to 6 maps to it.
		eStageType eType = eStageType.CNT;

		// 토글 버튼에서 넘어온 값 Mapping
		switch( nValue )
		{
			case 0:
				eType = eStageType.Raid;
				break;

			case 1:
				eType = eStageType.EndlessDungeon;
				break;

			case 2:
				eType = eStageType.BattleArena;
				break;

			case 3:
				eType = eStageType.Labyrinth;
				break;

			case 4:
				eType = eStageType.Normal;
				break;

			case 5:
				eType = eStageType.GuildRaid;
				break;

			case 6:
				eType = eStageType.GuildWar;
				break;

			default:
				eType = eStageType.CNT;
				break;
		}

		// Each stage type may be used by only one page. Picking a type already held by any page,
		// including the current one, just closes the menu.
		for (int i = 0; i < (int)TooltipSoulScroll.m_CurStageType.Length; i++)
		{
			// 이미 이 Stage로 설정이 되어있는지 확인
			if (TooltipSoulScroll.m_CurStageType[i] == eType)
			{
				CpDebug.Log("Already Stage Type");

				TooltipSoulScroll.m_bStageToggle = false;
				UpdateUI_ToggleStageMenu();
				return;
			}
		}

		// The choice is stored in both the view array and User data, then sent to the server with
		// the page index.
		TooltipSoulScroll.m_CurStageType[(int)TooltipSoulScroll.m_eScrollPage] = eType;

		User.aSoulScroll[(int)TooltipSoulScroll.m_eScrollPage].m_Data.byType = (byte)eType;

		// 서버
		SOULSCROLL_STAGE_REQ_C_TO_S packet = new SOULSCROLL_STAGE_REQ_C_TO_S(true);
		packet.byIdx = (byte)TooltipSoulScroll.m_eScrollPage;
		packet.byType = (byte)TooltipSoulScroll.m_CurStageType[(int)TooltipSoulScroll.m_eScrollPage];

		Net.Send(LINE.GAME, MSGT.USER, (int)MSG.SOULSCROLL_STAGE_REQ, packet);
		 
		// 토글 false
		TooltipSoulScroll.m_bStageToggle = false;

		UpdateUI();
	}


	/// <summary>
	/// Closes the dropdown when a click misses it. A hit on an object whose name contains a menu
	/// keyword, or on the expand menu's parent, keeps it open, while any other hit or no hit at all
	/// closes it.
	/// </summary>
	private void Default_ToggleMenu(Ray ray)
	{
		RaycastHit hit;
		if( Physics.Raycast( ray, out hit ) )
		{
			if(hit.transform.name.Contains("expand") ||
				hit.transform.name.Contains("raid") || 
				hit.transform.name.Contains("endless") ||
				hit.transform.name.Contains("battlearena") ||
				hit.transform.name.Contains("labyrinth") ||
				hit.transform.name.Contains("normal") ||
				hit.transform.name.Contains("guild_raid") ||
				hit.transform.name.Contains("guild_war"))
			{
				return;
			}
			else
			{
				if (hit.transform.name != m_goExpandMenu.transform.parent.name)
				{
					m_bStageToggle = false; 
				}
			}
		}
		else
		{
			m_bStageToggle = false;
		}

		UpdateUI_ToggleStageMenu();
	}


	public static void UpdateUI_ToggleStageMenu()
	{
		if (m_This == null)
		{
			return;
		}

		for (int i = 0; i < m_CurStageType.Length; i++)
		{
			// This is rebuilt from User data on every redraw, so the display always follows the
			// saved byType.
			m_CurStageType[i] = (eStageType)User.aSoulScroll[i].m_Data.byType;
		}

		// 스테이지 에이블 표기
		for (int i = 0; i < m_This.m_ulStageName.Length; i++)
		{
			m_This.m_ulStageName[i].gameObject.SetActive(m_bStageToggle);
		}

		// The row order 0 to 6 matches the index mapping in ChangeStageMenu.
		Utility.SetTextWithFont(m_This.m_ulStageName[0], KW.Get("STR_MENU_RAID"));
		Utility.SetTextWithFont(m_This.m_ulStageName[1], KW.Get("STR_MESSAGE_74"));
		Utility.SetTextWithFont(m_This.m_ulStageName[2], KW.Get("STR_MESSAGE_31"));
		Utility.SetTextWithFont(m_This.m_ulStageName[3], KW.Get("STR_LABYRINTH00"));
		Utility.SetTextWithFont(m_This.m_ulStageName[4], KW.Get("STR_MENU_EXPLORE"));
		Utility.SetTextWithFont(m_This.m_ulStageName[5], KW.Get("STR_GUILD72"));
		Utility.SetTextWithFont(m_This.m_ulStageName[6], KW.Get("STR_GUILD74"));
		
		switch (m_CurStageType[(int)m_eScrollPage])
		{
			case eStageType.Raid:
				Utility.SetTextWithFont(m_This.m_ulStageMenu, KW.Get("STR_MENU_RAID"));
				break;

			case eStageType.EndlessDungeon:	
				Utility.SetTextWithFont(m_This.m_ulStageMenu, KW.Get("STR_MESSAGE_74"));
				break;

			case eStageType.BattleArena:	
				Utility.SetTextWithFont(m_This.m_ulStageMenu, KW.Get("STR_MESSAGE_31"));
				break;

			case eStageType.Labyrinth:		
				Utility.SetTextWithFont(m_This.m_ulStageMenu, KW.Get("STR_LABYRINTH00"));
				break;

			case eStageType.Normal:			
				Utility.SetTextWithFont(m_This.m_ulStageMenu, KW.Get("STR_MENU_EXPLORE"));
				break;

			case eStageType.GuildRaid:		
				Utility.SetTextWithFont(m_This.m_ulStageMenu, KW.Get("STR_GUILD72"));
				break;

			case eStageType.GuildWar:		
				Utility.SetTextWithFont(m_This.m_ulStageMenu, KW.Get("STR_GUILD74"));
				break;

			default:	
				Utility.SetTextWithFont(m_This.m_ulStageMenu, KW.Get("STR_SOUL17"));
				break;
		} 

		for (int i = 0; i < m_This.m_usStageUse.Length; i++)
		{
			m_This.m_usStageUse[i].gameObject.SetActive(false);
		}

		for (int i = 0; i < m_CurStageType.Length; i++)
		{
			int nIdx = 0;

			// Converts a stage type to its dropdown row. CNT or any unknown type becomes 14, which
			// the range check below skips, so that page gets no marker.
			switch (m_CurStageType[i])
			{
				case eStageType.Raid:
					nIdx = 0;
					break;

				case eStageType.EndlessDungeon:
					nIdx = 1;
					break;

				case eStageType.BattleArena:
					nIdx = 2;
					break;

				case eStageType.Labyrinth:
					nIdx = 3;
					break;

				case eStageType.Normal:
					nIdx = 4;
					break;

				case eStageType.GuildRaid:
					nIdx = 5;
					break;

				case eStageType.GuildWar:
					nIdx = 6;
					break;

				default:
					nIdx = 14;
					break;
			}
			
			// Returning here when the current page's first slot is locked skips the remaining
			// markers and the final m_goExpandMenu update.
			if(User.aSoulScroll[(int)m_eScrollPage].m_Data.aLock[0] == (int)eLock.Lock)
			{ 
				return;
			}

			if(nIdx >= 0 && nIdx <= 6)
			{
				// The marker sprite names the page that uses this stage; for example, page 2 gives
				// "scroll_02".
				m_This.m_usStageUse[nIdx].spriteName = string.Format("scroll_0{0}", i);
				m_This.m_usStageUse[nIdx].gameObject.SetActive(true);
			}
			else
			{
				continue;
			}
		}

		// 토글 표시 갱신
		m_This.m_goExpandMenu.SetActive(m_bStageToggle);
	}


	// 마우스가 왼쪽이든 뭐든 클릭 시 확인하며 다른 영역 클릭 시 메뉴를 닫는 역할
	void Update()
	{
		// Runs each frame. Outside the soul scroll screen it forces the dropdown closed; while the
		// dropdown is open, a click goes to Default_ToggleMenu; otherwise it tracks a press as a
		// possible horizontal drag.
		if (m_This == null)
		{
			return;
		}

		if (UIMgr.CurUIState != eUI.SoulScroll)
		{
			m_bStageToggle = false;
			return;
		}

		if(Input.GetMouseButtonDown(0) && m_bStageToggle)
		{
			Ray ray = UIMgr.UICamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			Default_ToggleMenu(ray);
			return;
		}

		if(Input.GetMouseButtonDown(0) && !bScroll)
		{
			bScroll = true;
			fdTime = 0f;
			fDestPos_X = Input.mousePosition.x;
			fCheckPos_X = fDestPos_X;
		}

		if(bScroll)
		{
			fdTime += Time.deltaTime;

			// The drag check gives up once the press lasts fLimitTime seconds or more; for
			// example, a 1.2 s hold is dropped.
			if (fdTime >= fLimitTime)
			{
				bScroll = false;
				fdTime = 0f;
				return;
			}

			if(Input.GetMouseButtonUp(0))
			{
				bScroll = false;
				fdTime = 0f;

				fCheckPos_X = Input.mousePosition.x;

				// For example, a press at x=500 and a release at x=350 give a distance of 150,
				// which is under 200, so the release is ignored.
				float abs = fDestPos_X - fCheckPos_X;

				if (Mathf.Abs(abs) < fDistance)
				{
					return;
				}
			}
		}
    }


	//--------------------------- Time Event
	public static void SoulScrollUnlockRefresh()
	{
		// Unlocks every slot whose required level in UnlockLevelTbl is at or below the user's
		// level and never relocks a slot. For example, level 57 unlocks all of page 0 and slots 0
		// and 1 of page 1 (50 and 55). Page 0 slot 0 needs level 0, so it always ends up unlocked.
		for (int i = 0; i < (int)eSoulScrollPage.CNT; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				if (User.data.byLevel >= UnlockLevelTbl[i, j])
				{
					User.aSoulScroll[i].m_Data.aLock[j] = 0;
				}
			}
		}
	}
}
