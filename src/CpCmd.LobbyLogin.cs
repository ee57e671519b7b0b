using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

public partial class CpCmd : IgnoreTimeScale
{
    #region IBuyerTestCode
    public static void Cmd_Destroy()
    {
        if (Main.m_bGameOut == true)
            Application.Quit();
    }
    #endregion

    #region LobbySubcmd
    public static void Cmd_ToLobby()
    {
        // With no scene loaded yet, only the lobby UI is shown and no scene change is made.
        if (SceneMgr.CurScene != eScene.None)
            SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby, false);
        else
            UIMgr.Show(eUI.Lobby);
    }

    public static void Cmd_ToWorld()
    {
        // The stage code is cleared so the world map opens with no stage selected.
        Stage.m_strStageCode = string.Empty;
        SceneMgr.ChangeScene(eScene.Lobby, eUI.World, false);
    }
    /// <summary> 특정지형에서 탐험하기한 내용 보여주기 </summary>
    public static void Cmd_ToArea(string strValue, int nValue)
    {
        // The call sets the world map's current area; its returned code is not used here.
        WorldMap.Get_AreaCodeFromString(strValue);

        SoundMgr.PlayBGM(SoundMgr.BGM_LOBBY, 1, eLoadType.AssetBundle);
        SceneMgr.ChangeScene(eScene.Lobby, eUI.World, false, nValue);
    }

    /// <summary> 선택한 지형 보여주기 </summary>
    public static void Cmd_OpenArea(int nValue)
    {
        // Opening an area is refused during a battle message or an exploration, and when there is
        // no current area or its table.
        if (BattleMsg.IsPlay || Stage.m_bExplore)
            return ;

        if (User.CurArea == null || User.CurArea.tbl == null)
            return;

        UIMgr.Show(eUI.World, nValue);
    }
    #endregion
    
    #region ArenaSubCmd
    public static void Cmd_ToBattleArena(string strValue)
    {
        // A failed stage check opens the CS box. A content that is not cleared shows its own
        // unlock message; each content has its own string key.
        if(Stage.StageValidate(eStageType.BattleArena) == false)
        {
            CSBox.Open(string.Empty);
            return ;
        }

        if(Stage.CheckContentsClear(eStageType.BattleArena) == false)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_73"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        BattleArena.Init();
        // Argument 0 is the first rank request; the match-list refresh sends 1 instead.
        BattleArena.SendBattleArenaUserRankReq(0);
    }
    #endregion
    
    #region TrialTowerSubCmd
    public static void Cmd_ToTrialTower()
    {
        UIMgr.Show(eUI.TrialTower);    
    }
    public static void Cmd_TrialTowerUp()
    {
        TrialTower.TrialTowerUp();
    }
     public static void Cmd_TrialTowerDown()
    {
        TrialTower.TrialTowerDown();
    }
     public static void Cmd_PT_OpenTrialTower()
    {
        TrialTower.Enter_Party_TrialTower();
    }
    public static void Cmd_TrialTowerSelect(int nValue)
    {
        TrialTower.SelectFloor(nValue);
    }
    public static void Cmd_TrialModeSelect(int nValue)
    {
        TrialTower.ModeSelect(nValue);
    }
    #endregion

    #region EventDungeonSubCmd

    /// <summary> 이벤트던전 보여주기 </summary>
    public static void Cmd_ToEventDungeon()
    {
        UIMgr.Show(eUI.EventDungeon);
    }

    /// <summary> 파티  </summary>
    public static void Cmd_PT_OpenEventDungeon()
    {
        EventDungeonMgr.Enter_Party_Labyrinth();
    }
    /// <summary> 파티  </summary>
    public static void Cmd_PT_OpenLabyrinth()
    {
        Labyrinth.Enter_Party_Labyrinth();
    }
    #endregion
    #region WantedSubCmd

    public static void Cmd_ToWanted()
    {
        if(Stage.CheckContentsClear(eStageType.Wanted) == false)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_33"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return ;
        }

        WantedSys.SendWantedInfoReq();
    }

    #endregion

    #region LabyrinthSubCmd
    
    public static void Cmd_ToLabyrinth()
    {
        if (Stage.CheckContentsClear(eStageType.Labyrinth) == false)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_92"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        UIMgr.Show(eUI.Labyrinth);
    }

    #endregion

    /// <summary> Help Open </summary>
    public static void Cmd_HelpOpen(int nState)
    {
        CpUI_HelpMsgBox.Show(true, nState);
    }
    /// <summary> Help Close </summary>
    public static void Cmd_HelpClose()
    {
        CpUI_HelpMsgBox.Show(false);
    }
    #region CashSubCmd
    /// <summary>
    /// 상점 씬으로 이동하는 버튼 이벤트를 생성 ( 현 씬에서는 캐쉬 상점만을 띄운다 )
    /// </summary>
    /// <param name="nState"> eRefreshStore </param>
    public static void Cmd_ToRefreshStore(int nState)
    {
        // Both the store logic and its UI keep the chosen type, so both are set before anything
        // reads them.
        RefreshStore.m_Type = (eRefreshStore)nState;
        CpUI_RefreshStore.m_eType = (eRefreshStore)nState;
        
        // When a refresh is due, a new gacha is requested from the server; otherwise the cached
        // goods are shown again.
        if(RefreshStore.CheckRefresh() == true)
        {
            RefreshStore.SendStoreGacha();
        }
        else
        {
            RefreshStore.UpdateStoreGoodsList();

            // Opens the store only if it is not already open; an open store updates in place.
            if (RefreshStore.m_CpUI_Store == null)
                UIMgr.Show(eUI.RefreshStore, (int)CpUI_RefreshStore.m_eType);
            else
                CpUI_RefreshStore.m_This.UpdateUI();
        }
    }
    #endregion
    
    #region SelectPartySubCmd
    /// <summary> 파티 선택 보여주기 </summary>
    public static void Cmd_ToBattle()
    {
        UIMgr.Show(eUI.Battle, 0);
    }
    #endregion

    #region ReturnSubCmd
    public static void Cmd_Return()
    {
        // Back closes only the topmost open overlay, in this priority order; each branch handles
        // one layer and stops, so a single press never closes two layers. Put a new popup's check
        // above any layer that can sit beneath it.
        if(Webview.IsShow() == true)
        {
            Webview.Show(false, string.Empty);
            return ;
        }
        else if(Statistics.IsShow() == true)
        {
            Statistics.Show(false);
            return ;
        }
        else if (CpUI_Reward.IsPlay())
            return;
        else if (CpUI_Reward_Quest.IsPlay())
        {
            RewardSys.End();
            return;
        }
        else if (CpUI_Exchange_Essence.IsShow() == true)
            CpUI_Exchange_Essence.Show(false);
        // 보상 스킵 추가
        else if (CpUI_Store_Reward.m_This != null)
        {
            Store.ProcSkipStoreResult();
        }
        else if (CpUI_Reward_ExtractUnit.m_This != null)
            CpUI_Reward_ExtractUnit.Show(false);
        else if (GiftMsgBox.m_This != null)
            GiftMsgBox.Show(false);
        else if (MsgBox.bShow == true)
            MsgBox.Close(false);
        else if (CpUI_Select_Option.IsShow())
            CpUI_Select_Option.Show(false, null, eSelectOptionUIType.CNT, -1);
        else if (CpUI_Store_Gacha.IsShow())
            CpUI_Store_Gacha.Show(false, 4);
        else if (CpUI_Reward_QuickBattle.m_This != null)
        {
            Cmd_AM_CloseQuickBattleReward();
        }
        else if (CpUI_WorldMap.m_This != null && CpUI_WorldMap.m_This.m_goStageInfo.activeSelf)
        {
            CpUI_WorldMap.m_This.m_goStageInfo.SetActive(false);
        }
        else if (CpUI_UnitUpgrade.IsShow() && CpUI_UnitUpgrade.IsResult())
        {
            CpUI_UnitUpgrade.ShowResult(false);
        }
        // 리턴시 아레나 시작 임펙트 삭제
        else if (CpUI_BattleArena_Efx.IsShow())
        {
            CpGarbageEfx.Destroy(CpGarbageEfx.eType.BattleArena);
        }
        else if (CpUI_Option.m_This != null && CpUI_Option.m_This.m_goLanguage.activeSelf)
        {
            CpUI_Option.ShowLanguageList(false);
        }
        else if (CpUI_Package.IsShow())
        {
            Package.Show(false);
        }
        else if (CpUI_Reset_Item_Option.m_This != null)
        {
            CpUI_Reset_Item_Option.show(false);
        }
        //[ptBoss]도움말 종료
        else if (CpUI_HelpMsgBox.m_This != null)
        {
            Cmd_HelpClose();
        }
        //[guildwar]
        else if (CpUI_Guild_War_Log.IsShow())
        {
            CpUI_Guild_War_Log.Show(false);
        }
        else
        {
            // Navigation is refused during a battle message or an exploration; popups above are
            // still closable in those states.
            if (BattleMsg.IsPlay)
                return ;

            if(Stage.m_bExplore)
                return ;

            // These flags are reset before UIMgr.Return so the screen being left does not carry
            // them into the next screen.
            UnitUpgrade.m_bUpgrade = false;
            CpUI_Friend.m_bProventRefresh = false;
            Package.m_bStandby = false;
            CenterMsg.Close();
            UIMgr.Return();
            
            // Tutorial Start
            if(Tutorial.CheckTutorial(eTutorial_0.Equip_Item_10) == false)
            {
                if(Tutorial.CheckTutorial(eTutorial_0.Equip_Item_0) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Equip_Item_1) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Equip_Item_2) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Equip_Item_3) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Equip_Item_4) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Equip_Item_5) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Equip_Item_6) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Equip_Item_7) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Equip_Item_8) == true &&
                    Tutorial.CheckTutorial(eTutorial_0.Equip_Item_9) == true)
                    Tutorial.StartTutorial(eTutorial_0.Equip_Item_10);
            }
            else if(Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_7) == false)
            {
                if(Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_0) &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_1) &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_2) &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_3) &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_4) &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_5) &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_6) )
                    Tutorial.StartTutorial(eTutorial_0.Upgrade_Unit_7);
            }
            else if(Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_8) == false)
            {
                if(Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_0) &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_1) &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_2) &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_3) &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_4) &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_5) &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_6) &&
                    Tutorial.CheckTutorial(eTutorial_0.Upgrade_Unit_7) )
                    Tutorial.StartTutorial(eTutorial_0.Upgrade_Unit_8);
            }
        }
    }
    #endregion

    #region DevelopmentSubCmd
    public static void Cmd_ReStart()
    {
        MsgBox.Close(false);
        CpUI_QuestMent.Close();
        // Connecting.Show is called twice with the same arguments. The game line and the chat line
        // connect separately, each with its own callback and port field.
        Connecting.Show(true, 10);

        Publisher.m_bConvertAccount = false;
        Connecting.Show(true, 10);
        NETWORK.Net.Connect(NETWORK.LINE.GAME, NETWORK.Net.m_GameServer.szDomainName, NETWORK.Net.m_GameServer.szAddr, NETWORK.Net.m_GameServer.wPort, NETWORK.Net.GameLineCallback);
        NETWORK.Net.Connect(NETWORK.LINE.CHAT, NETWORK.Net.m_ChatServer.szDomainName, NETWORK.Net.m_ChatServer.szAddr, NETWORK.Net.m_ChatServer.wChatPort, NETWORK.Net.ConnectCallback);
    }
    public static void Cmd_ReStartPatch()
    {
        Debug.Log("####### [CMD] Cmd_ReStartPatch() #######");
        // The patch OK panel is hidden before the patch restarts so it cannot be pressed again.
        CpUI_Patch.m_This.m_goPatchOK.SetActive(false);
        PatchManager.Instance.ProcReStartPatch();
    }
    public static void Cmd_PatchStart()
    {
        Debug.Log("####### [CMD] Cmd_PatchStart() #######");
        // The download runs as a coroutine on the PatchManager instance, so it continues over
        // later frames.
        PatchManager.Instance.StartCoroutine(PatchManager.Instance.scDownloadPatch());
    }
    #endregion

    #region TrayUserInfo
    /// <summary> 퀵메뉴 토글 </summary>
    public static void Cmd_TUI_ToggleQuickMenu()
    {
        CpUI_TrayUserInfo.ToggleQuickMenu();
    }

    /// <summary> 구글 메뉴 토글 </summary>
    public static void Cmd_TUI_ToggleGoogleMenu()
    {
    }
    #endregion

    #region Attendance
    /// <summary> 출석부 닫기  </summary>
    public static void Cmd_AC_CloseAttendance(int nValue)
    {
        CpUI_Attendance.Show(false, nValue);
    }
    /// <summary> 출석부 열기 </summary>
    public static void Cmd_AC_OpenAttendance(int nValue)
    {
        CpUI_Attendance.Show(true, nValue);
    }
    #endregion

    #region BattleRecord
    /// <summary> 명예의 전당 열(닫)기  </summary>
    public static void Cmd_BR_OpenBattleRecord(int nValue)
    {
        if(Stage.StageValidate(eStageType.HallOfHeroes) == false)
        {
            CSBox.Open(string.Empty);
            return ;
        }

        if(Stage.CheckContentsClear(eStageType.HallOfHeroes) == false)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_90"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        BattleRecord.ProcOpenBattleRecord(nValue);
    }

    /// <summary> 명예의 전당 상세 보기  </summary>
    public static void Cmd_BR_ShowRecordInfo(int nValue, string strValue)
    {
        // The detail view is refused during a battle, an exploration or a battle message. The
        // request goes out first and the local info updates at once, without waiting for the
        // reply.
        if (BattleMsg.IsPlay || Stage.m_bExplore
            || Stage.m_eState == Stage.eState.Battle)
            return;

        BattleRecord.SendShowBRInfoReq(nValue, strValue);
        BattleRecord.UpdateBattleRecordInfo(nValue);        
    }

    /// <summary> 명예의 전당 새로고침  </summary>
    public static void Cmd_BR_RefreshBattleRecord()
    {
        CpUI_HallOfHeroes.Show(true, 0);
    }
    /// <summary> 명예의 전당 입장  </summary>
    public static void Cmd_BR_JoinBattle(int nValue)
    {
        //스테이지 환경설정부터 한다.
        Party.m_BattleRoomSerial = BattleRecord.m_BattleRecordInfo.m_BRData.RoomSerial;
        Party.m_nCurrentStageIndex = BattleRecord.m_BattleRecordInfo.m_BRData.wStageIdx;
        Party.SendExplorerInfoReq(0);
    }

    /// <summary> 명예의 전당 보상 받기  </summary>
    public static void Cmd_BR_Reward(int nValue)
    {
        BattleRecord.SendRewardReq(nValue, false);
    }
    /// <summary> 명예의 전당 추가 보상 받기  </summary>
    public static void Cmd_BR_AdditionalReward(int nValue)
    {
        BattleRecord.SendRewardReq(nValue, true);
    }    
    /// <summary> 명예의 전당 모든 보상 받기  </summary>
    public static void Cmd_BR_RewardAll()
    {
        MsgBox.Open(eMsgBoxType.Dev, " 개발중", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
    }

    /// <summary> 영웅 소환정보 열(닫)기 </summary>
    public static void Cmd_BR_OpenSummonInfo()
    {
        UIMgr.Show(eUI.BattleRecord, 2);
    }
        
    /// <summary> 영웅 소환 </summary>
    public static void Cmd_BR_SummonHero()
    {
        BattleRecord.SendSummonHeroReq();
    }
    /// <summary> 영웅 선택  </summary>
    public static void Cmd_BR_ClickHero(int nValue)
    {
        BattleRecord.SelectHero(nValue);
    }

    /// <summary> 영웅 소환 레벨 초기화 공통메세지  </summary>
    public static void Cmd_BR_ShowResetSummonLevel()
    {
        // The reset is offered only above level 1. The number 100 is used both as the text's
        // format argument and as the gem cost the box shows.
        if(User.data.wHeroStoneLevel > 1)
        {
            string msg = string.Format(KW.Get("STR_MSG_HOH10"), 100);

            MsgBox.Open(eMsgBoxType.ConfirmItem_TwoBtn, msg, KW.Get("STR_MSG_HOH09"),
                eCmd.BR_ResetSummonLevel, eCmd.CloseMsgBox,
                "default", "default", "default", 100, -1, "IGem00000", eGrade.Normal);
        }
        else
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_HOH11"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
        }
    }

    /// <summary> 영웅 소환 횟수 초기화 공통메세지 </summary>
    public static void Cmd_BR_ShowResetSummonCount()
    {
        // 10 serves both as the message's format argument and as the item amount in the confirm
        // box.
        string msg = string.Format(KW.Get("STR_MSG_HOH03"), 10);

        MsgBox.Open(eMsgBoxType.ConfirmItem_TwoBtn, msg, KW.Get("STR_MSG_HOH02"),
            eCmd.BR_ResetSummonCount, eCmd.CloseMsgBox,
            "default", "default", "default", 10, -1, "IGem00000", eGrade.Normal);
    }

    /// <summary> 영웅 소환 대기시간 초기화 공통메세지 </summary>
    public static void Cmd_BR_ShowResetSummonCooldown()
    {
        string msg = string.Format(KW.Get("STR_MSG_HOH05"), 10);

        MsgBox.Open(eMsgBoxType.TwoButtonWithImg, msg, KW.Get("STR_MSG_HOH04"),
            eCmd.BR_ResetSummonCooldown, eCmd.CloseMsgBox);
    }

    /// <summary> 영웅 소환 횟수 초기화  </summary>
    public static void Cmd_BR_ResetSummonCount()
    {
        BattleRecord.SendResetSummonCountReq();
    }

    /// <summary> 영웅 소환 대기시간 초기화 </summary>
    public static void Cmd_BR_ResetSummonCooldown()
    {
        BattleRecord.SendResetSummonCooldownReq();
    }
    /// <summary> 영웅 소환 레벨 초기화 </summary>
    public static void Cmd_BR_ResetSummonLevel()
    {
        BattleRecord.SendResetSummonLevelReq();
    }
    /// <summary> 영웅 소환 보상 받기 </summary>
    public static void Cmd_BR_ReceiveReward(int nValue)
    {
        BattleRecord.SendReceiveSummonRewardReq(nValue);
    }

    /// <summary> 영웅 소환 잔여 보상 미리보기 </summary>
    public static void Cmd_BR_ShowSummonHeroReward(int nValue)
    {
        // A nonzero value hides the reward preview; zero asks the server for it, with 0 for the
        // first load and 1 for the refresh below.
        if (nValue != 0)
            CpUI_HallOfHeroes.ShowHeroReward(false, 0);
        else
            BattleRecord.SendShowSummonRewardReq(0);
    }
    /// <summary> 영웅 소환 잔여 보상 미리보기에서 새로고침 하기 </summary>
    public static void Cmd_BR_RefreshSummonHeroReward()
    {
        BattleRecord.SendShowSummonRewardReq(1);
    }
    #endregion

    #region Lobby
    public static void Cmd_StartGame()
    {
        SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby, false);
    }
    #endregion

    #region PatchState
    public static void Cmd_OpenLanguage()
    {
        CpUI_Patch.ShowLanguage();
    }

    public static void Cmd_SelectLanguage(int nValue)
    {
        CpUI_Patch.SelectLanguage(nValue);
    }
    public static void Cmd_LI_CheckTerms(int nValue)
    {

    }

    /// <summary> 로그인 취소 </summary>
    public static void Cmd_LI_OpenLogIn(int nValue)
    {
        LogIn.Show(true, (LogIn.eUISubState)nValue, false);
    }

    public static void Cmd_LI_TermsToLogIn()
    {
        CpUI_Patch.Show(false, 0, false);
    }

    /// <summary> 로그인 클리어 </summary>
    public static void Cmd_LI_LogIn()
    {
        // 너무 긴 문자.숫자가 들어왔을 때 이런 조건문을 처리해준다.
        if(LogIn.m_This.m_LogInID.text.Length > 13 && LogIn.m_This.m_LogInID.text[13] != 0
           || LogIn.m_This.m_LogInPW.text.Length > 13 && LogIn.m_This.m_LogInPW.text[13] != 0)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_NICKNAME_04"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }
        LogIn.SendLogIn();
        Connecting.Show(true, 10);
    }

    /// <summary> 신규가입 </summary>
    public static void Cmd_LI_RegistAccount()
    {
        // Both ID and password must be 4 to 13 characters long, bounds included.
        if(LogIn.m_This.m_AccountID.text.Length < 4 || LogIn.m_This.m_AccountPW.text.Length < 4
           || LogIn.m_This.m_AccountID.text.Length > 13 || LogIn.m_This.m_AccountPW.text.Length > 13)
        {
            //타이틀에도 조건문이 있지만, 넉넉하게 체크하기 위해서 이곳에서도 체크
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_NICKNAME_04"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        // The ID field is cleared whenever it is rejected, but the password is kept.
        if(LogIn.CheckID(LogIn.m_This.m_AccountID.text) == false)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_NICKNAME_02"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            LogIn.m_This.m_AccountID.text = string.Empty;
            return;
        }

        // Each SlangTbl entry's strID is used as a case-insensitive regular expression, so one
        // entry can match many spellings. The loop starts at index 1, so entry 0 is never checked.
        for(int i = 1; i < SlangTbl.nCount; i++)
        {
            // 이팩트 있는 워드
            if(Regex.IsMatch(LogIn.m_This.m_AccountID.text, SlangTbl.GetData((ushort)i).strID , RegexOptions.IgnoreCase) == true)
            {
                MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MSG_NICKNAME_02"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
                LogIn.m_This.m_AccountID.text = string.Empty;
                return ;
            }
        }
        // Registration is sent only after the length, format and word checks have all passed.
        LogIn.ProcRegistAccount();
    }

    /// <summary> 왕국 선택, 현재 사용안함. </summary>
    public static void Cmd_LI_SelectKingdom(int nValue)
    {

    }

    /// <summary> 구글스토어 접속 링크 </summary>
    public static void Cmd_GoogleStore()
    {
        // The app quits right after opening the store page.
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
        Application.Quit();
    }

    /// <summary> 구글 로그인 </summary>
    public static void Cmd_LI_GoogleLogin()
    {
        LogIn.m_This.RestartGoogleLogin();
    }
    /// <summary> 서버 선택 창 </summary>
    public static void Cmd_LI_OpenChannel()
    {
        Channel.Show(true);
    }
    /// <summary> 서버 선택 창 </summary>
    public static void Cmd_LI_CloseChannel()
    {
        Channel.Show(false);
    }
    /// <summary> 서버 선택에서 C, S 클릭시, 서버 목록 가져오기 </summary>
    public static void Cmd_LI_SelectMenu(int nValue)
    {
        Channel.SelectMenu(nValue);
    }
    /// <summary> 각 서버에 서버 선택 버튼 클릭시, 접속에 필요한 정보 가져오기  </summary>
    public static void Cmd_LI_SelectChannel(int nValue)
    {
        Channel.SelectChannel(nValue);
    }
    #endregion
    #region InGame
    #region World

    public static void Cmd_EnterMission(int nValue, int nListNumber)
    {
        Stage.ProcEnterStage(nValue, nListNumber);
    }
    #endregion
    #region EndlessDungeon
    
    /// <summary> 이벤트던전 정보를 보여주기. 여기서 초보자 정보를 출력함  </summary>
    public static void Cmd_ED_OpenEndlessDungeonInfo(int nValue)
    {
        if(Stage.StageValidate(eStageType.EndlessDungeon) == false)
        {
            CSBox.Open(string.Empty);
            return ;
        }

        if(Stage.CheckContentsClear(eStageType.EndlessDungeon) == false)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_80"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }

        UIMgr.Show(eUI.EndlessDungeon, nValue);
    }

    /// <summary> 무한던전의 보상을 가져옴</summary>
    public static void Cmd_ED_ReceiveReward()
    {
        EndlessDungeon.SendReceiveEndlessDungeonRewardReq();
    }

    /// <summary> 무한던전 시작을 위해 파티를 선택 </summary>
    public static void Cmd_ED_ShowSelectParty()
    {
        Party.OpenForBattleReady((int)CpUI_PartyEx.eState.EnterEndlessDungeon, (int)eParty.EndlessDungeon);
    }

    /// <summary> 무한던전에서 나가기  </summary>
    public static void Cmd_ED_Leave()
    {
        // The endless battle screen is closed before the info screen opens again with state 0.
        CpUI_BattleEndless.Show(false);

        Cmd_ED_OpenEndlessDungeonInfo(0);
    }

    /// <summary> 무한던전 포기 </summary>
    public static void Cmd_ED_Giveup()
    {
        EndlessDungeon.GiveUpEndlessDungeon();
    }
    #endregion

    #region Raid
    /// <summary> 레이드 입장 </summary>
    public static void Cmd_EnterRaid(string strArea)
    {
        Stage.EnterRaid(strArea);
    }
    /// <summary> 레이드 오브젝트 사용 </summary>
    public static void Cmd_UseRaidObject(int nValue)
    {
        Stage.ProcUseRaidObject(nValue);
    }
    /// <summary> 레이드 정보 열기 </summary>
    public static void Cmd_OpenRaidInfo(int nValue)
    {
        if(Stage.CheckContentsClear(eStageType.Raid) == false)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_91"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return ;
        }

        UIMgr.Show(eUI.BattleInfo, nValue);
    }
    /// <summary> 레이드 보상 획득 </summary>
    public static void Cmd_ReceiveRaidReward(int nValue)
    {
        AreaMap.SendReceiveRaidRewardReq();
    }
    /// <summary> 레이드 항목 선택창 </summary>
    public static void Cmd_RD_Select_Raid()
    {
        if(Stage.CheckContentsClear(eStageType.Raid) == false)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_91"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
           return;
        }

        UIMgr.Show(eUI.SelectRaid);
    }
    #region PartyRaid
    /// <summary> 파티 레이드 </summary>
    public static void Cmd_RD_OpenPartyRaid()
    {
        BattleInfo.OpenPartyRaid();
    }
    #endregion
    #region RealTime Raid
    /// <summary> 실시간 레이드 난이도 및 스테이지 선택 </summary>
    public static void Cmd_RD_SelectRTimeRaid_Stage(int nValue)
    {
        RealTimeRaid.SelectRTimeRaid_Stage(nValue);
    }
    /// <summary> 실시간 레이드 대기하기 </summary>
    public static void Cmd_RD_EnterWait()
    {
        RealTimeRaid.SendEnterWait();
    }
    /// <summary> 실시간 레이드 인벤 창 토글 </summary>
    public static void Cmd_RD_Invite_Win(int nValue)
    {
        if(nValue == 0)
        {//창 열기
            RaidWating.InviteFriend_Open();
        }
        else
        {// 창 닫기
            RaidWating.InviteFriend_Close();
        }
    }
    /// <summary> 실시간 레이드 레이드 횟수 리셋하기(보석 소모 ) </summary>
    public static void Cmd_RD_ResetRealRaidCnt()
    {
        RealTimeRaid.ResetRealRaidCntReq();
    }
    
    /// <summary> 실시간 레이드 인벤 닫기 </summary>
    public static void Cmd_RD_Invite_Win_Close()
    {
        RaidWating.InviteFriend_Close();
    }
    #endregion
    #endregion


    #region Proving Ground Sub Cmd

    /// <summary> 투기장 진입 </summary>
    public static void Cmd_EnterBattleArena(int nValue)
    {
        // The first argument selects the update kind: 0 resets the cooldown, 1 resets the count, 2
        // enters with the current enemy index. Resets pass -1 as the index.
        BattleArena.SendBattleArenaCountUpdateReq(2, BattleArena.m_nEIdx);
    }

    /// <summary> 투기장 점수 상세 보기 (닫기) </summary>
    public static void Cmd_BA_OpenScore(int nValue)
    {
        // Any nonzero value opens the score view; 0 closes it.
        CpUI_Area_Arena_ScoreUp.Show(nValue == 0 ? false : true);
    }

    /// <summary> 투기장 보상 받기 </summary>
    public static void Cmd_BA_Receive()
    {
        BattleArena.SendReceiveBattleArenaRewardReq();
    }

    /// <summary> 투기장 점수 올리기 </summary>
    public static void Cmd_BA_IncreaseBattleArenaScore()
    {
        // Only an empty or missing field is caught here; int.Parse still throws on text that is
        // not a number.
        if (CpUI_Area_Arena_ScoreUp.Input != null && CpUI_Area_Arena_ScoreUp.Input.text.Length > 0)
            BattleArena.SendIncreaseArenaScoreReq(int.Parse(CpUI_Area_Arena_ScoreUp.Input.text));
        else
            MsgBox.Open(eMsgBoxType.OneButton, " [Test] 올바르지않은 정보", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
    }

    /// <summary> 투기장 점수 올리기 매크로  </summary>
    public static void Cmd_BA_IncreaseBattleArenaScoreMacro(int nValue)
    {
        if (CpUI_Area_Arena_ScoreUp.Input != null)
        {
            CpUI_Area_Arena_ScoreUp.SetScore(nValue);
        }
    }

    /// <summary> 투기장 상대 정보 열람 </summary>
    public static void Cmd_BattleArenaVisitUser(int nValue)
    {
        BattleArena.SendBattleArenaVisitUserReq(nValue);
    }

    /// <summary> [승급] 투기장 상대 정보 열람 </summary>
    public static void Cmd_BattleArenaVisitUser2()
    {
        BattleArena.SendBattleArenaVisitUserReq(BattleArena.m_Enemy.strName);
    }

    /// <summary> 투기장 승급 보상 창 </summary>
    public static void Cmd_BattleArenaGradeUpReward(string strValue)
    {
        CpGarbageEfx.Destroy(CpGarbageEfx.eType.BattleArena);
        // The confirm button runs the tutorial event, not a plain close.
        MsgBox.Open(eMsgBoxType.BattleArenaReward, strValue, "default", eCmd.Event_ProcTutorial, eCmd.CloseMsgBox);
    }

    /// <summary> 투기장 쿨타임 초기화 클릭 </summary>
    public static void Cmd_BattleArena_Init_Cooltime()
    {
        BattleArena.SendBattleArenaCountUpdateReq(0, -1);
    }

    /// <summary> 투기장 횟수 초기화 클릭 </summary>
    public static void Cmd_BattleArena_Init_RemainCnt()
    {
        BattleArena.SendBattleArenaCountUpdateReq(1, -1);
    }

    /// <summary> 투기장 상대 다시찾기 클리기 </summary>
    public static void Cmd_BattleArena_Refresh_MatchList()
    {
        BattleArena.SendBattleArenaUserRankReq(1);
    }

    /// <summary> 투기장 상위권 클릭 </summary>
    public static void Cmd_BattleArena_Show_Ranking()
    {
        CpDebug.Log("Show Ranking");
        BattleArena.SendBattleArenaRankListReq();
    }

    /// <summary> 투기장 대결 내역 클릭 </summary>
    public static void Cmd_BattleArena_Show_Record()
    {
        CpDebug.Log("Show Record");
        BattleArena.SendBattleArenaRecordListReq();
    }

    /// <summary> 투기장 Rank == 상대 유저정보 클릭 시 Rank 매칭 List 의 UserIdx 보내기 위해  </summary>
    public static void Cmd_BattleArena_Show_UserInfo(int nValue)
    {
        CpDebug.Log("Show UserInfo");
        BattleArena.SendUserInfoReq(nValue);
    }

    /// <summary> 투기장 상위권 닫기  </summary>
    public static void Cmd_BattleArena_Close_Ranking()
    {
        CpUI_BattleArena_Rank.Show(false);
    }

    /// <summary> 투기장 대결내역 닫기  </summary>
    public static void Cmd_BA_Close_Record()
    {
        CpUI_BattleArena_Record.Show(false);
    }

    /// <summary> 투기장 유저 정보창 닫기  </summary>
    public static void Cmd_BattleArena_Close_UserInfo()
    {
        CpUI_BattleArena_UserInfo.Show(false, CpUI_BattleArena_UserInfo.eInfoType.RANK, -1);
    }

    /// <summary> 투기장 상위권 캐릭명 클릭  </summary>
    public static void Cmd_BA_Move_UserProfile()
    {
        UIMgr.Show(eUI.UserProfile, 2);
    }

    public static void Cmd_BA_Show_EnemyInfo(int nValue)
    {
        CpUI_BattleArena_UserInfo.Show(true, CpUI_BattleArena_UserInfo.eInfoType.ENEMY, nValue);
    }

    /// <summary> 투기장 파티 미리보기  </summary>
    public static void Cmd_BA_Show_Preview(int nValue)
    {
        // The preview opens only when the count-reset check is not true.
        if( BattleArena.Check_InitBtn(BattleArena.eInitType.CNT) != true )
        {
            CpUI_BattleArena_Preview.Show(true, nValue);
        }
    }

    /// <summary> 방어 정보 닫기  </summary>
    public static void Cmd_BA_CloseDefeceInfo()
    {
        CpUI_Battle.GetThis().m_utDefenceInfo.gameObject.SetActive(false);
    }

    /// <summary> 현재 UI 에 따라 상대 유저 정보 열람  </summary>
    public static void Cmd_VisitUser(int nValue)
    {
        // Who to ask about a visited user depends on the current UI; in any other state the call
        // is only logged.
        switch (UIMgr.CurUIState)
        {
            case eUI.EndlessDungeon:
                EndlessDungeon.SendVisitUserReq(nValue);
                break;
            case eUI.BattleInfo:
                BattleInfo.SendVisitUserReq(nValue);
                break;
            default:
                CpDebug.Log("Wrong UIState - Call By DC");
                break;
        }
    }
    #endregion
    #region AreaMap

    /// <summary> 지형맵에서 미션 클릭 </summary>
    public static void Cmd_AM_ClickMission(int nValue)
    {
        AreaMap.ClickStage(nValue);
    }
    /// <summary> 왕국전쟁지역 클릭 </summary>
    public static void Cmd_AM_ClickKingdomWarArea(string strValue)
    {
    }

    public static void Cmd_AM_ClickKingdomWarAreaRaid(int nValue)
    {
    }

    /// <summary> 지형맵에서 미션 정보 닫기 </summary>
    public static void Cmd_AM_CloseStageInfo(int nValue)
    {
        WorldMap.Show(true,0,false);
    }

    /// <summary> 지형맵에서 다음 지형 보여주기 </summary>
    public static void Cmd_AM_NextArea(int nValue)
    {
        WorldMap.NextArea();
    }

    /// <summary> 다음 지형에서 스테이지정보를 보여주기 </summary>
    public static void Cmd_AM_ToStageInfo(int nValue)
    {
        CpUI_ItemMake_Popup.CheckToStage(nValue);
    }
    /// <summary> 프리던전 팝업에서 스테이지정보를 보여주기 </summary>
    public static void Cmd_TE_ToStageInfo(int nValue)
    {
        TooltipExplore.CheckToStage(nValue);
    }
    /// <summary> 지형맵에서 이전 지형 보여주기 </summary>
    public static void Cmd_AM_PrevArea(int nValue)
    {
        WorldMap.PrevArea();
    }

    public static void Cmd_AM_ToggleDifficultLv()
    {
        CpUI_WorldMap.Show_StageToggle();
    }

    public static void Cmd_AM_SelectDifficultLv(int nValue)
    {
        CpUI_WorldMap.Change_DifficultLv(nValue);
        return;
    }

    public static void Cmd_AM_UseQuickBattle()
    {
        // Quick battle is refused while the map is blocked, and ignored while a 5-run batch is in
        // progress.
        if (CpUI_WorldMap.m_bBlock)
        {            
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_54"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            return;
        }
        // 빠른전투( 5회진행중이면 패스 )
        if (CpUI_WorldMap.m_bDoingQuickBattle_5)
            return;

        // 빠른전투 보상창으로 초기화 같을건 지우고 x 버튼눌렀을때 지우는 함수만 남김
        CpUI_Reward_QuickBattle.InitRewardList();

        CpUI_WorldMap.m_bDoingQuickBattle_5 = false;
        CpUI_WorldMap.m_nQuickBattleProcCnt = 0;
        CpUI_WorldMap.m_nQuickBattleRecvCnt = 0;

        CpUI_WorldMap.ProcUseQuickBattle();
    }

    public static void Cmd_AM_UseQuickBattle_5()
    {
        if (CpUI_WorldMap.m_bBlock)
        {
            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_MESSAGE_54"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox);
            
            return;
        }
        // 빠른전투( 5회진행중이면 패스 )
        if (CpUI_WorldMap.m_bDoingQuickBattle_5)
            return;

        // 빠른전투(5회)
        CpUI_WorldMap.ProcUseQuickBattle_5();
    }

    #endregion
    #endregion
}
