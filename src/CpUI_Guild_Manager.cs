/*
 * Runs a guild window held as one static instance, with four tabs named by Guild.eUIGuildManager:
 * Manager, Attend, Contribute and Ask. Show loads the prefab on first use through LoadRes, which
 * also hooks the two scrolling lists to UpdateUI_Slot_Manager and UpdateUI_Slot_Ask. Show then
 * fills the localized texts with UpdateKW and picks a tab with UpdateUI. UpdateUI switches panels,
 * tab sprites, depths and label colours, writes the guild summary from Guild.m_Guild, and resets
 * the matching list, whose rows the slot handlers fill from Guild.m_MemberList or Guild.m_AskList.
 * Three static fields hold the shown tab, the notice-or-introduction choice and the sort order,
 * and setting m_UIState to CNT forces UpdateUI to redraw.
 */
using UnityEngine;

using NETWORK.Protocol;
using System;

public class CpUI_Guild_Manager : MonoBehaviour {
	/// <summary>
	/// The single live window, assigned by LoadRes; every static entry point returns early or loads
	/// the prefab while it is null.
	/// </summary>
	private static CpUI_Guild_Manager	m_This;
	/// <summary>
	/// Tab currently drawn. CNT stands for no tab, and Show(false) and TapChangeSorting store it so
	/// the next UpdateUI call does not return early.
	/// </summary>
	public static Guild.eUIGuildManager	m_UIState = Guild.eUIGuildManager.CNT;
	/// <summary>
	/// 0 shows the guild notice and any other value shows the introduction. Show resets it to 0, so
	/// each opening starts on the notice.
	/// </summary>
	public static byte					m_byLetterState = 0;
	/// <summary>
	/// Member sort order. Show never resets it, so the choice carries over between openings; it
	/// starts as CNT, which UpdateKW draws with every sort button off.
	/// </summary>
	public static Guild.eMemberSorting	m_SortingState = Guild.eMemberSorting.CNT;
	
	/// <summary>
	/// Rows of this list are filled by UpdateUI_Slot_Manager, which serves the Manager, Attend and
	/// Contribute tabs; m_CpUIListAsk is filled by UpdateUI_Slot_Ask for the Ask tab.
	/// </summary>
	public			CpUIList			m_CpUIListManager;
	public			CpUIList			m_CpUIListAsk;
	
	public			UIDraggablePanel	m_DraggablePanelManager;
	public			UIDraggablePanel	m_DraggablePanelAsk;
	
	public			GameObject			m_goManager;
	public			GameObject			m_goNormal;
	public			GameObject			m_goGuildInfo;
	public			GameObject			m_goAttend;
	public			GameObject			m_goContribute;
	public			GameObject			m_goManagerList;
	public			GameObject			m_goAskList;
	public			GameObject			m_goBtnNotice;
	public			GameObject			m_goBtnAuto;
	public			GameObject			m_goBtnLvUp;
	public			GameObject			m_goAutoCheckMarck;
	
	public			UILabel				m_ulTabManager;
	public			UILabel				m_ulTabAsk;
	public			UILabel				m_ulTabAttend;
	public			UILabel				m_ulTabContribute;
	public			UILabel				m_ulManagerKw1;
	public			UILabel				m_ulManagerKw2;
	public			UILabel				m_ulManagerKw3;
	public			UILabel				m_ulMemberCnt;
	public			UILabel				m_ulGuildLv;
	public			UILabel				m_ulGuildName;
	public			UILabel				m_ulGuildNotice;
	public			UILabel				m_ulBtnAuto;
	public			UILabel				m_ulBtnSecede;
	public			UILabel				m_ulPersent;
	public			UILabel				m_ulPoint;
	public			UILabel				m_ulSkillPoint;
	public			UILabel				m_ulAttendKw1;
	public			UILabel				m_ulAttendKw2;
	public			UILabel				m_ulAttendKw3;
	public			UILabel				m_ulAttendNum1;
	public			UILabel				m_ulAttendNum2;
	public			UILabel				m_ulBtnRewaedList;
	public			UILabel				m_ulBtnRewaed;
	public			UILabel				m_ulBtnAttend;
	public			UILabel				m_ulAttendGrade;
	public			UILabel				m_ulContributeKw1;
	public			UILabel				m_ulContributeKw2;
	public			UILabel				m_ulContributeKw3;
	public			UILabel				m_ulContributeKw4;
	public			UILabel				m_ulContributeCost1;
	public			UILabel				m_ulContributeCost2;
	public			UILabel				m_ulContributeCost3;
	public			UILabel				m_ulContributeGP1;
	public			UILabel				m_ulContributeGP2;
	public			UILabel				m_ulContributeGP3;
	public			UILabel				m_ulContributeGC1;
	public			UILabel				m_ulContributeGC2;
	public			UILabel				m_ulContributeGC3;
	public			UILabel				m_ulBtnContribute1;
	public			UILabel				m_ulBtnContribute2;
	public			UILabel				m_ulBtnContribute3;
	public			UILabel				m_ulContributeCount;
	public			UILabel				m_ulSortingGrade;
	public			UILabel				m_ulSortingLv;
	public			UILabel				m_ulSortingConncting;
	public			UILabel				m_ulLevelUp;
	
	public			UISprite			m_usGage;
	public			UISprite			m_usMark;
	public			UISprite			m_usTabManager;
	public			UISprite			m_usTabAsk;
	public			UISprite			m_usTabAttend;
	public			UISprite			m_usTabContribute;
	public			UISprite			m_usContributeCost1;
	public			UISprite			m_usContributeCost2;
	public			UISprite			m_usContributeCost3;
	public			UISprite			m_usBtnAttend;
	public			UISprite			m_usBtnAttendReward;
	public			UISprite			m_usBtnContribute1;
	public			UISprite			m_usBtnContribute2;
	public			UISprite			m_usBtnContribute3;
	public			UISprite			m_usBtnNotice;
	public			UISprite			m_usBtnIntro;
	public			UISprite			m_usSortingGrade;
	public			UISprite			m_usSortingLv;
	public			UISprite			m_usSortingConncting;
	
	/// <summary>
	/// Row widgets indexed by the list slot index that the slot handlers receive; that index is
	/// bounds-checked against the array length, so only slots 0 to 7 are ever drawn.
	/// </summary>
	public CpUI_Guild_Info_Item[]	m_aManagerItem	= new CpUI_Guild_Info_Item[8];
	public CpUI_Guild_Info_Item[]	m_aAskItem		= new CpUI_Guild_Info_Item[8];
	
