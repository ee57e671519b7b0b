/*
 * Routes UI button commands to game subsystems. Each public static method takes the integers a
 * button supplies and forwards them, often unchanged, to a manager such as Party, Friend, Store,
 * UnitUpgrade, Stage or Quest, or opens a screen through UIMgr.Show and leaves it through
 * UIMgr.Return. Several openers share guard clauses that return silently while a battle message
 * plays, during exploration, in the Battle stage state, or while a BattleArena stage runs in the
 * battle scene. The unit-upgrade handlers keep the static base-unit serial and unit type of
 * UnitUpgrade, UnitSuccession, UnitEvolution, UnitEnchant and UnitTranscendence in step, so the
 * later screens act on the unit chosen here. A few handlers do their own work, such as picking the
 * potion with the lowest table value or building and sending a quest reward packet directly.
 */
using System;

public partial class CpCmd : IgnoreTimeScale
{
    /// <summary>
    /// Closes the extract-unit reward popup first. It then starts Extract_Essence_6 only when that
    /// step is not yet recorded and steps Extract_Essence_0 through Extract_Essence_5 all are. If
    /// any earlier step is unrecorded, or step 6 is already recorded, no tutorial starts.
    /// </summary>
    public static void Cmd_PT_CloseReward()
    {       // Extract
        CpUI_Reward_ExtractUnit.Show(false);

        if (false == Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_6)
            && true == Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_0)
            && true == Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_1)
            && true == Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_2)
            && true == Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_3)
            && true == Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_4)
            && true == Tutorial.CheckTutorial(eTutorial_0.Extract_Essence_5))
        {
            Tutorial.StartTutorial(eTutorial_0.Extract_Essence_6);
        }
    }

    // Party
    public static void Cmd_ToParty(int nValue)
    {
        // These silent early returns keep the party screen from opening over a playing battle
        // message, during exploration, or while the stage is in Battle state. Otherwise nValue is
        // handed to UIMgr.Show unchanged as the screen's argument.
        if (true == BattleMsg.IsPlay) return;
        if (true == Stage.m_bExplore) return;
        if (Stage.m_eState == Stage.eState.Battle) return;    // 0107 지하미궁 에러

        UIMgr.Show(eUI.Party, nValue);
    }

    /// <summary>
    /// The party navigation and selection handlers below are plain pass-throughs, with no guards
    /// and no checks on the index they forward.
    /// </summary>
    public static void Cmd_PrevParty()
    {
        Party.PrevParty();
    }

    public static void Cmd_NextParty()
    {
        Party.NextParty();
    }

    public static void Cmd_SelectParty(int nValue)
    {
        Party.SelectParty(nValue);
    }

    public static void Cmd_ClickPartyMember(int nValue)
    {
        Party.ClickPartyMember(nValue);
    }

    public static void Cmd_PT_AutoParty()
    {
        Party.AutoParty();
    }

    public static void Cmd_PT_SimpleAutoParty()
    {
        Party.SimpleAutoParty();
    }

    public static void Cmd_PT_ClickUnitSlot(int nValue)
    {
        Party.ClickUnitSlot(nValue);
    }

    public static void Cmd_PT_EnterBattle()
    {
        Party.EnterBattle();
    }

    /// <summary>
    /// MakeTempParty runs before EnterBattle, so battle entry works on whatever party state
    /// MakeTempParty leaves. The plain Cmd_PT_EnterBattle skips this step, so the two calls must
    /// stay in this order.
    /// </summary>
    public static void Cmd_PT_EnterEndlessDungeon()
    {
        Party.MakeTempParty();
        Party.EnterBattle();
    }

    public static void Cmd_PT_SelectSlime()
    {
        Party.SelectSlime();
    }

    public static void Cmd_PT_SelectTab(int nState)
    {
        Party.SelectTab(nState);
    }

    // Friend..
    public static void Cmd_FR_OpenFriend(int nValue)
    {
        // Uses the same three guards as Cmd_ToParty. For tab 3, a find-explorer request is sent
        // only when the friend UI is not already in its FriendFind state and m_bProventRefresh is
        // false. That request goes out before the BattleArena check below, so it is sent even when
        // the screen itself then stays closed.
        if (true == BattleMsg.IsPlay) return;
        if (true == Stage.m_bExplore) return;
        if (Stage.m_eState == Stage.eState.Battle) return;    // 0107 지하미궁 에러

        if (3 == nValue && CpUI_Friend.m_UIState != CpUI_Friend.eUIState.FriendFind 
            && false == CpUI_Friend.m_bProventRefresh)
        {
            Friend.SendFindExplorerReq();
        }

        // Inside the battle scene on a BattleArena stage the friend screen is not shown. Because
        // of the null checks on m_Stage and its tbl, an unloaded stage falls through to showing
        // the UI.
        if (null != Stage.m_Stage && null != Stage.m_Stage.tbl &&
            eScene.Battle == SceneMgr.CurScene &&
            eStageType.BattleArena == Stage.m_Stage.tbl.StageType)
        {
            return;
        }

        UIMgr.Show(eUI.Friend, nValue);

        // Clears leftover text in the find-friend input after the screen is shown, so an earlier
        // search term does not remain. The text is only written when it is non-empty.
        if (string.Empty != Friend.m_CpUI_Friend.m_InputFindFriend.text)
        {
            Friend.m_CpUI_Friend.m_InputFindFriend.text = string.Empty;
        }
    }

    // Friend..
    public static void Cmd_FR_CloseFriend()
    {
        // Closing uses only the battle-message and explore guards, without the Battle state check
        // the opener has. It then applies the same BattleArena-in-battle-scene block; in every
        // other case UIMgr.Return goes back to the previous UI.
        if (true == BattleMsg.IsPlay) return;
        if (true == Stage.m_bExplore) return;

        if (null != Stage.m_Stage && null != Stage.m_Stage.tbl &&
            eScene.Battle == SceneMgr.CurScene &&
            eStageType.BattleArena == Stage.m_Stage.tbl.StageType)
        {
            return;
        }
        UIMgr.Return();
    }

    public static void Cmd_FR_FindFriend(int nValue)
    {
        // nValue 3 refreshes the explorer search, but only once CpUI_Friend.m_bFirstUpdate is set;
        // before that the click is ignored. Any other nValue sends SendFindFriendReq.
        if (3 == nValue)
        {
            if (true == CpUI_Friend.m_bFirstUpdate)
            {
                Friend.SendFindExplorerReq();
                // Sets m_bFriendUpdate alongside the request, then clears the search input the
                // same way Cmd_FR_OpenFriend does.
                CpUI_Friend.m_bFriendUpdate = true;

                if (string.Empty != Friend.m_CpUI_Friend.m_InputFindFriend.text)
                {
                    Friend.m_CpUI_Friend.m_InputFindFriend.text = string.Empty;
                }
            }
            else
            {
                return;
            }

        }
        else
        {
            Friend.SendFindFriendReq();
        }

    }

    /// <summary>
    /// The invite, accept, reject, delete and HCoin handlers pass nValue straight through as the
    /// target of each request; no range check happens here.
    /// </summary>
    public static void Cmd_FR_InviteFriend(int nValue)
    {
        Friend.SendInviteFriendReq(nValue);
    }

    public static void Cmd_FR_AcceptFriend(int nValue)
    {
        CpDebug.Log("click");
        Friend.SendAcceptFriendReq(nValue);
    }

    public static void Cmd_FR_RejectFriend(int nValue)
    {
        CpDebug.Log("click");

        Friend.SendRejectFriendReq(nValue);
    }

    public static void Cmd_FR_DeleteFriend(int nValue)
    {
        Friend.SendDeleteFriendReq(nValue);
    }

    public static void Cmd_FR_HCoinToFriend(int nValue)
    {
        Friend.SendHCoinToFriendReq(nValue);
    }
    
    // Note..
    public static void Cmd_FR_OpenNote(int nValue0 , int nValue1)
    {
        // nValue0 picks the note, and any nonzero nValue1 becomes true for FriendNoteShow's first
        // argument. For example, (5, 2) calls FriendNoteShow(true, 5) and (5, 0) calls
        // FriendNoteShow(false, 5).
        CpDebug.Log("Cmd_FR_OpenNote " + nValue0.ToString());

        Friend.FriendNoteShow(((nValue1 != 0) ? true : false), nValue0);
    }

    public static void Cmd_FR_VisitFriend(int nValue)
    {
        Friend.SendVisitUserReq(nValue);
    }

    // GiftNote..
    public static void Cmd_GN_Open(int nValue)
    {
        UIMgr.Show(eUI.GiftNote, nValue);
    }

    // Gift..
    public static void Cmd_GI_SendGift(int nValue)
    {
        // The recipient and item come from Store.m_nFriendIndex and Store.m_StoreData.nIdx, so a
        // friend and a store entry must be selected beforehand. After sending, the gift box closes
        // back to the Choice_UI state.
        Gift.SendGiftReq(Store.m_nFriendIndex, Store.m_StoreData.nIdx);

        Store.ShowGiftBox(false, eStoreUIState.Choice_UI);
    }

    public static void Cmd_GI_ReceiveGift(int nValue)
    {
        // Receives a single gift by the index in nValue. Cmd_GI_ReceiveGifts below sends the
        // receive-all request instead.
        Gift.SendReceiveGiftReq(nValue);
    }

    public static void Cmd_GI_ReceiveGifts(int nValue)
    {
        Gift.SendReceiveAllGiftsReq(nValue);
    }

    public static void Cmd_GI_RefreshGift()
    {
        Gift.SendRefreshGiftRequest();
    }

    public static void Cmd_NO_InsertNote(int nValue)
    {
        CpDebug.Log("Cmd_NO_InsertNote");
    }

    /// <summary>
    /// Each note action logs its own name, then passes the note index in nValue on to Note.
    /// </summary>
    public static void Cmd_NO_DeleteNote(int nValue)
    {
        CpDebug.Log("Cmd_NO_DeleteNote");
        Note.DeleteNoteReq(nValue);
    }

    public static void Cmd_NO_ReplyNote(int nValue)
    {
        CpDebug.Log("Cmd_NO_ReplyNote");
        Note.ReplyNoteReq(nValue);
    }

    /// <summary>
    /// Enters the counter-attack stage from a note, handing nValue to
    /// Stage.EnterWanted_CounterAttack.
    /// </summary>
    public static void Cmd_NO_CounterAttack(int nValue)
    {
        CpDebug.Log("Cmd_NO_CounterAttack");
        Stage.EnterWanted_CounterAttack(nValue);
    }

    // SelectGacha
    public static void Cmd_SelectGacha(int nValue)
    {
        CpUI_SelectGacha.SelectGachaSlot(nValue);
    }

    public static void Cmd_SelectGachaClose()
    {
        CpUI_SelectGacha.Show(false);
    }

    public static void Cmd_SelectGachaRequest()
    {
        CpUI_SelectGacha.SelectRequest();
    }

    // Store


    public static void Cmd_OpenStore(int nValue)
    {
        // Applies the same three guards as the party and friend openers, plus the BattleArena
        // battle-scene block.
        if (true == BattleMsg.IsPlay) return;
        if (true == Stage.m_bExplore) return;
        if (Stage.m_eState == Stage.eState.Battle) return;

        if (null != Stage.m_Stage && null != Stage.m_Stage.tbl &&
            eStageType.BattleArena == Stage.m_Stage.tbl.StageType &&
            eScene.Battle == SceneMgr.CurScene)
        {
            return;
        }


        // When the store is already the current UI and its component exists, only its content is
        // switched with UpdateUI(nValue). Otherwise the store is opened fresh, and
        // Package.Set_StorePackage runs after Show, so package data is set only on a fresh open.
        if (eUI.Store == UIMgr.CurUIState
            && null != Store.m_CpUI_Store)
        {
            Store.m_CpUI_Store.UpdateUI(nValue);
        }
        else
        {
            UIMgr.Show(eUI.Store, nValue);
            Package.Set_StorePackage();
        }
    }

    /// <summary>
    /// The AP and SP shortcuts both open store tab 1; the gold shortcut opens tab 3 and the gem
    /// shortcut opens tab 4. Unlike Cmd_OpenStore, these four skip the battle-message, explore and
    /// Battle state guards and block only the BattleArena battle scene. They always call UIMgr.Show
    /// and never UpdateUI or Set_StorePackage.
    /// </summary>
    public static void Cmd_OpenForceItemTab_AP()
    {
        if (null != Stage.m_Stage && null != Stage.m_Stage.tbl &&
            eStageType.BattleArena == Stage.m_Stage.tbl.StageType &&
            eScene.Battle == SceneMgr.CurScene)
        {
            return;
        }

        UIMgr.Show(eUI.Store, 1);
    }
    public static void Cmd_OpenForceItemTab_SP()
    {
        if (null != Stage.m_Stage && null != Stage.m_Stage.tbl &&
       eStageType.BattleArena == Stage.m_Stage.tbl.StageType &&
       eScene.Battle == SceneMgr.CurScene)
        {
            return;
        }

        UIMgr.Show(eUI.Store, 1);
    }
    public static void Cmd_OpenForceGemTab()
    {
        if (null != Stage.m_Stage && null != Stage.m_Stage.tbl &&
            eStageType.BattleArena == Stage.m_Stage.tbl.StageType &&
            eScene.Battle == SceneMgr.CurScene)
        {
            return;
        }

        UIMgr.Show(eUI.Store, 4);
    }
    public static void Cmd_OpenForceGoldTab()
    {
        if (null != Stage.m_Stage && null != Stage.m_Stage.tbl &&
           eStageType.BattleArena == Stage.m_Stage.tbl.StageType &&
           eScene.Battle == SceneMgr.CurScene)
        {
            return;
        }

        UIMgr.Show(eUI.Store, 3);
    }

    /// <summary>
    /// Closes through Store.Show with argument 0 rather than through UIMgr.Return.
    /// </summary>
    public static void Cmd_CloseStore()
    {
        Store.Show(false, 0);
    }

    public static void Cmd_StoreHelp( int nIdx , int nValue )
    {
        Store.StoreHelp(nIdx,nValue);
    }

    public static void Cmd_CloseStoreReward()
    {
        CpDebug.Log("Cmd_CloseStoreReward");
        Store.CloseStoreReward();
    }

    public static void Cmd_UseStore(int nValue)
    {
        Store.SendUseStore(nValue);
    }

    /// <summary>
    /// Sends the tutorial form of the store use request, SendUseStore_Tuto, with nValue unchanged.
    /// </summary>
    public static void Cmd_Tuto_Ghaca(int nValue)
    {
        Store.SendUseStore_Tuto(nValue);
    }

    /// <summary>
    /// Any nonzero nValue shows the friend list; 0 hides it.
    /// </summary>
    public static void Cmd_OpenStoreFriendList(int nValue)
    {
        Store.ShowFriendList((nValue != 0) ? true : false);
    }

    /// <summary>
    /// Opens the gift box in the Choice_UI state; the state it opens in does not depend on nValue.
    /// </summary>
    public static void Cmd_OpenGiftBox(int nValue)
    {
        Store.ShowGiftBox(true, eStoreUIState.Choice_UI);
    }

    public static void Cmd_SendUseStore(int nValue)
    {
       Store.SendUseGaChaReq(nValue);
    }

    /// <summary>
    /// nValue and nValueBuy go to SendUseStoreReq in that order.
    /// </summary>
    public static void Cmd_SelectStore(int nValue , int nValueBuy)
    {
        Store.SendUseStoreReq(nValue , nValueBuy);
    }

    public static void Cmd_CloseStoreResult()
    {
    }

    public static void Cmd_SkipStoreEffect()
    {
        CpUI_Store_Reward.UpdateUi_Effect_Skip();
    }

    public static void Cmd_SelectFriendFromFriendList(int nValue)
    {
        Store.SelectFriendFromFriendList(nValue);
    }

    // ItemMake
    public static void Cmd_IM_ClickMaterialItem(int nValue_0, int nValue_1)
    {
        // Passes both indexes, in order, to ItemMake.ProcClickMaterialItem.
        ItemMake.ProcClickMaterialItem(nValue_0, nValue_1);
    }

    public static void Cmd_ClickResultItem(int nValue)
    {
        ItemMake.ProcClickResultItem(nValue);
    }

    /// <summary>
    /// Calls the ProcSendItemMake overload that takes nValue. Cmd_ProcSendItemMake below calls the
    /// parameterless form.
    /// </summary>
    public static void Cmd_ClickSendItemMake(int nValue)
    {
        ItemMake.ProcSendItemMake(nValue);
    }

    public static void Cmd_ProcSendItemMake()
    {
        ItemMake.ProcSendItemMake();
    }

    public static void Cmd_UpdateItemList(int nValue)
    {
        CpUI_ItemMake_Popup.UpdateList(nValue);
    }

    public static void Cmd_RevertItemList()
    {
        CpUI_ItemMake_Popup.RevertItemList();
    }

    public static void Cmd_ClickItemListTree(int nValue)
    {
        CpUI_ItemMake_Popup.SelectTreeList(nValue);
    }
    public static void Cmd_IM_CheckUnit()
    {
        CpUI_ItemMake_Popup.CheckUnit();
    }

    // UnitUpgrade
    public static void Cmd_OpenUnitUpgrade(int nValue)
    {
        // With the unit tooltip open and nValue 1, the upgrade screen opens for the tooltip's
        // unit. In every other case it opens with the units picked in the inventory as materials.
        if (TooltipUnit.IsShow() && 1 == nValue)
        {
            CUnitInfo tempInfo = null;
            // Searches the first 150 slots of either the pet list or the unit list, chosen by the
            // tooltip unit's data type, for an entry with the same serial. For example, if the
            // tooltip unit has serial 812 and slot 3 holds it, the loop stops at 3 and all five
            // base-unit fields take 812. If no slot matches, those fields keep their previous
            // values.
            if (null != TooltipUnit.m_UnitInfo && TooltipUnit.m_UnitInfo.IsValid())
            {
                int NUnitIndex = -1;
                for (int loop = 0; loop < 150; loop++)
                {

                    if (TooltipUnit.m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet)
                    {
                        tempInfo = User.GetPetAt(loop);

                    }
                    else
                    {
                        tempInfo = User.GetUnitAt(loop);
                    }

                    // A serial of 0 is never matched, so an empty slot cannot be taken as the
                    // tooltip unit.
                    if (null != tempInfo && 0 != tempInfo.data.Serial &&
                       tempInfo.data.Serial == TooltipUnit.m_UnitInfo.data.Serial)
                    {
                        NUnitIndex = loop;
                        break;
                    }
                }

                if (-1 != NUnitIndex)
                {
                    UnitUpgrade.m_lBaseUnit = TooltipUnit.m_UnitInfo.data.Serial;
                    UnitSuccession.m_lBaseUnit = TooltipUnit.m_UnitInfo.data.Serial;
                    UnitEvolution.m_lBaseUnit = TooltipUnit.m_UnitInfo.data.Serial;
                    UnitEnchant.m_lBaseUnit = TooltipUnit.m_UnitInfo.data.Serial;
                    UnitTranscendence.m_lBaseUnit = TooltipUnit.m_UnitInfo.data.Serial;
                }

            }
            // tempInfo is reset to the tooltip unit after the search. This way the type settings
            // below follow the tooltip unit rather than the last slot examined.
            tempInfo = TooltipUnit.m_UnitInfo;

            UnitUpgrade.m_bUpgrade = true;

            // Pets take the Pet upgrade path and every other data type takes the Unit path.
            // Cmd_UpgradeUnit and the select handlers branch on this field later.
            if (tempInfo.tbl.unitDataType == eUnitDataType.Pet)
            {
                UnitUpgrade.m_eUpGradeUnit = UnitUpgrade.eUpGradeUnit.Pet;
            }
            else
            {
                UnitUpgrade.m_eUpGradeUnit = UnitUpgrade.eUpGradeUnit.Unit;
            }

            // The four sibling systems receive the raw data type; Cmd_UE_OpenUnitList checks it to
            // refuse pets.
            UnitEvolution.m_eUnit = tempInfo.tbl.unitDataType;
            UnitSuccession.m_eUnit = tempInfo.tbl.unitDataType;
            UnitEnchant.m_eUnit = tempInfo.tbl.unitDataType;
            UnitTranscendence.m_eUnit = tempInfo.tbl.unitDataType;
            UIMgr.Show(eUI.UnitUpgrade, 1);
        }
        else
        {
            // The list is cleared first so materials from an earlier visit are not carried over.
            // It is then refilled, element by element, from InvenUnit.SelectList.
            UnitUpgrade.m_MaterialUnitList.Clear();

            for (int i = 0; i < InvenUnit.SelectList.Count; ++i)
            {
                UnitUpgrade.m_MaterialUnitList.Add(InvenUnit.SelectList[i]);
            }
            UnitUpgrade.m_bUpgrade = true;
            UIMgr.Show(eUI.UnitUpgrade, nValue);
        }

    }
    /// <summary>
    /// Sends the pet or the unit upgrade request according to m_eUpGradeUnit, so that field must
    /// already be set, for example by Cmd_OpenUnitUpgrade.
    /// </summary>
    public static void Cmd_UpgradeUnit()
    {
        if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
        {
            UnitUpgrade.SendUpgradePet();
        }
        else
        {
            UnitUpgrade.SendUpgradeUnit();
        }

    }

    public static void Cmd_UU_SelectUnit(int nValue)
    {
        // 베이스(캔디) 처음 설정하는지 체크
        bool bInitBaseUnit = false;
        // A base serial of 0 means no base has been chosen yet. Reading it before SelectUnit tells
        // whether this click is the one that sets the base, and only then, and only for units, is
        // the new serial copied to the four sibling systems. Later clicks that only add materials
        // leave those fields alone; pet clicks go to SelectItem and copy nothing.
        if (UnitUpgrade.m_lBaseUnit == 0)
        {
            bInitBaseUnit = true;
        }

        if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
        {
            UnitUpgrade.SelectItem(nValue);
        }
        else
        {
            UnitUpgrade.SelectUnit(nValue);

            if (bInitBaseUnit)
            {
                UnitSuccession.m_lBaseUnit = UnitUpgrade.m_lBaseUnit; //유닛 특성강화,
                UnitEvolution.m_lBaseUnit = UnitUpgrade.m_lBaseUnit; //유닛 진화 , 
                UnitEnchant.m_lBaseUnit = UnitUpgrade.m_lBaseUnit; // 유닛 승급
                UnitTranscendence.m_lBaseUnit = UnitUpgrade.m_lBaseUnit;
            }

        }

    }

    /// <summary>
    /// Mirrors Cmd_UU_SelectUnit: pets unselect an item and units unselect a unit.
    /// </summary>
    public static void Cmd_UU_UnSelectUnit(int nValue)
    {
        if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
        {
            UnitUpgrade.UnSelectItem(nValue);
        }
        else
        {
            UnitUpgrade.UnSelectUnit(nValue);
        }
    }

    public static void Cmd_UU_CloseResult(int nValue)
    {
        CpUI_UnitUpgrade.ShowResult(false);
    }

    public static void Cmd_UU_ResetUnit(int nValue)
    {
        // nValue 0 first calls SetEmpty. Pets then reopen the item-upgrade popup through
        // Cmd_IUP_Open(9, 0), while units reset through UnitUpgrade.ResetUnit. Any nonzero nValue
        // only resets, without SetEmpty, whatever the unit type.
        if (nValue == 0)
        {
            SetEmpty();
            if (UnitUpgrade.m_eUpGradeUnit == UnitUpgrade.eUpGradeUnit.Pet)
            {
                Cmd_IUP_Open(9, 0);
            }
            else
            {
                UnitUpgrade.ResetUnit();
            }
        }
        else
        {
            UnitUpgrade.ResetUnit();
        }

    }

    public static void Cmd_UU_SelectBox(int nValue)
    {
        // nValue 0 confirms the current choice with CpUI_SelectBox.Select before closing; any
        // other value closes without selecting. Either way, MedalUpgrade and UnitUpgrade lose
        // their item-select flag and the box is hidden with the Pet select type.
        if (nValue == 0)
        {
            CpUI_SelectBox.Select();
        }

        MedalUpgrade.m_bItemSelect = false;
        UnitUpgrade.m_bItemSelect = false;

        CpUI_SelectBox.Show(false, 0, CpUI_SelectBox.SelectType.Pet, 0);
    }

    public static void Cmd_UU_OpenSelectBox()
    {
    }

    //UnitEvolution
    public static void Cmd_UE_OpenUnitEvolution(int nValue)
    {
        UIMgr.Show(eUI.UnitEvolution, nValue);
    }

    public static void Cmd_UE_ClickMaterialItem(int nValue)
    {
        UnitEvolution.ProcSelectMaterialItem(nValue);
    }

    public static void Cmd_UE_ClickResultUnit(int nValue)
    {
        UnitEvolution.ProcClickResultUnit(nValue);
    }

    public static void Cmd_UE_OpenUnitList(int nValue1, int nValue2)
    {
        // Material slots open only after a base unit is set, meaning a nonzero serial, and only
        // for non-pet types. Otherwise the click is ignored without any message.
        if (UnitEvolution.m_lBaseUnit == 0)
        {
            return;
        }
        if (UnitEvolution.m_eUnit == eUnitDataType.Pet)
        {
            return;
        }
        UnitEvolution.ClickMaterial(nValue1, nValue2);
    }

    public static void Cmd_UE_CheckEvol()
    {
        UnitEvolution.CheckEvol();
    }

    public static void Cmd_US_OpenUnitSuccession(int nValue)
    {
        UIMgr.Show(eUI.UnitSuccession, nValue);
    }

    public static void Cmd_US_ClickSuccession()
    {
        UnitSuccession.SendUnitSuccessionReq();
    }

    public static void Cmd_US_CheckEquip()
    {
        UnitSuccession.CheckEquip();
    }

    /// <summary>
    /// Unlike Cmd_US_ClickSuccession, this sets bCheck to true before sending the same request. The
    /// assignment must stay ahead of the call for the request to see it.
    /// </summary>
    public static void Cmd_US_CheckSuccession()
    {
        UnitSuccession.bCheck = true;
        UnitSuccession.SendUnitSuccessionReq();
    }

    public static void Cmd_US_CancelSuccession()
    {
        UnitSuccession.CancelSuccession();
    }

    public static void Cmd_UEN_OpenUnitEnchant(int nValue)
    {
        UIMgr.Show(eUI.UnitEnchant, nValue);
    }

    public static void Cmd_UEN_ClickUnitEnchant()
    {
        UnitEnchant.SendUnitEnchantReq();
    } 

    public static void Cmd_UT_OpenUnitTranscendence(int nValue)
    {
        UIMgr.Show(eUI.UnitTranscendence, nValue);
    }

    public static void Cmd_UT_ClickTranscendence()
    {
        UnitTranscendence.SendUnitTranscendenceReq();
    }

    public static void Cmd_UT_CheckEquip()
    {
        UnitTranscendence.CheckEquip();
    }

    public static void Cmd_UT_CheckTranscendence()
    {
        // Same pattern as Cmd_US_CheckSuccession: bCheck is set before the transcendence request
        // is sent, which Cmd_UT_ClickTranscendence does not do.
        UnitTranscendence.bCheck = true;
        UnitTranscendence.SendUnitTranscendenceReq();
    }

    public static void Cmd_UT_CancelTranscendence()
    {
        UnitTranscendence.CancelTranscendence();
    }

    public static void Cmd_UP_OpenUserProfile(int nValue)
    {
        CSBox.Open(string.Empty);
    }

    #region UserProfile
    public static void Cmd_UP_ClickUnitIcon(int nValue)
    {
        CpDebug.Log("Cmd_UP_ClickUnitIcon");

        UserProfile.ClickUnitIcon(nValue);
    }

    public static void Cmd_UP_EditComment()
    {
        UserProfile.ProcEditComment();
    }

    public static void Cmd_UP_SendNote()
    {
        UserProfile.ProcSendNote();
    }

    public static void Cmd_UP_ClickLeaderUnitButton()
    {
        UserProfile.ClickLeaderUnitButton();
    }
    #endregion

    #region SoulScroll
    public static void Cmd_SS_OpenSoulScroll()
    {
        UIMgr.Show(eUI.SoulScroll);
    }

    public static void Cmd_SS_CloseSoulScroll()
    {
        // When the soul scroll is the current UI, closing returns to the previous UI. When it is
        // shown some other way, the scroll and its tooltip are both hidden directly.
        if (UIMgr.CurUIState == eUI.SoulScroll)
        {
            UIMgr.Return();
        }
        else
        {
            SoulScroll.Show(false);
            TooltipSoulScroll.Show(false);
        }
    }

    public static void Cmd_SS_ChangeSoulScroll(int nValue)
    {
        TooltipSoulScroll.ChangeScrollPageNumber(nValue);
    }

    public static void Cmd_SS_SelectStageType(int nValue)
    {
        TooltipSoulScroll.ChangeStageMenu(nValue);
    }

    public static void Cmd_SS_ToggleStageType()
    {
        TooltipSoulScroll.Show_StageToggle();
    }
    #endregion

    #region CardMix
    public static void Cmd_CM_OpenCardMix()
    {
        InvenItem.ProcShowCardMix();
    }

    public static void Cmd_CM_CloseCardMix()
    {
        // Chooses the close path by the current UI. Inventory and unit profile each close their
        // own card-mix popup, and any other state hides CardMix with argument 6.
        switch (UIMgr.CurUIState)
        {
            case eUI.Inven_Item: InvenItem.ProcCloseCardMix(); break;
            case eUI.UnitProfile: UnitProfile.ProcCloseCardMix(); break;

            default: CardMix.Show(false, 6); break;
        }
    }

    public static void Cmd_CM_ProcCardMix()
    {
        CardMix.SendCardMix();
    }
    public static void Cmd_CM_ClickCardSlot(int nValue)
    {
        // Only the inventory screen routes slot clicks through InvenItem; every other UI state
        // goes to CardMix.ClickCardSlot.
        switch(UIMgr.CurUIState)
        {
            case eUI.Inven_Item : InvenItem.ProcClickCardMixCardSlot(nValue);   break;
            default             : CardMix.ClickCardSlot(nValue);                break;
        }
    }
    #endregion

    #region SoulStoneMix
    public static void Cmd_SSM_OpenSoulStoneMix()
    {
        InvenItem.ProcShowSoulStoneMix();
    }

    public static void Cmd_SSM_CloseSoulStoneMix()
    {
        // Uses the same routing as the card-mix close, except that the inventory path closes its
        // general item popup.
        switch (UIMgr.CurUIState)
        {
            case eUI.Inven_Item: InvenItem.ProcCloseInvenItemPopUp(); break;
            case eUI.UnitProfile: UnitProfile.ProcCloseSoulStoneMix(); break;

            default: SoulStoneMix.Show(false, 6); break;
        }
    }

    public static void Cmd_SSM_ProcSoulStoneMix()
    {
        SoulStoneMix.SendSoulStoneMix();
    }
    public static void Cmd_SSM_ClickSoulStoneSlot(int nValue)
    {
        // Slot clicks always go through InvenItem, whatever the current UI is.
        InvenItem.ProcClickSoulStoneMixSoulStoneSlot(nValue);
    }
    #endregion

    // 전투..
    public static void Cmd_ToExplore()
    {
        // Ends the reward display before switching the stage to Explore, so reward handling is
        // finished before the state change.
        RewardSys.End();
        Stage.ProcChangeState(Stage.eState.Explore);
    }

    // Explore..
    public static void Cmd_ProcBattle()
    {

    }

    public static void Cmd_EndBattle()
    {
        Stage.ProcEndBattle(false);
    }

    public static void Cmd_CloseReward()
    {
        CpDebug.Log("Cmd_CloseReward");
        RewardSys.End();
    }

    public static void Cmd_Toggle_Battle_Fast()
    {
        // The fast and fastest speed toggles are both refused with a centered message on
        // BattleArena stages and also when no stage or stage table is loaded. Only otherwise does
        // Stage toggle the speed.
        if (null == Stage.m_Stage || null == Stage.m_Stage.tbl ||
            eStageType.BattleArena == Stage.m_Stage.tbl.StageType)
        {
            CenterMsg.Show(KW.Get("STR_BATTLEARENA_38_1"), true);
            return;
        }

        Stage.ToggleBattleFast();
    }

    public static void Cmd_Toggle_Battle_Fastest()
    {
        if (null == Stage.m_Stage || null == Stage.m_Stage.tbl ||
            eStageType.BattleArena == Stage.m_Stage.tbl.StageType)
        {
            CenterMsg.Show(KW.Get("STR_BATTLEARENA_38_1"), true);
            return;
        }

        Stage.ToggleBattleFastest();
    }

    public static void Cmd_Toggle_Battle_Auto()
    {
        Stage.ToggleAutoSkill();
    }

    public static void Cmd_Toggle_Auto_Play()
    {

    }

    public static void Cmd_Tooltip_GlobalBuff(int nValue )
    {
    }

    /// <summary>
    /// 전투..
    /// </summary>
    public static void Cmd_BT_ChangeCamera()
    {
        Stage.ProcChangeBattleCamera();
    }

    public static void Cmd_BT_SkipRaidOpenning()
    {
        Stage.ProcSkipOpening_Raid();
    }

    public static void Cmd_BT_AllSelect()
    {
        // Acts as a toggle: when every ally is selected it unselects them all, and in any other
        // selection state it selects all.
        if (Stage.m_eSelectUnit == Stage.eSelectUnit.All)
            Stage.ProcUnselectAllAlly();

        else
            Stage.ProcSelectAllAlly();
    }

    public static void Cmd_BT_SpeedUp()
    {
        Stage.SelectEndlessSpeed();
    }

    public static void Cmd_UseSkill(int nUnitIdx, int nSkillIdx)
    {
        // A tap on a skill first dismisses an open tooltip, or consumes the flag left by a tooltip
        // release and clears it. Only a tap with neither condition reserves the skill for nUnitIdx
        // and nSkillIdx, so a tap that arrives while m_bOnRelease_Tooltip is set is swallowed
        // once.
        if (CpUI_Battle.IsShowToolTip() == true)
        {
            CpUI_Battle.ShowToolTip(false, null, null);
            return;
        }

        if (CpUI_Battle.m_bOnRelease_Tooltip == true)
        {
            CpUI_Battle.m_bOnRelease_Tooltip = false;
            return;
        }

        Stage.ReserveSkillStart(nUnitIdx, nSkillIdx);
    }
    
    public static void Cmd_UseDefenseSkill(int nIdx)
    {

    }

    public static void Cmd_ReleaseSkillReserve()
    {
        // Clears the reserved skill first, then drops the target selection.
        Stage.ReleaseSkillReserve();
        Stage.UnselectSkillTarget();
    }

    public static void Cmd_Use_SpecialCombo()
    {
        // The combo runs only in battle state and only if at least one enemy has health above 0;
        // enemies that are all null or at 0 health count as empty. For example, with three enemies
        // at 0, 0 and 40 health, bEnemyEmpty ends false and the combo fires.
        if (false == Stage.IsBattleState()) return;

        bool bEnemyEmpty = true;
        CUnit unit;
        {
            int nEnemyCnt = UnitMgr.GetEnemyCnt();

            for (int nLoop = 0; nLoop < nEnemyCnt; nLoop++)
            {
                unit = UnitMgr.GetEnemyAt(nLoop);
                if (unit != null && unit.m_nCurHealth > 0)
                    bEnemyEmpty = false;
            }
        }

        if (true == bEnemyEmpty) return;

        Stage.Use_SkillCombo();
    }

    public static void Cmd_MissionEnd()
    {
        // Returns directly to the lobby scene with the lobby UI.
        SceneMgr.ChangeScene(eScene.Lobby, eUI.Lobby);
    }

    public static void Cmd_ClickHeadInfo(int nSideIdx, int nPartyIdx)
    {

    }

    //Battle_Pause
    public static void Cmd_Battle_Pause(int nValue)
    {
        // In the Reward state the option window can only be changed while it is already shown, so
        // a pause press there can close it but cannot open it. nValue goes through
        // Convert.ToBoolean, so 0 hides the window and any nonzero value shows it.
        if (Stage.m_eState == Stage.eState.Reward)
        {
            if (false == CpUI_BattleOption.IsShow())
                return;
        }
        CpUI_BattleOption.Show(System.Convert.ToBoolean(nValue), true);
    }

    public static void Cmd_ClickSellBox(int nValue)
    {
        SellBox.Click_SellBox(nValue);
    }

    public static void Cmd_UseSpPotion()
    {
        // Chooses, among items whose table type is SpPotion, the one with the smallest nValueMin,
        // keeping the first on ties because the comparison is strict. For example, SP potions with
        // nValueMin 50, 20 and 20 at list indexes 1, 4 and 6 pick index 4. Items without a table
        // are skipped, and with no SP potion idx stays -1 and nothing is sent.
        int idx = -1;
        int nMin = int.MaxValue;

        for (int loop = 0; loop < User.Item.Count; ++loop)
        {
            if (User.Item[loop].m_Tbl == null)
                continue;

            if (User.Item[loop].m_Tbl.itemType != eItemType.SpPotion)
                continue;

            if (User.Item[loop].m_Tbl.nValueMin < nMin)
            {
                nMin = User.Item[loop].m_Tbl.nValueMin;
                idx = loop;
            }
        }

        if (idx == -1)
            return;

        if (idx < 0 || idx >= User.Item.Count)
            return;

        // The potion is chosen by list index, but it is looked up again by serial through
        // User.GetItem before it is sent.
        InvenItem.SendUseSpPotion(User.GetItem(User.Item[idx].m_Data.Serial));
    }

    public static void Cmd_UseApPotion()
    {
        // Uses the same lowest-nValueMin selection as Cmd_UseSpPotion, but over ApPotion items.
        int idx = -1;
        int nMin = int.MaxValue;


        for (int loop = 0; loop < User.Item.Count; ++loop)
        {
            if (User.Item[loop].m_Tbl == null)
                continue;

            if (User.Item[loop].m_Tbl.itemType != eItemType.ApPotion)
                continue;

            if (User.Item[loop].m_Tbl.nValueMin < nMin)
            {
                nMin = User.Item[loop].m_Tbl.nValueMin;
                idx = loop;
            }
        }

        if (idx == -1)
            return;

        if (idx < 0 || idx >= User.Item.Count)
            return;

        InvenItem.SendUseApPotion(User.GetItem(User.Item[idx].m_Data.Serial));
    }
    #region MsgBox
    public static void Cmd_ClickMsgBox(int nValue, UnityEngine.MonoBehaviour component)
    {
        // Maps nValue 0 to the left button and 1 to the right; every other value, negative ones
        // included, becomes the middle button. The clicked component is passed on together with
        // the chosen button.
        MsgBox.eButton eBtn = MsgBox.eButton.Left;
        if (nValue == 0)
        {
            eBtn = MsgBox.eButton.Left;
        }
        else if (nValue == 1)
        {
            eBtn = MsgBox.eButton.Right;
        }
        else
        {
            eBtn = MsgBox.eButton.Middle;
        }
        MsgBox.ProcBtnCmd(eBtn, component);
    }

    public static void Cmd_CloseMsgBox()
    {
        MsgBox.Close(false);
    }

    public static void Cmd_ClickComingSoonBox()
    {
        CSBox.Open(string.Empty);
    }

    public static void Cmd_CloseComingSoonBox()
    {
        CSBox.Close();
    }
    #endregion

    public static void Cmd_Cheat(int nValue)
    {        
        // Forwards the cheat index to Cheat.ProcCheat with no guard.
        Cheat.ProcCheat(nValue);
    }
    
    public static void Cmd_ShowExpended()
    {
        CpUI_Lobby.Show_Expended();
    }
    
    #region Quest
    public static void Cmd_QU_OpenQuest(int nValue)
    {
        // The five event and level-up package states open through Quest.Show directly. Every other
        // value, once cast to eUIState, opens through UIMgr.Show with the same nValue.
        switch ((CpUI_Quest.eUIState)nValue)
        {
            case CpUI_Quest.eUIState.Event_0:
            case CpUI_Quest.eUIState.Event_1:
            case CpUI_Quest.eUIState.Event_2:
            case CpUI_Quest.eUIState.LvUpPack_0:
            case CpUI_Quest.eUIState.LvUpPack_1:
                Quest.Show(true, nValue, false);
                break;

            default:
                UIMgr.Show(eUI.Quest, nValue);
                break;
        }
    }

    public static void Cmd_QU_CloseQuest()
    {
        // Does nothing unless the quest UI is shown. Even then it only hides the UI in those same
        // five states, using the fixed argument 1; other quest states are left open by this
        // handler.
        if (false == CpUI_Quest.IsShow()) return;

        switch (CpUI_Quest.m_UIState)
        {
            case CpUI_Quest.eUIState.Event_0:
            case CpUI_Quest.eUIState.Event_1:
            case CpUI_Quest.eUIState.Event_2:
            case CpUI_Quest.eUIState.LvUpPack_0:
            case CpUI_Quest.eUIState.LvUpPack_1:
                Quest.Show(false, 1, false);
                break;
        }
    }
        
    public static void Cmd_QU_ClickTab(int nValue)
    {
        Quest.ProcClickTab(nValue);
    }

    public static void Cmd_QU_ProcReward(int nValue)
    {
        Quest.SendQuestRewardReq(nValue);
    }

    public static void Cmd_QU_OpenQuestInfo()
    {
    }

    public static void Cmd_QU_CloseQuestInfo()
    {
        CpUI_QuestInfo.Show(false);
    }


    public static void Cmd_QU_OpenQuestMent(int nValue)
    {
        Quest.ProcQuestMent();
    }

    public static void Cmd_QU_CloseQuestMent()
    {
    }


    public static void Cmd_QU_RequestStoryQuest()
    {
        // Needs a completed story quest. When Quest.CanGetReward refuses it, both completed-quest
        // fields are cleared, the quest dialogue closes, and a one-button message box is shown
        // with CloseMsgBox on its button. No request is sent in that case.
        if(null == Quest.m_CompleteQuest)
            return;   

        if (false == Quest.CanGetReward(Quest.m_CompleteQuest))
        {
            Quest.m_CompleteQuest = null;
            Quest.m_CurCompleteMentQuest = null;

            CpUI_QuestMent.Close();

            MsgBox.Open(eMsgBoxType.OneButton, KW.Get("STR_QUEST_30_2"), "default"
                , RewardSys.m_Cmd, eCmd.CloseMsgBox, "default", "default", "default"
                , -1, -1, "default", eGrade.CNT);
            
            return;
        }

        // Otherwise the reward request is built here and sent on the GAME line under MSGT.QUEST
        // with subtype 2. It carries only the completed quest's type byte.
        NETWORK.Protocol.QUEST_REWARD_REQ_C_TO_S data = new NETWORK.Protocol.QUEST_REWARD_REQ_C_TO_S(true);
        data.byQuestType = Quest.m_CompleteQuest.m_Data.byType;

        NETWORK.Net.Send(NETWORK.LINE.GAME,
            NETWORK.Protocol.MSGT.QUEST,
            2,
            data);            
    }

    public static void Cmd_QU_PopupClose()
    {
        Quest.ProcPopupClose();
    }

    public static void Cmd_QU_StartQuestInfo()
    {
        // Without a start quest and its table, the handler logs and stops. Otherwise any open
        // quest dialogue is closed before the reward window for that quest's table opens.
        if (null == Quest.m_StartQuest || null == Quest.m_StartQuest.m_Tbl)
        {
            CpDebug.Log("Log Error - m_StartQuest is Null");
            return;
        }

        if (CpUI_QuestMent.IsShow())
        {
            CpUI_QuestMent.Close();
        }

        CpUI_QuestReward.Show(true, Quest.m_StartQuest.m_Tbl);
    }

    public static void Cmd_QU_QuestEnd()
    {
        Quest.ProcStoryQuestEnd();
    }

    public static void Cmd_QU_QuestNavi(int nValue)
    {
        // <Navigation>
        Quest.ProcNavigating(nValue);
    }
    #endregion

    #region LvUpPackage
    public static void Cmd_QU_BuyLvUpPackage()
    {
        Store.BuyLvUpPackage();
    }

    /// <summary>
    /// Open and close both go through Quest.Show with argument 1 and differ only in the visibility
    /// flag.
    /// </summary>
    public static void Cmd_QU_OpenEventQuest()
    {
        Quest.Show(true, 1, false);
    }

    public static void Cmd_QU_CloseEventQuest()
    {
        Quest.Show(false, 1, false);
    }
    #endregion

    /// <summary>
    /// The collection, guild and auction buttons, like the user-profile opener, all show the
    /// coming-soon box with an empty string.
    /// </summary>
    public static void Cmd_CU_OpenCollection()
    {
        CSBox.Open(string.Empty);
    }

    public static void Cmd_GU_OpenGuild()
    {
        CSBox.Open(string.Empty);
    }

    public static void Cmd_AU_OpenAuction()
    {
        CSBox.Open(string.Empty);
    }

    /// <summary>
    /// Tutorial steps advance through Tutorial.ProcTutorial, while the opening variant below
    /// updates the stage's tutorial count instead.
    /// </summary>
    public static void Cmd_ProcTutorial()
    {
        Tutorial.ProcTutorial();
    }

    public static void Cmd_OpeningTutorial()
    {
        Stage.Update_TutorialCnt();
    }

    // 이벤트 연출 끝나고 튜토리얼 체크
    public static void Cmd_Event_ProcTutorial()
    {
        Tutorial.Check_EventAfterTutorial();
    }
}
