/*
 * Shows a popup for choosing how many of an item to use in an upgrade, either a pet-upgrade
 * inventory slot or a medal identified by serial. Show(true) creates a new instance in m_This,
 * records the type, index and serial, and fills the count label with the amount owned. Update then
 * clamps each change to the count against that owned amount every frame. Select passes the final
 * count to UnitUpgrade or MedalUpgrade. Show(false) fades and destroys the popup and clears
 * m_This.
 */
using UnityEngine;
using System.Text.RegularExpressions;

public class CpUI_SelectBox : MonoBehaviour
{
    /// <summary>
    /// Any value other than Medal follows the Pet path in every switch.
    /// </summary>
    public enum SelectType : int
    {
        Pet,
        Medal,
        CNT,
    }
    public GameObject m_goPopUp;
    public UILabel m_ulTitle;
    public UIInput m_upInput;
    public UILabel m_ulSelect;
    public UILabel m_ulCancel;

    public UILabel m_ulCount;

    /// <summary>
    /// The row index passed to Show. The upgrade list maps it to an inventory slot through
    /// GetDataIdx.
    /// </summary>
    private int nUpGradeIdx;
    private int nCount;

    /// <summary>
    /// The last accepted count. Update acts only when the label text differs from it.
    /// </summary>
    private static int m_nPrvCnt;
    private static string strTarget;
    private static string strTmp;

    private SelectType m_selectType;
    private long m_serial;

    public static CpUI_SelectBox m_This = null;

    /// <summary>
    /// Hiding dereferences m_This, so a popup must be open. Each Show(true) instantiates a new
    /// popup.
    /// </summary>
    public static CpUI_SelectBox Show(bool bShow,int nIdx , SelectType type = SelectType.Pet, long serial = 0)
    {
        if (bShow == false)
        {
            TweenAlpha.Begin(m_This.gameObject, 0.2f, 0.0f);

            // 팝업 애니메이션
            TweenScale Popup = TweenScale.Begin(m_This.m_goPopUp, 0.2f, new Vector3(0.2f, 0.2f, 0.2f));
            Popup.from = new Vector3(1.0f, 1.0f, 1.0f);
            Popup.method = UITweener.Method.EaseOut;

            // The destroy delay matches the 0.2s fade and shrink.
            CpDestroy.Begin(m_This.gameObject, 0.2f);
            m_This = null;
        }
        else
        {
            GameObject goPopUp = ResourceMgr.Instantiate("UI", "SelectBox", eLoadType.AssetBundle);
            m_This = goPopUp.GetComponent<CpUI_SelectBox>();

            if (m_This == null)
            {
                CpDebug.Log("CpUI_Store 없음 Prefabs/UI/SelectBox");
                return null;
            }

            goPopUp.transform.parent = UIMgr.UIClipping.transform;
            goPopUp.transform.localPosition = new Vector3(0.0f, 0.0f, -60.0f);
            goPopUp.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            UIMgr.AdjustUISize(goPopUp);

            goPopUp.SetActive(true);

            // 뒤에 및 나머지 객체 전부 FadeIn
            goPopUp.GetComponent<UIPanel>().alpha = 0.0f;
            TweenAlpha.Begin(goPopUp, 0.2f, 1.0f);

            // 팝업 애니메이션
            TweenScale Popup = TweenScale.Begin(m_This.m_goPopUp, 0.2f, new Vector3(1.0f, 1.0f, 1.0f));
            Popup.from = new Vector3(0.2f, 0.2f, 0.2f);
            Popup.method = UITweener.Method.EaseOut;

            // These fields must be set before Update_KW, which reads them to pick the source
            // count.
            m_This.m_selectType = type;
            m_This.m_serial = serial;
            m_This.nUpGradeIdx = nIdx;
            m_This.Update_KW();

            // Seeds the last accepted count from the label's digits, so "12" gives 12.
            strTarget = m_This.m_ulCount.text;
            strTmp = Regex.Replace(strTarget, @"\D", string.Empty);
            m_nPrvCnt = int.Parse(strTmp);
        }

        return m_This;
    }

