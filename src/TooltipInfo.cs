/*
 * Shows one tooltip for an item or unit under a UI element. Show(true, ...) calls
 * GetComponentType, which reads the element's components and fills the shared static state
 * (m_eCompType, m_tbl, m_UnitTbl, m_Item). It then instantiates the tooltip prefab, copies the
 * element's layer onto it, lets UpdateUI fill the name, type and grade icons through
 * Set_DescriptInfo and Set_ResumeScale, and places it with Set_TooltipInfoPos. Every field the
 * static methods use is static, so Show destroys whatever m_This still holds before making a new
 * tooltip. The instance's Update destroys it on a left click or once m_fDelayTime seconds pass,
 * and Init then clears the static references.
 */
using UnityEngine;
using System;

public class TooltipInfo : MonoBehaviour {

	/// <summary>
	/// CNT marks "no usable target": Show builds nothing unless GetComponentType leaves one of the
	/// other four values in m_eCompType.
	/// </summary>
	public enum eCompType
	{
		Item,
		Unit,
		ChatItem,
		ChatUnit,
		CNT,
	};

	public UISprite 	m_usBGFrame;

	public UISprite 	m_usType;
	public UISprite 	m_usGrade;

	public UILabel 		m_ulName;

	public UILabel 		m_ulBaseOpt;
	public UILabel 		m_ulDesc;
	public UILabel 		m_ulOption;

	public Transform 	m_tfBG;
	public Transform 	m_tfInfo;

	/// <summary>
	/// m_This and m_TooltipInfo refer to the current tooltip object and its component; every static
	/// method below reads through m_TooltipInfo, and Init sets both back to null.
	/// </summary>
	public static GameObject 	m_This;
	public static TooltipInfo 	m_TooltipInfo;

	/// <summary>
	/// Written by GetComponentType and read by UpdateUI and Set_DescriptInfo; the Item cases read
	/// m_tbl and the Unit cases read m_UnitTbl.
	/// </summary>
	public static eCompType 	m_eCompType = eCompType.CNT;
	/// <summary>
	/// Absolute Time.time at which Update destroys the tooltip, set in Show to the current time
	/// plus m_fDelayTime (2 seconds by default).
	/// </summary>
	static float 				m_fDestoryTime;
	static private float 		m_fDelayTime = 2.0f;

	static private Vector3 		m_vInitPos = new Vector3(0.0f, 0.0f, -200.0f);
	static private CItem 		m_Item = null;
	static private CItemData 	m_tbl = null;
	static private CUnitData 	m_UnitTbl = null;

	/// <summary>
	/// bShow true builds a tooltip for gameObj, and nIndex is only read for chat-list rows; bShow
	/// false destroys the current tooltip, if any, and resets the static state.
	/// </summary>
	public static void Show(bool bShow, int nIndex, GameObject gameObj = null)
	{
		if(bShow == true)
		{
			if(gameObj == null)
				return;

			if( m_This != null)
				Destroy(m_This);

			GetComponentType(gameObj, nIndex);

			// GetComponentType can leave CNT, or can return early for chat rows, so only the four
			// valid types go on to create a prefab.
			if(m_eCompType != eCompType.Item &&
				m_eCompType != eCompType.Unit &&
				m_eCompType != eCompType.ChatItem &&
			  	m_eCompType != eCompType.ChatUnit)
				return;

			m_This = ResourceMgr.Instantiate("UI", "Tooltip_Info");
			// Assigning transform.parent keeps the world transform, so the local scale is reset to
			// one and the local position to m_vInitPos right after the reparent.
			m_This.transform.parent = UIMgr.UIClipping.transform;
			m_This.transform.localScale = Vector3.one;
			m_This.transform.localPosition = m_vInitPos;

			// Everything called below (UpdateUI, Set_TooltipInfoPos) works through m_TooltipInfo,
			// so it must be set before them.
			m_TooltipInfo = (TooltipInfo)m_This.GetComponent<TooltipInfo>();

			if(gameObj != null)
			{
				// Change Target Layer
				int targetLayer = gameObj.layer;
				// The layer goes to the root and to the direct children of m_tfBG and m_tfInfo
				// only; deeper descendants keep the prefab's layer.
				m_This.layer = targetLayer;

				for(int i = 0; i < m_TooltipInfo.m_tfBG.childCount; i++)
					m_TooltipInfo.m_tfBG.GetChild(i).gameObject.layer = targetLayer;

				for(int i = 0; i < m_TooltipInfo.m_tfInfo.childCount; i++)
					m_TooltipInfo.m_tfInfo.GetChild(i).gameObject.layer = targetLayer;
			}

			// UpdateUI must run first: Set_ResumeScale, called from it, changes the background
			// scale that Set_TooltipInfoPos reads for its screen-edge checks.
			UpdateUI();
			Set_TooltipInfoPos(gameObj);

			m_fDestoryTime = Time.time + m_fDelayTime;
		}
		else
		{
			if(m_This == null)
				return;

			Destroy(m_This);
			// Unity destroys objects at the end of the frame, and Init drops the static references
			// right away, so a following Show starts from CNT.
			Init();
		}
	}

