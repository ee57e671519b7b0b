/*
 * Fills one guild store slot from a CStoreData row: name, price, and a lock when the player's
 * guild points are too low. It also sets a type-specific icon, grade, attribute, class and count.
 * The three mapping methods turn game enums into sprite names and return an empty string for
 * values they do not map.
 */
using UnityEngine;

public class CpUI_GuildStore_Slot : MonoBehaviour {
    public UILabel      m_ulName;                   // 아이템 이름.           
    public UISprite     m_usGrade;                   // 아이템 등급 표시.
    public UISprite     m_usAttr;                    // 속성 
    public UISprite     m_usType;                    // 타입
    public UISprite     m_uslock;                    // 개수 
    public UITexture    m_utIcon;               // 아이템 아이콘
    public UISprite     m_usCoin;               
    public UILabel      m_ulCost;                 // 아이템 가격
    public GameObject   m_goLock;
    public UILabel      m_ulCount;              // 아이템 개수
    public UILabel      m_ulGuildPoint;
    
    public void Update_Slot(CStoreData tbl)
    {
        // The name array is indexed by the current language.
        Utility.SetTextWithFont(m_ulName, tbl.Name[(int)Main.m_eLanguage]);
        Utility.SetTextWithFont(m_ulCost, tbl.fCost.ToString());

        // Without the player's guild member data the method stops here, so the lock, sprites,
        // count and icon keep whatever the slot showed before.
        NETWORK.Protocol.GUILD_MEMBER_DATA myInfo = Guild.GetMyGuildInfo();
        if (null == myInfo)
            return;

        // The slot is locked when the required guild points exceed the player's; equal points
        // unlock it. The requirement label is written only when locked. For example, needing 500
        // with 300 owned shows the lock and "500".
        if (tbl.nGuildPoint > myInfo.nGuildPoint)
        {
            m_goLock.SetActive(true);
            Utility.SetTextWithFont(m_ulGuildPoint, tbl.nGuildPoint.ToString());
        }
        else
        {
            m_goLock.SetActive(false);
        }


        // Reward types other than Unit, Item and Card fall through the switch with only the name,
        // price and lock updated.
        switch (tbl.itemType)
        {
            case eRewardType.Unit:
                {
                    m_usAttr.gameObject.SetActive(true);
                    m_usType.gameObject.SetActive(true);
                    // GachaCode is the unit table key. If no unit is found, the method returns
                    // with the attribute and class sprites switched on but not updated.
                    CUnitData unittbl = UnitTbl.GetData(tbl.GachaCode);
                    if (unittbl == null)
                        return;

                    m_usAttr.spriteName = Attribute(unittbl.attribute);
                    m_usType.spriteName = AttackType(unittbl.classType);
                    m_usGrade.spriteName = Grade(unittbl.grade); 
                    m_ulCount.gameObject.SetActive(false);
                    CpTweenCmd.Texture(m_utIcon.gameObject
                                        ,   "UITexture_Icon_Unit"
                                        ,   tbl.IconCode
                                        ,   0f, false, eShader.Alpha);
                }
                break;
            case eRewardType.Item:
            case eRewardType.Card:
                m_usAttr.gameObject.SetActive(false);
                m_usType.gameObject.SetActive(false);
                CItemData itemtbl = ItemTbl.GetData(tbl.GachaCode);
                
                if (itemtbl == null)
                    return;
                // nOverlap 0 hides the count, and any other value shows it. The count text is
                // fValue truncated to an int, so 2.9 shows 2.
                if (itemtbl.nOverlap == 0)
                {
                    m_ulCount.gameObject.SetActive(false);
                }
                else
                {
                    m_ulCount.gameObject.SetActive(true);
                }
                m_usGrade.spriteName = Grade((eGrade)itemtbl.nGrade); 
                Utility.SetTextWithFont(m_ulCount, "" + (int)tbl.fValue);
                // Items and cards load their icon under UITexture_Icon_Item and units under
                // UITexture_Icon_Unit, both keyed by IconCode.
                CpTweenCmd.Texture(m_utIcon.gameObject
                    ,     "UITexture_Icon_Item"
                    , tbl.IconCode
                    , 0f, false, eShader.Alpha);
                break;
        }         
    }

    // 속성이미지
    public string Attribute(eAttribute attribute)
    {
        // Maps each of the five attributes to its large material sprite.
        switch (attribute)
        {
            case eAttribute.Earth:
                return "Img_Material_Earth_L";
            case eAttribute.Fire:
                return "Img_Material_Fire_L";
            case eAttribute.Water:
                return "Img_Material_Watre_L";
            case eAttribute.Tree:
                return "Img_Material_Tree_L";
            case eAttribute.Iron:
                return "Img_Material_Iron_L";
        }
        return string.Empty;
    }
    // 유닛 타입참조.
    public string AttackType(eClassType classType)
    {
        // Maps as written: Mage to the Supporter sprite and Supporter to the Healer sprite.
        switch (classType)
        {
            case eClassType.Attacker:
                return "Img_UnitType_Dealer_s";
            case eClassType.Defencer:
                return "Img_UnitType_Tanker_s";
            case eClassType.Mage:
                return "Img_UnitType_Supporter_s";
            case eClassType.Supporter:
                return "Img_UnitType_Healer_s";
        }
        return string.Empty;
    }
    // 등급 참조.
    public string Grade(eGrade grade)
    {
        // The six grades map in order to star sprites 01 to 06.
        switch(grade)
        {
            case eGrade.Normal:
                return "Img_RN_Star_01";
            case eGrade.Magic:
                return "Img_RN_Star_02";
            case eGrade.Rare:
                return "Img_RN_Star_03";
            case eGrade.Master:
                return "Img_RN_Star_04";
            case eGrade.Unique:
                return "Img_RN_Star_05";
            case eGrade.Legend:
                return "Img_RN_Star_06";
        }
        return string.Empty;
    }    
}