    public void Update_KW()
    {
        switch ( m_selectType )
        {
            case SelectType.Medal:
            {
                    // A missing medal returns early, before the localized labels below are set.
                    CItem medal = User.GetMedal ( m_serial );
                    if ( medal == null )
                        return;
                    
                    Utility.SetTextWithFont(m_ulCount, medal.m_Data.nCount.ToString(), true, true);
            }
            break;

            case SelectType.Pet:
            default:
            {
                // Reads the owned amount of the mapped inventory slot and shows it as the starting
                // count.
                int nSlotIdx = UnitUpgrade.m_CpUI_UnitUpgrade.m_CpUIList_Unit.GetDataIdx(m_This.nUpGradeIdx);
                Utility.SetTextWithFont(m_ulCount, UnitUpgrade.m_InvenItem[nSlotIdx].m_nCnt.ToString(), true, true);
                nCount = UnitUpgrade.m_InvenItem[nSlotIdx].m_nCnt;
            }
            break;
        }

        Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_PET06"), true, true);
        Utility.SetTextWithFont(m_ulSelect, KW.Get("STR_OK"), true, true);
        Utility.SetTextWithFont(m_ulCancel, KW.Get("STR_FRIEND_31_22"), true, true);
    }

    /// <summary>
    /// Sends the chosen count to the upgrade screen for the current type. A count of zero does
    /// nothing, and a label that is not an integer counts as zero.
    /// </summary>
    public static void Select()
    {
        switch ( m_This.m_selectType )
        {
            case SelectType.Medal:
            {
                int.TryParse(m_This.m_ulCount.text, out MedalUpgrade.m_nItemSelectCount);

                if (MedalUpgrade.m_nItemSelectCount == 0)
                    return;

                CItem medal = User.GetMedal ( m_This.m_serial );
                if ( medal == null )
                    return;

                // After the medal is selected, the inventory item list is refreshed.
                MedalUpgrade.ProcSelectItemInInvenItemPopUp ( medal );
                CpUI_InvenItemPopUp.UpdateUI_ItemList ( false );
            }
            break;

            case SelectType.Pet:
            default:
            {
                int.TryParse(m_This.m_ulCount.text, out UnitUpgrade.m_nItemSelectCount);

                if (UnitUpgrade.m_nItemSelectCount == 0)
                    return;

                UnitUpgrade.SelectItem(m_This.nUpGradeIdx);
            }
            break;
        }
    }

    public void Update()
    {
        // Strips non-digits, and when the remaining digits parse and the label differs from the
        // last accepted count, caps the value at the amount owned by writing it back into the
        // input. Example: with 5 owned, typing 9 sets the input to "5" and stores 5.
        strTarget = m_ulCount.text;
        strTmp = Regex.Replace(strTarget, @"\D", string.Empty);
        int checkedValue;

        if (int.TryParse(strTmp, out checkedValue))
        {
            if( m_nPrvCnt.ToString() != m_ulCount.text  )
            {
                switch (m_selectType)
                {
                    case SelectType.Medal:
                    {
                        CItem medal = User.GetMedal(m_serial);
                        // If the medal is gone, the frame ends without storing the value, so the
                        // check runs again next frame.
                        if ( medal == null )
                            return;

                        if ( checkedValue > medal.m_Data.nCount )
                        {
                            checkedValue = medal.m_Data.nCount;
                            m_upInput.text = checkedValue.ToString();
                        }
                    }
                    break;

                    case SelectType.Pet:
                    default:
                    {
                        int nSlotIdx = UnitUpgrade.m_CpUI_UnitUpgrade.m_CpUIList_Unit.GetDataIdx(m_This.nUpGradeIdx);
                        if (checkedValue > UnitUpgrade.m_InvenItem[nSlotIdx].m_nCnt)
                        {
                            checkedValue = UnitUpgrade.m_InvenItem[nSlotIdx].m_nCnt;
                            m_upInput.text = checkedValue.ToString();
                        }
                    }
                    break;
                }

                m_nPrvCnt = checkedValue;
            }
        }
    }
}
