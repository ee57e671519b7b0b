/*
 * Shows the guild war screen that sets the player's guild (Guild.m_Guild, m_MyWarMemberList,
 * m_MyBattleRoom) against the opposing guild (m_WarGuild, m_WarMemberList, m_WarBattleRoom), all
 * read from static Guild state. Show creates or reuses the single instance kept in m_This. It then
 * binds the two CpUIList onUpdateList callbacks and calls Update_UI, which fills the header labels
 * and refreshes both lists. The bound handlers UpdateUI_Slot_Ally and UpdateUI_Slot_Enemy each
 * take a slot index and a member index. Flag totals and per-member flags come from scanning
 * entries 0..29 of each battle room's aUserData by user name, and Update redraws a war countdown
 * every frame.
 */
using UnityEngine;
using System;
using LitJson;

/// <summary>
/// CpUI_Guild_War_Info
/// </summary>
public class CpUI_Guild_War_Info : MonoBehaviour
{
    /// <summary>
    /// Scrolling lists for the two member columns; their onUpdateList callbacks are rebound on
    /// every Show and their item counts are set in Update_UI.
    /// </summary>
    public CpUIList m_CpUIList_Ally;
    public CpUIList m_CpUIList_Enemy;
    public UIDraggablePanel m_UIDraggablePanel_Ally;
    public UIDraggablePanel m_UIDraggablePanel_Enemy;

    //------------------------------------------------------------------------------------------

    public CpUI_Guild_War_Info_Slot[] m_aGuildWarSlotAlly = new CpUI_Guild_War_Info_Slot[8];
    /// <summary>
    /// Eight slot widgets per side, indexed by the list index passed to the slot handlers; a list
    /// index outside 0..Length-1 is ignored by those handlers.
    /// </summary>
    public CpUI_Guild_War_Info_Slot[] m_aGuildWarSlotEnemy = new CpUI_Guild_War_Info_Slot[8];

    //------------------------------------------------------------------------------------------

    public UISprite m_usMark_Ally;
    public UISprite m_usMark_Enemy;

    public UILabel m_ulLv_Ally;
    public UILabel m_ulLv_Enemy;

    public UILabel m_ulRank_Ally;
    public UILabel m_ulRank_Enemy;

    public UILabel m_ulName_Ally;
    public UILabel m_ulName_Enemy;

    public UILabel m_ulFlag_Ally;
    public UILabel m_ulFlag_Enemy;

    public UILabel m_ulBtnPartyEdit;
    public UILabel m_ulBtnWarInfo;

    //------------------------------------------------------------------------------------------

    public UILabel m_ulTime;

    /// <summary>
    /// Seconds left on the war clock, recomputed by Update_Time each frame and clamped at zero.
    /// </summary>
    private long m_tWarTime;


    //------------------------------------------------------------------------------------------
    public static CpUI_Guild_War_Info m_This = null;

    /// <summary>
    /// Checks only whether the static reference m_This is set.
    /// </summary>
    public static bool IsShow() 
    {
        if( m_This == null )
            return false;

        return true;
    }
    /// <summary>
    /// Opening creates the prefab only when no instance exists, so repeated calls reuse it but
    /// still rebind the callbacks and refresh all data. Closing also closes CpUI_Guild_War_Preview
    /// and hands the object to CpDestroy. Returns the instance, or null when closing or when the
    /// prefab lacks this component.
    /// </summary>
    public static CpUI_Guild_War_Info Show( bool bShow )
    {
        if( bShow == false )
        {
            if( m_This == null )
                return null;

            //로딩 닫기
            CpUI_Guild_War_Preview.Show( false );

            CpDestroy.Begin( m_This.gameObject, 0.0f );
            return null;
        }

        if( m_This == null )
        {
            //로딩 열기
            GameObject objUI = ResourceMgr.Instantiate( "UI", "Guild_War_Info", eLoadType.AssetBundle );
            m_This = objUI.GetComponent<CpUI_Guild_War_Info>();
            if( m_This == null )
            {
                CpDebug.Log( "CpUI_Guild_War_Info 없음 Prefabs/UI/Guild_War" );
                return null;
            }

            // Parents the new object under the shared clipping root at z = -10 with unit scale
            // before UIMgr adjusts its size.
            objUI.transform.parent        = UIMgr.UIClipping.transform;
            objUI.transform.localPosition = new Vector3( 0.0f, 0.0f, -10.0f );
            objUI.transform.localScale    = new Vector3( 1.0f, 1.0f, 1.0f );
            UIMgr.AdjustUISize( objUI );
        }

        // Bound before Update_UI runs, so the list refresh inside Update_UI reaches this
        // instance's slot handlers.
        m_This.m_CpUIList_Ally.onUpdateList  = m_This.UpdateUI_Slot_Ally;
        m_This.m_CpUIList_Enemy.onUpdateList = m_This.UpdateUI_Slot_Enemy;

        //내 길드 갱신
		m_This.Update_UI();

        return m_This;
    }

