/*
 * Shows a single preview panel before a guild war battle that compares the player's three guild
 * war teams with the enemy's. Show(true) builds the prefab once from the asset bundle and then
 * refreshes the button label, the unit icons and summed power, the level, name and flag sprites,
 * and the fixed layout. Show(false) destroys the panel and clears the static instance. Each team
 * fills six icon slots in the 18-slot arrays at index j + i*6. Flag counts come from finding a
 * name among 30 battle-room user entries.
 */
using UnityEngine;

public class CpUI_Guild_War_Preview : MonoBehaviour
{
    public GameObject   m_goTop;

    public CpUI_UnitIcon m_cpAlly_Leader;
    public CpUI_UnitIcon m_cpEnemy_Leader;

    public UILabel m_ulAllyPower;
    public UILabel m_ulAllyLevel;
    public UILabel m_ulAllyPower_Title;
    public UILabel m_ulEnemyPower;
    public UILabel m_ulEnemyLevel;
    public UILabel m_ulEnemyPower_Title;

    public UILabel     m_ulBattle;

    /// <summary>
    /// Per-team containers, one per team; UpdateUI_Layout activates, positions and scales them.
    /// </summary>
    public GameObject[]  m_goAlly = new GameObject[3];
    public GameObject[]  m_goEnemy = new GameObject[3];

    /// <summary>
    /// One leader marker per team, moved onto that team's leader icon by UpdateUI.
    /// </summary>
    public GameObject[] m_goAlly_Leader = new GameObject[3];
    public GameObject[] m_goEnemy_Leader = new GameObject[3];

    public GameObject[] m_goTitle = new GameObject[18];
    /// <summary>
    /// 3 teams times 6 slots; for example team 2 (i=2), slot 3 (j=3) maps to index 3 + 12 = 15.
    /// </summary>
    public CpUI_UnitIcon[] m_cpAllyIcon = new CpUI_UnitIcon[18];
    public CpUI_UnitIcon[] m_cpEnemyIcon = new CpUI_UnitIcon[18];

    /// <summary>
    /// Three flag sprites per side; UpdateUI_Info sets the first N to the flag01 sprite, where N is
    /// the looked-up flag count.
    /// </summary>
    public UISprite[] m_usAllyFlag = new UISprite[3];
    public UISprite[] m_usEnemyFlag = new UISprite[3];

    /// <summary>
    /// The static instance lets Show keep at most one panel alive and lets a second Show(true)
    /// refresh the existing panel instead of creating another.
    /// </summary>
    public static CpUI_Guild_War_Preview m_This = null;
    public static CpUI_Guild_War_Preview Show(bool bShow)
    {
        if( !bShow )
        {
            // Hiding when no panel is open does nothing and returns null.
            if( m_This == null ) return null;
            Destroy(m_This.gameObject); m_This = null;
            return null;
        }

        if( m_This == null )
        {
            GameObject goGuild_War_Preview = ResourceMgr.Instantiate("UI", "Guild_War_Preview", eLoadType.AssetBundle);
            m_This = goGuild_War_Preview.GetComponent<CpUI_Guild_War_Preview>();
            // If the prefab lacks this component, Show returns null before parenting or refreshing
            // anything.
            if(m_This == null)
            {
                CpDebug.Log("CpUI_BattleArena_Preview 없음 Prefabs/UI/Guild_War_Preview");
                return null;
            }
            goGuild_War_Preview.transform.parent = UIMgr.UINormal.transform;
            // The panel is placed under the normal UI root at a fixed offset with unit scale.
            goGuild_War_Preview.transform.localPosition = new Vector3(0f, 2.35f, 0f);
            goGuild_War_Preview.transform.localScale = Vector3.one;
        }
        // Every Show(true) runs the full refresh, even if the panel was already open.
        m_This.UpdateUI_KW();
        
        m_This.UpdateUI();    
        m_This.UpdateUI_Info();
        m_This.UpdateUI_Layout();
        return m_This;
    }

