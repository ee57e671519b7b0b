/*
 * Shows a VIP info popup for one grade, with the leader unit and progress toward the next grade at
 * the top, that grade's description in the middle, and up to three gift rewards with their claim
 * state at the bottom. LoadRes builds the hidden popup once under the clipping UI root. Show
 * activates it, sets m_nCurGrade to the player's grade (raised to at least 2) and calls UpdateUI,
 * which looks up that grade's row and passes it to the middle and bottom sections. Grade numbers
 * are shown with one subtracted from the table index.
 */
using UnityEngine;

public class CpUI_VipInfo : MonoBehaviour
{

    static GameObject m_Res;
    public static CpUI_VipInfo m_This = null;

    public static void LoadRes()
    {
        GameObject obj = ResourceMgr.Instantiate("UI", "VipInfo", eLoadType.AssetBundle);
        m_This = obj.GetComponent<CpUI_VipInfo>();
        if (m_This == null)
        {
            CpDebug.Log("CpUI_InvenItem 없음 Prefabs/UI/VipInfo"); return;
        }

        obj.transform.parent = UIMgr.UIClipping.transform;
        obj.transform.localPosition = new Vector3(0f, 0f, 0f);
        obj.transform.localScale = new Vector3(1f, 1f, 1f);

        UIMgr.AdjustUISize(obj);

        obj.SetActive(false);
    }
    public static CpUI_VipInfo Show(bool bShow, int nState = 0, bool bDestroyImmediately = false)
    {
        if (bShow == false)
        {
            if (m_This == null)
                return null;

            CpDestroy.Begin(m_This.gameObject, 0f);

            return null;
        }

        if (m_This == null)
            LoadRes();

        m_This.gameObject.SetActive(true);

        // A player at grade 0 or 1 opens on table row 2 rather than their own row.
        m_This.m_nCurGrade = User.data.nVipGrade;
        if (User.data.nVipGrade <= 1)
        {
            m_This.m_nCurGrade = 2;
        }

        m_This.UpdateUI();
        return m_This;
    }

    public CpUI_UnitIcon m_LeaderUnit;

    // 상단 테이블 데이터
    public UILabel m_ulGrade;
    public UILabel m_ulNext1;
    public UILabel m_ulNext2;
    public UILabel m_ulNext3;

    public UILabel m_ulBtn;

    public UISprite m_ulGauge;

    // 중단 테이블 데이터
    public UILabel m_ulTitle;
    public UILabel m_ulDesc;

    // 하단 테이블 데이터
    public UILabel m_ulRewardTitle;

    public UILabel m_ulRewardBtn;
    public UILabel m_ulRewardCheck;

    public GameObject m_goBtn;
    public GameObject m_goReward;
    public UISprite m_usBtn;

    /// <summary>
    /// The table row on display; Show sets it and UpdateUI reads it, so changing it and calling
    /// UpdateUI shows another grade.
    /// </summary>
    [HideInInspector]
    public int m_nCurGrade;
   
    public CpUI_UnitIcon[] m_aUnitReward = new CpUI_UnitIcon[3];
    public CpUI_ItemSlot[] m_aItemReward = new CpUI_ItemSlot[3];
    public UILabel[] m_aRewardCnt = new UILabel[3];

    public void UpdateUI()
    {
        // A missing row leaves the whole popup unchanged, top section and captions included.
        CVipData data = VipTbl.GetData((ushort)m_nCurGrade);

        if (data == null)
            return;
        UpdateUI_Top();
        UpdateUI_Mid(data);
        UpdateUI_Bottom(data);

        UpdateUI_KW();
    }