    /// <summary>
    /// Fills both header columns and resets both lists from the current Guild data. It dereferences
    /// m_Guild, m_WarGuild, the rank data, both member lists and both battle rooms, so all of these
    /// must be loaded before Show(true).
    /// </summary>
    public void Update_UI()
    {
        Utility.SetTextWithFont( m_ulName_Ally, Guild.m_Guild.szName, true, true );
        Utility.SetTextWithFont( m_ulName_Enemy, Guild.m_WarGuild.szName, true, true );

        Utility.SetTextWithFont( m_ulLv_Ally, "LV." + Guild.m_Guild.nLv.ToString(), true, true );
        Utility.SetTextWithFont( m_ulLv_Enemy, "LV." + Guild.m_WarGuild.nLv.ToString(), true, true );

        
        // A ranking of 0 is shown as the KW.Get("STR_MESSAGE_22") text followed by " -"; any other
        // value is shown after a space, e.g. that text plus " 12".
        if( Guild.m_MyGuildRankData.nRanking == 0 )
        {
            Utility.SetTextWithFont( m_ulRank_Ally, KW.Get( "STR_MESSAGE_22" ) + " -", true, true );
        }
        else
        {
            Utility.SetTextWithFont( m_ulRank_Ally, KW.Get( "STR_MESSAGE_22" ) + " " + Guild.m_MyGuildRankData.nRanking.ToString(), true, true );
        }

        if( Guild.m_WarBattleRoom.nRank == 0 )
        {
            Utility.SetTextWithFont( m_ulRank_Enemy, KW.Get( "STR_MESSAGE_22" ) + " -", true, true );
        }
        else
        {
            Utility.SetTextWithFont( m_ulRank_Enemy, KW.Get( "STR_MESSAGE_22" ) + " " + Guild.m_WarBattleRoom.nRank.ToString(), true, true );
        }


        // Flag text is the collected flags over three per member. For example, 10 members holding
        // 3, 2 and 1 flags between them show "6/30".
        Utility.SetTextWithFont( m_ulFlag_Ally, GuildFlagCount() + "/" + (Guild.m_MyWarMemberList.Count*3).ToString(), true, true );
        Utility.SetTextWithFont( m_ulFlag_Enemy, WarGuildFlagCount() + "/" + (Guild.m_WarMemberList.Count*3).ToString(), true, true );

        Utility.SetTextWithFont( m_ulBtnPartyEdit, KW.Get( "STR_MENU_PARTYORGANIZE" ), true, true );
        Utility.SetTextWithFont( m_ulBtnWarInfo, KW.Get( "STR_BATTLEINFO_LIST" ), true, true );

        {
            // The item count follows the member list, and the list restarts from line index 1.
            // Reposition and UpdateListAll then redraw it, and RestrictWithinBounds(false) keeps
            // the scroll panel inside its bounds after the size change.
            m_CpUIList_Ally.m_nItemCnt = Guild.m_MyWarMemberList.Count;
            m_CpUIList_Ally.m_nStartLineIdx = 1;
            m_CpUIList_Ally.Reposition();
            m_CpUIList_Ally.UpdateListAll();
            m_UIDraggablePanel_Ally.RestrictWithinBounds( false );
        }

        {
            m_CpUIList_Enemy.m_nItemCnt = Guild.m_WarMemberList.Count;
            m_CpUIList_Enemy.m_nStartLineIdx = 1;
            m_CpUIList_Enemy.Reposition();
            m_CpUIList_Enemy.UpdateListAll();
            m_UIDraggablePanel_Enemy.RestrictWithinBounds( false );
        }

        
    }

