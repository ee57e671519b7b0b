/*
 * Shows a pre-battle comparison panel for the battle arena: the player's parties against one
 * chosen enemy entry, with power totals, ranks, names and rank-class sprites. Show creates the
 * panel once and builds 18 unit icons per side under three row objects. On every showing call it
 * then stores the enemy index into BattleArena.m_nEIdx and refreshes texts, icons, info labels and
 * layout in that order. UpdateUI and UpdateUI_Info read the enemy from BattleArena.m_aEnemy
 * through that shared index, so it must be set before they run. Show(false) destroys the panel and
 * clears the static instance.
 */
using UnityEngine;

public class CpUI_BattleArena_Preview : MonoBehaviour
{
    /// <summary>
    /// Single live instance: Show creates it on demand, and Show(false) destroys it and resets this
    /// to null, so other code can test it to see whether the panel is open.
    /// </summary>
    public static CpUI_BattleArena_Preview m_This = null;
    /// <summary>
    /// nValue is written to BattleArena.m_nEIdx on every showing call, including when the panel
    /// already exists, so calling Show(true, k) again switches the preview to enemy k.
    /// </summary>
    public static CpUI_BattleArena_Preview Show(bool bShow, int nValue = -1)
    {
        if (false == bShow)
        {
            if (null == m_This) return null;
            GameObject.Destroy(m_This.gameObject);
            m_This = null;
            return null;
        }

        if (null == m_This)
        {
            // The prefab is instantiated only on the first show; later calls reuse it and only
            // rerun the refresh steps at the end.
            GameObject goPrefabs = ResourceMgr.Instantiate("UI", "BattleArena_Preview", eLoadType.AssetBundle);
            m_This = goPrefabs.GetComponent<CpUI_BattleArena_Preview>();
            // Without the component the call returns null before any icons are built or any
            // refresh runs.
            if (null == m_This)
            {
                CpDebug.Log("CpUI_BattleArena_Preview 없음 Prefabs/UI/BattleArena_Preview");
                return null;
            }
            // The icon template is loaded once and its layer is set before cloning, so every clone
            // below starts with the GUI_TOP_TRAY layer already applied.
            GameObject goIcon = (GameObject)ResourceMgr.Load("UI", "slot_unit_icon_ba", eLoadType.AssetBundle);
            CpUI_WorldMap.Change_Layers(goIcon.transform, "GUI_TOP_TRAY");
            // Builds three rows of six ally icons. The icon for row i, column j is stored at j +
            // 6*i, so row 1, column 2 lands in slot 8. Columns 0 to 4 are spaced 127 units apart
            // (0, 127 ... 508) at scale 0.94.
            for (int i = 0; i < 3; ++i)
            {
                for (int j = 0; j < 6; ++j)
                {
                    GameObject go = (GameObject)Instantiate(goIcon);
                    go.transform.parent = m_This.m_goAlly[i].transform;
                    go.name = j.ToString();

                    m_This.m_cpAllyIcon[j + (6 * i)] = go.GetComponent<CpUI_UnitIcon>();
                    // Column 5 holds the pet, which UpdateUI reads with User.GetPet. It is drawn
                    // smaller, at 0.78, and placed at 5*127-3 = 632, after the other five.
                    if (5 == j)
                    {
                        go.transform.localPosition = new Vector3((j * 127) - 3, 0, -1);
                        go.transform.localScale = new Vector3(0.78f, 0.78f, 1);
                    }
                    else
                    {
                        go.transform.localPosition = new Vector3(j * 127, 0, -1);
                        go.transform.localScale = new Vector3(0.94f, 0.94f, 1);
                    }
                }
            }

            // Enemy rows use the same slot indexing. Columns 0 to 4 are shifted 16 units right (16
            // to 524), and the pet in column 5 sits at x = -119, before the first unit rather than
            // after the last.
            for (int i = 0; i < 3; ++i)
            {
                for (int j = 0; j < 6; ++j)
                {
                    GameObject go = (GameObject)Instantiate(goIcon);
                    go.transform.parent = m_This.m_goEnemy[i].transform;
                    go.name = j.ToString();

                    m_This.m_cpEnemyIcon[j + (6 * i)] = go.GetComponent<CpUI_UnitIcon>();
                    if (5 == j)
                    {
                        go.transform.localPosition = new Vector3(-119, 0, -1);
                        go.transform.localScale = new Vector3(0.78f, 0.78f, 1);
                    }
                    else
                    {
                        go.transform.localPosition = new Vector3(j * 127 + 16, 0, -1);
                        go.transform.localScale = new Vector3(0.94f, 0.94f, 1);
                    }
                }
            }

            // The panel is parented to the normal UI root and reset to the origin and unit scale
            // only after all icons exist.
            goPrefabs.transform.parent = UIMgr.UINormal.transform;
            goPrefabs.transform.localPosition = Vector3.zero;
            goPrefabs.transform.localScale = Vector3.one;
        }
        // Must be stored before the refresh calls, because UpdateUI and UpdateUI_Info index
        // BattleArena.m_aEnemy with it.
        BattleArena.m_nEIdx = nValue;
        // Order matters: UpdateUI_KW fills the rank title labels whose sizes UpdateUI_Info
        // measures, and UpdateUI writes the enemy power text that UpdateUI_Info checks.
        m_This.UpdateUI_KW();
        m_This.UpdateUI();
        m_This.UpdateUI_Info();
        m_This.UpdateUI_Layout();

        return m_This;
    }

