/*
 * Drives a unit profile screen through static state. Show opens the unit tooltip and profile panel
 * in one of three modes. The selected tab is saved to PlayerPrefs. Card slot unlocks are confirmed
 * through a message box, and skill level-ups are priced, sent to the server and applied from its
 * reply. Equip comparison works as a tooltip pair: the equipped item sits on the left, a candidate
 * on the right, and the inventory popups open beside them. m_UnitInfo must be set before Show or
 * the skill and equip handlers run; m_tTempEquipItemSerial records which equipped item the left
 * tooltip was opened for.
 */
using UnityEngine;
using System;


public class UnitProfile
{
    /// <summary>
    /// PlayerPrefs key under which the selected CpUI_UnitProfile tab is stored as its integer value
    /// written as a string.
    /// </summary>
    private	const string			UNIT_PROFILE			=	"UNIT_PROFILE";
    /// <summary>
    /// Unit whose profile is on screen, shared by Show, SendSkillLvUp and the tooltip handlers;
    /// callers assign it before calling them.
    /// </summary>
    static	public CUnitInfo		m_UnitInfo;
    /// <summary>
    /// Serial of the equipped item last placed in the left tooltip for comparison, 0 when none;
    /// ProcCloseTooltipItem and ProcCloseInvenCardPopUp use it to find or restore that item.
    /// </summary>
    static	private long			m_tTempEquipItemSerial	=	0;
    /// <summary>
    /// Panel returned by the last Show; RecvUnitSkillLvUp refreshes skill widgets only while this
    /// is non-null.
    /// </summary>
    static	public CpUI_UnitProfile	m_CpUI_UnitProfile;

    /// <summary>
    /// Display mode of the profile; CNT is the count of modes, not a mode.
    /// </summary>
    public	enum eType
    {
        Default,
        Book,
        Chatting,
        CNT
    }

    static	public eType			m_eType					=	eType.Default;

    /// <summary>
    /// nUIState picks the tooltip state and the panel mode number: Book gives 1, Chatting gives 2,
    /// and any other value gives the default 0. Hiding also closes every dependent popup; showing
    /// saves the current tab.
    /// </summary>
    static	public void Show( bool bShow = true, int nUIState = (int)eType.Default, bool bDestroyImmediately = false )
    {
        // Clears the comparison serial so a serial left from a previously shown unit cannot match
        // a tooltip of this one.
        m_tTempEquipItemSerial	=	0;
        // The raw cast is stored even when unmatched, e.g. nUIState 5 leaves m_eType as (eType)5
        // while the default branch runs.
        m_eType					=	(UnitProfile.eType)nUIState;
        switch(m_eType)
        {
        case eType.Book:
            TooltipUnit.Show( bShow, m_UnitInfo, TooltipUnit.eState.Book );
            m_CpUI_UnitProfile	=	CpUI_UnitProfile.Show( bShow, m_UnitInfo, bDestroyImmediately, 1 );
            break;

        case eType.Chatting:
            TooltipUnit.Show( bShow, m_UnitInfo, TooltipUnit.eState.Chatting );
            m_CpUI_UnitProfile	=	CpUI_UnitProfile.Show( bShow, m_UnitInfo, bDestroyImmediately, 2 );
            break;

        default:
            TooltipUnit.Show( bShow, m_UnitInfo, TooltipUnit.eState.UnitProfile );
            m_CpUI_UnitProfile	=	CpUI_UnitProfile.Show( bShow, m_UnitInfo, bDestroyImmediately, 0 );
            break;	
        }
            
        // When hidden, the card and item popups, both item tooltips, medal upgrade and soul stone
        // mix are closed along with the profile.
        if(false == bShow)
        {
            CpUI_InvenCardPopUp.Close();
            CpUI_InvenItemPopUp.Close();
            TooltipItem.Close( eTTSide.Left );
            TooltipItem.Close( eTTSide.Right );
            MedalUpgrade.Show( false );
            SoulStoneMix.Show(false,6);
        }
        else
        {
            Save();
        }
    }