	// 요소의 어떤 타입 컴포넌트 호출
	static void GetComponentType(GameObject gameObj, int nIndex)
	{
		// Components are checked in a fixed order (item slot, unit icon, chat list, attendance
		// slot) and the first match wins; an object with none of them leaves m_eCompType as it
		// was.
		if(gameObj == null)
		{
			CpDebug.Log("Not Object");
			return;
		}

		if(gameObj.GetComponent<CpUI_ItemSlot>() != null)
		{
			m_eCompType = eCompType.Item;
			m_tbl = gameObj.GetComponent<CpUI_ItemSlot>().m_Tbl;
			m_Item = gameObj.GetComponent<CpUI_ItemSlot>().m_Item;

			// A slot with no item or no table data is treated as no target.
			if(m_Item == null || m_tbl == null)
				m_eCompType = eCompType.CNT;
		}
		else if(gameObj.GetComponent<CpUI_UnitIcon>() != null)
		{
			m_eCompType = eCompType.Unit;
			CUnitInfo unit = gameObj.GetComponent<CpUI_UnitIcon>().m_UnitInfo;

			m_UnitTbl = unit != null ? unit.tbl : null;

			if(m_UnitTbl == null || unit == null)
				m_eCompType = eCompType.CNT;
		}
		else if(gameObj.GetComponent<CpUI_ChatList>() != null)
		{
			// nIndex is converted to an index into Chatting.m_ChatList; only EventAlram rows go
			// on, and other rows return without touching m_eCompType.
			int index = CpUI_Chatting.GetDataIndex(nIndex);
			
			CChatting tbl = Chatting.m_ChatList[index];

			if(tbl == null)
			{
				MsgBox.Open(eMsgBoxType.Dev, " (GetComponentType1) - "+index, "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
				return;
			}

			if(tbl.m_eType != eChatting.EventAlram)
				return;

			// Item alarms are looked up in ItemTbl; any other event type is treated as a unit and
			// looked up in UnitTbl, both by m_wIndex.
			if(tbl.m_EventType == eEventAlarmType.Item)
			{
				
				m_eCompType = eCompType.ChatItem;
				
				CItemData itemtbl = ItemTbl.GetData(tbl.m_wIndex);
				if(itemtbl == null)
				{
					MsgBox.Open(eMsgBoxType.Dev, " (GetComponentType2) - " + tbl.m_wIndex, "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					return;
				}
				else
				{
					m_tbl = itemtbl;
				}
			}
			else
			{
				m_eCompType = eCompType.ChatUnit;
				
				CUnitData unittbl = UnitTbl.GetData(tbl.m_wIndex);
				if(unittbl == null)
				{
					MsgBox.Open(eMsgBoxType.Dev, " (GetComponentType3) - " + tbl.m_wIndex, "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
					return;
				}
				else
				{
					m_UnitTbl = unittbl;
				}
			}
		}
		else if(gameObj.GetComponent<CpUI_Attendance_Slot>() != null)
		{
			CAttendanceData tbl  = gameObj.GetComponent<CpUI_Attendance_Slot>().tbl;
			if(tbl == null)
			{
				m_eCompType = eCompType.CNT;
				return;
			}

			// A Unit reward is looked up in UnitTbl and any other reward type in ItemTbl, both by
			// RewardCode; a failed lookup sets CNT and still stores the null result.
			switch(tbl.rewardType)
			{
			case eRewardType.Unit:
				{
					m_eCompType = eCompType.Unit;
					
					CUnitData unittbl = UnitTbl.GetData(tbl.RewardCode);
					if(unittbl == null)
					{
						m_eCompType = eCompType.CNT;
					}
					m_UnitTbl = unittbl;
				}
				break;

			default:
				{
					m_eCompType = eCompType.Item;
					
					CItemData itemtbl = ItemTbl.GetData(tbl.RewardCode);
					if(itemtbl == null)
					{
						m_eCompType = eCompType.CNT;
					}
					m_tbl = itemtbl;
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Grows the background frame to fit the labels. A label's height is relativeSize.y times
	/// localScale.y, and relativeSize.y is subtracted from it, e.g. a description with
	/// relativeSize.y 3 and scale 20 adds 60 - 3 = 57. It runs only when more than one label has
	/// text or any relativeSize.y exceeds 1. The frame's current scale is added to, not reset, so
	/// it is called once per fresh prefab.
	/// </summary>
	public static void Set_ResumeScale()
	{
		float fBaseOpt = m_TooltipInfo.m_ulBaseOpt.relativeSize.y * m_TooltipInfo.m_ulBaseOpt.transform.localScale.y;
		float fDesc = m_TooltipInfo.m_ulDesc.relativeSize.y * m_TooltipInfo.m_ulDesc.transform.localScale.y;
		float fOption = m_TooltipInfo.m_ulOption.relativeSize.y * m_TooltipInfo.m_ulOption.transform.localScale.y;

		Vector3 vBG = m_TooltipInfo.m_usBGFrame.transform.localScale;

		int cnt = 0;
		if(m_TooltipInfo.m_ulBaseOpt.text != string.Empty) cnt++;
		if(m_TooltipInfo.m_ulDesc.text != string.Empty) cnt++;
		if(m_TooltipInfo.m_ulOption.text != string.Empty) cnt++;

		if(cnt > 1 || m_TooltipInfo.m_ulBaseOpt.relativeSize.y > 1 ||
		   			  m_TooltipInfo.m_ulDesc.relativeSize.y > 1 || 
		   			  m_TooltipInfo.m_ulOption.relativeSize.y > 1)
		{
			if(m_TooltipInfo.m_ulBaseOpt.text != string.Empty)
				vBG.y += fBaseOpt - m_TooltipInfo.m_ulBaseOpt.relativeSize.y;

			if(m_TooltipInfo.m_ulDesc.text != string.Empty)
				vBG.y += fDesc - m_TooltipInfo.m_ulDesc.relativeSize.y;

			if(m_TooltipInfo.m_ulOption.text != string.Empty)
				vBG.y += fOption - m_TooltipInfo.m_ulOption.relativeSize.y;

			m_TooltipInfo.m_usBGFrame.transform.localScale = vBG;
		}
	}

	public static void Set_TooltipInfoPos(GameObject gameObj)
	{
		if(gameObj == null)
			return;

		// 오브젝트 위치 파악
		m_TooltipInfo.transform.parent = gameObj.transform;
		// Parenting to the element and zeroing the local position puts the tooltip on the element;
		// the reparent to UIMgr.UINormal below keeps that world position, so vPos becomes the
		// element's position in UINormal space.
		m_TooltipInfo.transform.localScale = Vector3.one;
		m_TooltipInfo.transform.localPosition = Vector3.zero;

		// 컬링 파악
		m_TooltipInfo.transform.parent = UIMgr.UINormal.transform;
		m_TooltipInfo.transform.localScale = Vector3.one;
		Vector3 vPos = m_TooltipInfo.transform.localPosition;
		
		Vector3 vScaleBG = m_TooltipInfo.m_usBGFrame.transform.localScale;
		// The horizontal shift is 43% of the frame width and the vertical shift is 1% of its
		// height; the later +10 and the fixed z of -360 are applied on top of these.
		float fMove_X = vScaleBG.x * 0.43f;
		float fMove_Y = vScaleBG.y * 0.01f;
		float fMove_Z = vScaleBG.z;

		Vector3 vDest = new Vector3(0, 0, 0);

		// 좌, 우 판별
		int vDir = Check_CullingScreen_X(vPos.x, vScaleBG.x);
		// Check_CullingScreen_X returns 0 for left, 1 for right and -1 when neither fits, and -1
		// leaves vDest at the origin. For example, vPos.x 500 with frame width 200 fits on the
		// left (test span 280..480), so vDest.x = 500 - 86 = 414.
		if(vDir == 0) // 좌
			vDest = new Vector3(vPos.x - fMove_X, (vPos.y - fMove_Y) + 10.0f, -360.0f);
		else if(vDir == 1) // 우
		{
			vDest = new Vector3(vPos.x + fMove_X, (vPos.y - fMove_Y) + 10.0f, -360.0f);
			// On the right side the frame is mirrored 180 degrees about Y.
			m_TooltipInfo.m_usBGFrame.transform.localRotation = Quaternion.Euler(new Vector3(0, 180.0f, 0));
		}

		// 상, 하 판별
		bool bCull = Check_CullingScreen(vDest, vScaleBG);
		
		// When the spot is out of bounds: a top above 280 is clamped to 270, and a bottom below
		// -360 moves the tooltip above the element (vPos.y + frame height + 10) with the frame
		// lowered 10 and its sprite swapped. Horizontal overflow only logs, and x is never
		// corrected.
		if(bCull != true)
			m_TooltipInfo.transform.localPosition = vDest;

		if(bCull == true)
		{
			// 위로
			if(vDest.y > 280.0f)
				vDest.y = 270.0f;

			// 아래로
			else if(vDest.y - vScaleBG.y < -360.0f)
			{
				Vector3 vPosBG = m_TooltipInfo.m_usBGFrame.transform.localPosition;
				m_TooltipInfo.m_usBGFrame.transform.localPosition = new Vector3(vPosBG.x, vPosBG.y - 10.0f, vPosBG.z);
				vDest.y = vPos.y + vScaleBG.y + 10.0f;
				m_TooltipInfo.m_usBGFrame.spriteName = "Frame_Tooltip_02";
			}
			// 그 외 컬링 에러
			else
				CpDebug.Log("Culling Error - Call by JW");

			m_TooltipInfo.transform.localPosition = vDest;
		}
	}

	/// <summary>
	/// The left side is tried first with the frame centre 0.6 widths left of fDest, then the right
	/// side 0.6 widths right; each must lie within -640..640. nResult is only ever -1, so failing
	/// both returns -1.
	/// </summary>
	public static int Check_CullingScreen_X(float fDest, float fAddScale)
	{
		int nResult = -1;
		// 좌
		{
			float fCheckPos = fDest - fAddScale * 0.6f;
			
			if(fCheckPos - fAddScale * 0.5f < -640.0f || fCheckPos + fAddScale * 0.5f > 640.0f)
				nResult = -1;
			else
				return 0;
		}

		// 우
		{
			float fCheckPos = fDest + fAddScale * 0.6f;
			
			if(fCheckPos - fAddScale * 0.5f < -640.0f || fCheckPos + fAddScale * 0.5f > 640.0f)
				nResult = -1;
			else
				return 1;
		}

		return nResult;
	}

	/// <summary>
	/// vDest.y is the frame's top edge, so its bottom is vDest.y minus the frame height. It returns
	/// true when the frame crosses x = ±640, the top goes above 280, or the bottom goes below -360.
	/// </summary>
	public static bool Check_CullingScreen(Vector3 vDest, Vector3 vBGScale)
	{
		if(vDest.x - vBGScale.x * 0.5f < -640.0f ||
		   vDest.x + vBGScale.x * 0.5f > 640.0f ||
		   vDest.y > 280.0f ||
		   vDest.y - vBGScale.y < -360.0f)
		{
			return true;
		}

		return false;
	}

	/// <summary>
	/// The name comes from aName indexed by the current language. An unlisted item grade (outside
	/// 0..5) or an unlisted unit class or grade leaves an empty sprite name. The grade icon is
	/// pushed right by the name's rendered width plus 10 from the prefab's position; this happens
	/// once per fresh instance.
	/// </summary>
	public static void UpdateUI()
	{
		switch(m_eCompType)
		{
		case eCompType.Item:
		case eCompType.ChatItem:
			{
				if(m_tbl == null)
					return;

				// Update Tooltip Name
				string strName = m_tbl.aName[(int)Main.m_eLanguage];
				Utility.SetTextWithFont(m_TooltipInfo.m_ulName, strName);

				// Update Tooltip Type
				string strTypeName = string.Empty;
				string strGradeName = string.Empty;
				switch(m_tbl.itemType)
				{
				case eItemType.Weapon:
				case eItemType.Ring:
					{
						strTypeName = "Img_tooltip_01";
						break;
					}
				case eItemType.Armor:
				case eItemType.Necklace:
					{
						strTypeName = "Img_tooltip_02";
						break;
					}

				// 영웅석
				case eItemType.HeroStone:
				case eItemType.Source:
				case eItemType.Essence:
					{
						strTypeName = "Img_tooltip_04";
						break;
					}

				default:
					{
						strTypeName = "Img_tooltip_03";
						break;
					}
				}
				m_TooltipInfo.m_usType.spriteName = strTypeName;

				// Update Tooltip Grade
				switch (m_tbl.nGrade)
				{
				case 0:
					{
						strGradeName = "Img_RN_Star_01";
						break;
					}
				case 1:
					{
						strGradeName = "Img_RN_Star_02";
						break;
					}
				case 2:
					{
						strGradeName = "Img_RN_Star_03";
						break;
					}
				case 3:
					{
						strGradeName = "Img_RN_Star_04";
						break;
					}
				case 4:
					{
						strGradeName = "Img_RN_Star_05";
						break;
					}
				case 5:
					{
						strGradeName = "Img_RN_Star_06";
						break;
					}
				}

				m_TooltipInfo.m_usGrade.spriteName = strGradeName;

				// 매직
				float fNameXScale = m_TooltipInfo.m_ulName.relativeSize.x * m_TooltipInfo.m_ulName.transform.localScale.x;
				Vector3 vGradePos = m_TooltipInfo.m_usGrade.transform.localPosition;
				m_TooltipInfo.m_usGrade.transform.localPosition = new Vector3(vGradePos.x + fNameXScale + 10.0f, vGradePos.y, vGradePos.z);
			}
			break;

		case eCompType.Unit:
		case eCompType.ChatUnit:
			{
				if(m_UnitTbl == null)
					return;

				// Update Tooltip Name
				Utility.SetTextWithFont(m_TooltipInfo.m_ulName, m_UnitTbl.aName[(int)Main.m_eLanguage]);

				// Update Tooltip Type
				string strTypeName = string.Empty;
				string strGradeName = string.Empty;
				switch(m_UnitTbl.classType)
				{
				case eClassType.Attacker:
					{
						strTypeName = "Img_UnitType_Dealer_s";
						break;
					}
				case eClassType.Defencer:
					{
						strTypeName = "Img_UnitType_Tanker_s";
						break;
					}
				case eClassType.Supporter:
					{
						strTypeName = "Img_UnitType_Healer_s";
						break;
					}
				case eClassType.Mage:
					{
						strTypeName = "Img_UnitType_Supporter_s";
						break;
					}
				}
				m_TooltipInfo.m_usType.spriteName = strTypeName;

				// Update Tooltip Grade
				switch (m_UnitTbl.grade)
				{
				case eGrade.Normal:
					{
						strGradeName = "Img_RN_Star_01";
						break;
					}
				case eGrade.Magic:
					{
						strGradeName = "Img_RN_Star_02";
						break;
					}
				case eGrade.Rare:
					{
						strGradeName = "Img_RN_Star_03";
						break;
					}
				case eGrade.Master:
					{
						strGradeName = "Img_RN_Star_04";
						break;
					}
				case eGrade.Unique:
					{
						strGradeName = "Img_RN_Star_05";
						break;
					}
				case eGrade.Legend:
					{
						strGradeName = "Img_RN_Star_06";
						break;
					}
				}

				m_TooltipInfo.m_usGrade.spriteName = strGradeName;

				// 매직
				float fNameXScale = m_TooltipInfo.m_ulName.relativeSize.x * m_TooltipInfo.m_ulName.transform.localScale.x;
				Vector3 vGradePos = m_TooltipInfo.m_usGrade.transform.localPosition;
				m_TooltipInfo.m_usGrade.transform.localPosition = new Vector3(vGradePos.x + fNameXScale + 10.0f, vGradePos.y, vGradePos.z);
			}
			break;
		}

		// Update Tooltip Info
		Set_DescriptInfo();

		// Update Scale
		Set_ResumeScale();
	}

	/// <summary>
	/// All three labels are cleared first, so Set_ResumeScale counts only the text set here. Hidden
	/// labels still count if they hold text.
	/// </summary>
	public static void Set_DescriptInfo()
	{
		// Text reset.
		Utility.SetTextWithFont(m_TooltipInfo.m_ulBaseOpt, string.Empty);
		Utility.SetTextWithFont(m_TooltipInfo.m_ulDesc, string.Empty);
		Utility.SetTextWithFont(m_TooltipInfo.m_ulOption, string.Empty);

		switch(m_eCompType)
		{
		case eCompType.Item:
		case eCompType.ChatItem:
			{
				if(m_tbl == null)
					return;

				switch(m_tbl.itemType)
				{
				case eItemType.Card:
					{
						// The base-option label is hidden for cards, so the description takes its
						// position.
						m_TooltipInfo.m_ulDesc.transform.localPosition = m_TooltipInfo.m_ulBaseOpt.transform.localPosition;
						Utility.SetTextWithFont(m_TooltipInfo.m_ulDesc, m_tbl.desc[(int)Main.m_eLanguage]);

						m_TooltipInfo.m_ulBaseOpt.gameObject.SetActive(false);
						m_TooltipInfo.m_ulDesc.gameObject.SetActive(true);
						m_TooltipInfo.m_ulOption.gameObject.SetActive(false);
					}
					break;

				case eItemType.Weapon:
				case eItemType.Armor:
				case eItemType.Necklace:
				case eItemType.Ring:
					{
						// 능력치
						string strOption = string.Empty;

						switch(m_tbl.itemType)
						{
						case eItemType.Weapon:
							strOption = TooltipItem.GetOptionString(eContEff.AD);
							break;

						case eItemType.Armor:
							strOption = TooltipItem.GetOptionString(eContEff.ADDef);
							break;

						case eItemType.Necklace:
							strOption = TooltipItem.GetOptionString(eContEff.APReg);
							break;

						case eItemType.Ring:
							strOption = TooltipItem.GetOptionString(eContEff.AP);
							break;
						}

						// Produces the option name followed by the value range, e.g. "<option> 10
						// ~ 25".
						Utility.SetTextWithFont(m_TooltipInfo.m_ulBaseOpt, string.Format("{0} {1} ~ {2}", strOption, m_tbl.nValueMin, m_tbl.nValueMax));

						// Desc Position 이동
						Vector3 vDescPos = m_TooltipInfo.m_ulBaseOpt.transform.localPosition;
						float fYScale = m_TooltipInfo.m_ulBaseOpt.relativeSize.y * m_TooltipInfo.m_ulBaseOpt.transform.localScale.y;

						Vector3 vSpace = m_TooltipInfo.m_ulBaseOpt.transform.localScale;
						vSpace.y =fYScale + 5.0f;

						// The description moves below the option line by its height plus 5, e.g.
						// relativeSize.y 2 at scale 20 moves it 45 down.
						vDescPos.y -= vSpace.y;
						m_TooltipInfo.m_ulDesc.transform.localPosition = vDescPos;

						Utility.SetTextWithFont(m_TooltipInfo.m_ulDesc, KW.Get("STR_TT_RANDOPTION"));

						m_TooltipInfo.m_ulBaseOpt.gameObject.SetActive(true);
						m_TooltipInfo.m_ulDesc.gameObject.SetActive(true);
						m_TooltipInfo.m_ulOption.gameObject.SetActive(false);
					}
					break;

				case eItemType.HeroStone:
				case eItemType.Source:
				case eItemType.Essence:
					{
						// An escaped "\\n" in table text becomes a "#" split marker; empty pieces
						// are dropped. The first piece goes to m_ulBaseOpt, the later ones to
						// m_ulDesc, joined with newlines.
						string strDesc = m_tbl.desc[(int)Main.m_eLanguage].Replace("\\n", "#");
						// Example: a desc of "A\\nB\\n\\nC" becomes "A#B##C" and splits into A, B
						// and C, so m_ulBaseOpt shows "A" and m_ulDesc shows "B\nC".
						string[] strArray = strDesc.Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

						// Option 설명
						if(strArray.Length > 0 && strArray[0] != null)
							Utility.SetTextWithFont(m_TooltipInfo.m_ulBaseOpt, strArray[0]);
						else
							Utility.SetTextWithFont(m_TooltipInfo.m_ulBaseOpt, string.Empty);

						// Desc Setting
						if(strArray.Length > 1)
						{
							string strDescTmp = string.Empty;
							
							for(int i = 1; i < strArray.Length; i++)
							{
								if(strArray[i] != null)
									{
									if(i == 1 )
										strDescTmp += strArray[1];
									else
										strDescTmp = strDescTmp + "\n" + strArray[i];
								}
							}

							Utility.SetTextWithFont(m_TooltipInfo.m_ulDesc, strDescTmp);
						}

						m_TooltipInfo.m_ulBaseOpt.gameObject.SetActive(true);
						m_TooltipInfo.m_ulDesc.gameObject.SetActive(true);
						m_TooltipInfo.m_ulOption.gameObject.SetActive(false);
					}
					break;

				default:
					{
						// As above, but m_ulDesc stays hidden: every piece goes to m_ulBaseOpt, a line each.
						string strDesc = m_tbl.desc[(int)Main.m_eLanguage].Replace("\\n", "#");
						string[] strArray = strDesc.Split("#".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);

						// Option 설명
						if(strArray.Length > 0 && strArray[0] != null)
							Utility.SetTextWithFont(m_TooltipInfo.m_ulBaseOpt, strArray[0]);
						else
							Utility.SetTextWithFont(m_TooltipInfo.m_ulBaseOpt, string.Empty);

						// Desc Setting
						if(strArray.Length > 1)
						{
							string strDescTmp = string.Empty;
							
							for(int i = 1; i < strArray.Length; i++)
							{
								if(strArray[i] != null)
								{
									if(i == 1 )
										strDescTmp += strArray[1];
									else
										strDescTmp = strDescTmp + "\n" + strArray[i];
								}
							}

							// This overwrites the first-piece text set above, e.g. pieces A, B and
							// C give "A\nB\nC" in one label; with a single piece only that piece
							// is shown.
							Utility.SetTextWithFont(m_TooltipInfo.m_ulBaseOpt, strArray[0] + "\n" + strDescTmp);
						}

						m_TooltipInfo.m_ulBaseOpt.gameObject.SetActive(true);
						m_TooltipInfo.m_ulDesc.gameObject.SetActive(false);
						m_TooltipInfo.m_ulOption.gameObject.SetActive(false);
					}
					break;
				}
			}
			break;

		case eCompType.Unit:
		case eCompType.ChatUnit:
			{
				if(m_UnitTbl == null)
					return;

				// Update Tooltip Info
				// 능력치 정보 출력
				Utility.SetTextWithFont(m_TooltipInfo.m_ulBaseOpt, string.Empty);

				// Calc Unit Ability
				CUnitInfo unit = new CUnitInfo();
				// Stats shown are for a level-1 unit built from the table; the three ability slots
				// are filled before the derived stats, each of which is truncated to int.
				unit.data.wIdx = m_UnitTbl.wIdx;
				unit.data.byLevel = 1;
				unit.tbl = m_UnitTbl;

				unit.aAbility[0] = CUnit.Calc_Str(unit);
				unit.aAbility[1] = CUnit.Calc_Dex(unit);
				unit.aAbility[2] = CUnit.Calc_Int(unit);

				// Char Option
				string strCont = string.Empty;

				// Five "name : value" lines joined by "\n", with no newline after the last one;
				// only m_ulOption is shown for units.
				strCont += KW.Get("STR_ATTACK") + " : ";
				strCont += ((int)CUnit.Calc_AD(unit)).ToString() + "\n";

				strCont += KW.Get("STR_PHYDEFENCE") + " : ";
				strCont += ((int)CUnit.Calc_ADDef(unit)).ToString() + "\n";

				strCont += KW.Get("STR_AP") + " : ";
				strCont += ((int)CUnit.Calc_AP(unit)).ToString() + "\n";

				strCont += KW.Get("STR_MAGDEFENCE") + " : ";
				strCont += ((int)CUnit.Calc_APReg(unit)).ToString() + "\n";

				strCont += KW.Get("STR_HEALTH") + " : ";
				strCont += ((int)CUnit.Calc_Health_Max(unit)).ToString();

				Utility.SetTextWithFont(m_TooltipInfo.m_ulOption, strCont);

				m_TooltipInfo.m_ulBaseOpt.gameObject.SetActive(false);
				m_TooltipInfo.m_ulDesc.gameObject.SetActive(false);
				m_TooltipInfo.m_ulOption.gameObject.SetActive(true);
			}
			break;
		}
	}
	
	/// <summary>
	/// Returns to the "no tooltip" state; with CNT, UpdateUI and Set_DescriptInfo do nothing until
	/// GetComponentType runs again.
	/// </summary>
	public static void Init()
	{
		m_This = null;
		m_TooltipInfo = null;
		
		m_Item = null;
		m_tbl = null;
		m_eCompType = eCompType.CNT;
	}
    /// <summary>
    /// Runs on the tooltip instance: a left click anywhere, or passing m_fDestoryTime, destroys it
    /// and resets the static state.
    /// </summary>
    void Update()
    {
		if(m_This == null)
			return;

		if (Input.GetMouseButtonDown(0))
		{
			Destroy(gameObject);
			Init();
		}

		if(Time.time > m_fDestoryTime)
		{
			Destroy(gameObject);
			Init();
		}
    }
}
