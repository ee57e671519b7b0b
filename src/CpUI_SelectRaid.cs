/*
 * Shows a raid selection panel whose two sets of title, content and button labels are filled with
 * fixed localized strings. LoadRes instantiates the prefab under the UI clipping root, sizes it
 * and leaves it inactive. Show(true) loads it when m_This is null, activates it and refreshes the
 * texts. Show(false) deactivates and destroys it.
 */
using UnityEngine;

public class CpUI_SelectRaid : MonoBehaviour {

    public UILabel m_ulContent_Raid;
    public UILabel m_ulContent_Raid_RT;
    public UILabel m_ulTitle_Raid;
    public UILabel m_ulTitle_Raid_RT;
    public UILabel m_ulBtnTltle_Raid;
    public UILabel m_ulBtnTltle_Raid_RT;

    public static CpUI_SelectRaid m_This = null;

    public static void LoadRes()
    {
        GameObject kObjs = ResourceMgr.Instantiate("UI", "SelectRaid");

        m_This = kObjs.GetComponent<CpUI_SelectRaid>();

        if (m_This == null)
        {
            CpDebug.Log("CpUI_SelectRaid 없음 Prefabs/UI/SelectRaid");
            return;
        }

        kObjs.transform.parent = UIMgr.UIClipping.transform;
        kObjs.transform.localPosition = new Vector3(0f, 0f, 0f);
        kObjs.transform.localScale = new Vector3(1f, 1f, 1f);

        UIMgr.AdjustUISize(kObjs);

        // The panel starts hidden, so only Show makes it visible.
        kObjs.SetActive(false);
    }

    public static CpUI_SelectRaid Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
    {
        if (!bShow)
        {
            if (m_This == null)
            {
                return null;
            }

            m_This.gameObject.SetActive(false);

            GameObject.Destroy(m_This.gameObject);

            return null;
        }

        if (m_This == null)
        {
            LoadRes();
        }

        m_This.gameObject.SetActive(true);

        // The texts are set again on every Show(true), so they follow the current language.
        m_This.UpdateUI();

        return m_This;
    }

    public void UpdateUI()
    {
        Utility.SetTextWithFont(m_ulContent_Raid, KW.Get("STR_RAID_SELECT02"));
        Utility.SetTextWithFont(m_ulContent_Raid_RT, KW.Get("STR_RAID_SELECT05"));
        Utility.SetTextWithFont(m_ulTitle_Raid, KW.Get("STR_RAID_SELECT01"));
        Utility.SetTextWithFont(m_ulTitle_Raid_RT, KW.Get("STR_RAID_SELECT03"));
        // Both button labels use the same STR_RAID_SELECT04 text.
        Utility.SetTextWithFont(m_ulBtnTltle_Raid, KW.Get("STR_RAID_SELECT04"));
        Utility.SetTextWithFont(m_ulBtnTltle_Raid_RT, KW.Get("STR_RAID_SELECT04"));
    }
}