    public void UpdateUI()
    {
        // 아군.
        float fAllyPower = 0;
        // Ally teams come from the guild war party (eParty.GuildWar), as the fight's; a null team is
        // skipped and its icons keep whatever state they had.
        for(int i=0; i<3; ++i)
        {
            CPartyInfo.CParty party = User.aParty[(int)eParty.GuildWar][i];
            if( party == null ) continue;
            
            for(int j=0; j<6; ++j)
            {
                // This guard stops indexing past icon arrays that hold fewer than 18 entries.
                if(j + i*6  >= m_This.m_cpAllyIcon.Length ) continue;

                CUnitInfo unit = null;
                // Slot 5 holds the pet and is resolved from the user's pets; slots 0 to 4 are
                // resolved from the user's units.
                if( j == 5 )
                {   // 펫.
                    unit = User.GetPet( party[j].serial );
                }
                else
                {   // 시리얼 번호로 유저의 유닛중 해당하는 유닛 정보 얻기.
                    unit = User.GetUnit( party[j].serial );
                }

                // An unresolved serial hides its icon and adds nothing to the power total.
                if( unit == null )
                {
                    m_This.m_cpAllyIcon[j +i*6 ].gameObject.SetActive(false);
                    continue;
                }

                m_cpAllyIcon[j +i*6 ].UpdateUI(unit, true, true, true);
                // A team with no leader leaves its marker in whatever state it already had.
                if( party[j].bLeader )
                {
                    m_goAlly_Leader[i].SetActive(true);
                    m_goAlly_Leader[i].transform.localPosition = m_cpAllyIcon[j +i*6 ].transform.localPosition;
                }

                m_cpAllyIcon[j +i*6 ].gameObject.SetActive(true);

                // Only the first team's leader fills the large ally leader icon.
                if( i == 0 && party[j].bLeader )
                {
                	m_cpAlly_Leader.UpdateUI( unit, true, true, true );
                }
                
                // Power builds up as a float, and the cast when it is shown truncates it, so
                // 1200.7 + 800.6 = 2001.3 displays "2001".
                fAllyPower += CUnit.Calc_Power(unit);
            }
        }

        Utility.SetTextWithFont(m_ulAllyPower, ((int)fAllyPower).ToString(), true, true);

        // 적군.
        float fEnemyPower = 0;
        for(int i=0; i<3; ++i)
        {
            // All three enemy teams read from the same Guild.m_WarEnemyParty. Unlike the ally
            // side, there is no null check on a team.
            Guild.CGWUserInfo enemy = Guild.m_WarEnemyParty;
            for(int j=0; j<6; ++j)
            {
                if(j + i*6  >= m_cpEnemyIcon.Length ) continue;

                // An empty enemy slot is detected by a missing unit table; such slots are hidden
                // and add no power.
                if(enemy.m_Party[i][j].unit.tbl == null )
                {
                    m_cpEnemyIcon[j +i*6 ].gameObject.SetActive(false);
                    continue;
                }

                // Every filled enemy slot, slot 5 included, adds to the enemy power.
                fEnemyPower += CUnit.Calc_Power(enemy.m_Party[i][j].unit);
                    m_cpEnemyIcon[j +i*6 ].UpdateUI(enemy.m_Party[i][j].unit, true, true, true);
                    if( enemy.m_Party[i][j].bLeader )
                    {
                        m_goEnemy_Leader[i].SetActive(true);
                        m_goEnemy_Leader[i].transform.localPosition = m_cpEnemyIcon[j +i*6 ].transform.localPosition;
                    }

                if( i == 0 && enemy.m_Party[i][j].bLeader )
                {
                    m_cpEnemy_Leader.UpdateUI( enemy.m_Party[i][j].unit, true, true, true );
                }
            }
        }
        Utility.SetTextWithFont(m_ulEnemyPower,  ((int)fEnemyPower).ToString(), true, true);
    }

