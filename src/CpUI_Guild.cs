/*
 * Runs the guild window as a lazily loaded singleton that switches between finding guilds,
 * creating a guild, and viewing a found guild's details and members. Show loads and resets the
 * window, refreshes localized text through UpdateKW, and then calls UpdateUI. UpdateUI toggles the
 * panels for the requested state and feeds the two scrolling lists. The lists call back into
 * UpdateUI_Slot_Find and UpdateUI_Slot_Info for each row, which read the static data in Guild and
 * User. The static m_UIState ties these together: UpdateUI skips a state that has not changed, and
 * each row callback ignores calls made in the wrong state.
 */
using UnityEngine;
using NETWORK.Protocol;

public class CpUI_Guild : MonoBehaviour {
	/// <summary>
	/// CNT is the no-state value. Show(false) resets to it so that the next Show always redraws,
	/// because UpdateUI returns early when the state is unchanged.
	/// </summary>
	public	static	Guild.eUIGuild  m_UIState = Guild.eUIGuild.CNT;
    /// <summary>
    /// Singleton instance created by LoadRes on the first Show and kept afterwards; hiding only
    /// deactivates it.
    /// </summary>
    private static  CpUI_Guild	m_This;

    public CpUIList                 m_CpUIListFind;                 // 길드 찾기 리스트
    public CpUIList                 m_CpUIListInfo;                 // 길드 정보
    public UIDraggablePanel         m_DraggablePanelFind;           // 길드 찾기 드래그
    public UIDraggablePanel         m_DraggablePanelInfo;           // 길드 정보 드래그
    public UIInput            m_InputFindGuild;               // 길드명 찾기
    public UIInput            m_InputGuildName;               // 길드명 입력
    public UIInput            m_InputGuildInfo;               // 길드 소개
    public GameObject               m_goFind;
    public GameObject               m_goCreate;
    public GameObject               m_goInfo;
    public GameObject               m_goFindList;
    public GameObject               m_goGuildList;
    public GameObject               m_goBtnAsk;
    public GameObject               m_goTab;
    public GameObject               m_goCancle;
    public UILabel                  m_ulTabFind;                    // 길드 찾기 텝
    public UILabel                  m_ulTabCreate;                  // 길드 만들기 텝
    public UILabel                  m_ulBtnFind;                    // 찾기 버튼 라벨
    public UILabel                  m_ulBtnRefresh;                 // 새로고침 버튼 라벨
    public UILabel                  m_ulInfoTitle1;                 // 길드 정보 라벨
    public UILabel                  m_ulInfoTitle2;                 // 길드 정보 라벨
    public UILabel                  m_ulInfoTitle3;                 // 길드 정보 라벨
    public UILabel                  m_ulInfoTitle4;                 // 길드 정보 라벨
    public UILabel                  m_ulInfoGuildName;              // 길드명
    public UILabel                  m_ulInfoGuildLv;                // 길드 레벨
    public UILabel                  m_ulInfoOwner;                  // 길드 마스터 이름
    public UILabel                  m_ulInfoNum;                    // 길드 인원수
    public UILabel                  m_ulInfoPresent;                // 길드 소개
    public UILabel                  m_ulInfoBtnAsk;                 // 가입 신청, 길드 게시판
    public UILabel                  m_ulCreateTitle1;               // 길드 만들기 라벨
    public UILabel                  m_ulCreateTitle2;               // 길드 만들기 라벨
    public UILabel                  m_ulCreateTitle3;               // 길드 만들기 라벨
    public UILabel                  m_ulCreateBtn;                  // 길드 만들기 버튼 라벨
    public UILabel                  m_ulCreateGold;                 // 길드 만드는 비용
    public UILabel                  m_ulInputFindGuild;             // 길드 검색 힌트   
    public UILabel                  m_ulInputGuildName;             // 길드 이름 힌트   
    public UILabel                  m_ulInputGuildInfo;             // 길드 소개 힌트
    public UISprite                 m_usInfoGrade;                  // 길드 정보 계급
    public UISprite                 m_usTapFind;
    public UISprite                 m_usTapCreate;
    public UISprite                 m_usBtnAsk;
    /// <summary>
    /// Each list has eight reusable row objects; the row callbacks ignore list indexes outside
    /// these arrays.
    /// </summary>
    public CpUI_Guild_Item[]        m_aGuildItem = new CpUI_Guild_Item[8];
    public CpUI_Guild_Info_Item[]   m_aGuildInfoItem = new CpUI_Guild_Info_Item[8];

