/*
 * Tracks how long it has been since the player last collected from the gold tree, and maps that
 * time to a growth stage for the lobby display. A server time response sets the starting elapsed
 * seconds. After that, CoUpdate and CheckSendState add the real time passed since a stored
 * realtime mark and then move the mark forward. A take request is sent only after at least a
 * minute, and its response resets the counter to zero and the mark to now together.
 */
using UnityEngine;
using System.Collections;
using NETWORK;
using NETWORK.Protocol;

public class GoldTree
{
    public enum eGoldTreeState
    {
        None,
        Mini,
        Some,
        Mid,
        Many,
        Full,
        CNT,
    }

    /// <summary>
    /// CNT means no server time has been received yet: CoUpdate does nothing in this state and
    /// CheckSendState returns true.
    /// </summary>
    public static eGoldTreeState m_GoldTreeState = eGoldTreeState.CNT;
    /// <summary>
    /// Elapsed seconds since the last collection; -1 until the first server time response.
    /// </summary>
    public static long					m_tTakeFlow = -1;
    /// <summary>
    /// Time.realtimeSinceStartup in whole seconds at the last advance of m_tTakeFlow. Each advance
    /// adds now minus this mark, so the two must always be reset together.
    /// </summary>
    public static long					m_tDiveceFlow = 0;

    public static IEnumerator CoUpdate()
    {
        while (true)
        {
            yield return new WaitForSeconds(60.0f);

            // A counter of exactly 0, as left by a successful take, is not advanced here.
            if (m_GoldTreeState != eGoldTreeState.CNT && m_tTakeFlow != 0)
            {
                // Example: counter 3500, mark 100 and realtime 220 give counter 3620 and mark 220,
                // which falls in Some (at least 3600 and under 7200).
                m_tTakeFlow += (long)Time.realtimeSinceStartup - m_tDiveceFlow;
                m_tDiveceFlow = (long)Time.realtimeSinceStartup;

                // Stage bands: under 60 s None, under 1 h Mini, under 2 h Some, under 3 h Mid,
                // under 4 h Many, otherwise Full.
                if (m_tTakeFlow < 1 * 60)
                    m_GoldTreeState = eGoldTreeState.None;
                else if (m_tTakeFlow < 1 * 60 * 60)
                    m_GoldTreeState = eGoldTreeState.Mini;
                else if (m_tTakeFlow < 2 * 60 * 60)
                    m_GoldTreeState = eGoldTreeState.Some;
                else if (m_tTakeFlow < 3 * 60 * 60)
                    m_GoldTreeState = eGoldTreeState.Mid;
                else if (m_tTakeFlow < 4 * 60 * 60)
                    m_GoldTreeState = eGoldTreeState.Many;
                else
                    m_GoldTreeState = eGoldTreeState.Full;

                CpUI_LobbyEx.UpdateUI_Goldtree();
            }
            yield return null;
        }
    }

    /// <summary>
    /// Advances the counter, then returns true when it has passed the upper bound of the current
    /// stage, so the shown stage is out of date. For example, Mini with 3601 s returns true. Many
    /// and Full share the 4 h bound.
    /// </summary>
    public static bool CheckSendState()
    {
        m_tTakeFlow += (long)Time.realtimeSinceStartup - m_tDiveceFlow;
        m_tDiveceFlow = (long)Time.realtimeSinceStartup;

        switch (m_GoldTreeState)
        {
            case eGoldTreeState.CNT:    return true;
            case eGoldTreeState.None:   return (m_tTakeFlow > 1 * 60) ? true : false;
            case eGoldTreeState.Mini:   return (m_tTakeFlow > 1 * 60 * 60) ? true : false;
            case eGoldTreeState.Some:   return (m_tTakeFlow > 2 * 60 * 60) ? true : false;
            case eGoldTreeState.Mid:    return (m_tTakeFlow > 3 * 60 * 60) ? true : false;
            case eGoldTreeState.Many:   return (m_tTakeFlow > 4 * 60 * 60) ? true : false;
            case eGoldTreeState.Full:   return (m_tTakeFlow > 4 * 60 * 60) ? true : false;
        }
        return false;
    }

    #region RECV

    public static void RecvServerTimeStateRes(ref SERVER_TIME_RES_S_TO_C recv)
    {
        // Example: server time 10000 and last collection 2800 give 7200 s, which is not under 2 h,
        // so the stage is Mid.
        m_tTakeFlow = User.m_tCurServerTime - User.data.tLastGoldTree;
        m_tDiveceFlow = (long)Time.realtimeSinceStartup;

        if (m_tTakeFlow < 1 * 60)
            m_GoldTreeState = eGoldTreeState.None;
        else if (m_tTakeFlow < 1 * 60 * 60)
            m_GoldTreeState = eGoldTreeState.Mini;
        else if (m_tTakeFlow < 2 * 60 * 60)
            m_GoldTreeState = eGoldTreeState.Some;
        else if (m_tTakeFlow < 3 * 60 * 60)
            m_GoldTreeState = eGoldTreeState.Mid;
        else if (m_tTakeFlow < 4 * 60 * 60)
            m_GoldTreeState = eGoldTreeState.Many;
        else
            m_GoldTreeState = eGoldTreeState.Full;

        // The stage is stored even when the lobby UI is absent; only the refresh is skipped.
        if (CpUI_LobbyEx.m_This == null)
            return;

        CpUI_LobbyEx.UpdateUI_Goldtree();
    }

    public static void RecvGoldTreeTakeRes(ref GOLDTREE_TAKE_RES_S_TO_C recv)
    {
        // On a cooldown result only the message is shown; the counter, stage and money stay as
        // they were.
        if(recv.nResult == (byte)NETWORK.ENGINE.NTF.GOLDTREE_TAKE_COOLTIME)
        {
            if(MsgBox.bShow == false)
	    		MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_CONNECTINGREWARD00"),"default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default" );
            return;
        }

        if(MsgBox.bShow == false)
        {
            string strText = string.Format(KW.Get("STR_MSG_CONNECTINGREWARD02"), recv.nMoney);
            MsgBox.Open(eMsgBoxType.ConfirmItem, strText, KW.Get("STR_MSG_CONNECTINGREWARD01"), eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "IGold0000", recv.nMoney, -1, "Icon_IGold0000", eGrade.Normal);
        }

        // The server's current time becomes the last collection time, so a later server time
        // response counts again from zero.
        User.data.tLastGoldTree = recv.tCurServerTime;
        m_tTakeFlow = 0;
        m_tDiveceFlow = (long)Time.realtimeSinceStartup;

        User.data.nMoney = recv.nTotalMoney;
        CpUI_TrayUserInfo.UpdateUI_UserInfo();

        m_GoldTreeState = eGoldTreeState.None;
        CpUI_LobbyEx.UpdateUI_Goldtree();
    }
    #endregion

    #region SEND
    public static void SendGoldTreeTakeReq()
    {
        // Also blocks the request while the counter is still -1, before any server time has
        // arrived.
        if (m_tTakeFlow < 1 * 60)
        {
            if (MsgBox.bShow == false)
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_CONNECTINGREWARD00"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default");
            return;
        }

        GOLDTREE_TAKE_REQ_C_TO_S body = new GOLDTREE_TAKE_REQ_C_TO_S(true);

        Net.Send(LINE.GAME, NETWORK.Protocol.MSGT.USER, (ushort)NETWORK.Protocol.IUSER.GOLDTREE_TAKE_REQ, body);
    }
    #endregion
}