    /// <summary>
    /// Returns true when the enemy member at nIdx has a room entry with tBattleTime above zero. The
    /// scan covers entries 0..29 and stops at the first entry whose szUser equals the member's
    /// name, so a later entry with the same name is never examined. nIdx must be a valid index into
    /// m_WarMemberList.
    /// </summary>
    public bool BattleCheckState( int nIdx )
    {
        for( int i=0; i<30; i++ )
        {
            if( Guild.m_WarMemberList[nIdx].szName == Guild.m_WarBattleRoom.aUserData[i].szUser )
            {
                if( Guild.m_WarBattleRoom.aUserData[i].tBattleTime > 0 )
                {
                    return true;
                }
                break;
            }
        }

        return false;
    }

   /// <summary>
   /// Enemy slot handler. For one enemy member it writes the name and level, the fight count out of
   /// 2, the flag icons, the VS button and the leader unit icon.
   /// </summary>
   public void UpdateUI_Slot_Enemy( int nListIdx, int nDataIdx )
   {
       if( nListIdx < 0 || nListIdx >= m_aGuildWarSlotEnemy.Length )
           return;

       // A member index past the end hides the slot. For example, with 5 members, a slot asked to
       // show member 5 or later is hidden.
       if( nDataIdx < 0 || nDataIdx >= Guild.m_WarMemberList.Count )
       {
           m_aGuildWarSlotEnemy[nListIdx].gameObject.SetActive( false );
           return;
       }

       // [a0a0a0] is an NGUI colour tag that greys the text. The level is put into the name text,
       // so the separate level label is hidden.
       Utility.SetTextWithFont( m_aGuildWarSlotEnemy[nListIdx].m_ulName, "[a0a0a0]Lv." + Guild.m_WarMemberList[nDataIdx].byLv.ToString() + " " + Guild.m_WarMemberList[nDataIdx].szName, true, true );
       m_aGuildWarSlotEnemy[nListIdx].m_ulLv.gameObject.SetActive( false );

	   //적 깃발 체크
	   Utility.SetTextWithFont( m_aGuildWarSlotEnemy[nListIdx].m_ulBattleCountText, string.Empty, true, true );
	   Utility.SetTextWithFont( m_aGuildWarSlotEnemy[nListIdx].m_ulBattleCount, Guild.m_WarMemberList[nDataIdx].byWarCnt.ToString() + "/2", true, true );
       // A flag count of 0 shows the defeat shield instead of flags. Counts 1 to 3 give that many
       // flag01 icons from the left and flag00 for the rest, with all three visible. A value
       // outside 0..3 matches no case and leaves the flag widgets untouched by this call.
       int nFlag = FindWarGuildUserFlag( Guild.m_WarMemberList[nDataIdx].szName );
		
	   switch(nFlag)
	   {
	   case 0:
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[0].spriteName = "Img_guildbattle_flag00";
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[1].spriteName = "Img_guildbattle_flag00";
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[2].spriteName = "Img_guildbattle_flag00";
		   m_aGuildWarSlotEnemy[nListIdx].m_usBtnVS.spriteName = "Btn_RN05";
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[0].gameObject.SetActive( false );
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[1].gameObject.SetActive( false );
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[2].gameObject.SetActive( false );

           // Picks the defeat word texture for the current language, falling back to the English
           // texture for any language not listed.
           string szImgName = string.Empty;

           switch( Main.m_eLanguage )
           {
               case eLanguage.KR: szImgName = "Reward_DefeatShield_Word_KR"; break;
               case eLanguage.EN: szImgName = "Reward_DefeatShield_Word_EN"; break;
               case eLanguage.JP: szImgName = "Reward_DefeatShield_Word_JP"; break;
               case eLanguage.TW: szImgName = "Reward_DefeatShield_Word_TW"; break;
               case eLanguage.CH: szImgName = "Reward_DefeatShield_Word_CH"; break;
               case eLanguage.TH: szImgName = "Reward_DefeatShield_Word_TH"; break;
               case eLanguage.ID: szImgName = "Reward_DefeatShield_Word_ID"; break;
               case eLanguage.DE: szImgName = "Reward_DefeatShield_Word_DE"; break;
               case eLanguage.ES: szImgName = "Reward_DefeatShield_Word_ES"; break;
               case eLanguage.FR: szImgName = "Reward_DefeatShield_Word_FR"; break;
               case eLanguage.IT: szImgName = "Reward_DefeatShield_Word_IT"; break;
               case eLanguage.PT: szImgName = "Reward_DefeatShield_Word_PT"; break;
               case eLanguage.VI: szImgName = "Reward_DefeatShield_Word_VI"; break;
               default:           szImgName = "Reward_DefeatShield_Word_EN"; break;
           }

           CpTweenCmd.Texture( m_aGuildWarSlotEnemy[nListIdx].m_utState.gameObject, "UITexture_Etc", szImgName, 0.0f, false, eShader.Alpha );
           m_aGuildWarSlotEnemy[nListIdx].m_usDefeat.gameObject.SetActive( true );
           m_aGuildWarSlotEnemy[nListIdx].m_utState.gameObject.SetActive( true );
		   break;
	   case 1:
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[0].spriteName = "Img_guildbattle_flag01";
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[1].spriteName = "Img_guildbattle_flag00";
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[2].spriteName = "Img_guildbattle_flag00";
		   m_aGuildWarSlotEnemy[nListIdx].m_usBtnVS.spriteName = "Btn_RN02";
           m_aGuildWarSlotEnemy[nListIdx].m_usDefeat.gameObject.SetActive( false );
           m_aGuildWarSlotEnemy[nListIdx].m_utState.gameObject.SetActive( false );
           m_aGuildWarSlotEnemy[nListIdx].m_usFlag[0].gameObject.SetActive( true );
           m_aGuildWarSlotEnemy[nListIdx].m_usFlag[1].gameObject.SetActive( true );
           m_aGuildWarSlotEnemy[nListIdx].m_usFlag[2].gameObject.SetActive( true );
		   break;
	   case 2:
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[0].spriteName = "Img_guildbattle_flag01";
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[1].spriteName = "Img_guildbattle_flag01";
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[2].spriteName = "Img_guildbattle_flag00";
		   m_aGuildWarSlotEnemy[nListIdx].m_usBtnVS.spriteName = "Btn_RN02";
           m_aGuildWarSlotEnemy[nListIdx].m_usDefeat.gameObject.SetActive( false );
           m_aGuildWarSlotEnemy[nListIdx].m_utState.gameObject.SetActive( false );
           m_aGuildWarSlotEnemy[nListIdx].m_usFlag[0].gameObject.SetActive( true );
           m_aGuildWarSlotEnemy[nListIdx].m_usFlag[1].gameObject.SetActive( true );
           m_aGuildWarSlotEnemy[nListIdx].m_usFlag[2].gameObject.SetActive( true );
		   break;
	   case 3:
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[0].spriteName = "Img_guildbattle_flag01";
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[1].spriteName = "Img_guildbattle_flag01";
		   m_aGuildWarSlotEnemy[nListIdx].m_usFlag[2].spriteName = "Img_guildbattle_flag01";
		   m_aGuildWarSlotEnemy[nListIdx].m_usBtnVS.spriteName = "Btn_RN02";
           m_aGuildWarSlotEnemy[nListIdx].m_usDefeat.gameObject.SetActive( false );
           m_aGuildWarSlotEnemy[nListIdx].m_utState.gameObject.SetActive( false );
           m_aGuildWarSlotEnemy[nListIdx].m_usFlag[0].gameObject.SetActive( true );
           m_aGuildWarSlotEnemy[nListIdx].m_usFlag[1].gameObject.SetActive( true );
           m_aGuildWarSlotEnemy[nListIdx].m_usFlag[2].gameObject.SetActive( true );
		   break;
	   }

       // Overrides the button sprite set in the switch. A member whose room entry has tBattleTime
       // above zero gets Btn_RN05 and the STR_BATTLEINFO_BATTLE text. Otherwise the button is
       // Btn_RN02 when the member still holds flags and Btn_RN05 when it holds none.
       if( BattleCheckState(nDataIdx) )
       {
           m_aGuildWarSlotEnemy[nListIdx].m_usBtnVS.spriteName = "Btn_RN05";
           Utility.SetTextWithFont( m_aGuildWarSlotEnemy[nListIdx].m_ulBtnVS, KW.Get( "STR_BATTLEINFO_BATTLE" ), true, true );
       }
       else
       {
		   if( nFlag > 0 )
			   m_aGuildWarSlotEnemy[nListIdx].m_usBtnVS.spriteName = "Btn_RN02";
		   else
			   m_aGuildWarSlotEnemy[nListIdx].m_usBtnVS.spriteName = "Btn_RN05";

           Utility.SetTextWithFont( m_aGuildWarSlotEnemy[nListIdx].m_ulBtnVS, KW.Get( "STR_GUILDWAR11" ), true, true );
       }

       //유닛
       CUnitData StunitData = UnitTbl.GetData( Guild.m_WarMemberList[nDataIdx].leaderUnitData.wIdx );
       // The leader unit's table row supplies the icon, grade and attribute; level and upgrade
       // come from the member's own leader data.
       m_aGuildWarSlotEnemy[nListIdx].m_CpUI_UnitIcon.UpdateUI( StunitData.IconCode, StunitData.grade, StunitData.attribute, Guild.m_WarMemberList[nDataIdx].leaderUnitData.byLevel, Guild.m_WarMemberList[nDataIdx].leaderUnitData.byUpgrade );
   }

