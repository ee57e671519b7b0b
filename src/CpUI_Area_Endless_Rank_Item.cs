/*
 * Fills one row of the endless-dungeon ranking from a server rank entry: name, level, rank or
 * medal, best floor and time, the visit command value and localized captions.
 * CpUI_Area_EndlessDungeon.UpdateUI_Slot calls UpdateUI each time a reused slot is bound to an
 * entry.
 */
using UnityEngine;
using System;
using NETWORK.Protocol;

public class CpUI_Area_Endless_Rank_Item : MonoBehaviour
{
	public UILabel m_UserName;
	public UILabel m_UserLevel;
	public UILabel m_UserFloor;
	public UILabel m_UserTime;
	public UILabel m_UserRank;
	public UILabel m_RankPercent;
	public UITexture m_RankMark;

	public UILabel m_ulFloor;
	public UILabel m_ulLookAt;
	public UILabel m_uITime;

	public CpCmd	 m_CmdVisit;


   public void UpdateUI(ENDLESS_DUNGEON_RANK_DATA data, int nCmdValue	, CUnitData tbl = null)
   {
        Utility.SetTextWithFont( m_UserName, data.szUserName, false, true );
        Utility.SetTextWithFont( m_UserLevel, data.byLevel.ToString(), true, true );

		// Ranks 1 to 3 show a medal texture and blank the number; any other rank, including 0,
		// shows the number and hides the medal.
		if(data.nRanking > 0 && data.nRanking <= 3)
		{
			switch(data.nRanking)
			{
			case 1:
				CpTweenCmd.Texture(m_RankMark.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward01", 0, false, eShader.Alpha);
				break;
			case 2:
				CpTweenCmd.Texture(m_RankMark.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward02", 0, false, eShader.Alpha);
				break;
			case 3:
				CpTweenCmd.Texture(m_RankMark.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward03", 0, false, eShader.Alpha);
				break;
			}

			m_RankMark.gameObject.SetActive( true );

			Utility.SetTextWithFont( m_UserRank, string.Empty, true, true );
		}
		else
		{
			Utility.SetTextWithFont( m_UserRank, data.nRanking.ToString(), true, true );

			m_RankMark.gameObject.SetActive( false );
		}

		// Floor 0 shows 0-0. Otherwise the group is ceil(floor / 5) and the step is floor mod 5,
		// with 0 read as 5; for example, 12 gives 3-2 and 10 gives 2-5.
		if( data.nFloor == 0 )
		{
			Utility.SetTextWithFont( m_UserFloor, string.Format ("{0}-{1}", 0, 0), true, true );
		}
		else
		{
			Utility.SetTextWithFont( m_UserFloor, string.Format("{0}-{1}", Mathf.Ceil( data.nFloor / 5.0f ) , ( data.nFloor % 5 == 0 ? 5 : data.nFloor % 5 ) ).ToString(), true, true );
		}
		
		// Milliseconds are shown as minutes, seconds and hundredths; for example, 83450 gives 01'
		// 23" 45.
		double RecordTime = data.nTime;
		TimeSpan AAddTestTimeSpan = TimeSpan.FromMilliseconds( RecordTime );

		Utility.SetTextWithFont( m_UserTime
									, string.Format( "{0}' {1}\" {2}", AAddTestTimeSpan.Minutes.ToString( "D2" ), AAddTestTimeSpan.Seconds.ToString( "D2" ), ( AAddTestTimeSpan.Milliseconds / 10 ).ToString( "D2" ) ), true, true );

		// Value[0] receives the slot index passed in by the list callback.
		m_CmdVisit.Value[0] = nCmdValue;


		// Captions are re-applied on every fill, and then the row is shown again if UpdateUI_Slot
		// had hidden it.
		UpdateUI_KW();

		if(!gameObject.activeSelf)
			gameObject.SetActive( true );
	}

	public void UpdateUI_KW()
	{
		Utility.SetTextWithFont(m_uITime,					KW.Get("STR_RECORDTIME"), true, true);

		Utility.SetTextWithFont(m_ulFloor,					KW.Get("STR_ED_FLOOR"), true, true);

		Utility.SetTextWithFont(m_ulLookAt,					KW.Get("STR_FRIEND_31_18"), true, true);
	 
	}
}
