/*
 * Shows and hides one shared battle arena panel. On first show it loads the panel from an asset
 * bundle, puts it under the UI clipping root, and fades it and its six child panels in over 0.3
 * seconds. Show keeps the live instance in a static field and hooks the three lists' onUpdateList
 * callbacks to the slot methods below. It then routes the requested state to UpdateUI_BattleArena,
 * which records the state statically, swaps tab sprites, shows or hides the lists and sets their
 * row counts. The slot methods fill one row each from BArenaTbl by data index, and give even and
 * odd rows different frame sprites.
 */
using UnityEngine;
using System.Security.Cryptography;


using LitJson;

public class CpUI_Area_BattleArena : MonoBehaviour
{
    /// <summary>
    /// The single live instance, null while the panel is closed. Show(false) clears it at once,
    /// even during the fade-out, so a following Show(true) builds a fresh instance instead of
    /// reusing the fading one.
    /// </summary>
    static CpUI_Area_BattleArena	m_This;
	
	public GameObject 		m_Menu_Battle_Arena;
	public GameObject 		m_Menu_Battle_Arena_List;
	public GameObject 		m_Menu_Battle_Arena_Reward_List;
	public GameObject 		m_Menu_Battle_Arena_Buff_List;
	public GameObject 		m_Menu_Status;
	
    public UIPanel m_upBattle;
    public UIPanel m_upBattle_Reward;
    public UIPanel m_upBattle_Buff;
    public UIPanel m_upTray;
    public UIPanel m_upBg;
    public UIPanel m_upScale;

	public CpUIList					m_CpUIList_BattleArena;
	public GameObject				m_ArenaTab_MyRank;	
	public GameObject				m_ArenaTab_Reward;	
	public CpUIList					m_CpUIList_BattleArenaReward;			
	public CpUIList					m_CpUIList_BattleArenaBuff;
	
	public UISprite		m_BattleArena_Tab_Kanavan;
	public UISprite		m_BattleArena_Tab_Serdin;
	public UISprite		m_BattleArena_Tab_MyRank;	
	public UISprite		m_BattleArena_Tab_Reward;	
	public UILabel		m_ArenaTab_Rank;				// 랭킹 점수 및 랭킹 표시.
	public UILabel		m_ArenaTab_Score;				
    public UILabel      m_ulTabTitle;
	public UILabel		m_ArenaTab_ClassText;			
	public UISprite		m_ArenaTab_Class;				
	public CpUI_UnitIcon m_ArenaTab_MyRank_UnitIcon;	// 대표 유닛.
	public UISprite		m_Reward_Class;					
	public UISprite		m_Reward_Box;					
	public UISprite		m_Reward_Button;				
	public UILabel		m_Reward_ClassText;	
	
	public UILabel		m_InfoMessage;

	///////////////////////////////////////////////////
	// 전투 경기장 정보 표시
	public CpUI_Area_BattleArena_Item[] m_aItem_BattleArena = new CpUI_Area_BattleArena_Item[8];

    /// <summary>
    /// Starts at CNT, meaning no tab has been chosen yet. UpdateUI_BattleArena writes it and
    /// UpdateUI_Slot_BattleArena reads it to choose Kanavan or Serdin art. Because it is static, it
    /// keeps the last tab after the panel is destroyed.
    /// </summary>
    public static eBattleArenaUIState m_CurrentBattleArenaUI = eBattleArenaUIState.CNT;

    //////////////////////////////////////////////////
    // 경기장 보상 정보 표시
    public CpUI_Area_Arena_Reward_Item[]  m_aItem_BattleArenaReward = new CpUI_Area_Arena_Reward_Item[8];

    /// <summary>
    /// Row frame sprites. Rows with an even list index get _0 and odd rows get _1, which gives
    /// alternating stripes in all three lists.
    /// </summary>
    string m_strFrameImg_0 = "Frame_List01_02";
    string m_strFrameImg_1 = "Frame_List01_03";

    string m_strSerdinBG = "Img_List_Serdin";
    string m_strKanvanBG = "Img_List_Kanavan";

    string m_strSerdinIcon = "Img_List_SerdinIcon";
    string m_strKanavanIcon = "Img_List_KanavanIcon";

    //////////////////////////////////////////////////
    // 경기장 버프 정보 표시
    public CpUI_Area_Arena_BuffInfo_Item[] m_aItem_BattleArenaBuff = new CpUI_Area_Arena_BuffInfo_Item[8];

