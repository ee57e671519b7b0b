/*
 * Keeps the one gift-note box reference that gift and note handlers null-check before refreshing,
 * and maps note types to icon sprite names.
 */
using UnityEngine;

public class GiftNote
{
    public static CpUI_GiftNoteBox m_CpUI_GiftNoteBox = null;
    public static void Show(bool bShow, int nSubstate, bool bDestroyImmediately = false)
    {
        // The returned box replaces the stored reference.
        m_CpUI_GiftNoteBox = CpUI_GiftNoteBox.Show(bShow, nSubstate, bDestroyImmediately);
    }
    public static string GetNoteTypeSpriteName(eNoteType type)
    {
        switch (type)
        {
            case eNoteType.Normal:
                return "Img_Note_Icon1";
            case eNoteType.Wanted:
                return "Img_Note_Icon2";
            case eNoteType.Raid:
                return "Img_Note_Icon3";
            default:
                return "Img_Note_Icon1";
        }
    }
}
