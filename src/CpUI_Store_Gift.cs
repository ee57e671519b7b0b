/*
 * Runs a store popup for one item that switches between a choice layout and a gift confirmation
 * layout. The static m_This holds the single open instance. Show(true) creates it once and reuses
 * it on later calls, fading the root and its child panels in, then sets the visible controls for
 * the given state through UpdateUI. SetGiftInfo fills labels and icons from a store entry and a
 * friend name, and needs Show(true) to have run first because it writes through m_This.
 * Show(false) fades everything out, schedules destruction and clears m_This, so IsShow reports
 * whether the popup is open.
 */
using UnityEngine;


public class CpUI_Store_Gift : MonoBehaviour
{
    public UILabel m_UserName;
    public UILabel m_ItemName;
    public UILabel m_Desc;
    public UILabel m_Price;
    public UILabel m_Question;
    public UISprite m_MoneyType;
    public UIButton m_BuyButton;
    public UIButton m_GiftButton;
    public UIButton m_OkButton;
    public UIButton m_CancelButton;
    public UISprite m_ItemIcon;
    /// <summary>
    /// Set when the popup is created and cleared by Show(false). The static methods reach the
    /// popup's widgets only through it.
    /// </summary>
    public static CpUI_Store_Gift m_This = null;


    public static void SetGiftInfo(string Friendname, CStoreData data)
    {
        // A null entry is only logged, and labels and icons keep whatever they showed before.
        if (data != null)
        {
            Utility.SetTextWithFont(m_This.m_UserName, Friendname, true, true);
            Utility.SetTextWithFont(m_This.m_ItemName, data.Name[(int)Main.m_eLanguage], true, true);
            Utility.SetTextWithFont(m_This.m_Desc, data.Desc[(int)Main.m_eLanguage], true, true);
            Utility.SetTextWithFont(m_This.m_Price, data.fCost.ToString(), true, true);
            // The item icon's sprite name is taken directly from the entry's IconCode.
            m_This.m_ItemIcon.spriteName = data.IconCode;
            // Picks the currency sprite from the money type. Any other type leaves the previous
            // sprite in place.
            switch (data.emoney)
            {
                case eMoneyType.Cash:
                    m_This.m_MoneyType.spriteName = "Img_Store_IconWon"; break;
                case eMoneyType.Gem:
                    m_This.m_MoneyType.spriteName = "Img_Store_IconGem"; break;
                case eMoneyType.Gold:
                    m_This.m_MoneyType.spriteName = "Img_Store_IconGold"; break;
                case eMoneyType.GP:
                    m_This.m_MoneyType.spriteName = "Img_Store_IconGp"; break;
                case eMoneyType.HeroCoin:
                    m_This.m_MoneyType.spriteName = "Img_Store_IconHero"; break;

                default:
                    break;
            }
        }
        else
        {
            CpDebug.Log("CpUI_Store_Gift::SetGiftInfo() - CStoreData is Null ");
            
        }
    }

    public static CpUI_Store_Gift Show(bool bShow, eStoreUIState nState)
    {

        if (bShow == false)
        {
            // Hiding when nothing is open does nothing and returns null.
            if (m_This == null)
                return null;
            // The root and each UIPanel found under it get their own 0.3 s fade to 0.
            CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);

            UIPanel[] cpPanel = m_This.gameObject.GetComponentsInChildren<UIPanel>();
            foreach (UIPanel _panel in cpPanel)
            {
                CpTweenCmd.Alpha(_panel.gameObject, 0.3f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            }
            
            // Destruction waits 0.4 s, after the 0.3 s fades finish. m_This is cleared at once, so
            // during the fade-out IsShow is already false and a new Show(true) creates a fresh
            // popup.
            CpTweenCmd.Destroy(m_This.gameObject, 0.4f, false );
            m_This = null;
            
            return null;
        }

        // An open popup is reused: only its layout is refreshed, with no new fade-in.
        if (m_This == null)
        {

            GameObject objShow = ResourceMgr.Instantiate("UI", "Store_Gift",
                eLoadType.AssetBundle);
            m_This = objShow.GetComponent<CpUI_Store_Gift>();
            if (m_This == null)
            {
                CpDebug.Log("CpUI_Store_Gift 없음 Prefabs/UI/Store_Gift");
                return null;
            }
            objShow.transform.parent = UIMgr.UIClipping.transform;
            objShow.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
            objShow.transform.localScale = Vector3.one;
            UIMgr.AdjustUISize(objShow);
            CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            UIPanel[] cpPanel = m_This.gameObject.GetComponentsInChildren<UIPanel>();
            foreach (UIPanel _panel in cpPanel)
            {
                // Each panel starts at alpha 0 so its 0.3 s fade-in begins from invisible.
                _panel.alpha = 0f;
                CpTweenCmd.Alpha(_panel.gameObject, 0.3f, 1.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            }
            
        }

		// Runs for both new and reused popups, so calling Show(true) again with another state
		// switches the layout in place.
		m_This.UpdateUI(nState);

        return m_This;
    }

    public static bool IsShow()
    {
        return (m_This != null) ? true : false;
    }

    private void UpdateUI(eStoreUIState nState)
    {
        // Choice_UI shows only the Buy and Gift buttons. Confirm_UI hides those two and shows the
        // user name, question, OK and Cancel instead. Any other value is logged and leaves
        // visibility unchanged.
        switch (nState)
        {
            case eStoreUIState.Choice_UI:
                {
                    CpDebug.Log("CpUI_Store_Gift::UpdateUI() - ChoiceUI");
                    m_UserName.gameObject.SetActive(false);
                    m_Question.gameObject.SetActive(false);
                    m_BuyButton.gameObject.SetActive(true);
                    m_GiftButton.gameObject.SetActive(true);
                    m_OkButton.gameObject.SetActive(false);
                    m_CancelButton.gameObject.SetActive(false);
                }
                break;
            case eStoreUIState.Confirm_UI:
                {
                    CpDebug.Log("CpUI_Store_Gift::UpdateUI() - Confirm_UI");
                    m_UserName.gameObject.SetActive(true);
                    m_Question.gameObject.SetActive(true);
                    m_BuyButton.gameObject.SetActive(false);
                    m_GiftButton.gameObject.SetActive(false);
                    m_OkButton.gameObject.SetActive(true);
                    m_CancelButton.gameObject.SetActive(true);
                }
                break;

            default:
                {
                    CpDebug.Log("CpUI_Store_Gift::UpdateUI() - invalid nState");
                }
                break;
        }
    }

    void Start()
    {
    }

    void Update()
    {
    }
}