    /// <summary>
    /// Fills the "Lv.{level} {name}" labels, for example "Lv.35 " followed by the name, and then
    /// the flag sprites for both sides.
    /// </summary>
    public void UpdateUI_Info()
    {
        // 리더 레벨 & 이름.
        string strAllyLevelName = string.Format("Lv.{0} {1}",User.data.byLevel,User.data.chName);    
        Utility.SetTextWithFont(m_ulAllyLevel, strAllyLevelName, false, true);
        
        string strEnemyLevelName = string.Format("Lv.{0} {1}",Guild.m_WarEnemyParty.nLv,Guild.m_WarEnemyParty.strName);
        Utility.SetTextWithFont(m_ulEnemyLevel, strEnemyLevelName, false, true);

        // For a flag count of 2, the ally flags become flag01, flag01 and flag00. Values outside 0
        // to 3 leave the sprites unchanged.
        int FlagIndex = FindGuildUserFlag(User.data.chName);
        switch(FlagIndex)
        {
        case 0:
            m_usAllyFlag[0].spriteName = "Img_guildbattle_flag00";
            m_usAllyFlag[1].spriteName = "Img_guildbattle_flag00";
            m_usAllyFlag[2].spriteName = "Img_guildbattle_flag00";
            break;
        case 1:
            m_usAllyFlag[0].spriteName = "Img_guildbattle_flag01";
            m_usAllyFlag[1].spriteName = "Img_guildbattle_flag00";
            m_usAllyFlag[2].spriteName = "Img_guildbattle_flag00";
            break;
        case 2:
            m_usAllyFlag[0].spriteName = "Img_guildbattle_flag01";
            m_usAllyFlag[1].spriteName = "Img_guildbattle_flag01";
            m_usAllyFlag[2].spriteName = "Img_guildbattle_flag00";
            break;
        case 3:
            m_usAllyFlag[0].spriteName = "Img_guildbattle_flag01";
            m_usAllyFlag[1].spriteName = "Img_guildbattle_flag01";
            m_usAllyFlag[2].spriteName = "Img_guildbattle_flag01";
            break;
        }

        // The enemy is looked up by the enemy party's name in the enemy's battle room.
        int WarFlagIndex = FindWarGuildUserFlag(Guild.m_WarEnemyParty.strName);
        switch(WarFlagIndex)
        {
        case 0:
            m_usEnemyFlag[0].spriteName = "Img_guildbattle_flag00";
            m_usEnemyFlag[1].spriteName = "Img_guildbattle_flag00";
            m_usEnemyFlag[2].spriteName = "Img_guildbattle_flag00";
            break;
        case 1:
            m_usEnemyFlag[0].spriteName = "Img_guildbattle_flag01";
            m_usEnemyFlag[1].spriteName = "Img_guildbattle_flag00";
            m_usEnemyFlag[2].spriteName = "Img_guildbattle_flag00";
            break;
        case 2:
            m_usEnemyFlag[0].spriteName = "Img_guildbattle_flag01";
            m_usEnemyFlag[1].spriteName = "Img_guildbattle_flag01";
            m_usEnemyFlag[2].spriteName = "Img_guildbattle_flag00";
            break;
        case 3:
            m_usEnemyFlag[0].spriteName = "Img_guildbattle_flag01";
            m_usEnemyFlag[1].spriteName = "Img_guildbattle_flag01";
            m_usEnemyFlag[2].spriteName = "Img_guildbattle_flag01";
            break;
        }
    }
    /// <summary>
    /// Scans the first 30 entries of the enemy battle room and returns byFlag from the first exact
    /// name match. With no match it returns 0, which shows every enemy flag as flag00.
    /// </summary>
    public int FindWarGuildUserFlag(string name)
    {
        int result = 0;
        for(int i=0; i<30; i++)
        {
            if(Guild.m_WarBattleRoom.aUserData[i].szUser == name)
            {
                result = Guild.m_WarBattleRoom.aUserData[i].byFlag;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// This is the same lookup as FindWarGuildUserFlag, but it scans the player's own battle room.
    /// </summary>
    public  int FindGuildUserFlag(string name)
    {
        int result = 0;
        for(int i=0; i<30; i++)
        {
            if(Guild.m_MyBattleRoom.aUserData[i].szUser == name)
            {
                result = Guild.m_MyBattleRoom.aUserData[i].byFlag;
                break;
            }
        }
        return result;
    }
    /// <summary>
    /// Activates all six team containers whatever the team data is. It stacks them 101 units apart
    /// at y 5, -96 and -197, with allies at x 20, enemies at x -24, and everything at scale 0.65.
    /// </summary>
    public void UpdateUI_Layout()
    {
        m_goAlly[0].SetActive(true);
        m_goAlly[1].SetActive(true);
        m_goAlly[2].SetActive(true);

        m_goEnemy[0].SetActive(true);
        m_goEnemy[1].SetActive(true);
        m_goEnemy[2].SetActive(true);

        m_goAlly[0].transform.localPosition = new Vector3(20f,5f,0f);
        m_goAlly[0].transform.localScale = new Vector3(0.65f,0.65f,1f);
        m_goAlly[1].transform.localPosition = new Vector3(20f,-96f,0f);
        m_goAlly[1].transform.localScale = new Vector3(0.65f,0.65f,1f);
        m_goAlly[2].transform.localPosition = new Vector3(20f,-197f,0f);
        m_goAlly[2].transform.localScale = new Vector3(0.65f,0.65f,1f);
        m_goEnemy[0].transform.localPosition = new Vector3(-24f,5f,0f);
        m_goEnemy[0].transform.localScale = new Vector3(0.65f,0.65f,1f);
        m_goEnemy[1].transform.localPosition = new Vector3(-24f,-96f,0f);
        m_goEnemy[1].transform.localScale = new Vector3(0.65f,0.65f,1f);
        m_goEnemy[2].transform.localPosition = new Vector3(-24f,-197f,0f);
        m_goEnemy[2].transform.localScale = new Vector3(0.65f,0.65f,1f);

        // The top section sits 80 units above the panel origin.
        m_goTop.transform.localPosition = new Vector3(0f , 80f, 0f);
    }
    /// <summary>
    /// Sets the battle-start button text from the localized string key.
    /// </summary>
    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_ulBattle , KW.Get("STR_ED_BATTLESTART") , true , true);
    }
}
