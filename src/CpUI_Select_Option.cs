/*
 * Shows a vertical option menu, currently filled only for the guild type, and passes the chosen
 * option's data to a callback supplied by the caller. Show(true) with a non-null callback and a
 * type other than CNT resets the static SendData, stores the callback and type, instantiates the
 * menu and fills its buttons. A second Show(true) while the menu is open does nothing. BtnCmd
 * stores the SendData it receives and, for the guild type, closes the menu and, unless a message
 * box is showing, hands the data to the callback.
 */
using UnityEngine;

public class CpUI_Select_Option : MonoBehaviour {

    [System.Serializable]
    public struct SendData
    {
        public string str;
        public int n;
        public bool b;
        private bool used;
        public void Init()
        {
            str = string.Empty;
            n = 0;
            b = false;
            used = false;
        }
        public void SetInt(int n)
        {
            this.n = n;
            Used();
        }
        public void SetString(string s)
        {
            str = s;
            Used();
        }
        public void SetBool(bool b)
        {
            this.b = b;
            Used();
        }
        public bool IsUsed()
        {
            return used;
        }
        private void Used()
        {
            used = true;
        }
    }

    public delegate void CallFunc(SendData data);
    

    public static CallFunc m_CallFunc = null;
    static CpUI_Select_Option m_This = null;
    public CpUI_Option_Btn[] m_Button;


    public int nBaseSelectIdx = 0;

    public static float fHeight = -80f;
    public static eSelectOptionUIType eUIType;
    
    /// <summary>
    /// Because SendData is a struct, BtnCmd copies the caller's value into this field rather than
    /// keeping a reference to it.
    /// </summary>
    public static SendData m_data;

    public static void Init()
    {
        m_data.Init();
    }


    /// <summary>
    /// A BaseIdx of -1 keeps the prefab's own nBaseSelectIdx.
    /// </summary>
    public static void Show(bool bShow,CallFunc func, eSelectOptionUIType e, int BaseIdx = -1)
    {
        if (!bShow)
        {
            if (m_This == null)
            {
                return;
            }

            // m_This is cleared right away while the object is destroyed a moment later, so IsShow
            // turns false at once and a new Show(true) can create a fresh menu.
            CpTweenCmd.Destroy(m_This.gameObject, 0.01f);

            m_This = null;

            return;
        }
        else
        {
            if (m_This == null)
            {
                // CNT is the type ActiveOff passes when closing, so it is rejected as a type to
                // open.
                if (func == null || e == eSelectOptionUIType.CNT)
                    return;

                Init();

                m_CallFunc = func;

                GameObject kObjs = ResourceMgr.Instantiate("UI", "Vertical_Select_Option");
                m_This = kObjs.GetComponent<CpUI_Select_Option>();

                kObjs.transform.parent = UIMgr.UIClipping.transform;
                kObjs.transform.localScale = Vector3.one;
                kObjs.transform.localPosition = new Vector3(0f, 140f, -150f);

                UIMgr.AdjustUISize(kObjs);

                if (BaseIdx != -1)
                {
                    m_This.nBaseSelectIdx = BaseIdx;
                }

                eUIType = e;

                m_This.SetBtnData();
                
            }
        }

    }

    public static bool IsShow()
    {
        if (m_This == null)
        {
            return false;
        }

        return true;
    }

    public void SetBtnData()
    {
        switch (eUIType)
        {
            case eSelectOptionUIType.Guild:
                SetGuild();
                break;
        }
    }

    public static void BtnCmd(ref SendData data)
    {
        if (m_This == null)
            return;

        m_data = data;

        switch (eUIType)
        {
            case eSelectOptionUIType.Guild:
                CmdGuild();
                break;
        }
    }

    // 콜백 구조가 복잡해 하드코딩.
    public static void CmdGuild()
    {
        ActiveOff();
        // While a message box is showing, the callback is not called here and the data stays in
        // m_data for a later MsgBtnCallFunc call.
        if (!MsgBox.bShow)
        {
            MsgBtnCallFunc();
        }   
    }

    public static void MsgBtnCallFunc()
    {
        m_CallFunc(m_data);
    }

    private void SetGuild()
    {
        int icount = 0;

        // The user's guild grade as an int picks the first button filled; buttons from that index
        // through 2 get labels.
        int Whaggrade = (int)Guild.WhatIsHisGrade(User.data.chName);

        for (int i = Whaggrade; i < 3; i++)
        {
            string str = "STR_GUILD3";
            
            if (m_Button[i] != null)
            {
                // The label key is STR_GUILD3 followed by i+5; for example, grade 1 fills buttons
                // 1 and 2 with STR_GUILD36 and STR_GUILD37.
                str += (i + 5).ToString();

                Utility.SetTextWithFont(m_Button[i].m_label, KW.Get(str));
                m_Button[i].SetIntData(i);

                m_Button[i].labelActiveTrue();

                //버튼 위치세팅.
                if (icount > 0)
                { 
                    // Every filled button after the first is placed using the previous button's
                    // m_Btn and fHeight (-80).
                    m_Button[i].SetPosY(m_Button[i-1].m_Btn,fHeight);
                }

                icount++;

            }
        }

        // The button at the user's own grade, which is always the first one filled, gets its
        // texture turned on.
        m_Button[Whaggrade].TextureActiveTrue();
    }

    public static void ActiveOff()
    {
        Show(false, null, eSelectOptionUIType.CNT);
    }
}
