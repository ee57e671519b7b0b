/*
 * Fills one row of the claimed-gift summary: UpdateUI sets the icon sprite and a localized label
 * for a reward type and count.
 */
using UnityEngine;

public class GiftSendMsg : MonoBehaviour
{
    public UISprite m_usIcon;
    public UILabel m_ultext;
    private System.Text.StringBuilder m_sbValue = new System.Text.StringBuilder();
    public void UpdateUI(eRewardType type, int Count = 0)
    {
        m_sbValue.Length = 0;
        // m_sbValue receives the count in "n0" form, with group separators under the current
        // culture, while the label text below is formatted from Count itself.
        m_sbValue.AppendFormat("{0}", Count.ToString("n0"));

        // Reward types without a case here, GCoin among them, leave the sprite and label
        // unchanged, but MakePixelPerfect still resizes the icon.
        switch (type)
        {
            case eRewardType.Gold:
                m_usIcon.spriteName = "Img_S_Gold";
                Utility.SetTextWithFont(m_ultext, string.Format(KW.Get("STR_MSG_GIFT_03"), Count), true, true);
                break;
            case eRewardType.Gem:
                m_usIcon.spriteName = "Img_S_Gem";
                Utility.SetTextWithFont(m_ultext, string.Format(KW.Get("STR_MSG_GIFT_02"), Count), true, true);
                break;
            case eRewardType.Item:
                m_usIcon.spriteName = "Img_S_Item";
                Utility.SetTextWithFont(m_ultext, string.Format(KW.Get("STR_MSG_GIFT_06"), Count), true, true);
                break;
            case eRewardType.Unit:
                m_usIcon.spriteName = "Img_S_Hero";
                Utility.SetTextWithFont(m_ultext, string.Format(KW.Get("STR_MSG_GIFT_04"), Count), true, true);
                break;
            case eRewardType.Card:
                m_usIcon.spriteName = "Img_S_Card";
                Utility.SetTextWithFont(m_ultext, string.Format(KW.Get("STR_MSG_GIFT_05"), Count), true, true);
                break;
            case eRewardType.HeroCoin:
                m_usIcon.spriteName = "Img_S_HeroCoin";
                Utility.SetTextWithFont(m_ultext, string.Format(KW.Get("STR_MSG_GIFT_09"), Count), true, true);
                break;
        }
        m_usIcon.MakePixelPerfect();
    }
}
