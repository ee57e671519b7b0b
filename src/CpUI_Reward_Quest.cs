/*
 * Shows a popup that lists up to six rewards after a quest, mission, stage or general reward
 * event. The static Begin builds the prefab once from an asset bundle, hides its panels, stores
 * the event type in a static field and calls UpdateUI. End fades every panel out, schedules the
 * object's destruction and clears the static instance and type, so the next Begin builds a fresh
 * popup. UpdateUI runs one routine per type, which picks the header and starts the background,
 * icon and touch-prompt tweens, then fills the slots from the shared RewardSys.m_aReward array and
 * spaces the filled slots across the screen.
 */
using UnityEngine;

/// <summary>
/// Value type holding six reward entries and a gold amount. Copying it copies the array reference,
/// so copies share the same six entries. A default-initialized instance has a null array, and Init
/// would throw on it.
/// </summary>
public struct QB_REWARD
{
	public NETWORK.Protocol.REWARD[]	m_aReward;	// 보상목록
	public int							m_nGold;	// 골드 보상

	/// <summary>
	/// The bool argument is never read; any value allocates six fresh entries through REWARD(true).
	/// </summary>
	public QB_REWARD(bool bAlloc)
	{		
		m_aReward = new NETWORK.Protocol.REWARD[6];
		for(int i = 0; i < 6; ++i)
			m_aReward[i] = new NETWORK.Protocol.REWARD(true);

		m_nGold = 0;		
	}

	/// <summary>
	/// Resets the existing six entries in place and zeroes gold without allocating. The array must
	/// already exist, which means the instance was built with the bool constructor.
	/// </summary>
	public void Init()
	{
		for(int i = 0; i < 6; ++i)
			m_aReward[i].Init();
		
		m_nGold = 0;
	}
}

public class CpUI_Reward_Quest : MonoBehaviour
{
    /// <summary>
    /// The one live popup, or null when none is showing. Begin reuses it, IsPlay tests it, and End
    /// clears it.
    /// </summary>
    public static CpUI_Reward_Quest m_This;
    public UIPanel m_PanelRewardIcon;
    public GameObject m_QuestClear_Root;
    public GameObject m_StageClear_Root;
    public GameObject m_MissionClear_Root;

    public UIPanel m_Result_Bg;

    public UIPanel             m_Bg_Black;
    public UIButtonMessage     m_ubmCloseReward;
    /// <summary>
    /// Every loop below indexes slots 0 to 5 directly, so all six must be assigned.
    /// </summary>
    public CpUI_RewardSlot[] m_cpReward = new CpUI_RewardSlot[6];
    
    public UIPanel             m_upTouchScreen;
    public CpCmd               m_cmdTouchScreen;

    public struct S_REWARD
    {
        public eRewardType type;
        public int nValue;    
    }
    public System.Collections.Generic.List<S_REWARD> m_aRewardInfo = new System.Collections.Generic.List<S_REWARD>();  

    /// <summary>
    /// Static, so the type survives between calls. Begin sets it before UpdateUI reads it, and End
    /// sets it back to CNT.
    /// </summary>
    static RewardSys.eType 	m_Type = RewardSys.eType.CNT;

    /// <summary>
    /// Becomes false as soon as End runs, even though the popup keeps fading for another 0.4
    /// seconds.
    /// </summary>
    public static bool	IsPlay()
    {
        if( null == m_This )
            return false;

        return true;
    }