    /// <summary>
    /// Show passes its int nState through a plain cast, so 0 is MyRank and the default 1 is
    /// Carnavan. CNT has no case in UpdateUI_BattleArena, so it only gets recorded as the current
    /// state.
    /// </summary>
    public enum eBattleArenaUIState
    {
        MyRank,
        Carnavan,
        Serdin,
        Reward,
        CNT
    };

	public void Check()
	{
    }


    /// <summary>
    /// Fade length for both showing and hiding. Destruction is scheduled 0.1 s later so the
    /// fade-out can finish first.
    /// </summary>
    const float fFadeTime = 0.3f;

    /// <summary>
    /// With bShow false, always returns null: the panel is destroyed at once, or faded and
    /// destroyed after 0.4 s, or nothing happens if it is not open. With bShow true, the instance
    /// is created only if missing, but the tab refresh runs on every call, so Show(true, state) on
    /// an open panel just switches tabs without fading again. Returns null if the loaded object has
    /// no CpUI_Area_BattleArena component.
    /// </summary>
    public static CpUI_Area_BattleArena Show(bool bShow, int nState = 1, bool bDestroyImmediately = false)
	{
		if(bShow == false)
		{
			if(m_This == null) return	null;
			
            if(bDestroyImmediately)
            {
                Destroy ( m_This.gameObject );
            }
            else
            {
                // The root and each child panel get their own alpha tween, all with the same
                // duration, so every part fades together.
                CpTweenCmd.Alpha(m_This.gameObject, fFadeTime, 0f, 0, UITweener.Method.EaseOut, UITweener.Style.Once);

                CpTweenCmd.Alpha(m_This.m_upBattle_Reward.gameObject, fFadeTime, 0f, 0, UITweener.Method.EaseOut, UITweener.Style.Once);
                CpTweenCmd.Alpha(m_This.m_upBattle_Buff.gameObject, fFadeTime, 0f, 0, UITweener.Method.EaseOut, UITweener.Style.Once);
                CpTweenCmd.Alpha(m_This.m_upBattle.gameObject, fFadeTime, 0f, 0, UITweener.Method.EaseOut, UITweener.Style.Once);
                CpTweenCmd.Alpha(m_This.m_upTray.gameObject, fFadeTime, 0f, 0, UITweener.Method.EaseOut, UITweener.Style.Once);
                CpTweenCmd.Alpha(m_This.m_upBg.gameObject, fFadeTime, 0f, 0, UITweener.Method.EaseOut, UITweener.Style.Once);
                CpTweenCmd.Alpha(m_This.m_upScale.gameObject, fFadeTime, 0f, 0, UITweener.Method.EaseOut, UITweener.Style.Once);

                CpTweenCmd.Destroy(m_This.gameObject, fFadeTime +0.1f);
            }
			// Cleared before the delayed destroy fires, so the object still fading out no longer
			// counts as shown.
			m_This = null;
			
			return null;
		}
		
        if (m_This == null)
        {
            GameObject InstanceUI = ResourceMgr.Instantiate("UI", "Map_Area_BattleArena", eLoadType.AssetBundle);

            m_This = InstanceUI.GetComponent<CpUI_Area_BattleArena>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Map_Area");
                return null;
            }
            
            m_This.Check ();
            // The callbacks are wired before the first UpdateUI, so when a list refreshes its rows
            // they are filled by the slot methods below.
            m_This.m_CpUIList_BattleArena.onUpdateList = m_This.UpdateUI_Slot_BattleArena;
			m_This.m_CpUIList_BattleArenaReward.onUpdateList = m_This.UpdateUI_Slot_BattleArena_Reward;
            m_This.m_CpUIList_BattleArenaBuff.onUpdateList = m_This.UpdateUI_Slot_BattleArena_Buff;
            // 포지션 조정.
            InstanceUI.transform.parent = UIMgr.UIClipping.transform;
            InstanceUI.transform.localPosition = new Vector3(0f,0f,0f);
            InstanceUI.transform.localScale = new Vector3(1f,1f,1f);
            // Runs after parenting and resetting position and scale, so the size adjustment works
            // on the panel already under the clipping root.
            UIMgr.AdjustUISize(InstanceUI);

            // Fades in to full alpha, the mirror of the 0.3 s fade-out above.
            CpTweenCmd.Alpha(m_This.gameObject, fFadeTime, 1, 0, UITweener.Method.EaseIn, UITweener.Style.Once);

            CpTweenCmd.Alpha(m_This.m_upBattle_Reward.gameObject, fFadeTime, 1, 0, UITweener.Method.EaseIn, UITweener.Style.Once);
            CpTweenCmd.Alpha(m_This.m_upBattle_Buff.gameObject, fFadeTime, 1, 0, UITweener.Method.EaseIn, UITweener.Style.Once);
            CpTweenCmd.Alpha(m_This.m_upBattle.gameObject, fFadeTime, 1, 0, UITweener.Method.EaseIn, UITweener.Style.Once);
            CpTweenCmd.Alpha(m_This.m_upTray.gameObject, fFadeTime, 1, 0, UITweener.Method.EaseIn, UITweener.Style.Once);
            CpTweenCmd.Alpha(m_This.m_upScale.gameObject, fFadeTime, 1, 0, UITweener.Method.EaseIn, UITweener.Style.Once);
            CpTweenCmd.Alpha(m_This.m_upBg.gameObject, fFadeTime, 1, 0, UITweener.Method.EaseIn, UITweener.Style.Once);
		}

