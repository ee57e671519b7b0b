/*
 * Shows battle room join and leave notices as sliding UI banners, with one three-slot stack for
 * the player's team and one for the other team. RecvBattleRoomMsg creates a banner in slot 0, or
 * queues the data when slot 2 is taken. ProcMyTeamMsg and ProcOtherTeamMsg then shift every slot
 * one step, tweening the banner in slot 2 off screen and destroying it. Update must run each
 * frame: it expires banners by fLife, pulls queued data into slot 0 and shifts again.
 */
using UnityEngine;
using System.Collections;
using NETWORK.Protocol;

using System.Collections.Generic;

public class BRMsg
{
    /// <summary>
    /// One on-screen banner and the Time.time after which it counts as expired; Init empties the
    /// slot.
    /// </summary>
    public struct MsgInfo
    {
        public GameObject obj;
        public float fLife;

        public void Init()
        {
            obj = null;
            fLife = 0f;
        }
    };

    /// <summary>
    /// Set to Time.time each time the matching stack shifts.
    /// </summary>
    public static float fLastMyTeamMsgShowTime = 0f;
    public static float fLastOtherTeamMsgShowTime = 0f;

    /// <summary>
    /// Non-generic queue of BRMSG_DATA values that wait while slot 2 is occupied; Update casts each
    /// one back on dequeue. Slot 0 only holds a new banner until the next shift, so after a shift
    /// at most slots 1 and 2 stay on screen.
    /// </summary>
    public static Queue MyTeamQueue = new Queue();
    public static MsgInfo[] aMyTeamShow = new MsgInfo[3];

    public static Queue OtherTeamQueue = new Queue();
    public static MsgInfo[] aOtherTeamShow = new MsgInfo[3];

    //===========================================
    public static void RecvBattleRoomMsg(ref BATTLE_ROOM_MSG_RES_S_TO_C recv)
    {
        // Only the three banner types are handled; any other byType is ignored.
        switch ((eBRMsg)recv.data.byType)
        {
            case eBRMsg.EnterFriend:
            case eBRMsg.LeaveFriend:
                {
                    // A full stack defers the message, and Update shows it once a banner expires.
                    if (aMyTeamShow[2].obj != null)
                    {
                        MyTeamQueue.Enqueue(recv.data);
                    }
                    else
                    {
                        aMyTeamShow[0].obj = CreateMsgUI(recv.data);
                        // The banner lives two seconds from now, and the shift below moves it
                        // straight into slot 1.
                        aMyTeamShow[0].fLife = Time.time + 2f;

                        ProcMyTeamMsg();
                    }
                }
                break;
            // Same flow as the friend case, on the other-team stack.
            case eBRMsg.EnterOther:
                {
                    if (aOtherTeamShow[2].obj != null)
                    {
                        OtherTeamQueue.Enqueue(recv.data);
                    }
                    else
                    {
                        aOtherTeamShow[0].obj = CreateMsgUI(recv.data);
                        aOtherTeamShow[0].fLife = Time.time + 2f;

                        ProcOtherTeamMsg();
                    }
                }
                break;
        }
    }

    public static GameObject CreateMsgUI(BRMSG_DATA data)
    {
        string sResName = string.Empty;

        switch ((eBRMsg)data.byType)
        {
            case eBRMsg.EnterFriend:
                sResName = "BattleMsg_Friend_Enter";
                break;
            case eBRMsg.LeaveFriend:
                sResName = "BattleMsg_Friend_Leave";
                break;
            case eBRMsg.EnterOther:
                sResName = "BattleMsg_Enemy_Enter";
                break;
        }

        GameObject obj = ResourceMgr.Instantiate("UI", sResName, eLoadType.AssetBundle);

        CpUI_BRMsg cs = obj.GetComponent<CpUI_BRMsg>();
        // Without the banner component the message is logged and null is returned, so the caller
        // stores an empty slot.
        if (cs == null)
        {
            CpDebug.Log("CpUI_BRMsg 없음");
            return null;
        }

        cs.Init(data);

        // Setting transform.parent keeps world scale, so local scale is set back to 1 after
        // reparenting under the normal UI root.
        obj.transform.parent = UIMgr.UINormal.transform;
        obj.transform.localScale = new Vector3(1f, 1f, 1f);
        // Enemy banners start at x = 1024 and friend banners at x = -1024, off opposite sides, and
        // the Proc methods then slide them to x = 0.
        if (data.byType == (byte)eBRMsg.EnterOther)
        {
            obj.transform.localPosition = new Vector3(1024f, 0f, -5f);
        }
        else
        {
            obj.transform.localPosition = new Vector3(-1024f, 0f, -5f);
        }

        return obj;
    }

