/*
 * Handles the connect reward. RecvServerTimeRes stores the seconds elapsed since the last reward
 * claim. SendConnectRewardTakeReq asks the server for the next reward unless five have already
 * been taken. RecvConnectRewardTakeRes stores the server's claim time and count, then shows a
 * message for each result and refreshes the tray display. A negative elapsed time from the server
 * time response blocks the result handling.
 */
using UnityEngine;
using System;
using NETWORK.Protocol;

public class ConnectReward
{
    /// <summary>
    /// Seconds since the last claim, set by RecvServerTimeRes; -1 marks a server time earlier than
    /// the last claim.
    /// </summary>
    public static long m_tFlowTime = 0;

    public static void RecvServerTimeRes(ref SERVER_TIME_RES_S_TO_C recv)
    {
        // Example: a server time of 1000 and a last claim at 400 give 600.
        ConnectReward.m_tFlowTime = User.m_tCurServerTime - User.data.tLastConnectReward;

        // 일어나면 안되는 상황
        if (m_tFlowTime < 0)
        {
            m_tFlowTime = -1;
        }
    }

    /// <summary>
    /// CONNECTREWARD_TAKE_REQ_C_TO_S
    /// </summary>
    public static void SendConnectRewardTakeReq()
    {

        // 접속 보상 5번 다받은 상태
        if (User.data.nConnectRewardCnt >= 5)
        {
            // The five-claim limit is checked locally, so no request is sent once it is reached.
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CONNECT_REWARD_04"), KW.Get("STR_CONNECT_REWARD_00"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        // To Send
        CONNECTREWARD_TAKE_REQ_C_TO_S sendData = new CONNECTREWARD_TAKE_REQ_C_TO_S(true);

        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (short)MsgBagUser.MSGID.CONNECTREWARD_TAKE_REQ_C_TO_S, (object)sendData);
    }

    /// <summary>
    /// CONNECTREWARD_TAKE_RES_S_TO_C
    /// </summary>
    public static void RecvConnectRewardTakeRes(ref CONNECTREWARD_TAKE_RES_S_TO_C recv)
    {
        // 받자마자 소비
        User.data.tLastConnectReward = recv.tLastConnectRewardTime;
        // Time and count are stored before any result check, so even failed results update them.
        User.data.nConnectRewardCnt = recv.nCoinnectRewardCnt;

        // 서버 시간 체크
        if (m_tFlowTime < 0 && MsgBox.bShow == false)
        {
            // This return skips both the result handling and the tray refresh at the end.
            MsgBox.Open(eMsgBoxType.OneButton, "Server Time Error", KW.Get("STR_CONNECT_REWARD_00"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        NET_RESULT eResult = (NET_RESULT)recv.nResult;
        switch (eResult)
        {
            case NET_RESULT.RES_SUCCESS:
                {
                    // 연속 보상 아이템으로 해야함
                    CItemData data = ItemTbl.GetData(recv.szRewardCode);
                    // If the item is unknown while a message box is already open, nothing is shown
                    // and the tray still refreshes.
                    if (data == null && MsgBox.bShow == false)
                    {
                        MsgBox.Open(eMsgBoxType.OneButton, "Client Item Data Error", KW.Get("STR_CONNECT_REWARD_00"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                        return;
                    }
                    else if (data != null)
                    {
                        // 받기 사운드
                        SoundMgr.PlayUIEffectSound("Shop_Buy");

                        // 받은 아이템 메세지 박스 띄우기
                        string strMsg = string.Empty;
                        // The item name is chosen by the current language index.
                        strMsg = string.Format(KW.Get("STR_CONNECT_REWARD_03"), data.aName[(int)Main.m_eLanguage], recv.nRewardCnt);

                        if (MsgBox.bShow == false)
                        {
                            MsgBox.Open(eMsgBoxType.ConfirmItem, strMsg, KW.Get("STR_CONNECT_REWARD_00"), eCmd.CloseMsgBox, eCmd.CloseMsgBox
                                , "default", "default", "default", recv.nRewardCnt, -1, data.iconResCode, (eGrade)data.nGrade);
                        }
                    }
                }
                break;

            case NET_RESULT.RES_CONNECTREWARD_TIME_FAILED:
                {
                    CItemData data = ItemTbl.GetData(recv.szRewardCode);

                    if (data == null)
                    {
                        MsgBox.Open(eMsgBoxType.OneButton, "Client Item Data Error", KW.Get("STR_CONNECT_REWARD_00"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                        return;
                    }
                    else
                    {
                        // The next claim is allowed one hour after the last one. Both times are
                        // epoch seconds placed on the same base, so the base cancels in the
                        // difference. Example: last claim 1000 and now 3000 leave 1600 s, which is
                        // 26 minutes 40 seconds.
                        DateTime dateMsg = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.data.tLastConnectReward + (60 * 60));
                        DateTime dateNow = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);
                        TimeSpan dateTime = dateMsg - dateNow;

                        // 보상 남은 시간 보여줌
                        string strMsg = string.Empty;

                        // If whole minutes remain, the message shows minutes and seconds;
                        // otherwise it shows seconds only, for example 45 s. The remaining claims
                        // are 5 minus the stored count.
                        if (dateTime.Minutes > 0)
                        {
                            strMsg = string.Format(KW.Get("STR_CONNECT_REWARD_01"), dateTime.Minutes, dateTime.Seconds,
                                                                                    (5 - User.data.nConnectRewardCnt), 5, data.aName[(int)Main.m_eLanguage]);
                        }
                        else
                        {
                            strMsg = string.Format(KW.Get("STR_CONNECT_REWARD_02"), dateTime.Seconds,
                                                                                    (5 - User.data.nConnectRewardCnt), 5, data.aName[(int)Main.m_eLanguage]);
                        }

                        if (MsgBox.bShow == false)
                        {
                            MsgBox.Open(eMsgBoxType.ConfirmItem, strMsg, KW.Get("STR_CONNECT_REWARD_00"), eCmd.CloseMsgBox, eCmd.CloseMsgBox
                                , "default", "default", "default", recv.nRewardCnt, -1, data.iconResCode, (eGrade)data.nGrade);
                        }
                    }
                }
                break;

            case NET_RESULT.RES_CONNECTREWARD_RECEIVE_MAX:
                {
                    if (MsgBox.bShow == false)
                    {
                        MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CONNECT_REWARD_04"), KW.Get("STR_CONNECT_REWARD_00"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    }
                }
                break;

            case NET_RESULT.RES_CONNECTREWARD_TABLE_FAILED:
                {
                    if (MsgBox.bShow == false)
                    {
                        MsgBox.Open(eMsgBoxType.OneButton, "Server Reward Data Error", KW.Get("STR_CONNECT_REWARD_00"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    }
                }
                break;

            case NET_RESULT.RES_CONNECTREWARD_TABLE_FAILED2:
                {
                    if (MsgBox.bShow == false)
                    {
                        MsgBox.Open(eMsgBoxType.OneButton, "Server Item Data Error", KW.Get("STR_CONNECT_REWARD_00"), eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                    }
                }
                break;
        }

        // The tray refreshes after every result except the early returns above.
        CpUI_TrayUserInfo.UpdateUI_ConnectReward();

    }
}
