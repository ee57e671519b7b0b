/*
 * Drives an item-crafting screen through three sub-states: default, base item chosen, and crafting
 * result. One live screen is kept in the static m_This. Show stores the requested sub-state in the
 * static UISubState and then creates, refreshes or hides the screen, and UpdateMake re-runs the
 * refresh for the current state. UpdateUI reads and writes the shared ItemMake fields: the default
 * state clears the selection, and the base-item state looks up the recipe, fills material slots,
 * gold cost and result preview, and records material serials. The result state plays the reveal
 * and uses GetGradePos to lay out the grade markers.
 */
using UnityEngine;

//======================================================================================//
//                                                                                      //
//                               아이템 조합 (CpUI_ItemMake)                               //
//                                                                                      //
//======================================================================================//
public class CpUI_ItemMake : MonoBehaviour
{
    /// <summary>
    /// Size of both material slot rows and the bound of every material loop.
    /// </summary>
    public const int MATERIAL_CNT = 4;

    //----------------------------------------------------------//
    //UI 내부 class
    //----------------------------------------------------------//
    public class CMaterialInfo
    {
        /// <summary>
        /// Pairs an item table row with a count and starts with no row and zero.
        /// </summary>
        public CItemData tbl;
        public int nCnt;

        public CMaterialInfo()
        {
            tbl = null;
            nCnt = 0;
        }
    }

    [System.Serializable]
    public class sResult
    {
        public GameObject root;
        public CpUI_ItemSlot icon;
        public UILabel name;
        /// <summary>
        /// Six grade markers; the result state shows markers 0..nGrade, so grades 0..5 fit this
        /// array.
        /// </summary>
        public UISprite[] grade = new UISprite[6];
    }

    //----------------------------------------------------------//
    // member var
    //----------------------------------------------------------//
    static CpUI_ItemMake m_This;

    /// <summary>
    /// Base position of the grade markers; GetGradePos changes only x and keeps y 90 and depth -2.
    /// </summary>
    Vector3 m_vDestPos = new Vector3(0f, 90f, -2f);
    /// <summary>
    /// Horizontal gap between neighbouring grade markers.
    /// </summary>
    float m_fGradeTerm = 50f;

    /// <summary>
    /// Set from Show's int argument by a plain cast, so values with no matching case (such as CNT)
    /// make UpdateUI do nothing beyond activating the base root.
    /// </summary>
    public static CpUI_ItemMake.eUISubState UISubState;

    //------------------------------------------------------//
    // member component
    //    
    public CpUI_ItemSlot    m_UIBaseItem;
    public UILabel          m_Base_Name;
    public CpUI_ItemSlot[] m_aUIMaterial_0 = new CpUI_ItemSlot[MATERIAL_CNT];
    public CpUI_ItemSlot[] m_aUIMaterial_1 = new CpUI_ItemSlot[MATERIAL_CNT];
    public GameObject       m_MaterialItem_Effect_0;
    public CpUI_ItemSlot    m_UIResultItem_0;
    public GameObject       m_MaterialItem_Effect_1;
    public CpUI_ItemSlot    m_UIResultItem_1;

    public GameObject       m_BaseItem_Root;
    public GameObject       m_Material_0;
    public GameObject       m_Material_1;
    public GameObject       m_ResultItem_Root;
    
    public UILabel          m_Gold;
    public UILabel          m_Cost_0;
    public UILabel          m_Cost_1;

    public UIPanel          m_Bg_White;
    public sResult          m_UIResult;
    public UIPanel          m_Result_TouchScreen;
    public GameObject       Effect_0;
    public GameObject       Effect_1;

    public UISprite m_usNormalFrame;
    public UISprite m_usHighFrame;
    public UISprite m_usNormalBtn;
    public UISprite m_usHighBtn;

    /// <summary>
    /// Frame and button sprites: the On frame and normal button are used when the recipe can be
    /// made, and the Off and inactive button sprites are used otherwise.
    /// </summary>
    static string m_strNormal_On = "Frame_Evolution_Results_01";
    static string m_strHigh_On = "Frame_Evolution_Results_02";
    static string m_strNormal_Off = "Img_Evolution_Inactive_03_2";
    static string m_strHigh_Off = "Img_Evolution_Inactive_04_2";
    static string m_strBtnNormal = "Btn_Evolution_Results_01";
    static string m_strBtnHigh = "Btn_Evolution_Results_02";
    static string m_strBtnOff = "Btn_Evolution_Results_03";

