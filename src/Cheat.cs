/*
 * Implements an in-game debug cheat panel: Show and Toggle create or destroy a single panel
 * instance held in m_This, and ProcCheat turns a chosen eCheat value plus the panel's "Input" text
 * into an action. Some cheats only change client state, such as time scale, static toggle flags or
 * the units in the current stage, and return without contacting the server. The others fill a
 * CHEAT_REQ_C_TO_S request and end at Net.Send on the GAME line. ProcCheat does nothing unless
 * Show has created the panel first, because it reads the input field from that instance.
 */
using UnityEngine;
using System;
using NETWORK;
using NETWORK.Protocol;

public class Cheat : MonoBehaviour {

    /// <summary>
    /// Cheat identifiers; the numeric value is sent as req.nType, so the order of members fixes the
    /// codes the server receives. CNT is only a count.
    /// </summary>
    public enum eCheat
    {
        Item = 0,
        ItemCntMax,
        Unit,
        UnitLvMax,
        Money,
        Card,
        GP,
        OpenStage,  //OpenStage Debug
        OneKill,    //OneKill Debug
        Special,    //Special Debug
        Cooltime,   //Cooltime All Zero
        Unbeatable, //Unbeatable
        GameSpeed,  //GameSpeed
        Tutorial,   //SkipTutorial Toggle
        UpdateUnit, //Unit추가될때만
        ResetWanted,    // 수배상태 리셋
        MaxStageReward,
        Gift,
        BattleArenaRank,
        Essence,
        EssenceCntMax,
        TrialCntMax,    //일일 도전 카운트 MAX
        TrialClean, // 일일 도전 카운트 Clean-up
        HallOfHeroReward,
        Pet,
        PetLvMax,
        GuildCheat,
        Piece,
        PieceMax,
        Medal,
        MedalMax,
        HCoin,
        SoulStone,

        VipUp,
        VipDown,
        AccountLv, 
        
        CNT
    }

    /// <summary>
    /// Client-side toggles flipped by ProcCheat. They are public statics so they outlive the panel
    /// being hidden.
    /// </summary>
    public static bool m_bCoolTime = false;
    public static bool m_bUnbetable = false;
    public static bool m_bTutorialSkip = false;

    public static bool m_bUpdateUnit            =   false;



    /// <summary>
    /// The one live panel instance; null means the panel is hidden, and ProcCheat depends on it
    /// being set.
    /// </summary>
    private static GameObject m_This = null;

    /// <summary>
    /// Idempotent in both directions: showing an existing panel or hiding a missing one returns at
    /// once, so repeated calls never stack panels.
    /// </summary>
    public static void Show(bool bShow = true)
    {
        if (bShow)
        {
            if (m_This != null)
                return;

            // Loads the "Cheat" UI prefab from an asset bundle, parents it under the normal UI
            // root with unit scale, and places it at world z = -1.
            m_This = ResourceMgr.Instantiate( "UI", "Cheat", eLoadType.AssetBundle );
            m_This.transform.parent = UIMgr.UINormal.transform;
            m_This.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
            m_This.transform.position = new Vector3(0,0,-1);
        }
        else
        {
            if (m_This == null)
                return;

            // m_This is cleared straight after Destroy so that Toggle and ProcCheat see the panel
            // as gone in the same frame.
            Destroy( m_This );
            m_This = null;
        }
    }

    public static void Toggle()
    {
        if (m_This != null)
        {
            Show(false);
        }
        else
        {
            Show(true);
        }
    }

