/*
 * Runs a battle skill button. Holding a non-area skill opens its tooltip after 0.2 seconds of real
 * time, checked in Update. An area-range skill starts an aiming marker on press, and on release it
 * either fires or cancels depending on where the pointer ends up. OnPress starts either path, and
 * OnRelease_Tooltip ends it and clears the shared delay.
 */
using UnityEngine;

public class CpUI_SkillIcon : IgnoreTimeScale
{
	/// <summary>
	/// Static, so one value is shared by every icon. While it is nonzero, OnPress on any icon does
	/// nothing; otherwise it holds the real time at which the held tooltip may open.
	/// </summary>
	private static float m_DelayTime = 0;
    private bool m_bPress;
    private bool m_bDrag;

    public CUnit m_Unit;
    public CSkillData m_SkillTbl;
    public Vector3 m_vPos = Vector3.zero;	// 스킬 발동 위치 보관.

    void Update()
    {
        if( m_bPress && m_DelayTime < Time.realtimeSinceStartup )
            if (!CpUI_Battle.IsShowToolTip()) CpUI_Battle.ShowToolTip(true, m_Unit, m_SkillTbl);
    }

    /// <param name="pressed"></param>
    public void OnPress(bool pressed)
    {
        if (m_DelayTime == 0.0f)
        {
            if (m_SkillTbl == null)
                return;

            if (pressed)
            {
                if (m_SkillTbl.range == eSkillRange.Area)
                {
                    if (Stage.m_eState != Stage.eState.Battle)
                        return;

                    Vector3 vPos = Stage.m_ActorCamera.cam.ScreenToWorldPoint(m_vPos);
                    SkillAreaEffect.Start(m_Unit, new Vector3(vPos.x, 0.3f, vPos.z), m_SkillTbl);
                    m_bDrag = true;
                }
                else
                {
                    m_bPress = true;
                    // Pressing at real time 10.0 stores 10.2, so Update opens the tooltip from
                    // 10.2 onward if the icon is still held. Real time keeps counting while the
                    // time scale is slowed.
                    m_DelayTime = Time.realtimeSinceStartup + 0.2f;
                }
            }
        }
    }

    public void OnRelease_Tooltip()
    {
        m_DelayTime = 0.0f;
        m_bPress = false;
        if (m_bDrag)
        {
            /// 마우스 위치
            Vector3 vMousePosition = UIMgr.UICamera.GetComponent<Camera>().ScreenToWorldPoint(Input.mousePosition);

            /// 중앙 위치 보정을 위함
            GameObject go = new GameObject();
            if (go == null)
                return;
            // Parenting the temporary object to the icon's parent and then setting its world
            // position gives the pointer's location in the same local space as the icon's
            // localPosition.
            go.transform.parent = this.gameObject.transform.parent;
            go.transform.position = vMousePosition;

            float TempX = this.gameObject.transform.localPosition.x + 44;
            float TempX1 = this.gameObject.transform.localPosition.x - 44;
            float TempY = this.gameObject.transform.localPosition.y + 44;
            float TempY1 = this.gameObject.transform.localPosition.y - 44;

            bool m_bCancel = false;

            // Releasing outside a 44-unit box around the icon cancels the skill. For example, with
            // the icon at x 100, a pointer at local x 150 exceeds 144 and cancels, while x 130
            // fires.
            if (go.transform.localPosition.x > TempX || go.transform.localPosition.x < TempX1
                || go.transform.localPosition.y > TempY || go.transform.localPosition.y < TempY1)
            {                
                m_bCancel = true;
            }
            

            Destroy(go);
            go = null;

            m_bDrag = false;
            SkillAreaEffect.End(m_bCancel);
        }
        else if (CpUI_Battle.IsShowToolTip())
        {
            CpUI_Battle.m_bOnRelease_Tooltip = true;
            CpUI_Battle.ShowToolTip(false, null, null);
        }
        else
        {
            CpUI_Battle.m_bOnRelease_Tooltip = false;
        }
    }
}
