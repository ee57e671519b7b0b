/*
 * Shows one chat line as a short-lived banner. Show builds the ChattingMini prefab only when no
 * banner is current, parents it to the normal UI layer and starts a 0.3 s alpha tween to 1. It
 * then passes the message to UpdateUI, which styles it by chat type and pushes the shared expiry
 * time 3 s ahead. Update waits for that time, clears m_This, then fades and destroys the banner,
 * so the next Show creates a fresh one.
 */
using UnityEngine;

public class CpUI_ChattingMini: MonoBehaviour
{
	/// <summary>
	/// Shared by all instances; zero means no expiry is pending, so Update returns at once.
	/// </summary>
	static float	m_fEndTime;

    public UISprite			m_usGrade;		
    public UILabel			m_ulChatMsg;	
    public static CpUI_ChattingMini m_This = null;

	public static void			Show( CChatting chatting ) 
	{
		if ( chatting == null )		return;
		// When a banner is already current it is reused, so a burst of messages replaces its text
		// instead of stacking banners.
		if ( m_This == null && m_This == null )		
		{
			GameObject		goNew = ResourceMgr.Instantiate("UI","ChattingMini");
			m_This = goNew.GetComponent<CpUI_ChattingMini>();
			if ( m_This == null )
			{
				CpDebug.Log("CpUI_ChattingMini 없음 Prefabs/UI/ChattingMini");
				return;
			}
			goNew.transform.parent = UIMgr.UINormal.transform;
			goNew.transform.localPosition = new Vector3( 0, 0, -10 );
			goNew.transform.localScale = new Vector3( 1, 1, 1 );
			
			CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 1.0f, 0, UITweener.Method.EaseOut, UITweener.Style.Once, /*ignoretimescale*/false );			
		}
		
		// UI 셋팅
		m_This.UpdateUI( chatting );
	}

	void	UpdateUI(CChatting chatting) 
	{
		if ( chatting == null )		return;
		
		switch ( chatting.m_eType )
		{
			case eChatting.Defalut:
			case eChatting.Guild:
				m_ulChatMsg.color = new Color( 1.0f, 1.0f, 1.0f );
				Utility.SetTextWithFont(m_ulChatMsg, "" + chatting.m_strID + ": " + chatting.m_strMsg, false, true );
				// Only these two types show the grade sprite, filled from the sender's class;
				// every other branch hides it.
				m_usGrade.gameObject.SetActive(true );
				m_usGrade.spriteName = BattleArena.GetArenaClassSpriteName( chatting.m_eClass );
				
				break;
				
			case eChatting.Notice:
				m_ulChatMsg.color = new Color( 1.0f, 0.0f, 0.0f );
                Utility.SetTextWithFont(m_ulChatMsg, chatting.m_strMsg, true, true);
                m_usGrade.gameObject.SetActive(false);
				break;

			case eChatting.SystemAlram:
				m_ulChatMsg.color = new Color( 1.0f, 1.0f, 0.0f );
                Utility.SetTextWithFont( m_ulChatMsg, chatting.m_strMsg, true, true);
                m_usGrade.gameObject.SetActive(false);
				break;

			case eChatting.Item:
			{
				// If the index has no table row, neither text nor colour changes, so the previous
				// message stays up while the timer below still restarts.
				CItemData	tbl = ItemTbl.GetData(chatting.m_wIndex);
				if ( tbl != null )
				{
					m_ulChatMsg.color = new Color( 1, 1, 1 );					
					eLanguage	str = Utility.GetLanguage( chatting.m_strID ) ;					
					// CNT read from the sender ID is replaced with the client language before it
					// picks the string and indexes aName.
					if ( str == eLanguage.CNT )				str = Main.m_eLanguage;

                    // Grade is shown one-based: an nGrade of 0 renders as ★1.
                    Utility.SetTextWithFont(m_ulChatMsg, "[CEF279]" + string.Format(KW.Get(str, "STR_MESSAGE_69") + "[-]", chatting.m_strID, "[D1B2FF] [ ★" + (tbl.nGrade + 1) + "  " + tbl.aName[(int)str] + "] [-]"), false, true);

                    m_usGrade.gameObject.SetActive(false);
				}
			}
				break;			
				
			case eChatting.Unit:
			{
				CUnitData tbl = UnitTbl.GetData(chatting.m_wIndex );	
				if ( tbl != null )
				{				
					m_ulChatMsg.color = new Color( 1, 1, 1 );

					eLanguage	eLan = Utility.GetLanguage( chatting.m_strID ) ;			
					if ( eLan == eLanguage.CNT )				eLan = Main.m_eLanguage;

                    Utility.SetTextWithFont(m_ulChatMsg, "[CEF279]" + string.Format(KW.Get(eLan, "STR_MESSAGE_69") + "[-]", chatting.m_strID, "[D1B2FF] [ ★" + (tbl.grade + 1) + "  " + tbl.aName[(int)eLan] + "] [-]"), false, true);
                    m_usGrade.gameObject.SetActive(false);
				}			
			}
				break;			
				
			default:
                // Unlike the named types, this branch keeps whatever colour the label last had.
                Utility.SetTextWithFont(m_ulChatMsg, chatting.m_strMsg, true, true);
				m_usGrade.gameObject.SetActive(false);
				break;
		}		
		
		// Every call, even a skipped Item or Unit, keeps the banner up for 3 s from now; a message
		// arriving at 2.5 s extends it to 5.5 s.
		m_fEndTime = Time.time + 3.0f;	
	}
	
	void		Update()
	{
		if ( m_fEndTime == 0 || m_fEndTime > Time.time )		return;
		m_fEndTime = 0;
		if ( m_This == this )		m_This = null;
		CpTweenCmd.Alpha( gameObject, 0.3f, 0, 0, UITweener.Method.EaseOut, UITweener.Style.Once, /*ignoretimescale*/false );			
		// The destroy at 0.4s runs just after the 0.3s fade finishes; m_This is cleared above
		// so the next Show builds a new banner.
		CpTweenCmd.Destroy( gameObject, 0.4f );
	}
	
	void		OnDestroy()
	{
		// Guarded so that destroying a banner that is no longer current leaves a newer one
		// registered.
		if ( m_This == this )		m_This = null;	
	}
}
