/*
 * Drives one on-screen top tray that shows the player's level, experience, currencies, quick-menu
 * badges and a screen title, and reshapes it for whichever screen is current. Callers use the
 * static API. Show(true, state, subState) loads the prefab once and creates one copy under
 * UIMgr.UINormal. It stores the state in static fields and then runs layout, background alpha and
 * the full text refresh, in that order. Show(false) fades the tray and destroys it. Most static
 * helpers reach the instance through m_This and return early when it is null, so calls made while
 * no tray exists do nothing. The quick menu and the m_goGoogleMenu panel each keep an expanded
 * flag in a static field, which toggle methods flip and init methods reset. Update polls the
 * connect-reward timer while the lobby layout is showing.
 */
using System;
using System.Runtime.CompilerServices;
using System.Text;
using UnityEngine;

public class CpUI_TrayUserInfo : MonoBehaviour
{
	/// <summary>
	/// Loads the tray prefab from the "UI" asset bundle into m_Res on first use and keeps it for
	/// later copies. If the load yields no GameObject, the `as` cast leaves m_Res null and the next
	/// call tries again.
	/// </summary>
	public static void LoadRes()
	{
		if (CpUI_TrayUserInfo.m_Res == null)
		{
			CpUI_TrayUserInfo.m_Res = (ResourceMgr.Load("UI", "Tray_UserInfo", eLoadType.AssetBundle) as GameObject);
		}
	}

	/// <summary>
	/// Switches the live tray's GameObject off (the default) or back on without destroying it, so
	/// m_This, m_State and the quick-menu flags survive. Does nothing when no tray exists.
	/// </summary>
	public static void Hide(bool bHide = true)
	{
		if (CpUI_TrayUserInfo.m_This == null)
		{
			return;
		}
		if (bHide)
		{
			CpUI_TrayUserInfo.m_This.gameObject.SetActive(false);
		}
		else
		{
			CpUI_TrayUserInfo.m_This.gameObject.SetActive(true);
		}
	}

	public static CpUI_TrayUserInfo Show(bool bShow, int nState = 0, int nSubState = 0, bool bDestroyImmediately = false)
	{
		if (!bShow)
		{
			if (CpUI_TrayUserInfo.m_This == null)
			{
				return null;
			}
			// With bDestroyImmediately the object goes to Object.Destroy, which Unity carries out
			// at the end of the current frame. Otherwise every child UIPanel fades to alpha 0 over
			// 0.3 s, and the destroy is scheduled at 0.4 s so it lands after the fade.
			if (bDestroyImmediately)
			{
				UnityEngine.Object.Destroy(CpUI_TrayUserInfo.m_This.gameObject);
			}
			else
			{
				UIPanel[] componentsInChildren = CpUI_TrayUserInfo.m_This.GetComponentsInChildren<UIPanel>();
				for (int i = 0; i < componentsInChildren.Length; i++)
				{
					TweenAlpha.Begin(componentsInChildren[i].gameObject, 0.3f, 0f);
				}
				CpTweenCmd.Destroy(CpUI_TrayUserInfo.m_This.gameObject, 0.4f, false);
			}
			// m_This is cleared at once, even while the old object is still fading. A Show(true)
			// right after this therefore creates a new instance instead of reusing the dying one.
			CpUI_TrayUserInfo.m_This = null;
			return null;
		}
		else
		{
			// Creates the instance only when none exists; later Show(true) calls just change the
			// state and refresh the existing tray.
			if (CpUI_TrayUserInfo.m_This == null)
			{
				CpUI_TrayUserInfo.LoadRes();
				GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(CpUI_TrayUserInfo.m_Res);
				CpUI_TrayUserInfo.m_This = gameObject.GetComponent<CpUI_TrayUserInfo>();
				// The prefab root must carry this component. Without it the call logs and returns
				// null, and because m_This stays null the next call tries again.
				if (CpUI_TrayUserInfo.m_This == null)
				{
					CpDebug.Log("CpUI_TrayUserInfo 없음 Prefabs/UI/Tray_UserInfo");
					return null;
				}
				// Parents the tray under the normal UI root, pushes it to z -50 and resets it to
				// unit scale so the parent's scale does not carry over.
				gameObject.transform.parent = UIMgr.UINormal.transform;
				gameObject.transform.localPosition = new Vector3(0f, 0f, -50f);
				gameObject.transform.localScale = Vector3.one;
			}
			// State and sub-state must be stored before the layout and text passes, because those
			// passes read these statics instead of taking parameters.
			CpUI_TrayUserInfo.m_State = (eUI)nState;
			CpUI_TrayUserInfo.m_nSubState = nSubState;
			CpUI_TrayUserInfo.m_This.UpdateUI_Layout();
			// For any state it has no layout for, UpdateUI_Layout hides the tray through
			// Show(false), which clears m_This. This check stops the rest of the refresh from
			// running on a destroyed tray, so such states make Show return null.
			if (CpUI_TrayUserInfo.m_This == null)
			{
				return null;
			}
			CpUI_TrayUserInfo.m_This.UpdateUI_BGAlpha();
			CpUI_TrayUserInfo.m_This.UpdateUI();
			// m_BoxCollider is switched off on each successful show.
			CpUI_TrayUserInfo.m_This.m_BoxCollider.SetActive(false);
			return CpUI_TrayUserInfo.m_This;
		}
	}

	/// <summary>
	/// Makes the quick-menu parent visible or hidden, then snaps the menu open or closed through
	/// InitQuickMenu. UpdateUI_Layout asks for it expanded only in the Lobby state.
	/// </summary>
	public static void ShowQuickMenu(bool bShow = true, bool bExpended = true)
	{
		if (CpUI_TrayUserInfo.m_This == null)
		{
			return;
		}
		CpUI_TrayUserInfo.m_This.m_goQuickParent.SetActive(bShow);
		CpUI_TrayUserInfo.InitQuickMenu(bExpended);
	}

	/// <summary>
	/// Animated counterpart of InitQuickMenu. It flips m_bShowQuickBtn and slides m_goQuickMenu to
	/// local y 0 (open, 0.18 s ease-in-out) or y 720 (closed, 0.12 s ease-in). The menu object is
	/// activated first so the slide is visible in both directions.
	/// </summary>
	public static void ToggleQuickMenu()
	{
		if (CpUI_TrayUserInfo.m_This == null)
		{
			return;
		}
		CpUI_TrayUserInfo.m_bShowQuickBtn = !CpUI_TrayUserInfo.m_bShowQuickBtn;
		CpUI_TrayUserInfo.m_This.m_goQuickMenu.SetActive(true);
		// The arrow sprite is flipped through the sign of its y scale: negative when open,
		// positive when closed. Mathf.Abs keeps the size the same, so repeated toggles never
		// shrink or grow the arrow.
		Vector3 localScale = CpUI_TrayUserInfo.m_This.m_usQuickBtn.transform.localScale;
		if (CpUI_TrayUserInfo.m_bShowQuickBtn)
		{
			CpTweenCmd.Position(CpUI_TrayUserInfo.m_This.m_goQuickMenu, 0.18f, new Vector3(0f, 0f, 10f), 0f, UITweener.Method.EaseInOut, UITweener.Style.Once, false);
			CpUI_TrayUserInfo.m_This.m_usQuickBtn.transform.localScale = new Vector3(localScale.x, -Mathf.Abs(localScale.y), localScale.z);
			// m_MoneyRoot is turned back on when opening, because closing in the UserProfile or
			// Friend state turns it off.
			CpUI_TrayUserInfo.m_This.m_MoneyRoot.SetActive(true);
			// Lobby keeps the background blocker off. Other states activate it and fade it in to
			// full alpha.
			switch (CpUI_TrayUserInfo.m_State)
			{
			case eUI.Lobby:
				CpUI_TrayUserInfo.m_This.m_goBGCollider.SetActive(false);
				break;
			default:
				CpUI_TrayUserInfo.m_This.m_goBGCollider.SetActive(true);
				CpTweenCmd.Alpha(CpUI_TrayUserInfo.m_This.m_goBGCollider, 0.18f, 1f, 0f, UITweener.Method.EaseInOut, UITweener.Style.Once, false);
				break;
			}
		}
		else
		{
			CpTweenCmd.Position(CpUI_TrayUserInfo.m_This.m_goQuickMenu, 0.12f, new Vector3(0f, 720f, 10f), 0f, UITweener.Method.EaseIn, UITweener.Style.Once, false);
			CpUI_TrayUserInfo.m_This.m_usQuickBtn.transform.localScale = new Vector3(localScale.x, Mathf.Abs(localScale.y), localScale.z);
			// Closing fades the blocker out and, through CpTweenCmd.Active, deactivates it after
			// the same 0.12 s, so it stops catching input when the fade ends. UserProfile and
			// Friend also hide the currency row, matching their layout in which m_MoneyRoot is
			// off.
			switch (CpUI_TrayUserInfo.m_State)
			{
			case eUI.Lobby:
				CpUI_TrayUserInfo.m_This.m_goBGCollider.SetActive(false);
				break;
			case eUI.UserProfile:
			case eUI.Friend:
				CpUI_TrayUserInfo.m_This.m_MoneyRoot.SetActive(false);
				CpTweenCmd.Alpha(CpUI_TrayUserInfo.m_This.m_goBGCollider, 0.12f, 0f, 0f, UITweener.Method.EaseIn, UITweener.Style.Once, false);
				CpTweenCmd.Active(CpUI_TrayUserInfo.m_This.gameObject, CpUI_TrayUserInfo.m_This.m_goBGCollider, false, 0.12f, false);
				break;
			default:
				CpTweenCmd.Alpha(CpUI_TrayUserInfo.m_This.m_goBGCollider, 0.12f, 0f, 0f, UITweener.Method.EaseIn, UITweener.Style.Once, false);
				CpTweenCmd.Active(CpUI_TrayUserInfo.m_This.gameObject, CpUI_TrayUserInfo.m_This.m_goBGCollider, false, 0.12f, false);
				break;
			}
		}
		// Refreshes the friend count and badges. The combined badge depends on the new
		// m_bShowQuickBtn value, so this must come after the flip.
		CpUI_TrayUserInfo.m_This.UpdateUI_QuickMenu();
	}