	/// <summary>
	/// Creates the window from the UI resource, stores its component in m_This and registers the
	/// two slot callbacks. It parents, scales and fits the window under UIMgr.UIClipping, and
	/// leaves it inactive until Show enables it.
	/// </summary>
	public static void	LoadRes() {
		GameObject asset	= ResourceMgr.Instantiate("UI","Guild_Manager");		
		m_This				= (CpUI_Guild_Manager)asset.GetComponent<CpUI_Guild_Manager>();
		
		if(null == m_This) {
			CpDebug.Log("리소스 없음 Prefabs/UI/Guild_Manager");
			return;
		}
		
		// The callbacks are bound to this instance, so list refreshes reach UpdateUI_Slot_Manager
		// and UpdateUI_Slot_Ask on the loaded window.
		m_This.m_CpUIListManager.onUpdateList	= m_This.UpdateUI_Slot_Manager;
		m_This.m_CpUIListAsk.onUpdateList		= m_This.UpdateUI_Slot_Ask;
		
		// The position and scale are reset after reparenting so the prefab sits at the origin of
		// the clipping root at unit scale before AdjustUISize runs.
		asset.transform.parent		= UIMgr.UIClipping.transform;
		
		asset.transform.localPosition	= Vector3.zero;
		asset.transform.localScale		= Vector3.one;
		
		UIMgr.AdjustUISize( asset );
		
		// Loading alone does not display anything; Show activates the object after calling this.
		asset.SetActive( false );
	}
	
	/// <summary>
	/// With bShow false it hides the window and stores CNT in m_UIState. With bShow true it loads
	/// on first use, resets the letter state, activates the window, then runs UpdateKW before
	/// UpdateUI(nState). It returns the instance only when showing.
	/// </summary>
	public static CpUI_Guild_Manager	Show(bool bShow, int nState = 0, bool bDestroyImmediately = false) {
		if(false == bShow) {
			if(null == m_This)
				return null;
			
			m_This.gameObject.SetActive(false);
			
			// Clearing the tab means a later Show(true, n) redraws tab n even if it was the last
			// tab shown, because UpdateUI skips a request equal to m_UIState.
			m_UIState = Guild.eUIGuildManager.CNT;
			
			return null;
		}
		else {
			if(null == m_This)
				LoadRes();
			
			// The reset is done before UpdateUI, so the Manager tab draws the notice text and
			// notice button as selected.
			m_byLetterState = 0;
			
			m_This.gameObject.SetActive(true);
			m_This.UpdateKW();
			m_This.UpdateUI(nState);
		}
		
		return m_This;
	}
	
	public static bool	IsShow() {
		if(null != m_This)
			return m_This.gameObject.activeSelf;
		
		return false;
	}
	
	/// <summary>
	/// Switches the Manager tab text between the guild notice (value 0) and the introduction (any
	/// other value), and swaps the highlight on the two labels and buttons. A repeated value does
	/// nothing.
	/// </summary>
	public static void	TapChangeNoticeIntro(int nValue) {
		if(null == m_This)
			return;
		
		// The cast truncates, so for example 256 becomes 0 and selects the notice, and 257 becomes
		// 1.
		byte	byType	= (byte)nValue;
		
		if(byType == m_byLetterState)
			return;
		
		m_byLetterState	= byType;
		
		if(0 == m_byLetterState) {
			// The bracketed hex prefix colours the label; the selected side gets FFB802 and the
			// other A3A2A0, matching which button sprite gets the _Enable name.
			Utility.SetTextWithFont(m_This.m_ulGuildNotice, Guild.m_Guild.szNotice);
			Utility.SetTextWithFont(m_This.m_ulManagerKw2, "[A3A2A0]" + KW.Get("STR_GUILD03"));
			Utility.SetTextWithFont(m_This.m_ulManagerKw3, "[FFB802]" + KW.Get("STR_GUILD19"));
			m_This.m_usBtnNotice.spriteName			= "ChkBtn_RN_01_Enable";
			m_This.m_usBtnIntro.spriteName			= "ChkBtn_RN_01_Disable";
		}
		else {
			Utility.SetTextWithFont(m_This.m_ulGuildNotice, Guild.m_Guild.szIntroduce);
			Utility.SetTextWithFont(m_This.m_ulManagerKw2, "[FFB802]" + KW.Get("STR_GUILD03"));
			Utility.SetTextWithFont(m_This.m_ulManagerKw3, "[A3A2A0]" + KW.Get("STR_GUILD19"));
			m_This.m_usBtnNotice.spriteName			= "ChkBtn_RN_01_Disable";
			m_This.m_usBtnIntro.spriteName			= "ChkBtn_RN_01_Enable";
		}
	}
	
	/// <summary>
	/// Re-sorts the guild member data for a new order and redraws. A value equal to the current
	/// order returns at once.
	/// </summary>
	public static void	TapChangeSorting(int nValue) {
		if(null == m_This)
			return;
		
		if(m_SortingState == (Guild.eMemberSorting)nValue)
			return;
		
		// This sorts before m_SortingState changes; UpdateUI sorts again with the stored value, so
		// both passes use the same order.
		Guild.GuildMemverSorting((Guild.eMemberSorting)nValue);
		
		m_SortingState	= (Guild.eMemberSorting)nValue;
		
		// The current tab is saved and m_UIState is cleared so UpdateUI(nState) redraws the same
		// tab instead of returning early. UpdateKW then refreshes the sort button highlights.
		int nState		= (int)m_UIState;
		m_UIState		= Guild.eUIGuildManager.CNT;
		
		m_This.UpdateUI(nState);
		m_This.UpdateKW();
	}
	