    public void UpdateUI_Top()
    {
        // When the leader unit can't be found, the grade text, gauge and next-grade text are
        // skipped as well.
        CUnitInfo leaderUnitInfo = User.GetUnit(User.data.m_nLeaderUnitSerial);

        if (leaderUnitInfo == null || leaderUnitInfo.tbl == null)
            return;

        m_This.m_LeaderUnit.UpdateUI(leaderUnitInfo, true, true, true);

        Utility.SetTextWithFont(m_ulGrade, string.Format(KW.Get("STR_NVIP02"), (User.data.nVipGrade - 1)), true, true);

        if (User.data.nVipGrade == 13)
        {
            m_ulNext1.gameObject.SetActive(false);
            m_ulNext2.gameObject.SetActive(false);
            m_ulNext3.gameObject.SetActive(false);			
        }
        else
        {
            m_ulNext1.gameObject.SetActive(true);
            m_ulNext2.gameObject.SetActive(true);
            m_ulNext3.gameObject.SetActive(true);
        }

        // Progress uses the next grade's row: fill is current VIP exp over that row's requirement,
        // and the remainder is clamped at zero. Need 500 and have 350 gives fill 0.7 and 150 left.
        // With no next row the gauge is empty and the text shows 0 and grade 0.
        CVipData data = VipTbl.GetData((ushort)(User.data.nVipGrade + 1));

        float fRate = 0f;
        float fCurVipGauge = 0f;
        int nVipGrade = 0;

        if (data == null)
        {
            fRate = 0f;
            fCurVipGauge = 0f;
            nVipGrade = 0;
        }
        else
        {
            fRate = User.data.fVipExp / data.nVipExp;
            fCurVipGauge = data.nVipExp - User.data.fVipExp;
            nVipGrade = User.data.nVipGrade;

            if (fCurVipGauge < 0)
                fCurVipGauge = 0f;
        }

        m_ulGauge.fillAmount = fRate;

        Utility.SetTextWithFont(m_ulNext3,  KW.Get("STR_NVIP27"), true, true);
        // The test is true only for whole remainders, which print plainly (150); fractional ones
        // use n1, one decimal with group separators, so 1234.5 shows as 1,234.5 under an English
        // culture.
        if (fCurVipGauge * 10 % 10 == 0)
            Utility.SetTextWithFont(m_ulNext2, string.Format(KW.Get("STR_NVIP04"), fCurVipGauge.ToString(), nVipGrade), true, true);
        else
            Utility.SetTextWithFont(m_ulNext2, string.Format(KW.Get("STR_NVIP04"), fCurVipGauge.ToString("n1"), nVipGrade), true, true);
    }

    public void UpdateUI_Mid(CVipData data)
    {
        // The title shows the row index minus one, matching the grade numbering at the top.
        Utility.SetTextWithFont(m_ulTitle, string.Format(KW.Get("STR_NVIP06"), (data.wIdx - 1)), true, true);
        Utility.SetTextWithFont(m_ulDesc, KW.Get(data.DescCode), true, true);

    }

