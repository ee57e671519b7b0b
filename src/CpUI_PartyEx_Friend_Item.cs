/*
 * Fills one friend entry of a party selection list and runs its exploration countdown. UpdateUI
 * copies a friend's leader unit, level, name and power into the labels. For a friend-type entry it
 * then passes the stored exploration end time to SetExploreTime, which switches the explore
 * display on or off. While that display is active, Update calls UpdateExploreTime about once per
 * second to redraw the time left and to switch the display off when the time runs out.
 * UpdateUI_Select changes the select button text and the selected marker, and ChangeExploreState
 * changes the button's background sprite.
 */
using System;
using UnityEngine;

public class CpUI_PartyEx_Friend_Item : MonoBehaviour {
	public CpUI_UnitIcon m_CpUI_UnitIcon;

	public UILabel m_ulPower;

	public UILabel m_ulSelect;

	public GameObject m_ExploreInfo;

	public UILabel m_ExploreDesc;

	public UILabel m_ExploreTimer;

	public GameObject m_RewardInfo;

	public UILabel friendtype;

	/// <summary>
	/// Seconds counted since the last countdown refresh. Update sets it back to zero once it
	/// reaches one second. This is a different field from the long LastUpdatedTime.
	/// </summary>
	[HideInInspector]
	public float LastUpdateTime;

	/// <summary>
	/// True while a countdown is running; UpdateExploreTime does nothing while it is false.
	/// </summary>
	public bool m_bActive;

	public UILabel m_ulfriendname;

	public UILabel m_ulLv;

	public GameObject selected;

	/// <summary>
	/// The exploration end time, in seconds from the same base as the server clock. SetExploreTime
	/// stores it for the once-per-second refresh.
	/// </summary>
	public long LastUpdatedTime;

    public CpCmd m_cmdSelectBtn;

    public UILabel m_SelectBtnLabel;

    public UISprite m_SelectBtnBg;

    public void Awake()
	{
		LastUpdateTime = 0f;
	}

	/// <summary>
	/// Does nothing unless both m_ExploreDesc and m_ExploreTimer are assigned. When switching on,
	/// the description is first placed at the select label's position and then moved right 55 and
	/// down 23. For example, a label at (100, 0, 0) puts the description at (155, -23, 0).
	/// </summary>
	public void ChangeExploreState(bool bActive)
	{
		if (bActive)
		{
			if (m_ExploreDesc != null && m_ExploreTimer != null)
			{
                m_SelectBtnBg.spriteName = "Img_Box00_Gray";
                m_ExploreInfo.SetActive(true);
                Utility.SetTextWithFont(m_ExploreDesc, KW.Get("HT_FRIEND_7_25"), true, true);

                m_ExploreDesc.gameObject.transform.localPosition = m_SelectBtnLabel.gameObject.transform.localPosition;
                m_ExploreDesc.gameObject.transform.localPosition = new Vector3(m_ExploreDesc.gameObject.transform.localPosition.x + 55, m_ExploreDesc.gameObject.transform.localPosition.y - 23, m_ExploreDesc.gameObject.transform.localPosition.z);
            }
        }
		else if (m_ExploreDesc != null && m_ExploreTimer != null)
		{
            m_SelectBtnBg.spriteName = "Btn_RN02";
            m_ExploreInfo.SetActive(false);
		}
	}

	/// <summary>
	/// Deselecting hides the marker and puts the button text back, but it leaves m_ulSelect
	/// unchanged.
	/// </summary>
	public void UpdateUI_Select(bool bSelect)
	{
		if (bSelect)
		{

			selected.gameObject.SetActive(true);
			Utility.SetTextWithFont(m_ulSelect, "[ffaa00]" + KW.Get("HT_FRIEND_7_20"), true, true);

			Utility.SetTextWithFont(m_SelectBtnLabel, KW.Get("STR_CANCLE"), true, true);
			// For Japanese text, the button label width is resized to 85.
			if (Main.m_eLanguage == eLanguage.JP)
			{
				CpLabel.ResizeLabel_X(m_SelectBtnLabel, 85);
			}
        }
		else
		{
			selected.gameObject.SetActive(false);

			Utility.SetTextWithFont(m_SelectBtnLabel, KW.Get("STR_CHOICE"), true, true);
        }
	}

