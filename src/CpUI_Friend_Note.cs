/*
 * Controls a single shared popup for writing a friend note. Show(true) creates the prefab from the
 * asset bundle once, parents it under UIMgr.UIClipping, and fades it and its child panels in.
 * Show(false) fades the popup out and destroys it. IsShow reports whether an instance currently
 * exists.
 */
using UnityEngine;

public class CpUI_Friend_Note : MonoBehaviour 
{
    public UIInput  m_InputMessage;

    /// <summary>
    /// Non-null while the popup exists; it is cleared as soon as hiding starts.
    /// </summary>
    static public CpUI_Friend_Note m_This = null;

    static public CpUI_Friend_Note Show(bool bShow)
    {
        if (bShow == false) // Hide
        {
            if (m_This == null)
            {
                return null;
            }

           
            // The root and each child panel fade to 0 over 0.3 seconds, and the object is
            // destroyed at 0.4 seconds, after the fade has ended. m_This is cleared right away, so
            // calling Show(true) during the fade creates a new instance.
            CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);

            UIPanel [] aPanel = m_This.gameObject.GetComponentsInChildren<UIPanel>();
            foreach (UIPanel pPanel in aPanel)
            {
                CpTweenCmd.Alpha(pPanel.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            }

            CpTweenCmd.Destroy(m_This.gameObject, 0.4f, false);
            m_This = null;
            return null;
        }

        // A repeat Show(true) skips creation and only calls UpdateUI on the existing popup.
        if ( null == m_This) // Show
        {
            // 인스턴스를 넣어준다.
            GameObject chatting = ResourceMgr.Instantiate("UI", "Friend_Note", eLoadType.AssetBundle);

            m_This = chatting.GetComponent<CpUI_Friend_Note>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_Chatting 없음 Prefabs/UI/Friend_Note");                
                return null;
            }

            chatting.transform.parent = UIMgr.UIClipping.transform;

            chatting.transform.localPosition = new Vector3(0, 0, 0);

            chatting.transform.localScale = new Vector3(1, 1, 1);
            UIMgr.AdjustUISize(chatting);

            // The path is looked up relative to the new prefab root; if it is missing, Find
            // returns null and GetComponent throws before the log line can run.
            m_This.m_InputMessage = chatting.transform.Find("Box/Input").GetComponent<UIInput>();
            if (m_This.m_InputMessage == null)
            {
                CpDebug.Log("CpUI_Friend_Note::Show() - m_InputMessage is Null ");
            }


            CpTweenCmd.Alpha(m_This.gameObject,0.3f,1.0f,0.0f,UITweener.Method.EaseOut,UITweener.Style.Once,false);

            UIPanel[] aPanel = m_This.gameObject.GetComponentsInChildren<UIPanel>();
            foreach (UIPanel pPanel in aPanel)
            {
                // Each panel's alpha is set to zero first, so its fade starts from fully
                // transparent.
                pPanel.alpha = 0.0f;
                CpTweenCmd.Alpha(pPanel.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            }
           
        }

        m_This.UpdateUI();

        return m_This;
    }
    static public bool IsShow()
    { 
        return (null != m_This) ? true:false ;
    }
    private void UpdateUI()
    {
    }

    void Start()
    {

    }

    void Update()
    {

    }

}