    /// <summary>
    /// Fills both sides' icons and power totals, then sets each side's rank-class sprite from its
    /// ranking.
    /// </summary>
    public void UpdateUI()
    {
        // Running power sum, reused for the enemy side after the ally label is written; each float
        // total is truncated to int for display.
        float ulAllyTotalPower = 0.0f;
        // Ally parties come from User.aParty[2]. A null party is skipped, leaving that row's icons
        // as they were.
        for (int i = 0; i < BattleArena.PartyCnt; ++i)
        {
            CPartyInfo.CParty tbl = User.aParty[2][i];
            if (null == tbl) continue;

            for (int j = 0; j < 6; ++j)
            {
                // Skips any index past the icon array, so a PartyCnt above the three built rows
                // does not overrun it.
                if (j + (i * 6) >= m_cpAllyIcon.Length) continue;
                CUnitInfo unit = null;
                // Column 5 is looked up as a pet and the others as units. A serial that resolves
                // to no unit hides its icon and adds no power.
                if (5 == j)
                    unit = User.GetPet(tbl[j].serial);
                else
                    unit = User.GetUnit(tbl[j].serial);

                if (null == unit)
                {
                    m_cpAllyIcon[j + (i * 6)].gameObject.SetActive(false);
                }
                else
                {
                    m_cpAllyIcon[j + (i * 6)].UpdateUI(unit, true, true, true);
                    // The row's leader marker is moved onto the leader's icon. Only the first
                    // row's leader also fills the large ally leader icon.
                    if (tbl[j].bLeader)
                    {
                        m_goAlly_Leader[i].SetActive(true);
                        m_goAlly_Leader[i].transform.localPosition = m_cpAllyIcon[j + (i * 6)].transform.localPosition;
                    }
                    m_cpAllyIcon[j + (i * 6)].gameObject.SetActive(true);

                    if (0 == i && tbl[j].bLeader)
                    {
                        m_cpAlly_Leader.UpdateUI(unit, true, true, true);
                    }
                    ulAllyTotalPower += CUnit.Calc_Power(unit);
                }
            }
        }

        Utility.SetTextWithFont(m_ulAllyPower, ((int)ulAllyTotalPower).ToString(), true, true);

        ulAllyTotalPower = 0.0f;

        // Enemy rows read the party data of BattleArena.m_aEnemy[m_nEIdx]. An entry whose unit has
        // no table data counts as empty and its icon is hidden; otherwise its power is added to
        // the total.
        for (int i = 0; i < BattleArena.PartyCnt; ++i)
        {
            CBAUserInfo data = BattleArena.m_aEnemy[BattleArena.m_nEIdx];
            for (int j = 0; j < 6; ++j)
            {
                if (j + (i * 6) >= m_cpEnemyIcon.Length) continue;
                if (null == data.m_Party[i][j].unit.tbl)
                {
                    m_cpEnemyIcon[j + (i * 6)].gameObject.SetActive(false);
                }
                else
                {
                    ulAllyTotalPower += CUnit.Calc_Power(data.m_Party[i][j].unit);
                    m_cpEnemyIcon[j + (i * 6)].UpdateUI(data.m_Party[i][j].unit, true, true, true);
                    m_cpEnemyIcon[j + (i * 6)].gameObject.SetActive(true);
                    if (data.m_Party[i][j].bLeader)
                    {
                        m_goEnemy_Leader[i].SetActive(true);
                        m_goEnemy_Leader[i].transform.localPosition = m_cpEnemyIcon[j + (i * 6)].transform.localPosition;
                    }

                    if (0 == i && data.m_Party[i][j].bLeader)
                    {
                        m_cpEnemy_Leader.UpdateUI(data.m_Party[i][j].unit, true, true, true);
                    }
                }
            }
        }
        Utility.SetTextWithFont(m_ulEnemyPower, ((int)ulAllyTotalPower).ToString(), true, true);

        // Slot 0 of m_usRank shows the player's class from their own ranking, and slot 1 shows the
        // enemy's class from that entry's nRank.
        eBA_Class tier = BattleArena.GetArenaClass(User.BattleArenaData.nRanking);
        string szSprite = BattleArena.GetArenaClassSpriteName(tier);
        m_usRank[0].spriteName = szSprite;

        tier = BattleArena.GetArenaClass(BattleArena.m_aEnemy[BattleArena.m_nEIdx].nRank);
        szSprite = BattleArena.GetArenaClassSpriteName(tier);
        m_usRank[1].spriteName = szSprite;
    }