    public static void LoadRes()
    {
        // Show uses m_This right after calling LoadRes, so the instantiated prefab must carry a
        // CpUI_Guild component.
        GameObject goRes = ResourceMgr.Instantiate("UI", "Guild", eLoadType.AssetBundle);

        m_This = goRes.GetComponent<CpUI_Guild>();

        if (m_This == null)
        {
            CpDebug.Log("리소스 없음 Prefabs/UI/Guild");
            return;
        }

        // Hooked up before any list refresh, so that UpdateListAll on each list calls back into
        // the matching row updater.
        m_This.m_CpUIListFind.onUpdateList = m_This.UpdateUI_Slot_Find;
        m_This.m_CpUIListInfo.onUpdateList = m_This.UpdateUI_Slot_Info;

        // The window is parented under the shared clipping root with its local transform reset. It
        // is then adjusted by UIMgr and left inactive until Show turns it on.
        goRes.transform.parent = UIMgr.UIClipping.transform;
        goRes.transform.localPosition = Vector3.zero;
        goRes.transform.localScale = Vector3.one;
        UIMgr.AdjustUISize(goRes);
        goRes.SetActive(false);
    }

	public static CpUI_Guild Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		// Hiding always returns null and resets m_UIState, so a later Show rebuilds the panels.
		if (false == bShow)
		{
			if(null == m_This)
				return null;

			m_This.gameObject.SetActive(false);

			m_UIState = Guild.eUIGuild.CNT;

			return null;
		}

		if (null == m_This)
			LoadRes();

		m_This.gameObject.SetActive(true);

        // Input limits are 15 characters for guild names and search text, and 30 for the
        // introduction.
        m_This.m_InputGuildName.maxChars = 15;
        m_This.m_InputGuildInfo.maxChars = 30;
        m_This.m_InputFindGuild.maxChars = 15;


        // Input fonts follow the current language, indexed by Main.m_eLanguage.
        m_This.m_InputFindGuild.label.font = GC_Font.m_aFont[(int)Main.m_eLanguage];
        m_This.m_InputGuildName.label.font = GC_Font.m_aFont[(int)Main.m_eLanguage];
        m_This.m_InputGuildInfo.label.font = GC_Font.m_aFont[(int)Main.m_eLanguage];

        // Hint labels are cleared here and refilled by UpdateKW, which then copies them into each
        // input's defaultText. UpdateKW must therefore come after this clearing.
        m_This.m_ulInputFindGuild.text = string.Empty;
        m_This.m_ulInputGuildName.text = string.Empty;
        m_This.m_ulInputGuildInfo.text = string.Empty;

        // Inputs start empty on every Show, discarding anything typed while the window was last
        // open.
        m_This.m_InputFindGuild.text = string.Empty;
        m_This.m_InputGuildName.text = string.Empty;
        m_This.m_InputGuildInfo.text = string.Empty;

	    m_This.UpdateKW();
        // nState is cast straight to Guild.eUIGuild, so the default 0 selects whichever state has
        // the value 0.
        m_This.UpdateUI(nState);