    /// <summary>
    /// nValue is cast to eCheat; a value with no matching case skips the switch and is still sent
    /// with only type and code filled in.
    /// </summary>
    public static void ProcCheat(int nValue)
    {
        bool bEmpty = true;

        if (m_This == null)
            return;
        // The raw input text always travels in req.code, and nType carries the cheat number, even
        // when a case sets no nValue.
        CHEAT_REQ_C_TO_S req = new CHEAT_REQ_C_TO_S(true);
        req.nType = nValue;

        UIInput objInput = m_This.transform.Find("Input").GetComponent<UIInput>();
        req.code = objInput.text;

        // Cases that end in break fall through to Net.Send; cases that end in return act only on
        // the client and send nothing.
        switch ((eCheat)nValue)
        { 
            case eCheat.Item:
            case eCheat.ItemCntMax:
                // Convert.ToInt32 throws on empty or non-numeric text, and the ushort cast keeps
                // only the low 16 bits, so 70000 looks up id 4464. If no row is found, nValue is
                // left unset here.
                CItemData item = ItemTbl.GetData((ushort)Convert.ToInt32(objInput.text));
                if (item != null)
                    req.nValue = item.wIdx;
                break;
            case eCheat.Unit:
            case eCheat.UnitLvMax:
            case eCheat.Pet:
	        case eCheat.PetLvMax:
                CUnitData unit = UnitTbl.GetData((ushort)Convert.ToInt32(objInput.text));
                if (unit != null)
                    req.nValue = unit.wIdx;
                break;
            case eCheat.Money:
                req.nValue = Convert.ToInt32(objInput.text);
                break;
            case eCheat.Card:
                CItemData card = ItemTbl.GetData((ushort)Convert.ToInt32(objInput.text));
                // Unlike Item, a row is accepted only when its item type is Card.
                if(card != null && card.itemType == eItemType.Card)
                    req.nValue = card.wIdx;
                break;
            case eCheat.GP:
                req.nValue = Convert.ToInt32(objInput.text);
                break;
            case eCheat.OpenStage:
                {
                    int iResult = 0;
                    // Empty or non-numeric input takes the first branch: it sends tutorial step 3
                    // and uses the fixed value 471. A numeric entry is sent as the stage value
                    // instead.
                    if (objInput == null || objInput.text == string.Empty || objInput.text == string.Empty || !int.TryParse(objInput.text, out iResult))
                    {
                        Tutorial.SendTutorial(3);
                        req.nValue = 471;   // 스토리 스킵용 
                    }
                    else
                    {
                        req.nValue = Convert.ToInt32(objInput.text);
                    }
                }
                break;
            case eCheat.OneKill:
                {
                    // 스토리 튜토리얼 도중 원킬
                    if (Stage.m_Stage == null)
                        return;
                    // If a story tutorial is in progress, the tutorial progress is cleared, the
                    // scene changes to the lobby, and the attendance popup is shown when the
                    // attendance state is 1. The enemy kill loop below still runs afterwards.
                    if (Tutorial.m_bStoryTutorial)
                    {
                        if (CpUI_QuestMent.m_This != null)
                        {
                            CpUI_QuestMent.Show(false, default(sQuestInfo), false);
                        }
                        User.data.nTutorialQuater = 0;
                        User.data.nTutorialInfo = 0;
                        Tutorial.m_bStoryTutorial = false;
                        SceneMgr.ChangeScene( eScene.Lobby, eUI.Lobby, false );

                        if (User.data.byAttendanceState == 1)
                            CpUI_Attendance.ShowNextAttendance();
                    }

                    int iEnemyCnt = UnitMgr.GetEnemyCnt();
                    for (int iE = 0; iE < iEnemyCnt; iE++)
                    {
                        CUnit pUnit = UnitMgr.GetEnemyAt(iE);
                        if (pUnit == null || pUnit.Info == null)
                            continue;
                        // Each enemy is killed by setting health to zero and forcing the Die state
                        // directly. Entries that are null or have no Info are skipped.
                        pUnit.m_nCurHealth = 0;
                        pUnit.UnitState = eUnitState.Die;
                    }
                    CpDebug.Log("Cheat - OneKill :::: To Next");
                }
                break;
            case eCheat.Special:
                {
                    if (Stage.m_Stage == null)
                        return;

                    int iAllyCnt = UnitMgr.GetAllyCnt();
                    for (int x = 0; x < iAllyCnt; x++)
                    {
                        CUnit pUnit = UnitMgr.GetAllyAt(x);
                        if (pUnit == null || pUnit.Info == null)
                            continue;

                        // Fills every ally's special gauge to 1500 and zeroes the cooldown of
                        // skill slot 6 when that slot has a table.
                        pUnit.Info.data.nSpecial = 1500;
                        if (pUnit.Skill[6].tbl != null)
                            pUnit.Skill[6].fCooltime = 0;
                    }
                }
                return;
            case eCheat.Cooltime:
                // A system chat message is sent on every use, before the flag is flipped.
                Chatting.SendChattingMsg("공지사항 : 그랜드체이스",eChatting.SystemAlram,0);
                m_bCoolTime = !m_bCoolTime;

                // Switching on zeroes all current ally skill cooldowns once. Switching off only
                // logs, and cooldowns that were already reset stay at zero.
                if (m_bCoolTime == true)
                {
                    int iAllyCnt = UnitMgr.GetAllyCnt();
                    for (int x = 0; x < iAllyCnt; x++)
                    {
                        CUnit pUnit = UnitMgr.GetAllyAt(x);
                        if (pUnit == null)
                            continue;

                        for (int s = 0; s < Def.UNIT_SKILL_CNT; s++)
                        {
                            if (pUnit.Skill[s].tbl == null)
                                continue;
                            
                            pUnit.Skill[s].fCooltime = 0;
                        }
                    }
                    CpDebug.Log("Cheat - CoolTime :::: Enbale");
                }
                else
                {
                    CpDebug.Log("Cheat - CoolTime :::: Disable");
                }
                return;
            case eCheat.Unbeatable:
                m_bUnbetable = !m_bUnbetable;
                CpDebug.Log("Cheat - Unbeatable :::: " + m_bUnbetable);
                return;
            case eCheat.GameSpeed:
                {
                    float fResult = 0;
                    // With no usable number, the speed toggles between 1x and 5x. Any other
                    // current scale, such as 2, goes back to 1.
                    if( objInput == null || objInput.text == string.Empty || objInput.text == string.Empty || !float.TryParse(objInput.text, out fResult))
                    {
                        if (Time.timeScale == 1.0f)
                        {
                            Time.timeScale = 5.0f;
                        }
                        else
                        {
                            Time.timeScale = 1.0f;
                        }
                        CpDebug.Log("Cheat - GameSpeed :::: " + Time.timeScale);
                    }
                    else
                    {
                        // A parsed number is applied as the time scale as entered.
                        Time.timeScale = Convert.ToSingle(objInput.text);
                        CpDebug.Log("Cheat - GameSpeed :::: " + Time.timeScale);
                    }
                }
                return;
            case eCheat.Tutorial:
                // Empty input only flips m_bTutorialSkip. Otherwise the input is read as two
                // numbers, a quarter index and a completed count, such as "0 13".
                if (objInput == null || objInput.text == string.Empty || objInput.text == string.Empty)
                {
                    m_bTutorialSkip = !m_bTutorialSkip;
                    CpDebug.Log("Cheat - Tutorial :::: " + m_bTutorialSkip);
                }
                else
                {
                    // Spaces are turned into '#' and empty pieces are dropped, so "0   13" splits
                    // into exactly ["0", "13"].
                    string[] parsingInfo = objInput.text.Replace(" ", "#").Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                    if (parsingInfo.Length < 2)
                    {
                        CpDebug.Log("올바르지 않은 숫자 - (분기 튜토리얼인덱스)\n분기 튜토리얼인덱스\n ex)0 13");
                        return;
                    }
                    int QuaterIndex = 0;
                    long CompleteIndex = 0;

                    if (!int.TryParse(parsingInfo[0], out QuaterIndex))
                    {
                        CpDebug.Log(parsingInfo[0]);
                        return;
                    }
                    if (!long.TryParse(parsingInfo[1], out CompleteIndex))
                    {
                        CpDebug.Log(parsingInfo[1]);
                        return;
                    }
                    User.data.nTutorialInfo = 0;
                    // Rebuilds the completion mask from zero by OR-ing (long)2^(i-1). For
                    // CompleteIndex 3, i=0 gives (long)0.5 = 0, i=1 gives 1 and i=2 gives 2, so
                    // nTutorialInfo becomes 3.
                    for (int i = 0; i < CompleteIndex; ++i)
                    {
                        User.data.nTutorialInfo |= (long)Mathf.Pow(2.0f, i - 1);
                    }
                    // The current step is sent as one bit, 2^(CompleteIndex-1); for CompleteIndex
                    // 3 it is 4.
                    long curTurningID = (long)Mathf.Pow(2.0f, CompleteIndex-1);
                    Tutorial.Cheat_SendTutorial(QuaterIndex, curTurningID);
                }
                return;
            case eCheat.UpdateUnit:
                m_bUpdateUnit = !m_bUpdateUnit;
                CpDebug.Log("Cheat - UpdateUnit :::: " + m_bUpdateUnit);
                return;
            case eCheat.ResetWanted:
                {
                    // The local wanted count is set to 2 before the request is also sent.
                    User.data.byWantedCnt = 2;
                }
                break;
            case eCheat.MaxStageReward:
                {
                    int iResult = 0;
                    if (objInput == null || objInput.text == string.Empty || objInput.text == string.Empty || !int.TryParse(objInput.text, out iResult))
                    {
                        // An empty or non-numeric entry defaults to 1.
                        req.nValue = 1;
                    }
                    else
                    {
                        req.nValue = Convert.ToInt32(objInput.text);
                    }
                }
                break;
            case eCheat.Gift:
                CItemData itemData = ItemTbl.GetData((ushort)Convert.ToInt32(objInput.text));
                if (itemData != null)
                    req.nValue = itemData.wIdx;
                break;
            case eCheat.BattleArenaRank:
                // Raises the arena class locally and clears the three free-store timestamps before
                // the request is sent.
                BattleArena.ArenaClassUp_Test(true);
                User.data.tLastStoreFreeCard = 0;
                User.data.tLastStoreFreeItem = 0;
                User.data.tLastStoreFreeUnit = 0;
                break;
            case eCheat.EssenceCntMax:
	        case eCheat.Essence:
                CItemData essence = ItemTbl.GetData((ushort)Convert.ToInt32(objInput.text));
                if (essence != null)
                    req.nValue = essence.wIdx;

                break;
            case eCheat.TrialCntMax:
                // The daily trial counts are set to 5 for both normal and hard locally, and the
                // request is still sent.
                User.data.byTrialtower_NCnt = 5;
                User.data.byTrialtower_HCnt = 5;
                break;
            case eCheat.TrialClean:
                User.data.wTrialtower_normal = 0;
                User.data.wTrialtower_hard = 0;
                break;
            case eCheat.HallOfHeroReward:
                User.data.wHeroStoneExp = 10;
                break;
            case eCheat.GuildCheat:
                {
                    // Without a guild name, a message box is opened and nothing is sent.
                    if(User.data.m_szGuildName == string.Empty)
                    {
                        MsgBox.Open(eMsgBoxType.OneButton, "길드 가입 하세요", "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default");
                        return;
                    }
                    
                }
                break;
            case eCheat.PieceMax:
            case eCheat.Piece:
                {
                    CItemData piece = ItemTbl.GetData((ushort)Convert.ToInt32(objInput.text));
                    if (piece != null)
                        req.nValue = piece.wIdx;
                }
                break;
            case eCheat.MedalMax:
            case eCheat.Medal:
                {
                    CItemData medal = ItemTbl.GetData((ushort)Convert.ToInt32(objInput.text));
                    if (medal != null)
                        req.nValue = medal.wIdx;
                }
                break;
            case eCheat.HCoin:
                req.nValue = Convert.ToInt32(objInput.text);
                break;
            case eCheat.SoulStone:
                {
                    CItemData SoulStone = ItemTbl.GetData((ushort)System.Convert.ToInt32(objInput.text));
                    // Stops without sending when the id is unknown or the item is not a SoulStone.
                    if(SoulStone == null || SoulStone.itemType != eItemType.SoulStone)
                        return;

                    req.nValue = SoulStone.wIdx;
                }
                break;
            case eCheat.VipUp:
            // VipUp and VipDown need no value; the request type alone is sent.
            case eCheat.VipDown:
                break;
            case eCheat.AccountLv:
                req.nValue = System.Convert.ToInt32(objInput.text);
                break;
        }

        Net.Send(LINE.GAME, MSGT.CHEAT, 1, req);
    }
}