	public void SetExploreTime(long LastHCoinTime)
	{
		LastUpdatedTime = LastHCoinTime;

		// Both times are built from the same base date, so the base cancels out in the subtraction
		// and only the difference in seconds matters.
		DateTime lastTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds((double)LastHCoinTime);
		DateTime currentTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(Party.m_CurServerTime);
		TimeSpan timeLeft = lastTime - currentTime;
		// Any nonzero end time starts the active state, even one that has already passed.
		// UpdateExploreTime then checks it against its own clock and switches the display off at
		// once if the time is over.
		if (timeLeft > new TimeSpan(0, 0, 0) || LastHCoinTime != 0)
		{
			ChangeExploreState(true);
			m_bActive = true;
			UpdateExploreTime();
		}
		else
		{
			ChangeExploreState(false);
			m_bActive = false;
		}
	}

	public void UpdateExploreTime()
	{
		if (m_bActive)
		{
			DateTime lastTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(LastUpdatedTime);
			// The current server time: the login's server time plus the seconds since the login.
			DateTime currentTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tLoginServerTime - User.m_tLoginClientTime + (long)Time.realtimeSinceStartup);
			TimeSpan timeLeft = lastTime - currentTime;
			// A remaining time of exactly zero still counts as running; the display switches off
			// only once the value goes negative.
			if (timeLeft < new TimeSpan(0, 0, 0))
			{
				ChangeExploreState(false);
				m_bActive = false;
			}
			else if (m_ExploreTimer != null)
			{
				// Uses TimeSpan's default format, so 3725 whole seconds left shows as 01:02:05.
				Utility.SetTextWithFont(m_ExploreTimer, timeLeft.ToString(), true, true);
			}
		}
	}

	public void UpdateUI(CFriend FriendInfo)
	{
		if (FriendInfo != null)
		{
			m_CpUI_UnitIcon.UpdateUI(FriendInfo.LeaderUnit, true, true, true);
			Utility.SetTextWithFont(m_ulLv, "Lv." + FriendInfo.data.byLevel.ToString(), true, true);
			Utility.SetTextWithFont(m_ulfriendname, FriendInfo.data.szFriendName, false, true);
			Utility.SetTextWithFont(m_ulPower, "[ffaa00]" + CUnit.Calc_Power(FriendInfo.LeaderUnit), true, true);
			// Entries that are not friends show a type label and never run a countdown.
			if (FriendInfo.type == eFriendType.Friend)
			{
				SetExploreTime(FriendInfo.data.tExplore);
				friendtype.gameObject.SetActive(false);
			}
			else
			{
				friendtype.gameObject.SetActive(true);
				ChangeExploreState(false);
				Utility.SetTextWithFont(friendtype, "[ecd399]" + KW.Get("HT_FRIEND_7_22"), true, true);
			}
			// Each of the first 116 effect entries is reset before ApplyEquip runs, so ApplyEquip
			// starts from freshly reset entries. The power label above was computed from the unit
			// before this step.
			for (int i = 0; i < 116; i++)
			{
				FriendInfo.LeaderUnit.aContEffect[i].Init();
			}
			CUnit.ApplyEquip(FriendInfo.LeaderUnit);
		}
	}

	public void Update()
	{
		// Limits the countdown refresh to about once per second, whatever the frame rate.
		LastUpdateTime += Time.deltaTime;
		if (LastUpdateTime >= 1f)
		{
			UpdateExploreTime();
			LastUpdateTime = 0f;
		}
	}
}