	/// <summary>
	/// On first run no key exists, so Skill is written as the default; Load then reads it back,
	/// leaving m_eUIState as the stored tab or Skill.
	/// </summary>
	static public void Init()
	{
		if(false == PlayerPrefs.HasKey( UNIT_PROFILE ))
		{
			CpUI_UnitProfile.m_eUIState	=	CpUI_UnitProfile.eUIState.Skill;
            Save();
		}

		Load();
	}
	static public void Save()
	{
        // The enum is stored as its integer text, e.g. a tab with value 2 is saved as "2".
        string			str	=	((int)CpUI_UnitProfile.m_eUIState).ToString();
		PlayerPrefs.SetString( UNIT_PROFILE, str );
	}
	/// <summary>
	/// If the key is missing, the current in-memory tab is written first so GetString has a value
	/// to return. Convert.ToInt32 throws on a stored string that is not an integer.
	/// </summary>
	static public void Load()
	{
		if(false == PlayerPrefs.HasKey( UNIT_PROFILE ))
		{
			Save();
		}

		string			str	=	PlayerPrefs.GetString( UNIT_PROFILE );
		CpUI_UnitProfile.m_eUIState	=	(CpUI_UnitProfile.eUIState)Convert.ToInt32(str);
	}

    /// <summary>
    /// type is a CpUI_UnitProfile.eUIState value as int; clicking the tab already active returns
    /// before saving or rebuilding the panel.
    /// </summary>
    static public void ProcClick_UnitProfileTab( int type )
    {
        if((int)CpUI_UnitProfile.m_eUIState == type )
        {
            return;
        }

        CpUI_UnitProfile.m_eUIState	=	(CpUI_UnitProfile.eUIState)type;
        Save();
        CpUI_UnitProfile.UpdateUI();
    }

    /// <summary>
    /// nValue0 is the equip slot (0 or 1) and nValue1 the card lock within it (0 or 1). The unit
    /// comes from InvenUnit.m_LastSelectUnit, not m_UnitInfo. A nonzero bLock entry means locked,
    /// which starts the unlock prompt.
    /// </summary>
    static public void ClickCardSlot( int nValue0, int nValue1 )
    {
        if( nValue0 < 0 || nValue0 >= 2 ) return;
        if( nValue1 < 0 || nValue1 >= 2 ) return;

        CUnitInfo		UnitInfo	=	User.GetUnit( InvenUnit.m_LastSelectUnit );
        if(null == UnitInfo)
        {
            return;
        }

        if(false == UnitInfo.equip[nValue0].IsValid())
        {
            return;
        }

        if(0 != UnitInfo.equip[nValue0].m_Data.bLock[nValue1])
        {
            ProcUnlockCardSlot(nValue0, nValue1);
        }
    }

    /// <summary>
    /// Works in two passes. With no message box showing, it opens the confirmation and stores both
    /// indexes in the first button's command values so the UP_UnlockCardSlot command carries them.
    /// Called while a box is showing, it clears the lock locally and redraws the panel.
    /// </summary>
    static public void ProcUnlockCardSlot( int nValue0, int nValue1 )
    {
        if(nValue0 < 0 || nValue0 >= 2) return;
        if(nValue1 < 0 || nValue1 >= 2) return;

        CUnitInfo UnitInfo = User.GetUnit( InvenUnit.m_LastSelectUnit );
        if(UnitInfo == null) return;

        // Slot already unlocked: nothing to prompt for.
        if(UnitInfo.equip[nValue0].m_Data.bLock[nValue1] == 0) return;

        if(!MsgBox.bShow)
        {
            MsgBox.Open( eMsgBoxType.TwoButtonWithImg, KW.Get( "STR_MSG_ADDCARDSLOT" ), "default", eCmd.UP_UnlockCardSlot, eCmd.CloseMsgBox, "default", "default", "default" );
            if(null != MsgBox.Btn)
            {
                MsgBox.Btn[0].aCmdValue[0] = nValue0;
                MsgBox.Btn[0].aCmdValue[1] = nValue1;
            }
        }
        else
        {
            UnitInfo.equip[nValue0].m_Data.bLock[nValue1] = 0;
            CpUI_UnitProfile.UpdateUI();
        }            
    }