    public static void	Begin( RewardSys.eType type )
    {
        // Any other type returns at once: no popup is built and the stored type is unchanged.
        if (!(type == RewardSys.eType.Quest ||
            type == RewardSys.eType.Mission_Page || 
            type == RewardSys.eType.Mission_Stage ||
				type == RewardSys.eType.StageLvMax ||
            type == RewardSys.eType.Reward) )
            return;

        // A second Begin while the popup is open skips building it and only reruns UpdateUI with
        // the new type.
        if( null == m_This )
        {
            GameObject      goResult = ResourceMgr.Instantiate("UI", "Reward_Quest" , eLoadType.AssetBundle );
            UIMgr.ApplyShader( goResult );
            m_This = goResult.GetComponent<CpUI_Reward_Quest>();
            // If the prefab lacks this component, m_This stays null and m_Type is not set, so
            // IsPlay still reports false.
            if( null == m_This )
            {                
                CpDebug.Log("CpUI_Store 없음 "+"Prefabs/UI/Reward");
                return;
            }

            goResult.transform.parent = UIMgr.UINormal.transform;
            // Assigning transform.parent keeps the world scale, so the local scale is reset after
            // reparenting.
            goResult.transform.localScale = Vector3.one;
            goResult.transform.localPosition = new Vector3(0, 0, -350);

            // These start hidden so that each per-type routine can reveal them with its own
            // tweens.
            m_This.m_upTouchScreen.gameObject.SetActive(false);
            m_This.m_PanelRewardIcon.gameObject.SetActive(false);

            m_This.m_Result_Bg.gameObject.SetActive(false);

            m_This.m_Bg_Black.gameObject.SetActive(false);
        }

        m_Type = type;
        m_This.UpdateUI();
    }    

    public static void End()
    {
        if (m_This == null)
            return;

        // The root and every child UIPanel fade to alpha 0 over 0.3 seconds. The destroy at 0.4
        // seconds waits for the fade to finish.
        CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0, 0, UITweener.Method.EaseOut, UITweener.Style.Once);
        UIPanel[] aPanel = m_This.gameObject.GetComponentsInChildren<UIPanel>();
        foreach (UIPanel panel in aPanel)
        {
            CpTweenCmd.Alpha( panel.gameObject, 0.3f, 0, 0, UITweener.Method.EaseOut, UITweener.Style.Once);
        }        

        CpTweenCmd.Destroy(m_This.gameObject, 0.4f);