	/// <summary>
	/// Draws tab nState only when it differs from m_UIState. The new state is stored first, so the
	/// slot handlers, which check m_UIState, see the right tab when the list below is refreshed.
	/// Values outside the four cases store the state but change nothing on screen.
	/// </summary>
	public void	UpdateUI(int nState) {
		if((int)m_UIState == nState)
			return;
		
		m_UIState = (Guild.eUIGuildManager)nState;
		
		// The member list is re-sorted on every tab change, so rows always follow m_SortingState.
		Guild.GuildMemverSorting(m_SortingState);
		
		switch(m_UIState) {
		case Guild.eUIGuildManager.Manager	:
			// An nSeq of 0 skips every guild field; the grade-based buttons and the panel
			// switching below still run.
			if(0 != Guild.m_Guild.nSeq) {
				Utility.SetTextWithFont(m_ulGuildName, Guild.m_Guild.szName);
				Utility.SetTextWithFont(m_ulGuildLv, "Lv." + Guild.m_Guild.nLv.ToString());
				Utility.SetTextWithFont(m_ulPoint, Guild.m_Guild.nPoint.ToString());
				Utility.SetTextWithFont(m_ulSkillPoint, Guild.m_Guild.bySkillPoint.ToString());

				// At level 30 or higher the level-up button is hidden, and the gauge shows 0% and
				// is empty.
				if (Guild.m_Guild.nLv >= 30) {
					m_goBtnLvUp.gameObject.SetActive(false);
					m_ulPersent.gameObject.SetActive(true);
					Utility.SetTextWithFont(m_ulPersent, "0%");
					m_usGage.fillAmount = 0.0f;
				}
				else {
					// If the table has no row for the level, the percent label, gauge and level-up
					// button keep their previous state.
					CGuildExpData kGuildExpData = GuildExpTbl.GetData(Guild.m_Guild.nLv);

					if (null != kGuildExpData) {
						int iLvGuildExp = kGuildExpData.nGuildExp - kGuildExpData.nPrevGuildExp;
						// The percent is experience gained within the level divided by one
						// hundredth of the level span, truncated. For example, with a previous
						// total of 600, a level total of 1000 and 800 exp, the span is 400 and 200
						// / 4 = 50, so the label shows 50% and fillAmount is 0.5.
						int iPersent	= (int)((Guild.m_Guild.nExp - kGuildExpData.nPrevGuildExp) / (iLvGuildExp*0.01f));

						// At 100% or more, a Master sees the level-up button in place of the
						// percent label, and everyone else sees "100%". The gauge is full in both
						// cases.
						if (iPersent >= 100) {
							if (Guild.GetGuildGrade() == eGuildGrade.eGD_Master) {
								m_goBtnLvUp.gameObject.SetActive(true);
								m_ulPersent.gameObject.SetActive(false);
							}
							else	{
								m_goBtnLvUp.gameObject.SetActive(false);
								m_ulPersent.gameObject.SetActive(true);
								Utility.SetTextWithFont(m_ulPersent, "100%");
							}
							
							m_usGage.fillAmount = 1.0f;
						}
						else {
							m_goBtnLvUp.gameObject.SetActive(false);
							m_ulPersent.gameObject.SetActive(true);
							Utility.SetTextWithFont(m_ulPersent, iPersent.ToString() + "%");
							m_usGage.fillAmount = iPersent*0.01f;
						}
					}
				}
				
				// This repeats the notice-or-introduction choice, so reopening the Manager tab
				// matches m_byLetterState without calling TapChangeNoticeIntro.
				if (m_byLetterState == 0) {
					Utility.SetTextWithFont(m_ulGuildNotice, Guild.m_Guild.szNotice);
					m_usBtnNotice.spriteName = "ChkBtn_RN_01_Enable";
					m_usBtnIntro.spriteName = "ChkBtn_RN_01_Disable";
				}
				else {
					Utility.SetTextWithFont(m_ulGuildNotice, Guild.m_Guild.szIntroduce);
					m_usBtnNotice.spriteName = "ChkBtn_RN_01_Disable";
					m_usBtnIntro.spriteName = "ChkBtn_RN_01_Enable";
				}

				// A byType other than 0 or 1 leaves the check mark as it was.
				if (0 == Guild.m_Guild.byType) { // 자동 승급
					m_goAutoCheckMarck.SetActive(true);
				}
				else if (1 == Guild.m_Guild.byType) { // 수동 승급
					m_goAutoCheckMarck.SetActive(false);
				}
				
			}
			
			// A Master keeps the check mark set from byType just above. A ViceMaster and every
			// other grade have it hidden. Only a Master sees the auto button, and a Master or
			// ViceMaster sees the notice button.
			if(eGuildGrade.eGD_Master == Guild.GetGuildGrade()) {
				m_goBtnNotice.SetActive(true);
				m_goBtnAuto.SetActive(true);
			}
			else if(eGuildGrade.eGD_ViceMaster == Guild.GetGuildGrade()) {
				m_goBtnNotice.SetActive(true);
				m_goAutoCheckMarck.SetActive(false);
				m_goBtnAuto.SetActive(false);
			}
			else {
				m_goAutoCheckMarck.SetActive(false);
				m_goBtnNotice.SetActive(false);
				m_goBtnAuto.SetActive(false);
			}
			
			// These panel toggles are the only thing that decides which sections are visible. Each
			// case sets all seven objects, so no visibility carries over from the previous tab.
			m_goManagerList.SetActive(true);
			m_goManager.SetActive(true);
			m_goNormal.SetActive(true);
			m_goAttend.SetActive(false);
			m_goContribute.SetActive(false);
			m_goGuildInfo.SetActive(true);
			m_goAskList.SetActive(false);
			
			m_usTabManager.spriteName		= "Btn_RN_Tab01_Enable";
			m_usTabAttend.spriteName		= "Btn_RN_Tab01_Disable";
			m_usTabContribute.spriteName	= "Btn_RN_Tab01_Disable";
			m_usTabAsk.spriteName			= "Btn_RN_Tab01_Disable";
			
			// The selected tab sprite gets depth 4 and the others 1, so the active tab draws in
			// front. Each case sets all four tabs.
			m_usTabManager.depth			= 4;
			m_usTabAttend.depth				= 1;
			m_usTabContribute.depth			= 1;
			m_usTabAsk.depth				= 1;
			
			m_ulTabAsk.color				= new Color(0.45f, 0.48f, 0.52f);
			m_ulTabAttend.color				= new Color(0.45f, 0.48f, 0.52f);
			m_ulTabContribute.color			= new Color(0.45f, 0.48f, 0.52f);
			m_ulTabManager.color			= new Color(1f, 0.72f, 0f);
			
			m_CpUIListManager.m_nItemCnt = Guild.m_MemberList.Count;
			m_CpUIListManager.m_nStartLineIdx = 0;
			m_CpUIListManager.Reposition();
			m_CpUIListManager.UpdateListAll();
			
			m_DraggablePanelManager.ResetPosition();
			break;
		case Guild.eUIGuildManager.Attend:
			if(0 != Guild.m_Guild.nSeq) {
				Utility.SetTextWithFont(m_ulGuildName, Guild.m_Guild.szName);
				Utility.SetTextWithFont(m_ulGuildLv, "Lv." + Guild.m_Guild.nLv.ToString());
				// This tab always shows the notice, whatever m_byLetterState holds.
				Utility.SetTextWithFont(m_ulGuildNotice, Guild.m_Guild.szNotice);
				Utility.SetTextWithFont(m_ulPoint, Guild.m_Guild.nPoint.ToString());
				Utility.SetTextWithFont(m_ulSkillPoint, Guild.m_Guild.bySkillPoint.ToString());
				Utility.SetTextWithFont(m_ulAttendNum1, Guild.m_Guild.wNowAttend.ToString()	+ KW.Get("STR_GUILD52"));
				Utility.SetTextWithFont(m_ulAttendNum2, Guild.m_Guild.wBeforeAttend.ToString() + KW.Get("STR_GUILD52"));
				
				GUILD_MEMBER_DATA	kMemberData = Guild.GetMyGuildInfo();
				
				// A flag of 0 on the local member gets Btn_RN02 and any other value gets Btn_RN05,
				// once for attendance and once for the attendance reward. If GetMyGuildInfo
				// returns null, both buttons keep their sprites.
				if(null != kMemberData) {
					if(0 == kMemberData.byAttend)
						m_usBtnAttend.spriteName		= "Btn_RN02";
					else
						m_usBtnAttend.spriteName		= "Btn_RN05";
					
					if(0 == kMemberData.byAttendReward)
						m_usBtnAttendReward.spriteName	= "Btn_RN02";
					else
						m_usBtnAttendReward.spriteName	= "Btn_RN05";
				}

				// Same gauge logic as the Manager tab, drawn on the shared guild info widgets.
				if (Guild.m_Guild.nLv >= 30) {
					m_goBtnLvUp.gameObject.SetActive(false);
					m_ulPersent.gameObject.SetActive(true);
					Utility.SetTextWithFont(m_ulPersent, "0%");
					m_usGage.fillAmount = 0.0f;
				}
				else {
					CGuildExpData kGuildExpData = GuildExpTbl.GetData(Guild.m_Guild.nLv);

					if (null != kGuildExpData) {
						int iLvGuildExp = kGuildExpData.nGuildExp - kGuildExpData.nPrevGuildExp;
						int iPersent	= (int)((Guild.m_Guild.nExp - kGuildExpData.nPrevGuildExp) / (iLvGuildExp*0.01f));

						if (iPersent >= 100) {
							if (Guild.GetGuildGrade() == eGuildGrade.eGD_Master) {
								m_goBtnLvUp.gameObject.SetActive(true);
								m_ulPersent.gameObject.SetActive(false);
							}
							else {
								m_goBtnLvUp.gameObject.SetActive(false);
								m_ulPersent.gameObject.SetActive(true);
								Utility.SetTextWithFont(m_ulPersent, "100%");
							}
							
							m_usGage.fillAmount = 1.0f;
						}
						else {
							m_goBtnLvUp.gameObject.SetActive(false);
							m_ulPersent.gameObject.SetActive(true);
							Utility.SetTextWithFont(m_ulPersent, iPersent.ToString() + "%");
							m_usGage.fillAmount = iPersent*0.01f;
						}
					}
				}
			}
			
			m_goManagerList.SetActive(true);
			m_goManager.SetActive(false);
			m_goNormal.SetActive(true);
			m_goAttend.SetActive(true);
			m_goContribute.SetActive(false);
			m_goGuildInfo.SetActive(true);
			m_goAskList.SetActive(false);
			
			m_usTabManager.spriteName		= "Btn_RN_Tab01_Disable";
			m_usTabAttend.spriteName		= "Btn_RN_Tab01_Enable";
			m_usTabContribute.spriteName	= "Btn_RN_Tab01_Disable";
			m_usTabAsk.spriteName			= "Btn_RN_Tab01_Disable";
			
			m_usTabManager.depth			= 1;
			m_usTabAttend.depth				= 4;
			m_usTabContribute.depth			= 1;
			m_usTabAsk.depth				= 1;
			
			m_ulTabAsk.color				= new Color(0.45f, 0.48f, 0.52f);
			m_ulTabAttend.color				= new Color(1f, 0.72f, 0f);
			m_ulTabContribute.color			= new Color(0.45f, 0.48f, 0.52f);
			m_ulTabManager.color			= new Color(0.45f, 0.48f, 0.52f);
			
			m_CpUIListManager.m_nItemCnt = Guild.m_MemberList.Count;
			m_CpUIListManager.m_nStartLineIdx = 0;
			m_CpUIListManager.Reposition();
			m_CpUIListManager.UpdateListAll();
			
			m_DraggablePanelManager.ResetPosition();
			break;
		case Guild.eUIGuildManager.Contribute:
			if(0 != Guild.m_Guild.nSeq) {
				GUILD_MEMBER_DATA	kMemberData	= Guild.GetMyGuildInfo();
				
				if(null != kMemberData) {
					// All three contribute buttons share one state: a byContribute below 1 gets
					// Btn_RN02 and a higher value gets Btn_RN05, the same sprite pair the attend
					// buttons use.
					if(kMemberData.byContribute < 1) {
						m_usBtnContribute1.spriteName	= "Btn_RN02";
						m_usBtnContribute2.spriteName	= "Btn_RN02";
						m_usBtnContribute3.spriteName	= "Btn_RN02";
					}
					else {
						m_usBtnContribute1.spriteName	= "Btn_RN05";
						m_usBtnContribute2.spriteName	= "Btn_RN05";
						m_usBtnContribute3.spriteName	= "Btn_RN05";
					}
				}
				
				// The count shown is 1 minus the member's contributions, over 1. For example,
				// byContribute 0 shows "1 / 1" and 1 shows "0 / 1".
				if(null != kMemberData)
					Utility.SetTextWithFont(m_ulContributeCount, (1 - kMemberData.byContribute).ToString() + " / " + (1).ToString());
			}
			
			m_goManagerList.SetActive(true);
			m_goManager.SetActive(false);
			m_goNormal.SetActive(true);
			m_goAttend.SetActive(false);
			m_goContribute.SetActive(true);
			m_goGuildInfo.SetActive(false);
			m_goAskList.SetActive(false);
			
			m_usTabManager.spriteName		= "Btn_RN_Tab01_Disable";
			m_usTabAttend.spriteName		= "Btn_RN_Tab01_Disable";
			m_usTabContribute.spriteName	= "Btn_RN_Tab01_Enable";
			m_usTabAsk.spriteName			= "Btn_RN_Tab01_Disable";
			
			m_usTabManager.depth			= 1;
			m_usTabAttend.depth				= 1;
			m_usTabContribute.depth			= 4;
			m_usTabAsk.depth				= 1;
			
			m_ulTabAsk.color				= new Color(0.45f, 0.48f, 0.52f);
			m_ulTabAttend.color				= new Color(0.45f, 0.48f, 0.52f);
			m_ulTabContribute.color			= new Color(1f, 0.72f, 0f);
			m_ulTabManager.color			= new Color(0.45f, 0.48f, 0.52f);
			
			m_CpUIListManager.m_nItemCnt = Guild.m_MemberList.Count;
			m_CpUIListManager.m_nStartLineIdx = 0;
			m_CpUIListManager.Reposition();
			m_CpUIListManager.UpdateListAll();
			
			m_DraggablePanelManager.ResetPosition();
			break;
		// The Ask tab hides every member panel and guild info block and uses its own list and
		// draggable panel. It reads no Guild.m_Guild fields.
		case Guild.eUIGuildManager.Ask:
			m_goManagerList.SetActive(false);
			m_goManager.SetActive(false);
			m_goNormal.SetActive(false);
			m_goAttend.SetActive(false);
			m_goContribute.SetActive(false);
			m_goGuildInfo.SetActive(false);
			m_goAskList.SetActive(true);
			
			m_usTabManager.spriteName		= "Btn_RN_Tab01_Disable";
			m_usTabAttend.spriteName		= "Btn_RN_Tab01_Disable";
			m_usTabContribute.spriteName	= "Btn_RN_Tab01_Disable";
			m_usTabAsk.spriteName			= "Btn_RN_Tab01_Enable";
			
			m_usTabManager.depth			= 1;
			m_usTabAttend.depth				= 1;
			m_usTabContribute.depth			= 1;
			m_usTabAsk.depth				= 4;
			
			m_ulTabAsk.color				= new Color(1f, 0.72f, 0f);
			m_ulTabAttend.color				= new Color(0.45f, 0.48f, 0.52f);
			m_ulTabContribute.color			= new Color(0.45f, 0.48f, 0.52f);
			m_ulTabManager.color			= new Color(0.45f, 0.48f, 0.52f);
			
			m_CpUIListAsk.m_nItemCnt = Guild.m_AskList.Count;
			m_CpUIListAsk.m_nStartLineIdx = 0;
			m_CpUIListAsk.Reposition();
			m_CpUIListAsk.UpdateListAll();
			
			m_DraggablePanelAsk.ResetPosition();
			break;
		}
	}
	
