/*
 * Drives one row of the friend list UI: it swaps which buttons are active and resizes and moves
 * the row's parts for each CpUI_Friend.eUIState, and shows a countdown until a coin action becomes
 * available. UpdateUI is the main entry point; it runs UpdateUI_Size, then UpdateUI_Pos, then
 * turns the row's buttons on or off. SetHCoinInfo stores a seconds value and sets the coin icon
 * state, and UpdateCoin, called again later, counts down from that stored value until it flips the
 * row to active. The bActive field is the state those two methods share. UpdateKW fills the button
 * labels with text from KW.
 */
using UnityEngine;
using System;

public class CpUI_Friend_Item : MonoBehaviour 
{
    public UILabel          m_UserName;
    public UILabel          m_Lv;
    public CpUI_UnitIcon    m_UnitIcon;
    public UILabel          m_FriendCnt;
    public UILabel          m_LastLogIn;
    public UILabel          m_LastConnect;
    public UISprite         m_CoinIcon_On;
    public UISprite         m_CoinIcon_Off;
    public UILabel          m_CoinTimer;
    public UISprite         m_FrameBG;

    /// <summary>
    /// Seconds value saved by SetHCoinInfo; UpdateCoin reads it on every call to work out the
    /// remaining time again.
    /// </summary>
    public long LastUpdatedTime;

    /// <summary>
    /// True once the coin time has passed; UpdateCoin returns early while it is true, so only
    /// SetHCoinInfo sets it back to false. The parameter of ChangeHCoinState has the same name but
    /// does not change this field.
    /// </summary>
    public bool bActive;
    public UISprite         m_usBar;
    public UISprite         m_usBGBlack;

    public Transform       m_tfFrindInfo;

    public UILabel         m_ulBtnHCoin;
    public UILabel         m_ulBtnNote;
    public UILabel         m_ulBtnVisit;
    public UILabel         m_ulBtnDelete;

    public UILabel         m_ulBtnInvite;
    public UILabel         m_ulBtnAccept;
    public UILabel         m_ulBtnReject;

    /// <summary>
    /// Indexed by casting CpUI_Friend.eBtnType to int and sized by eBtnType.Max; UpdateUI and
    /// UpdateUI_Pos dereference the Invite, Delete, Visit, Require, Request, Accept and Reject
    /// entries without null checks.
    /// </summary>
    public GameObject[] m_aBtn = new GameObject[(int)CpUI_Friend.eBtnType.Max];
    private Vector3     m_posList       = new Vector3(277,0,0);
    /// <summary>
    /// Local positions that UpdateUI_Pos gives to m_tfFrindInfo in the Accept, Request and Find
    /// states.
    /// </summary>
    private Vector3     m_posAccept     = new Vector3(277,0,0);
    private Vector3     m_posRequest    = new Vector3(465,0,0);
    private Vector3     m_posFind       = new Vector3(450,0,0);
                                        
    /// <summary>
    /// Scales that UpdateUI_Size gives to m_usBGBlack, one for each state.
    /// </summary>
    private Vector3     m_scaleList     = new Vector3(594,90,1);
    private Vector3     m_scaleAccept   = new Vector3(190,90,1);
    private Vector3     m_scaleRequest  = new Vector3(190, 90, 1);
    private Vector3     m_scaleFind     = new Vector3(414,90,1);
                                        
    /// <summary>
    /// All three bar scales hold the same value here, so the bar keeps one size whichever state is
    /// chosen.
    /// </summary>
    private Vector3     m_scaleBarDefault = new Vector3(634.4f, 2, 1);
    private Vector3     m_scaleBarLong = new Vector3(634.4f, 2, 1);
    private Vector3     m_scaleBarFind = new Vector3(634.4f, 2, 1);
	
    /// <summary>
    /// The Find state uses the two *Find positions for the Request and Visit buttons, and every
    /// other handled state uses the two *Default positions.
    /// </summary>
    private Vector3     m_posRequestDefault = new Vector3(599.5f, 5.7f, -3);
    private Vector3     m_posVisitDefault   = new Vector3(723.5873f, 10.59011f, -3);
    private Vector3     m_posRequestFind    = new Vector3(698.5854f, 5.7f, -3);
    private Vector3     m_posVistFind       = new Vector3(810.157f, 10.59011f, -3);

