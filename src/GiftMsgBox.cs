/*
 * Shows the pending gift messages in one popup and then empties the pending list. Show(true)
 * builds the popup only if none is open and at least one message is waiting, fills the slots in
 * order and turns each one on. Show(false) destroys the popup and clears the static reference so
 * the next Show(true) can build a new one.
 */
using UnityEngine;

public class GiftMsgBox : MonoBehaviour {
    public static GiftMsgBox m_This;
    public GameObject m_goGiftList;
    public UILabel    m_ulTitle;
    public UILabel    m_ulButton;
    public GiftSendMsg[] m_GiftMsg = new GiftSendMsg[6];

    public static void Show(bool bShow, int type = 0) {
        if (bShow == false)
        {
            if (m_This != null)
            {
                Object.Destroy(m_This.gameObject);
                m_This = null;
            }

            return;
        }

        if(m_This == null)
        {
            // With no pending messages, nothing is created.
            if (Gift.m_ListGiftMsg.Count < 1) return;

            GameObject go = ResourceMgr.Instantiate("UI", "GiftMsgBox_UI", eLoadType.AssetBundle);
            if (go == null) { CpDebug.Log("GiftMsgBox_UI null"); return; }
            go.transform.parent = UIMgr.UINormal.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localScale = Vector3.one;
            m_This = go.GetComponent<GiftMsgBox>();

            if (m_This == null) { CpDebug.Log("GiftMsgBox_UI null"); return; }

            Utility.SetTextWithFont(m_This.m_ulTitle, KW.Get("STR_MSG_GIFT_08"), true, true);
            Utility.SetTextWithFont(m_This.m_ulButton, KW.Get("STR_OK"), true, true);

            for (int i = 0; i < Gift.m_ListGiftMsg.Count; i++) {
                // Messages beyond the array's slot count are not shown, and they are still removed
                // when the list is cleared below.
                if (i >= m_This.m_GiftMsg.Length) break;
                if (m_This.m_GiftMsg[i] != null) {
                    m_This.m_GiftMsg[i].UpdateUI((eRewardType)Gift.m_ListGiftMsg[i].nType, Gift.m_ListGiftMsg[i].nCount);
                    m_This.m_GiftMsg[i].gameObject.SetActive(true);
                }
            }//for 단말기에 직접반영

            // The list is cleared only after a successful build; if the prefab or its component is
            // missing, the messages stay pending.
            Gift.m_ListGiftMsg.Clear();
        }
    }//Show END
}