    public static void ProcMyTeamMsg()
    {
        // Slots are handled from 2 down to 0 so that each banner moves into a slot that is already
        // emptied. The oldest banner drops to y = -720, fades, and is destroyed after 1 second.
        if (aMyTeamShow[2].obj != null)
        {
            CpTweenCmd.Position(aMyTeamShow[2].obj, 0.3f, new Vector3(0f, -720f, -5f), 
                0f, UITweener.Method.EaseIn, UITweener.Style.Once, true);
            CpTweenCmd.Alpha(aMyTeamShow[2].obj, 0.2f, 0, 0, UITweener.Method.EaseIn, UITweener.Style.Once, true);
            CpTweenCmd.Destroy(aMyTeamShow[2].obj, 1f, true);

            aMyTeamShow[2].Init();
        }

        if (aMyTeamShow[1].obj != null)
        {
            CpTweenCmd.Position(aMyTeamShow[1].obj, 0.3f, new Vector3(0f, -150f, -5f),  
                0f, UITweener.Method.EaseIn, UITweener.Style.Once, true);
            
            // The struct copy carries both the object and its fLife into slot 2, which sits at y =
            // -150.
            aMyTeamShow[2] = aMyTeamShow[1];

            aMyTeamShow[1].Init();
        }

        if (aMyTeamShow[0].obj != null)
        {
            CpTweenCmd.Alpha(aMyTeamShow[0].obj, 0.2f, 1, 0, UITweener.Method.EaseIn, UITweener.Style.Once, true);
            CpTweenCmd.Position(aMyTeamShow[0].obj, 0.3f, new Vector3(0f, 0f, -5f),
                0f, UITweener.Method.EaseIn, UITweener.Style.Once, true);
            
            aMyTeamShow[1] = aMyTeamShow[0];

            aMyTeamShow[0].Init();

            // The older banner gets two seconds more than the newer one. Example: B is shown at t
            // = 10 with fLife 12, so A, pushed into slot 2, gets 14.
            if (aMyTeamShow[2].obj != null)
            {
                aMyTeamShow[2].fLife = aMyTeamShow[1].fLife + 2f;
            }
        }

        fLastMyTeamMsgShowTime = Time.time;
    }

    /// <summary>
    /// Mirror of ProcMyTeamMsg for the other-team stack, moving banners upward: slot 2 leaves to y
    /// = 720 and slot 1 sits at y = 150.
    /// </summary>
    public static void ProcOtherTeamMsg()
    {
        if (aOtherTeamShow[2].obj != null)
        {
            CpTweenCmd.Position(aOtherTeamShow[2].obj, 0.3f, new Vector3(0f, 720f, -5f),
                0f, UITweener.Method.EaseIn, UITweener.Style.Once, false);
            CpTweenCmd.Alpha(aOtherTeamShow[2].obj, 0.2f, 0, 0, UITweener.Method.EaseIn, UITweener.Style.Once, false);
            CpTweenCmd.Destroy(aOtherTeamShow[2].obj, 1f, false);

            aOtherTeamShow[2].Init();
        }

        if (aOtherTeamShow[1].obj != null)
        {
            CpTweenCmd.Position(aOtherTeamShow[1].obj, 0.3f, new Vector3(0f, 150f, -5f),
                0f, UITweener.Method.EaseIn, UITweener.Style.Once, false);

            aOtherTeamShow[2] = aOtherTeamShow[1];

            aOtherTeamShow[1].Init();
        }

        if (aOtherTeamShow[0].obj != null)
        {
            CpTweenCmd.Alpha(aOtherTeamShow[0].obj, 0.2f, 1, 0, UITweener.Method.EaseIn, UITweener.Style.Once, false);

            CpTweenCmd.Position(aOtherTeamShow[0].obj, 0.3f, new Vector3(0f, 0f, -5f),
                0f, UITweener.Method.EaseIn, UITweener.Style.Once, false);
            
            aOtherTeamShow[1] = aOtherTeamShow[0];

            aOtherTeamShow[0].Init();

            if (aOtherTeamShow[2].obj != null)
            {
                aOtherTeamShow[2].fLife = aOtherTeamShow[1].fLife + 2f;
            }
        }

        fLastOtherTeamMsgShowTime = Time.time;
    }

    public static void Update()
    {
        // Any expired banner triggers a shift, first filling slot 0 from the queue if data is
        // waiting. Because the shift runs inside the loop, a banner moved into a later slot is
        // checked again in the same pass, so one call can shift a stack more than once.
        for (int i = 0; i < 3; ++i)
        {
            if (aMyTeamShow[i].obj != null)
            {
                if (aMyTeamShow[i].fLife < Time.time)
                {
                    if (MyTeamQueue.Count > 0)
                    {
                        aMyTeamShow[0].obj = CreateMsgUI((BRMSG_DATA)MyTeamQueue.Dequeue());
                        aMyTeamShow[0].fLife = Time.time + 2f;
                    }

                    ProcMyTeamMsg();
                }
            }

            if (aOtherTeamShow[i].obj != null)
            {
                if (aOtherTeamShow[i].fLife < Time.time)
                {
                    if (OtherTeamQueue.Count > 0)
                    {
                        aOtherTeamShow[0].obj = CreateMsgUI((BRMSG_DATA)OtherTeamQueue.Dequeue());
                        aOtherTeamShow[0].fLife = Time.time + 2f;
                    }

                    ProcOtherTeamMsg();
                }
            }
        }
    }
}
