using NETWORK;
using NETWORK.Protocol;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

#region Chatting Data
/// <summary>
/// Chatting Data를 담당 하는 클래스.
/// </summary>
public class CChatting
{

    /// <summary>
    /// ChattingType를 설정한다.
    /// </summary>
    public eChatting m_eType;

    /// <summary>
    /// 클레스정보.
    /// </summary>
    public eBA_Class m_eClass;

    /// <summary>
    /// 채팅을 입력한 사람의 ID.
    /// </summary>
    public string    m_strID;

    /// <summary>
    /// 이벤트 타입.
    /// </summary>
    public eEventAlarmType m_EventType;

    public ushort    m_wIndex;

    /// <summary>
    /// 채팅으로 입력한 문자열.
    /// </summary>
    public string    m_strMsg;

    /// <summary>
    /// 0 ,1...
    /// </summary>
    public int     m_nChatLine;
    #region METHOD
    /// <summary>
    /// CChatting 생성자.
    /// </summary>
    public CChatting()
    {
    }
    /// <summary>
    /// 채팅 데이터 복사 생성자.
    /// </summary>
    /// <param name="temp"> CChattin 타입 </param>
    public CChatting(CChatting temp)
    {
        Copy(temp);
    }
    /// <summary>
    /// CChatting의 데이터를 temp에 복사 한다.
    /// </summary>
    /// <param name="temp"> CChatting 타입 </param>
    /// <returns>temp의 데이터를 복사 하면 true를 리턴 시킨다. null이면 false 리턴.</returns>
    public bool Copy(CChatting temp)
    {
        // Returns false on null and leaves this instance unchanged.
        if(temp == null)
        {
            return false;
        }
        m_eType = temp.m_eType;
        m_eClass = temp.m_eClass;
        m_strID = temp.m_strID;
        m_EventType = temp.m_EventType;
        m_wIndex = temp.m_wIndex;
        m_strMsg = temp.m_strMsg;
        m_nChatLine = temp.m_nChatLine;

        return true;
    }
    #endregion //METHOD
}
#endregion //Chatting Data

#region Chatting Class
/// <summary>
///  Chatting 정보를 관리하는 클래스
/// </summary>
public class Chatting
{
    static private CpUI_Chatting m_UI = null;

    public static int nTestValue;
    /// <summary>
    /// 전체 채팅 리스트
    /// </summary>
    public static List<CChatting> m_ChatList = new List<CChatting>();
    /// <summary>
    /// 길드 채팅 리스트
    /// </summary>
    public static List<CChatting> m_GuildChatList = new List<CChatting>();
    /// <summary>
    /// 알람 채팅 리스트
    /// </summary>
    public static List<CChatting> m_AlramChatList = new List<CChatting>();
    /// <summary>
    /// 유저 정보를 담을 임시 변수 
    /// 이후 셋팅버튼이나 친구 버튼을 눌렀을 경우 이 변수에 Copy한 정보를 Popup에 출력해준다.
    /// </summary>
    public static CChatting     m_PU_UserData;
    /// <summary>
    /// 길드 채팅을 하기 위한 채널 정보
    /// </summary>
    public static long m_nGuildChannel = 0;
    #region METHOD