    /// <summary>
    /// Writes rank and level texts, then shifts the rank and power titles beside their values, so
    /// it relies on the label texts already being set.
    /// </summary>
    public void UpdateUI_Info()
    {
        // A ranking of 0 is shown as "-" instead of a number.
        if(0 == User.BattleArenaData.nRanking)
            Utility.SetTextWithFont(m_ulAllyRank, "-", true, true);
        else
            Utility.SetTextWithFont(m_ulAllyRank, User.BattleArenaData.nRanking.ToString(), true, true);
        Utility.SetTextWithFont(m_ulEnemyRank, BattleArena.m_aEnemy[BattleArena.m_nEIdx].nRank.ToString(), true, true);

        string szTxt = "Lv." + User.data.byLevel.ToString() + " " + User.data.chName;
        Utility.SetTextWithFont(m_ulAllyLevel ,szTxt, false , true);
        szTxt = "Lv." + BattleArena.m_aEnemy[BattleArena.m_nEIdx].nLv.ToString() + " " + BattleArena.m_aEnemy[BattleArena.m_nEIdx].strName;
        Utility.SetTextWithFont(m_ulEnemyLevel, szTxt, false, true);

        // The ally rank value is placed to the right of its title at title x + relativeSize.x * 30
        // + 10. A title at x 100 with relativeSize.x 4 puts the value at 230.
        float posX = 0.0f;
        posX = this.m_ulAllyRank_Title.transform.localPosition.x + (this.m_ulAllyRank_Title.relativeSize.x * 30) + 10;
        Vector3 currPos = this.m_ulAllyRank.transform.localPosition;
        this.m_ulAllyRank.transform.localPosition = new Vector3(posX, currPos.y, currPos.z);

        // On the enemy side the title is moved instead, to the left of the value by relativeSize.x
        // * 60. With the value at x 500 and relativeSize.x 2, the title goes to 380.
        posX = this.m_ulEnemyRank.transform.localPosition.x - (this.m_ulEnemyRank.relativeSize.x * 60);
        currPos = this.m_ulEnemyRank_Title.transform.localPosition;
        this.m_ulEnemyRank_Title.transform.localPosition = new Vector3(posX, currPos.y, currPos.z);

        // The enemy power title is moved only when the power label text is not "0".
        if ("0" != m_ulEnemyPower.text)
        {
            posX = this.m_ulEnemyPower.transform.localPosition.x - (this.m_ulEnemyPower.relativeSize.x * 60);
            currPos = this.m_ulEnemyPower_Title.transform.localPosition;
            this.m_ulEnemyPower_Title.transform.localPosition = new Vector3(posX, currPos.y, currPos.z);
        }
    }