	/// <summary>
	/// Sums byFlag over room entries 0..29 whose non-empty name equals an ally member name, and
	/// returns the total as text. A name listed twice among the members is added twice. For
	/// example, entries for members holding 3, 2 and 0 flags give "5".
	/// </summary>
	public string GuildFlagCount()
	{
		int nCount = 0;
		for( int i=0; i<30; i++ )
		{
			if( Guild.m_MyBattleRoom.aUserData[i].szUser != string.Empty )
			{
				for( int k=0; k<Guild.m_MyWarMemberList.Count; k++ )
				{
					if( Guild.m_MyBattleRoom.aUserData[i].szUser == Guild.m_MyWarMemberList[k].szName )
					{
						nCount += Guild.m_MyBattleRoom.aUserData[i].byFlag;
					}
				}
			}
		}
		return nCount.ToString();
	}

	/// <summary>
	/// Same sum as GuildFlagCount, but over the enemy battle room and the enemy member list.
	/// </summary>
	public string WarGuildFlagCount()
	{
		int nCount = 0;
		for( int i=0; i<30; i++ )
		{
			if( Guild.m_WarBattleRoom.aUserData[i].szUser != string.Empty )
			{
				for( int k=0; k<Guild.m_WarMemberList.Count; k++ )
				{
					if( Guild.m_WarBattleRoom.aUserData[i].szUser == Guild.m_WarMemberList[k].szName )
					{
						nCount += Guild.m_WarBattleRoom.aUserData[i].byFlag;
					}
				}
			}
		}
		return nCount.ToString();
	}

