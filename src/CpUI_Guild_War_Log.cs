/*
 * Shows the guild war log as a scrolling list, one row per entry of the static
 * Guild.m_aGuildWarLogData. Show creates or reuses the single instance in m_This, binds
 * UpdateUI_Slot as the list callback, and then refreshes the list and the title text. Each row is
 * drawn as an attack record or a defense record, depending on whether the entry's guild name
 * differs from the player's guild name.
 */
using UnityEngine;
using System;
using LitJson;

public class CpUI_Guild_War_Log : MonoBehaviour
{
    public CpUIList m_CpUIList;
    public UIDraggablePanel m_DragablePanel;

    public UILabel m_ulWarInfoTitle;

    //------------------------------------------------------------------------------------------
    public CpUI_Guild_War_Log_Slot[] m_aGuildWarLog = new CpUI_Guild_War_Log_Slot[8];

    //------------------------------------------------------------------------------------------
    public static CpUI_Guild_War_Log m_This = null;

    public static bool IsShow() 
    {
        if( m_This == null )
            return false;

        return true;
    }
    /// <summary>
    /// Follows the same lifecycle as the info screen. The prefab is created once under the clipping
    /// root at z = -70, and every open rebinds the callback and refreshes. Closing hands the object
    /// to CpDestroy and returns null.
    /// </summary>
    public static CpUI_Guild_War_Log Show( bool bShow )
    {
        if( bShow == false )
        {
            if( m_This == null )
                return null;

            CpDestroy.Begin( m_This.gameObject, 0.0f );
            return null;
        }

        if( m_This == null )
        {
            //로딩 열기
            GameObject objUI = ResourceMgr.Instantiate( "UI", "Guild_War_Log", eLoadType.AssetBundle );
            m_This = objUI.GetComponent<CpUI_Guild_War_Log>();
            if( m_This == null )
            {
                CpDebug.Log( "CpUI_Store 없음 Prefabs/UI/CpUI_Guild_War_Log" );
                return null;
            }

            objUI.transform.parent        = UIMgr.UIClipping.transform;
            objUI.transform.localPosition = new Vector3( 0.0f, 0.0f, -70.0f );
            objUI.transform.localScale    = new Vector3( 1.0f, 1.0f, 1.0f );
            UIMgr.AdjustUISize( objUI );
        }

        m_This.m_CpUIList.onUpdateList  = m_This.UpdateUI_Slot;

        m_This.Update_UI();
        m_This.UpdateUI_KW();

        return m_This;
    }

    /// <summary>
    /// A slot whose member index lies outside the log list is hidden, and a valid one is activated
    /// again, so a slot hidden earlier comes back.
    /// </summary>
    public void UpdateUI_Slot( int nListIdx, int nDataIdx )
    {
        if( nListIdx < 0 || nListIdx >= m_aGuildWarLog.Length )
            return;

        if( nDataIdx < 0 || nDataIdx >= Guild.m_aGuildWarLogData.Count )
        {
            m_aGuildWarLog[nListIdx].gameObject.SetActive( false );
            return;
        }

        m_aGuildWarLog[nListIdx].gameObject.SetActive( true );

        // An entry whose szGuildName differs from the player's guild is drawn as an attack, with
        // the attacker named before the defender; otherwise it is drawn as a defense, with the
        // defender first. A nonzero byStealFlag picks the message variant that also receives the
        // flag count as a third format argument.
        if( Guild.m_aGuildWarLogData[nDataIdx].szGuildName != Guild.m_Guild.szName )
        {
            CpTweenCmd.Texture( m_aGuildWarLog[nListIdx].m_utBackPanel.gameObject, "UITexture_Etc", "Img_guildbattle_ATK", 0.0f, false, eShader.Alpha );
            Utility.SetTextWithFont( m_aGuildWarLog[nListIdx].m_ulAttackDefense, KW.Get( "STR_GUILDWAR14" ), true, true );
            if( Guild.m_aGuildWarLogData[nDataIdx].byStealFlag == 0 )
            {
                Utility.SetTextWithFont( m_aGuildWarLog[nListIdx].m_ulBattleMsg, string.Format(KW.Get( "STR_GUILDWAR_MSG08" ), Guild.m_aGuildWarLogData[nDataIdx].szAttackName.ToString(), Guild.m_aGuildWarLogData[nDataIdx].szDeffenseName.ToString()), true, true );
            }
            else
            {
                Utility.SetTextWithFont( m_aGuildWarLog[nListIdx].m_ulBattleMsg, string.Format(KW.Get( "STR_GUILDWAR_MSG03" ), Guild.m_aGuildWarLogData[nDataIdx].szAttackName.ToString(), Guild.m_aGuildWarLogData[nDataIdx].szDeffenseName.ToString(), Guild.m_aGuildWarLogData[nDataIdx].byStealFlag), true, true );
            }
        }
        else
        {
            CpTweenCmd.Texture( m_aGuildWarLog[nListIdx].m_utBackPanel.gameObject, "UITexture_Etc", "Img_guildbattle_DEF", 0.0f, false, eShader.Alpha );
            Utility.SetTextWithFont( m_aGuildWarLog[nListIdx].m_ulAttackDefense, KW.Get( "STR_GUILDWAR15" ), true, true );
            if( Guild.m_aGuildWarLogData[nDataIdx].byStealFlag == 0 )
            {
                Utility.SetTextWithFont( m_aGuildWarLog[nListIdx].m_ulBattleMsg, string.Format(KW.Get( "STR_GUILDWAR_MSG07" ), Guild.m_aGuildWarLogData[nDataIdx].szDeffenseName.ToString(), Guild.m_aGuildWarLogData[nDataIdx].szAttackName.ToString()), true, true );
            }
            else
            {
                Utility.SetTextWithFont( m_aGuildWarLog[nListIdx].m_ulBattleMsg, string.Format(KW.Get( "STR_GUILDWAR_MSG06" ), Guild.m_aGuildWarLogData[nDataIdx].szDeffenseName.ToString(), Guild.m_aGuildWarLogData[nDataIdx].szAttackName.ToString(), Guild.m_aGuildWarLogData[nDataIdx].byStealFlag), true, true );
            }
        }
    }

    public void Update_UI()
    {
        m_CpUIList.m_nStartLineIdx = 0;
        m_CpUIList.Reposition();
        m_CpUIList.UpdateListAll();
        m_DragablePanel.RestrictWithinBounds( false );
    }

    /// <summary>
    /// Sets the title from the STR_BATTLEINFO_LIST text, the same key the info screen uses for its
    /// war-info button.
    /// </summary>
    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont( m_ulWarInfoTitle, KW.Get( "STR_BATTLEINFO_LIST" ), true, true );
    }
}