    /// <summary>
    /// Maps an attribute to its large material sprite name; any attribute not listed returns an
    /// empty string.
    /// </summary>
    static public string Get_AttributeSpr_L( eAttribute attr )
    {
        string			strSprName	=	string.Empty;

        switch(attr)
        {
        case eAttribute.Earth:	strSprName	=	"Img_Material_Ground_L";	break;
        case eAttribute.Fire:	strSprName	=	"Img_Material_Fire_L";		break;
        case eAttribute.Iron:	strSprName	=	"Img_Material_Metal_L";		break;
        case eAttribute.Tree:	strSprName	=	"Img_Material_Tree_L";		break;
        case eAttribute.Water:	strSprName	=	"Img_Material_Water_L";		break;
        }

        return	strSprName;
    }
    /// <summary>
    /// Small class icon name. Mage maps to the Supporter sprite and Supporter to the Healer sprite;
    /// unlisted classes return an empty string.
    /// </summary>
    static public string Get_ClassSpr_S( eClassType classType )
    {
        string			strSprName	=	string.Empty;

        switch(classType)
        {
        case eClassType.Defencer:	strSprName	=	"Img_UnitType_Tanker_s";		break;
        case eClassType.Attacker:	strSprName	=	"Img_UnitType_Dealer_s";		break;
        case eClassType.Supporter:	strSprName	=	"Img_UnitType_Healer_s";		break;
        case eClassType.Mage:		strSprName	=	"Img_UnitType_Supporter_s";		break;
        }
        return	strSprName;
    }
    /// <summary>
    /// Same mapping as Get_ClassSpr_S without the _s suffix.
    /// </summary>
    static public string Get_ClassSpr( eClassType classType )
    {
        string			strSprName	=	string.Empty;

        switch(classType)
        {
        case eClassType.Defencer:	strSprName	=	"Img_UnitType_Tanker";		break;
        case eClassType.Attacker:	strSprName	=	"Img_UnitType_Dealer";		break;
        case eClassType.Supporter:	strSprName	=	"Img_UnitType_Healer";		break;
        case eClassType.Mage:		strSprName	=	"Img_UnitType_Supporter";	break;
        }
        return	strSprName;
    }

