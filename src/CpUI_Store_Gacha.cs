/*
 * Shows and hides a store popup that presents two consecutive store table entries side by side,
 * with fade and scale animations. The static m_This holds the open instance. Show(true) loads a
 * new one from the asset bundle, animates it in and fills it through Update_UI. Show(false)
 * animates the current one out, schedules its destruction and clears m_This, so IsShow reports
 * whether a popup is open.
 */
using UnityEngine;

public class CpUI_Store_Gacha : MonoBehaviour
{
    /// <summary>
    /// Set by Show(true) and cleared by Show(false). Show(false) reads it without a null check, so
    /// hiding needs a popup to be open.
    /// </summary>
    private static CpUI_Store_Gacha m_This;
    public GameObject m_goPopUp;
    public UITexture m_ut1;
    public UITexture m_ut11;
    public UILabel m_ul1Top;
    public UILabel m_ul11Top;
    public UILabel m_ul1Mid;
    public UILabel m_ul11Mid;
    public UILabel m_ul1Bot;
    public UILabel m_ul11Bot;
    public UILabel m_ul1Button;
    public UILabel m_ul11Button;
    public UISprite m_us1Icon;
    public UISprite m_us11Icon;

    public static CpUI_Store_Gacha Show( bool bShow , int nState = 4)
    {
        if(bShow == false)
        {
            // The whole popup fades to alpha 0 while the inner popup shrinks from full size to
            // 0.2, both over 0.2 s. Destruction is scheduled at the same 0.2 s, so the object goes
            // away as both tweens end.
            TweenAlpha tween0 = TweenAlpha.Begin( m_This.gameObject , 0.2f , 0.0f );
            TweenScale tween1 = TweenScale.Begin(m_This.m_goPopUp, 0.2f, new Vector3(0.2f, 0.2f, 0.2f));
            tween1.from = new Vector3(1.0f, 1.0f, 1.0f);
            tween1.method = UITweener.Method.EaseOut;
            CpDestroy.Begin(m_This.gameObject, 0.2f);
            // Cleared at once rather than after the destroy delay, so IsShow turns false while the
            // close animation is still playing.
            m_This = null;           
            return null;
        }

        // A new instance is loaded on every call. An already open popup is not reused, and m_This
        // is overwritten with the new one.
        GameObject objShow = ResourceMgr.Instantiate( "UI" , "Store_Gacha" ,
            eLoadType.AssetBundle);
        m_This = objShow.GetComponent<CpUI_Store_Gacha>();
        if( m_This == null )
        {
            CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Store");
            return null;
        }

        

        objShow.transform.parent = UIMgr.UIClipping.transform;
        objShow.transform.localPosition = new Vector3( 0.0f , 0.0f , -60.0f );
        objShow.transform.localScale = Vector3.one;
        
        UIMgr.AdjustUISize( objShow );
        objShow.SetActive(true);
        
        
        // Alpha starts at 0 so the 0.2 s fade to 1 below begins from invisible. The popup scales
        // from 0.2 to 1 alongside it.
        objShow.GetComponent<UIPanel>().alpha = 0.0f;
        
        TweenAlpha.Begin( objShow , 0.2f , 1.0f );



        

        TweenScale tween = TweenScale.Begin( m_This.m_goPopUp , 0.2f , new Vector3( 1.0f , 1.0f , 1.0f ) );
        tween.from = new Vector3(0.2f, 0.2f, 0.2f);
        tween.method = UITweener.Method.EaseOut;


        m_This.Update_UI(nState);
        return m_This;
    }

    public static bool IsShow()
    {
        if (m_This != null)
            return true;

        return false;
    }

    

    public void Update_UI(int nState)
    {
        // Reads the two table entries that follow the current store entry: with nIdx 2, the left
        // side shows entry 3 and the right side shows entry 4. Name and Desc are arrays indexed by
        // the integer value of the current language enum.
        CStoreData data = StoreTbl.GetData(Store.m_StoreData.nIdx + 1);
        CStoreData data1 = StoreTbl.GetData(Store.m_StoreData.nIdx + 2);
        CpTweenCmd.Texture(m_ut1.gameObject, "UITexture_Icon_Store", data.IconCode, 0.0f);
        CpTweenCmd.Texture(m_ut11.gameObject, "UITexture_Icon_Store", data1.IconCode, 0.0f);
        
        Utility.SetTextWithFont(m_ul1Top, data.Name[(int)Main.m_eLanguage], true, true);
        Utility.SetTextWithFont(m_ul11Top, data1.Name[(int)Main.m_eLanguage], true, true);
        
        Utility.SetTextWithFont(m_ul1Mid, data.Desc[(int)Main.m_eLanguage], true, true);
        Utility.SetTextWithFont(m_ul11Mid, data1.Desc[(int)Main.m_eLanguage], true, true);

        
        // The bottom text depends only on the first entry's index and is written to both sides.
        // nIdx 4 to 9 gives 3~6, below 4 gives 3~5, and 10 or above gives 3. The bracketed prefix
        // is NGUI colour markup.
        if( data.nIdx > 3 && data.nIdx < 10 )
        {
            Utility.SetTextWithFont(m_ul1Bot, "[ffaa00]3~6", true, true);
            Utility.SetTextWithFont(m_ul11Bot, "[ffaa00]3~6", true, true);
        }
        else if( data.nIdx < 4 )
        {
            Utility.SetTextWithFont(m_ul1Bot, "[ffaa00]3~5", true, true);
            Utility.SetTextWithFont(m_ul11Bot, "[ffaa00]3~5", true, true);
        }
        else
        {
            Utility.SetTextWithFont(m_ul1Bot, "[ffaa00]3", true, true);
            Utility.SetTextWithFont(m_ul11Bot, "[ffaa00]3", true, true);
        }
        
        
        Utility.SetTextWithFont(m_ul1Button, data.fCost.ToString(), true, true);
        Utility.SetTextWithFont(m_ul11Button, data1.fCost.ToString(), true, true);

        // Both currency icons follow the first entry's money type only. Any type other than Gem or
        // HeroCoin leaves both sprites unchanged.
        if( data.emoney == eMoneyType.Gem )
        {
            m_us1Icon.spriteName = "Img_Lobby_Jem";
            m_us11Icon.spriteName = "Img_Lobby_Jem";
        }
        else if(data.emoney == eMoneyType.HeroCoin)
        {
            m_us1Icon.spriteName = "Img_Lobby_HeroCoin";
            m_us11Icon.spriteName = "Img_Lobby_HeroCoin";
        }
    }
}
