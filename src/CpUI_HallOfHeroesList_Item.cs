/*
 * Fills one row of the battle-room list from a CBattleRoomData: the creator name, the item icon
 * and boss name and level, and a date label and action button picked by the room's state. A
 * running room counts down to its end and a won room shows how long ago it was created. Every
 * other state shows the same text and gray box as an expired running room. All branches set the
 * button command to BR_ShowRecordInfo; only the label and background sprite differ.
 */
using UnityEngine;
using System;

public class CpUI_HallOfHeroesList_Item : MonoBehaviour 
{
	public UILabel m_ulUserName;
	public UILabel m_ulDate;
	public UISprite m_usBtnBg;
	public UILabel m_BtnText;
	public CpCmd m_BtnCmd;
	public UILabel m_ulTargetLevel;
	public UILabel m_ulTargetName;
	public UILabel m_ulSummoner;
	public UILabel m_ulSummonHero;
	public CpUI_ItemSlot m_ItemIcon;
	public GameObject m_goAdditionalReward;
	
	// Class Method //
	public void UpdateUI(CBattleRoomData info)
	{		
		Utility.SetTextWithFont(m_ulUserName, info.m_BattleRoomData.szCreater, false, true);
		
		// Without a boss table, the item icon, target name and level keep whatever they showed
		// before.
		if (info.m_BossTbl != null)
		{
			CItemData itemData = ItemTbl.GetData(info.m_BattleRoomData.wItemIdx);
			m_ItemIcon.UpdateData(itemData);
			
			Utility.SetTextWithFont(m_ulTargetName, info.m_BossTbl.aName[(int)Main.m_eLanguage], true, true);
			Utility.SetTextWithFont(m_ulTargetLevel, info.m_BattleRoomData.wBaseLv.ToString(), true, true);
		}
		
		m_goAdditionalReward.gameObject.SetActive(false);
		
		switch ( (eBRState) info.m_BattleRoomData.byState )
		{
		case eBRState.Battle:
			// Timestamps are seconds added to a base nine hours after the Unix epoch. The room
			// ends three hours (10800 s) after tCreate, so tCreate 1000 gives an end of 11800.
			DateTime EndTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(info.m_BattleRoomData.tCreate + 60 * 60 * 3);
			// Estimated current time: the server-minus-client difference recorded at login, plus
			// the seconds since startup.
			DateTime CurTime = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tLoginServerTime - User.m_tLoginClientTime + (long)Time.realtimeSinceStartup);
			
			TimeSpan span = EndTime - CurTime;
			
			// Any negative component means the end time has passed. Example: an end of 11800 with
			// now at 5000 leaves 6800 s, shown as 01, 53, 20.
			if ( (span.Hours < 0) || (span.Minutes < 0) || (span.Seconds < 0) )
			{
				Utility.SetTextWithFont(m_ulDate, KW.Get("HT_OPTION_9_47"), true, true);
				Utility.SetTextWithFont(m_BtnText, "[ffffff]" + KW.Get("HT_BATTLE_5_8"), true, true);		// 전적보기
				m_BtnCmd.Cmd = eCmd.BR_ShowRecordInfo;
				m_usBtnBg.spriteName = "Img_Box02";
			}
			else
			{
				Utility.SetTextWithFont(m_ulDate, string.Format("[ff0000]" + KW.Get("STR_HOH_08"),
				                                                span.Hours.ToString("d2"),
																span.Minutes.ToString("d2"),
																span.Seconds.ToString("d2")), true, true);

				Utility.SetTextWithFont(m_BtnText, "[ffffff]" + KW.Get("HT_BATTLE_5_7"), true, true);			// 도전하기
				m_BtnCmd.Cmd = eCmd.BR_ShowRecordInfo;
				m_usBtnBg.spriteName = "Img_Box01";
			}
			break;
			
		case eBRState.Win:
			Utility.SetTextWithFont(m_BtnText, "[ffffff]" + KW.Get("HT_BATTLE_5_8"), true, true);							// 전투 기록 보기
			m_BtnCmd.Cmd = eCmd.BR_ShowRecordInfo;
			m_usBtnBg.spriteName = "Img_Box02";
			
			DateTime CurTime2 = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(User.m_tLoginServerTime - User.m_tLoginClientTime + (long)Time.realtimeSinceStartup);
			DateTime EndTime2 = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds(info.m_BattleRoomData.tCreate);
			
			TimeSpan span2 = CurTime2 - EndTime2;
			
			// Elapsed time picks the coarsest unit that applies. Exactly 30 days still takes the
			// day branch. 2 h 5 min gives Days 0 and Hours 2, so the hour text gets 2.
			if(span2.Days > 30)
			{
				Utility.SetTextWithFont(m_ulDate, KW.Get("STR_FRIEND_31_11"), true, true);
				// 1달 이전
			}
			else if(span2.Days >= 1)
			{
				Utility.SetTextWithFont(m_ulDate, string.Format(KW.Get("STR_FRIEND_31_12"), span2.Days), true, true);
				// N일 전
			}
			else if(span2.Hours >= 1)
			{
				Utility.SetTextWithFont(m_ulDate, string.Format(KW.Get("STR_FRIEND_31_10"), span2.Hours), true, true);
				// N시간 전
			}
			else if(span2.Minutes >= 1)
			{
				Utility.SetTextWithFont(m_ulDate, string.Format(KW.Get("STR_FRIEND_31_13"), span2.Minutes), true, true);
				// N분 전
			}
			else
			{
				Utility.SetTextWithFont(m_ulDate, string.Format(KW.Get("STR_MESSAGE_27_37"), span2.Seconds), true, true);
				// N초 전
			}
			break;

		default:
			Utility.SetTextWithFont(m_ulDate, KW.Get("HT_OPTION_9_47"), true, true);
			Utility.SetTextWithFont(m_BtnText, "[ffffff]" + KW.Get("HT_BATTLE_5_8"), true, true);
			m_BtnCmd.Cmd = eCmd.BR_ShowRecordInfo;
			m_usBtnBg.spriteName = "Img_Box02";
			break;
		}
	}
}
