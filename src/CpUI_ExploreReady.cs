/*
 * Shows a single shared popup that lists the party's friends and displays cost labels. Show(true)
 * creates the popup from the "Map_Explore_Ready" asset bundle the first time, places it under the
 * clipping root and fades each panel in over 0.3 s. Every Show(true) call refreshes the list.
 * Show(false) removes the popup, either at once or after a fade. IsShow reports whether the static
 * instance exists.
 */
using UnityEngine;

public class CpUI_ExploreReady : MonoBehaviour
{
	public CpUIList m_CpUIList = null;
	public CpUI_UnitSlot m_CurrentFriendSlot = null;
	public UILabel m_EmptyFriendInfo = null;
	public GameObject m_CurrentFriendRoot = null;
    public GameObject m_ExploreReady_Clipping = null;
    public UILabel m_CostSp = null;
    public UILabel m_CostMoney = null;

	/// <summary>
	/// Non-null only while the popup counts as shown. It is cleared as soon as hiding starts, so
	/// IsShow returns false while the fade-out is still running.
	/// </summary>
	public static CpUI_ExploreReady m_This = null;	
	
	public static CpUI_ExploreReady Show( bool bShow, bool bDestroyImmediately = false )
	{
		if ( bShow == false )
		{
			if ( m_This == null )
				return null;

			if ( bDestroyImmediately == true )
			{
				GameObject.Destroy(m_This.gameObject);
			}
			else
			{
                // Each child panel fades to alpha 0 over 0.3 s, and the root is destroyed after
                // 0.4 s so the fades finish first.
                UIPanel[] UIs = m_This.GetComponentsInChildren<UIPanel>();
                foreach (UIPanel ui in UIs)
                {
                    TweenAlpha.Begin(ui.gameObject, 0.3f, 0);
                }
				CpTweenCmd.Destroy( m_This.gameObject, 0.4f, false );
			}
			// This is cleared in both hide branches, so a Show(true) during a fade-out creates a
			// fresh copy instead of reusing the dying one.
			m_This = null;
			return null;
		}

		// Later Show(true) calls reuse the existing instance and only run UpdateUI.
		if ( m_This == null )
		{
			GameObject Obj = ResourceMgr.Instantiate("UI", "Map_Explore_Ready", eLoadType.AssetBundle);
			m_This = Obj.GetComponent<CpUI_ExploreReady>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_Chatting 없음 Prefabs/UI/Gift");
                return null;
            }
			Obj.transform.parent        = UIMgr.UIClipping.transform;
			Obj.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			Obj.transform.localScale    = new Vector3(1.0f, 1.0f, 1.0f);

            UIMgr.AdjustUISize(Obj);
            m_This.m_CurrentFriendRoot.SetActive(false);
			CpTweenCmd.Alpha( m_This.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false );

			// Panel alphas are set to 0 first so that no panel shows at full opacity before its
			// own 0.3 s fade-in starts.
			UIPanel[] UIs = m_This.gameObject.GetComponentsInChildren<UIPanel>();
			foreach ( UIPanel ui in UIs )
			{
                ui.alpha = 0;
                CpTweenCmd.Alpha(ui.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			}
		}
		
		m_This.UpdateUI();		
		return m_This;
	}

	public static bool IsShow()
	{
		return ( m_This != null ) ? true : false;
	}
	// Update is called once per frame
	public float LastUpdateTime = 0.0f;
	void Update()
	{
        LastUpdateTime += Time.deltaTime;
        if (LastUpdateTime >= 1f)
        {
            LastUpdateTime = 0f;
        }
	}

	public void SelectFriend( int nListIdx )
	{
	}

	void UpdateUI()
	{
        // The row count follows Party.m_FriendList, and rows are repositioned before their
        // contents are refreshed.
        m_CpUIList.m_nItemCnt = Party.m_FriendList.Count;
        m_CpUIList.Reposition();
        m_CpUIList.UpdateListAll();
	}

    public void UpdateCostSP(int cost)
    {
        // Negative costs are clamped to zero. For example, 15 shows "- 15" and -3 shows "- 0".
        cost = Mathf.Max(cost, 0);
        Utility.SetTextWithFont(m_CostSp, string.Format("{0} {1}", "-", cost.ToString()), true, true);
    }

    public void UpdateCostMoney(int cost)
    {
        // Uses the same clamp as UpdateCostSP but without the minus prefix.
        cost = Mathf.Max(cost, 0);
		Utility.SetTextWithFont(m_CostMoney, cost.ToString(), true, true);
    }

    
	// Use this for initialization
	void Start()
	{
	}
}