    public void UpdateUI_Bottom(CVipData data)
    {
        Utility.SetTextWithFont(m_ulRewardTitle, string.Format(KW.Get("STR_NVIP07"), (data.wIdx - 1)), true, true);

        // Each of the three slots starts hidden; one with kind -1 or code "-1" stays hidden and
        // isn't counted.
        int nRewardCnt = 0;
        for (int i = 0; i < 3; i++)
        {
            m_aUnitReward[i].gameObject.SetActive(false);
            m_aItemReward[i].gameObject.SetActive(false);
            m_aRewardCnt[i].gameObject.SetActive(false);

            if (data.aGift[i].nKind == -1 || data.aGift[i].Code == "-1")
                continue;

            // Unit gifts build a bare unit info from the table row just for the icon; all the
            // listed currency and item kinds go through the item slot, with the gift code used as
            // an item table key. An unlisted kind, or a code missing from its table, shows no icon
            // and isn't counted, yet still gets the count label below.
            switch ((eRewardType)data.aGift[i].nKind)
            {
                case eRewardType.Unit:
                    CUnitData unitData = UnitTbl.GetData(data.aGift[i].Code);
                    if (unitData == null)
                        break;

                    CUnitInfo unitInfo = new CUnitInfo();
                    unitInfo.tbl = unitData;

                    m_aUnitReward[i].gameObject.SetActive(true);

                    m_aUnitReward[i].UpdateUI(unitInfo, true, true, true);
                    nRewardCnt++;
                    break;

                case eRewardType.Item:
                case eRewardType.Card:
                case eRewardType.Gold:
                case eRewardType.HeroCoin:
                case eRewardType.Gem:
				case eRewardType.SP:
				case eRewardType.AP:
                case eRewardType.GCoin:
                    CItemData itemData = ItemTbl.GetData(data.aGift[i].Code);
                    if (itemData == null)
                        break;

                    CItem item = new CItem();
                    item.m_Tbl = itemData;

                    m_aItemReward[i].gameObject.SetActive(true);
                    m_aItemReward[i].UpdateData(item, -1);
                    nRewardCnt++;
                    break;
            }

            m_aRewardCnt[i].gameObject.SetActive(true);
            string rewardCnt = string.Empty;

            // Counts from 1000 up are shown in thousands: 2000 gives X2K, 1500 gives X1.5K through
            // N1, and 300 stays X300.
            if (data.aGift[i].nCount >= 1000)
            {
                if (data.aGift[i].nCount % 1000f != 0)
                {
                    rewardCnt = (data.aGift[i].nCount / 1000f).ToString("N1") + "K";
                }
                else
                {
                    rewardCnt = (data.aGift[i].nCount / 1000f).ToString() + "K";
                }
            }
            else
            {
                rewardCnt = data.aGift[i].nCount.ToString();
            }

            Utility.SetTextWithFont(m_aRewardCnt[i], "X" + rewardCnt.ToString(), true, true);

        }

        // The counted total picks the layout; a count of 0 leaves positions as they were.
        UpdateUI_RewardPos(nRewardCnt);

        // Claimed gifts form a bit mask where bit wIdx in dVipGift marks this grade's gift as
        // taken; wIdx 3 tests mask 8.
        long num = (1L << data.wIdx);

        if ((User.data.dVipGift & num) != 0)
        {
            m_goBtn.SetActive(false);
            m_goReward.SetActive(true);
        }
        else
        {
            m_goBtn.SetActive(true);
            m_goReward.SetActive(false);
            m_usBtn.spriteName = "Btn_RN02";
        }

        // Runs last, so it overrides the claimed state: rows above the player's grade, and row 1,
        // always show the button with sprite Btn_RN05, while an unclaimed reachable row uses
        // Btn_RN02.
        if (data.wIdx > User.data.nVipGrade || data.wIdx == 1)
        {
            m_goBtn.SetActive(true);
            m_goReward.SetActive(false);
            m_usBtn.spriteName = "Btn_RN05";
        }
    }


    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_ulNext1, KW.Get("STR_NVIP03"), true, true);
        Utility.SetTextWithFont(m_ulBtn, KW.Get("STR_NVIP05"), true, true);
        Utility.SetTextWithFont(m_ulRewardBtn, KW.Get("HT_BATTLE_5_6"), true, true);
        Utility.SetTextWithFont(m_ulRewardCheck, KW.Get("STR_NVIP11"), true, true);
    }

    /// <summary>
    /// Fixed local positions centre one, two or three slots. Each count label sits about 34 to 37
    /// units right of its icon. One slot takes x -148, the same spot as the middle slot when there
    /// are three. Unit and item icons share each position, so whichever is active lines up with its
    /// count.
    /// </summary>
    public void UpdateUI_RewardPos(int nCnt)
    {
        switch (nCnt)
        {
            case 1:
                m_aItemReward[0].transform.localPosition = new Vector3(-148, -305, 0);
                m_aUnitReward[0].transform.localPosition = new Vector3(-148, -305, 0);
                m_aRewardCnt[0].transform.localPosition = new Vector3(-111, -307, 0);
                break;
            case 2:
                m_aItemReward[0].transform.localPosition = new Vector3(-257, -305, 0);
                m_aUnitReward[0].transform.localPosition = new Vector3(-257, -305, 0);
                m_aItemReward[1].transform.localPosition = new Vector3(-98, -305, 0);
                m_aUnitReward[1].transform.localPosition = new Vector3(-98, -305, 0);
                m_aRewardCnt[0].transform.localPosition = new Vector3(-223, -307, 0);
                m_aRewardCnt[1].transform.localPosition = new Vector3(-61, -307, 0);

                break;
            case 3:
                m_aItemReward[0].transform.localPosition = new Vector3(-307, -305, 0);
                m_aUnitReward[0].transform.localPosition = new Vector3(-307, -305, 0);
                m_aItemReward[1].transform.localPosition = new Vector3(-148, -305, 0);
                m_aUnitReward[1].transform.localPosition = new Vector3(-148, -305, 0);
                m_aItemReward[2].transform.localPosition = new Vector3(12, -305, 0);
                m_aUnitReward[2].transform.localPosition = new Vector3(12, -305, 0);

                m_aRewardCnt[0].transform.localPosition = new Vector3(-273, -307, 0);
                m_aRewardCnt[1].transform.localPosition = new Vector3(-111, -307, 0);
                m_aRewardCnt[2].transform.localPosition = new Vector3(48, -307, 0);
                break;
        }
    }

}