	/// <summary>
	/// Returns the byFlag of the first enemy room entry named name among entries 0..29, or 0 when
	/// none matches. The slot handler shows a 0 as the defeat state.
	/// </summary>
	public int FindWarGuildUserFlag( string name )
	{
		int nCount = 0;
		for( int i=0; i<30; i++ )
		{
			if( Guild.m_WarBattleRoom.aUserData[i].szUser == name )
			{
				nCount = Guild.m_WarBattleRoom.aUserData[i].byFlag;
				break;
			}
		}
		return nCount;
	}

	/// <summary>
	/// Ally counterpart of FindWarGuildUserFlag that reads m_MyBattleRoom instead.
	/// </summary>
	public int FindGuildUserFlag( string name )
	{
		int nCount = 0;
		for( int i=0; i<30; i++ )
		{
			if( Guild.m_MyBattleRoom.aUserData[i].szUser == name )
			{
				nCount = Guild.m_MyBattleRoom.aUserData[i].byFlag;
				break;
			}
		}
		return nCount;
	}

    /// <summary>
    /// Ally slot handler bound in Show. It works like the enemy handler but has no VS button, and
    /// the defeat widgets are switched on before the defeat texture is loaded.
    /// </summary>
    public void UpdateUI_Slot_Ally( int nListIdx, int nDataIdx )
    {
        if( nListIdx < 0 || nListIdx >= m_aGuildWarSlotAlly.Length )
            return;

        if( nDataIdx < 0 || nDataIdx >= Guild.m_MyWarMemberList.Count )
        {
            m_aGuildWarSlotAlly[nListIdx].gameObject.SetActive( false );
            return;
        }

        Utility.SetTextWithFont( m_aGuildWarSlotAlly[nListIdx].m_ulName, "[a0a0a0]Lv." + Guild.m_MyWarMemberList[nDataIdx].byLv.ToString() + " " + Guild.m_MyWarMemberList[nDataIdx].szName, true, true );
        // The level label stays hidden even though its text is set just below, because the name
        // text already carries the level.
        m_aGuildWarSlotAlly[nListIdx].m_ulLv.gameObject.SetActive( false );
        Utility.SetTextWithFont( m_aGuildWarSlotAlly[nListIdx].m_ulLv, "Lv." + Guild.m_MyWarMemberList[nDataIdx].byLv.ToString(), true, true );
        
        //아군 깃발 체크
        Utility.SetTextWithFont( m_aGuildWarSlotAlly[nListIdx].m_ulBattleCountText, string.Empty, true, true );
        Utility.SetTextWithFont( m_aGuildWarSlotAlly[nListIdx].m_ulBattleCount, Guild.m_MyWarMemberList[nDataIdx].byWarCnt.ToString() + "/2", true, true );
		
		// Uses the same 0..3 mapping as the enemy slot: 0 shows the defeat shield, and 1 to 3
		// light that many flags from the left.
		int nFlag = FindGuildUserFlag( Guild.m_MyWarMemberList[nDataIdx].szName );
		switch(nFlag)
		{
		case 0:
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[0].spriteName = "Img_guildbattle_flag00";
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[1].spriteName = "Img_guildbattle_flag00";
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[2].spriteName = "Img_guildbattle_flag00";
			
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[0].gameObject.SetActive( false );
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[1].gameObject.SetActive( false );
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[2].gameObject.SetActive( false );
			
			m_aGuildWarSlotAlly[nListIdx].m_usDefeat.gameObject.SetActive( true );
			m_aGuildWarSlotAlly[nListIdx].m_utState.gameObject.SetActive( true );

            string szImgName = string.Empty;
            switch( Main.m_eLanguage )
            {
                case eLanguage.KR: szImgName = "Reward_DefeatShield_Word_KR"; break;
                case eLanguage.EN: szImgName = "Reward_DefeatShield_Word_EN"; break;
                case eLanguage.JP: szImgName = "Reward_DefeatShield_Word_JP"; break;
                case eLanguage.TW: szImgName = "Reward_DefeatShield_Word_TW"; break;
                case eLanguage.CH: szImgName = "Reward_DefeatShield_Word_CH"; break;
                case eLanguage.TH: szImgName = "Reward_DefeatShield_Word_TH"; break;
                case eLanguage.ID: szImgName = "Reward_DefeatShield_Word_ID"; break;
                case eLanguage.DE: szImgName = "Reward_DefeatShield_Word_DE"; break;
                case eLanguage.ES: szImgName = "Reward_DefeatShield_Word_ES"; break;
                case eLanguage.FR: szImgName = "Reward_DefeatShield_Word_FR"; break;
                case eLanguage.IT: szImgName = "Reward_DefeatShield_Word_IT"; break;
                case eLanguage.PT: szImgName = "Reward_DefeatShield_Word_PT"; break;
                case eLanguage.VI: szImgName = "Reward_DefeatShield_Word_VI"; break;
                default:           szImgName = "Reward_DefeatShield_Word_EN"; break;
            }

            CpTweenCmd.Texture( m_aGuildWarSlotAlly[nListIdx].m_utState.gameObject, "UITexture_Etc", szImgName, 0.0f, false, eShader.Alpha );
			break;
		case 1:
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[0].spriteName = "Img_guildbattle_flag01";
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[1].spriteName = "Img_guildbattle_flag00";
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[2].spriteName = "Img_guildbattle_flag00";
			m_aGuildWarSlotAlly[nListIdx].m_usDefeat.gameObject.SetActive( false );
			m_aGuildWarSlotAlly[nListIdx].m_utState.gameObject.SetActive( false );
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[0].gameObject.SetActive( true );
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[1].gameObject.SetActive( true );
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[2].gameObject.SetActive( true );
			break;
		case 2:
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[0].spriteName = "Img_guildbattle_flag01";
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[1].spriteName = "Img_guildbattle_flag01";
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[2].spriteName = "Img_guildbattle_flag00";
			m_aGuildWarSlotAlly[nListIdx].m_usDefeat.gameObject.SetActive( false );
			m_aGuildWarSlotAlly[nListIdx].m_utState.gameObject.SetActive( false );
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[0].gameObject.SetActive( true );
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[1].gameObject.SetActive( true );
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[2].gameObject.SetActive( true );
			break;
		case 3:
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[0].spriteName = "Img_guildbattle_flag01";
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[1].spriteName = "Img_guildbattle_flag01";
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[2].spriteName = "Img_guildbattle_flag01";
			m_aGuildWarSlotAlly[nListIdx].m_usDefeat.gameObject.SetActive( false );
			m_aGuildWarSlotAlly[nListIdx].m_utState.gameObject.SetActive( false );
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[0].gameObject.SetActive( true );
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[1].gameObject.SetActive( true );
			m_aGuildWarSlotAlly[nListIdx].m_usFlag[2].gameObject.SetActive( true );
			break;
		}

        //유닛
		CUnitData unitData = UnitTbl.GetData( Guild.m_MyWarMemberList[nDataIdx].leaderUnitData.wIdx );
        m_aGuildWarSlotAlly[nListIdx].m_CpUI_UnitIcon.UpdateUI( unitData.IconCode, unitData.grade, unitData.attribute, Guild.m_MyWarMemberList[nDataIdx].leaderUnitData.byLevel, Guild.m_MyWarMemberList[nDataIdx].leaderUnitData.byUpgrade );
    }