    /// <summary>
    /// Shows as many ally and enemy rows as BattleArena.PartyCnt (1 to 3), and places and scales
    /// them to fit. Any other count leaves the layout untouched.
    /// </summary>
    public void UpdateUI_Layout()
    {
        switch (BattleArena.PartyCnt)
        {
            case 1:
                {
                    m_goAlly[0].SetActive(true);
                    m_goAlly[1].SetActive(false);
                    m_goAlly[2].SetActive(false);
                    m_goEnemy[0].SetActive(true);
                    m_goEnemy[1].SetActive(false);
                    m_goEnemy[2].SetActive(false);

                    m_goAlly[0].transform.localPosition = new Vector3(-71, -98, 0);
                    m_goAlly[0].transform.localScale = new Vector3(0.78f, 0.78f, 1);

                    m_goEnemy[0].transform.localPosition = new Vector3(-10, -98, 0);
                    m_goEnemy[0].transform.localScale = new Vector3(0.78f, 0.78f, 1);

                    // With one party, title objects 0 and 3 are hidden and the top block stays at
                    // the origin.
                    m_goTitle[0].SetActive(false);
                    m_goTitle[3].SetActive(false);

                    this.m_goTop.transform.localPosition = new Vector3(0, 0, 0);
                }
                break;
            case 2:
                {
                    m_goAlly[0].SetActive(true);
                    m_goAlly[1].SetActive(true);
                    m_goAlly[2].SetActive(false);
                    m_goEnemy[0].SetActive(true);
                    m_goEnemy[1].SetActive(true);
                    m_goEnemy[2].SetActive(false);

                    m_goAlly[0].transform.localPosition = new Vector3(-10, -20, 0);
                    m_goAlly[0].transform.localScale = new Vector3(0.7f, 0.7f, 1);

                    m_goAlly[1].transform.localPosition = new Vector3(-10, -140, 0);
                    m_goAlly[1].transform.localScale = new Vector3(0.7f, 0.7f, 1);
                    

                    m_goEnemy[0].transform.localPosition = new Vector3(-26, -20, 0);
                    m_goEnemy[0].transform.localScale = new Vector3(0.7f, 0.7f, 1);

                    m_goEnemy[1].transform.localPosition = new Vector3(-26, -140, 0);
                    m_goEnemy[1].transform.localScale = new Vector3(0.7f, 0.7f, 1);

                    // All three ally titles take the y and z of title 0, and titles 3 to 5 take
                    // those of title 3, so each side's titles line up on one height.
                    Vector3 currPos = m_goTitle[0].transform.localPosition;
                    m_goTitle[0].transform.localPosition = new Vector3(-120, currPos.y, currPos.z);
                    m_goTitle[1].transform.localPosition = new Vector3(-120, currPos.y, currPos.z);
                    m_goTitle[2].transform.localPosition = new Vector3(-120, currPos.y, currPos.z);

                    currPos = m_goTitle[3].transform.localPosition;
                    m_goTitle[3].transform.localPosition = new Vector3(620, currPos.y, currPos.z);
                    m_goTitle[4].transform.localPosition = new Vector3(620, currPos.y, currPos.z);
                    m_goTitle[5].transform.localPosition = new Vector3(620, currPos.y, currPos.z);

                    // The top block is raised 55 units for two rows and 80 for three.
                    this.m_goTop.transform.localPosition = new Vector3(0, 55, 0);
                }
                break;
            case 3:
                {
                    m_goAlly[0].SetActive(true);
                    m_goAlly[1].SetActive(true);
                    m_goAlly[2].SetActive(true);
                    m_goEnemy[0].SetActive(true);
                    m_goEnemy[1].SetActive(true);
                    m_goEnemy[2].SetActive(true);

                    m_goAlly[0].transform.localPosition = new Vector3(20, 5, 0);
                    m_goAlly[0].transform.localScale = new Vector3(0.65f, 0.65f, 1);

                    m_goAlly[1].transform.localPosition = new Vector3(20, -96, 0);
                    m_goAlly[1].transform.localScale = new Vector3(0.65f, 0.65f, 1);

                    m_goAlly[2].transform.localPosition = new Vector3(20, -197, 0);
                    m_goAlly[2].transform.localScale = new Vector3(0.65f, 0.65f, 1);

                    m_goEnemy[0].transform.localPosition = new Vector3(-24, 5, 0);
                    m_goEnemy[0].transform.localScale = new Vector3(0.65f, 0.65f, 1);

                    m_goEnemy[1].transform.localPosition = new Vector3(-24, -96, 0);
                    m_goEnemy[1].transform.localScale = new Vector3(0.65f, 0.65f, 1);

                    m_goEnemy[2].transform.localPosition = new Vector3(-24, -197, 0);
                    m_goEnemy[2].transform.localScale = new Vector3(0.65f, 0.65f, 1);

                    this.m_goTop.transform.localPosition = new Vector3(0, 80, 0);
                }
                break;
        }
    }