	/// <summary>
	/// Writes every fixed label and the texts that depend on guild or sort state, then places the
	/// labels that follow them. It runs on each Show and after a sort change, and it does not
	/// depend on which tab is active.
	/// </summary>
	public void	UpdateKW() {
		Utility.SetTextWithFont(m_ulTabManager, 			KW.Get("STR_GUILD12"));
		Utility.SetTextWithFont(m_ulTabAsk, 				KW.Get("STR_GUILD27"));
		Utility.SetTextWithFont(m_ulTabAttend, 				KW.Get("STR_GUILD48"));
		Utility.SetTextWithFont(m_ulTabContribute, 			KW.Get("STR_GUILD53"));
		Utility.SetTextWithFont(m_ulManagerKw1, 			KW.Get("STR_GUILD13"));
		
		Utility.SetTextWithFont(m_ulAttendKw1, 				KW.Get("STR_GUILD49"));
		Utility.SetTextWithFont(m_ulAttendKw2, 				KW.Get("STR_GUILD50"));
		Utility.SetTextWithFont(m_ulAttendKw3, 				KW.Get("STR_GUILD51"));
		Utility.SetTextWithFont(m_ulBtnRewaedList, 			KW.Get("STR_GUILD59"));
		Utility.SetTextWithFont(m_ulBtnRewaed, 				KW.Get("STR_ED_GETREWARD"));
		Utility.SetTextWithFont(m_ulBtnAttend, 				KW.Get("STR_GUILD48"));
		Utility.SetTextWithFont(m_ulAttendGrade, 			KW.Get("STR_ITUPGRADE_21_20"));
		
		Utility.SetTextWithFont(m_ulContributeKw1, 			KW.Get("STR_GUILD54"));
		Utility.SetTextWithFont(m_ulContributeKw2, 			KW.Get("STR_GUILD55"));
		Utility.SetTextWithFont(m_ulContributeKw3, 			KW.Get("STR_GUILD56"));
		Utility.SetTextWithFont(m_ulContributeKw4, 			KW.Get("STR_GUILD57"));
		
		Utility.SetTextWithFont(m_ulBtnContribute1, 		KW.Get("STR_GUILD58"));
		Utility.SetTextWithFont(m_ulBtnContribute2, 		KW.Get("STR_GUILD58"));
		Utility.SetTextWithFont(m_ulBtnContribute3, 		KW.Get("STR_GUILD58"));
		
		// The three cost labels are fixed numbers written as plain strings; no table is read here.
		Utility.SetTextWithFont(m_ulContributeCost1, 		(50000).ToString());
		Utility.SetTextWithFont(m_ulContributeCost2, 		(100000).ToString());
		Utility.SetTextWithFont(m_ulContributeCost3, 		(150).ToString());
		
		Utility.SetTextWithFont(m_ulContributeGP1, 			"+" + KW.Get("STR_GUILD60"));
		Utility.SetTextWithFont(m_ulContributeGC1, 			"+" + KW.Get("STR_GUILD61"));
		Utility.SetTextWithFont(m_ulContributeGP2, 			"+" + KW.Get("STR_GUILD62"));
		Utility.SetTextWithFont(m_ulContributeGC2, 			"+" + KW.Get("STR_GUILD63"));
		Utility.SetTextWithFont(m_ulContributeGP3, 			"+" + KW.Get("STR_GUILD64"));
		Utility.SetTextWithFont(m_ulContributeGC3, 			"+" + KW.Get("STR_GUILD65"));
		
		// The member count is shown against a fixed 30.
		Utility.SetTextWithFont(m_ulMemberCnt, 				Guild.m_MemberList.Count.ToString() + " / " + (30).ToString());
		
		Utility.SetTextWithFont(m_ulLevelUp, 				KW.Get("STR_MSG_GUILD73"));
		
		// A Master always gets the STR_GUILD20 auto label. Other grades get STR_GUILD20 or
		// STR_GUILD21 by byType, and any other byType leaves that label unchanged.
		if(eGuildGrade.eGD_Master == Guild.GetGuildGrade()) {
			Utility.SetTextWithFont(m_ulBtnSecede, 			KW.Get("STR_GUILD40"));
			Utility.SetTextWithFont(m_ulBtnAuto, 			KW.Get("STR_GUILD20"));
		}
		else {
			Utility.SetTextWithFont(m_ulBtnSecede, 			KW.Get("STR_GUILD41"));
			
			if (Guild.m_Guild.byType == 0)
				Utility.SetTextWithFont(m_ulBtnAuto, KW.Get("STR_GUILD20"));
			else if (Guild.m_Guild.byType == 1)
				Utility.SetTextWithFont(m_ulBtnAuto, KW.Get("STR_GUILD21"));
		}
		
		// Maps wNowAttend to a grade digit put in front of the suffix text: 1 to 4 gives 1, 5 to 9
		// gives 2, 10 to 19 gives 3, 20 to 29 gives 4, 30 and up gives 5, and anything else gives
		// 0. For example, 12 shows "3" followed by the suffix.
		if(Guild.m_Guild.wNowAttend >= 1 && Guild.m_Guild.wNowAttend < 5) {
			Utility.SetTextWithFont(m_ulAttendGrade, "1" + KW.Get("STR_ITUPGRADE_21_20"));
		}
		else if(Guild.m_Guild.wNowAttend >= 5 && Guild.m_Guild.wNowAttend < 10) {
			Utility.SetTextWithFont(m_ulAttendGrade, "2" + KW.Get("STR_ITUPGRADE_21_20"));
		}
		else if(Guild.m_Guild.wNowAttend >= 10 && Guild.m_Guild.wNowAttend < 20) {
			Utility.SetTextWithFont(m_ulAttendGrade, "3" + KW.Get("STR_ITUPGRADE_21_20"));
		}
		else if(Guild.m_Guild.wNowAttend >= 20 && Guild.m_Guild.wNowAttend < 30) {
			Utility.SetTextWithFont(m_ulAttendGrade, "4" + KW.Get("STR_ITUPGRADE_21_20"));
		}
		else if(Guild.m_Guild.wNowAttend >= 30) {
			Utility.SetTextWithFont(m_ulAttendGrade, "5" + KW.Get("STR_ITUPGRADE_21_20"));
		}
		else {
			Utility.SetTextWithFont(m_ulAttendGrade, "0" + KW.Get("STR_ITUPGRADE_21_20"));
		}
		
		// Placement runs after all texts above are assigned, so each call sees the final strings
		// of the labels it lines up.
		CpLabel.SetLabelPos_Auto( CpLabel.eSortType.LEFT, m_ulAttendKw1, m_ulAttendGrade, 20f );
		CpLabel.SetLabelPos_Auto( CpLabel.eSortType.LEFT, m_ulContributeKw1, m_ulContributeCount, 20f );
		CpLabel.SetLabelPos_Auto(CpLabel.eSortType.LEFT, m_ulManagerKw1, m_ulMemberCnt, 20f);
		
		CpLabel.SetSpritePosFromLabel_Auto( CpLabel.eSortType.LEFT, m_ulContributeCost1, m_usContributeCost1, 5f );
		CpLabel.SetSpritePosFromLabel_Auto( CpLabel.eSortType.LEFT, m_ulContributeCost2, m_usContributeCost2, 5f );
		CpLabel.SetSpritePosFromLabel_Auto( CpLabel.eSortType.LEFT, m_ulContributeCost3, m_usContributeCost3, 5f );
		
		// This sets the plain label texts without colour prefixes; TapChangeNoticeIntro later adds
		// the colour highlight when the choice changes.
		if(0 == m_byLetterState) {
			Utility.SetTextWithFont(m_ulManagerKw2, KW.Get("STR_GUILD03"));
			Utility.SetTextWithFont(m_ulManagerKw3, KW.Get("STR_GUILD19"));
		}
		else {
			Utility.SetTextWithFont(m_ulManagerKw2, KW.Get("STR_GUILD03"));
			Utility.SetTextWithFont(m_ulManagerKw3, KW.Get("STR_GUILD19"));
		}
		
		// Highlights the sort label and button matching m_SortingState. CNT and any other value
		// fall to default, where all three are drawn unselected.
		switch(m_SortingState) {
		case Guild.eMemberSorting.Grade:
			Utility.SetTextWithFont(m_This.m_ulSortingGrade, "[FFB802]" + KW.Get("STR_GUILD68"));
			Utility.SetTextWithFont(m_This.m_ulSortingLv, "[A3A2A0]" + KW.Get("STR_GUILD69"));
			Utility.SetTextWithFont(m_This.m_ulSortingConncting, "[A3A2A0]" + KW.Get("STR_GUILD70"));
			m_This.m_usSortingGrade.spriteName					= "ChkBtn_RN_01_Enable";
			m_This.m_usSortingLv.spriteName						= "ChkBtn_RN_01_Disable";
			m_This.m_usSortingConncting.spriteName				= "ChkBtn_RN_01_Disable";
			break;
		case Guild.eMemberSorting.Lv:
			Utility.SetTextWithFont(m_This.m_ulSortingGrade, "[A3A2A0]" + KW.Get("STR_GUILD68"));
			Utility.SetTextWithFont(m_This.m_ulSortingLv, "[FFB802]" + KW.Get("STR_GUILD69"));
			Utility.SetTextWithFont(m_This.m_ulSortingConncting, "[A3A2A0]" + KW.Get("STR_GUILD70"));
			m_This.m_usSortingGrade.spriteName					= "ChkBtn_RN_01_Disable";
			m_This.m_usSortingLv.spriteName						= "ChkBtn_RN_01_Enable";
			m_This.m_usSortingConncting.spriteName				= "ChkBtn_RN_01_Disable";
			break;
		case Guild.eMemberSorting.Conncting:
			Utility.SetTextWithFont(m_This.m_ulSortingGrade, "[A3A2A0]" + KW.Get("STR_GUILD68"));
			Utility.SetTextWithFont(m_This.m_ulSortingLv, "[A3A2A0]" + KW.Get("STR_GUILD69"));
			Utility.SetTextWithFont(m_This.m_ulSortingConncting, "[FFB802]" + KW.Get("STR_GUILD70"));
			m_This.m_usSortingGrade.spriteName					= "ChkBtn_RN_01_Disable";
			m_This.m_usSortingLv.spriteName						= "ChkBtn_RN_01_Disable";
			m_This.m_usSortingConncting.spriteName				= "ChkBtn_RN_01_Enable";
			break;
		default:
			Utility.SetTextWithFont(m_This.m_ulSortingGrade, "[A3A2A0]" + KW.Get("STR_GUILD68"));
			Utility.SetTextWithFont(m_This.m_ulSortingLv, "[A3A2A0]" + KW.Get("STR_GUILD69"));
			Utility.SetTextWithFont(m_This.m_ulSortingConncting, "[A3A2A0]" + KW.Get("STR_GUILD70"));
			m_This.m_usSortingGrade.spriteName					= "ChkBtn_RN_01_Disable";
			m_This.m_usSortingLv.spriteName						= "ChkBtn_RN_01_Disable";
			m_This.m_usSortingConncting.spriteName				= "ChkBtn_RN_01_Disable";
			break;
		}
	}
	