    public void Update_Time()
    {
        // Changes the label only once the login server time is past nWarTime; before that the
        // label keeps whatever text it had.
        if( User.m_tLoginServerTime - Guild.m_MyBattleRoom.nWarTime > 0 )
        {
            // Equals 25200 seconds (7 hours) minus the time since nWarTime, with the current
            // server time taken as m_tLoginServerTime plus (realtimeSinceStartup -
            // m_tLoginClientTime). For example, 3661 seconds since nWarTime leaves 21539.
            m_tWarTime = 25200L - User.m_tLoginServerTime + User.m_tLoginClientTime + Guild.m_MyBattleRoom.nWarTime - (long)Time.realtimeSinceStartup;

            if( m_tWarTime < 0 )
                m_tWarTime = 0;

            // Splits the seconds into parts. For 21539: 21539 / 3600 = 5 hours, (21539 - 18000) /
            // 60 = 58 minutes and 21539 % 60 = 59 seconds, shown as "05:58:59". A clamped 0 shows
            // "00:00:00".
            long hour = m_tWarTime / 3600L;
            long minute = ( m_tWarTime - ( hour * 3600L ) ) / 60L;
            long second = m_tWarTime % 60L;
            
            Utility.SetTextWithFont( m_ulTime, string.Format( "{0:00}:{1:00}:{2:00}", hour, minute, second ), true, true );
        }
    }

    /// <summary>
    /// Unity calls this every frame; the countdown runs only while m_This is set.
    /// </summary>
    void Update()
    {
        if( m_This == null )
            return;

        Update_Time();
    }
}
