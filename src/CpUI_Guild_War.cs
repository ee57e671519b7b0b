/*
 * Drives a guild-war window with three tabs (ranking, war log, reward table), built from guild and
 * user state held in static Guild and User data. Show creates or reuses a single instance, records
 * the tab, hooks UpdateUI_Slot as the list's per-row callback, then calls Update_UI and Update_Btn
 * to fill the header, tabs and list. The war-log tab asks for log data and leaves the list refresh
 * to RecvLogInfo. Update runs every frame to count down the ranking close time and, while
 * bTimeFlow is set, show the time elapsed since the war request.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using NETWORK.Protocol;

public class CpUI_Guild_War : MonoBehaviour
{
	/// <summary>
	/// Tab selector; its first three values index m_aTap and m_aTapText, and CNT is the value
	/// before any Show call.
	/// </summary>
	public enum eGuildWar
	{
		Rank,
		WarInfo,
		Reward,
		CNT,
	}

	/// <summary>
	/// The one open instance; Show creates it when it is null and returns it, and IsShow reports
	/// whether it is set.
	/// </summary>
	static CpUI_Guild_War m_This = null;

	/// <summary>
	/// Static, so the selected tab is shared with every caller and survives between Show calls.
	/// </summary>
	public static eGuildWar m_eGuildWar = eGuildWar.CNT;

	public UIDraggablePanel m_DragablePanel;
	public CpUIList m_CpUIList;

	/// <summary>
	/// Set by Update_Btn, true only in the Ask state; Update skips the war timer while it is false.
	/// </summary>
	public bool bTimeFlow;
	/// <summary>
	/// Seconds since the guild's war request time, recomputed each frame while bTimeFlow is set.
	/// </summary>
	private long m_tWarTime;
	/// <summary>
	/// Seconds left until the ranking period closes, recomputed each frame.
	/// </summary>
	private long m_tRankTime;

	#region UIBase
	public UILabel m_ulGuildName;

	public UILabel m_ulLV;
	public UILabel m_ulExpPercent;

	public UILabel m_ulGp;
	public UILabel m_ulSP;

	public UISprite m_usGauge;
	#endregion

	public UILabel m_ulGuildWarRankText;
	public UILabel m_ulGuildWarRank;
	public UILabel m_ulGuildWarRankPercent;

	public UILabel m_ulGuildWarPointText;
	public UILabel m_ulGuildWarPoint;

	public UILabel m_ulOldWarRankText;
	public UILabel m_ulOldWarRank;
	public UILabel m_ulOldWarRankPercent;

	public UILabel m_ulReward;
	public UISprite m_usReward;

	public UILabel m_ulGuildRankEndTime;
	public UILabel m_ulGuildWarEndTime;

	public UISprite m_usGuildWarbtn;
	public UILabel m_ulGuildWarbtn;
	public UILabel m_ulGuildWarRequestbtn;

	#region List
	/// <summary>
	/// Nine pooled row views; UpdateUI_Slot fills the view at the list index it is given and
	/// ignores indexes outside this array.
	/// </summary>
	public CpUI_Guild_War_Slot[] m_aGuildWarSlot = new CpUI_Guild_War_Slot[9];
	#endregion

	#region Tap
	public UISprite[] m_aTap = new UISprite[3];
	public UILabel[] m_aTapText = new UILabel[3];
	#endregion

	/// <summary>
	/// Returns whether the window instance exists.
	/// </summary>
	public static bool IsShow()
	{
		if (m_This == null)
		{
			return false;
		}
		else
		{
			return true;
		}
	}

	/// <summary>
	/// With bShow false, destroys any open instance and returns null; otherwise loads the prefab
	/// when needed and refreshes every part for the tab numbered nValue.
	/// </summary>
	public static CpUI_Guild_War Show( bool bShow , int nValue )
	{
		if( !bShow )
		{
			if( m_This == null )
			{
				return null;
			}
			// The zero passed here is the destroy delay.
			CpDestroy.Begin(m_This.gameObject , 0);
			return null;
		}

		if( m_This == null )
		{
			GameObject go = ResourceMgr.Instantiate("UI", "Guild_War", eLoadType.AssetBundle);
			// If the prefab has no CpUI_Guild_War component, the loaded object is left in place
			// and null is returned.
			m_This = go.GetComponent<CpUI_Guild_War>();
			if( m_This == null )
			{
				CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Store");
				return null;
			}
			// Parents the window under the clipping root at z -10 and unit scale before sizing it
			// to the screen.
			go.transform.parent = UIMgr.UIClipping.transform;
			go.transform.localPosition = new Vector3(0.0f, 0.0f, -10.0f);
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			UIMgr.AdjustUISize(go);
		}

		// Any int is cast as is; only 0 to 2 match a tab case in Update_UI and UpdateUI_Slot.
		m_eGuildWar = (CpUI_Guild_War.eGuildWar)nValue;

		// Assigned before Update_UI, which ends by refreshing the list.
		m_This.m_CpUIList.onUpdateList = m_This.UpdateUI_Slot;
		m_This.Update_UI();
		m_This.Update_Btn(Guild.m_Guild.byWarState);

		return m_This;
	}

	/// <summary>
	/// State values outside Normal, Ask and Fight leave the button and bTimeFlow unchanged.
	/// </summary>
	public void Update_Btn(byte byWarState)
	{
		switch (byWarState)
		{
			case (byte)Guild.eGuildWarState.Normal:
				m_usGuildWarbtn.spriteName = "Btn_RN02";
				// In the Normal and Fight states only the request label is shown, with a
				// state-specific text; in Ask only the other button label and the war timer are
				// shown.
				Utility.SetTextWithFont(m_ulGuildWarRequestbtn, KW.Get("STR_GUILDWAR05"), true, true);
				m_ulGuildWarRequestbtn.gameObject.SetActive(true);
				m_ulGuildWarbtn.gameObject.SetActive(false);
				m_ulGuildWarEndTime.gameObject.SetActive(false);
				bTimeFlow = false;
				break;
			case (byte)Guild.eGuildWarState.Ask:
				m_usGuildWarbtn.spriteName = "Btn_RN05";
				Utility.SetTextWithFont(m_ulGuildWarbtn, KW.Get("STR_GUILDWAR06"), true, true);
				m_ulGuildWarRequestbtn.gameObject.SetActive(false);
				m_ulGuildWarbtn.gameObject.SetActive(true);
				m_ulGuildWarEndTime.gameObject.SetActive(true);
				bTimeFlow = true;
				break;
			case (byte)Guild.eGuildWarState.Fight:
				m_usGuildWarbtn.spriteName = "Btn_RN02";
				Utility.SetTextWithFont(m_ulGuildWarRequestbtn, KW.Get("STR_GUILDWAR04"), true, true);
				m_ulGuildWarRequestbtn.gameObject.SetActive(true);
				m_ulGuildWarbtn.gameObject.SetActive(false);
				m_ulGuildWarEndTime.gameObject.SetActive(false);
				bTimeFlow = false;
				break;
		}
	}

	/// <summary>
	/// Sets the reward button's sprite from the member's reward state; the text is the same for
	/// both states.
	/// </summary>
	public void Update_RewardBtn(byte byReward)
	{
		// Server seconds are added to the Unix epoch shifted by nine hours, so the day and hour
		// checks below use that shifted clock.
		System.DateTime kDateTime = new System.DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tCurServerTime);

		// From Monday 00:00 to 00:29 in that clock, the state is forced to TAKE whatever the
		// server sent.
		if (kDateTime.DayOfWeek == System.DayOfWeek.Monday && kDateTime.Hour == 0 && kDateTime.Minute < 30)
		{
			byReward = (byte)e_REWARD_STATE.TAKE;
		}

		switch (byReward)
		{
			case (byte)e_REWARD_STATE.NONE:
				m_usReward.spriteName = "Btn_RN02";
				Utility.SetTextWithFont(m_ulReward, KW.Get("STR_ED_GETREWARD"), true, true);
				break;
			case (byte)e_REWARD_STATE.TAKE:
				m_usReward.spriteName = "Btn_RN05";
				Utility.SetTextWithFont(m_ulReward, KW.Get("STR_ED_GETREWARD"), true, true);
				break;
		}

		// With no previous ranking, the sprite is set to the TAKE look after the switch,
		// overriding a NONE result.
		if (Guild.m_MyGuildRankData.nOldRanking == 0)
		{
			m_usReward.spriteName = "Btn_RN05";
		}
	}

	/// <summary>
	/// Fills the guild header, experience gauge, current and previous rank, and tab look, then sets
	/// the list count for the selected tab and refreshes the list.
	/// </summary>
	public void Update_UI()
	{
		#region UIBase
		// Looks up the logged-in user by name in the member list; if no member matches, the reward
		// button keeps its last look.
		for (int i = 0; i < Guild.m_MemberList.Count; i++)
		{
			if (Guild.m_MemberList[i].szName == User.data.chName)
			{
				Update_RewardBtn(Guild.m_MemberList[i].byWarReward);
				break;
			}
		}

		Utility.SetTextWithFont(m_ulGuildName, Guild.m_Guild.szName, true, true);
		Utility.SetTextWithFont(m_ulLV, "LV." + Guild.m_Guild.nLv.ToString(), true, true);

		Utility.SetTextWithFont(m_ulGp, Guild.m_Guild.nPoint.ToString(), true, true);

		Utility.SetTextWithFont(m_ulSP, Guild.m_Guild.bySkillPoint.ToString(), true, true);

		// From level 30 the gauge shows 0% and is empty instead of reading the experience table.
		if (Guild.m_Guild.nLv >= 30)
		{
			Utility.SetTextWithFont(m_ulExpPercent, "0%", true, true);
			m_usGauge.fillAmount = 0.0f;
		}
		else
		{
			// If the table has no entry for the level, the percent label and gauge keep their
			// previous values.
			CGuildExpData kData = GuildExpTbl.GetData(Guild.m_Guild.nLv);
			if (kData != null)
			{
				int nNeedExp = kData.nGuildExp - kData.nPrevGuildExp;
				// Percent of progress inside the current level, e.g. prev 1000, next 3000, exp
				// 1500: need 2000, (1500 - 1000) / 20 = 25, so "25%" and fill 0.25; the cast
				// truncates toward zero.
				int nCurExp = (int)((Guild.m_Guild.nExp - kData.nPrevGuildExp) / (nNeedExp * 0.01f));

				// Values of 100 or more are capped at a full gauge.
				if (nCurExp >= 100)
				{
					Utility.SetTextWithFont(m_ulExpPercent, "100%", true, true);
					m_usGauge.fillAmount = 1.0f;
				}
				else
				{
					Utility.SetTextWithFont(m_ulExpPercent, nCurExp.ToString() + "%", true, true);
					m_usGauge.fillAmount = nCurExp * 0.01f;
				}
			}
		}
		#endregion

		Utility.SetTextWithFont(m_ulGuildWarRankText, KW.Get("STR_GUILDWAR00"), true, true);
		Utility.SetTextWithFont(m_ulGuildWarPointText, KW.Get("STR_GUILDWAR01"), true, true);
		Utility.SetTextWithFont(m_ulGuildWarPoint, string.Format(KW.Get("STR_MESSAGE_24"), Guild.m_MyGuildRankData.nPoint.ToString()), true, true);

		Utility.SetTextWithFont(m_ulOldWarRankText, KW.Get("STR_ED_PASSRECORD"), true, true);

		// A zero rank or zero total shows "-" and 100%, and also keeps the division below from
		// dividing by zero.
		if( Guild.m_MyGuildRankData.nLastRank == 0 || Guild.m_MyGuildRankData.nRanking == 0 )
		{
			Utility.SetTextWithFont(m_ulGuildWarRank, "-", true, true);
			Utility.SetTextWithFont(m_ulGuildWarRankPercent, "(100%)", true, true);
		}
		else
		{
			// Integer percentile of the rank, e.g. rank 3 of 40 gives 300 / 40 = 7, shown as
			// "(7%)".
			int nPercent = Guild.m_MyGuildRankData.nRanking * 100 / Guild.m_MyGuildRankData.nLastRank;
			Utility.SetTextWithFont(m_ulGuildWarRankPercent, "(" + nPercent.ToString() +"%)", true, true);
			Utility.SetTextWithFont(m_ulGuildWarRank, Guild.m_MyGuildRankData.nRanking.ToString(), true, true);
		}

		if( Guild.m_MyGuildRankData.nLastOldRank == 0 || Guild.m_MyGuildRankData.nOldRanking == 0 )
		{
			Utility.SetTextWithFont(m_ulOldWarRank, "-", true, true);
			Utility.SetTextWithFont(m_ulOldWarRankPercent, "(100%)", true, true);
		}
		else
		{
			// Same percentile for the previous period, e.g. rank 10 of 200 gives 5%.
			int nOldPercent = Guild.m_MyGuildRankData.nOldRanking * 100 / Guild.m_MyGuildRankData.nLastOldRank;
			Utility.SetTextWithFont(m_ulOldWarRankPercent, "(" + nOldPercent.ToString() + "%)", true, true);
			Utility.SetTextWithFont(m_ulOldWarRank, Guild.m_MyGuildRankData.nOldRanking.ToString(), true, true);
		}

		#region Tap
		// Each case lifts the chosen tab to depth 3 above the others at depth 1 and gives its text
		// a different bracketed prefix from the other two.
		switch (m_eGuildWar)
		{
			case eGuildWar.Rank:
				m_This.m_aTap[0].spriteName = "Btn_RN_Tab01_Enable";
				m_This.m_aTap[1].spriteName = "Btn_RN_Tab01_Disable";
				m_This.m_aTap[2].spriteName = "Btn_RN_Tab01_Disable";

				m_This.m_aTap[0].depth = 3;
				m_This.m_aTap[1].depth = 1;
				m_This.m_aTap[2].depth = 1;

				Utility.SetTextWithFont(m_This.m_aTapText[0], "[ffaa00]" + KW.Get("STR_GUILD74"), true, true);
				Utility.SetTextWithFont(m_This.m_aTapText[1], "[737b84]" + KW.Get("STR_GUILDWAR02"), true, true);
				Utility.SetTextWithFont(m_This.m_aTapText[2], "[737b84]" + KW.Get("STR_MESSAGE_44"), true, true);

				// Ranking rows come from the rank data list.
				m_CpUIList.m_nItemCnt = Guild.m_aGuildRankData.Count;
				break;
			case eGuildWar.WarInfo:
				m_This.m_aTap[0].spriteName = "Btn_RN_Tab01_Disable";
				m_This.m_aTap[1].spriteName = "Btn_RN_Tab01_Enable";
				m_This.m_aTap[2].spriteName = "Btn_RN_Tab01_Disable";

				m_This.m_aTap[0].depth = 1;
				m_This.m_aTap[1].depth = 3;
				m_This.m_aTap[2].depth = 1;

				Utility.SetTextWithFont(m_This.m_aTapText[0], "[737b84]" + KW.Get("STR_GUILD74"), true, true);
				Utility.SetTextWithFont(m_This.m_aTapText[1], "[ffaa00]" + KW.Get("STR_GUILDWAR02"), true, true);
				Utility.SetTextWithFont(m_This.m_aTapText[2], "[737b84]" + KW.Get("STR_MESSAGE_44"), true, true);

				// The count is set from the rank list here; RecvLogInfo later resets it to the log
				// count and does the refresh that this early return skips.
				m_CpUIList.m_nItemCnt = Guild.m_aGuildRankData.Count;
				Guild.SendGuild_WarLogData();
				return;
			case eGuildWar.Reward:
				m_This.m_aTap[0].spriteName = "Btn_RN_Tab01_Disable";
				m_This.m_aTap[1].spriteName = "Btn_RN_Tab01_Disable";
				m_This.m_aTap[2].spriteName = "Btn_RN_Tab01_Enable";

				m_This.m_aTap[0].depth = 1;
				m_This.m_aTap[1].depth = 1;
				m_This.m_aTap[2].depth = 3;

				Utility.SetTextWithFont(m_This.m_aTapText[0], "[737b84]" + KW.Get("STR_GUILD74"), true, true);
				Utility.SetTextWithFont(m_This.m_aTapText[1], "[737b84]" + KW.Get("STR_GUILDWAR02"), true, true);
				Utility.SetTextWithFont(m_This.m_aTapText[2], "[ffaa00]" + KW.Get("STR_MESSAGE_44"), true, true);

				// Reward rows come from the reward data list.
				m_CpUIList.m_nItemCnt = Guild.m_aGuildWarRewData.Count;
				break;
		}
		#endregion

		// Each tab change restarts the list from line index 1 and keeps the dragged panel inside
		// its bounds.
		m_CpUIList.m_nStartLineIdx = 1;
		m_CpUIList.Reposition();
		m_CpUIList.UpdateListAll();
		m_DragablePanel.RestrictWithinBounds(false);
	}

	/// <summary>
	/// Refreshes the list after war-log data arrives; the count changes only when the log tab is
	/// still selected, otherwise the current count is just redrawn.
	/// </summary>
	public void RecvLogInfo()
	{
		if (m_eGuildWar == eGuildWar.WarInfo)
		{
			m_CpUIList.m_nItemCnt = Guild.m_aGuildWarLogData.Count;
		}
		m_CpUIList.m_nStartLineIdx = 1;
		m_CpUIList.Reposition();
		m_CpUIList.UpdateListAll();
		m_DragablePanel.RestrictWithinBounds(false);
	}

	/// <summary>
	/// List callback that fills slot nListIdx with data row nDataIdx of the selected tab, hiding
	/// the slot when the data index is outside that tab's list.
	/// </summary>
	public void UpdateUI_Slot(int nListIdx, int nDataIdx)
	{
		if (nListIdx < 0 || nListIdx >= m_aGuildWarSlot.Length)
		{
			return;
		}

		switch( m_eGuildWar )
		{
			case eGuildWar.Rank:
				if(0 > nDataIdx || nDataIdx >= Guild.m_aGuildRankData.Count )
				{
					m_aGuildWarSlot[nListIdx].gameObject.SetActive( false );
					return;
				}
				break;
			case eGuildWar.WarInfo:
				if (0 > nDataIdx || nDataIdx >= Guild.m_aGuildWarLogData.Count)
				{
					m_aGuildWarSlot[nListIdx].gameObject.SetActive(false);
					return;
				}
				break;
			case eGuildWar.Reward:
				if (0 > nDataIdx || nDataIdx >= Guild.m_aGuildWarRewData.Count)
				{
					m_aGuildWarSlot[nListIdx].gameObject.SetActive(false);
					return;
				}
				break;
		}

		// Reached only with valid indexes, or with a tab value outside the three cases, which
		// leaves the slot active but unchanged.
		m_aGuildWarSlot[nListIdx].gameObject.SetActive( true );

		#region UpdaterUI
		switch (m_eGuildWar)
		{
			case eGuildWar.Rank:
				m_aGuildWarSlot[nListIdx].m_goRankInfo.SetActive(true);
				m_aGuildWarSlot[nListIdx].m_goReward.SetActive(false);

				m_aGuildWarSlot[nListIdx].m_ulWinLose.gameObject.SetActive(true);
				m_aGuildWarSlot[nListIdx].m_ulRank.gameObject.SetActive(false);
				m_aGuildWarSlot[nListIdx].m_ulWarPoint.gameObject.SetActive(true);
				m_aGuildWarSlot[nListIdx].m_ulWarPointText.gameObject.SetActive(true);

				Utility.SetTextWithFont(m_aGuildWarSlot[nListIdx].m_ulGuildName, Guild.m_aGuildRankData[nDataIdx].szGuildName, true, true);
				Utility.SetTextWithFont(m_aGuildWarSlot[nListIdx].m_ulLv, "LV"+Guild.m_aGuildRankData[nDataIdx].nLv.ToString(), true, true);

				Utility.SetTextWithFont(m_aGuildWarSlot[nListIdx].m_ulWarPointText, KW.Get("STR_RAID_00"), true, true);
				Utility.SetTextWithFont(m_aGuildWarSlot[nListIdx].m_ulWarPoint, Guild.m_aGuildRankData[nDataIdx].nPoint.ToString(), true, true);

				Utility.SetTextWithFont(m_aGuildWarSlot[nListIdx].m_ulBtnInfo, KW.Get("STR_FRIEND_31_18"), true, true);

				// Ranks 1 to 3 show a rank icon in place of the number label; any other rank shows
				// the number in the label.
				if (Guild.m_aGuildRankData[nDataIdx].nRanking == 1)
				{
					m_aGuildWarSlot[nListIdx].m_utRank.gameObject.SetActive(true);
					m_aGuildWarSlot[nListIdx].m_ulWinLose.gameObject.SetActive(false);
					CpTweenCmd.Texture(m_aGuildWarSlot[nListIdx].m_utRank.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward01", 0.0f, false, eShader.Alpha);
				}
				else if (Guild.m_aGuildRankData[nDataIdx].nRanking == 2)
				{
					m_aGuildWarSlot[nListIdx].m_utRank.gameObject.SetActive(true);
					m_aGuildWarSlot[nListIdx].m_ulWinLose.gameObject.SetActive(false);
					CpTweenCmd.Texture(m_aGuildWarSlot[nListIdx].m_utRank.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward02", 0.0f, false, eShader.Alpha);
				}
				else if (Guild.m_aGuildRankData[nDataIdx].nRanking == 3)
				{
					m_aGuildWarSlot[nListIdx].m_utRank.gameObject.SetActive(true);
					m_aGuildWarSlot[nListIdx].m_ulWinLose.gameObject.SetActive(false);
					CpTweenCmd.Texture(m_aGuildWarSlot[nListIdx].m_utRank.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward03", 0.0f, false, eShader.Alpha);
				}
				else
				{
					m_aGuildWarSlot[nListIdx].m_utRank.gameObject.SetActive(false);
					m_aGuildWarSlot[nListIdx].m_ulWinLose.gameObject.SetActive(true);

					Utility.SetTextWithFont(m_aGuildWarSlot[nListIdx].m_ulWinLose, "[FFFFFF]" + Guild.m_aGuildRankData[nDataIdx].nRanking.ToString(), true, true);
				}

				break;
			case eGuildWar.WarInfo:
				m_aGuildWarSlot[nListIdx].m_goRankInfo.SetActive(true);
				m_aGuildWarSlot[nListIdx].m_goReward.SetActive(false);

				m_aGuildWarSlot[nListIdx].m_ulWinLose.gameObject.SetActive(false);
				m_aGuildWarSlot[nListIdx].m_ulRank.gameObject.SetActive(false);
				m_aGuildWarSlot[nListIdx].m_ulWarPoint.gameObject.SetActive(false);
				m_aGuildWarSlot[nListIdx].m_ulWarPointText.gameObject.SetActive(false);

				Utility.SetTextWithFont(m_aGuildWarSlot[nListIdx].m_ulGuildName, Guild.m_aGuildWarLogData[nDataIdx].szGuildName, true, true);
				Utility.SetTextWithFont(m_aGuildWarSlot[nListIdx].m_ulLv, "LV" + Guild.m_aGuildWarLogData[nDataIdx].nLv.ToString(), true, true);

				Utility.SetTextWithFont(m_aGuildWarSlot[nListIdx].m_ulBtnInfo, KW.Get("STR_FRIEND_31_18"), true, true);

				m_aGuildWarSlot[nListIdx].m_utRank.gameObject.SetActive(false);
				m_aGuildWarSlot[nListIdx].m_ulRank.gameObject.SetActive(false);
				m_aGuildWarSlot[nListIdx].m_ulWinLose.gameObject.SetActive(true);
				// The result label is scaled to 40 and then resized to width 80.
				m_aGuildWarSlot[nListIdx].m_ulWinLose.gameObject.transform.localScale = new Vector3(40.0f, 40.0f, 1.0f);

				// Any result other than LOSE is shown as a victory.
				if (Guild.m_aGuildWarLogData[nDataIdx].byWinLose == (byte)e_GUILD_WAR_RESULT.LOSE)
				{
					Utility.SetTextWithFont(m_aGuildWarSlot[nListIdx].m_ulWinLose, "[aaaaaa]" + KW.Get("HT_BATTLE_5_4"), true, true);
				}
				else
				{
					Utility.SetTextWithFont(m_aGuildWarSlot[nListIdx].m_ulWinLose, "[ffa900]" + KW.Get("STR_BATTLEINFO_VICTORY"), true, true);
				}

				CpLabel.ResizeLabel_X(m_aGuildWarSlot[nListIdx].m_ulWinLose, 80);

				break;
			case eGuildWar.Reward:
				// Entries with index 1 to 3 get their own icon; all others share a fourth icon
				// with the entry's description on top.
				if (Guild.m_aGuildWarRewData[nDataIdx].nIdx == 1)
				{
					m_aGuildWarSlot[nListIdx].m_utRank.gameObject.SetActive(true);
					m_aGuildWarSlot[nListIdx].m_ulRank.gameObject.SetActive(false);
					CpTweenCmd.Texture(m_aGuildWarSlot[nListIdx].m_utRank.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward01", 0.0f, false, eShader.Alpha);
				}
				else if (Guild.m_aGuildWarRewData[nDataIdx].nIdx == 2)
				{
					m_aGuildWarSlot[nListIdx].m_utRank.gameObject.SetActive(true);
					m_aGuildWarSlot[nListIdx].m_ulRank.gameObject.SetActive(false);
					CpTweenCmd.Texture(m_aGuildWarSlot[nListIdx].m_utRank.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward02", 0.0f, false, eShader.Alpha);
				}
				else if (Guild.m_aGuildWarRewData[nDataIdx].nIdx == 3)
				{
					m_aGuildWarSlot[nListIdx].m_utRank.gameObject.SetActive(true);
					m_aGuildWarSlot[nListIdx].m_ulRank.gameObject.SetActive(false);
					CpTweenCmd.Texture(m_aGuildWarSlot[nListIdx].m_utRank.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward03", 0.0f, false, eShader.Alpha);
				}
				else
				{
					m_aGuildWarSlot[nListIdx].m_utRank.gameObject.SetActive(true);
					m_aGuildWarSlot[nListIdx].m_ulRank.gameObject.SetActive(true);
					CpTweenCmd.Texture(m_aGuildWarSlot[nListIdx].m_utRank.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward04", 0.0f, false, eShader.Alpha);
					Utility.SetTextWithFont(m_aGuildWarSlot[nListIdx].m_ulRank, Guild.m_aGuildWarRewData[nDataIdx].Descript, true, true);
				}

				m_aGuildWarSlot[nListIdx].m_ulWinLose.gameObject.SetActive(false);
				m_aGuildWarSlot[nListIdx].m_goRankInfo.SetActive(false);
				m_aGuildWarSlot[nListIdx].m_goReward.SetActive(true);

				// Each reward row shows up to three items; a negative type marks an unused entry
				// whose icon and label are hidden.
				for (int i = 0; i < 3; i++)
				{
					if (Guild.m_aGuildWarRewData[nDataIdx].aReward[i].nType < 0)
					{
						m_aGuildWarSlot[nListIdx].m_ItemSlot[i].gameObject.SetActive(false);
						m_aGuildWarSlot[nListIdx].m_ulItemSlot[i].gameObject.SetActive(false);
						continue;
					}

					CItem kItem = new CItem();
					kItem.m_Tbl = ItemTbl.GetData(Guild.m_aGuildWarRewData[nDataIdx].aReward[i].Code);

					m_aGuildWarSlot[nListIdx].m_ItemSlot[i].gameObject.SetActive(true);
					m_aGuildWarSlot[nListIdx].m_ulItemSlot[i].gameObject.SetActive(true);
					m_aGuildWarSlot[nListIdx].m_ItemSlot[i].UpdateMsgData(kItem, Guild.m_aGuildWarRewData[nDataIdx].aReward[i].nValue);
					// The label joins the item name in the current language, the count and a unit
					// word.
					Utility.SetTextWithFont(m_aGuildWarSlot[nListIdx].m_ulItemSlot[i], kItem.m_Tbl.aName[(int)Main.m_eLanguage] + Guild.m_aGuildWarRewData[nDataIdx].aReward[i].nValue.ToString() + KW.Get("STR_MSG_PIECE"), true, true);
					m_aGuildWarSlot[nListIdx].m_ItemSlot[i].m_Upgrade.gameObject.SetActive(false);
				}
				break;
		}
		#endregion
	}

	/// <summary>
	/// Per-frame timers; after the ranking countdown, the war timer runs only while bTimeFlow is
	/// set.
	/// </summary>
	public void Update()
	{
		if (m_This == null)
		{
			return;
		}

		// Seconds left until ranking close: the close time, minus the server time at login, minus
		// the seconds since the client login stamp.
		m_tRankTime = Guild.m_Guild.tWarRankTime - User.m_tLoginServerTime + User.m_tLoginClientTime - (long)Time.realtimeSinceStartup;

		// When the close time has passed, the label keeps its last text.
		if (m_tRankTime > 0)
		{
			// Splits the seconds, e.g. 90061 gives 1 day, 1 hour, 1 minute, 1 second; with at
			// least one day left, days, hours and minutes are shown, otherwise hours, minutes and
			// seconds.
			long nTimeDay = m_tRankTime / 86400;
			if (nTimeDay <= 0) { nTimeDay = 0; }
			long nTimeHour = (m_tRankTime - (nTimeDay * 86400)) / 3600;
			if (nTimeHour <= 0) { nTimeHour = 0; }
			long nTimeMin = (m_tRankTime - (nTimeDay * 86400) - (nTimeHour * 3600)) / 60;
			if (nTimeMin <= 0) { nTimeMin = 0; }
			long nTimeSec = m_tRankTime % 60;
			if (nTimeSec <= 0) { nTimeSec = 0; }

			if (nTimeDay == 0)
			{
				Utility.SetTextWithFont(m_ulGuildRankEndTime, string.Format(KW.Get("STR_GUILDWAR03"), (int)nTimeHour, (int)nTimeMin, (int)nTimeSec), true, true);
			}
			else
			{
				Utility.SetTextWithFont(m_ulGuildRankEndTime, string.Format(KW.Get("STR_GUILDWAR16"), (int)nTimeDay, (int)nTimeHour, (int)nTimeMin), true, true);
			}
		}

		if (bTimeFlow == false)
		{
			return;
		}

		// Server time now, the login server time plus seconds since the client login stamp, minus
		// the guild's war request time.
		m_tWarTime = User.m_tLoginServerTime - User.m_tLoginClientTime - Guild.m_Guild.tWarAskTime + (long)Time.realtimeSinceStartup;

		// A request time later than the estimated server time shows as 00:00:00.
		if (m_tWarTime < 0)
		{
			m_tWarTime = 0;
		}

		// Hours are not wrapped at 24, e.g. 3725 seconds gives 01:02:05 and 90000 gives 25:00:00.
		long nHour	= m_tWarTime / 3600;
		long nMin	= (m_tWarTime - nHour * 3600) / 60;
		long nSec	= m_tWarTime % 60;

		Utility.SetTextWithFont(m_ulGuildWarEndTime, KW.Get("STR_GUILDWAR09") + string.Format("{0:00}:{1:00}:{2:00}", nHour, nMin, nSec), true, true);
	}
}