    /// <summary>
    /// Any label reference that is null is skipped, so a row that has only some of these labels
    /// still works.
    /// </summary>
    public void UpdateKW()
    {
        if(m_ulBtnHCoin != null)
        {
            Utility.SetTextWithFont(m_ulBtnHCoin, KW.Get("HT_FRIEND_7_1"));
        }

        if(m_ulBtnNote != null)
        {
            Utility.SetTextWithFont(m_ulBtnNote, KW.Get("HT_FRIEND_7_2"));
        }

        if(m_ulBtnVisit != null)
        {
            Utility.SetTextWithFont(m_ulBtnVisit, KW.Get("STR_FRIEND_31_18"));
        }

        if(m_ulBtnDelete != null)
        {
            Utility.SetTextWithFont(m_ulBtnDelete, KW.Get("STR_FRIEND_31_19"));
        }

        if(m_ulBtnInvite != null)
        {
            Utility.SetTextWithFont(m_ulBtnInvite, KW.Get("HT_FRIEND_7_9"));
        }
        if(m_ulBtnAccept != null)
        {
            Utility.SetTextWithFont(m_ulBtnAccept, KW.Get("STR_FRIEND_31_20"));
        }

        if(m_ulBtnReject != null)
        {
            Utility.SetTextWithFont(m_ulBtnReject, KW.Get("STR_FRIEND_31_22"));
        }
    }


    /// <summary>
    /// True shows the "on" icon and hides both the timer and the "off" icon; false does the
    /// reverse. It does not change the bActive field.
    /// </summary>
    public void ChangeHCoinState(bool bActive)
    {
        if(bActive)
        {
            m_CoinTimer.gameObject.SetActive(false);
            m_CoinIcon_On.gameObject.SetActive(true);
            m_CoinIcon_Off.gameObject.SetActive(false);
        }
        else
        {
            m_CoinTimer.gameObject.SetActive(true);
            m_CoinIcon_On.gameObject.SetActive(false);
            m_CoinIcon_Off.gameObject.SetActive(true);        
        }
    }
    /// <summary>
    /// Stores the time, then decides the starting icon state from it; after this, UpdateCoin takes
    /// over the countdown.
    /// </summary>
    public void SetHCoinInfo(long LastHCoinTime)
    {
        LastUpdatedTime = LastHCoinTime;

        // Adds the seconds to a fixed base moment and subtracts local DateTime.Now, so Timer is
        // the time still left and is negative once that moment has passed.
        DateTime dteBaseTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(LastHCoinTime);
        TimeSpan Timer = dteBaseTime - System.DateTime.Now;

        // Example: a value that lands 90 seconds after now gives Timer 00:01:30, which is above
        // zero, so the row shows the timer and is not active. A value of zero is always treated as
        // not available, even though the base moment itself lies in the past.
        if (Timer > new TimeSpan(0, 0, 0) || LastHCoinTime == 0)
        {
            ChangeHCoinState(false);
            bActive = false;
        }
        else 
        {
            ChangeHCoinState(true);
            bActive = true;
        }
    }

    /// <summary>
    /// Refreshes the countdown from LastUpdatedTime each time it is called, and does nothing once
    /// the row is active.
    /// </summary>
    public void UpdateCoin()
    {
        if (bActive) return;

        DateTime dteBaseTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(LastUpdatedTime);
        TimeSpan Timer = dteBaseTime - System.DateTime.Now;

        // The check is strictly less than zero, so a Timer of exactly zero still shows the timer
        // for one more call. A zero time that SetHCoinInfo left inactive turns active here on the
        // first call, because the base moment is in the past.
        if (Timer < new TimeSpan(0, 0, 0))
        {
            ChangeHCoinState(true);
            CpDebug.Log("ChangeHCoinState - true ");
            bActive = true;
        }
        else
        {
            if (m_CoinTimer != null)
            {
                // Formats the TimeSpan as total hours, minutes and seconds for display.
                // Example: 1 hour 23 minutes 45 seconds gives "1:23:45".
                Utility.SetTextWithFont(m_CoinTimer, Utility.GetTimerText(Timer));
            }
        }
    }

    /// <summary>
    /// Any state not listed here leaves both scales as they were.
    /// </summary>
    public void UpdateUI_Size(CpUI_Friend.eUIState state)
    {
        switch (state)
        {
            case CpUI_Friend.eUIState.FriendList:
                {
                    m_usBGBlack.transform.localScale = m_scaleList;
                    m_usBar.transform.localScale = m_scaleBarDefault;
                }
                break;

            case CpUI_Friend.eUIState.FriendAccept:
                {
                    m_usBGBlack.transform.localScale = m_scaleAccept;
                    m_usBar.transform.localScale = m_scaleBarDefault;
                }
                break;

            case CpUI_Friend.eUIState.FriendRequest:
                {
                    m_usBGBlack.transform.localScale = m_scaleRequest;
                    m_usBar.transform.localScale = m_scaleBarLong;
                }
                break;

            case CpUI_Friend.eUIState.FriendFind:
                {
                    m_usBGBlack.transform.localScale = m_scaleFind;
                    m_usBar.transform.localScale = m_scaleBarFind;
                }
                break;
        }
    }

