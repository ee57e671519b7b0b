/*
 * Provides a debug viewer that previews one unit model: Show and Toggle create or destroy the
 * panel, and CreateUnit reads a unit id from the panel input. CreateUnit loads the table row into
 * the shared static m_UnitInfo and hands it to UpdateUI_UnitRes, which builds the unit under
 * m_UnitRoot and points m_UnitCam at it. The UnitAni_ methods then play animations on that static
 * m_Unit. Hiding the panel deletes the previewed unit through UnitMgr before the panel object is
 * destroyed.
 */
using System;
using UnityEngine;

public class ResourceTest : MonoBehaviour
{
    public static ResourceTest m_This;
    public UIInput m_UIInput;

    public GameObject m_UnitRoot;
    public Camera m_UnitCam;
    /// <summary>
    /// Static, so the previewed unit is tracked apart from the panel instance. Show(false) releases
    /// it.
    /// </summary>
    public static CUnit m_Unit;
    /// <summary>
    /// One reused info object; CreateUnit re-initialises it each time instead of allocating a new
    /// one.
    /// </summary>
    public static CUnitInfo m_UnitInfo = new CUnitInfo();

    public GameObject m_EffectRoot;

    public static void Show(bool bShow = true)
    {
        if (bShow == false)
        {
            if (m_This == null)
                return;

            // The unit is deleted through UnitMgr rather than destroyed with the panel.
            if (m_Unit != null)
            {
                UnitMgr.Delete(m_Unit);
                m_Unit = null;
            }
            Destroy(m_This.gameObject);
            m_This = null;
        }
        else
        {
            //이미 존재하면 무시
            if (m_This != null)
                return;

            //생성
            GameObject obj = ResourceMgr.Instantiate("UI", "ResourceTest", eLoadType.AssetBundle);

            // m_This holds the prefab's ResourceTest component, which carries the serialized
            // input, root and camera references.
            m_This = obj.GetComponent<ResourceTest>();
            obj.transform.parent = UIMgr.UINormal.transform;
            obj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            obj.transform.position = new Vector3(0, 0, -1);
        }
    }

    public static void Toggle()
    {
        if (m_This != null)
        {
            Show(false);
        }
        else
        {
            Show(true);
        }
    }

    public static void CreateUnit()
    {
        if (m_This == null)
            return;

        // Convert throws on non-numeric input, and the ushort cast wraps large ids.
        CUnitData pData = UnitTbl.GetData((ushort)Convert.ToInt32( m_This.m_UIInput.text ));
        if (pData == null)
            return;

        m_UnitInfo.Init();
        m_UnitInfo.tbl = pData;

        m_This.UpdateUI_UnitRes(m_UnitInfo);
    }

    public void UpdateUI_UnitRes(CUnitInfo unitInfo)
    {
        if (unitInfo == null || unitInfo.tbl == null)
            return;

        // Asking again for the unit already shown returns without rebuilding it. A different id
        // replaces the old unit.
        if (m_Unit != null && m_Unit.Tbl != null)
        {
            if (m_Unit.Tbl.wIdx == unitInfo.tbl.wIdx)
                return;

            UnitMgr.Delete(m_Unit);
            m_Unit = null;
        }

        m_Unit = UnitMgr.CreateUnit(unitInfo, eUnitType.ResourceTest, ePartyPos.FrontRight, -1, -1, false, false);

        m_Unit.gameObject.transform.parent = m_UnitRoot.transform;
        m_Unit.gameObject.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);

        // The unit is moved to the root's layer so the dedicated preview camera renders it.
        NGUITools.SetLayer(m_Unit.gameObject, m_UnitRoot.layer);

        float fScale = 1.0f;

        if (m_Unit.ActCtrl != null)
        {
            fScale = m_Unit.ActCtrl.ScaleInUI;

            // The camera aims at a "view_CamPosition" child when the model has one, and otherwise
            // at the action controller's centre dummy. Without an ActCtrl, the camera keeps its
            // current rotation and the scale stays at 1.
            Transform posCam = m_Unit.gameObject.transform.Find("view_CamPosition");
            if(posCam != null)
            {
                Vector3 direction = posCam.position - m_UnitCam.transform.position;
                Quaternion lookRotation = Quaternion.LookRotation(direction);
                m_UnitCam.transform.rotation = lookRotation;
            }
            else
            {
                Transform dummyCenter = m_Unit.ActCtrl.Dummy_Center.transform;
                if (dummyCenter != null)
                {
                    Vector3 direction = dummyCenter.position - m_UnitCam.transform.position;
                    Quaternion lookRotation = Quaternion.LookRotation(direction);
                    m_UnitCam.transform.rotation = lookRotation;
                }
            }
        }

        m_Unit.gameObject.transform.localScale = new Vector3(fScale, fScale, fScale);
    }

    /// <summary>
    /// Does nothing when no unit is previewed.
    /// </summary>
    public static void UnitAni_Idle()
    {
        if (m_Unit == null)
            return;
        
        m_Unit.ActCtrl.Action(eAniType.Idle, false);
    }

    public static void UnitAni_Run()
    {
        if (m_Unit == null)
            return;

        m_Unit.ActCtrl.Action(eAniType.Run, false);
    }

    public static void UnitAni_Attack()
    {
        if (m_Unit == null)
            return;

        m_Unit.ActCtrl.Action(eAniType.Attack, false);
    }
}
