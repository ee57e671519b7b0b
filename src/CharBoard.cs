/*
 * Runs a per-unit character board whose state is static: the chosen sort order, the unit whose
 * posts are shown, the open board UI, the index of a post pending deletion, and the loaded post
 * list. Show opens the UI and requests recommended posts. SortChange, CharBoardMoreInfo and the
 * write, recommend and delete senders each send a request carrying the unit's base code and a load
 * type derived from the current sort. Each response handler rebuilds m_ContentsList from the
 * reply's 30 slots, appends an end-marker entry when more can be loaded, and refreshes the UI.
 * SetUnitInfo must have stored a unit before any request, because every sender reads that unit's
 * table.
 */
using System;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using NETWORK.Protocol;

/// <summary>
/// 캐릭터 게시판 Mgr
/// </summary>
public class CharBoard
{
    #region UI_정렬의 종류 ( 변동 데이터 )

    // 정렬의 종류
    public enum eSortState { Recommend = 0, Day, CNT };

    /// <summary>
    /// SortChange compares against this value to skip repeated requests. The write, recommend and
    /// delete requests read it to choose the load type, so their replies come back in the order
    /// currently shown.
    /// </summary>
    public static eSortState m_eCharBoardSortState = eSortState.Recommend;

    #endregion
    #region 변수들

    // 보여지는 콘텐츠 리스트
    public static List<CHARBOARD_DATA> m_ContentsList = new List<CHARBOARD_DATA>();

    #endregion
    // 소환사_정보_보관용 ( 유닛 정보를 받아 유닛에 해당하는 게시판 글들을 로드할 때 사용 )
    public static CpUI_CharBoard m_CpUI_CharBoard = null;
    /// <summary>
    /// Set by SetUnitInfo and cleared by Init; every request reads its base code.
    /// </summary>
    public static CUnitInfo m_CharBoardUnitInfo = null;
    /// <summary>
    /// Index into the UI's post item array, where -1 means no post is chosen. ClickDeleteButton
    /// sets it before the confirm box, and SendCharBoardDeleteReq reads it after confirmation.
    /// </summary>
    public static int m_nDeleteIdx = -1;
    
    #region UI 활성화 / 종류별 정렬 등.
    /// <summary>
    /// Resets the sort, unit and pending delete index. The content list and the UI reference are
    /// left as they are.
    /// </summary>
    public static void Init()
    {
        m_eCharBoardSortState = eSortState.Recommend;
        m_CharBoardUnitInfo = null;
        m_nDeleteIdx = -1;
    }

    // 새로 열기 ( 호출 시)
    public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
    {
        if (bShow == true)
        {
            // The returned UI is kept so that response handlers can refresh it.
            m_CpUI_CharBoard = CpUI_CharBoard.Show(bShow);

            // 글 로드해옴 ( 추천순 )
            SendCharBoardInfoReq(eCharBoardLoadType.eCL_Recommend);
        }
        else
        {
            // Hiding leaves m_CpUI_CharBoard set, so later responses still call UpdateUI on it.
            CpUI_CharBoard.Show(bShow);
        }
    }

    public static void SortChange(int nState)
    {
        // Picking the order already shown sends nothing. A value other than Recommend or Day is
        // stored, but no request is sent for it.
        if (m_eCharBoardSortState == (eSortState)nState)
        {
            return;
        }
        else
        {
            m_eCharBoardSortState = (eSortState)nState;
        }

        switch (m_eCharBoardSortState)
        {
            case eSortState.Recommend:
                SendCharBoardInfoReq(eCharBoardLoadType.eCL_Recommend);
                break;
            case eSortState.Day:
                SendCharBoardInfoReq(eCharBoardLoadType.eCL_Day);
                break;
        }
    }
    #endregion

