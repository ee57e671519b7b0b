/*
 * Fills one buff row with the effect's name and a signed value, showing a flat add as +N or -N and
 * a multiplier as a percentage.
 */
using UnityEngine;

public class CpUI_VipBuffSlot : MonoBehaviour
{
    public UILabel m_ulTitle;
    public UILabel m_ulValue;

    public void UpdateUI(CONT_EFFECT data)
    {
        if (m_ulTitle != null)
        {
            Utility.SetTextWithFont(m_ulTitle, TooltipItem.GetOptionString(data.eEffect), true, true);
        }

        string strValue = string.Empty;

        if (data.fAddValue != 0f)
        {
            if (data.fAddValue > 0f)
                strValue = "+" + data.fAddValue.ToString();
            else
                strValue = "-" + (data.fAddValue * -1f).ToString();
        }
        // When both values are nonzero the percentage replaces the flat text, so add 5 with
        // multiply 0.1 shows only +10%; both zero leave the label empty.
        if (data.fMultiValue != 0f)
        {
            if (data.fMultiValue > 0f)
                strValue = "+" + (data.fMultiValue * 100f).ToString() + "%";
            else
                strValue = "-" + (data.fMultiValue * -100f).ToString() + "%";
        }
        if (m_ulValue != null)
        {
            Utility.SetTextWithFont(m_ulValue, strValue, true, true);
        }
    }
}
