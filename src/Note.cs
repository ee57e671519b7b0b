/*
 * Handles player notes on the client: a received note is added, a note is deleted by its
 * timestamp, and a reply goes through two steps in an input message box. Lists live on User, and
 * the gift-note box is refreshed when open.
 */
using UnityEngine;

public class Note
{
    public static void Init()
    {

    }

    /// <summary>
    /// Only logs; no request is sent.
    /// </summary>
    public static void InsertNoteReq(int nIdx)
    {
        CpDebug.Log(" Note : InsertNoteReq :  - " + nIdx.ToString());
    }

    /// <summary>
    /// Notes whose sender is the local player are ignored. Others are appended, the list is sorted,
    /// and a toast names the sender.
    /// </summary>
    public static void RecvInsertNoteRes(ref NETWORK.Protocol.INSERT_NOTE_RES_S_TO_C recv)
    {
        CpDebug.Log("RecvInsertNoteRes");
        if (recv.nResult != (int)NETWORK.Protocol.NET_RESULT.RES_SUCCESS)
            return;

        if (User.data.chName != recv.data.strSender)
        {
            CNote note = new CNote();
            note.etype = (eNoteType)recv.data.byNoteType;
            note.strSender = recv.data.strSender;
            note.strMessage = recv.data.strMessage;
            note.date = recv.data.time;
            User.NoteList.Add(note);
            User.SortingNote();
            string msg = string.Format(KW.Get("STR_MESSAGE_27_2"), note.strSender);
            CenterBox.Open(-1, msg, string.Empty, string.Empty);

            if (GiftNote.m_CpUI_GiftNoteBox != null)
                GiftNote.m_CpUI_GiftNoteBox.UpdateUI();

            CpUI_TrayUserInfo.UpdateUI_UserInfo();
        }
    }

    /// <summary>
    /// The note box must be open, since its list is used without a null check. nIdx is a row that
    /// GetDataIdx maps into User.NoteList.
    /// </summary>
    public static void DeleteNoteReq(int nIdx)
    {
        CpDebug.Log(" Note : DeleteNoteReq :  - " + nIdx.ToString());
        NETWORK.Protocol.DELETE_NOTE_REQ_C_TO_S recv = new NETWORK.Protocol.DELETE_NOTE_REQ_C_TO_S(true);

        int nDataIdx = GiftNote.m_CpUI_GiftNoteBox.m_ulNoteList.GetDataIdx(nIdx);
        // The server identifies the note by its date value.
        recv.tTime = User.NoteList[nDataIdx].date; 
        NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.NOTE, (int)NETWORK.Protocol.MSGT_NOTE.DELETE_REQ, (object)recv);
    }

    public static void RecvDeleteNoteRes(ref NETWORK.Protocol.DELETE_NOTE_RES_S_TO_C recv)
    {
        switch ((NETWORK.Protocol.NET_RESULT)recv.nResult)
        {
            case NETWORK.Protocol.NET_RESULT.RES_SUCCESS:
                {
                    for (int i = 0; i < User.NoteList.Count; ++i)
                    {
                        // Only the first note with that time is removed.
                        if (User.NoteList[i].date == recv.time)
                        {
                            User.NoteList.RemoveAt(i);
                            break;
                        }
                    }
                    // A counterattack's delete is answered after its battle has closed the box.
                    if (GiftNote.m_CpUI_GiftNoteBox != null)
                        GiftNote.m_CpUI_GiftNoteBox.UpdateUI();
					// Sorting runs whether or not the box is open.
					User.SortingNote();
                }
                break;
            default:
                // Any failure shows the raw result code.
                MsgBox.Open (eMsgBoxType.OneButton, "DeleteNote Fail. - " + recv.nResult.ToString(),
				             "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1,-1,"default");
                break;
        }
    }
    /// <summary>
    /// Row of the note being replied to; kept between the two calls of ReplyNoteReq.
    /// </summary>
    public static int m_nReplyIdx = -1;
    
    /// <summary>
    /// With no message box showing, the call records the row and opens an input box whose OK
    /// command is NO_ReplyNote. With a box showing, it checks the typed text and sends the note.
    /// </summary>
    public static void ReplyNoteReq(int nIdx)
    {
        if (MsgBox.bShow == false)
        {
            m_nReplyIdx = nIdx;
			MsgBox.Open(eMsgBoxType.Input, KW.Get("HT_MESSAGE_8_1"),
			            KW.Get("STR_SENDNOTE"), eCmd.NO_ReplyNote, eCmd.CloseMsgBox,
			            "default", "default", "default", -1,-1,"default");
            MsgBox.Input.maxChars = 30;
        }
        else
        {
            // Empty text is ignored without a message.
            if (MsgBox.Input.label.text.Length <= 0)
                return;
            // Text of 31 or more characters shows an error, above the input's 30-character limit.
            if (MsgBox.Input.label.text.Length >= 31)
            {
				MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_10"),
				            "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox,
				            "default", "default", "default", -1,-1,"default");
                return;
            }
            // m_nReplyIdx indexes the box's visible m_aNoteItem rows, not User.NoteList. The
            // recipient name is read from that row's label.
            if (m_nReplyIdx < 0 || m_nReplyIdx >= GiftNote.m_CpUI_GiftNoteBox.m_aNoteItem.Length)
                return;

            NETWORK.Protocol.INSERT_NOTE_REQ_C_TO_S recv = new NETWORK.Protocol.INSERT_NOTE_REQ_C_TO_S(true);
            recv.szFriendName = GiftNote.m_CpUI_GiftNoteBox.m_aNoteItem[m_nReplyIdx].m_UserName.text.ToString();
            recv.szMsg = MsgBox.Input.label.text;
            recv.byType = 0;
            NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.NOTE, (int)NETWORK.Protocol.MSGT_NOTE.INSERT_REQ, (object)recv);
        }
    }
}