    /// <summary>
    /// nValue0 is the position among displayed skills, not the array index. The loop skips slot 5
    /// and invalid slots and counts the rest. If slots 0, 1, 2, 4 and 6 are valid, nValue0 3 lands
    /// on slot 4 and nValue0 4 on slot 6.
    /// </summary>
    static public void SendSkillLvUp( int nValue0 )
    {
        if(nValue0 < 0 || nValue0 >= 5)
        {
            Tutorial.Tutorial_Exception( eTutorial_0.Skill_Upgrade_0 );
            return;
        }

        int					i;
        int					j			=	0;
        int					nIndex		=	-1;
        // Seven skill slots are scanned.
        for(i = 0; i < 7; ++i)
        {
            if(5 == i) continue;
            if(false == m_UnitInfo.aSkill[i].IsValid()) continue;
            if(j == nValue0)							// Array 순서대로 가기 때문에 맞아함.
            {
                nIndex	=	i;
                break;
            }
            ++j;
        }

        // nIndex stays -1 when nValue0 exceeds the number of valid slots.
        if( nIndex < 0 || nIndex >= 7 ) return;

        CSkillData				data		=	m_UnitInfo.aSkill[nIndex].tbl;
        if(null == data)
        {
            Tutorial.Tutorial_Exception( eTutorial_0.Skill_Upgrade_0 );
            return;
        }

        if(false == SkillSys.CanSkillLvUp( m_UnitInfo, nIndex ))
        {
            Tutorial.Tutorial_Exception( eTutorial_0.Skill_Upgrade_0 );
            return;
        }

        // A zero level adjust returns without the tutorial exception that the other rejections
        // raise.
        if(m_UnitInfo.aSkill[nIndex].tbl.nSkillUpLvAdjust == 0)
        {
            return;
        }

        // Cost is base gold plus level × adjust × gold adjust, with the int cast dropping any
        // fraction. With base 1000, level 3, adjust 2 and gold adjust 2.5, the product is 15, so
        // the cost is 1015.
        int						nResUseGold	=	data.nSkillUpGold + 
            (int)(m_UnitInfo.data.aSkillLevel[nIndex] * data.nSkillUpLvAdjust * data.fSkillUpGoldAdjust);

        // Too little gold plays the failure sound, shows a message and flags the tutorial; no
        // request is sent.
        if( User.data.nMoney < nResUseGold )
        {
            SoundMgr.PlayUIEffectSound( "Gacha_Failed", 0, 1, -1, eLoadType.AssetBundle );
            MsgBox.Open( eMsgBoxType.OneButton, KW.Get( "HT_FRIEND_7_24" ), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default" );

            Tutorial.Tutorial_Exception( eTutorial_0.Skill_Upgrade_0 );

            return;
        }

        // The request carries the unit serial, the array slot found above, and a type flag: 1 for
        // pets, 0 otherwise. It goes out as USER message 68 on the GAME line.
        NETWORK.Protocol.UNIT_SKILL_LV_UP_REQ_C_TO_S		sendData	=	new NETWORK.Protocol.UNIT_SKILL_LV_UP_REQ_C_TO_S( true );
        sendData.UnitSerial															=	m_UnitInfo.data.Serial;
        sendData.bySkillIdx															=	(byte)nIndex;
        if(eUnitDataType.Pet == m_UnitInfo.tbl.unitDataType)
        {
            sendData.byType		=	1;		// 펫은 1
        }
        else
        {
            sendData.byType		=	0;		// 이외에는 0
        }

        NETWORK.Net.Send( NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, 68, sendData );
    }

    /// <summary>
    /// Applies the server's reply. Gold is overwritten with the server's total. The unit is looked
    /// up among units or pets by byType, and the skill level is written. The skill panel is
    /// refreshed only if it exists, while the status tooltip and tray are refreshed in every case
    /// where the unit was found.
    /// </summary>
    static public void RecvUnitSkillLvUp( ref NETWORK.Protocol.UNIT_SKILL_LV_UP_RES_S_TO_C recv )
    {
        User.data.nMoney				=	recv.nGold;
        CUnitInfo						UnitInfo	=	null;
        if(recv.byType == 0)		// 유닛
        {
            UnitInfo		=	User.GetUnit( recv.UnitSerial );
        }
        else						// 펫
        {
            UnitInfo		=	User.GetPet( recv.UnitSerial );
        }

        if(null == UnitInfo)
        {
            return;
        }

        // Bounds the index before it is used to write into aSkillLevel.
        if(recv.bySkillIdx < 0 || recv.bySkillIdx >= 7) return;

        UnitInfo.data.aSkillLevel[recv.bySkillIdx]	=	recv.bySkillLv;

        // For pets, slot 4's level is also mirrored into byExSkillLevel.
        if(recv.byType == 1 && recv.bySkillIdx == 4)
        {
            UnitInfo.data.byExSkillLevel	=	recv.bySkillLv;
        }

        if(null != UnitProfile.m_CpUI_UnitProfile)
        {
            SoundMgr.PlayUIEffectSound( "SkillUpgrade_Success", 0, 1, -1, eLoadType.AssetBundle );

            UnitProfile.m_CpUI_UnitProfile.UpdateUI_Skill();
            UnitProfile.m_CpUI_UnitProfile.UpdateUI_SkillUp( recv.bySkillIdx );
            CpUI_UnitProfile.UpdateUI_SkillAlram();

            // Starts tutorial step 3 only if it has not run and steps 0, 1 and 2 have all passed.
            if(false == Tutorial.CheckTutorial( eTutorial_0.Skill_Upgrade_3 ))
            {
                if(Tutorial.CheckTutorial( eTutorial_0.Skill_Upgrade_0 ) && 
                    (Tutorial.CheckTutorial( eTutorial_0.Skill_Upgrade_1 )) &&
                    (Tutorial.CheckTutorial( eTutorial_0.Skill_Upgrade_2 )) )
                {
                    Tutorial.StartTutorial( eTutorial_0.Skill_Upgrade_3 );
                }
            }
        }

        // Refreshed outside the panel check because gold and level changed even when the panel is
        // closed.
        TooltipUnit.UpdateUI_Status( UnitInfo );
        CpUI_TrayUserInfo.UpdateUI_UserInfo();
    }

    /// <summary>
    /// nIdx is an equip slot 0..3 and is also cast straight to the popup tab, so slot order must
    /// match eTab order. An equipped slot hides the actor, records its serial, shows it on the left
    /// and opens the item popup on the right. An empty slot closes both tooltips and opens only the
    /// popup.
    /// </summary>
    static public void ProcClickToolTipUnitEquipSlot( int nIdx )
    {
        if(nIdx < 0 || nIdx >= 4)
        {
            return;
        }

        if(null == UnitProfile.m_UnitInfo || false == UnitProfile.m_UnitInfo.IsValid())
        {
            return;
        }	

        if(UnitProfile.m_UnitInfo.equip[nIdx].IsValid())
        {
            TooltipUnit.ShowActorAndTopLayer( false );

            m_tTempEquipItemSerial	=	UnitProfile.m_UnitInfo.equip[nIdx].m_Data.Serial;
            TooltipItem.Show( UnitProfile.m_UnitInfo.equip[nIdx], TooltipItem.eUIState.UnitEquip, eTTSide.Left );

            // The empty branch keeps the right tooltip open when it already shows an item of the
            // same type, so the two stay side by side for comparison; otherwise the right tooltip
            // is closed.
            if(TooltipItem.aItem[1].IsValid() && TooltipItem.aItem[1].m_Tbl.itemType == UnitProfile.m_UnitInfo.equip[nIdx].m_Tbl.itemType)
            {

            }
            else
            {
                TooltipItem.Close( eTTSide.Right );
            }

            CpUI_InvenItemPopUp.Show( CpUI_InvenItemPopUp.eUIState.Default, (CpUI_InvenItemPopUp.eTab)nIdx, eTTSide.Right );
            CpUI_InvenCardPopUp.Close();
        }
        else
        {
            TooltipItem.Close( eTTSide.Left );
            TooltipItem.Close( eTTSide.Right );
            CpUI_InvenItemPopUp.Show( CpUI_InvenItemPopUp.eUIState.Default, (CpUI_InvenItemPopUp.eTab)nIdx, eTTSide.Right );
        }
    }

    /// <summary>
    /// nUIIdx indexes the item popup's list. The item's type selects the equipped slot to compare
    /// against: weapon 0, armor 1, necklace 2, ring 3. Other types leave EquipedItem null, so only
    /// the right tooltip opens.
    /// </summary>
    static public void ClickInvenPopUpItemSlot( int nUIIdx )
    {
        CItem			ItemInfo	=	CpUI_InvenItemPopUp.GetItemByUIIdx( nUIIdx );

        if(null == ItemInfo)
        {
            return;
        }

        CItem			EquipedItem	=	null;

        switch(ItemInfo.m_Tbl.itemType)
        {
        case eItemType.Weapon:		EquipedItem	=	m_UnitInfo.equip[0];		break;

        case eItemType.Armor:		EquipedItem	=	m_UnitInfo.equip[1];		break;

        case eItemType.Necklace:	EquipedItem	=	m_UnitInfo.equip[2];		break;

        case eItemType.Ring:		EquipedItem	=	m_UnitInfo.equip[3];		break;
        }

        // With something equipped in that slot, equipped goes left and candidate right, and the
        // actor is hidden to make room for both.
        if(null != EquipedItem && EquipedItem.IsValid())
        {
            m_tTempEquipItemSerial	=	EquipedItem.m_Data.Serial;
            TooltipItem.Show( EquipedItem, TooltipItem.eUIState.UnitEquip, eTTSide.Left );
            TooltipItem.Show( ItemInfo, TooltipItem.eUIState.Equip, eTTSide.Right );
            TooltipUnit.ShowActorAndTopLayer( false );
        }
        else
        {
            TooltipItem.Show( ItemInfo, TooltipItem.eUIState.Equip, eTTSide.Right );		
        }
    }

    /// <summary>
    /// Handles a TooltipItem closing; the exact-type check means subclasses are ignored.
    /// </summary>
    static public void ProcCloseTooltipItem( MonoBehaviour component )
    {
        if(null == component || component.GetType() != typeof(TooltipItem)) return;

        TooltipItem		ttItem	=	(TooltipItem)component;		// 여기로 들어오는 경우는 장착스롯 유닛이나 인벤장비 툴팁만 있음.

        if(ttItem.m_eSide == eTTSide.Left)
        {
            // Left tooltip shows the recorded equipped item: restore the actor, clear the serial,
            // and close the left tooltip, the card popup and any card tooltip on the right.
            if(TooltipItem.aItem[0].m_Data.Serial == m_tTempEquipItemSerial) // 일단 임시로 TooltipItem[0]에 장착슬롯 유닛 넣어놓음 
            {
                TooltipUnit.ShowActorAndTopLayer( true );
                m_tTempEquipItemSerial	=	0;
                TooltipItem.Close( ttItem.m_eSide );
                CpUI_InvenCardPopUp.Close();

                if(TooltipItem.IsShow( eTTSide.Right ) && TooltipItem.aTTType[1] == eTTType.Card)
                {
                    TooltipItem.Close( eTTSide.Right );
                }
            }
            else
            {
                // The left tooltip held something else. If the recorded equipped item still
                // exists, it is shown on the left again and the item popup reopens at its tab;
                // otherwise everything is reset to the unit view.
                CItem				EquipedItem	=	User.GetItem( m_tTempEquipItemSerial, eFromType.UnitEquip );

                if(null != EquipedItem && EquipedItem.IsValid())
                {
                    TooltipItem.Show( EquipedItem, TooltipItem.eUIState.UnitEquip, eTTSide.Left );
                    TooltipItem.Close( eTTSide.Right );

                    CpUI_InvenItemPopUp.eTab	eTab	=	CpUI_InvenItemPopUp.eTab.Weapon;
                    // aItemTbl[0] is the table just shown on the left. Types outside the four
                    // cases keep the Weapon tab.
                    switch(TooltipItem.aItemTbl[0].itemType)
                    {
                    case eItemType.Weapon:			eTab	=	CpUI_InvenItemPopUp.eTab.Weapon;		break;
                    case eItemType.Armor:			eTab	=	CpUI_InvenItemPopUp.eTab.Armor;			break;
                    case eItemType.Ring:			eTab	=	CpUI_InvenItemPopUp.eTab.Ring;			break;
                    case eItemType.Necklace:		eTab	=	CpUI_InvenItemPopUp.eTab.Necklace;		break;
                    }

                    CpUI_InvenItemPopUp.Show( CpUI_InvenItemPopUp.eUIState.Default, eTab, eTTSide.Right );
                    CpUI_InvenCardPopUp.Close();
                }
                else
                {
                    TooltipUnit.ShowActorAndTopLayer( true );
                    TooltipItem.Close( ttItem.m_eSide );
                    CpUI_InvenItemPopUp.Close();
                    CpUI_InvenCardPopUp.Close();
                    if(TooltipItem.IsShow( eTTSide.Right ) && TooltipItem.aTTType[1] == eTTType.Card)
                    {
                        TooltipItem.Close( eTTSide.Right );
                    }
                }
            }
        }
        else if(ttItem.m_eSide == eTTSide.Right)
        {
            // Closing the right tooltip while the left one is open reopens the item popup at the
            // left item's tab, unless the right tooltip showed a card. In both cases the right
            // tooltip is then closed.
            if(TooltipItem.IsShow( eTTSide.Left ))
            {
                if(TooltipItem.aTTType[1] == eTTType.Card)
                {

                }
                else
                {
                    CpUI_InvenItemPopUp.eTab	eTab	=	CpUI_InvenItemPopUp.eTab.Weapon;
                    switch(TooltipItem.aItemTbl[0].itemType)
                    {
                    case eItemType.Weapon:			eTab	=	CpUI_InvenItemPopUp.eTab.Weapon;		break;
                    case eItemType.Armor:			eTab	=	CpUI_InvenItemPopUp.eTab.Armor;			break;
                    case eItemType.Ring:			eTab	=	CpUI_InvenItemPopUp.eTab.Ring;			break;
                    case eItemType.Necklace:		eTab	=	CpUI_InvenItemPopUp.eTab.Necklace;		break;
                    }

                    CpUI_InvenItemPopUp.Show( CpUI_InvenItemPopUp.eUIState.Default, eTab, eTTSide.Right );
                    CpUI_InvenCardPopUp.Close();
                }
            }

            TooltipItem.Close( eTTSide.Right );

        }
    }
    /// <summary>
    /// Resets every sub-view back to the plain unit tooltip and cancels any item upgrade in
    /// progress.
    /// </summary>
    static public void ProcCloseInvenItemPopUp()
    {
        TooltipUnit.Show( true, m_UnitInfo, TooltipUnit.eState.UnitProfile );
        TooltipUnit.ShowActorAndTopLayer( true );
        CpUI_InvenItemPopUp.Close();
        CpUI_InvenCardPopUp.Close();
        
        ItemUpgrade.UpgradeCancel();
        CpUI_ItemUpgrade.Show( false );

        TooltipItem.Close( eTTSide.Left );
        TooltipItem.Close( eTTSide.Right );
        MedalUpgrade.Show( false );
    }
    /// <summary>
    /// If the left tooltip shows an item still equipped, the item popup replaces the card popup at
    /// that item's tab. Otherwise the left item moves to the right, and the recorded equipped item
    /// is shown on the left if it still exists. Without an item on the left, this closes card mix
    /// if it is open, or just the card popup.
    /// </summary>
    static public void ProcCloseInvenCardPopUp()
    {

        if(TooltipItem.IsShow( eTTSide.Left ) && TooltipItem.aTTType[0] == eTTType.Item)
        {

            if(User.GetItem( TooltipItem.aItem[0].m_Data.Serial, eFromType.UnitEquip ) != null)
            {
                CpUI_InvenCardPopUp.Close();

                CpUI_InvenItemPopUp.eTab	eTab	=	CpUI_InvenItemPopUp.eTab.Weapon;
                switch(TooltipItem.aItemTbl[0].itemType)
                {
                case eItemType.Weapon:			eTab	=	CpUI_InvenItemPopUp.eTab.Weapon;		break;
                case eItemType.Armor:			eTab	=	CpUI_InvenItemPopUp.eTab.Armor;			break;
                case eItemType.Ring:			eTab	=	CpUI_InvenItemPopUp.eTab.Ring;			break;
                case eItemType.Necklace:		eTab	=	CpUI_InvenItemPopUp.eTab.Necklace;		break;
                }

                CpUI_InvenItemPopUp.Show( CpUI_InvenItemPopUp.eUIState.Default, eTab, eTTSide.Right );
            }
            else
            {
                CItem				EquipedItem	=	User.GetItem( m_tTempEquipItemSerial, eFromType.UnitEquip );

                // Both halves test the same thing: the lookup found an item.
                if(null != EquipedItem && EquipedItem != null)
                {
                    TooltipUnit.ShowActorAndTopLayer( false );

                    TooltipItem.Show( TooltipItem.aItem[0], TooltipItem.eUIState.Default, eTTSide.Right );
                    TooltipItem.Show( EquipedItem, TooltipItem.eUIState.UnitEquip, eTTSide.Left );
                    CpUI_InvenItemPopUp.Close();
                    CpUI_InvenCardPopUp.Close();
                }
                else
                {
                    if(TooltipUnit.IsShow())
                    {
                        TooltipUnit.ShowActorAndTopLayer( true );
                    }
                    TooltipItem.Show( TooltipItem.aItem[0], TooltipItem.eUIState.Default, eTTSide.Right );
                    TooltipItem.Close( eTTSide.Left );

                    CpUI_InvenItemPopUp.Close();
                    CpUI_InvenCardPopUp.Close();
                }
            }

        }
        else
        {
            if(CardMix.IsShow())
            {
                ProcCloseCardMix();
            }
            else
            {
                CpUI_InvenCardPopUp.Close();
            }
        }
    }

    /// <summary>
    /// Closes card mix and its popup, then returns to the unit profile tooltip with the actor
    /// shown.
    /// </summary>
    static public void ProcCloseCardMix()
    {
        CardMix.Show( false, 6 );
        CpUI_InvenCardPopUp.Close();
        TooltipUnit.Show( true, m_UnitInfo, TooltipUnit.eState.UnitProfile );
        TooltipUnit.ShowActorAndTopLayer( true );
    }

    static public void ProcCloseSoulStoneMix()
    {
        SoulStoneMix.Show( false, 6 );
    }

    /// <summary>
    /// After equipping or unequipping, the tooltip and panel are refreshed. The open item popup is
    /// re-sorted and redrawn with its current state and tab, and the comparison tooltips and card
    /// popup are closed.
    /// </summary>
    static public void PostEvent_EquipUnequipItem()
    {
        if(TooltipUnit.IsShow())
        {
            TooltipUnit.UpdateUI( m_UnitInfo );
            TooltipUnit.ShowActorAndTopLayer( true );
        }

        if(CpUI_InvenItemPopUp.IsShow())
        {
            InvenSort.Sort( eInven.eItem );
            CpUI_InvenItemPopUp.UpdateUI( CpUI_InvenItemPopUp.m_eUIState, CpUI_InvenItemPopUp.m_eTab );
        }

        CpUI_UnitProfile.UpdateUI();

        TooltipItem.Close( eTTSide.Left );
        TooltipItem.Close( eTTSide.Right );
        CpUI_InvenCardPopUp.Close();

        TooltipUnit.Update_EquipUnequipItem();
    }

    /// <summary>
    /// Same refresh as after equip, without redrawing the profile panel or closing the card popup.
    /// </summary>
    static public void PostEvent_DismantleItem()
    {
        if(TooltipUnit.IsShow())
        {
            TooltipUnit.UpdateUI( m_UnitInfo );
            TooltipUnit.ShowActorAndTopLayer( true );
        }

        if(CpUI_InvenItemPopUp.IsShow())
        {
            InvenSort.Sort( eInven.eItem );
            CpUI_InvenItemPopUp.UpdateUI( CpUI_InvenItemPopUp.m_eUIState, CpUI_InvenItemPopUp.m_eTab );
        }

        TooltipItem.Close( eTTSide.Left );
        TooltipItem.Close( eTTSide.Right );
    }

    /// <summary>
    /// Same refresh as after dismantling an item.
    /// </summary>
    static public void PostEvent_SellItem()
    {
        if(TooltipUnit.IsShow())
        {
            TooltipUnit.UpdateUI( m_UnitInfo );
            TooltipUnit.ShowActorAndTopLayer( true );
        }

        if(CpUI_InvenItemPopUp.IsShow())
        {
            InvenSort.Sort( eInven.eItem );
            CpUI_InvenItemPopUp.UpdateUI( CpUI_InvenItemPopUp.m_eUIState, CpUI_InvenItemPopUp.m_eTab );
        }

        TooltipItem.Close( eTTSide.Left );
        TooltipItem.Close( eTTSide.Right );
    }

}