	    return m_This;
	}
    
    public static bool IsShow()
    {
		if (null == m_This)
			return false;

		return m_This.gameObject.activeSelf;
	}

    public void UpdateUI(int nState)
    {
        // Repeated calls with the current state do nothing. This redraws only on a real change, or
        // after Show(false) has reset the state to CNT.
        if (m_UIState == (Guild.eUIGuild)nState)
            return;

        // Set before the list refreshes below, because the row callbacks check m_UIState and would
        // otherwise skip every row.
        m_UIState = (Guild.eUIGuild)nState;

        switch (m_UIState)
        {
            // 길드 찾기
            case Guild.eUIGuild.Find:
                {
                    m_goFindList.SetActive(true);
                    m_goFind.SetActive(true);
                    m_goCreate.SetActive(false);
                    m_goInfo.SetActive(false);
                    m_goGuildList.SetActive(false);
                    m_goTab.SetActive(true);
                    m_goBtnAsk.SetActive(true);
                    m_goCancle.SetActive(true);
                    // The active tab gets the enabled sprite, a gold label and depth 4, so it
                    // draws over the inactive tab at depth 1.
                    m_usTapFind.spriteName = "Btn_RN_Tab01_Enable";
                    m_usTapCreate.spriteName = "Btn_RN_Tab01_Disable";
                    m_ulTabFind.color = new Color(1f, 0.72f, 0f);
                    m_ulTabCreate.color = new Color(0.45f, 0.48f, 0.52f);
                    m_usTapFind.depth = 4;
                    m_usTapCreate.depth = 1;
                    
                    // List length comes from the recommended guilds. Resetting the start line and
                    // repositioning before UpdateListAll makes the list redraw from the first
                    // entry.
                    m_CpUIListFind.m_nItemCnt = Guild.m_RecommendList.Count;
                    m_CpUIListFind.m_nStartLineIdx = 0;
                    m_CpUIListFind.Reposition();                    
                    m_CpUIListFind.UpdateListAll();

                    // 셋팅
                    m_DraggablePanelFind.ResetPosition();
                }
                break;

            // 길드 만들기
            case Guild.eUIGuild.Create:
                {
                    m_goCreate.SetActive(true);
                    m_goFind.SetActive(false);
                    m_goInfo.SetActive(false);
                    m_goFindList.SetActive(false);
                    m_goGuildList.SetActive(false);
                    m_goTab.SetActive(true);
                    m_goBtnAsk.SetActive(true);
                    m_goCancle.SetActive(true);
                    // Same tab styling as Find with the roles swapped; no list is refreshed in
                    // this state.
                    m_usTapFind.spriteName = "Btn_RN_Tab01_Disable";
                    m_usTapCreate.spriteName = "Btn_RN_Tab01_Enable";
                    m_ulTabFind.color = new Color(0.45f, 0.48f, 0.52f);
                    m_ulTabCreate.color = new Color(1f, 0.72f, 0f);
                    m_usTapFind.depth = 1;
                    m_usTapCreate.depth = 4;
                }
                break;

            // 길드 정보 / 완료
            case Guild.eUIGuild.FindInfo:
                {
                    m_goGuildList.SetActive(true);
                    m_goInfo.SetActive(true);
                    m_goFindList.SetActive(false);
                    m_goFind.SetActive(false);
                    m_goCreate.SetActive(false);
                    m_goTab.SetActive(true);
                    m_goBtnAsk.SetActive(true);
                    m_goCancle.SetActive(true);

                    // When nSeq is 0 the info labels are not rewritten and keep their previous
                    // text.
                    if(Guild.m_FindGuild.nSeq != 0)
                    {
                        Utility.SetTextWithFont(m_ulInfoGuildLv, "Lv." + Guild.m_FindGuild.nLv.ToString());
                        Utility.SetTextWithFont(m_ulInfoGuildName, Guild.m_FindGuild.szName);
                        Utility.SetTextWithFont(m_ulInfoOwner, Guild.m_FindGuild.szMaster);
                        // The member count is shown against a fixed limit of 30, for example "12 /
                        // 30".
                        Utility.SetTextWithFont(m_ulInfoNum, Guild.m_FindGuild.nMemberCnt + " / " + 30);
                        Utility.SetTextWithFont(m_ulInfoPresent, Guild.m_FindGuild.szIntroduce);

                        // The ask button uses the Btn_RN05 sprite when the user's pending
                        // application name equals this guild's name, and Btn_RN02 otherwise.
                        if(User.data.m_szAskGuildName == Guild.m_FindGuild.szName)
                        {
                            m_usBtnAsk.spriteName = "Btn_RN05";
                        }
                        else
                        {
                            m_usBtnAsk.spriteName = "Btn_RN02";
                        }
                    }

                    // Runs after the owner label's text is set, so the grade sprite is positioned
                    // against the updated label with an offset of 15.
                    CpLabel.SetSpritePosFromLabel_Auto(CpLabel.eSortType.LEFT, m_ulInfoOwner, m_usInfoGrade, 15f);

                    // The member list is refreshed from Guild.m_FindMemberList in the same way as
                    // the find list.
                    m_CpUIListInfo.m_nItemCnt = Guild.m_FindMemberList.Count;
                    m_CpUIListInfo.m_nStartLineIdx = 0;
                    m_CpUIListInfo.Reposition();
                    m_CpUIListInfo.UpdateListAll();

                    // 셋팅.
                    m_DraggablePanelInfo.ResetPosition();
                }
                break;

            case Guild.eUIGuild.FindWarInfo:
                {
                    m_goGuildList.SetActive(true);
                    m_goInfo.SetActive(true);
                    m_goFindList.SetActive(false);
                    m_goFind.SetActive(false);
                    m_goCreate.SetActive(false);
                    // Same as FindInfo, except that the tabs, ask button and cancel button are
                    // hidden, leaving a view-only details page.
                    m_goTab.SetActive(false);
                    m_goBtnAsk.SetActive(false);
                    m_goCancle.SetActive(false);

                    if (Guild.m_FindGuild.nSeq != 0)
                    {
                        Utility.SetTextWithFont(m_ulInfoGuildLv, "Lv." + Guild.m_FindGuild.nLv.ToString());
                        Utility.SetTextWithFont(m_ulInfoGuildName, Guild.m_FindGuild.szName);
                        Utility.SetTextWithFont(m_ulInfoOwner, Guild.m_FindGuild.szMaster);
                        Utility.SetTextWithFont(m_ulInfoNum, Guild.m_FindGuild.nMemberCnt + " / " + 30);
                        Utility.SetTextWithFont(m_ulInfoPresent, Guild.m_FindGuild.szIntroduce);

                        if (User.data.m_szAskGuildName == Guild.m_FindGuild.szName)
                        {
                            m_usBtnAsk.spriteName = "Btn_RN05";
                        }
                        else
                        {
                            m_usBtnAsk.spriteName = "Btn_RN02";
                        }
                    }

                    CpLabel.SetSpritePosFromLabel_Auto(CpLabel.eSortType.LEFT, m_ulInfoOwner, m_usInfoGrade, 15f);

                    m_CpUIListInfo.m_nItemCnt = Guild.m_FindMemberList.Count;
                    m_CpUIListInfo.m_nStartLineIdx = 0;
                    m_CpUIListInfo.Reposition();
                    m_CpUIListInfo.UpdateListAll();

                    // 셋팅.
                    m_DraggablePanelInfo.ResetPosition();
                }
                break;
        }
    }

    public void UpdateKW()
    {
        Utility.SetTextWithFont(m_ulTabFind, KW.Get("STR_GUILD01"));
        Utility.SetTextWithFont(m_ulTabCreate, KW.Get("STR_GUILD05"));
        Utility.SetTextWithFont(m_ulBtnFind, KW.Get("STR_FIND_00"));
        Utility.SetTextWithFont(m_ulBtnRefresh, KW.Get("STR_REFRESH_00"));

        Utility.SetTextWithFont(m_ulInfoTitle1, KW.Get("STR_GUILD13"));
        Utility.SetTextWithFont(m_ulInfoTitle2, KW.Get("STR_INFORMATION"));
        Utility.SetTextWithFont(m_ulInfoTitle3, KW.Get("STR_GUILD03"));
        Utility.SetTextWithFont(m_ulInfoTitle4, KW.Get("STR_GUILD02"));
        Utility.SetTextWithFont(m_ulInfoBtnAsk, KW.Get("STR_GUILD04"));

        Utility.SetTextWithFont(m_ulCreateTitle1, KW.Get("STR_GUILD07") + KW.Get("STR_GUILD06"));
        Utility.SetTextWithFont(m_ulCreateTitle2, KW.Get("STR_GUILD07") + KW.Get("STR_GUILD03"));
        Utility.SetTextWithFont(m_ulCreateBtn, KW.Get("STR_GUILD05"));

        Utility.SetTextWithFont(m_ulInputGuildName, KW.Get("STR_MSG_GUILD01"));
        Utility.SetTextWithFont(m_ulInputGuildInfo, KW.Get("STR_MSG_GUILD02"));
        Utility.SetTextWithFont(m_ulInputFindGuild, KW.Get("HT_FRIEND_7_13"));

        // The creation cost is written as a fixed 100000, and the second line formats
        // STR_MSG_GUILD04 with 10 and 100000.
        Utility.SetTextWithFont(m_ulCreateGold, 100000 + "Gold");
        Utility.SetTextWithFont(m_ulCreateTitle3, KW.Get("STR_MSG_GUILD03") + "\n" + string.Format(KW.Get("STR_MSG_GUILD04"), 10, 100000));

        // Each input's placeholder is copied from the hint label localized just above, so these
        // lines must stay after those SetTextWithFont calls.
        m_InputGuildName.defaultText    = m_ulInputGuildName.text;
        m_InputGuildInfo.defaultText    = m_ulInputGuildInfo.text;
        m_InputFindGuild.defaultText    = m_ulInputFindGuild.text;
    }

    public void UpdateUI_Slot_Find(int nListIdx, int nDataIdx)
    {
        // 길드 찾기 인터페이스만 다루도록
        // 길드 찾기가 아닌 상태는 전부 리턴.
        if (m_UIState != Guild.eUIGuild.Find)
            return;

        // The list index is the row object slot (0 to 7 with the eight-item array); the data index
        // is the position in the recommended list.
        if (nListIdx < 0 || nListIdx >= m_aGuildItem.Length)
            return;

        // 다룰 데이터 인덱스검사
        if (nDataIdx < 0 || nDataIdx >= Guild.m_RecommendList.Count)
        {
            m_aGuildItem[nListIdx].gameObject.SetActive(false);
            return;
        }

        m_aGuildItem[nListIdx].gameObject.SetActive(true);

        Utility.SetTextWithFont(m_aGuildItem[nListIdx].m_ulLv, "Lv." + Guild.m_RecommendList[nDataIdx].nLv.ToString());
        Utility.SetTextWithFont(m_aGuildItem[nListIdx].m_ulGuildName, Guild.m_RecommendList[nDataIdx].szName.ToString());
        Utility.SetTextWithFont(m_aGuildItem[nListIdx].m_ulOwner, Guild.m_RecommendList[nDataIdx].szMaster.ToString());
        Utility.SetTextWithFont(m_aGuildItem[nListIdx].m_ulNumber, Guild.m_RecommendList[nDataIdx].nMemberCnt + " / " + 30);
        Utility.SetTextWithFont(m_aGuildItem[nListIdx].m_ulPeople, KW.Get("STR_GUILD02"));                      // 인원
        Utility.SetTextWithFont(m_aGuildItem[nListIdx].m_ulBtnAsk, KW.Get("STR_GUILD04"));                      // 가입신청
        Utility.SetTextWithFont(m_aGuildItem[nListIdx].m_ulBtnInfo, KW.Get("STR_INFORMATION"));                 // 정보
        Utility.SetTextWithFont(m_aGuildItem[nListIdx].m_ulBtnCancle, KW.Get("STR_GUILD27") + KW.Get("STR_CANCLE"));     // 신청

        // A guild whose name matches the user's pending application shows the cancel button
        // instead of the ask button.
        if (Guild.m_RecommendList[nDataIdx].szName == User.data.m_szAskGuildName)
        {
            m_aGuildItem[nListIdx].m_goBtnAsk.SetActive(false);
            m_aGuildItem[nListIdx].m_goBtnCancle.SetActive(true);
        }
        else
        {
            m_aGuildItem[nListIdx].m_goBtnAsk.SetActive(true);
            m_aGuildItem[nListIdx].m_goBtnCancle.SetActive(false);
        }


        // byType 0 shows the m_goFree marker; any other value hides it.
        if (Guild.m_RecommendList[nDataIdx].byType == 0)
        {
            m_aGuildItem[nListIdx].m_goFree.SetActive(true);
        }
        else
        {
            m_aGuildItem[nListIdx].m_goFree.SetActive(false);
        }
    }

    public void UpdateUI_Slot_Info(int nListIdx, int nDataIdx)
    {
        // 길드 정보 들어갔을 때 작동하도록
        // 길드 정보가 아닌 상태는 전부 리턴.
        if (m_UIState != Guild.eUIGuild.FindInfo && m_UIState != Guild.eUIGuild.FindWarInfo)
            return;

        if (nListIdx < 0 || nListIdx >= m_aGuildInfoItem.Length)
            return;

        // 다룰 데이터 인덱스검사
        if (nDataIdx < 0 || nDataIdx >= Guild.m_FindMemberList.Count)
        {
            m_aGuildInfoItem[nListIdx].gameObject.SetActive(false);
            return;
        }

        m_aGuildInfoItem[nListIdx].gameObject.SetActive(true);

        Utility.SetTextWithFont(m_aGuildInfoItem[nListIdx].m_ulLv, "Lv." + Guild.m_FindMemberList[nDataIdx].byLv);
        Utility.SetTextWithFont(m_aGuildInfoItem[nListIdx].m_ulName, Guild.m_FindMemberList[nDataIdx].szName.ToString());
        Utility.SetTextWithFont(m_aGuildInfoItem[nListIdx].m_ulBtnInfo, KW.Get("STR_FRIEND_31_18"));

        // The icon uses the leader unit's table entry with the member's leader level. If the
        // lookup fails the icon is left as it was, which on a reused row may show another member's
        // unit.
        CUnitData tbl = UnitTbl.GetData(Guild.m_FindMemberList[nDataIdx].leaderUnitData.wIdx);
        if (tbl != null)
        {
            CUnitInfo unit = new CUnitInfo();
            unit.data.byLevel = Guild.m_FindMemberList[nDataIdx].leaderUnitData.byLevel;
            unit.tbl = tbl;

            m_aGuildInfoItem[nListIdx].m_Icon.UpdateUI(unit);
        }

        // Master and vice master show a grade sprite and place the name at x -200. Every other
        // grade hides the sprite and shifts the name 30 units left, to -230.
        switch ((eGuildGrade)Guild.m_FindMemberList[nDataIdx].nGrade)
        {
            // 마스터
            case eGuildGrade.eGD_Master:
                m_aGuildInfoItem[nListIdx].m_usGrade.gameObject.SetActive(true);
                m_aGuildInfoItem[nListIdx].m_usGrade.spriteName = "Img_guildM";
                m_aGuildInfoItem[nListIdx].m_ulName.transform.localPosition = new Vector3(-200f, 15f, -10f);
                break;

            // 부마스터
            case eGuildGrade.eGD_ViceMaster:
                m_aGuildInfoItem[nListIdx].m_usGrade.gameObject.SetActive(true);
                m_aGuildInfoItem[nListIdx].m_usGrade.spriteName = "Img_guildM2";
                m_aGuildInfoItem[nListIdx].m_ulName.transform.localPosition = new Vector3(-200f, 15f, -10f);

                break;

            default:
                m_aGuildInfoItem[nListIdx].m_ulName.transform.localPosition = new Vector3(-230f, 15f, -10f);
                m_aGuildInfoItem[nListIdx].m_usGrade.gameObject.SetActive(false);
                break;
        }
    }
}
