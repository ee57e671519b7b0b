/*
 * Runs the options panel as one static instance. Show(true) creates the prefab once under the
 * clipping root and then rebuilds it through UpdateUI; Show(false) destroys it and clears the
 * shared state. UpdateUI fills the localized text, rebuilds the language list and switches between
 * the game and etc tabs. On the game tab, each option reads its stored PlayerPrefs value through
 * Update_Info, which sends it to the on/off, three-way or language display. A separate set of
 * static drag handlers stacks a list of slot objects around a chosen centre slot, and Update
 * springs that slot to a fixed y each frame.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using System.Security.Cryptography;
public class CpUI_Option : MonoBehaviour
{
	#region singleton
	/// <summary>
	/// The single live panel. Show(true) sets it, Show(false) clears it, and the static methods
	/// read it in place of an instance reference. The display methods return early while it is
	/// null.
	/// </summary>
	public static CpUI_Option m_This = null;
	#endregion //singleton
	#region enums
	/// <summary>
	/// Tabs of the panel. CNT (2) sizes the tab sprite and label arrays below.
	/// </summary>
	public enum eTapType
	{
		GAME = 0,
		ETC,
		CNT
	}
	#endregion //enums
	#region editor methodx
	public GameObject m_goGameSetting;
	public GameObject m_goEtcSetting;
	/// <summary>
	/// Indexed by eTapType. UpdateUI swaps sprite names, colors and depths between these two
	/// entries.
	/// </summary>
	public UISprite[] m_usTabSprite = new UISprite[(int)eTapType.CNT];
	public UILabel[] m_ulTabLabel = new UILabel[(int)eTapType.CNT];
	#region 그래픽
	/// <summary>
	/// Indexed by Option.eOptGraphic. For a recognised value, Update_GraphicInfo leaves exactly one
	/// of these active.
	/// </summary>
	public GameObject[] m_goGraphicBtn = new GameObject[3]; // Low, Middle, High
	public UILabel[] m_ulGraphicLabel = new UILabel[3]; // Low, Middle, High
	#endregion // 그래픽
	#region 화면 프레임 설정
	/// <summary>
	/// Indexed by Option.eOptFrame. For a recognised value, Update_FrameInfo leaves exactly one of
	/// these active.
	/// </summary>
	public GameObject[] m_goFrameBtn = new GameObject[3]; // 30, 60, Unlimitted
	public UILabel[] m_ulFrameLabel = new UILabel[3]; // 30, 60, Unlimitted
	#endregion // 화면 프레임 설정
	#region 나의정보 관리 버튼
	/// <summary>
	/// Toggle pairs indexed by option number. Update_BaseInfo skips null entries, so options
	/// without an on/off toggle can stay unassigned; nOpt must stay below the array length of 11.
	/// </summary>
	public GameObject[] m_goOptBtnSelectOn = new GameObject[11];
	public GameObject[] m_goOptBtnSelectOff = new GameObject[11];
	public UILabel[] m_ulOptOn = new UILabel[11];
	public UILabel[] m_ulOptOff = new UILabel[11];
	#endregion // 나의정보 관리 버튼
	#region 언어 설정
	/// <summary>
	/// One name label per option, filled and resized by Set_OptionName.
	/// </summary>
	public UILabel[] m_ulOptionName = new UILabel[(int)Option.eOptName.CNT]; // 이름
	public GameObject m_goLanguage;
	public GameObject m_goLanguageList;
	public UISprite m_usLanguage;
	public UILabel m_ulLanguage;
	/// <summary>
	/// Language string-table keys built by Set_LanguageList. Entry 0 is the current language and
	/// the other 12 follow. ShowLanguageList reads 13 entries, and Update_LanguageInfo reads entry
	/// 0.
	/// </summary>
	public List<string> m_lanList = new List<string>();
	/// <summary>
	/// Must hold at least 13 slots, because ShowLanguageList indexes 0 to 12 in step with
	/// m_lanList.
	/// </summary>
	public CpUI_Language_Slot[] m_aLanguageSlot;
	public UIDraggablePanel m_panelLanguageSlot;
	#endregion // 언어 설정

	public GameObject m_goLine;

	public GameObject m_goMyInfoBtn;
	public GameObject m_goCreatorBtn;
	public GameObject m_goLineEtc;
	
	public UITexture m_BG;
	public Transform m_tfScale;

	public UILabel m_ulOptionTitle;

	public UILabel m_ulCafe;
	public UILabel m_ulCreator;
	public UILabel m_ulCustomer;
	public UILabel m_ulOpening;
	public UILabel m_ulLogout;
	public UILabel m_ulModify;
	public UILabel m_ulInitialize;
	public UILabel m_ulReturn;

	public GameObject m_goInitBtn;
	#endregion //editor methods
	#region fields
	/// <summary>
	/// Static, and nothing in this class resets it. It keeps its value after Show(false) destroys
	/// the panel, so the next Show(true) opens on the same tab.
	/// </summary>
	static public eTapType m_eTapType = eTapType.GAME;
	/// <summary>
	/// Slot that DragUpdate springs toward y -82.48. onDragFinished sets it; onDradStart clears it,
	/// and so does DragUpdate once the slot has snapped into place.
	/// </summary>
	static private GameObject m_CenterObject = null;
	/// <summary>
	/// Slots that UpdatePosition stacks in list order, with higher indices placed lower.
	/// Show(false) clears the list.
	/// </summary>
	static private List<GameObject> m_aSlot = new List<GameObject>();
	/// <summary>
	/// DragUpdate does nothing while this is false. Show(false) sets it to false.
	/// </summary>
	static private bool m_bShow = false;
	/// <summary>
	/// Snap distance for the current spring run. It is computed on the first DragUpdate frame after
	/// a centre slot is chosen and reset to 0 when the slot snaps.
	/// </summary>
	static private float m_fThreshold = 0f;
	static private string m_strTabOn = "Btn_RN_Tab01_Enable";
	static private string m_strTabOff = "Btn_RN_Tab01_Disable";
	static private string m_strOn = "ON";
	static private string m_strOff = "OFF";
	/// <summary>
	/// Channels are 0-255 values divided by 255, because Color takes 0-1. The On font/effect pair
	/// colors the selected tab label and the Off pair colors the other one.
	/// </summary>
	static private Color m_colTabOnFont = new Color (254f / 255f, 148f / 255f, 1f / 255f);
	static private Color m_colTabOffFont = new Color (122f / 255f, 122f / 255f, 122f / 255f);
	static private Color m_colTabOnEffect = new Color (253f / 255f, 218f / 255f, 102f / 255f);
	static private Color m_colTabOffEffect = new Color(0f, 0f, 0f);
	#endregion //fields
	#region methods
	/// <summary>
	/// With bShow false, tears the panel down and returns null; with bShow true, creates the panel
	/// if needed, refreshes it and returns it. It returns null when the panel is already gone or
	/// the prefab lacks this component.
	/// </summary>
	static public CpUI_Option Show(bool bShow, bool bDestroyImmediately)
	{
		if (bShow == false)
		{
			if (m_This == null) return null;

			// Drops the slot references before their objects are destroyed, so the drag handlers
			// do not touch destroyed objects.
			m_aSlot.Clear();

			m_bShow = false;

			if (bDestroyImmediately)
			{
				GameObject.Destroy(m_This.gameObject);
			}
			else
			{
				// Deferred path: destruction goes through the tween command helper with a 0 delay
				// instead of happening at once.
				CpTweenCmd.Destroy(m_This.gameObject, 0f, true);
			}

			// Cleared right away, even on the deferred path, so IsShow reports false and the next
			// Show(true) creates a new panel.
			m_This = null;

			return null;
		}

		// An existing panel is reused; only the refresh below runs again.
		if (m_This == null)
		{
			GameObject goUI = ResourceMgr.Instantiate("UI", "Option", eLoadType.AssetBundle);

			m_This = goUI.GetComponent<CpUI_Option>();

			if (m_This == null)
			{
				CpDebug.Log("CpUI_Option is Nothing. Prefabs/UI/Option");
				return null;
			}

			goUI.transform.parent = UIMgr.UIClipping.transform;
			// Placed at the clipping root's origin with local z -100 and unit scale, then fitted
			// by UIMgr.AdjustUISize.
			goUI.transform.localPosition = new Vector3(0f, 0f, -100f);
			goUI.transform.localScale = Vector3.one;
			UIMgr.AdjustUISize(goUI);

			// Any open message box is closed when the panel is first created.
			if (MsgBox.bShow)
			{
				MsgBox.Close(false);
			}
		}

		// Runs on every Show(true), so calling Show(true) on an open panel refreshes its text and
		// tab state.
		UpdateUI();

		return m_This;
	}
	static public bool IsShow()
	{
		if (m_This != null) return true;

		return false;
	}
	/// <summary>
	/// Refreshes one option row from its saved value. nType 1 updates the language label, 2 the
	/// on/off pair and 3 a three-way group. Any other nType changes nothing.
	/// </summary>
	static public void Update_Info(int nOpt, int nType)
	{
		if (m_This == null) return;

		// PlayerPrefs.GetInt returns 0 when the key has never been saved, so an unsaved option
		// displays as value 0.
		int nValue = PlayerPrefs.GetInt(Option.OptionName[nOpt]);

		switch (nType)
		{
            case 1:
				Update_LanguageInfo((int)Main.m_eLanguage);

				break;

			case 2:
				Update_BaseInfo(nOpt, nValue);
					
				break;

			case 3:
				Update_TripleInfo(nOpt, nValue);

				break;
		}
	}
	/// <summary>
	/// Relabels both toggle buttons, then shows the On object for ON or the Off object for OFF.
	/// </summary>
	static public void Update_BaseInfo(int nOpt, int nValue)
	{
		if (m_This == null) return;

		if (m_This.m_ulOptOn[nOpt] != null) { Utility.SetTextWithFont(m_This.m_ulOptOn[nOpt], m_strOn);}
		if (m_This.m_ulOptOff[nOpt] != null) Utility.SetTextWithFont(m_This.m_ulOptOff[nOpt], m_strOff);
		
		// Any other value leaves the toggle visibility as it was, though the labels above are
		// still rewritten.
		switch (nValue)
		{
			case (int)Option.eOptValue.OFF:
				if (m_This.m_goOptBtnSelectOn[nOpt] != null) m_This.m_goOptBtnSelectOn[nOpt].SetActive(false);
				if (m_This.m_goOptBtnSelectOff[nOpt] != null) m_This.m_goOptBtnSelectOff[nOpt].SetActive(true);
				break;

			case (int)Option.eOptValue.ON:
				if (m_This.m_goOptBtnSelectOn[nOpt] != null) m_This.m_goOptBtnSelectOn[nOpt].SetActive(true);
				if (m_This.m_goOptBtnSelectOff[nOpt] != null) m_This.m_goOptBtnSelectOff[nOpt].SetActive(false);
				break;
		}
	}
	/// <summary>
	/// Only FRAME and GRAPHIC have three-way displays; other option numbers fall through with no
	/// change.
	/// </summary>
	static public void Update_TripleInfo(int nOpt, int nValue)
	{
		if (m_This == null) return;

		switch (nOpt)
		{
			case (int)Option.eOptName.FRAME:
				Update_FrameInfo(nValue);

				break;
			
			case (int)Option.eOptName.GRAPHIC:
				Update_GraphicInfo(nValue);

				break;
		}
	}
	/// <summary>
	/// Writes the three graphic labels, then activates the button matching nValue and deactivates
	/// the other two. An unrecognised value leaves the buttons unchanged.
	/// </summary>
	static public void Update_GraphicInfo(int nValue)
	{
		if (m_This == null) return;
				
		Utility.SetTextWithFont(m_This.m_ulGraphicLabel[(int)Option.eOptGraphic.Low], KW.Get("HT_OPTION_9_16"));
		Utility.SetTextWithFont(m_This.m_ulGraphicLabel[(int)Option.eOptGraphic.Middle], KW.Get("HT_OPTION_9_17"));
		Utility.SetTextWithFont(m_This.m_ulGraphicLabel[(int)Option.eOptGraphic.High], KW.Get("HT_OPTION_9_18"));

		// Only the middle label is resized, to 60.
		CpLabel.ResizeLabel_X(m_This.m_ulGraphicLabel[(int)Option.eOptGraphic.Middle], 60f);

		switch (nValue)
		{
		case (int)Option.eOptGraphic.Low:
			m_This.m_goGraphicBtn[(int)Option.eOptGraphic.Low].SetActive(true);
			m_This.m_goGraphicBtn[(int)Option.eOptGraphic.Middle].SetActive(false);
			m_This.m_goGraphicBtn[(int)Option.eOptGraphic.High].SetActive(false);
			break;
		
		case (int)Option.eOptGraphic.Middle:
			m_This.m_goGraphicBtn[(int)Option.eOptGraphic.Low].SetActive(false);
			m_This.m_goGraphicBtn[(int)Option.eOptGraphic.Middle].SetActive(true);
			m_This.m_goGraphicBtn[(int)Option.eOptGraphic.High].SetActive(false);
			break;
		
		case (int)Option.eOptGraphic.High:
			m_This.m_goGraphicBtn[(int)Option.eOptGraphic.Low].SetActive(false);
			m_This.m_goGraphicBtn[(int)Option.eOptGraphic.Middle].SetActive(false);
			m_This.m_goGraphicBtn[(int)Option.eOptGraphic.High].SetActive(true);
			break;
		}
	}
	/// <summary>
	/// Same pattern as Update_GraphicInfo for the frame-rate buttons: set the three labels, resize
	/// the middle one, then activate only the button matching nValue.
	/// </summary>
	static public void Update_FrameInfo(int nValue)
	{
		if (m_This == null) return;

		Utility.SetTextWithFont(m_This.m_ulFrameLabel[(int)Option.eOptFrame.F30], KW.Get("HT_OPTION_9_16"));
		Utility.SetTextWithFont(m_This.m_ulFrameLabel[(int)Option.eOptFrame.F60], KW.Get("HT_OPTION_9_17"));
		Utility.SetTextWithFont(m_This.m_ulFrameLabel[(int)Option.eOptFrame.Unlimited], KW.Get("HT_OPTION_9_18"));

		CpLabel.ResizeLabel_X(m_This.m_ulFrameLabel[(int)Option.eOptFrame.F60], 60f);

		switch (nValue)
		{
			case (int)Option.eOptFrame.F30:
				m_This.m_goFrameBtn[(int)Option.eOptFrame.F30].SetActive(true);
				m_This.m_goFrameBtn[(int)Option.eOptFrame.F60].SetActive(false);
				m_This.m_goFrameBtn[(int)Option.eOptFrame.Unlimited].SetActive(false);
					
				break;

			case (int)Option.eOptFrame.F60:
				m_This.m_goFrameBtn[(int)Option.eOptFrame.F30].SetActive(false);
				m_This.m_goFrameBtn[(int)Option.eOptFrame.F60].SetActive(true);
				m_This.m_goFrameBtn[(int)Option.eOptFrame.Unlimited].SetActive(false);

				break;

			case (int)Option.eOptFrame.Unlimited:
				m_This.m_goFrameBtn[(int)Option.eOptFrame.F30].SetActive(false);
				m_This.m_goFrameBtn[(int)Option.eOptFrame.F60].SetActive(false);
				m_This.m_goFrameBtn[(int)Option.eOptFrame.Unlimited].SetActive(true);

				break;
		}
	}
	/// <summary>
	/// Shows the text for m_lanList[0], which Set_LanguageList sets to the current language's key.
	/// Set_LanguageList must therefore run first; UpdateUI calls it before its option loop.
	/// </summary>
	static public void Update_LanguageInfo(int nValue)
	{
		if (m_This == null) return;

		Utility.SetTextWithFont(m_This.m_ulLanguage, KW.Get(m_This.m_lanList[0]));
	}
	/// <summary>
	/// Rebuilds m_lanList as the current language's key followed by the other 12 keys. The order of
	/// those 12 depends on which group the current language belongs to. Unlike the display methods,
	/// it reads m_This without a null check.
	/// </summary>
	static public void Set_LanguageList()
	{
		// Starts at 1, so a language matched by neither case list gets the second ordering.
		int nType = 1;

		switch (Main.m_eLanguage)
		{
			case eLanguage.KR:
			case eLanguage.TW:
			case eLanguage.CH:
			case eLanguage.JP:
			case eLanguage.TH:
			case eLanguage.ID:
			case eLanguage.VI:

				nType = 0;
				break;

			case eLanguage.EN:
			case eLanguage.DE:
			case eLanguage.ES:
			case eLanguage.FR:
			case eLanguage.IT:
			case eLanguage.PT:

				nType = 1;
				break;

			default:
				break;
		}


		m_This.m_lanList.Clear();
		m_This.m_lanList.Add(m_This.GetLanguageStrTblName(Main.m_eLanguage));

		string strName = "STR_LANGUAGE_1";
		// Each ordering lists all 13 keys STR_LANGUAGE_0 to STR_LANGUAGE_12 once. Example: JP
		// gives nType 0, so the list becomes 4, then 0,3,2,5,6,12,1,9,7,10,8,11 (key 4 is skipped
		// in the loop).
		for (int n = 0; n < 13; n++)
		{
			if (nType == 0)
			{
				switch (n)
				{
					case 0: strName = "STR_LANGUAGE_0"; break;
					case 1: strName = "STR_LANGUAGE_4"; break;
					case 2: strName = "STR_LANGUAGE_3"; break;
					case 3: strName = "STR_LANGUAGE_2"; break;
					case 4: strName = "STR_LANGUAGE_5"; break;
					case 5: strName = "STR_LANGUAGE_6"; break;
					case 6: strName = "STR_LANGUAGE_12"; break;
					case 7: strName = "STR_LANGUAGE_1"; break;
					case 8: strName = "STR_LANGUAGE_9"; break;
					case 9: strName = "STR_LANGUAGE_7"; break;
					case 10: strName = "STR_LANGUAGE_10"; break;
					case 11: strName = "STR_LANGUAGE_8"; break;
					case 12: strName = "STR_LANGUAGE_11"; break;

					default: break;
				}
			}
			else
			{
				switch (n)
				{
					case 0: strName = "STR_LANGUAGE_1"; break;
					case 1: strName = "STR_LANGUAGE_9"; break;
					case 2: strName = "STR_LANGUAGE_7"; break;
					case 3: strName = "STR_LANGUAGE_10"; break;
					case 4: strName = "STR_LANGUAGE_8"; break;
					case 5: strName = "STR_LANGUAGE_11"; break;
					case 6: strName = "STR_LANGUAGE_0"; break;
					case 7: strName = "STR_LANGUAGE_4"; break;
					case 8: strName = "STR_LANGUAGE_3"; break;
					case 9: strName = "STR_LANGUAGE_2"; break;
					case 10: strName = "STR_LANGUAGE_5"; break;
					case 11: strName = "STR_LANGUAGE_6"; break;
					case 12: strName = "STR_LANGUAGE_12"; break;

					default: break;
				}
			}

			// The current language's key is already entry 0, so exactly one candidate is skipped
			// and the list ends with 13 entries.
			if (strName.Equals(m_This.GetLanguageStrTblName(Main.m_eLanguage)) == false)
			{
				m_This.m_lanList.Add(strName);
			}
		}
	}
	/// <summary>
	/// Maps a language to its string-table key. Any value not listed falls back to STR_LANGUAGE_1,
	/// the same key as EN.
	/// </summary>
	public string GetLanguageStrTblName(eLanguage language)
	{
		string strKR = string.Empty;

		switch (language)
		{
			case eLanguage.KR: strKR = "STR_LANGUAGE_0"; break;
			case eLanguage.EN: strKR = "STR_LANGUAGE_1"; break;
			case eLanguage.CH: strKR = "STR_LANGUAGE_2"; break;
			case eLanguage.TW: strKR = "STR_LANGUAGE_3"; break;
			case eLanguage.JP: strKR = "STR_LANGUAGE_4"; break;
			case eLanguage.TH: strKR = "STR_LANGUAGE_5"; break;
			case eLanguage.ID: strKR = "STR_LANGUAGE_6"; break;
			case eLanguage.DE: strKR = "STR_LANGUAGE_7"; break;
			case eLanguage.ES: strKR = "STR_LANGUAGE_8"; break;
			case eLanguage.FR: strKR = "STR_LANGUAGE_9"; break;
			case eLanguage.IT: strKR = "STR_LANGUAGE_10"; break;
			case eLanguage.PT: strKR = "STR_LANGUAGE_11"; break;
			case eLanguage.VI: strKR = "STR_LANGUAGE_12"; break;

			default: strKR = "STR_LANGUAGE_1"; break;
		}

		return strKR;
	}
	/// <summary>
	/// With bShow true, opens the language dropdown and lays out 13 slots from m_lanList; with
	/// false, hides the dropdown and its list.
	/// </summary>
	static public void ShowLanguageList(bool bShow = true)
	{
		if (m_This == null) return;

		if (bShow == true)
		{
			Vector3 vPosition = new Vector3(0, 360, -11); ;
			float fTopPos = 0;
			float fSlotHeight = 60;

			m_This.m_goLanguage.SetActive(true);
			m_This.m_goLanguageList.SetActive(true);

			// Stops any spring running on the draggable panel before the slots are repositioned.
			m_This.m_panelLanguageSlot.DisableSpring();
			

			for (int n = 0; n < 13; n++)
			{				
				Utility.SetTextWithFont(m_This.m_aLanguageSlot[n].m_ullanguage, KW.Get(m_This.m_lanList[n]));
				
				m_This.m_aLanguageSlot[n].gameObject.SetActive(true);

				// Slots are 60 apart going down from y 0: slot 0 at 0, slot 1 at -60, slot 12 at
				// -720. The starting y of 360 is always overwritten, and z stays -11.
				vPosition.y = fTopPos - (n * fSlotHeight);
				m_This.m_aLanguageSlot[n].transform.localPosition = vPosition;

				m_This.m_aLanguageSlot[n].m_utLine.gameObject.SetActive(false);
			}

			// Every separator is hidden in the loop, then only slot 0's is shown again.
			m_This.m_aLanguageSlot[0].m_utLine.gameObject.SetActive(true);
		}
		else
		{
			m_This.m_goLanguage.SetActive(false);
			m_This.m_goLanguageList.SetActive(false);
		}
	}
	/// <summary>
	/// Writes each option's localized name. Four of the labels get a fixed scale and a resize to
	/// 170.
	/// </summary>
	static private void Set_OptionName()
	{
		if (m_This == null) return;

		Utility.SetTextWithFont(m_This.m_ulOptionName[(int)Option.eOptName.BGSOUND], KW.Get("HT_OPTION_9_2"));
		Utility.SetTextWithFont(m_This.m_ulOptionName[(int)Option.eOptName.EFFECTSOUND], KW.Get("HT_OPTION_9_36"));
		Utility.SetTextWithFont(m_This.m_ulOptionName[(int)Option.eOptName.LEVELALAM], KW.Get("HT_OPTION_9_6"));
		Utility.SetTextWithFont(m_This.m_ulOptionName[(int)Option.eOptName.GUILDALAM], KW.Get("HT_OPTION_9_5"));
		Utility.SetTextWithFont(m_This.m_ulOptionName[(int)Option.eOptName.SEAL], KW.Get("HT_OPTION_9_3"));
		Utility.SetTextWithFont(m_This.m_ulOptionName[(int)Option.eOptName.WEATHER], KW.Get("HT_OPTION_9_4"));
		Utility.SetTextWithFont(m_This.m_ulOptionName[(int)Option.eOptName.SKILLEFFECT], KW.Get("HT_OPTION_9_20"));
		Utility.SetTextWithFont(m_This.m_ulOptionName[(int)Option.eOptName.NEWHERO], KW.Get("HT_OPTION_9_21"));
		Utility.SetTextWithFont(m_This.m_ulOptionName[(int)Option.eOptName.CHATCAMPSELECT], KW.Get("HT_OPTION_9_22"));
		Utility.SetTextWithFont(m_This.m_ulOptionName[(int)Option.eOptName.GRAPHIC], KW.Get("HT_OPTION_9_15"));
		Utility.SetTextWithFont(m_This.m_ulOptionName[(int)Option.eOptName.LANGUAGE], KW.Get("HT_OPTION_9_19"));
		Utility.SetTextWithFont(m_This.m_ulOptionName[(int)Option.eOptName.FRAME], KW.Get("STR_OPTION00"));
		Utility.SetTextWithFont(m_This.m_ulOptionName[(int)Option.eOptName.CHATFILTER], KW.Get("STR_OPTION01"));
		Utility.SetTextWithFont (m_This.m_ulOptionName [(int)Option.eOptName.PUSH], KW.Get ("STR_OPTION02"));

		// These four labels are scaled to 24 before the resize below.
		m_This.m_ulOptionName[(int)Option.eOptName.EFFECTSOUND].transform.localScale = new Vector3(24, 24, 1);
		m_This.m_ulOptionName[(int)Option.eOptName.NEWHERO].transform.localScale = new Vector3(24, 24, 1);
		m_This.m_ulOptionName[(int)Option.eOptName.WEATHER].transform.localScale = new Vector3(24, 24, 1);
		m_This.m_ulOptionName[(int)Option.eOptName.CHATCAMPSELECT].transform.localScale = new Vector3(24, 24, 1);

		CpLabel.ResizeLabel_X(m_This.m_ulOptionName[(int)Option.eOptName.EFFECTSOUND], 170);
		CpLabel.ResizeLabel_X(m_This.m_ulOptionName[(int)Option.eOptName.NEWHERO], 170);
		CpLabel.ResizeLabel_X(m_This.m_ulOptionName[(int)Option.eOptName.WEATHER], 170);
		CpLabel.ResizeLabel_X(m_This.m_ulOptionName[(int)Option.eOptName.CHATCAMPSELECT], 170);
	}
	/// <summary>
	/// Writes the title, tab captions and etc-tab button captions from the string table, then
	/// resizes the game tab caption and the modify caption.
	/// </summary>
	static private void UpdateUI_KW()
	{
		if (m_This == null) return;

		Utility.SetTextWithFont(m_This.m_ulOptionTitle, KW.Get("HT_OPTION_9_1"));
	
		Utility.SetTextWithFont(m_This.m_ulTabLabel[(int)eTapType.GAME], KW.Get("HT_OPTION_9_24"));
		Utility.SetTextWithFont(m_This.m_ulTabLabel[(int)eTapType.ETC], KW.Get("STR_ETC"));
		Utility.SetTextWithFont(m_This.m_ulOptionTitle, KW.Get("HT_OPTION_9_1"));
		Utility.SetTextWithFont(m_This.m_ulCafe, KW.Get("HT_OPTION_9_30"));
		Utility.SetTextWithFont(m_This.m_ulCreator, KW.Get("HT_OPTION_9_31"));
		Utility.SetTextWithFont(m_This.m_ulCustomer, KW.Get("HT_OPTION_9_32"));
		Utility.SetTextWithFont(m_This.m_ulOpening, KW.Get("HT_OPTION_9_33"));
		Utility.SetTextWithFont(m_This.m_ulLogout, KW.Get("HT_OPTION_9_34"));
		Utility.SetTextWithFont(m_This.m_ulModify, KW.Get("STR_MENU_36_1"));
		Utility.SetTextWithFont(m_This.m_ulInitialize, KW.Get("HT_OPTION_9_23"));
		Utility.SetTextWithFont(m_This.m_ulReturn, KW.Get("STR_TITLE_21"));

		// Label scale is set before CpLabel.ResizeLabel_X so the resize starts from this scale.
		m_This.m_ulTabLabel[(int)eTapType.GAME].transform.localScale = new Vector3(30, 28, 1);
		m_This.m_ulModify.transform.localScale = new Vector3(22, 22, 1);
		
		CpLabel.ResizeLabel_X(m_This.m_ulTabLabel[(int)eTapType.GAME], 140);
		CpLabel.ResizeLabel_X(m_This.m_ulModify, 170);
	}
	/// <summary>
	/// Refreshes text and the language list, then lays out whichever tab m_eTapType names.
	/// </summary>
	static public void UpdateUI()
	{
		if (m_This == null) return;

		UpdateUI_KW();
		// Must come before the option loop below, because the LANGUAGE row reads m_lanList[0].
		Set_LanguageList();

		switch (m_eTapType)
		{
			case eTapType.GAME:
				m_This.m_goEtcSetting.SetActive(false);
				m_This.m_goGameSetting.SetActive(true);
				m_This.m_goInitBtn.SetActive(true);
				m_This.m_goLine.SetActive(true);
				m_This.m_goLineEtc.SetActive(false);

				m_This.m_usTabSprite[(int)eTapType.GAME].spriteName = m_strTabOn;
				m_This.m_usTabSprite[(int)eTapType.ETC].spriteName = m_strTabOff;
				
				m_This.m_ulTabLabel[(int)eTapType.GAME].color = m_colTabOnFont;
				m_This.m_ulTabLabel[(int)eTapType.GAME].effectColor = m_colTabOnEffect;
				
				m_This.m_ulTabLabel[(int)eTapType.ETC].color = m_colTabOffFont;
				m_This.m_ulTabLabel[(int)eTapType.ETC].effectColor = m_colTabOffEffect;
				
				// The selected tab gets depth 6 and the other depth 2, so the selected one draws
				// over it.
				m_This.m_usTabSprite[(int)eTapType.GAME].depth = 6;
				m_This.m_usTabSprite[(int)eTapType.ETC].depth = 2;

				Set_OptionName();

				// Each option row is routed by kind: LANGUAGE to the title update, GRAPHIC and
				// FRAME to the three-way update, everything else to on/off.
				for (int n = 0; n < (int)Option.eOptName.CNT; n++)
				{
					if (n == (int)Option.eOptName.LANGUAGE)
					{
						Update_Info(n, (int)Option.eOptInfoUpdateType.TITLE);
					}
					else if (n == (int)Option.eOptName.GRAPHIC || n == (int)Option.eOptName.FRAME)
					{
						Update_Info(n, (int)Option.eOptInfoUpdateType.TRIPLE);
					}
					else
					{
						Update_Info(n, (int)Option.eOptInfoUpdateType.ON_OFF);
					}
				}

				break;

			case eTapType.ETC:
				m_This.m_goEtcSetting.SetActive(true);
				m_This.m_goGameSetting.SetActive(false);
				m_This.m_goInitBtn.SetActive(false);
				m_This.m_goLine.SetActive(false);

				// The my-info button is always hidden on the etc tab.
				m_This.m_goMyInfoBtn.SetActive(false);

				// The creator button shows only in the lobby outside battle.
				if(UIMgr.CurUIState != eUI.Lobby || Stage.m_eState == Stage.eState.Battle)
				{
					m_This.m_goCreatorBtn.SetActive (false);
				}
				else
				{
					m_This.m_goCreatorBtn.SetActive (true);
				}

				// Checked after the lobby test, so a nation code other than "KR" hides the button
				// even in the lobby.
				if(User.m_chNationCode != "KR")
				{
					m_This.m_goCreatorBtn.SetActive(false);
				}

				m_This.m_goLineEtc.SetActive(true);

				m_This.m_usTabSprite[(int)eTapType.ETC].spriteName = m_strTabOn;
				m_This.m_usTabSprite[(int)eTapType.GAME].spriteName = m_strTabOff;

				m_This.m_ulTabLabel[(int)eTapType.ETC].color = m_colTabOnFont;
				m_This.m_ulTabLabel[(int)eTapType.ETC].effectColor = m_colTabOnEffect;
				
				m_This.m_ulTabLabel[(int)eTapType.GAME].color = m_colTabOffFont;
				m_This.m_ulTabLabel[(int)eTapType.GAME].effectColor = m_colTabOffEffect;
				
				m_This.m_usTabSprite[(int)eTapType.GAME].depth = 2;
				m_This.m_usTabSprite[(int)eTapType.ETC].depth = 6;

				break;
		}
	}

	/// <summary>
	/// Runs the centring spring every frame while a panel exists.
	/// </summary>
	void Update()
	{
		if (m_This == null) return;

		DragUpdate();
	}
	/// <summary>
	/// Springs m_CenterObject's y toward -82.48 and restacks the other slots around it. Once it is
	/// close enough it snaps exactly and the run ends.
	/// </summary>
	static public void DragUpdate()
	{
		if (m_bShow == false) return;
			
		if (m_CenterObject != null)
		{
			bool bMove = false;

			Vector3 v = m_CenterObject.transform.localPosition;
			v.y = -82.48f;

			// Threshold is 0.5% of the starting distance, e.g. 100 away gives a snap within 0.5. A
			// zero starting distance leaves it 0 and snaps on the first frame.
			if (m_fThreshold == 0) m_fThreshold = (v - m_CenterObject.transform.localPosition).magnitude * 0.005f;

			// Frame-rate-aware spring with strength 8, moving toward the target y and keeping x
			// and z.
			Vector3 pos = NGUIMath.SpringLerp(m_CenterObject.transform.localPosition, v, 8f, Time.deltaTime);
			if (m_fThreshold >= Vector3.Magnitude(pos - v))
			{
				pos = v;
				bMove = true;
			}

			m_CenterObject.transform.localPosition = pos;


			// Other slots follow the centre slot every frame, including the snapping frame.
			UpdatePosition(m_CenterObject);

			// After the snap, the centre and threshold are cleared so the next drag starts a fresh
			// run.
			if (bMove == true)
			{
				m_CenterObject = null;
				m_fThreshold = 0f;
			}
		}
	}

	/// <summary>
	/// Stops any running spring so the drag controls the slots.
	/// </summary>
	static public void onDradStart(CpDrag cpDrag)
	{
		m_CenterObject = null;
	}
	/// <summary>
	/// While dragging, the dragged object acts as the centre for restacking. Objects not in m_aSlot
	/// are ignored by UpdatePosition.
	/// </summary>
	static public void onDraging(CpDrag cpDrag)
	{
		UpdatePosition(cpDrag.gameObject);
	}
	/// <summary>
	/// Picks the active slot whose y is nearest -82.48 as the spring target. Ties keep the earlier
	/// index, and with no active slot the centre stays null.
	/// </summary>
	static public void onDragFinished(CpDrag cpDrag)
	{
		float fDist = float.MaxValue;
		for (int n = 0; n < m_aSlot.Count; n++)
		{
			if (m_aSlot[n].activeInHierarchy == false) continue;

			float fTemp = Mathf.Abs(m_aSlot[n].transform.localPosition.y - (-82.48f));
			if (fTemp < fDist)
			{
				fDist = fTemp;
				m_CenterObject = m_aSlot[n];
			}
		}
	}

	/// <summary>
	/// Stacks slots above and below the centre slot, edge to edge. Each slot is 80 tall times its y
	/// scale, except the centre, which counts as 80. It then rescales every slot by its distance
	/// from y -23.75.
	/// </summary>
	static public void UpdatePosition(GameObject centerObject)
	{
		int nCenterIndex = -1;
		for (int n = 0; n < m_aSlot.Count; n++)
		{
			if (m_aSlot[n] == centerObject)
			{
				nCenterIndex = n;
				break;
			}
		}

		if (nCenterIndex == -1) return;

		// Example: centre at y 0 and next slot at scale 1. fHeight starts at -40, so that slot
		// sits at -80 and the next edge is -120.
		float fHeight = m_aSlot[nCenterIndex].transform.localPosition.y - 80 * 0.5f;
		for (int n = nCenterIndex + 1; n < m_aSlot.Count; n++)
		{
			float fScale = 80 * m_aSlot[n].transform.localScale.y * 0.5f;
			m_aSlot[n].transform.localPosition = new Vector3(m_aSlot[n].transform.localPosition.x,
				fHeight - fScale, 0f);
			fHeight -= fScale * 2f; 
		}

		// Mirror of the loop above, going upward from the centre's top edge at y + 40.
		fHeight = m_aSlot[nCenterIndex].transform.localPosition.y + 80 * 0.5f;
		for (int n = nCenterIndex - 1; n >= 0; n--)
		{
			float fScale = 80 * m_aSlot[n].transform.localScale.y * 0.5f;
			m_aSlot[n].transform.localPosition = new Vector3(m_aSlot[n].transform.localPosition.x,
				fHeight + fScale, 0f);
			fHeight += fScale * 2f;
		}

		// Scale runs from 1.1 at y -23.75 down to 1.0 at 30 or more away. Example: 15 away gives
		// 1.1 - 0.05 = 1.05.
		for (int n = 0; n < m_aSlot.Count; n++)
		{
			float fDist = Mathf.Abs(m_aSlot[n].transform.localPosition.y + 23.75f);
			if (fDist > 30f) fDist = 30f;
			fDist = 0.1f - ((fDist / 30f) * 0.1f) + 1f;

			m_aSlot[n].transform.localScale = new Vector3(fDist, fDist, fDist);
		}
	}
  	#endregion //methods
}