    public enum eUISubState
    {
        Default, // 기본상태
        BaseItem, // 재료 선택
        Result, // 결과 후 연출
        CNT,
    }

    //----------------------------------------------------------//
    //  보이기   
    public static CpUI_ItemMake Show(bool bShow, int nSubState, bool bDestroyImmediately = false)
    {
        // Stored before the show/hide branch, so a hide call also overwrites the sub-state.
        UISubState = (eUISubState)nSubState;

        if (bShow == false)
        {
            if (m_This == null) return null;
            
            // 당장 없애야할 경우
            if (bDestroyImmediately == true)
            {
                // Immediate path: the whole screen is destroyed at once with no fade.
                Destroy(m_This.gameObject);
            }
            else
            {
                // Fading path: the effects are removed now, each child panel fades to alpha 0 over
                // 0.3s, and the root is destroyed at 0.4s so the fade finishes first.
                Destroy(m_This.m_MaterialItem_Effect_0);
                Destroy(m_This.m_MaterialItem_Effect_1);

                UIPanel[] aPanel = m_This.GetComponentsInChildren<UIPanel>();
                foreach (UIPanel panel in aPanel)
                {
                    TweenAlpha.Begin(panel.gameObject, 0.3f , 0f);
                }

                CpTweenCmd.Destroy(m_This.gameObject ,0.4f);
            }
            
            // Cleared at once even while the fade runs, so a Show(true) during the fade creates a
            // fresh screen instead of reusing the one being destroyed.
            m_This = null;
            return null;
        }
        else
        {
            if (m_This == null)
            {
                GameObject goObj = ResourceMgr.Instantiate("UI", "ItemMake", eLoadType.AssetBundle);
                m_This = goObj.GetComponent<CpUI_ItemMake>();
                if (m_This == null)
                {
                    CpDebug.Log("CpUI_ItemMake 없음 Prefabs/UI/ItemMake");
                    return null;
                }

                goObj.transform.parent = UIMgr.UIClipping.transform;
                goObj.transform.localPosition = new Vector3(0f, 0f, 0f);
                goObj.transform.localScale = new Vector3(1f, 1f, 1f);

                UIMgr.AdjustUISize(goObj);
            }
        }

        // Refreshes both new and existing screens with the sub-state just stored.
        m_This.UpdateUI();

        return m_This;
    }

    //----------------------------------------------------------//
    // 조합 갱신
    public static void UpdateMake()
    {
        // Logs and does nothing when the screen is not open.
        if (m_This == null)
        {
            CpDebug.Log("m_This is Null");
            return;
        }
        m_This.UpdateUI();
    }
  