	/// <summary>
	/// Puts the quick menu straight into the requested state without a visible slide. The position
	/// is written directly, and the blocker's alpha and activation use 0.01 s tweens.
	/// </summary>
	public static void InitQuickMenu(bool bExpended = true)
	{
		if (CpUI_TrayUserInfo.m_This == null)
		{
			return;
		}
		CpUI_TrayUserInfo.m_bShowQuickBtn = bExpended;
		Vector3 localPosition = CpUI_TrayUserInfo.m_This.m_goQuickMenu.transform.localPosition;
		// Expanded: the blocker gets alpha 0 in Lobby and 1 elsewhere and is activated either way.
		// The menu sits at y 0 and the arrow's y scale is negative.
		if (CpUI_TrayUserInfo.m_bShowQuickBtn)
		{
			switch (CpUI_TrayUserInfo.m_State)
			{
			case eUI.Lobby:
				CpTweenCmd.Alpha(CpUI_TrayUserInfo.m_This.m_goBGCollider, 0.01f, 0f, 0f, UITweener.Method.Linear, UITweener.Style.Once, false);
				break;
			default:
				CpTweenCmd.Alpha(CpUI_TrayUserInfo.m_This.m_goBGCollider, 0.01f, 1f, 0f, UITweener.Method.Linear, UITweener.Style.Once, false);
				break;
			}
			CpTweenCmd.Active(CpUI_TrayUserInfo.m_This.gameObject, CpUI_TrayUserInfo.m_This.m_goBGCollider, true, 0.01f, false);
			localPosition.y = 0f;
			Vector3 localScale = CpUI_TrayUserInfo.m_This.m_usQuickBtn.transform.localScale;
			CpUI_TrayUserInfo.m_This.m_usQuickBtn.transform.localScale = new Vector3(localScale.x, -Mathf.Abs(localScale.y), localScale.z);
		}
		else
		{
			// Collapsed: the blocker fades to 0 and is deactivated, the menu is parked at y 720
			// and the arrow's scale is positive. This is the same end state ToggleQuickMenu
			// reaches when closing.
			CpTweenCmd.Alpha(CpUI_TrayUserInfo.m_This.m_goBGCollider, 0.01f, 0f, 0f, UITweener.Method.Linear, UITweener.Style.Once, false);
			CpTweenCmd.Active(CpUI_TrayUserInfo.m_This.gameObject, CpUI_TrayUserInfo.m_This.m_goBGCollider, false, 0.01f, false);
			localPosition.y = 720f;
			Vector3 localScale = CpUI_TrayUserInfo.m_This.m_usQuickBtn.transform.localScale;
			CpUI_TrayUserInfo.m_This.m_usQuickBtn.transform.localScale = new Vector3(localScale.x, Mathf.Abs(localScale.y), localScale.z);
		}
		CpUI_TrayUserInfo.m_This.m_goQuickMenu.transform.localPosition = localPosition;
		CpUI_TrayUserInfo.m_This.UpdateUI_QuickMenu();
	}