        m_This.UpdateKW();
		
        // Runs for new and existing instances alike. An nState outside 0..4 still becomes the
        // stored state but matches no tab case.
        m_This.UpdateUI((eBattleArenaUIState)nState);
		
        return m_This;
	}

	
	public void UpdateKW()
	{
	}
	public void UpdateUI(eBattleArenaUIState nState)
	{  
        UpdateUI_BattleArena(nState);

	}
    /// <summary>
    /// nDataIdx is only logged when the list index is out of range; otherwise the row is laid out
    /// purely from m_CurrentBattleArenaUI. For the Carnavan and Serdin tabs, the name label goes
    /// right of the level label and the rank label goes left of the rank text. Any other state
    /// leaves the layout alone and only sets the frame sprite.
    /// </summary>
    public void UpdateUI_Slot_BattleArena(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_aItem_BattleArena.Length)
        {
            CpDebug.Log(nDataIdx);
            return;
        }
        switch (m_CurrentBattleArenaUI)
        {
            case eBattleArenaUIState.Carnavan:
                m_aItem_BattleArena[nListIdx].m_KingdomBG.spriteName = m_strKanvanBG;
                m_aItem_BattleArena[nListIdx].m_KingdomIcon.spriteName = m_strKanavanIcon;

                // Relative Size를 얻어와서 레벨을 얻어온다.
                Vector2 UserLevelRelative = m_aItem_BattleArena[nListIdx].m_UserLevel.relativeSize;
                Vector3 pos = m_aItem_BattleArena[nListIdx].m_UserLevel.transform.localPosition;
                // Name x is the level label's x plus its relative width times its x scale plus a
                // 10-unit gap, and it sits 3.5 lower. Example: level at x 20, relative width 3,
                // scale 12 gives 20 + 36 + 10 = 66.
                m_aItem_BattleArena[nListIdx].m_UserName.transform.localPosition = new Vector3(pos.x + ((UserLevelRelative.x * m_aItem_BattleArena[nListIdx].m_UserLevel.transform.localScale.x) +10), pos.y - 3.5f, pos.z);

                Vector2 UserRankRelative = m_aItem_BattleArena[nListIdx].m_UserRankText.relativeSize;
                pos = m_aItem_BattleArena[nListIdx].m_UserRankText.transform.localPosition;
                m_aItem_BattleArena[nListIdx].m_UserRank.transform.localPosition = new Vector3(pos.x - ((UserRankRelative.x * m_aItem_BattleArena[nListIdx].m_UserLevel.transform.localScale.x) + 10), pos.y, pos.z);
                break;
            case eBattleArenaUIState.Serdin:
                // Only the Serdin branch turns the row on; the Carnavan branch leaves its active
                // state unchanged.
                m_aItem_BattleArena[nListIdx].gameObject.SetActive(true);

                m_aItem_BattleArena[nListIdx].m_KingdomBG.spriteName = m_strSerdinBG;
                m_aItem_BattleArena[nListIdx].m_KingdomIcon.spriteName = m_strSerdinIcon;

                // Relative Size를 얻어와서 레벨을 얻어온다.
                Vector2 UserLevelRelative2 = m_aItem_BattleArena[nListIdx].m_UserLevel.relativeSize;
                Vector3 pos2 = m_aItem_BattleArena[nListIdx].m_UserLevel.transform.localPosition;
                m_aItem_BattleArena[nListIdx].m_UserName.transform.localPosition = new Vector3(pos2.x + ((UserLevelRelative2.x * m_aItem_BattleArena[nListIdx].m_UserLevel.transform.localScale.x) + 10), pos2.y - 3.5f, pos2.z);

                Vector2 UserRankRelative2 = m_aItem_BattleArena[nListIdx].m_UserRankText.relativeSize;
                pos2 = m_aItem_BattleArena[nListIdx].m_UserRankText.transform.localPosition;
                m_aItem_BattleArena[nListIdx].m_UserRank.transform.localPosition = new Vector3(pos2.x - ((UserRankRelative2.x * m_aItem_BattleArena[nListIdx].m_UserLevel.transform.localScale.x) + 10), pos2.y, pos2.z);
                break;
            default:
                break;
        }

        string szFrameBGImg = m_strFrameImg_0;

        // Example: list rows 0, 2 and 4 get m_strFrameImg_0, and rows 1, 3 and 5 get
        // m_strFrameImg_1. m_FrameBG is null-checked because a row may not have one.
        if (nListIdx % 2 == 0)
            szFrameBGImg = m_strFrameImg_0;
        else
            szFrameBGImg = m_strFrameImg_1 ;

        if (m_aItem_BattleArena[nListIdx].m_FrameBG != null)
            m_aItem_BattleArena[nListIdx].m_FrameBG.spriteName = szFrameBGImg;
    }

	/// <summary>
	/// Fills one reward row with the arena class icon, the class name and up to three rewards. The
	/// row is switched on before the table lookup, so a null table entry leaves the row visible
	/// with whatever it showed before.
	/// </summary>
	public void UpdateUI_Slot_BattleArena_Reward(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_aItem_BattleArenaReward.Length)
        {
            CpDebug.Log(nDataIdx);
            return;
        }

        // The valid data range 0..22 matches the 23 rows that UpdateUI_BattleArena sets on this
        // list. Rows outside it are hidden rather than filled.
        if (nDataIdx < 0 || nDataIdx >= 23)
        {
			
            m_aItem_BattleArenaReward[nListIdx].gameObject.SetActive(false);
			return;
		}
		m_aItem_BattleArenaReward[nListIdx].gameObject.SetActive(true);

        CBArenaData BArenaData = BArenaTbl.GetData (nDataIdx);

		if (BArenaData == null)
			return;
			
        m_aItem_BattleArenaReward[nListIdx].m_ArenaClass.spriteName = BArenaData.Icon;
		Utility.SetTextWithFont ( m_aItem_BattleArenaReward[nListIdx].m_ClassText, BArenaData.Name[(int)Main.m_eLanguage], true, true );
			

        // Each arena entry is read for three rewards. A `continue` after a failed unit or item
        // lookup skips only that reward, leaving its text and slot unchanged.
        for (int i = 0; i < 3; i++)
        {
			switch((eRewardType)BArenaData.aReward[i].nType)
			{
				case eRewardType.Unit:
				{
                    CUnitData UnitData = UnitTbl.GetData(BArenaData.aReward[i].Code);
                    if (UnitData == null)
						continue;
							
					Utility.SetTextWithFont ( m_aItem_BattleArenaReward[nListIdx].m_aReward[i], string.Format("{0} {1} ", UnitData.aName[(int)Main.m_eLanguage], KW.Get("STR_MSG_PIECE")), true,true );
					m_aItem_BattleArenaReward[nListIdx].m_aItemSlot[i].gameObject.SetActive(true);
				}
				break;
				
				case eRewardType.Item:
				case eRewardType.Card:
				case eRewardType.Gold:
				case eRewardType.HeroCoin:
				case eRewardType.Gem:
				case eRewardType.GP:
				case eRewardType.GCoin:
				{
					CItemData	ItemData = ItemTbl.GetData(BArenaData.aReward[i].Code);
					if ( ItemData == null )
						continue;

                    string StringValue = string.Empty;

                    // Builds the short count for the slot badge. 2500 becomes 2.5 and is formatted
                    // with N1 as "2.5K", 3000 divides evenly and gives "3K", and 1000 is not above
                    // the threshold, so it stays "1000".
                    if(BArenaData.aReward[i].nValue > 1000)
                    {
                        if ( BArenaData.aReward[i].nValue % 1000 != 0)
                            StringValue = (BArenaData.aReward[i].nValue / 1000f).ToString ("N1") + "K";
                        else
                            StringValue = (BArenaData.aReward[i].nValue / 1000f).ToString ( ) + "K";
                    }
                    else
                    {
                        StringValue = BArenaData.aReward[i].nValue.ToString();
                    }

					Utility.SetTextWithFont ( m_aItem_BattleArenaReward[nListIdx].m_aReward[i], string.Format("{0} {1}{2} ", ItemData.aName[(int)Main.m_eLanguage], BArenaData.aReward[i].nValue, KW.Get("STR_MSG_PIECE")), true,true );
					// The slot is filled from the item data first, then its count label is
					// overwritten with the short count built above.
					m_aItem_BattleArenaReward[nListIdx].m_aItemSlot[i].UpdateData( ItemData );
					Utility.SetTextWithFont( m_aItem_BattleArenaReward[nListIdx].m_aItemSlot[i].m_Count, string.Format("{0}", StringValue), true,true );
					m_aItem_BattleArenaReward[nListIdx].m_aItemSlot[i].gameObject.SetActive(true);
				}
				break;
				// Gacha rewards leave both the text and the slot as they were.
				case eRewardType.Gacha:
					break;
				case eRewardType.Gacha_11:
					break;
				// Unknown reward types blank the text and hide the slot, so a row reused from
				// earlier data shows nothing in that position.
				default:
				{
					Utility.SetTextWithFont ( m_aItem_BattleArenaReward[nListIdx].m_aReward[i], string.Empty , true ,true );
					m_aItem_BattleArenaReward[nListIdx].m_aItemSlot[i].gameObject.SetActive(false);
				}
				break;
				
			}
		}

		string 	szFrameBGImg = m_strFrameImg_0;
		
		if(nListIdx % 2 == 0)
			szFrameBGImg = m_strFrameImg_0;
		else
			szFrameBGImg = m_strFrameImg_1 ; 

        if (m_aItem_BattleArenaReward[nListIdx].m_FrameBG != null)
            m_aItem_BattleArenaReward[nListIdx].m_FrameBG.spriteName = szFrameBGImg;
	}
    // 버프 보여주기
    public void UpdateUI_Slot_BattleArena_Buff(int nListIdx, int nDataIdx)
    {
        if (nListIdx < 0 || nListIdx >= m_aItem_BattleArenaBuff.Length)
        {
            CpDebug.Log(nDataIdx);
            return;
        }

        if (nDataIdx < 0 || nDataIdx >= 23)
        {

            m_aItem_BattleArenaBuff[nListIdx].gameObject.SetActive(false);
            return;
        }
        m_aItem_BattleArenaBuff[nListIdx].gameObject.SetActive(true);

        CBArenaData BArenaData = BArenaTbl.GetData(nDataIdx);

        if (BArenaData == null)
            return;

        m_aItem_BattleArenaBuff[nListIdx].m_ArenaClass.spriteName = BArenaData.Icon;
        Utility.SetTextWithFont(m_aItem_BattleArenaBuff[nListIdx].m_ClassText, BArenaData.Name[(int)Main.m_eLanguage], true, true);


        for (int i = 0; i < 3; i++)
        {
            if ((int)BArenaData.aEffect[i].eEffect < 0 || (int)BArenaData.aEffect[i].eEffect >= 116)
                continue;

            // A flat value wins over a multiplier and is truncated to an int, so 12.7 shows as 12.
            // A multiplier shows as a truncated percent, so 0.155 shows as 15%.
            if (BArenaData.aEffect[i].fAddValue != 0)
            {
                Utility.SetTextWithFont(m_aItem_BattleArenaBuff[nListIdx].m_aBuff[i],
                    TooltipItem.GetOptionString(BArenaData.aEffect[i].eEffect) + ((int)(BArenaData.aEffect[i].fAddValue)).ToString(), true, true);
            }
            else if (BArenaData.aEffect[i].fMultiValue != 0)
            {
                Utility.SetTextWithFont(m_aItem_BattleArenaBuff[nListIdx].m_aBuff[i],
                    TooltipItem.GetOptionString(BArenaData.aEffect[i].eEffect) + ((int)(BArenaData.aEffect[i].fMultiValue * 100f)).ToString() + "%", true, true);
            }
        }

        string szFrameBGImg = m_strFrameImg_0;

        if (nListIdx % 2 == 0)
            szFrameBGImg = m_strFrameImg_0;
        else
            szFrameBGImg = m_strFrameImg_1;

        if (m_aItem_BattleArenaBuff[nListIdx].m_FrameBG != null)
            m_aItem_BattleArenaBuff[nListIdx].m_FrameBG.spriteName = szFrameBGImg;

    }

    public void UpdateUI_MyRewardState()
    {
    }
	/// <summary>
	/// Sets the current state first, then switches the four tab sprites to show the selected one as
	/// on. Carnavan and Serdin show the 23-row buff list and hide the reward list and both info
	/// panels. MyRank also hides the main list and fills the my-rank panel. Reward shows the 23-row
	/// reward list and hides the buff list.
	/// </summary>
	public void UpdateUI_BattleArena (eBattleArenaUIState subState)
	{
		m_CurrentBattleArenaUI = subState;

		switch ( subState )
		{
            case eBattleArenaUIState.Carnavan:
                m_BattleArena_Tab_Kanavan.spriteName = "Btn_kanavan_RankingList_On";
                m_BattleArena_Tab_Serdin.spriteName = "Btn_Serdin_RankingList_Off";
                m_BattleArena_Tab_MyRank.spriteName = "Btn_My_RankingList_Off";
                m_BattleArena_Tab_Reward.spriteName = "Btn_Reward_RankingList_Off";

                // MakePixelPerfect resizes each tab widget to its new sprite's native size, since
                // the on and off sprites are swapped in place.
                m_BattleArena_Tab_Kanavan.MakePixelPerfect();
                m_BattleArena_Tab_Serdin.MakePixelPerfect();
                m_BattleArena_Tab_MyRank.MakePixelPerfect();
                m_BattleArena_Tab_Reward.MakePixelPerfect();

                m_ArenaTab_MyRank.gameObject.SetActive(false);
                m_ArenaTab_Reward.gameObject.SetActive(false);
                Utility.SetTextWithFont(m_ulTabTitle, KW.Get("STR_MESSAGE_42"), true, true);

                m_CpUIList_BattleArenaReward.gameObject.SetActive(false);

                // The count is set before Reposition and UpdateListAll, so the list lays out and
                // refreshes 23 rows, matching the data range the slot methods accept.
                m_CpUIList_BattleArenaBuff.m_nItemCnt = 23;
                m_CpUIList_BattleArenaBuff.Reposition();
                m_CpUIList_BattleArenaBuff.UpdateListAll();
                m_CpUIList_BattleArenaBuff.gameObject.SetActive(true);

                Utility.SetTextWithFont(m_InfoMessage, KW.Get("STR_MESSAGE_40"), true, true);
                break;
            case eBattleArenaUIState.Serdin:
                m_BattleArena_Tab_Kanavan.spriteName = "Btn_kanavan_RankingList_Off";
                m_BattleArena_Tab_Serdin.spriteName = "Btn_Serdin_RankingList_On";
                m_BattleArena_Tab_MyRank.spriteName = "Btn_My_RankingList_Off";
                m_BattleArena_Tab_Reward.spriteName = "Btn_Reward_RankingList_Off";

                m_BattleArena_Tab_Kanavan.MakePixelPerfect();
                m_BattleArena_Tab_Serdin.MakePixelPerfect();
                m_BattleArena_Tab_MyRank.MakePixelPerfect();
                m_BattleArena_Tab_Reward.MakePixelPerfect();

                m_ArenaTab_MyRank.gameObject.SetActive(false);
                m_ArenaTab_Reward.gameObject.SetActive(false);
                Utility.SetTextWithFont(m_ulTabTitle, KW.Get("STR_MESSAGE_42"), true, true);

                m_CpUIList_BattleArenaReward.gameObject.SetActive(false);

                m_CpUIList_BattleArenaBuff.m_nItemCnt = 23;
                m_CpUIList_BattleArenaBuff.Reposition();
                m_CpUIList_BattleArenaBuff.UpdateListAll();
                m_CpUIList_BattleArenaBuff.gameObject.SetActive(true);

                Utility.SetTextWithFont(m_InfoMessage, KW.Get("STR_MESSAGE_40"), true, true);
                break;
			case eBattleArenaUIState.MyRank:
				m_BattleArena_Tab_Kanavan.spriteName = "Btn_kanavan_RankingList_Off";
				m_BattleArena_Tab_Serdin.spriteName = "Btn_Serdin_RankingList_Off";
				m_BattleArena_Tab_MyRank.spriteName = "Btn_My_RankingList_On";
				m_BattleArena_Tab_Reward.spriteName = "Btn_Reward_RankingList_Off";
				m_BattleArena_Tab_Kanavan.MakePixelPerfect();
				m_BattleArena_Tab_Serdin.MakePixelPerfect();
				m_BattleArena_Tab_MyRank.MakePixelPerfect();
				m_BattleArena_Tab_Reward.MakePixelPerfect();
				
				m_CpUIList_BattleArena.gameObject.SetActive(false);
				m_CpUIList_BattleArenaReward.gameObject.SetActive(false);
				Utility.SetTextWithFont(m_ulTabTitle, KW.Get("STR_MESSAGE_42"), true, true);
				
				m_CpUIList_BattleArenaBuff.m_nItemCnt = 23;
				m_CpUIList_BattleArenaBuff.Reposition();
				m_CpUIList_BattleArenaBuff.UpdateListAll();
				m_CpUIList_BattleArenaBuff.gameObject.SetActive(true);
				
				m_ArenaTab_MyRank.gameObject.SetActive(true);
				m_ArenaTab_Reward.gameObject.SetActive(false);
				
				Utility.SetTextWithFont(m_ArenaTab_Rank, User.BattleArenaData.nRanking.ToString(), true, true);
				// The class text and class sprite both come from the same GetArenaClass(nRanking)
				// result, so they always agree with the rank label above.
				Utility.SetTextWithFont(m_ArenaTab_ClassText, BattleArena.GetArenaClassString(BattleArena.GetArenaClass(User.BattleArenaData.nRanking)), true, true);
				m_ArenaTab_Class.spriteName = BattleArena.GetArenaClassSpriteName(BattleArena.GetArenaClass(User.BattleArenaData.nRanking));
				
				// The icon is updated only when a normal-party leader exists; otherwise it keeps
				// its earlier content.
				CUnitInfo UnitInfo = User.GetCurPartyLeader(eParty.Normal);
				if ( UnitInfo != null )
				{
					m_ArenaTab_MyRank_UnitIcon.UpdateUI( UnitInfo, true, true, true ); 
					
				}
				else
				{
				}
				
				Utility.SetTextWithFont(m_InfoMessage, KW.Get("STR_MESSAGE_40"), true, true);
				break;
			case eBattleArenaUIState.Reward:
				m_BattleArena_Tab_Kanavan.spriteName = "Btn_kanavan_RankingList_Off" ;
				m_BattleArena_Tab_Serdin.spriteName = "Btn_Serdin_RankingList_Off";
				m_BattleArena_Tab_MyRank.spriteName = "Btn_My_RankingList_Off";
				m_BattleArena_Tab_Reward.spriteName = "Btn_Reward_RankingList_On";
				m_BattleArena_Tab_Kanavan.MakePixelPerfect();
				m_BattleArena_Tab_Serdin.MakePixelPerfect();
				m_BattleArena_Tab_MyRank.MakePixelPerfect();
				m_BattleArena_Tab_Reward.MakePixelPerfect();
				
				m_CpUIList_BattleArena.gameObject.SetActive(false);
				m_ArenaTab_MyRank.gameObject.SetActive(false);
				m_ArenaTab_Reward.gameObject.SetActive(true);
				Utility.SetTextWithFont(m_ulTabTitle, KW.Get("STR_MESSAGE_43"), true, true);
				
				m_CpUIList_BattleArenaReward.m_nItemCnt = 23;
				m_CpUIList_BattleArenaReward.Reposition();
				m_CpUIList_BattleArenaReward.UpdateListAll();
				m_CpUIList_BattleArenaReward.gameObject.SetActive(true);

                m_CpUIList_BattleArenaBuff.gameObject.SetActive(false);
				
				Utility.SetTextWithFont(m_ulTabTitle, KW.Get("STR_MESSAGE_39"), true, true);
				break;
		}
	}
}
