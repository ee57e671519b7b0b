/*
 * Opens and closes the in-battle options menu as a single static instance created from an asset
 * bundle under the normal UI root. Opening fades the panel in from zero alpha and, when asked,
 * freezes time by setting Time.timeScale to 0, except in real-time raid stages. Closing fades and
 * slides the panel down, destroys it after a delay, clears the instance at once and calls
 * Stage.ApplyGameSpeed. UpdateUI switches the button layout between raid and normal stages and
 * needs the instance to exist.
 */
using UnityEngine;


public class CpUI_BattleOption : MonoBehaviour
{
    #region STATIC


    //-------------------------------------------------------------
    // Show
    //-------------------------------------------------------------
    private static CpUI_BattleOption m_This = null;
    /// <summary>
    /// Show(false) closes and always returns null; Show(true) creates the menu only if none exists,
    /// then refreshes the layout and returns the instance.
    /// </summary>
    public static CpUI_BattleOption Show(bool bShow, bool bTimeScale = true)
    {
        if (false == bShow)
        {
            if (null == m_This)
                return null;
            // The fade and slide take 0.3 s and 0.2 s, and the object is destroyed at 0.4 s, after
            // both have finished.
            CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            CpTweenCmd.Position(m_This.gameObject, 0.2f, new Vector3(0.0f, -720f, 0.0f), 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            CpTweenCmd.Position(m_This.gameObject, 0.2f, new Vector3(0.0f, -720f, 0.0f), 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            CpTweenCmd.Destroy( m_This.gameObject, 0.4f, false);
            // Cleared right away rather than after destruction, so IsShow reports false during the
            // fade and a new Show(true) builds a fresh menu while the old one is still fading out.
            m_This = null;
            // Called on every close, since opening may have set Time.timeScale to 0.
            Stage.ApplyGameSpeed();
            return null;
        }


        if (null == m_This)
        {
            GameObject obj = ResourceMgr.Instantiate("UI", "Option_Battle", eLoadType.AssetBundle);
            m_This = obj.GetComponent<CpUI_BattleOption>();
            // If the prefab lacks this component the object is already instantiated but not
            // tracked, and null is returned.
            if (null == m_This)
            {
                CpDebug.Log("CpUI_BattleOption is Nothing");
                return null;
            }
            obj.transform.parent = UIMgr.UINormal.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;

            if(null != m_This.GetComponent<UIPanel>())
            {
                // Starts fully transparent so the 0.3 s alpha tween below fades it in from 0 to 1.
                m_This.GetComponent<UIPanel>().alpha = 0.0f;
            }

            CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseIn, UITweener.Style.Once, false);
            if (true == bTimeScale)
            {
				// Real-time raid stages never pause; any other stage, or no loaded stage table,
				// sets time scale to 0.
				if( false == (Stage.m_Stage != null && Stage.m_Stage.tbl != null && Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid))
				{
						Time.timeScale = 0;
				}
            }
        }

        UpdateUI();

        return m_This;
    }

    public static bool IsShow()
    {
        return ( m_This == null )? false : true;
    }

    public static void UpdateUI()
    {
        // Requires an open menu; the real-time raid layout, used only when a stage table is loaded,
        // hides the paused label and lifts the buttons by 45.
        if(Stage.m_Stage != null && Stage.m_Stage.tbl != null && Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid )
        {
            m_This.m_goBtn.transform.localPosition = new Vector3(0, 45, 0);
            m_This.m_usPaused.gameObject.SetActive(false);
        }
        else
        {
            m_This.m_goBtn.transform.localPosition = new Vector3(0, 0, 0);
            m_This.m_usPaused.gameObject.SetActive(true);
        }
    }
    #endregion STATIC

    #region MEMBER
    /// <summary>
    /// Button group whose local position UpdateUI switches between y 0 and y 45.
    /// </summary>
    public GameObject m_goBtn = null;
    public GameObject m_usPaused;
    #endregion MEMBER
}