    /// <summary>
    /// Sets the fixed localized texts from KW keys; the two rank titles share one key.
    /// </summary>
    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_ulBattle, KW.Get("STR_ED_BATTLESTART"), true, true);
        Utility.SetTextWithFont(m_ulAllyRank_Title, KW.Get("STR_MESSAGE_22"), true, true);
        Utility.SetTextWithFont(m_ulEnemyRank_Title, KW.Get("STR_MESSAGE_22"), true, true);
    }

    public GameObject m_goTop;

    /// <summary>
    /// Row containers. Each receives six icon children in Show and is shown or hidden by
    /// UpdateUI_Layout.
    /// </summary>
    public GameObject[] m_goAlly = new GameObject[3];
    public GameObject[] m_goEnemy = new GameObject[3];

    /// <summary>
    /// Per-row leader markers, moved onto the leader's icon in UpdateUI.
    /// </summary>
    public GameObject[] m_goAlly_Leader = new GameObject[3];
    public GameObject[] m_goEnemy_Leader = new GameObject[3];

    public GameObject[] m_goTitle = new GameObject[18];

    /// <summary>
    /// Filled in Show with row i, column j at j + 6*i; UpdateUI skips indices past the array
    /// length.
    /// </summary>
    public CpUI_UnitIcon[] m_cpAllyIcon = new CpUI_UnitIcon[18];   //3*6
    public CpUI_UnitIcon[] m_cpEnemyIcon = new CpUI_UnitIcon[18];  //3*6

    public CpUI_UnitIcon m_cpAlly_Leader;
    public CpUI_UnitIcon m_cpEnemy_Leader;

    public UILabel m_ulAllyPower;
    public UILabel m_ulAllyRank;
    public UILabel m_ulAllyLevel;
    public UILabel m_ulAllyRank_Title;
    public UILabel m_ulAllyPower_Title;
    public UILabel m_ulEnemyPower;
    public UILabel m_ulEnemyRank;
    public UILabel m_ulEnemyLevel;
    public UILabel m_ulEnemyRank_Title;
    public UILabel m_ulEnemyPower_Title;
    public UILabel m_ulBattle;

    /// <summary>
    /// Index 0 is the player's rank-class sprite and index 1 is the enemy's.
    /// </summary>
    public UISprite[] m_usRank = new UISprite[2];

}
