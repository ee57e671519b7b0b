/*
 * Runs the area list screen for stages and kingdom-war areas, and the network exchanges behind it.
 * Click handlers read shared static state (User.CurArea, the current stage table entry, the
 * received area list). They then either open a message box or send a request. Matching Recv
 * methods take the server's answer, store it in static fields or user data, and refresh the UI.
 * The kingdom-war area list stays null until the first successful area-info response, and the
 * kingdom-war click handlers do nothing before then. Raid reward requests are refused locally
 * during a half-hour window after midnight server time, or when the inventory is full.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using NETWORK;
using NETWORK.Protocol;
using NETWORK.Util;



public class AreaMap
{
	//==========================================
	// 구조체
	//==========================================
    public struct sKingdomWarButton
    {
		public GameObject gameObject;
		public UISprite state;
		public UILabel name;
		public GameObject bossInfo;
		public UISprite bossGage;
		public UISprite kingdomGage;
		public UILabel kanavanRate;
		public UILabel serdinRate;
		public UISprite areaBuffIcon;
		public CStage mission;
    }

	//==========================================
	// 공개 필드
	//==========================================
	// 서버로 부터 왕국전 데이터를 받아오는지 받아왔는지 체크
	public static bool m_bReceivedKingdomWarArea = false;


    //==========================================
	// 스태틱 필드
	//==========================================
	public static List<KINGDOM_WAR_AREA_DATA> KingdomWarAreaList = null;
	
	
	//==========================================
	// 스태틱 메서드
	//==========================================
	
	// 지역의 소유 국가 반환
	public static eKingdom OccupyingKingdom(KINGDOM_WAR_AREA_DATA AreaData)
	{
		// Any area that is not in the Active state has no owner and yields eKingdom.CNT.
		if(AreaData.byState != (int)eKingdomWarAreaStateType.Active)
		{
			return eKingdom.CNT;
		}

		// A strictly higher Carnavan score wins and ties go to Serdin, so scores of 5 against 5
		// return Serdin.
		if(AreaData.nCarnavanScore > AreaData.nSerdinScore)
		{
			return eKingdom.Carnavan;
		}
		else
		{
			return eKingdom.Serdin;
		}
	}
    
    public static void UpdateUI()
    {
        
    }

	//==========================================
	// 프로토콜 메서드
	//==========================================
	public static void Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
	{
		// Only bShow true does anything: the requested sub-state is stored on CpUI_WorldMap and
		// the current area is cleared before the world map opens.
		if(bShow == true)
		{
			CpUI_WorldMap.m_eUIState = (CpUI_WorldMap.eUISubState)nState;
			User.CurArea = null;

			WorldMap.Show(bShow, 0/*아레나를 먼저 표시하기 때문에 UI_SubState를 0으로 고정*/,	false);
		}
	}
	
	//지역 목록 화면에서 스테이지 클릭
	public static void ClickStage(int nIdx)
	{
		// While the world map is blocked, a one-button message is shown instead of selecting a
		// stage.
		if(CpUI_WorldMap.m_bBlock == true)
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_54"),
				"default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, 
				"default", "default", "default", -1, -1);
			return;
		}
		
		CpUI_WorldMap.m_This.m_goStageInfo.gameObject.SetActive(false);
		
		ushort StageIndex = 0;

		// The stage is found by matching Stage.m_Stage.tbl.Code against the current area's stage
		// list, so User.CurArea must be set here. A locked match ends the call with nothing saved
		// or sent.
		for(int i = 0; i < User.CurArea.aStage.Count; ++i)
		{
			if(User.CurArea.aStage[i].code == Stage.m_Stage.tbl.Code)
			{
				if(User.CurArea.aStage[i].bUnlock == false)
				{
					return;
				}
				
				Party.m_nCurrentStageIndex = i;
				StageIndex = User.CurArea.aStage[i].tbl.wIdx;
				break;
			}
		}

		// If no stage matched, StageIndex stays 0 and the previously stored
		// Party.m_nCurrentStageIndex is what gets saved.
		DB.Save_Stage(Party.m_nCurrentStageIndex);
		Party.SendExplorerInfoReq(StageIndex);				//둘러보기 정보 요청
	}

	//지역 목록 화면에서 왕국전 지역 클릭
	public static void ClickKingdomWarArea(string strValue)
	{
		// 받아온 지역 정보가 없을경우
		if(KingdomWarAreaList == null)
		{
			// Kingdom-war entry waits until RecvKingdomWarAreaInfoRes has filled the list at least
			// once.
			return;
		}

		// KingdomWarAreaList에 유저가 클릭한 지역값이 있는지는 서버 패킷 받을 때 체크함
		Stage.EnterKingdomWar(strValue);
	}

	//왕국전 INFO에서 왕국전 레이드 입장 클릭
	public static void ClickKingdomWarAreaRaid(int nIndex)
	{
		// A negative index or a missing area list stops the call; otherwise entry goes to the
		// fixed area id below.
		if(nIndex < 0)
		{
			return;
		}

		// 받아온 지역 정보가 없을경우
		if(KingdomWarAreaList == null)
		{
			return;
		}

		Stage.EnterKingdomWarRaid("Area00005");
	}
    
    
    //==========================================
	// 레이드 / 왕국전 보상 
	//==========================================
    public static void SendReceiveRaidRewardReq()
    {
        
        eRaid byRaid = eRaid.eR_Berkas;
        // The three real-raid UI states select Kazeaze and every other state selects Berkas, and
        // each raid has its own blocked time window.
        switch (CpUI_BattleInfo.m_UIState)
        {
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Friend:
            case CpUI_BattleInfo.eUIState.Real_Raid_Rank_Total:
            case CpUI_BattleInfo.eUIState.Real_Raid_Reward:
                {
                    byRaid = eRaid.eR_Kazeaze;

                    // Server time counts seconds from the Unix epoch with the base set at 09:00,
                    // so dt runs nine hours ahead of UTC. For example, 313800 gives Monday
                    // 1970-01-05 00:10, inside Kazeaze's blocked Monday window of 00:00 to 00:29.
                    DateTime dt = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds((double)User.m_tCurServerTime);
                    if (dt.DayOfWeek == DayOfWeek.Monday 
                        && dt.Hour == 0 && dt.Minute < 30)
                    {
                        // The message opens only if none is showing, but the request is stopped
                        // either way.
                        if (false == MsgBox.bShow)
                        {
                        MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CHECK000"),
									"default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, 
									"default", "default", "default", -1, -1);
                        }
                        return;
                    }
                }
                break;
            default:
                {
                    byRaid = eRaid.eR_Berkas;
                    DateTime dt = new DateTime(1970, 1, 1, 9, 0, 0).AddSeconds((double)User.m_tCurServerTime);
					// Berkas is blocked from 00:00 to 00:29 every day: 00:29 is refused and 00:30
					// passes.
					if (dt.Hour == 0&& dt.Minute < 30)
                    {
                        if(false == MsgBox.bShow)
                        {
                        MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_CHECK000"),
									"default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, 
									"default", "default", "default", -1, -1);
                        }
                        return;
                    }
                }
            break;
        }

		// With no free item slot and no message box already open, a message is shown and no
		// request goes out.
		if(User.GetEmptyItemSlotCnt() == 0 && !MsgBox.bShow)
		{
           MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_ERRUNEQUIP"),
				"default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, 
				"default", "default", "default", -1, -1);
			return;
		}

		RECEIVE_RAID_REWARD_REQ_C_TO_S send = new RECEIVE_RAID_REWARD_REQ_C_TO_S(true);
        
        
        
        // The raid chosen above travels as its byte value.
        send.byType = (byte)byRaid;
		
		Net.Send(LINE.GAME, MSGT.RAID, (byte)Msg.MSG_RECEIVE_RAID_REWARD_REQ, send);
	}
	public static void RecvReceiveRaidRewardRes(ref RECEIVE_RAID_REWARD_RES_S_TO_C recv)
	{
		CpDebug.Log("AreaMap::RecvReceiveRaidRewardRes" + recv.nResult.ToString());

		switch((NET_RESULT)recv.nResult)
		{
		case NET_RESULT.RES_SUCCESS:
		{
            // Every reward slot is reset first. The first three gacha entries then go both to the
            // user and into slots 0 to 2, so both arrays need at least three elements.
            for( int i = 0; i < RewardSys.m_aReward.Length; i++)
            {
                RewardSys.m_aReward[ i] .Init();
            }
			for (int i = 0; i < 3; ++i)
			{
				User.AddReward(new REWARD(recv.aGacha[i]));
				RewardSys.m_aReward[i] = new REWARD(recv.aGacha[i]);
			}
			
			// The reward display starts only after the slots are filled.
			RewardSys.Begin(RewardSys.eType.Reward);

			CpUI_TrayUserInfo.UpdateUI_UserInfo();

            // aRaid[0] belongs to the real-time raid screen and aRaid[1] to any other screen. Its
            // byRewardState is reset to 0 before UpdateUI_MyRaidRewardInfo redraws.
            if (UIMgr.CurUIState == eUI.RealTimeRaid)
            {
                User.aRaid[0].byRewardState = 0;
            }
            else
            {
                User.aRaid[1].byRewardState = 0;
            }
            
			CpUI_BattleInfo.UpdateUI_MyRaidRewardInfo();
			break;
		}
		case NET_RESULT.RES_ALREADY_RECEIVED_REWARD:
		{
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_NOMOREGIFT00"),
				"default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, 
				"default", "default", "default", -1, -1);
			break;
		}
		// Any other result opens a developer message box instead of a player message.
		default:
		{
			MsgBox.Open(eMsgBoxType.Dev, "(RecvReceiveRaidRewardRes)", "[BUG]", 
				eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1);
			break;
		}
		}
	}
	
	
	public static void SendReceiveKingdomWarRewardReq()
	{
		// The request is sent as constructed, with no fields set here.
		RECEIVE_KINGDOM_WAR_REWARD_REQ_C_TO_S send = new RECEIVE_KINGDOM_WAR_REWARD_REQ_C_TO_S(true);
		
		Net.Send(LINE.GAME, MSGT.KINGDOM_WAR, (byte)Msg.MSG_RECEIVE_KINGDOM_WAR_REWARD_REQ, send);
	}
	public static void RecvReceiveKingdomWarRewardRes(ref RECEIVE_KINGDOM_WAR_REWARD_RES_S_TO_C recv)
	{
		CpDebug.Log("AreaMap::RecvReceiveKingdomWarRewardRes" + recv.nResult.ToString());

		switch((NET_RESULT)recv.nResult)
		{
		case NET_RESULT.RES_SUCCESS:
		{
			// On success only a test message opens; nothing is read from recv.
			MsgBox.Open(eMsgBoxType.OneButton, " [Test] 보상받기 성공", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, 
				"default", "default", "default", -1, -1);

			
			break;
		}
		case NET_RESULT.RES_ALREADY_RECEIVED_REWARD:
		{
			MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_NOMOREGIFT00"),
				"default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, 
				"default", "default", "default", -1, -1);
			break;
		}
		default:
		{
			MsgBox.Open(eMsgBoxType.Dev, "(RecvReceiveKingdomWarRewardRes)", "[BUG]", 
				eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1);
			break;
		}
		}
	}
    
	
	
	//==========================================
	// 왕국전 지역 정보 요청
	//==========================================
	public static void SendKingdomWarAreaInfoReq()
	{
        CpDebug.Log("AreaMap::SendKingdomWarAreaInfoReq()");
        
		KINGDOM_WAR_AREA_INFO_REQ_C_TO_S	send = new KINGDOM_WAR_AREA_INFO_REQ_C_TO_S(true);
	
   		Net.Send(LINE.GAME, MSGT.KINGDOM_WAR, (byte)Msg.MSG_KINGDOM_WAR_AREA_INFO_REQ, send);
	}
	
	public static void RecvKingdomWarAreaInfoRes(ref KINGDOM_WAR_AREA_INFO_RES_S_TO_C recv)
	{
		CpDebug.Log("AreaMap::RecvWantedInfoRes" + recv.nResult.ToString());
		switch((NET_RESULT)recv.nResult)
		{
			case NET_RESULT.RES_SUCCESS:
			{
				// 왕국전 지역 리스트가 없을 경우에만 생성
				if(KingdomWarAreaList == null)
				{
					KingdomWarAreaList = new List<KINGDOM_WAR_AREA_DATA>();
				}

				// 리스트 초기화
				KingdomWarAreaList.Clear();

				// 요청받아온 리스트 저장
				for(int i = 0; i < 7; ++i)
				{
					KingdomWarAreaList.Add(new KINGDOM_WAR_AREA_DATA(recv.aAreaData[i]));
				}
				
				// 지역 표시
				Show(true, (int)CpUI_WorldMap.eUISubState.Kingdom_WaR, false);
				// The flag is raised only after the world map has been shown, and no code in this
				// class clears it.
				m_bReceivedKingdomWarArea = true;
			}
			break;
			// A failed result leaves the previous list and the flag untouched.
			default:
			{
				MsgBox.Open(eMsgBoxType.OneButton, " [Test] RecvKingdomWarAreaInfoRes : " + recv.nResult.ToString(), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, 
				"default", "default", "default", -1, -1);
			}
			break;

		}
	}
	
}
