/*
 * Opens or closes the soul-scroll UI; closing an open UI also hides its tooltip, and m_UI keeps
 * whatever CpUI_SoulScroll.Show returns.
 */
using UnityEngine;
using NETWORK.Protocol;

public class SoulScroll
{
    private static CpUI_SoulScroll m_UI = null;
    
    public static bool IsShow()
    {
        return CpUI_SoulScroll.IsShow();
    }

    public static void Show(bool bShow)
    {
        if (bShow == false && m_UI != null)
        {
            CpUI_SoulScroll.Show(false);
            TooltipSoulScroll.Show(false, TooltipSoulScroll.eState.Default);
            m_UI = null;
        }

        m_UI = CpUI_SoulScroll.Show(bShow);
    }
}