    //----------------------------------------------------------//
    // 갱신
    void UpdateUI()
    {
        // 기본
        int i;
        m_BaseItem_Root.SetActive(true);

        switch (UISubState)
        {
            // 기본상태
            case CpUI_ItemMake.eUISubState.Default:
                // Clears the shared crafting selection; a result index of -1 fails the 0..1 check
                // that the result state needs before it draws a result.
                ItemMake.m_BaseItemTbl = null;
                ItemMake.m_ItemMakeTbl = null;
                ItemMake.m_nResultItemIdx = -1;

                // 아이템 베이스
                m_BaseItem_Root.SetActive(true);
                m_UIBaseItem.m_Count.gameObject.SetActive(false); ;
                m_UIBaseItem.m_Icon.gameObject.SetActive(false);
                m_UIBaseItem.m_Upgrade.gameObject.SetActive(false);
                // Slides the base panel in from the left and the result panel in from the right,
                // each over 0.3s with no delay.
                UIMgr.seSlideFromLeft(m_BaseItem_Root, true, Screen.width ,0.3f , 0f);

                //비우기 필요
                Utility.SetTextWithFont(m_Base_Name, string.Empty, true, true);

                // 재료
                m_Material_0.SetActive(true);
                m_Material_1.SetActive(true);
                m_ResultItem_Root.SetActive(true);
                UIMgr.seSlideFromRight(m_ResultItem_Root, true, Screen.width, 0.3f, 0f);
                for (int i1 = 0; i1 < MATERIAL_CNT; i1++)
                {
                    // Null checks let rows with unassigned slot widgets pass without error.
                    if (m_aUIMaterial_0[i1] != null && m_aUIMaterial_0[i1].gameObject != null)
                    { 
                        m_aUIMaterial_0[i1].gameObject.SetActive(false);
                    }
                    
                    if (m_aUIMaterial_1[i1] != null && m_aUIMaterial_1[i1].gameObject != null)
                    {
                        m_aUIMaterial_1[i1].gameObject.SetActive(false);
                    }
                }
                m_MaterialItem_Effect_0.SetActive(false);
                m_MaterialItem_Effect_1.SetActive(false);
                m_UIResultItem_0.gameObject.SetActive(false);
                m_UIResultItem_1.gameObject.SetActive(false);

                // 골드
                Utility.SetTextWithFont(m_Cost_0, "0", true, true); ;
                Utility.SetTextWithFont(m_Cost_1, "0", true, true);

                // 깜박이는 흰색 배경
                m_Bg_White.gameObject.SetActive(false);

                // 아이템 결과
                m_UIResult.root.gameObject.SetActive(false);
                m_Result_TouchScreen.gameObject.SetActive(false);
                // Both frames and buttons start in their inactive sprites until a base item is
                // chosen.
                m_usNormalFrame.spriteName = m_strNormal_Off;
                m_usHighFrame.spriteName = m_strHigh_Off;
                m_usNormalBtn.spriteName = m_strBtnOff;
                m_usHighBtn.spriteName = m_strBtnOff;
                break;

            // 재료 선택
            case CpUI_ItemMake.eUISubState.BaseItem:
                // 아이템 베이스
                m_BaseItem_Root.SetActive(true);
                // Returns the base panel to full alpha and to x,y zero, keeping its depth,
                // whatever slide ran before.
                TweenAlpha.Begin(m_BaseItem_Root, 0.1f, 1f);
                m_BaseItem_Root.transform.localPosition = new Vector3(0f, 0f, m_BaseItem_Root.transform.localPosition.z);


                // 재료 가져오기
                if (ItemMake.m_BaseItemTbl != null)
                {
                    m_UIBaseItem.m_Count.gameObject.SetActive(true);
                    m_UIBaseItem.m_Icon.gameObject.SetActive(true);
                    m_UIBaseItem.m_Upgrade.gameObject.SetActive(true);
                    m_UIBaseItem.UpdateData(ItemMake.m_BaseItemTbl);
                    Utility.SetTextWithFont(m_Base_Name, ItemMake.m_BaseItemTbl.aName[(int)Main.m_eLanguage], true, true); ;

                    // 조합테이블 가저오기 (UIIndex는 조합타입 인덱스)
                    ItemMake.m_ItemMakeTbl = ItemMakeDataTbl.GetData(ItemMake.m_BaseItemTbl.makeCode);
                    if (ItemMake.m_ItemMakeTbl != null)
                    {
                        // 재료 갯수만큼 표시
                        for (i = 0; i < MATERIAL_CNT; i++)
                        {
                            if (i >= MATERIAL_CNT) continue;

                            // 재료 아이템
                            CItemData tmpTbl = ItemTbl.GetData(ItemMake.m_ItemMakeTbl.aInfo.material.aItem[i].code);
                            if (tmpTbl != null)
                            {
                                m_aUIMaterial_0[i].gameObject.SetActive(true);
                                m_aUIMaterial_0[i].UpdateData(tmpTbl);

                                int nCurCnt = User.GetItemCnt(tmpTbl);
                                int nNeedCnt = ItemMake.m_ItemMakeTbl.aInfo.material.aItem[i].nCnt;
                                // Short materials show a red-tagged count with the mask, so 3
                                // owned of 5 needed reads "[ff2222]3 / 5". Enough stock shows
                                // plain text and stores the owned item's serial in row 0 of
                                // m_aMaterialSerial.
                                if (nCurCnt < nNeedCnt)
                                {
                                    Utility.SetTextWithFont(m_aUIMaterial_0[i].m_Count, "[ff2222]" + nCurCnt.ToString() + " / " + nNeedCnt.ToString(), true, true);
                                    m_aUIMaterial_0[i].m_Mask.gameObject.SetActive(true);
                                }
                                else
                                {
                                    Utility.SetTextWithFont(m_aUIMaterial_0[i].m_Count, nCurCnt.ToString() + " / " + nNeedCnt.ToString(), true, true);
                                    m_aUIMaterial_0[i].m_Mask.gameObject.SetActive(false);
                                    ItemMake.m_aMaterialSerial[0, i] = User.GetItemSerial(tmpTbl);
                                }
                            }
                            else
                            {
                                m_aUIMaterial_0[i].gameObject.SetActive(false);
                            }
                            // The second material row is always hidden in this state.
                            m_aUIMaterial_1[i].gameObject.SetActive(false);
                        }

                        // 골드 지불 금액
                        if (ItemMake.m_ItemMakeTbl.aInfo.material.nGold > User.data.nMoney)
                        {
                            if (ItemMake.m_ItemMakeTbl.aInfo.material.nGold <= 0)
                            {
                                Utility.SetTextWithFont(m_Cost_0, "[ff2222]0", true, true);
                            }
                            else
                            {
                                Utility.SetTextWithFont(m_Cost_0, "[ff2222]" + ItemMake.m_ItemMakeTbl.aInfo.material.nGold.ToString(), true, true);
                            }
                        }
                        else
                        {
                            if (ItemMake.m_ItemMakeTbl.aInfo.material.nGold <= 0)
                            {
                                Utility.SetTextWithFont(m_Cost_0, "0", true, true);
                            }
                            else
                            {
                                Utility.SetTextWithFont(m_Cost_0, ItemMake.m_ItemMakeTbl.aInfo.material.nGold.ToString(), true, true);
                            }
                        }

                        // 결과 아이템 이미지 채우기
                        CItemData tmpItem = ItemTbl.GetData(ItemMake.m_ItemMakeTbl.aInfo.resultItem);
                        if (tmpItem != null)
                        {
                            m_UIResultItem_0.gameObject.SetActive(true);
                            m_UIResultItem_0.UpdateData(tmpItem);

                            // 재료 확인 후, 제작 가능일 경우 보임
                            if (ItemMake.CanMakeItem(ItemMake.m_BaseItemTbl, ItemMake.m_ItemMakeTbl, 0) == true)
                            {
                                m_UIResultItem_0.m_Mask.gameObject.SetActive(false);
                                m_MaterialItem_Effect_0.SetActive(true);
                                m_usNormalFrame.spriteName = m_strNormal_On;
                                m_usNormalBtn.spriteName = m_strBtnNormal;
                            }
                            else
                            {
                                m_UIResultItem_0.m_Mask.gameObject.SetActive(true);
                                m_MaterialItem_Effect_0.SetActive(false);
                                m_usNormalFrame.spriteName = m_strNormal_Off;
                                m_usNormalBtn.spriteName = m_strBtnOff;
                            }

                        }
                        else
                        {
                            m_UIResultItem_0.gameObject.SetActive(false);
                            m_usNormalFrame.spriteName = m_strNormal_Off;
                            m_usNormalBtn.spriteName = m_strBtnOff;
                        }
                    }
                }
                else
                {
                    // With no base item chosen, the name and base icon are cleared and both frames
                    // and buttons go to their inactive sprites.
                    CpDebug.Log(m_Base_Name);
                    Utility.SetTextWithFont(m_Base_Name, string.Empty, true, true);
                    m_UIBaseItem.m_Count.gameObject.SetActive(false);
                    m_UIBaseItem.m_Icon.gameObject.SetActive(false);
                    m_UIBaseItem.m_Upgrade.gameObject.SetActive(false);
                    m_usNormalFrame.spriteName = m_strNormal_Off;
                    m_usNormalBtn.spriteName = m_strBtnOff;
                    m_usHighFrame.spriteName = m_strHigh_Off;
                    m_usHighBtn.spriteName = m_strBtnOff;
                }

                // 재료
                m_Material_0.SetActive(true);
                // Both material containers and the result panel are shown again, with the result
                // panel reset to full alpha at x,y zero.
                m_Material_1.SetActive(true);
                m_ResultItem_Root.SetActive(true);
                TweenAlpha.Begin(m_ResultItem_Root, 0.1f, 1f);
                m_ResultItem_Root.transform.localPosition = new Vector3(0f, 0f, m_ResultItem_Root.transform.localPosition.z);
                // 깜박이는 흰색 배경
                m_Bg_White.gameObject.SetActive(false);

                // 아이템 결과
                m_UIResult.root.gameObject.SetActive(false);
                m_Result_TouchScreen.gameObject.SetActive(false);
                break;

            // 결과 후 연출
            case CpUI_ItemMake.eUISubState.Result:
                // 베이스 아이템
                m_BaseItem_Root.SetActive(true);
                // The result state slides the base and result panels the other way and hides both
                // material containers.
                UIMgr.seSlideFromLeft(m_BaseItem_Root, false, Screen.width, 0.3f, 0f);

                // 결과 아이템
                m_ResultItem_Root.SetActive(true);
                UIMgr.seSlideFromRight(m_ResultItem_Root, false, Screen.width, 0.3f, 0f);

                // 재료
                m_Material_0.SetActive(false);
                m_Material_1.SetActive(false);

                // 깜박이는 흰색 배경
                m_Bg_White.gameObject.SetActive(true);
                // The white flash starts fully opaque and fades to 0 over 0.4s after a 0.2s delay.
                m_Bg_White.alpha = 1f;
                TweenAlpha joTween = TweenAlpha.Begin(m_Bg_White.gameObject, 0.4f, 0f);
                joTween.delay = 0.2f;

                // 아이템 결과
                m_UIResult.root.SetActive(true);
                TweenAlpha.Begin(m_UIResult.root, 0.1f, 1f);

                // 터치스크린
                m_Result_TouchScreen.gameObject.SetActive(true);
                // The touch prompt pulses between alpha 0 and 1 every 0.6s with ease-in-out, back
                // and forth, while this panel stays shown.
                m_Result_TouchScreen.alpha = 0f;
                joTween = TweenAlpha.Begin(m_Result_TouchScreen.gameObject, 0.6f, 1f);
                joTween.style = UITweener.Style.PingPong;
                joTween.method = UITweener.Method.EaseInOut;

                // 결과 아이템 이미지 채우기
                if (ItemMake.m_ItemMakeTbl != null && ItemMake.m_nResultItemIdx >= 0 && ItemMake.m_nResultItemIdx < 2)
                {
                    CItemData tmpItem = ItemTbl.GetData(ItemMake.m_ItemMakeTbl.aInfo.resultItem);
                    if (tmpItem != null)
                    {
                        // All markers are hidden first, then markers 0..nGrade are placed and
                        // shown, so grade 2 shows three markers.
                        for (int i1 = 0; i1 < m_UIResult.grade.Length; i1++)
                        {
                            m_UIResult.grade[i1].gameObject.SetActive(false);
                        }

                        for (int i2 = 0; i2 <= tmpItem.nGrade; i2++)
                        {
                            m_UIResult.grade[i2].transform.localPosition = GetGradePos(i2, tmpItem.nGrade);
                            m_UIResult.grade[i2].gameObject.SetActive(true);
                        }

                        Utility.SetTextWithFont(m_UIResult.name, tmpItem.aName[(int)Main.m_eLanguage], true, true);
                        m_UIResult.icon.UpdateData(tmpItem);
                    }

                }
                break;
        }
    }