	/// <summary>
	/// Fills one member row: list slot nListIdx shows member nDataIdx of Guild.m_MemberList. A slot
	/// whose data index is out of range is hidden. What the row shows depends on which of the three
	/// member tabs is active.
	/// </summary>
	public void	UpdateUI_Slot_Manager(int nListIdx, int nDataIdx) {
		// Only the Manager, Attend and Contribute tabs draw member rows; in any other state the
		// call is ignored.
		if( Guild.eUIGuildManager.Manager != m_UIState &&
			Guild.eUIGuildManager.Attend != m_UIState && Guild.eUIGuildManager.Contribute != m_UIState)
			return;
		
		if(nListIdx < 0 || nListIdx >= m_aManagerItem.Length)
			return;
		
		// A slot with no matching member is deactivated, so a list shorter than the visible slots
		// leaves no stale rows.
		if(nDataIdx < 0 || nDataIdx >= Guild.m_MemberList.Count) {
			m_aManagerItem[nListIdx].gameObject.SetActive(false);
			return;
		}
		
		m_aManagerItem[nListIdx].gameObject.SetActive(true);
		
		// nLastLogin is read as seconds since 1970-01-01 and shifted by 9 hours before being
		// compared with the current UTC time shifted the same way. For example, 86400 gives 1970-01-02 09:00.
		// Changing either side of the subtraction moves every "last login" label.
		DateTime	dateTimeTmp = new DateTime(1970, 1, 1).AddSeconds(Guild.m_MemberList[nDataIdx].nLastLogin);
			dateTimeTmp		= dateTimeTmp.AddHours(9);
		TimeSpan	timeSpan	= DateTime.UtcNow.AddHours(9) - dateTimeTmp;
		
		// Buckets the elapsed time: more than 30 days gives the fixed STR_GUILD17 text, 1 to 30
		// days a day count, otherwise whole hours, otherwise minutes with a floor of 1. For
		// example, 90 minutes gives Hours 1, and 45 seconds gives Minutes 0, shown as 1. A login
		// time after now makes every part negative and also shows 1 minute.
		if(timeSpan.Days > 30) {
			Utility.SetTextWithFont(m_aManagerItem[nListIdx].m_ulLastLoginTime, KW.Get("STR_GUILD17"));
		}
		else if(timeSpan.Days >= 1) {
			Utility.SetTextWithFont(m_aManagerItem[nListIdx].m_ulLastLoginTime, String.Format(KW.Get("STR_GUILD16"), timeSpan.Days));
		}
		else if(timeSpan.Hours >= 1) {
			Utility.SetTextWithFont(m_aManagerItem[nListIdx].m_ulLastLoginTime, String.Format(KW.Get("STR_GUILD15"), timeSpan.Hours));
		}
		else if(timeSpan.Minutes > 1) {
			Utility.SetTextWithFont(m_aManagerItem[nListIdx].m_ulLastLoginTime, String.Format(KW.Get("STR_GUILD14"), timeSpan.Minutes));
		}
		else if(timeSpan.Minutes <= 1) {
			Utility.SetTextWithFont(m_aManagerItem[nListIdx].m_ulLastLoginTime, String.Format(KW.Get("STR_GUILD14"), 1));
		}
		
		// Builds a unit view from the table row and the member's leader level for the icon. If the
		// table has no row, the icon keeps whatever the reused slot showed before.
		CUnitData kUnit		= UnitTbl.GetData(Guild.m_MemberList[nDataIdx].leaderUnitData.wIdx);
		if(null != kUnit) {
			CUnitInfo	kUnitInfo		= new CUnitInfo();
			kUnitInfo.data.byLevel		= Guild.m_MemberList[nDataIdx].leaderUnitData.byLevel;
			kUnitInfo.tbl				= kUnit;
			
			m_aManagerItem[nListIdx].m_Icon.UpdateUI(kUnitInfo, true, true, true);
		}
		
		Utility.SetTextWithFont(m_aManagerItem[nListIdx].m_ulLv, "Lv." + Guild.m_MemberList[nDataIdx].byLv.ToString());
		Utility.SetTextWithFont(m_aManagerItem[nListIdx].m_ulName, Guild.m_MemberList[nDataIdx].szName);
		Utility.SetTextWithFont(m_aManagerItem[nListIdx].m_ulBtnInfo, KW.Get("STR_FRIEND_31_18"));
		
		// Master and ViceMaster rows show a badge placed 15 units to the right of the name; any
		// other grade hides it.
		switch((eGuildGrade)Guild.m_MemberList[nDataIdx].nGrade) {
		case eGuildGrade.eGD_Master:
			m_aManagerItem[nListIdx].m_usGrade.gameObject.SetActive(true);
			m_aManagerItem[nListIdx].m_usGrade.spriteName	= "Img_guildM";
			CpLabel.SetSpritePosFromLabel_Auto(CpLabel.eSortType.RIGHT, m_aManagerItem[nListIdx].m_ulName, m_aManagerItem[nListIdx].m_usGrade, 15);
			break;
		case eGuildGrade.eGD_ViceMaster:
			m_aManagerItem[nListIdx].m_usGrade.gameObject.SetActive(true);
			m_aManagerItem[nListIdx].m_usGrade.spriteName	= "Img_guildM2";
			CpLabel.SetSpritePosFromLabel_Auto(CpLabel.eSortType.RIGHT, m_aManagerItem[nListIdx].m_ulName, m_aManagerItem[nListIdx].m_usGrade, 15);
			break;
		default:
			m_aManagerItem[nListIdx].m_usGrade.gameObject.SetActive(false);
			break;
		}
		
		switch(m_UIState) {
		case Guild.eUIGuildManager.Manager:
			// The local player's own row is recognized by name equality with User.data.chName, and
			// its info button is hidden.
			if(Guild.m_MemberList[nDataIdx].szName == User.data.chName)
				m_aManagerItem[nListIdx].m_goBtnInfo.SetActive(false);
			else
				m_aManagerItem[nListIdx].m_goBtnInfo.SetActive(true);
			
			m_aManagerItem[nListIdx].m_usCheck.gameObject.SetActive(false);
			break;
		// Attend and Contribute hide the info button and show a check sprite chosen by the
		// member's flag: 0 is unchecked and any other value checked.
		case Guild.eUIGuildManager.Attend:
			m_aManagerItem[nListIdx].m_goBtnInfo.SetActive(false);
			m_aManagerItem[nListIdx].m_usCheck.gameObject.SetActive(true);
			if(0 == Guild.m_MemberList[nDataIdx].byAttend) {
				m_aManagerItem[nListIdx].m_usCheck.spriteName = "Img_guild_nocheck";
			}
			else {
				m_aManagerItem[nListIdx].m_usCheck.spriteName = "Img_guild_check";
			}
			break;
		case Guild.eUIGuildManager.Contribute:
			m_aManagerItem[nListIdx].m_goBtnInfo.SetActive(false);
			m_aManagerItem[nListIdx].m_usCheck.gameObject.SetActive(true);
			if(0 == Guild.m_MemberList[nDataIdx].byContribute)
				m_aManagerItem[nListIdx].m_usCheck.spriteName = "Img_guild_nocheck";
			else
				m_aManagerItem[nListIdx].m_usCheck.spriteName = "Img_guild_check";
			break;
		}
	}
	