	/// <summary>
	/// Writes "friends/max" into the quick menu (12 friends with byFriendMax 30 gives "12/30") and
	/// then refreshes the badges. When the label reference is missing, it opens a developer message
	/// box and stops, so the badges are not refreshed.
	/// </summary>
	public void UpdateUI_QuickMenu()
	{
		if (this.m_ulFriendsCount == null)
		{
			MsgBox.Open(eMsgBoxType.Dev, " (UpdateUI_QuickMenu)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
			return;
		}
		Utility.SetTextWithFont(this.m_ulFriendsCount, string.Format("{0}/{1}", User.FriendList.Count.ToString(), User.data.byFriendMax.ToString()));
		this.UpdateUI_Alram();
	}

	/// <summary>
	/// Fills the localized labels: first the fixed menu and currency titles, then the screen title,
	/// chosen from m_State and for some states from another screen's own state. The title is reset
	/// to a 34×34 scale each time because Labyrinth and TrialTower stretch it to 34×36.
	/// </summary>
	public void UpdateUI_KW()
	{
		this.m_ulUIName.transform.localScale = new Vector3(34f, 34f, 1f);
		Utility.SetTextWithFont(this.m_ulMenuHero, KW.Get("STR_TITLE_23"));
		Utility.SetTextWithFont(this.m_ulMenuItem, KW.Get("STR_MENU_UNIT"));
		Utility.SetTextWithFont(this.m_ulMenuQuest, KW.Get("STR_MENU_36_2"));
		Utility.SetTextWithFont(this.m_ulMenuFriend, KW.Get("STR_MENU_FRIEND"));
		Utility.SetTextWithFont(this.m_ulMenuMail, KW.Get("STR_MENU_POST"));
		Utility.SetTextWithFont(this.m_ulMenuBook, KW.Get("STR_BOOK01"));
		Utility.SetTextWithFont(this.m_ulTitleName_Gold, KW.Get("STR_GOLD"));
		Utility.SetTextWithFont(this.m_ulTitleName_HCoin, KW.Get("HT_FRIEND_7_1"));
		Utility.SetTextWithFont(this.m_ulTitleName_Gem, KW.Get("STR_GEM"));
		Utility.SetTextWithFont(this.m_ulTitleName_GP, KW.Get("STR_GP"));
		switch (CpUI_TrayUserInfo.m_State)
		{
		// Lobby and every state without its own case land here. The title becomes the return text,
		// and the lobby-only widgets (connect reward, period package, attendance icons) are
		// filled.
		case eUI.Lobby:
		default:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_RETURN"));
			Utility.SetTextWithFont(this.m_ulConnectReward, KW.Get("STR_CONNECT_REWARD_00"));
			Utility.SetTextWithFont(this.m_ulLvPackage, KW.Get("STR_BUTTON_BUY_01"));
			Utility.SetTextWithFont(this.m_ulStore, KW.Get("STR_BUTTON_GACHA_01"));
			// At 5 or more connect rewards, the remaining-time label shows the finished text.
			// Otherwise it starts at 60 minutes until UpdateUI_ConnectReward writes the real
			// remainder.
			if (User.data.nConnectRewardCnt >= 5)
			{
				Utility.SetTextWithFont(CpUI_TrayUserInfo.m_This.m_ulRemainTime, KW.Get("STR_CONNECT_REWARD_06"));
			}
			else
			{
				Utility.SetTextWithFont(CpUI_TrayUserInfo.m_This.m_ulRemainTime, string.Format(KW.Get("STR_MINUTE"), 60));
			}
			{
				bool flag = false;
				TimeSpan timeSpan;
				// Counts down to the later of the two end times in aPeriodTime[0] and
				// aPeriodTime[7]; a tie picks index 0. Both DateTimes share the same 1970 base
				// with a 9-hour offset, so the offset cancels and the span is simply the end time
				// minus Party.m_CurServerTime, in seconds.
				if (User.data.aPeriodTime[0] >= User.data.aPeriodTime[7])
				{
					timeSpan = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds((double)User.data.aPeriodTime[0]) - new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds((double)Party.m_CurServerTime);
					flag = true;
				}
				else
				{
					timeSpan = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds((double)User.data.aPeriodTime[7]) - new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds((double)Party.m_CurServerTime);
					flag = false;
				}
				// Days > 1 needs at least two whole days. A span of 2 days 5 hours shows "2",
				// while 1 day 23 hours or a negative span shows "BUY" with the plain package
				// sprite. The premium sprite appears only when index 7 is the later end and more
				// than one day remains.
				if (timeSpan.Days > 1)
				{
					Utility.SetTextWithFont(this.m_ulPeriodDay, timeSpan.Days.ToString(), true, true);
					if (flag)
					{
						this.m_usPeriod.spriteName = "Btn_Lobby_package";
					}
					else
					{
						this.m_usPeriod.spriteName = "Btn_Lobby_premiumpackage";
					}
				}
				else
				{
					Utility.SetTextWithFont(this.m_ulPeriodDay, "BUY", true, true);
					this.m_usPeriod.spriteName = "Btn_Lobby_package";
				}
				// Counts 1 through 7 show the attendance icon, read from table id count + 29
				// (count 3 reads row 32). A count outside 1..7 hides the icon. When the table has
				// no row, the icon's active state is left as it was.
				int i = (int)User.data.byNewAttendanceCnt;
				if (i >= 1 && i < 8)
				{
					CAttendanceData attendanceData = AttendanceTbl.GetData((int)(User.data.byNewAttendanceCnt + 28 + 1));
					if (attendanceData != null)
					{
						this.m_goNewAt.SetActive(true);
						if (attendanceData.rewardType == eRewardType.Unit)
						{
							// Unit rewards load their icon from the unit icon bundle; every other
							// reward type uses the item bundle.
							CpTweenCmd.Texture(this.m_utNewAt.gameObject, "UITexture_Icon_Unit", attendanceData.Icon, 0f, false, eShader.Alpha);
						}
						else
						{
							CpTweenCmd.Texture(this.m_utNewAt.gameObject, "UITexture_Icon_Item", attendanceData.Icon, 0f, false, eShader.Alpha);
						}
					}
				}
				else
				{
					this.m_goNewAt.SetActive(false);
				}
				int j = (int)User.data.byComeBackAttendanceCnt;
				if (j >= 1 && j < 8)
				{
					// Same rule for the comeback attendance, with id count + 37 (count 1 reads row
					// 38).
					CAttendanceData attendanceData2 = AttendanceTbl.GetData((int)(User.data.byComeBackAttendanceCnt + 36 + 1));
					if (attendanceData2 != null)
					{
						this.m_goComeBackAt.SetActive(true);
						if (attendanceData2.rewardType == eRewardType.Unit)
						{
							CpTweenCmd.Texture(this.m_utComeBackAt.gameObject, "UITexture_Icon_Unit", attendanceData2.Icon, 0f, false, eShader.Alpha);
						}
						else
						{
							CpTweenCmd.Texture(this.m_utComeBackAt.gameObject, "UITexture_Icon_Item", attendanceData2.Icon, 0f, false, eShader.Alpha);
						}
					}
				}
				else
				{
					this.m_goComeBackAt.SetActive(false);
				}
				// Event attendance only toggles visibility for counts 1..7; no icon is loaded.
				int k = (int)User.data.byEventAttendanceCnt;
				if (k >= 1 && k < 8)
				{
					this.m_goEventAt.SetActive(true);
				}
				else
				{
					this.m_goEventAt.SetActive(false);
				}
				break;
			}
		// BattleInfo titles follow CpUI_BattleInfo's sub-screen. The raid, real-time raid and
		// endless dungeon groups each get their own title, and the kingdom-war and
		// guild-raid-member group shares one. Anything else uses the raid title.
		case eUI.BattleInfo:
			switch (CpUI_BattleInfo.m_UIState)
			{
			case CpUI_BattleInfo.eUIState.Raid_Rank_Friend:
			case CpUI_BattleInfo.eUIState.Raid_Rank_Total:
			case CpUI_BattleInfo.eUIState.Raid_Reward:
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_05"));
				break;
			case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
			case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:
			case CpUI_BattleInfo.eUIState.Real_Raid_Reward:
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_RAID_SELECT03"));
				break;
			case CpUI_BattleInfo.eUIState.EndlessDungeon_Rank_Friend:
			case CpUI_BattleInfo.eUIState.EndlessDungeon_Rank_Total:
			case CpUI_BattleInfo.eUIState.EndlessDungeon_Reward:
			case CpUI_BattleInfo.eUIState.EndlessDungeon_StageInfo:
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_04"));
				break;
			case CpUI_BattleInfo.eUIState.KingdomWar_Rank_Total:
			case CpUI_BattleInfo.eUIState.KingdomWar_Reward:
			case CpUI_BattleInfo.eUIState.KingdomWar_Help:
			case CpUI_BattleInfo.eUIState.Guild_Raid_Member:
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_MESSAGE_34"));
				break;
			default:
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_05"));
				break;
			}
			break;
		case eUI.World:
			// World shows the current area's name in the language indexed by Main.m_eLanguage.
			// ChangeAreaName rewrites the same label when the area changes.
			Utility.SetTextWithFont(CpUI_TrayUserInfo.m_This.m_ulUIName, User.CurArea.tbl.Name[(int)Main.m_eLanguage]);
			break;
		case eUI.UnitEvolution:
			if (UnitEvolution.m_eUnit == eUnitDataType.Pet)
			{
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_PET16"));
			}
			else
			{
				switch (CpUI_UnitEvolution.UIState)
				{
				case CpUI_UnitEvolution.eState.Awaken_BaseUnit:
				case CpUI_UnitEvolution.eState.Awaken_Material:
				case CpUI_UnitEvolution.eState.Awaken_Result:
				case CpUI_UnitEvolution.eState.Awaken_Default:
					Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_AROUSAL00"));
					break;
				default:
					Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_11"));
					break;
				}
			}
			break;
		case eUI.UnitEnchant:
			if (UnitEvolution.m_eUnit == eUnitDataType.Pet)
			{
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_PET16"));
			}
			else
			{
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_ENHANCE00"));
			}
			break;
		case eUI.UnitUpgrade:
			if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
			{
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_PET02"));
			}
			else
			{
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_12"));
			}
			break;
		case eUI.UnitProfile:
			// A missing unit or missing table row falls back to the generic unit title; pets get
			// the pet title.
			if (UnitProfile.m_UnitInfo == null || UnitProfile.m_UnitInfo.tbl == null)
			{
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_30"));
			}
			else if (UnitProfile.m_UnitInfo.tbl != null)
			{
				if (UnitProfile.m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
				{
					Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_PET00"));
				}
				else
				{
					Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_30"));
				}
			}
			break;
		case eUI.Inven_Item:
			// The inventory sub-state is the subState passed to Show, cast to
			// InvenItem.eUISubState. Only Sell_Item changes the title.
			if ((InvenItem.eUISubState)CpUI_TrayUserInfo.m_nSubState == InvenItem.eUISubState.Sell_Item)
			{
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_16"));
			}
			else
			{
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_02"));
			}
			break;
		case eUI.Party:
			switch (CpUI_PartyEx.UIState)
			{
			case CpUI_PartyEx.eState.SelectLeader:
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_MENU_LEADER"));
				break;
			case CpUI_PartyEx.eState.SelectFriend:
			case CpUI_PartyEx.eState.EnterWanted:
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_27"));
				break;
			case CpUI_PartyEx.eState.HeroManagement:
			case CpUI_PartyEx.eState.EnterRaid:
			case CpUI_PartyEx.eState.EnterHallOfHeroes:
			case CpUI_PartyEx.eState.EnterEndlessDungeon:
			case CpUI_PartyEx.eState.EnterBattleArena_Atk:
			case CpUI_PartyEx.eState.EditBattleArenaParty:
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_28"));
				break;
			case CpUI_PartyEx.eState.SellHero:
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_29"));
				break;
			case CpUI_PartyEx.eState.ExtractHero:
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_EXTRACTION_00"));
				break;
			default:
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_01"));
				break;
			}
			break;
		case eUI.Guild:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_GUILD07"));
			break;
		case eUI.GuildManager:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_GUILD08"));
			break;
		case eUI.GuildStore:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_GUILDSTORE00"));
			break;
		case eUI.GuildSkill:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_GUILD44"));
			break;
		case eUI.GuildWar:
		case eUI.GuildWarInfo:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_GUILD71"));
			break;
		case eUI.GuildRaid:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_GUILD72"));
			break;
		case eUI.Store:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_03"));
			break;
		case eUI.UserProfile:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_25"));
			break;
		case eUI.Friend:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_17"));
			break;
		case eUI.Quest:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_18"));
			break;
		case eUI.GiftNote:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_MENU_POST"));
			break;
		case eUI.BattleRecord:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_26"));
			break;
		case eUI.BattleArena:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_07"));
			break;
		case eUI.Wanted:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_06"));
			break;
		case eUI.EndlessDungeon:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_04"));
			break;
		case eUI.Labyrinth:
			// Labyrinth and TrialTower stretch the title vertically to 34×36. The reset at the top
			// of this method undoes that for later states.
			this.m_ulUIName.transform.localScale = new Vector3(34f, 36f, 1f);
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_LABYRINTH00"));
			break;
		case eUI.TrialTower:
			this.m_ulUIName.transform.localScale = new Vector3(34f, 36f, 1f);
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TRIALTOWER01"));
			break;
		case eUI.EventDungeon:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_EVENTDG_TITEL00"));
			break;
		case eUI.DefenseDungeon:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_DefenseDungeon_00"));
			break;
		case eUI.Book:
		case eUI.CharBoard:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_BOOK01"));
			break;
		case eUI.UnitSuccession:
			if (UnitSuccession.m_eUnit == eUnitDataType.Pet)
			{
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_PET22"));
			}
			else
			{
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_SUCCESSION_08"));
			}
			break;
		case eUI.UnitTranscendence:
			if (UnitTranscendence.m_eUnit == eUnitDataType.Pet)
			{
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_PET09"));
			}
			else
			{
				Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TRANSCENDENCE_07"));
			}
			break;
		case eUI.RefreshStore:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_RESTORE00"));
			break;
		case eUI.VipInfo:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_NVIP01"));
			break;
		case eUI.SelectRaid:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_TITLE_05"));
			break;
		case eUI.RealTimeRaid:
		case eUI.RealRaidWating:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_RAID_SELECT03"));
			break;
		case eUI.SoulScroll:
			Utility.SetTextWithFont(this.m_ulUIName, KW.Get("STR_SOUL00"));
			break;
		}
	}

	/// <summary>
	/// The background frame is opaque only for Lobby, World, TrialTower, Guild, GuildStore and
	/// GuildSkill. The explicitly listed group and the default both end at alpha 0.
	/// </summary>
	public void UpdateUI_BGAlpha()
	{
		switch (CpUI_TrayUserInfo.m_State)
		{
		case eUI.Lobby:
		case eUI.World:
		case eUI.TrialTower:
		case eUI.Guild:
		case eUI.GuildStore:
		case eUI.GuildSkill:
			this.m_usBGFrame.alpha = 1f;
			break;
		case eUI.GuildWar:
		case eUI.GuildRaid:
		case eUI.GuildWarInfo:
		case eUI.DefenseDungeon:
		case eUI.CharBoard:
		case eUI.RefreshStore:
		case eUI.VipInfo:
		case eUI.SelectRaid:
		case eUI.RealTimeRaid:
		case eUI.Missioin:
		case eUI.SoulScroll:
		case eUI.RealRaidWating:
			this.m_usBGFrame.alpha = 0f;
			break;
		default:
			this.m_usBGFrame.alpha = 0f;
			break;
		}
	}

	/// <summary>
	/// Chooses which parts of the tray exist for m_State. Each case switches a long list of objects
	/// on or off explicitly, so little visibility carries over from the previous state. The reset
	/// call comes first and puts Gold, Gem and GP back at their base x positions, because some
	/// cases move them.
	/// </summary>
	public void UpdateUI_Layout()
	{
		this.UpdateUI_ResetLayout();
		switch (CpUI_TrayUserInfo.m_State)
		{
		case eUI.Lobby:
			this.m_Kingdom.gameObject.SetActive(false);
			this.m_MoneyRoot.SetActive(true);
			this.m_UserInfoRoot.SetActive(true);
			this.m_goMenu_ChattingOption.SetActive(true);
			// Lobby is the only layout that shows the user info block and opens the quick menu
			// expanded.
			CpUI_TrayUserInfo.ShowQuickMenu(true, true);
			this.m_goInfo.SetActive(false);
			this.m_goNotice.SetActive(true);
			this.m_goPeroid.SetActive(true);
			this.m_goOption.SetActive(true);
			this.m_goGuildAttend.SetActive(false);
			this.m_goGuildContribute.SetActive(false);
			if (CpUI_TrayUserInfo.m_bShowEventIcon)
			{
				this.m_goEvent.SetActive(true);
			}
			else
			{
				this.m_goEvent.SetActive(false);
			}
			this.m_goVipBtn.SetActive(true);
			{
				// Control table row 1 gates the event dungeon button. The button shows only when
				// the row exists and strEventDungeon is exactly "true".
				CControlData data = ControlTbl.GetData(1);
				if (data != null && data.strEventDungeon == "true")
				{
					this.m_goEventDungeon.SetActive(true);
				}
				else
				{
					this.m_goEventDungeon.SetActive(false);
				}
			}
			this.m_goAttendance.SetActive(true);
			this.m_goStore.SetActive(true);
			this.m_gamonEvent.SetActive(true);
			this.m_goConnectReward.SetActive(true);
			this.m_goMission.SetActive(true);
			// The level package button hides only when every quest in QuestInfo[11] and [12] that
			// has a table row is in byState 2. Entries without m_Tbl are skipped, and empty lists
			// count as done, which hides the button. A single quest not in state 2 in either list
			// keeps the button visible.
			bool flag = true;
			for (int i = 0; i < User.QuestInfo[11].Count; i++)
			{
				if (User.QuestInfo[11][i].m_Tbl != null)
				{
					if (User.QuestInfo[11][i].m_Data.byState != 2)
					{
						flag = false;
						break;
					}
				}
			}
			for (int j = 0; j < User.QuestInfo[12].Count; j++)
			{
				if (User.QuestInfo[12][j].m_Tbl != null)
				{
					if (User.QuestInfo[12][j].m_Data.byState != 2)
					{
						flag = false;
						break;
					}
				}
			}
			if (flag)
			{
				this.m_goLvPackage.SetActive(false);
			}
			else
			{
				this.m_goLvPackage.SetActive(true);
			}
			CpUI_TrayUserInfo.ShowGoogleMenu(false);
			this.m_goInfo_AP.SetActive(true);
			this.m_goInfo_Gem.SetActive(true);
			this.m_goInfo_Gold.SetActive(true);
			this.m_goInfo_SP.SetActive(true);
			this.m_goInfo_GP.SetActive(false);
			this.m_goInfo_HC.SetActive(false);
			this.m_goBook.SetActive(true);
			// The kingdom label gets text for the two named kingdoms; any other byKingdom value
			// hides it.
			switch ((eKingdom)User.data.byKingdom)
			{
			case eKingdom.Carnavan:
				Utility.SetTextWithFont(this.m_Kingdom, KW.Get("STR_KANABAN_1"));
				break;
			case eKingdom.Serdin:
				Utility.SetTextWithFont(this.m_Kingdom, KW.Get("STR_SERDIN_1"));
				break;
			default:
				this.m_Kingdom.gameObject.SetActive(false);
				break;
			}
			break;
		case eUI.BattleInfo:
		case eUI.World:
		case eUI.Inven_Item:
		case eUI.UnitUpgrade:
		case eUI.UnitSuccession:
		case eUI.UnitEvolution:
		case eUI.UnitEnchant:
		case eUI.UnitTranscendence:
		case eUI.UnitProfile:
		case eUI.Party:
		case eUI.Quest:
		case eUI.GiftNote:
		case eUI.BattleRecord:
		case eUI.BattleArena:
		case eUI.Wanted:
		case eUI.EndlessDungeon:
		case eUI.Labyrinth:
		case eUI.TrialTower:
		case eUI.EventDungeon:
		case eUI.DefenseDungeon:
		case eUI.VipInfo:
		case eUI.SelectRaid:
		case eUI.RealTimeRaid:
		case eUI.SoulScroll:
		case eUI.RealRaidWating:
			// Content screens get the currency row with AP, SP, gold and gem, a collapsed quick
			// menu, m_goInfo shown, and none of the lobby promotion buttons.
			this.m_Kingdom.gameObject.SetActive(false);
			this.m_MoneyRoot.SetActive(true);
			this.m_UserInfoRoot.SetActive(false);
			this.m_goMenu_ChattingOption.SetActive(false);
			CpUI_TrayUserInfo.ShowQuickMenu(true, false);
			this.m_goInfo.SetActive(true);
			this.m_goNotice.SetActive(true);
			this.m_goPeroid.SetActive(true);
			this.m_goOption.SetActive(true);
			this.m_goGuildAttend.SetActive(false);
			this.m_goGuildContribute.SetActive(false);
			CpUI_TrayUserInfo.ShowGoogleMenu(false);
			this.m_goEvent.SetActive(false);
			this.m_goStore.SetActive(false);
			this.m_gamonEvent.SetActive(false);
			this.m_goConnectReward.SetActive(false);
			this.m_goLvPackage.SetActive(false);
			this.m_goEventDungeon.SetActive(false);
			this.m_goAttendance.SetActive(false);
			this.m_goMission.SetActive(false);
			this.m_goVipBtn.SetActive(false);
			this.m_goInfo_AP.SetActive(true);
			this.m_goInfo_Gem.SetActive(true);
			this.m_goInfo_Gold.SetActive(true);
			this.m_goInfo_SP.SetActive(true);
			this.m_goInfo_GP.SetActive(false);
			this.m_goInfo_HC.SetActive(false);
			break;
		case eUI.UserProfile:
		case eUI.Friend:
			// Same as the content screens but without the currency row. ToggleQuickMenu shows that
			// row only while the menu is open.
			this.m_Kingdom.gameObject.SetActive(false);
			this.m_MoneyRoot.SetActive(false);
			this.m_UserInfoRoot.SetActive(false);
			this.m_goMenu_ChattingOption.SetActive(false);
			CpUI_TrayUserInfo.ShowQuickMenu(true, false);
			this.m_goInfo.SetActive(true);
			CpUI_TrayUserInfo.ShowGoogleMenu(false);
			this.m_goStore.SetActive(false);
			this.m_gamonEvent.SetActive(false);
			this.m_goConnectReward.SetActive(false);
			this.m_goLvPackage.SetActive(false);
			this.m_goEvent.SetActive(false);
			this.m_goEventDungeon.SetActive(false);
			this.m_goAttendance.SetActive(false);
			this.m_goMission.SetActive(false);
			this.m_goVipBtn.SetActive(false);
			this.m_goNotice.SetActive(true);
			this.m_goPeroid.SetActive(true);
			this.m_goOption.SetActive(true);
			this.m_goGuildAttend.SetActive(false);
			this.m_goGuildContribute.SetActive(false);
			this.m_goInfo_AP.SetActive(true);
			this.m_goInfo_Gem.SetActive(true);
			this.m_goInfo_Gold.SetActive(true);
			this.m_goInfo_SP.SetActive(true);
			this.m_goInfo_GP.SetActive(false);
			this.m_goInfo_HC.SetActive(false);
			break;
		case eUI.Guild:
			this.m_Kingdom.gameObject.SetActive(false);
			this.m_MoneyRoot.SetActive(true);
			this.m_UserInfoRoot.SetActive(false);
			CpUI_TrayUserInfo.ShowQuickMenu(true, false);
			this.m_goInfo.SetActive(true);
			// Guild sub-state 4 swaps the notice, period and option buttons for chatting, guild
			// attendance and contribution buttons; other sub-states keep the standard buttons.
			// Guild screens show GP instead of AP and SP.
			if (CpUI_TrayUserInfo.m_nSubState == 4)
			{
				this.m_goMenu_ChattingOption.SetActive(true);
				this.m_goNotice.SetActive(false);
				this.m_goPeroid.SetActive(false);
				this.m_goOption.SetActive(false);
				this.m_goGuildAttend.SetActive(true);
				this.m_goGuildContribute.SetActive(true);
			}
			else
			{
				this.m_goMenu_ChattingOption.SetActive(false);
				this.m_goNotice.SetActive(true);
				this.m_goPeroid.SetActive(true);
				this.m_goOption.SetActive(true);
				this.m_goGuildAttend.SetActive(false);
				this.m_goGuildContribute.SetActive(false);
			}
			CpUI_TrayUserInfo.ShowGoogleMenu(false);
			this.m_goEvent.SetActive(false);
			this.m_goStore.SetActive(false);
			this.m_gamonEvent.SetActive(false);
			this.m_goConnectReward.SetActive(false);
			this.m_goLvPackage.SetActive(false);
			this.m_goEventDungeon.SetActive(false);
			this.m_goAttendance.SetActive(false);
			this.m_goMission.SetActive(false);
			this.m_goVipBtn.SetActive(false);
			this.m_goInfo_AP.SetActive(false);
			this.m_goInfo_Gem.SetActive(true);
			this.m_goInfo_Gold.SetActive(true);
			this.m_goInfo_SP.SetActive(false);
			this.m_goInfo_GP.SetActive(true);
			this.m_goInfo_HC.SetActive(false);
			this.m_goBook.SetActive(false);
			break;
		case eUI.GuildManager:
		case eUI.GuildStore:
		case eUI.GuildSkill:
		case eUI.GuildWar:
		case eUI.GuildRaid:
		case eUI.GuildWarInfo:
			this.m_Kingdom.gameObject.SetActive(false);
			this.m_MoneyRoot.SetActive(true);
			this.m_UserInfoRoot.SetActive(false);
			this.m_goMenu_ChattingOption.SetActive(false);
			CpUI_TrayUserInfo.ShowQuickMenu(true, false);
			this.m_goInfo.SetActive(true);
			CpUI_TrayUserInfo.ShowGoogleMenu(false);
			this.m_goStore.SetActive(false);
			this.m_gamonEvent.SetActive(false);
			this.m_goConnectReward.SetActive(false);
			this.m_goLvPackage.SetActive(false);
			this.m_goEvent.SetActive(false);
			this.m_goEventDungeon.SetActive(false);
			this.m_goAttendance.SetActive(false);
			this.m_goMission.SetActive(false);
			this.m_goVipBtn.SetActive(false);
			this.m_goNotice.SetActive(true);
			this.m_goPeroid.SetActive(true);
			this.m_goOption.SetActive(true);
			this.m_goGuildAttend.SetActive(false);
			this.m_goGuildContribute.SetActive(false);
			this.m_goInfo_AP.SetActive(false);
			this.m_goInfo_Gem.SetActive(true);
			this.m_goInfo_Gold.SetActive(true);
			this.m_goInfo_SP.SetActive(false);
			this.m_goInfo_GP.SetActive(true);
			this.m_goInfo_HC.SetActive(false);
			break;
		case eUI.Store:
		case eUI.Book:
		case eUI.CharBoard:
			this.m_Kingdom.gameObject.SetActive(false);
			this.m_MoneyRoot.SetActive(true);
			this.m_UserInfoRoot.SetActive(false);
			this.m_goMenu_ChattingOption.SetActive(false);
			CpUI_TrayUserInfo.ShowQuickMenu(true, false);
			this.m_goInfo.SetActive(true);
			CpUI_TrayUserInfo.ShowGoogleMenu(false);
			this.m_goStore.SetActive(false);
			this.m_gamonEvent.SetActive(false);
			this.m_goConnectReward.SetActive(false);
			this.m_goLvPackage.SetActive(false);
			this.m_goEvent.SetActive(false);
			this.m_goEventDungeon.SetActive(false);
			this.m_goAttendance.SetActive(false);
			this.m_goMission.SetActive(false);
			this.m_goVipBtn.SetActive(false);
			this.m_goNotice.SetActive(true);
			this.m_goPeroid.SetActive(true);
			this.m_goOption.SetActive(true);
			this.m_goGuildAttend.SetActive(false);
			this.m_goGuildContribute.SetActive(false);
			this.m_goInfo_AP.SetActive(false);
			this.m_goInfo_Gem.SetActive(true);
			this.m_goInfo_Gold.SetActive(true);
			this.m_goInfo_SP.SetActive(false);
			this.m_goInfo_GP.SetActive(false);
			this.m_goInfo_HC.SetActive(true);
			{
				// Store, Book and CharBoard show H-coin instead of AP and SP, and shift gold and
				// gem 163 units left from the reset base: gold 219.8 becomes 56.8 and gem 410.4
				// becomes 247.4. Without the reset in UpdateUI_ResetLayout, a second call would
				// move them again.
				Vector3 localPosition = this.m_goInfo_Gold.transform.localPosition;
				this.m_goInfo_Gold.transform.localPosition = new Vector3(localPosition.x - 163f, localPosition.y, localPosition.z);
				localPosition = this.m_goInfo_Gem.transform.localPosition;
				this.m_goInfo_Gem.transform.localPosition = new Vector3(localPosition.x - 163f, localPosition.y, localPosition.z);
			}
			break;
		case eUI.RefreshStore:
			this.m_Kingdom.gameObject.SetActive(false);
			this.m_MoneyRoot.SetActive(true);
			this.m_UserInfoRoot.SetActive(false);
			this.m_goMenu_ChattingOption.SetActive(false);
			CpUI_TrayUserInfo.ShowQuickMenu(true, false);
			this.m_goInfo.SetActive(true);
			CpUI_TrayUserInfo.ShowGoogleMenu(false);
			this.m_goStore.SetActive(false);
			this.m_gamonEvent.SetActive(false);
			this.m_goConnectReward.SetActive(false);
			this.m_goLvPackage.SetActive(false);
			this.m_goEvent.SetActive(false);
			this.m_goEventDungeon.SetActive(false);
			this.m_goAttendance.SetActive(false);
			this.m_goMission.SetActive(false);
			this.m_goVipBtn.SetActive(false);
			this.m_goNotice.SetActive(true);
			this.m_goPeroid.SetActive(true);
			this.m_goOption.SetActive(true);
			this.m_goGuildAttend.SetActive(false);
			this.m_goGuildContribute.SetActive(false);
			this.m_goInfo_AP.SetActive(false);
			this.m_goInfo_Gem.SetActive(true);
			this.m_goInfo_Gold.SetActive(true);
			this.m_goInfo_SP.SetActive(false);
			this.m_goInfo_GP.SetActive(true);
			this.m_goInfo_HC.SetActive(true);
			{
				// RefreshStore shows gold, gem, GP and H-coin, and places three of them at
				// absolute x values (gold 50, GP -195, gem 246). GP takes gold's y and z.
				Vector3 localPosition = this.m_goInfo_Gold.transform.localPosition;
				this.m_goInfo_Gold.transform.localPosition = new Vector3(50f, localPosition.y, localPosition.z);
				this.m_goInfo_GP.transform.localPosition = new Vector3(-195f, localPosition.y, localPosition.z);
				localPosition = this.m_goInfo_Gem.transform.localPosition;
				this.m_goInfo_Gem.transform.localPosition = new Vector3(246f, localPosition.y, localPosition.z);
			}
			break;
		default:
			// Unlisted states hide and destroy the tray; Show then finds m_This null and returns
			// null.
			CpUI_TrayUserInfo.Show(false, 0, 0, false);
			CpUI_TrayUserInfo.ShowQuickMenu(false, false);
			break;
		}
	}

	/// <summary>
	/// Restores the base x of gold (219.8), gem (410.4) and GP (-22), keeping y and z, so every
	/// per-state shift in UpdateUI_Layout starts from the same place.
	/// </summary>
	public void UpdateUI_ResetLayout()
	{
		Vector3 localPosition = this.m_goInfo_Gold.transform.localPosition;
		this.m_goInfo_Gold.transform.localPosition = new Vector3(219.8f, localPosition.y, localPosition.z);
		localPosition = this.m_goInfo_Gem.transform.localPosition;
		this.m_goInfo_Gem.transform.localPosition = new Vector3(410.4f, localPosition.y, localPosition.z);
		localPosition = this.m_goInfo_GP.transform.localPosition;
		this.m_goInfo_GP.transform.localPosition = new Vector3(-22f, localPosition.y, localPosition.z);
	}

	/// <summary>
	/// Refreshes all dynamic text: titles through UpdateUI_KW, then name, arena grade, level,
	/// experience, SP and AP counters, currencies, VIP and badges. Each label is null-checked, so a
	/// prefab missing some labels still refreshes the rest. The StringBuilders are cleared by
	/// setting Length to 0 and then reused.
	/// </summary>
	public void UpdateUI()
	{
		this.UpdateUI_KW();
		if (this.m_ulName != null)
		{
			this.sbName.Length = 0;
			this.sbName.AppendFormat("[FFF5C4]{0}", User.data.chName);
			Utility.SetTextWithFont(this.m_ulName, this.sbName.ToString(), true, true);
		}
		if (this.m_usGrade != null)
		{
			// The grade sprite comes from the arena class for the player's ranking. It is resized
			// to the sprite's pixel size only while the lobby screen is showing.
			eBA_Class arenaClass = BattleArena.GetArenaClass(User.BattleArenaData.nRanking);
			this.m_usGrade.spriteName = BattleArena.GetArenaClassSpriteName(arenaClass);
			if (CpUI_LobbyEx.IsShow())
			{
				this.m_usGrade.MakePixelPerfect();
			}
		}
		if (this.m_ulExp != null)
		{
			// Progress is measured within the current level using the next level's row. With
			// nPrevNeedTotalExp 1000, nNeedTotalExp 1500 and nExp 1200, the result is 200/500 =
			// 0.4, shown as "40%" (truncated) and as a fill of 0.4. With no row for level + 1, the
			// label and bar are left unchanged.
			CUserExpData data = UserExpTbl.GetData((int)(User.data.byLevel + 1));
			if (data != null)
			{
				int num = User.data.nExp - data.nPrevNeedTotalExp;
				int num2 = data.nNeedTotalExp - data.nPrevNeedTotalExp;
				float num3 = (float)num / (float)num2;
				this.sbExp.Length = 0;
				this.sbExp.AppendFormat("{0}%", (int)(num3 * 100f));
				Utility.SetTextWithFont(this.m_ulExp, this.sbExp.ToString(), true, true);
				if (this.m_usExp != null)
				{
					this.m_usExp.fillAmount = num3;
				}
			}
		}
		if (this.m_ulLv != null)
		{
			Utility.SetTextWithFont(this.m_ulLv, "LV." + User.data.byLevel, true, true);
		}
		if (this.m_ulSp != null)
		{
			this.sbSP.Length = 0;
			// A value above its maximum gets a color prefix so the overflow stands out: 120/100 is
			// tinted, 100/100 is not.
			if (User.data.nSp > User.data.nSpMax)
			{
				this.sbSP.AppendFormat("[62EAFA]{0}/{1}", User.data.nSp, User.data.nSpMax);
			}
			else
			{
				this.sbSP.AppendFormat("{0}/{1}", User.data.nSp, User.data.nSpMax);
			}
			Utility.SetTextWithFont(this.m_ulSp, this.sbSP.ToString(), true, true);
		}
		if (this.m_ulAp != null)
		{
			this.sbAP.Length = 0;
			if (User.data.nAp > User.data.nApMax)
			{
				this.sbAP.AppendFormat("[62EAFA]{0}/{1}", User.data.nAp, User.data.nApMax);
			}
			else
			{
				this.sbAP.AppendFormat("{0}/{1}", User.data.nAp, User.data.nApMax);
			}
			Utility.SetTextWithFont(this.m_ulAp, this.sbAP.ToString(), true, true);
		}
		if (this.m_ulMoney != null)
		{
			// From 10,000,000 up, gold is shown in thousands using integer division plus a "K"
			// suffix, so 12,345,678 becomes "12,345K". The "n0" format adds the current culture's
			// group separators.
			if (User.data.nMoney >= 10000000)
			{
				int num4 = User.data.nMoney;
				num4 /= 1000;
				this.sbMoney.Length = 0;
				this.sbMoney.AppendFormat("{0}", num4.ToString("n0"));
				Utility.SetTextWithFont(this.m_ulMoney, this.sbMoney.ToString() + "K", true, true);
			}
			else
			{
				this.sbMoney.Length = 0;
				this.sbMoney.AppendFormat("{0}", User.data.nMoney.ToString("n0"));
				Utility.SetTextWithFont(this.m_ulMoney, this.sbMoney.ToString(), true, true);
			}
		}
		if (this.m_ulHcoin != null)
		{
			this.sbHCoin.Length = 0;
			this.sbHCoin.AppendFormat("{0}", User.data.nHCoin.ToString("n0"));
			Utility.SetTextWithFont(this.m_ulHcoin, this.sbHCoin.ToString(), true, true);
		}
		if (this.m_ulGem != null)
		{
			this.sbGem.Length = 0;
			this.sbGem.AppendFormat("{0}", User.data.nGem.ToString("n0"));
			Utility.SetTextWithFont(this.m_ulGem, this.sbGem.ToString(), true, true);
		}
		if (this.m_ulGp != null)
		{
			this.sbGP.Length = 0;
			this.sbGP.AppendFormat("{0}", User.data.nGuildCoin.ToString("n0"));
			Utility.SetTextWithFont(this.m_ulGp, this.sbGP.ToString(), true, true);
		}
		CControlData data2 = ControlTbl.GetData(1);
		// The notice button is hidden when control row 1 exists and strWebview is not "true".
		// Because Show runs UpdateUI after UpdateUI_Layout, this overrides the layout's choice;
		// when the row is missing, the layout's setting stays.
		if (data2 != null && data2.strWebview != "true")
		{
			this.m_goNotice.SetActive(false);
		}
		if (this.m_ulVipInfo != null)
		{
			// The label shows nVipGrade minus one, so a stored grade of 3 appears as "2".
			int num5 = (int)(User.data.nVipGrade - 1);
			Utility.SetTextWithFont(this.m_ulVipInfo, num5.ToString(), true, true);
		}
		if (this.m_ulSoulScroll != null)
		{
			Utility.SetTextWithFont(this.m_ulSoulScroll, KW.Get("STR_SOUL00"));
		}
		this.UpdateUI_Alram();
	}

	/// <summary>
	/// Sets each "new" badge from NewAlram. The combined badge on the quick button appears only
	/// while the menu is collapsed, since the individual badges are visible when it is open.
	/// </summary>
	public void UpdateUI_Alram()
	{
		if (CpUI_TrayUserInfo.m_This == null)
		{
			return;
		}
		bool active = NewAlram.Get_AllUnitAlram();
		this.m_goNew_Hero.SetActive(active);
		active = NewAlram.Get_AllItemAlram();
		this.m_goNew_Item.SetActive(active);
		active = NewAlram.Get_AllNormalQuestAlram();
		this.m_goNew_NormalQuest.SetActive(active);
		active = NewAlram.Get_AllEventQuestAlram();
		this.m_goNew_EventQuest.SetActive(active);
		active = NewAlram.Get_MissionAlram();
		this.m_goNew_Mission.SetActive(active);
		active = NewAlram.Get_AllFriendAlram();
		this.m_goNew_Friend.SetActive(active);
		active = NewAlram.Get_AllMailAlram();
		this.m_goNew_Mail.SetActive(active);
		active = NewAlram.QuickSoulScroll;
		this.m_goNew_SoulScroll.SetActive(active);
		if (CpUI_TrayUserInfo.m_bShowQuickBtn)
		{
			this.m_goNew_All.SetActive(false);
		}
		else
		{
			active = NewAlram.Get_AllQuickAlram();
			this.m_goNew_All.SetActive(active);
		}
	}

	/// <summary>
	/// Relabels just the four currency titles with the same keys UpdateUI_KW uses, without touching
	/// the screen title or the layout.
	/// </summary>
	public void UpdateKeyWord()
	{
		Utility.SetTextWithFont(this.m_ulTitleName_Gold, KW.Get("STR_GOLD"), true, true);
		Utility.SetTextWithFont(this.m_ulTitleName_HCoin, KW.Get("HT_FRIEND_7_1"), true, true);
		Utility.SetTextWithFont(this.m_ulTitleName_Gem, KW.Get("STR_GEM"), true, true);
		Utility.SetTextWithFont(this.m_ulTitleName_GP, KW.Get("STR_GP"), true, true);
	}

	/// <summary>
	/// Static entry point for a full refresh of the live tray; does nothing when no tray exists.
	/// </summary>
	public static void UpdateUI_UserInfo()
	{
		if (CpUI_TrayUserInfo.m_This != null)
		{
			CpUI_TrayUserInfo.m_This.UpdateUI();
		}
	}

	/// <summary>
	/// Shows or hides the m_goGoogleParent container and resets its inner menu to collapsed.
	/// </summary>
	public static void ShowGoogleMenu(bool bShow)
	{
		if (CpUI_TrayUserInfo.m_This == null)
		{
			return;
		}
		CpUI_TrayUserInfo.m_This.m_goGoogleParent.SetActive(bShow);
		CpUI_TrayUserInfo.InitGoogleMenu();
	}

	/// <summary>
	/// Collapses m_goGoogleMenu by setting its x scale to 0.01 (keeping y and z), deactivates it,
	/// and clears m_bShowGoogleMenu so the next toggle opens it.
	/// </summary>
	public static void InitGoogleMenu()
	{
		if (CpUI_TrayUserInfo.m_This == null)
		{
			return;
		}
		Vector3 localScale = CpUI_TrayUserInfo.m_This.m_goGoogleMenu.transform.localScale;
		localScale.x = 0.01f;
		CpUI_TrayUserInfo.m_This.m_goGoogleMenu.transform.localScale = localScale;
		CpUI_TrayUserInfo.m_This.m_goGoogleMenu.SetActive(false);
		CpUI_TrayUserInfo.m_bShowGoogleMenu = false;
	}

	/// <summary>
	/// Flips m_bShowGoogleMenu and scales the menu horizontally to 1 or to 0.01 over 0.1 s. Its
	/// active state is set to the new flag after 0.08 s through CpTweenCmd.Active.
	/// </summary>
	public static void ToggleGoogleMenu()
	{
		if (CpUI_TrayUserInfo.m_This == null)
		{
			return;
		}
		CpUI_TrayUserInfo.m_bShowGoogleMenu = !CpUI_TrayUserInfo.m_bShowGoogleMenu;
		Vector3 localScale = CpUI_TrayUserInfo.m_This.m_goGoogleMenu.transform.localScale;
		if (CpUI_TrayUserInfo.m_bShowGoogleMenu)
		{
			CpTweenCmd.Scale(CpUI_TrayUserInfo.m_This.m_goGoogleMenu, 0.1f, new Vector3(1f, 1f, 1f), 0f, UITweener.Method.Linear, UITweener.Style.Once, false);
		}
		else
		{
			CpTweenCmd.Scale(CpUI_TrayUserInfo.m_This.m_goGoogleMenu, 0.1f, new Vector3(0.01f, 1f, 1f), 0f, UITweener.Method.Linear, UITweener.Style.Once, false);
		}
		CpTweenCmd.Active(CpUI_TrayUserInfo.m_This.gameObject, CpUI_TrayUserInfo.m_This.m_goGoogleMenu, CpUI_TrayUserInfo.m_bShowGoogleMenu, 0.08f, false);
	}

	/// <summary>
	/// Rewrites the title with the current area name, but only while the tray is up in the World
	/// state.
	/// </summary>
	public static void ChangeAreaName()
	{
		if (CpUI_TrayUserInfo.m_This == null || CpUI_TrayUserInfo.m_State != eUI.World)
		{
			return;
		}
		Utility.SetTextWithFont(CpUI_TrayUserInfo.m_This.m_ulUIName, User.CurArea.tbl.Name[(int)Main.m_eLanguage], true, true);
	}

	/// <summary>
	/// Per-frame poll that drives the lobby's connect-reward countdown. It runs only when the tray,
	/// both reward icons and the time label exist, m_tFlowTime is not -1, user info has arrived,
	/// and the state is Lobby.
	/// </summary>
	public void Update()
	{
		if (CpUI_TrayUserInfo.m_This == null)
		{
			return;
		}
		if (CpUI_TrayUserInfo.m_This.m_utOpenConnectReward == null || CpUI_TrayUserInfo.m_This.m_utCloseConnectReward == null || CpUI_TrayUserInfo.m_This.m_ulRemainTime == null)
		{
			return;
		}
		if (ConnectReward.m_tFlowTime == -1L)
		{
			return;
		}
		if (User.m_NetState != eNetState.UserInfoRecvComplete)
		{
			return;
		}
		if (CpUI_TrayUserInfo.m_State != eUI.Lobby)
		{
			return;
		}
		// Skips the work once the display is final: at 5 or more rewards with the closed icon
		// already showing, or when m_tFlowTime exceeds 3600 and the open icon is already showing.
		// Otherwise the countdown text is rebuilt every frame.
		if ((int)User.data.nConnectRewardCnt >= 5 && CpUI_TrayUserInfo.m_This.m_utCloseConnectReward.gameObject.activeSelf)
		{
			return;
		}
		if (ConnectReward.m_tFlowTime > 3600L && CpUI_TrayUserInfo.m_This.m_utOpenConnectReward.gameObject.activeSelf)
		{
			return;
		}
		CpUI_TrayUserInfo.UpdateUI_ConnectReward();
	}

	/// <summary>
	/// Shows either the minutes left until the next connect reward or the ready icon.
	/// </summary>
	public static void UpdateUI_ConnectReward()
	{
		if (CpUI_TrayUserInfo.m_This == null)
		{
			return;
		}
		if (ConnectReward.m_tFlowTime == -1L)
		{
			return;
		}
		string text = string.Empty;
		// At 5 or more rewards, the closed icon stays up with the finished text.
		if ((int)User.data.nConnectRewardCnt >= 5)
		{
			CpUI_TrayUserInfo.m_This.m_ulRemainTime.gameObject.SetActive(true);
			CpUI_TrayUserInfo.m_This.m_utCloseConnectReward.gameObject.SetActive(true);
			CpUI_TrayUserInfo.m_This.m_utOpenConnectReward.gameObject.SetActive(false);
			Utility.SetTextWithFont(CpUI_TrayUserInfo.m_This.m_ulRemainTime, KW.Get("STR_CONNECT_REWARD_06"));
		}
		else
		{
			// The next reward is due 3600 seconds after tLastConnectReward and is compared with
			// User.m_tCurServerTime. Both dates share the 1970 base plus 9 hours, so the offset
			// cancels.
			DateTime dateTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds((double)(User.data.tLastConnectReward + 3600L));
			DateTime dateTime2 = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds((double)User.m_tCurServerTime);
			TimeSpan timeSpan = dateTime - dateTime2;
			if (timeSpan >= TimeSpan.Zero)
			{
				// Whole minutes are truncated, and anything under one minute shows as 1. So 30 s
				// left shows 1, 300 s shows "5", and 754 s (12.57 min) shows "12". D1 and D2 only
				// set a minimum digit count.
				if (timeSpan.TotalMinutes < 1.0)
				{
					text = string.Format(KW.Get("STR_MINUTE"), 1);
				}
				else if (timeSpan.TotalMinutes >= 1.0 && timeSpan.TotalMinutes < 10.0)
				{
					text = string.Format(KW.Get("STR_MINUTE"), ((int)timeSpan.TotalMinutes).ToString("D1"));
				}
				else
				{
					text = string.Format(KW.Get("STR_MINUTE"), ((int)timeSpan.TotalMinutes).ToString("D2"));
				}
			}
			else
			{
				// A negative span means the reward is ready. The text and closed icon hide, the
				// open icon shows, and the method returns before writing any text.
				CpUI_TrayUserInfo.m_This.m_ulRemainTime.gameObject.SetActive(false);
				CpUI_TrayUserInfo.m_This.m_utCloseConnectReward.gameObject.SetActive(false);
				CpUI_TrayUserInfo.m_This.m_utOpenConnectReward.gameObject.SetActive(true);
				return;
			}
			// The icons are switched only when the closed icon is not already active, so the
			// per-frame calls mostly just rewrite the text.
			if (!CpUI_TrayUserInfo.m_This.m_utCloseConnectReward.gameObject.activeSelf)
			{
				CpUI_TrayUserInfo.m_This.m_ulRemainTime.gameObject.SetActive(true);
				CpUI_TrayUserInfo.m_This.m_utCloseConnectReward.gameObject.SetActive(true);
				CpUI_TrayUserInfo.m_This.m_utOpenConnectReward.gameObject.SetActive(false);
			}
			Utility.SetTextWithFont(CpUI_TrayUserInfo.m_This.m_ulRemainTime, text);
		}
	}

	/// <summary>
	/// Prefab cached by LoadRes and reused for each new copy.
	/// </summary>
	public static GameObject m_Res;

	/// <summary>
	/// The one live tray. Show sets and clears it, and the static helpers check it before doing
	/// anything.
	/// </summary>
	public static CpUI_TrayUserInfo m_This = null;

	/// <summary>
	/// Current screen, written by Show. It selects the layout, the title, the background alpha and
	/// how the blocker behaves.
	/// </summary>
	public static eUI m_State;

	/// <summary>
	/// Secondary state passed to Show. The Guild layout reads it (value 4), and the inventory title
	/// reads it (Sell_Item).
	/// </summary>
	public static int m_nSubState;

	public GameObject m_UserInfoRoot;

	public UISprite m_usExp;

	public UILabel m_ulExp;

	public UILabel m_ulLv;

	public UILabel m_ulName;

	public UILabel m_Kingdom;

	public GameObject m_MoneyRoot;

	public UILabel m_ulSp;

	public UILabel m_ulAp;

	public UILabel m_ulMoney;

	public UILabel m_ulHcoin;

	public UILabel m_ulGem;

	public UILabel m_ulGp;

	public UILabel m_ulTitleName_Gold;

	public UILabel m_ulTitleName_HCoin;

	public UILabel m_ulTitleName_Gem;

	public UILabel m_ulTitleName_GP;

	public GameObject m_BoxCollider;

	public GameObject m_goInfo;

	public UISprite m_usBack;

	public UILabel m_ulUIName;

	public UISprite m_usBGFrame;

	public GameObject m_goStore;

	public UITexture m_utStore;

	public UILabel m_ulStore;

	public GameObject m_gamonEvent;

	public GameObject m_goInfo_AP;

	public GameObject m_goInfo_SP;

	public GameObject m_goInfo_Gem;

	public GameObject m_goInfo_GP;

	public GameObject m_goInfo_Gold;

	public GameObject m_goInfo_HC;

	public GameObject m_goMenu_ChattingOption;

	public GameObject m_goQuickMenu;

	public GameObject m_goQuickParent;

	public GameObject[] m_goQuickBtn = new GameObject[5];

	public GameObject m_goBGCollider;

	public GameObject m_goOption;

	public GameObject m_goPeroid;

	public GameObject m_goGuildAttend;

	public GameObject m_goGuildContribute;

	public GameObject m_goGoogleMenu;

	public GameObject m_goGoogleParent;

	public GameObject m_goEvent;

	public GameObject m_goNew_EventQuest;

	public GameObject m_goNew_Mission;

	public GameObject m_goNotice;

	public GameObject m_goEventDungeon;

	public GameObject m_goAttendance;

	public GameObject m_goMission;

	public GameObject m_goNewObj;

	public GameObject m_goNew_All;

	public GameObject m_goNew_Friend;

	public GameObject m_goNew_Hero;

	public GameObject m_goNew_Item;

	public GameObject m_goNew_Mail;

	public GameObject m_goNew_NormalQuest;

	public GameObject m_goNew_SoulScroll;

	public UILabel m_ulMenuHero;

	public UILabel m_ulMenuItem;

	public UILabel m_ulMenuQuest;

	public UILabel m_ulMenuFriend;

	public UILabel m_ulMenuMail;

	public UILabel m_ulMenuBook;

	public UISprite m_usGrade;

	public UISprite m_usQuickBG;

	public UISprite m_usQuickBtn;

	public UILabel m_ulFriendsCount;

	/// <summary>
	/// True while the quick menu is expanded. InitQuickMenu sets it, ToggleQuickMenu flips it, and
	/// UpdateUI_Alram reads it for the combined badge.
	/// </summary>
	private static bool m_bShowQuickBtn;

	/// <summary>
	/// Read only by the Lobby layout, to show or hide the event button.
	/// </summary>
	public static bool m_bShowEventIcon;

	/// <summary>
	/// Expanded flag for m_goGoogleMenu. InitGoogleMenu clears it and ToggleGoogleMenu flips it.
	/// </summary>
	public static bool m_bShowGoogleMenu;

	public UILabel m_ulPeriodDay;

	public UISprite m_usPeriod;

	public GameObject m_goNewAt;

	public GameObject m_goComeBackAt;

	public GameObject m_goEventAt;

	public UITexture m_utNewAt;

	public UITexture m_utComeBackAt;

	public GameObject m_goConnectReward;

	public UITexture m_utOpenConnectReward;

	public UITexture m_utCloseConnectReward;

	public UILabel m_ulConnectReward;

	public UILabel m_ulRemainTime;

	public GameObject m_goLvPackage;

	public UILabel m_ulLvPackage;

	public GameObject m_goVipBtn;

	public GameObject m_goVipInfo;

	public UILabel m_ulVipInfo;

	public GameObject m_goBook;

	public GameObject m_goSoulScroll;

	public UILabel m_ulSoulScroll;

	/// <summary>
	/// Reusable builders for the formatted labels in UpdateUI, one per label.
	/// </summary>
	private StringBuilder sbExp = new StringBuilder();

	private StringBuilder sbName = new StringBuilder();

	private StringBuilder sbSP = new StringBuilder();

	private StringBuilder sbAP = new StringBuilder();

	private StringBuilder sbMoney = new StringBuilder();

	private StringBuilder sbHCoin = new StringBuilder();

	private StringBuilder sbGem = new StringBuilder();

	private StringBuilder sbGP = new StringBuilder();
}
