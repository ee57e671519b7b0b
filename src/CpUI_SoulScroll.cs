/*
 * Opens or closes the single soul scroll window. Show(true) builds it once from the SoulScroll
 * prefab under the clipping UI root, and Show(false) destroys it and clears the static instance.
 */
using UnityEngine;

/// <summary>
/// 영혼스크롤의 힘을 보여줌
/// </summary>
public class CpUI_SoulScroll : MonoBehaviour
{
    private static CpUI_SoulScroll m_This = null;
    public static bool IsShow() { return (m_This != null ? true : false); }
    // bShow = true == Make Object
    // bShow = false == Break Object
    public static CpUI_SoulScroll Show(bool bShow, int nUIState = 0)
    {
        if (bShow == false)
        {
            if (m_This == null)
                return null;

            Destroy(m_This.gameObject);
            m_This = null;
            return null;
        }

        if (m_This == null)
        {
            GameObject go = ResourceMgr.Instantiate("UI", "SoulScroll", eLoadType.AssetBundle);
            m_This = go.GetComponent<CpUI_SoulScroll>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_SoulScroll 없음 Prefabs/UI/SoulScroll");
                return null;
            }
            go.transform.parent = UIMgr.UIClipping.transform;
            go.transform.localPosition = new Vector3(0, 0, 0);
            go.transform.localScale = Vector3.one;

            UIMgr.AdjustUISize(go);
        }

        // Runs on every Show(true), even when the window already exists, so the tooltip resource
        // is reloaded and the tooltip reshown each time.
        TooltipSoulScroll.LoadRes();
        TooltipSoulScroll.Show(bShow, TooltipSoulScroll.eState.Default);

	    return m_This;
	}
}