    /// <summary>
    /// Centres nCnt+1 markers on x=0: the start is -nCnt*term/2 and each index adds one term. For
    /// nCnt 2 the start is -50, so indices 0, 1 and 2 sit at -50, 0 and 50. Every case 0..5 uses
    /// this formula, and any other nCnt returns the base position with x 0.
    /// </summary>
    public Vector3 GetGradePos(int nIdx, int nCnt)
    {
        Vector3 ret = m_vDestPos;

        switch(nCnt)
        {
            case 0:
                {
                    float fstart = 0f - (float)nCnt * m_fGradeTerm * 0.5f;
                    ret.x = fstart + (float)nIdx * m_fGradeTerm;
                }
                break;

            case 1:
                {
                    float fstart = 0f - (float)nCnt * m_fGradeTerm * 0.5f;
                    ret.x = fstart + (float)nIdx * m_fGradeTerm;
                }
                break;

            case 2:
                {
                    float fstart = 0f - (float)nCnt * m_fGradeTerm * 0.5f;
                    ret.x = fstart + (float)nIdx * m_fGradeTerm;
                }
                break;

            case 3:
                {
                    float fstart = 0f - (float)nCnt * m_fGradeTerm * 0.5f;
                    ret.x = fstart + (float)nIdx * m_fGradeTerm;
                }
                break;

            case 4:
                {
                    float fstart = 0f - (float)nCnt * m_fGradeTerm * 0.5f;
                    ret.x = fstart + (float)nIdx * m_fGradeTerm;
                }
                break;              

            case 5:
                {
                    float fstart = 0f - (float)nCnt * m_fGradeTerm * 0.5f;
                    ret.x = fstart + (float)nIdx * m_fGradeTerm;
                }
                break;                   


        }

        return ret;
    }
}