        // Cleared at once rather than after destruction, so a Begin called during the fade builds
        // a new popup instead of reusing the dying one.
        m_This = null;
        m_Type = RewardSys.eType.CNT;
    }

    /// <summary>
    /// UI 표시 변경하기
    /// </summary>
    public void UpdateUI()
    {

        // Any other value, such as CNT when this is called after End, skips straight to the slot
        // refresh.
        switch(m_Type)
        {
        case RewardSys.eType.Quest:
            UpdateUI_Quest();
            break;
		case RewardSys.eType.StageLvMax:
			UpdateUI_StageLvMax();
			break;
        case RewardSys.eType.Reward:
                UpdateUI_Reward();
                break;
        case RewardSys.eType.Mission_Page:
        case RewardSys.eType.Mission_Stage:
                UpdateUI_Mission(m_Type);
                break;
        }

        UpdateUI_RewardItem();
    }
    public void UpdateUI_RewardItem()
    {
        // Hiding every slot first keeps slots from an earlier call from staying visible.
        for (int i = 0; i < 6; i++)
        {
            m_cpReward[i].gameObject.SetActive(false);        
        }

        // nCount is the next free slot. Rewards with wIdx 0 count as empty and are skipped, as are
        // types not listed, so the filled slots stay packed from slot 0.
        int nCount = 0;
        for (int i = 0; i < 6; i++)
        {
            if (RewardSys.m_aReward[i].wIdx == 0)
                continue;
            switch ((eRewardType)RewardSys.m_aReward[i].byType)
            {
            case eRewardType.Card:
            case eRewardType.Unit:
            case eRewardType.Item:
            case eRewardType.SP:
            case eRewardType.GP:
            case eRewardType.Gold:
            case eRewardType.Gem:
            case eRewardType.GCoin:
            case eRewardType.AP:
            case eRewardType.HeroCoin:
                // The slot is switched on before UpdateData is tried. If UpdateData returns false,
                // nCount does not advance and the next reward reuses that slot. For example, with
                // entries 0 and 2 valid and entry 1 rejected, slot 1 ends up showing entry 2 and
                // nCount is 2.
                m_cpReward[nCount].gameObject.SetActive(true);
                if (m_cpReward[nCount].UpdateData(RewardSys.m_aReward[i]))
                {
                    nCount++;
                }
                break;
            default:
                break;
            }
        }

        // Sets the active flags again for the final count, which hides any slot left on at or past
        // nCount by a rejected reward. It then centres the slots on x = 0. Two slots sit at ±150,
        // three are 250 apart, and four to six are 200 apart: for four, the x values are -300,
        // -100, 100 and 300.
        switch (nCount)
        {
        case 0:
            m_cpReward[0].gameObject.SetActive(false);
            m_cpReward[1].gameObject.SetActive(false);
            m_cpReward[2].gameObject.SetActive(false);
            m_cpReward[3].gameObject.SetActive(false);
            m_cpReward[4].gameObject.SetActive(false);
            m_cpReward[5].gameObject.SetActive(false);
            break;
        case 1:
            m_cpReward[0].gameObject.SetActive(true);
            m_cpReward[1].gameObject.SetActive(false);
            m_cpReward[2].gameObject.SetActive(false);
            m_cpReward[3].gameObject.SetActive(false);
            m_cpReward[4].gameObject.SetActive(false);
            m_cpReward[5].gameObject.SetActive(false);

            m_cpReward[0].transform.localPosition = new Vector3(0, 0, 0);

            break;
        case 2:
            m_cpReward[0].gameObject.SetActive(true);
            m_cpReward[1].gameObject.SetActive(true);
            m_cpReward[2].gameObject.SetActive(false);
            m_cpReward[3].gameObject.SetActive(false);
            m_cpReward[4].gameObject.SetActive(false);
            m_cpReward[5].gameObject.SetActive(false);

            m_cpReward[0].transform.localPosition = new Vector3(-150, 0, 0);
            m_cpReward[1].transform.localPosition = new Vector3(150, 0, 0);
            break;
        case 3:
            m_cpReward[0].gameObject.SetActive(true);
            m_cpReward[1].gameObject.SetActive(true);
            m_cpReward[2].gameObject.SetActive(true);
            m_cpReward[3].gameObject.SetActive(false);
            m_cpReward[4].gameObject.SetActive(false);
            m_cpReward[5].gameObject.SetActive(false);

            m_cpReward[0].transform.localPosition = new Vector3(-250, 0, 0);
            m_cpReward[1].transform.localPosition = new Vector3(0, 0, 0);
            m_cpReward[2].transform.localPosition = new Vector3(250, 0, 0);
            break;
        case 4:
            m_cpReward[0].gameObject.SetActive(true);
            m_cpReward[1].gameObject.SetActive(true);
            m_cpReward[2].gameObject.SetActive(true);
            m_cpReward[3].gameObject.SetActive(true);
            m_cpReward[4].gameObject.SetActive(false);
            m_cpReward[5].gameObject.SetActive(false);

            m_cpReward[0].transform.localPosition = new Vector3(-300, 0, 0);
            m_cpReward[1].transform.localPosition = new Vector3(-100, 0, 0);
            m_cpReward[2].transform.localPosition = new Vector3(100, 0, 0);
            m_cpReward[3].transform.localPosition = new Vector3(300, 0, 0);
            break;
        case 5:
            m_cpReward[0].gameObject.SetActive(true);
            m_cpReward[1].gameObject.SetActive(true);
            m_cpReward[2].gameObject.SetActive(true);
            m_cpReward[3].gameObject.SetActive(true);
            m_cpReward[4].gameObject.SetActive(true);
            m_cpReward[5].gameObject.SetActive(false);

            m_cpReward[0].transform.localPosition = new Vector3(-400, 0, 0);
            m_cpReward[1].transform.localPosition = new Vector3(-200, 0, 0);
            m_cpReward[2].transform.localPosition = new Vector3(0, 0, 0);
            m_cpReward[3].transform.localPosition = new Vector3(200, 0, 0);
            m_cpReward[4].transform.localPosition = new Vector3(400, 0, 0);
            break;
        case 6:
            m_cpReward[0].gameObject.SetActive(true);
            m_cpReward[1].gameObject.SetActive(true);
            m_cpReward[2].gameObject.SetActive(true);
            m_cpReward[3].gameObject.SetActive(true);
            m_cpReward[4].gameObject.SetActive(true);
            m_cpReward[5].gameObject.SetActive(true);

            m_cpReward[0].transform.localPosition = new Vector3(-500, 0, 0);
            m_cpReward[1].transform.localPosition = new Vector3(-300, 0, 0);
            m_cpReward[2].transform.localPosition = new Vector3(-100, 0, 0);
            m_cpReward[3].transform.localPosition = new Vector3(100, 0, 0);
            m_cpReward[4].transform.localPosition = new Vector3(300, 0, 0);
            m_cpReward[5].transform.localPosition = new Vector3(500, 0, 0);
            break;
        }
               
    }

	/// <summary>
	/// Shows the stage-clear header and runs the same animation sequence as the quest, mission and
	/// reward routines.
	/// </summary>
	public void	UpdateUI_StageLvMax()
	{
		m_PanelRewardIcon.gameObject.SetActive( true );
        m_QuestClear_Root.SetActive(false);
        m_StageClear_Root.SetActive(true);
        m_MissionClear_Root.SetActive(false);
		m_Result_Bg.gameObject.SetActive( false );

		SoundMgr.PlayUIEffectSound("Minigame_Gameover_Renewal");

		m_Bg_Black.gameObject.SetActive( true );
		// from is set after Begin, so the black backdrop fades in from fully transparent to 1 over
		// 0.5 seconds, whatever its alpha was before.
		TweenAlpha t = TweenAlpha.Begin( m_Bg_Black.gameObject , 0.5f, 1.0f );
		t.from = 0.0f;

        CpTweenCmd.Active(gameObject, m_Result_Bg.gameObject, true , 0.2f);
		m_ubmCloseReward.enabled = true;
		// The result background starts 1400 units to the left and tweens to the origin.
		m_Result_Bg.transform.localPosition = new Vector3( -1400 , 0 , 0 );

        CpTweenCmd.Position(m_Result_Bg.gameObject, 0.2f, new Vector3(0, 0, 0), 0.2f, UITweener.Method.EaseOut, UITweener.Style.Once);

		// The icon panel starts invisible at double size, then tweens back to scale 1 and alpha 1.
		m_PanelRewardIcon.alpha = 0.0f;
		m_PanelRewardIcon.gameObject.transform.localScale = new Vector3( 2 , 2 , 2);
        CpTweenCmd.Active(gameObject, m_PanelRewardIcon.gameObject, true, 0.5f);
		CpTweenCmd.Scale(m_PanelRewardIcon.gameObject, 0.2f, new Vector3(1, 1, 1), 0.5f,UITweener.Method.EaseIn,UITweener.Style.Once);
		CpTweenCmd.Alpha(m_PanelRewardIcon.gameObject, 0.2f, 1.0f, 0.5f, UITweener.Method.Linear, UITweener.Style.Once);


		m_upTouchScreen.gameObject.SetActive( true );
		// The touch prompt starts transparent, and the two ping-pong alpha tweens then vary its
		// alpha back and forth.
		m_upTouchScreen.alpha = 0.0f;
		CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1, 1.7f, UITweener.Method.Linear , UITweener.Style.PingPong );
		CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1, 0, UITweener.Method.Linear, UITweener.Style.PingPong);

		// Both the enum and the string form of the close command are set on the touch target.
		m_cmdTouchScreen.Cmd = eCmd.CloseReward;
		m_cmdTouchScreen.UICmd = "CloseReward";
	}
    /// <summary>
    /// Same sequence as UpdateUI_StageLvMax, but it shows the quest-clear header instead.
    /// </summary>
    public void UpdateUI_Quest()
    {
        m_PanelRewardIcon.gameObject.SetActive( true );
        m_QuestClear_Root.SetActive(true);
        m_StageClear_Root.SetActive(false);
        m_MissionClear_Root.SetActive(false);
        m_Result_Bg.gameObject.SetActive( false );

		SoundMgr.PlayUIEffectSound("Minigame_Gameover_Renewal");

        m_Bg_Black.gameObject.SetActive( true );
        TweenAlpha t = TweenAlpha.Begin( m_Bg_Black.gameObject , 0.5f, 1.0f );
        t.from = 0.0f;

        CpTweenCmd.Active(gameObject, m_Result_Bg.gameObject, true , 0.2f);
        m_ubmCloseReward.enabled = true;
        m_Result_Bg.transform.localPosition = new Vector3( -1400 , 0 , 0 );

        CpTweenCmd.Position(m_Result_Bg.gameObject, 0.2f, new Vector3(0, 0, 0), 0.2f, UITweener.Method.EaseOut, UITweener.Style.Once);

        m_PanelRewardIcon.alpha = 0.0f;
        m_PanelRewardIcon.gameObject.transform.localScale = new Vector3( 2 , 2 , 2);
        CpTweenCmd.Active(gameObject, m_PanelRewardIcon.gameObject, true, 0.5f);
        CpTweenCmd.Scale(m_PanelRewardIcon.gameObject, 0.2f, new Vector3(1, 1, 1), 0.5f,UITweener.Method.EaseIn,UITweener.Style.Once);
        CpTweenCmd.Alpha(m_PanelRewardIcon.gameObject, 0.2f, 1.0f, 0.5f, UITweener.Method.Linear, UITweener.Style.Once);


		m_upTouchScreen.gameObject.SetActive( true );
		m_upTouchScreen.alpha = 0.0f;
		CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1, 1.7f, UITweener.Method.Linear , UITweener.Style.PingPong );
		CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1, 0, UITweener.Method.Linear, UITweener.Style.PingPong);

		m_cmdTouchScreen.Cmd = eCmd.CloseReward;
		m_cmdTouchScreen.UICmd = "CloseReward";
    }
    public void UpdateUI_Mission( RewardSys.eType type)
    {
        // Mission_Page shows the mission-clear header. Mission_Stage shows none of the three
        // headers. The rest of the sequence is the same for both.
        if (type == RewardSys.eType.Mission_Page)
        {
            m_PanelRewardIcon.gameObject.SetActive(true);
            m_QuestClear_Root.SetActive(false);
            m_StageClear_Root.SetActive(false);
            m_MissionClear_Root.SetActive(true);
        }
        else
        {
            m_PanelRewardIcon.gameObject.SetActive(true);
            m_QuestClear_Root.SetActive(false);
            m_StageClear_Root.SetActive(false);
            m_MissionClear_Root.SetActive(false);
        }
        m_Result_Bg.gameObject.SetActive(false);

		SoundMgr.PlayUIEffectSound("Minigame_Gameover_Renewal");

        m_Bg_Black.gameObject.SetActive(true);
        TweenAlpha t = TweenAlpha.Begin(m_Bg_Black.gameObject, 0.5f, 1.0f);
        t.from = 0.0f;

        CpTweenCmd.Active(gameObject, m_Result_Bg.gameObject, true, 0.2f);
        m_ubmCloseReward.enabled = true;
        m_Result_Bg.transform.localPosition = new Vector3(-1400, 0, 0);

        CpTweenCmd.Position(m_Result_Bg.gameObject, 0.2f, new Vector3(0, 0, 0), 0.2f, UITweener.Method.EaseOut, UITweener.Style.Once);

        m_PanelRewardIcon.alpha = 0.0f;
        m_PanelRewardIcon.gameObject.transform.localScale = new Vector3(2, 2, 2);
        CpTweenCmd.Active(gameObject, m_PanelRewardIcon.gameObject, true, 0.5f);
        CpTweenCmd.Scale(m_PanelRewardIcon.gameObject, 0.2f, new Vector3(1, 1, 1), 0.5f, UITweener.Method.EaseIn, UITweener.Style.Once);
        CpTweenCmd.Alpha(m_PanelRewardIcon.gameObject, 0.2f, 1.0f, 0.5f, UITweener.Method.Linear, UITweener.Style.Once);

		m_upTouchScreen.gameObject.SetActive( true );
		m_upTouchScreen.alpha = 0.0f;
		CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1, 1.7f, UITweener.Method.Linear, UITweener.Style.PingPong);
		CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1, 0, UITweener.Method.Linear, UITweener.Style.PingPong);
                
		m_cmdTouchScreen.Cmd = eCmd.CloseReward;
		m_cmdTouchScreen.UICmd = "CloseReward";
    }
    /// <summary>
    /// Runs the shared sequence with all three headers hidden.
    /// </summary>
    public void UpdateUI_Reward()
    {
        m_PanelRewardIcon.gameObject.SetActive( true );
        m_QuestClear_Root.SetActive(false);
        m_StageClear_Root.SetActive(false);
        m_MissionClear_Root.SetActive(false);
        m_Result_Bg.gameObject.SetActive( false );

		SoundMgr.PlayUIEffectSound("Minigame_Gameover_Renewal");

        m_Bg_Black.gameObject.SetActive( true );
        TweenAlpha t = TweenAlpha.Begin( m_Bg_Black.gameObject , 0.5f, 1.0f );
        t.from = 0.0f;

        CpTweenCmd.Active(gameObject, m_Result_Bg.gameObject, true , 0.2f);
        m_ubmCloseReward.enabled = true;
        m_Result_Bg.transform.localPosition = new Vector3( -1400 , 0 , 0 );

        CpTweenCmd.Position(m_Result_Bg.gameObject, 0.2f, new Vector3(0, 0, 0), 0.2f, UITweener.Method.EaseOut, UITweener.Style.Once);

        m_PanelRewardIcon.alpha = 0.0f;
        m_PanelRewardIcon.gameObject.transform.localScale = new Vector3( 2 , 2 , 2);
        CpTweenCmd.Active(gameObject, m_PanelRewardIcon.gameObject, true, 0.5f);
        CpTweenCmd.Scale(m_PanelRewardIcon.gameObject, 0.2f, new Vector3(1, 1, 1), 0.5f,UITweener.Method.EaseIn,UITweener.Style.Once);
        CpTweenCmd.Alpha(m_PanelRewardIcon.gameObject, 0.2f, 1.0f, 0.5f, UITweener.Method.Linear, UITweener.Style.Once);

		m_upTouchScreen.gameObject.SetActive( true );
		m_upTouchScreen.alpha = 0.0f;
		CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1, 1.7f, UITweener.Method.Linear , UITweener.Style.PingPong );
		CpTweenCmd.Alpha(m_upTouchScreen.gameObject, 0.5f, 1, 0, UITweener.Method.Linear, UITweener.Style.PingPong);
                
		m_cmdTouchScreen.Cmd = eCmd.CloseReward;
		m_cmdTouchScreen.UICmd = "CloseReward";
    }

    /// <summary>
    /// Returns a fixed offset laid out in two columns (x 0 and 245) and two rows (y -50 and -93).
    /// For example, index 3 gives (245, -50, -1). Index 0 and any index outside 1 to 4 return (0,
    /// 0, -1), and z is -1 in every case.
    /// </summary>
    public Vector3 Update_RewardPos(int nIndex)
    {
        Vector3 pos = new Vector3(0, 0, -1);

        switch (nIndex)
        {
            case 0:
                break;
            case 1:
                pos.x = 0;  pos.y = -50;;

                break;
            case 2:
                pos.x = 0; pos.y = -93;
                break;
            case 3:
                pos.x = 245;pos.y = -50;;
                break;
            case 4:
                pos.x = 245; pos.y = -93;
                break;
            default :
                break;
        }
        return pos;
    }



}
