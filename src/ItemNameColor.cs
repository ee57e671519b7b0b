/*
 * Holds one static RGBA color per item grade for shared use. Each channel is a 0–255 value divided
 * by 255 to give Unity's 0–1 range, and alpha is always fully opaque.
 */
using UnityEngine;
public class ItemNameColor
{
    public static Color m_Item_NormalColor = new Color(213f / 255f, 213f / 255f, 213f / 255f, 1f);
    public static Color m_Item_MagicColor = new Color(116f / 255f, 211f / 255f, 109f / 255f, 1f);
    public static Color m_Item_RareColor = new Color(92f / 255f, 209f / 255f, 229f / 255f, 1f);
    public static Color m_Item_MasterColor = new Color(229f / 255f, 216f / 255f, 92f / 255f, 1f);
    public static Color m_Item_UniqueColor = new Color(182f / 255f, 119f / 255f, 255f / 255f, 1f);
    public static Color m_Item_LegendColor = new Color(255f / 255f, 119f / 255f, 0f / 255f, 1f);
}
