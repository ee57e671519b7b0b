/*
 * Holds the widgets of one attendance slot and the table row last assigned to it.
 */
using UnityEngine;


public class CpUI_Attendance_Slot : MonoBehaviour
{
    public UILabel m_Title = null;
    public UISprite m_Mask = null;
    public UITexture m_Icon = null;
    public UISprite m_BG = null;
    public UILabel m_ulDay = null;

    [HideInInspector]
    public CAttendanceData tbl = null;
    
}