    /// <summary>
    /// m_tfFrindInfo is hidden for every state, and its position is still set for later use;
    /// FriendList leaves that position unchanged.
    /// </summary>
    public void UpdateUI_Pos(CpUI_Friend.eUIState state)
    {
        m_tfFrindInfo.gameObject.SetActive(false);
        switch (state)
        {
            case CpUI_Friend.eUIState.FriendList:
                {                
                    m_aBtn[(int)CpUI_Friend.eBtnType.Request].transform.localPosition   = m_posRequestDefault;
                    m_aBtn[(int)CpUI_Friend.eBtnType.Visit].transform.localPosition     = m_posVisitDefault;
                }
                break;

            case CpUI_Friend.eUIState.FriendAccept:
                {                    
                    m_tfFrindInfo.localPosition = m_posAccept;
                    m_aBtn[(int)CpUI_Friend.eBtnType.Request].transform.localPosition = m_posRequestDefault;
                    m_aBtn[(int)CpUI_Friend.eBtnType.Visit].transform.localPosition = m_posVisitDefault;
                }
                break;

            case CpUI_Friend.eUIState.FriendRequest:
                {
                    m_tfFrindInfo.localPosition = m_posRequest;
                    m_aBtn[(int)CpUI_Friend.eBtnType.Request].transform.localPosition = m_posRequestDefault;
                    m_aBtn[(int)CpUI_Friend.eBtnType.Visit].transform.localPosition = m_posVisitDefault;
                }
                break;

            case CpUI_Friend.eUIState.FriendFind:
                {
                    m_tfFrindInfo.localPosition = m_posFind;
                    m_aBtn[(int)CpUI_Friend.eBtnType.Request].transform.localPosition = m_posRequestFind;
                    m_aBtn[(int)CpUI_Friend.eBtnType.Visit].transform.localPosition = m_posVistFind;
                }
                break;
        }
    }

    /// <summary>
    /// Order matters only in that size and position are applied before visibility; each case then
    /// sets all seven buttons, so no button keeps an earlier state.
    /// </summary>
    public void UpdateUI(CpUI_Friend.eUIState state)
    {
        UpdateUI_Size(state);
        UpdateUI_Pos(state);

        switch (state)
        {
            case CpUI_Friend.eUIState.FriendList:
                {
                    m_aBtn[(int)CpUI_Friend.eBtnType.Invite].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Delete].SetActive(true);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Visit].SetActive(true);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Require].SetActive(true);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Request].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Accept].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Reject].SetActive(false);
                }
                break;

            case CpUI_Friend.eUIState.FriendAccept:
                {
                    m_aBtn[(int)CpUI_Friend.eBtnType.Invite].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Delete].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Visit].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Require].SetActive(false);

                    m_aBtn[(int)CpUI_Friend.eBtnType.Request].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Accept].SetActive(true);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Reject].SetActive(true);

                    // Sets the Reject label again with the same key that UpdateKW uses, so it has
                    // text whenever the button is shown.
                    if (m_ulBtnReject != null)
                    {
                        Utility.SetTextWithFont(m_ulBtnReject, KW.Get("STR_FRIEND_31_22"));
                    }
                }
                break;

            case CpUI_Friend.eUIState.FriendRequest:
                {
                    m_aBtn[(int)CpUI_Friend.eBtnType.Invite].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Delete].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Visit].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Require].SetActive(false);

                    m_aBtn[(int)CpUI_Friend.eBtnType.Request].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Accept].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Reject].SetActive(true);

                    if (m_ulBtnReject != null)
                    {
                        Utility.SetTextWithFont(m_ulBtnReject, KW.Get("STR_FRIEND_31_22"));
                    }

                }
                break;

            case CpUI_Friend.eUIState.FriendFind:
                {
                    m_aBtn[(int)CpUI_Friend.eBtnType.Invite].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Delete].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Visit].SetActive(true);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Require].SetActive(false);

                    m_aBtn[(int)CpUI_Friend.eBtnType.Request].SetActive(true);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Accept].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Reject].SetActive(false);
                }
                break;

            // Any other state gets the same buttons as FriendList, but its size and position are
            // left unchanged.
            default:
                {
                    m_aBtn[(int)CpUI_Friend.eBtnType.Invite].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Delete].SetActive(true);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Visit].SetActive(true);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Require].SetActive(true);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Request].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Accept].SetActive(false);
                    m_aBtn[(int)CpUI_Friend.eBtnType.Reject].SetActive(false);
                }
                break;
        }
    }
}
