/*
 * Runs a popup that asks how many of the last selected inventory item to sell and shows the total
 * gold for that count. Open must run first: it builds the popup, fills the static label, input and
 * button references, stores the item type, and adds a SellBox component so that Update can
 * re-price while the user types. All methods share these static fields, so only one popup is
 * tracked at a time and a second Open replaces the references. Click_SellBox checks the typed
 * count against the owned count and hands a valid count to InvenItem.SetSellCount before Close
 * fades out and destroys the popup.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;

public class SellBox : MonoBehaviour
{
    /// <summary>
    /// The static references stay set after Close; Update uses the null check on this field to stop
    /// once the object is gone.
    /// </summary>
    public static GameObject m_goSellBox = null;
    static UILabel m_ulSellCnt = null;
    static UILabel m_ulSellMoney = null;
    static UIInput m_uiSellInput = null;
    static GameObject m_goBox = null;
    /// <summary>
    /// Holds the left and right buttons so Open can assign each one the command it was given.
    /// </summary>
    static CpCmd[] m_Cmd = new CpCmd[2];
    /// <summary>
    /// The default CNT matches none of the named cases, so the switches treat it as a general
    /// inventory item and use GetItem.
    /// </summary>
    static eItemType m_eItemType = eItemType.CNT;
    static UILabel m_ulTitle = null;
    static UILabel m_ulBtnSell = null;
    static UILabel m_ulBtnCancel = null;

    /// <summary>
    /// Holds the last count Update priced; Update re-prices only when the label text differs from
    /// it.
    /// </summary>
    static int m_nPrvCnt = 0;
    static string strTarget;
    static string strTmp;

    /// <summary>
    /// An nValue of 0 confirms the sale; any other value goes straight to Close. For example, with
    /// 5 owned at 100 each and 7 typed, the count resets to 5, the total shows 500 Gold, and the
    /// popup stays open.
    /// </summary>
    public static void Click_SellBox(int nValue)
    {
        if (nValue == 0)
        {
            int nOutput = 0;
            int nSellPrice = 0;

            CItem itemData = null;
            // Each case reads the item last selected in the inventory for the popup's type and
            // returns silently if that item no longer exists.
            switch (m_eItemType)
            {
                case eItemType.Essence:
                    itemData = User.GetEssence(InvenItem.m_LastSelect_Essence);
                    if (itemData == null) { return; }
                    nOutput = itemData.m_Data.nCount;
                    nSellPrice = itemData.m_Tbl.priceInfo.nSellPrice;
                    break;
                case eItemType.Piece:
                    itemData = User.GetPiece(InvenItem.m_LastSelect_Piece);
                    if (itemData == null) { return; }
                    nOutput = itemData.m_Data.nCount;
                    nSellPrice = itemData.m_Tbl.priceInfo.nSellPrice;
                    break;
                case eItemType.Medal:
                    itemData = User.GetMedal(InvenItem.m_LastSelect_Medal);
                    if (itemData == null) { return; }
                    nOutput = itemData.m_Data.nCount;
                    nSellPrice = itemData.m_Tbl.priceInfo.nSellPrice;
                    break;
                default:
                    itemData = User.GetItem(InvenItem.m_LastSelect_Item, eFromType.Inven);
                    if (itemData == null) { return; }
                    nOutput = itemData.m_Data.nCount;
                    nSellPrice = itemData.m_Tbl.priceInfo.nSellPrice;
                    break;
            }

            // An empty input is filled with the whole owned stack and its total, and nothing is
            // sold on this click.
            if (m_ulSellCnt.text == string.Empty)
            {
                Utility.SetTextWithFont(m_ulSellCnt, nOutput.ToString(), true, true);
                Utility.SetTextWithFont(m_ulSellMoney, "[ffffff]" + (nSellPrice * nOutput).ToString() + " [-]Gold", true, true);
                return;
            }
            else
            {
                int nCount = int.Parse(m_ulSellCnt.text);
                // A valid count is from 1 up to the owned count; anything outside that is reset to
                // the full stack.
                if (nCount > nOutput || nCount <= 0)
                {
                    Utility.SetTextWithFont(m_ulSellCnt, nOutput.ToString(), true, true);
                    Utility.SetTextWithFont(m_ulSellMoney, "[ffffff]" + (nSellPrice * nOutput).ToString() + " [-]Gold", true, true);
                    return;
                }
                else
                {
                    // 아이템 체크
                    InvenItem.SetSellCount(itemData, nCount);
                }
            }
        }

        Close();
    }

    public static void Click_SellBox_Direct(int nValue)
    {
    }

    /// <summary>
    /// nCount is the starting value in the input, and 0 or less shows 1. itemType chooses which
    /// last selected item is priced, and lCommand and rCommand become the commands of the left and
    /// right buttons.
    /// </summary>
    public static void Open(int nCount, eItemType itemType = eItemType.CNT, eCmd lCommand = eCmd.ClickSellBox, eCmd rCommand = eCmd.ClickSellBox)
    {
        m_goSellBox = ResourceMgr.Instantiate("UI", "SellBox", eLoadType.AssetBundle) as GameObject;

        // If the prefab fails to load, nothing else runs, and the static fields keep the
        // references from any earlier popup.
        if (m_goSellBox == null)
        {
            CpDebug.Log("GameObject is null");
            return;
        }

        // Attaches the popup under the clipping root and resets its position and scale before the
        // UI is adjusted.
        m_goSellBox.transform.parent = UIMgr.UIClipping.transform;
        m_goSellBox.transform.localPosition = Vector3.zero;
        m_goSellBox.transform.localScale = Vector3.one;
        UIMgr.AdjustUISize(m_goSellBox);

        m_goBox = m_goSellBox.transform.Find("scale/box").gameObject;

        if (m_goSellBox.transform.Find("scale/box/input").GetComponent<UIInput>() != null)
        {
            m_uiSellInput = m_goSellBox.transform.Find("scale/box/input").GetComponent<UIInput>();
        }

        if (m_goSellBox.transform.Find("scale/box/input/label_input").GetComponent<UILabel>() != null)
        {
            m_ulSellCnt = m_goSellBox.transform.Find("scale/box/input/label_input").GetComponent<UILabel>();
            if (nCount <= 0)
                Utility.SetTextWithFont(m_ulSellCnt, "1", true, true);
            else
                Utility.SetTextWithFont(m_ulSellCnt, nCount.ToString(), true, true);
        }

        if (m_goSellBox.transform.Find("scale/box/label_msg").GetComponent<UILabel>() != null)
        {
            m_ulSellMoney = m_goSellBox.transform.Find("scale/box/label_msg").GetComponent<UILabel>();
            m_eItemType = itemType;
            int nOutput = 0;
            int nSellPrice = 0;
            // The total here is the sell price times the whole owned stack, not times nCount. With
            // 5 owned at 100 each, it shows 500 Gold even when the input starts at 1, until Update
            // sees a changed count.
            if (m_eItemType == eItemType.Essence)
            {
                nOutput = User.GetEssence(InvenItem.m_LastSelect_Essence).m_Data.nCount;
                nSellPrice = User.GetEssence(InvenItem.m_LastSelect_Essence).m_Tbl.priceInfo.nSellPrice;
            }
            else if (m_eItemType == eItemType.Piece)
            {
                nOutput = User.GetPiece(InvenItem.m_LastSelect_Piece).m_Data.nCount;
                nSellPrice = User.GetPiece(InvenItem.m_LastSelect_Piece).m_Tbl.priceInfo.nSellPrice;
            }
            else if (m_eItemType == eItemType.Medal)
            {
                nOutput = User.GetMedal(InvenItem.m_LastSelect_Medal).m_Data.nCount;
                nSellPrice = User.GetMedal(InvenItem.m_LastSelect_Medal).m_Tbl.priceInfo.nSellPrice;
            }
            else
            {
                nOutput = User.GetItem(InvenItem.m_LastSelect_Item, eFromType.Inven).m_Data.nCount;
                nSellPrice = User.GetItem(InvenItem.m_LastSelect_Item, eFromType.Inven).m_Tbl.priceInfo.nSellPrice;
            }

            // The bracketed codes are NGUI color markup: the number is drawn white and the word
            // Gold in the label's own color.
            Utility.SetTextWithFont(m_ulSellMoney, "[ffffff]" + (nSellPrice * nOutput).ToString() + " [-]Gold", true, true);
        }

        m_Cmd[0] = m_goSellBox.transform.Find("scale/box/button_left").GetComponent<CpCmd>();
        m_Cmd[1] = m_goSellBox.transform.Find("scale/box/button_right").GetComponent<CpCmd>();
        m_goSellBox.SetActive(true);
        m_Cmd[0].Cmd = lCommand;
        m_Cmd[1].Cmd = rCommand;

        UIMgr.seFade(m_goSellBox, true, 0.3f);
        UIMgr.seScale(m_goBox, true, 0.3f);

        // The added component's Update runs every frame for as long as the popup exists and is
        // destroyed with it.
        m_goSellBox.AddComponent<SellBox>();

        strTarget = m_ulSellCnt.text;
        // Non-digit characters are stripped before parsing, so m_nPrvCnt starts at the count shown
        // and Update does not re-price on the first frame.
        strTmp = Regex.Replace(strTarget, @"\D", string.Empty);
        m_nPrvCnt = int.Parse(strTmp);

        m_ulTitle = m_goSellBox.transform.Find("scale/box/label_title").GetComponent("UILabel") as UILabel;
        m_ulBtnSell = m_goSellBox.transform.Find("scale/box/button_left/label").GetComponent("UILabel") as UILabel;
        m_ulBtnCancel = m_goSellBox.transform.Find("scale/box/button_right/label").GetComponent("UILabel") as UILabel;

        // For Japanese, the cancel label is resized and its x scale is fixed to fit the longer
        // text.
        if (Main.m_eLanguage == eLanguage.JP)
        {
            CpLabel.ResizeLabel_X(m_ulBtnCancel, 120);
            m_ulBtnCancel.transform.localScale = new Vector3(30, m_ulBtnCancel.transform.localScale.y, m_ulBtnCancel.transform.localScale.z);
        }

        Utility.SetTextWithFont(m_ulTitle, KW.Get("STR_MSG_INPUTVALUE"), true, true);
        Utility.SetTextWithFont(m_ulBtnSell, KW.Get("STR_MESSAGE_27_15"), true, true);
        Utility.SetTextWithFont(m_ulBtnCancel, KW.Get("STR_FRIEND_31_22"), true, true);
    }

    /// <summary>
    /// The popup fades and shrinks over 0.3 seconds and is destroyed after 0.4, so the tweens can
    /// finish before it is removed.
    /// </summary>
    public static void Close()
    {
        TweenAlpha.Begin(m_goSellBox, 0.3f, 0);
        UIMgr.seScale(m_goBox, false, 0.3f);
        UIMgr.seFade(m_goSellBox, false, 0.3f);
        CpDestroy.Begin(m_goSellBox, 0.4f);
    }

    /// <summary>
    /// Re-prices the popup whenever the input text changes to a new number, and caps the count at
    /// the owned stack.
    /// </summary>
    void Update()
    {
        if (m_goSellBox == null) { return; }

        strTarget = m_ulSellCnt.text;
        // For example, the text 1a2 becomes 12 here. The comparison below, however, uses the raw
        // label text, not these digits.
        strTmp = Regex.Replace(strTarget, @"\D", string.Empty);
        int m_nCurCnt;
        if (int.TryParse(strTmp, out m_nCurCnt) == true && m_nPrvCnt.ToString() != m_ulSellCnt.text)
        {
            if (m_ulSellMoney == null) { return; }
            CItem itemData = null;
            switch (m_eItemType)
            {
                case eItemType.Essence:
                    itemData = User.GetEssence(InvenItem.m_LastSelect_Essence);
                    break;
                case eItemType.Piece:
                    itemData = User.GetPiece(InvenItem.m_LastSelect_Piece);
                    break;
                case eItemType.Medal:
                    itemData = User.GetMedal(InvenItem.m_LastSelect_Medal);
                    break;
                default:
                    itemData = User.GetItem(InvenItem.m_LastSelect_Item, eFromType.Inven);
                    break;
            }

            if (itemData == null) { return; }

            int nMaxCnt = itemData.m_Data.nCount;
            // A count above the owned stack is written back into the input as the maximum. For
            // example, typing 9 with 5 owned shows 5 and the price of 5.
            if (m_nCurCnt > nMaxCnt)
            {
                m_nCurCnt = nMaxCnt;
                m_uiSellInput.text = m_nCurCnt.ToString();
            }
            int priceInput = itemData.m_Tbl.priceInfo.nSellPrice;
            Utility.SetTextWithFont(m_ulSellMoney, "[ffffff]" + (priceInput * m_nCurCnt).ToString() + " [-]Gold", true, true);
            // Recording the priced count stops the next frame from repeating this work while the
            // text stays the same.
            m_nPrvCnt = m_nCurCnt;
        }
    }
}