    #region 삭제 버튼 누르기
    /// <summary>
    /// A post can be deleted only when the writer label in that UI slot matches the user's name.
    /// The method also returns while a message box is open, so the pending index is not replaced
    /// under an open dialog. The confirm button issues eCmd.CB_Delete.
    /// </summary>
    public static void ClickDeleteButton(int nIdx)
    {
        // 자신꺼 맞는지 한번 더 확인
        if (User.data.chName != CpUI_CharBoard.m_This.m_aCharBoardItem[nIdx].m_ulWriter.text)
        {
            return;
        }

        // 메세지 박스 팝업
        if (MsgBox.bShow)
        {
            return;
        }
        m_nDeleteIdx = nIdx;

        // 확인 / 취소
        MsgBox.Open(eMsgBoxType.TwoButton, KW.Get("STR_Review06"), "default", eCmd.CB_Delete, eCmd.CloseMsgBox, KW.Get("STR_GUILD29"), KW.Get("STR_CANCLE"));
    }
    #endregion

    #region 게시판 더보기 기능
    // 더보기 버튼 누를 시
    public static void CharBoardMoreInfo()
    {
        // Maps the current order to its "more" load type.
        switch (m_eCharBoardSortState)
        {
            case eSortState.Recommend:
                SendCharBoardInfoReq(eCharBoardLoadType.eCL_More_Recommend);
                break;
            case eSortState.Day:
                SendCharBoardInfoReq(eCharBoardLoadType.eCL_More_Day);
                break;
        }
    }
    #endregion

    #region CHARBOARD_INFO_REQ/RES_C2S