	/// <summary>
	/// Fills one row of the Ask list from Guild.m_AskList, using the same slot and data index rules
	/// as UpdateUI_Slot_Manager. It runs only while the Ask tab is active.
	/// </summary>
	public void UpdateUI_Slot_Ask(int nListIdx, int nDataIdx) {
		if( Guild.eUIGuildManager.Ask != m_UIState )
			return;
		
		if(nListIdx < 0 || nListIdx >= m_aAskItem.Length)
			return;
		
		if(nDataIdx < 0 || nDataIdx >= Guild.m_AskList.Count) {
			m_aAskItem[nListIdx].gameObject.SetActive(false);
			return;
		}
		
		m_aAskItem[nListIdx].gameObject.SetActive(true);
		
		// Same login-time conversion as the member rows.
		DateTime	dateTimeTmp = new DateTime(1970, 1, 1).AddSeconds(Guild.m_AskList[nDataIdx].nLastLogin);
			dateTimeTmp 	= dateTimeTmp.AddHours(9);
		TimeSpan	timeSpan	= DateTime.UtcNow.AddHours(9) - dateTimeTmp;
		
		// Same buckets as the member rows, with STR_FRIEND text keys in place of the STR_GUILD
		// ones; a gap under two minutes, or a future time, shows 1 minute.
		if(timeSpan.Days > 30) {
			Utility.SetTextWithFont(m_aAskItem[nListIdx].m_ulLastLoginTime, KW.Get("STR_FRIEND_31_11"));
		}
		else if(timeSpan.Days >= 1) {
			Utility.SetTextWithFont(m_aAskItem[nListIdx].m_ulLastLoginTime, String.Format(KW.Get("STR_FRIEND_31_12"), timeSpan.Days));
		}
		else if(timeSpan.Hours >= 1) {
			Utility.SetTextWithFont(m_aAskItem[nListIdx].m_ulLastLoginTime, String.Format(KW.Get("STR_FRIEND_31_10"), timeSpan.Hours));
		}
		else if(timeSpan.Minutes > 1) {
			Utility.SetTextWithFont(m_aAskItem[nListIdx].m_ulLastLoginTime, String.Format(KW.Get("STR_FRIEND_31_13"), timeSpan.Minutes));
		}
		else if(timeSpan.Minutes <= 1) {
			Utility.SetTextWithFont(m_aAskItem[nListIdx].m_ulLastLoginTime, String.Format(KW.Get("STR_FRIEND_31_13"), 1));
		}
		
		// As with member rows, a missing unit table row leaves the reused slot's icon unchanged.
		CUnitData kUnit		= UnitTbl.GetData(Guild.m_AskList[nDataIdx].leaderUnitData.wIdx);
		if(null != kUnit) {
			CUnitInfo	kUnitInfo		= new CUnitInfo();
			kUnitInfo.data.byLevel		= Guild.m_AskList[nDataIdx].leaderUnitData.byLevel;
			kUnitInfo.tbl				= kUnit;
			
			m_aAskItem[nListIdx].m_Icon.UpdateUI(kUnitInfo, true, true, true);
		}
		
		Utility.SetTextWithFont(m_aAskItem[nListIdx].m_ulLv, "Lv." + Guild.m_AskList[nDataIdx].byLv.ToString());
		Utility.SetTextWithFont(m_aAskItem[nListIdx].m_ulName, Guild.m_AskList[nDataIdx].szName);
		Utility.SetTextWithFont(m_aAskItem[nListIdx].m_ulLastLogin, KW.Get("HT_FRIEND_7_10"));
		Utility.SetTextWithFont(m_aAskItem[nListIdx].m_ulBtnInfo, KW.Get("STR_FRIEND_31_18"));
		Utility.SetTextWithFont(m_aAskItem[nListIdx].m_ulBtnAccept, KW.Get("STR_GUILD42"));
		Utility.SetTextWithFont(m_aAskItem[nListIdx].m_ulBtnCancle, KW.Get("STR_FRIEND_31_21"));
	}
}