    /// <summary>
    /// 채팅 채널 초기화
    /// </summary>
    static public void Init()
    {
    }
    /// <summary>
    /// 채팅창이 열려 있는지 확인하는 함수
    /// </summary>
    /// <returns>채팅창이 null이면 bool을 false로 리턴 , null이 아니면 true</returns>
    static public bool IsShow()
    {
        if(m_UI == null)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 일정 간격으로 채팅 서버에 패킷을 보낸다.
    /// </summary>
    /// <returns></returns>
    public static IEnumerator CoUpdate()
    {
        while (true)
        {
            // Sends a keep-alive to the chat server every 120 seconds for as long as the coroutine
            // runs.
            yield return new WaitForSeconds(120.0f);

            LIVE_REQ_C_TO_S send = new LIVE_REQ_C_TO_S(true);
            Net.Send(LINE.CHAT, MSGT.CHATTING, (int)MSGT_CHATTING._LIVE_REQ_C_TO_S, send);

            yield return null;
        }
    }

    /// <summary>
    /// 채팅창을 off/on 한다.
    /// </summary>
    /// <param name="bShow"></param>
    public static void Show(bool bShow)
    {
        // Showing the window first opens the chat connection if it has never been started.
        if(Net.m_Net[(int)LINE.CHAT].m_eConnectState == CONNECT_STATE.DISCONNECT)
        {
            Net.Connect(LINE.CHAT, Net.m_ChatServer.szDomainName, Net.m_ChatServer.szAddr, Net.m_ChatServer.wPort, Net.ConnectCallback);
        }
        m_UI = CpUI_Chatting.Show(bShow);
    }
    /// <summary>
    /// 서버에서 첫 연결시 받는 정보로 유저 계정에 해당 값을 저장 시킨다.
    /// 이후 나의 채팅방에 출력
    /// </summary>
    /// <param name="recv"></param>
    public static void RecvChatInfo(ref CONNECT_RES_S_TO_C recv)
    {
        User.wChatChannel = recv.wChannel;

        CChatting nTemp = new CChatting();
        nTemp.m_eType = eChatting.SystemAlram;
        nTemp.m_strID = string.Empty;
        nTemp.m_strMsg = string.Format(KW.Get("STR_CHAT_ENTERCHANNEL"), User.wChatChannel);
        nTemp.m_nChatLine = 0;

        if (m_ChatList.Count >= 100)
        {
            m_ChatList.Remove(m_ChatList[0]);
        }
        m_ChatList.Add(nTemp);

        {
            CChatting GuildChat = new CChatting();
            GuildChat.m_eType = eChatting.SystemAlram;
            GuildChat.m_strID = string.Empty;
            GuildChat.m_strMsg = KW.Get("STR_MSG_GUILD18");

            if (m_GuildChatList.Count >= 100)
            {
                m_GuildChatList.Remove(m_GuildChatList[0]);
            }
            m_GuildChatList.Add(GuildChat);
        }
        CpUI_Chatting.UpdateUI_ChannelInfo();
    }
    /// <summary>
    /// 채널 이동시도.
    /// </summary>
    /// <param name="str"></param>
    public static void Send_ChatChanel_Change( string str )
    {
        ushort nSrcTemp;
        bool bCheck = ushort.TryParse(str, out nSrcTemp);
        // Channels outside 1 to 1000, or text that is not a number, get a local system notice
        // instead of a request.
        if(bCheck == false || nSrcTemp < 1 || nSrcTemp > 1000)
        {
            CChatting nTemp = new CChatting();
            nTemp.m_eType = eChatting.SystemAlram;
            nTemp.m_strID = string.Empty;
            nTemp.m_strMsg = KW.Get("STR_MESSAGE_4"); //"채널은 1~1000 범위까지 설정 가능합니다.";
            nTemp.m_nChatLine = 0;
            if (m_ChatList.Count >= 100)
            {
                m_ChatList.Remove(m_ChatList[0]);
            }
            m_ChatList.Add(nTemp);
            CpUI_Chatting.UpdateUI_ChatList(eChatListType.Normal, false);
        }
        else
        {
            CHANGE_CHANNEL_REQ_C_TO_S send = new CHANGE_CHANNEL_REQ_C_TO_S(true);
            send.wNewChannel = nSrcTemp;
            Net.Send(LINE.CHAT, MSGT.CHATTING, (int)MSGT_CHATTING._CHANGE_CHANNEL_REQ_C_TO_S, send);
        }
    }
    /// <summary>
    /// 채널 이동성공시 들어오는 패킷, 이후 채팅창이 닫혀있다면 열리고 유저 정보로 저장, 이후 채팅창에 출력
    /// </summary>
    /// <param name="recv"></param>
    /// <returns></returns>
    public static bool Recv_ChatChanel_Change(ref CHANGE_CHANNEL_RES_S_TO_C recv)
    {
        User.wChatChannel = recv.wNewChannel;

        CChatting nTemp = new CChatting();
        nTemp.m_eType = eChatting.SystemAlram;
        nTemp.m_strID = string.Empty;
        nTemp.m_nChatLine = 0;
        nTemp.m_strMsg = string.Format(KW.Get("STR_CHAT_ENTERCHANNEL"),User.wChatChannel);
        if (m_ChatList.Count >= 100)
        {
            m_ChatList.Remove(m_ChatList[0]);
        }
        m_ChatList.Add(nTemp);

        // A successful channel change opens the window if it is closed, otherwise it refreshes the
        // normal list.
        if (CpUI_Chatting.IsShow() == false)
        {
            m_UI = CpUI_Chatting.Show(true);
        }
        else
        {
            CpUI_Chatting.UpdateUI_ChatList(eChatListType.Normal, false);
        }
        CpUI_Chatting.UpdateUI_ChannelInfo();

        return true;
    }

    public static void SendChattingMsg(string str, eChatting type = eChatting.Defalut, ushort wIdx = 0)
    {
        MSG_REQ_C_TO_S send = new MSG_REQ_C_TO_S(true);

        // Only guild messages carry the guild channel; other types leave it at its default.
        if (type == eChatting.Guild)
        {
            send.nGuildChannel = m_nGuildChannel;
        }

        send.byType = (byte)type;
        send.wIdx = wIdx;

        //금지어 체크 후 금지어 * 로 치환.
        string str2 = string.Empty;
        //금지어를 체크하며 인덱스가 0은 비어있다.
        for (ushort i = 1; i < SlangTbl.nCount; ++i)
        {
            // Each banned word is used as a regular expression pattern, matched case-insensitively
            // in the current language.
            if (Regex.IsMatch(str, SlangTbl.GetData(i).strWord[(int)Main.m_eLanguage], RegexOptions.IgnoreCase) == true)
            {
                // The mask is made anew for each banned word: one asterisk a letter of that word.
                str2 = string.Empty;
                for (int j = 0; j < SlangTbl.GetData(i).strWord[(int)Main.m_eLanguage].Length; ++j)
                {
                    str2 += "*";
                }
                str = Regex.Replace(str, SlangTbl.GetData(i).strWord[(int)Main.m_eLanguage], str2, RegexOptions.IgnoreCase);
            }
        }

        send.szMsg = str;
        Net.Send(LINE.CHAT, MSGT.CHATTING, (int)MSGT_CHATTING._MSG_REQ_C_TO_S, send);
    }
    /// <summary>
    /// 채팅 내용 받는 함수.
    /// </summary>
    /// <param name="recv"> 채팅 내용 </param>
    public static void RecvNoticeMsg(ref NOTICE_MSG_S_TO_C recv)
    {
        CChatting nTemp = new CChatting();
        nTemp.m_eType = (eChatting)recv.byType;
        nTemp.m_strID = recv.szSendId;
        nTemp.m_strMsg = recv.szMsg;
        nTemp.m_wIndex = recv.wIdx;
        nTemp.m_nChatLine = 0;
        nTemp.m_eClass = (eBA_Class)recv.byRank;
        // Notices are always tagged with the Item event type whatever byType says.
        nTemp.m_EventType = eEventAlarmType.Item;

        AddChattingMessage(nTemp);
    }

    /// <summary>
    /// 이벤트 타입나 시스템 내용을 대화창에 출력.
    /// </summary>
    public static void RecvBroadCastingMsg(ref BROADCASTING_MSG_S_TO_C recv)
    {
        CChatting nTemp = new CChatting();
        nTemp.m_eType = eChatting.EventAlram;
        nTemp.m_eClass = (eBA_Class)recv.byUserRankClass;
        nTemp.m_strID = recv.szSendId;
        nTemp.m_EventType = (eEventAlarmType)recv.byType;
        nTemp.m_wIndex = recv.wIdx;
        nTemp.m_nChatLine = 0;
        // Broadcasts carry no text; the event type and index describe the content.
        nTemp.m_strMsg = string.Empty;


        AddChattingMessage(nTemp);
    }
    /// <summary>
    /// 채팅 데이터 추가.
    /// </summary>
    /// <param name="Message"></param>
    public static void AddChattingMessage(CChatting Message)
    {

        // Copy before splitting: StrLengthCut turns Message into the first line and ChatMsg into
        // the second.
        CChatting ChatMsg = new CChatting(Message);
        if (Message.m_nChatLine == 0)
        {
            StrLengthCut(ref Message, ref ChatMsg);
        }

        eChatListType TempType = eChatListType.Normal;
        switch (Message.m_eType)
        {
            case eChatting.Defalut:
                // Every history list is capped at 100 entries by dropping the oldest before
                // appending.
                if (m_ChatList.Count >= 100)
                {
                    m_ChatList.Remove(m_ChatList[0]);
                }
                m_ChatList.Add(Message);
                break;
            case eChatting.Guild:
                if (m_GuildChatList.Count >= 100)
                {
                    m_GuildChatList.Remove(m_GuildChatList[0]);
                }
                m_GuildChatList.Add(Message);
                break;
            // Notices and system or event alarms go into both the general and guild lists so
            // either tab shows them, each list keeping its own cap of 100.
            case eChatting.Notice:
            case eChatting.SystemAlram:
            case eChatting.EventAlram:
                if (m_ChatList.Count >= 100)
                {
                    m_ChatList.Remove(m_ChatList[0]);
                }
                m_ChatList.Add(Message);

                if (m_GuildChatList.Count >= 100)
                {
                    m_GuildChatList.Remove(m_GuildChatList[0]);
                }
                m_GuildChatList.Add(Message);
                break;
            // Item and unit events go only to the alarm list and refresh the alarm view rather
            // than the normal one.
            case eChatting.Item:
            case eChatting.Unit:
                if (m_AlramChatList.Count >= 100)
                {
                    m_AlramChatList.Remove(m_AlramChatList[0]);
                }
                m_AlramChatList.Add(Message);
                TempType = eChatListType.Alarm;
                break;
        }
        if (CpUI_Chatting.IsShow() == true)
        {
            // The second line is queued only when the window is open, through a recursive call
            // whose m_nChatLine of 2 stops further splitting.
            if (Message.m_nChatLine == 1)
            {
                AddChattingMessage(ChatMsg);
            }
            // Guild messages show only on the guild tab and other messages only on other tabs; a
            // mismatch leaves the list unrefreshed.
            bool bTemp = ((Message.m_eType == eChatting.Guild) ? true : false);
            bool bTemp2 = ((CpUI_Chatting.m_This.m_eChatTab == eChatTab.Guild) ? true : false);
            if (bTemp != bTemp2)
            {
                return;
            }
            if (m_UI.m_eChatWndMode == eChatWndMode.One)
            {
                if (m_UI.m_eChatListType == TempType)
                {
                    CpUI_Chatting.UpdateUI_ChatList(TempType, false);
                }
            }
            else
            {
                CpUI_Chatting.UpdateUI_ChatList(TempType, false);
            }
        }
        else
        {
            // With the window closed, the mini chat shows the message only in these UI states;
            // elsewhere it is stored but not shown.
            switch (UIMgr.CurUIState)
            {
                case eUI.Lobby:
                case eUI.World:
                case eUI.Battle:
                case eUI.Guild:
                    CpUI_ChattingMini.Show(Message);
                break;
            }
        }
    }

    /// <summary>
    /// 정해진 길이가 넘었을때 다음줄이 입력 될 수 있게 자동으로 2줄로 수정
    /// </summary>
    /// <param name="ChatFistLine"></param>
    /// <param name="ChatSecondLine"></param>
    public static void StrLengthCut(ref CChatting ChatFistLine, ref CChatting ChatSecondLine)
    {
        // Wrapping needs the UI's temporary label for measuring, so with the window closed no
        // message is ever split.
        if(m_UI == null)
        {
            return;
        }
        m_UI.m_ulTempLabel.font = GC_Font.m_aFont[(int)Main.m_eLanguage];

        string str = string.Empty;
        string name1 = string.Empty;
        string name2 = string.Empty;
        string name3 = string.Empty;

        float fTemp1;
        float fTemp2;
        int nCutCount = 0;
        
        // The measured text is "id: msg", so after a split the first line's m_strMsg already
        // contains the id prefix.
        string szTemp = ChatFistLine.m_strID + ": " + ChatFistLine.m_strMsg;
        m_UI.m_ulTempLabel.text = szTemp;
        str = szTemp;

        name3 = ChatFistLine.m_strID;

        fTemp1 = 0;
        fTemp2 = m_UI.m_ulTempLabel.relativeSize.x * m_UI.m_ulTempLabel.transform.localScale.x;
        //넘었을때?
        if (fTemp2 > 1100)
        {
            //id: 길이를 체크
            m_UI.m_ulTempLabel.text = name3 + ": ";
            fTemp2 = m_UI.m_ulTempLabel.relativeSize.x * m_UI.m_ulTempLabel.transform.localScale.x;

            //공백에 공백을 추가해서 길이를 체크
            name3 = " ";
            m_UI.m_ulTempLabel.text = name3;
            fTemp1 = m_UI.m_ulTempLabel.relativeSize.x * m_UI.m_ulTempLabel.transform.localScale.x;
            // Pad with spaces until the padding is as wide as "id: ", so the second line's text
            // starts under the first line's message.
            while (fTemp1 < fTemp2)
            {
                name3 += " ";
                m_UI.m_ulTempLabel.text = name3;
                fTemp1 = m_UI.m_ulTempLabel.relativeSize.x * m_UI.m_ulTempLabel.transform.localScale.x;
            }
            
            m_UI.m_ulTempLabel.text = str;
            // Start near the expected cut point, 1135 divided by the label's x scale, then grow
            // one character at a time until the measured width reaches 1100; e.g. at scale 2 the
            // search starts at character 567.
            nCutCount = (int)(1135 / m_UI.m_ulTempLabel.transform.localScale.x);
            name1 = str.Substring(0, nCutCount);

            m_UI.m_ulTempLabel.text = name1;
            fTemp1 = m_UI.m_ulTempLabel.relativeSize.x * m_UI.m_ulTempLabel.transform.localScale.x;
            // The loop indexes str[nCutCount] without a bounds check, so it relies on the full
            // string being wider than 1100, which the outer test guarantees.
            while(fTemp1 < 1100)
            {     
                name1 += str[nCutCount];
                ++nCutCount;
                m_UI.m_ulTempLabel.text = name1;
                fTemp1 = m_UI.m_ulTempLabel.relativeSize.x * m_UI.m_ulTempLabel.transform.localScale.x;
            }
            // The second line takes every character from nCutCount on: the ones after the character
            // that crossed the width limit and ended the first line.
            name2 = str.Substring(nCutCount, str.Length - nCutCount);

            ChatFistLine.m_strMsg = name1;
            ChatFistLine.m_nChatLine = 1;

            ChatSecondLine.m_strID = name3;
            ChatSecondLine.m_strMsg = name2;
            ChatSecondLine.m_nChatLine = 2;
        }
    }

    /// <summary>
    /// 채팅방 끊은후 채팅을 끊으면 Fail에 해당하는 Recv로 연결이 되지 않음.
    /// </summary>
    public static void GuildChannelDisconnet()
    {
        CHAT_GUILD_DISCONNECT_REQ_C_TO_S send = new CHAT_GUILD_DISCONNECT_REQ_C_TO_S(true);
        send.nChannel = m_nGuildChannel;
        Net.Send(LINE.CHAT, MSGT.CHATTING, (int)MSGT_CHATTING._CHAT_GUILD_DISCONNECT_REQ_C_TO_S, send);
    }
    /// <summary>
    /// 채팅방 접속.
    /// </summary>
    public static void ConnectGuildChannel()
    {
        CHAT_GUILD_CONNECT_REQ_C_TO_S send = new CHAT_GUILD_CONNECT_REQ_C_TO_S(true);
        Net.Send(LINE.CHAT, MSGT.CHATTING, (int)MSGT_CHATTING._CHAT_GUILD_CONNECT_REQ_C_TO_S, send);
    }

    /// <summary>
    /// 일반 대화창 클릭 함수
    /// </summary>
    /// <param name="nValue"> 인덱스 번호를 클릭 한다 </param>
    public static void Click_Chat_Normal(int nValue)
    {
        int nTemp = CpUI_Chatting.m_This.m_CpUIList_Normal.GetDataIdx(nValue);

        m_PU_UserData = m_ChatList[nTemp];

        // Clicking one's own line opens no menu.
        if (User.data.chName == m_PU_UserData.m_strID)
        {
            return;
        }
        // System lines open the menu with CNT instead of Normal.
        if (m_PU_UserData.m_eType == eChatting.SystemAlram)
        {            
            CpUI_Chatting.UpdateUI_PopUp(nValue, eChatListType.CNT);
            return;
        }

        CpUI_Chatting.UpdateUI_PopUp(nValue, eChatListType.Normal);
    }
    /// <summary>
    /// 알람 창 클릭 함수.
    /// </summary>
    /// <param name="nValue"></param>
    public static void Click_Chat_Alarm(int nValue)
    {
        CpUI_Chatting.UpdateUI_PopUp(nValue, eChatListType.Alarm);
    }
    /// <summary>
    /// 메뉴가 보일때 그 메뉴의 클릭 함수.
    /// </summary>
    /// <param name="nIdx"> 인덱스 번호를 클릭 한다 </param>
    public static void Click_PU_Menu(eChatPopMenu nIdx)
    {
        switch(nIdx)
        {
            case eChatPopMenu.Info:
            {
                // The info request is blocked during battle.
                if(UIMgr.CurUIState == eUI.Battle)
                {
                    return;
                }
                Friend.SendChatUserReq(Chatting.m_PU_UserData.m_strID);
                Show(false);
            }
            break;
            case eChatPopMenu.Add:
            {          
                Friend.SendInviteFriendReq(Chatting.m_PU_UserData.m_strID);               
            }
            break;
            case eChatPopMenu.Message:
            {
                Friend.ChatNoteShow(true, Chatting.m_PU_UserData.m_strID);
            }
            break;
        }
    }
    /// <summary>
    /// 채팅방 타입을 바꾼다.
    /// </summary>
    /// <param name="nValue1"> 채팅의 타입(전체 , 길드 ) 타입 </param>
    /// <param name="nValue2"> 채팅의 서브타입(일반 , 알람(아이템)) </param>
    public static void ChangeChatMode(int nValue1, int nValue2)
    {
        if (m_UI == null)
        {
            return;
        }
        //맨날 켜져있으니깐 끄기.
        m_UI.m_UserMenu.SetActive(false);
        eChatWndMode eMode = (eChatWndMode)nValue1;

        // Picking the mode that is already active does nothing beyond hiding the user menu.
        if (m_UI.m_eChatWndMode == eMode)
        {
            return;
        }
        m_UI.m_eChatWndMode = eMode;

        // The list sub type only applies in One mode.
        if (eMode == eChatWndMode.One)
        {
            m_UI.m_eChatListType = (eChatListType)nValue2;
        }

        m_UI.UpdateUI(true);
    }

    public static void RemoveMenu()
    {
        m_UI.RemoveMenu();
    }

    /// <summary>
    /// 일반 대화창(전체) 클릭 함수
    /// </summary>
    /// <param name="nValue"> 인덱스 번호를 클릭 한다 </param>
    public static void Click_Chat_Total(int nValue)
    {
        switch(m_UI.m_eChatListType)
        {
            case eChatListType.Normal:
            {
                int nTemp = CpUI_Chatting.m_This.m_CpUIList.GetDataIdx(nValue);

                // The row index is resolved against the general list on the Normal tab and against
                // the guild list otherwise.
                if (CpUI_Chatting.m_This.m_eChatTab == eChatTab.Normal)
                {
                    m_PU_UserData = m_ChatList[nTemp];
                }
                else
                {
                    m_PU_UserData = m_GuildChatList[nTemp];
                }
                if (User.data.chName == m_PU_UserData.m_strID)
                {
                    return;
                }
                if(m_PU_UserData.m_eType == eChatting.SystemAlram)
                {
                    CpUI_Chatting.UpdateUI_PopUp(nValue, eChatListType.CNT);
                    return;
                }
                
                CpUI_Chatting.UpdateUI_PopUp(nValue, eChatListType.Normal);
            }
            break;
            case eChatListType.Alarm:
            {
                CpUI_Chatting.UpdateUI_PopUp(nValue, eChatListType.Alarm);
            }
            break;
        }
    }
    #endregion
}
#endregion