    public static void SendCharBoardInfoReq(eCharBoardLoadType type)
    {
        Connecting.Show(true, 10);

        CHARBOARD_INFO_REQ_C_TO_S sendData = new CHARBOARD_INFO_REQ_C_TO_S(true);
        sendData.szUnitBaseCode = m_CharBoardUnitInfo.tbl.strBaseCode;
        sendData.byLoadType = (byte)type;

        // 더보기 버튼 누를 시 ( 이전 결과를 찾아서 보낸다 )
        if (type == eCharBoardLoadType.eCL_More_Day || type == eCharBoardLoadType.eCL_More_Recommend)
        {
            // The cursor is the entry at Count-2 because the list ends with the appended end
            // marker. Example: 30 posts plus the marker give Count 31, so index 29 is the last
            // real post. Its recommend count and log time tell the server where to continue. The
            // list must therefore hold at least two entries.
            sendData.nRecommend = m_ContentsList[m_ContentsList.Count - 2].nRecommend;        // 추천수
            sendData.tLogTime = m_ContentsList[m_ContentsList.Count - 2].tLogTime;            // 기록 시간
        }

        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.CHARBOARD, (short)MsgBagCharBoard.MSGID.CHARBOARD_INFO_REQ_C_TO_S, (object)sendData);
    }

    public static void RecvCharBoardInfoRes(ref CHARBOARD_INFO_RES_S_TO_C recv)
    {
        // 새로운 리스트 만들기
        if (recv.nResult == (int)NET_RESULT.RES_SUCCESS || recv.nResult == (int)NET_RESULT.RES_CHARBOARD_NO_EXIST_DATA)
        {
            // On any other result the old list is kept, and the reply's non-empty entries are
            // appended to it.
            m_ContentsList.Clear();
        }

        CHARBOARD_DATA acInfo = new CHARBOARD_DATA(true);
        
        // The reply always carries 30 slots; a slot with an empty writer name is unused and
        // skipped.
        for (int i = 0; i < 30; i++)
        {
            acInfo = new CHARBOARD_DATA(recv.aCharBoardData[i]);

            if (acInfo.szName == string.Empty)
            {
                continue;
            }

            m_ContentsList.Add(acInfo);
        }

        // End-marker entries are dropped so that a single fresh marker can be added below.
        for (int i = 0; i < m_ContentsList.Count; i++)
        {
            if (m_ContentsList[i].byLast == (int)eCharBoardLoad.eCL_End)
            {
                m_ContentsList.RemoveAt(i);
            }
        }

        // 데이터가 30개를 되고, 150개 이하(5page) 일때 추가 ( 자꾸 추가해서 조건 줌 )
        if ((m_ContentsList.Count >= 30) && (m_ContentsList.Count < 150))
        {
            // Example: 30 posts get a marker, which tells the UI more can load. With 12 posts or
            // 150 posts no marker is added, so loading stops.
            acInfo = new CHARBOARD_DATA(true);
            acInfo.byLast = (int)eCharBoardLoad.eCL_End;
            m_ContentsList.Add(acInfo);
        }

        // 갱신
        if (m_CpUI_CharBoard != null)
        {
            m_CpUI_CharBoard.UpdateUI();
        }
    }

    /// <summary>
    /// CHARBOARD_WRITE_REQ_C_TO_S
    /// </summary>
    public static void SendCharBoardWriteReq()
    {
        // Without an open board nothing is sent.
        if (m_CpUI_CharBoard == null)
            return;

        // 글 없음
        if (m_CpUI_CharBoard.m_InputContents.text == string.Empty)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_Review12"));
            return;
        }

        // 욕설
        for (int i = 1; i < SlangTbl.nCount; i++)
        {
            // Slang table entries from index 1 are each used as a case-insensitive regex. The
            // first match shows a warning, clears the input and aborts the send.
            if (Regex.IsMatch(m_CpUI_CharBoard.m_InputContents.text, SlangTbl.GetData((ushort)i).strID, RegexOptions.IgnoreCase) == true)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_GUILD38"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                m_CpUI_CharBoard.m_InputContents.text = string.Empty;
                return;
            }
        }

        Connecting.Show(true, 10f);

        #region 보내기 ( 쓰기 );
        CHARBOARD_WRITE_REQ_C_TO_S sendData = new CHARBOARD_WRITE_REQ_C_TO_S(true);
        sendData.szUnitBaseCode = m_CharBoardUnitInfo.tbl.strBaseCode;
        sendData.szContents = m_CpUI_CharBoard.m_InputContents.text;

        if (m_eCharBoardSortState == eSortState.Day)
        {
            sendData.byLoadType = (byte)eCharBoardLoadType.eCL_Day;
        }
        else if (m_eCharBoardSortState == eSortState.Recommend)
        {
            sendData.byLoadType = (byte)eCharBoardLoadType.eCL_Recommend;
        }

        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.CHARBOARD, (short)MsgBagCharBoard.MSGID.CHARBOARD_WRITE_REQ_C_TO_S, (object)sendData);
        #endregion
    }

    /// <summary>
    /// CHARBOARD_WRITE_RES_S_TO_C
    /// </summary>
    public static void RecvCharBoardWriteRes(ref CHARBOARD_WRITE_RES_S_TO_C recv)
    {
        // Success always clears and rebuilds the list, using the same steps as the info response.
        // For every result, the UI is refreshed afterwards.
        switch ((NET_RESULT)recv.nResult)
        {
            // 쓰기 성공
            case NET_RESULT.RES_SUCCESS:
                {
                    #region 리스트 다시 새로고침
                    m_ContentsList.Clear();
                    CHARBOARD_DATA acInfo = new CHARBOARD_DATA(true);

                    for (int i = 0; i < 30; i++)
                    {
                        acInfo = new CHARBOARD_DATA(recv.aCharBoardData[i]);

                        if (acInfo.szName == string.Empty)
                        {
                            continue;
                        }

                        m_ContentsList.Add(acInfo);
                    }

                    for (int i = 0; i < m_ContentsList.Count; i++)
                    {
                        if (m_ContentsList[i].byLast == (int)eCharBoardLoad.eCL_End)
                        {
                            m_ContentsList.RemoveAt(i);
                        }
                    }

                    // 데이터가 30개를 되고, 150개 이하(5page) 일때 추가 ( 자꾸 추가해서 조건 줌 )
                    if ((m_ContentsList.Count >= 30) && (m_ContentsList.Count < 150))
                    {
                        acInfo = new CHARBOARD_DATA(true);
                        acInfo.byLast = (byte)eCharBoardLoad.eCL_End;
                        m_ContentsList.Add(acInfo);
                    }
                    #endregion
                }
                break;

            // 이미 작성함
            case NET_RESULT.RES_CHARBOARD_WRITE_END:
                // The server reports that this user has already written on this unit's board.
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_Review07") + '\n' + "[FF0000]" + KW.Get("STR_Review08"));
                break;

            // 에러
            case NET_RESULT.RES_FAILED:
                break;
        }

        // 갱신
        if (m_CpUI_CharBoard != null)
        {
            m_CpUI_CharBoard.UpdateUI();
        }
    }
    #endregion

    #region CHARBOARD_RECOMMEND_REQ/RES_C2S

    /// <summary>
    /// CHARBOARD_RECOMMEND_REQ_C_TO_S
    /// </summary>
    public static void SendCharBoardRecommendReq(int nIdx)
    {
        // 10000건 쌓이면 더이상 추천을 못함 ( 숫자 넘어감 )
        if (CpUI_CharBoard.m_This.m_aCharBoardItem[nIdx].nRecommend >= 9999)
        {
            // At 9999 or more recommendations no request is sent. A notice is shown only when no
            // message box is already open.
            if (MsgBox.bShow == true)
                return;

            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_Review10"));
            return;
        }

        Connecting.Show(true, 10f);

        #region 보내기
        CHARBOARD_RECOMMEND_REQ_C_TO_S sendData = new CHARBOARD_RECOMMEND_REQ_C_TO_S(true);

        sendData.szUnitBaseCode = m_CharBoardUnitInfo.tbl.strBaseCode;      // 대상(유닛)
        // The post is identified by the writer name and log time taken from UI slot nIdx, together
        // with the unit code.
        sendData.szWriter = CpUI_CharBoard.m_This.m_aCharBoardItem[nIdx].m_ulWriter.text;         // 쓰인 사람
        sendData.tLogTime = CpUI_CharBoard.m_This.m_aCharBoardItem[nIdx].tLogTime;     // 쓴 시간

        if (m_eCharBoardSortState == eSortState.Day)
        {
            sendData.byLoadType = (byte)eCharBoardLoadType.eCL_Day;
        }
        else if (m_eCharBoardSortState == eSortState.Recommend)
        {
            sendData.byLoadType = (byte)eCharBoardLoadType.eCL_Recommend;
        }

        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.CHARBOARD, (short)MsgBagCharBoard.MSGID.CHARBOARD_RECOMMEND_REQ_C_TO_S, (object)sendData);
        #endregion
    }

    /// <summary>
    /// CHARBOARD_RECOMMEND_RES_S_TO_C
    /// </summary>
    public static void RecvCharBoardRecommendRes(ref CHARBOARD_RECOMMEND_RES_S_TO_C recv)
    {
        // Success rebuilds the list from the reply in the same way as the write response. A
        // repeated recommendation only shows a message.
        switch ((NET_RESULT)recv.nResult)
        {
            // 추천 성공
            case NET_RESULT.RES_SUCCESS:
                {
                    m_ContentsList.Clear();
                    CHARBOARD_DATA acInfo = new CHARBOARD_DATA(true);

                    for (int i = 0; i < 30; i++)
                    {
                        acInfo = new CHARBOARD_DATA(recv.aCharBoardData[i]);

                        if (acInfo.szName == string.Empty)
                        {
                            continue;
                        }

                        m_ContentsList.Add(acInfo);
                    }

                    for (int i = 0; i < m_ContentsList.Count; i++)
                    {
                        if (m_ContentsList[i].byLast == (int)eCharBoardLoad.eCL_End)
                        {
                            m_ContentsList.RemoveAt(i);
                        }
                    }

                    // 데이터가 30개를 되고, 150개 이하(5page) 일때 추가 ( 자꾸 추가해서 조건 줌 )
                    if ((m_ContentsList.Count >= 30) && (m_ContentsList.Count < 150))
                    {
                        acInfo = new CHARBOARD_DATA(true);
                        acInfo.byLast = (byte)eCharBoardLoad.eCL_End;
                        m_ContentsList.Add(acInfo);
                    }
                }
                break;

            // 이미 추천함
            case NET_RESULT.RES_CHARBOARD_SAME_RECOMMEND:
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_Review09"));
                break;

            // 에러
            case NET_RESULT.RES_FAILED:
                break;
        }

        if (m_CpUI_CharBoard != null)
        {
            m_CpUI_CharBoard.UpdateUI();
        }
    }

    #endregion

    #region CHARBOARD_DELETE_REQ/RES_C2S
    /// <summary>
    /// CHARBOARD_DELETE_REQ_C_TO_S
    /// </summary>
    public static void SendCharBoardDeleteReq()
    {
        // 데이터 보고 오류 발생
        if (m_nDeleteIdx == -1)
        {
            // No post was chosen through ClickDeleteButton, so nothing is sent.
            MsgBox.Open(eMsgBoxType.OneButton, "Error_1");
            return;
        }

        Connecting.Show(true, 10f);

        #region 보내기
        CHARBOARD_DELETE_REQ_C_TO_S sendData = new CHARBOARD_DELETE_REQ_C_TO_S(true);

        sendData.szUnitBaseCode = m_CharBoardUnitInfo.tbl.strBaseCode;      // 대상(유닛)
        // The post is identified by unit code and log time only. m_nDeleteIdx is not reset here,
        // so it stays set until Init runs.
        sendData.tLogTime = CpUI_CharBoard.m_This.m_aCharBoardItem[m_nDeleteIdx].tLogTime;     // 쓴 시간

        if (m_eCharBoardSortState == eSortState.Day)
        {
            sendData.byLoadType = (byte)eCharBoardLoadType.eCL_Day;
        }
        else if (m_eCharBoardSortState == eSortState.Recommend)
        {
            sendData.byLoadType = (byte)eCharBoardLoadType.eCL_Recommend;
        }

        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.CHARBOARD, (short)MsgBagCharBoard.MSGID.CHARBOARD_DELETE_REQ_C_TO_S, (object)sendData);
        #endregion
    }

    /// <summary>
    /// CHARBOARD_DELETE_RES_S_TO_C
    /// </summary>
    public static void RecvCharBoardDeleteRes(ref CHARBOARD_DELETE_RES_S_TO_C recv)
    {
        // Only success changes the list, and the UI is refreshed for every result.
        switch ((NET_RESULT)recv.nResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    #region 다시 게시판 리스트 새로고침
                    m_ContentsList.Clear();
                    CHARBOARD_DATA acInfo = new CHARBOARD_DATA(true);

                    for (int i = 0; i < 30; i++)
                    {
                        acInfo = new CHARBOARD_DATA(recv.aCharBoardData[i]);

                        if (acInfo.szName == string.Empty)
                        {
                            continue;
                        }

                        m_ContentsList.Add(acInfo);
                    }

                    for (int i = 0; i < m_ContentsList.Count; i++)
                    {
                        if (m_ContentsList[i].byLast == (int)eCharBoardLoad.eCL_End)
                        {
                            m_ContentsList.RemoveAt(i);
                        }
                    }

                    // 데이터가 30개를 되고, 150개 이하(5page) 일때 추가 ( 자꾸 추가해서 조건 줌 )
                    if ((m_ContentsList.Count >= 30) && (m_ContentsList.Count < 150))
                    {
                        acInfo = new CHARBOARD_DATA(true);
                        acInfo.byLast = (byte)eCharBoardLoad.eCL_End;
                        m_ContentsList.Add(acInfo);
                    }
                    #endregion
                }
                break;

            case NET_RESULT.RES_FAILED:
                break;
        }

        // '갱신'
        if (m_CpUI_CharBoard != null)
        {
            m_CpUI_CharBoard.UpdateUI();
        }
    }

    #endregion

    #region 기타 기능
    // 정보 설정
    public static void SetUnitInfo(CUnitInfo unitinfo)
    {
        // 에러 검사
        if (unitinfo == null)
        {
            // A null unit shows an error and keeps the previously stored unit.
            MsgBox.Open(eMsgBoxType.OneButton, "Error_2");
            return;
        }
        else
        {
            m_CharBoardUnitInfo = unitinfo;
        }
    }

    // 게시판 닫기 눌렀을때
    public static void CharBoardClose()
    {
        // Closing resets state through Init and then returns to the previous UI. The loaded post
        // list is not cleared.
        Init();
        UIMgr.Return();
    }
    #endregion
}
