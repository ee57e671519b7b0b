/*
 * Runs packets locally. VirtualServer keeps one VirtualNet whose handler table is indexed by
 * message type and message number. Each Update call takes at most one queued packet and passes its
 * payload to the handler registered for that pair. Init must run before any other VirtualServer
 * call, because all of them use the static instance.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Net.Sockets;
using System.Collections.Generic;
using NETWORK;
using NETWORK.Protocol;
using NETWORK.Util;

public class VirtualNet
{
    public Network.Callback[,] netHandler;
    public Queue RecvQueue = new Queue();

    public VirtualNet()
    {
        // The table holds 23 types by 256 messages; Update checks a packet against these bounds
        // before indexing.
        netHandler = new Network.Callback[23, 256];
    }

    public void Update()
    {
        PACKET p = new PACKET();
        // Only one packet is handled per call, so a backlog drains over several calls.
        if (GetRecvPacket(ref p))
        {
            if (p.head.H.m_byType >= 23 || p.head.H.m_byMsg >= 256)
            {
                return;
            }

            // A packet with no registered handler is only logged and then dropped.
            Network.Callback callback = netHandler[p.head.H.m_byType, p.head.H.m_byMsg];
            if (null != callback)
            {
                if (false == callback(p.byData))
                {
                    // 에러 패킷
                }
            }
            else
            {
                // 등록되지 않은 메시지
                CpDebug.Log("UnRegist Msg [{0},{1}] " + p.head.H.m_byType + "    " + p.head.H.m_byMsg);
            }
        }
    }

    // Recv 패킷을 Queue 에서 가져옴
    public bool GetRecvPacket(ref PACKET p)
    {
        if (RecvQueue.Count > 0)
        {
            p = (PACKET)RecvQueue.Dequeue();
            return true;
        }
        return false;
    }

    // Recv 패킷을 Queue 에 넣기
    public void AddRecvPacket(PACKET p)
    {
        RecvQueue.Enqueue(p);
    }
}


public class VirtualServer
{
    private static VirtualNet m_Net;
    public static void Init()
    {
        m_Net = new VirtualNet();
    }

    public static bool AddHandler(LINE l, MSGT mtype, byte msg, Network.Callback fn)
    {
        // A type of 23 or more is rejected, since the table's first dimension
        // holds indices 0 to 22.
        if((byte)l > 4 || (int)mtype >= 23 || msg > 256)
        {
            return false;
        }
        
        // The LINE value is only range-checked. Handlers are keyed by type and message alone, so
        // registering the same pair again overwrites the earlier handler.
        m_Net.netHandler[(int)mtype, (int)msg] = fn;
        
        return true;
    }

    public static void Update()
    {
        Update_Network();
    }

    public static void Update_Network()
    {
        m_Net.Update();
    }

    public static void RecvPacket(PACKET p)
    {
        m_Net.AddRecvPacket(p);
    }

    public static bool Send(LINE l, MSGT mtype, byte msg, object data)
    {
        PACKET p = new PACKET();

        p.head.H.m_byType = (byte)mtype;
        p.head.H.m_byMsg = msg;
        // ObjectToByte fills the payload and returns its length. The size field adds the header
        // size to that length.
        int nLen = NetUtil.ObjectToByte(ref p.byData, data);
        p.head.H.m_wSize = (UInt16)(nLen + p.head.GetSize());

        return true;
    }
}
