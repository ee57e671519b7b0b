/*
 * Shows the reward popup that follows a store draw, as one shared instance built from the
 * Store_Reward prefab. Callers put the reward into the static m_UnitInfo or m_ItemInfo, then call
 * Show(true, state). Show builds the instance on first use and passes the state to UpdateUI, which
 * stages the panel, grade badge, effects and sounds for a unit, an item or a plain message.
 * Show(false) fades everything out, destroys the object shortly after and drops the shared
 * reference, so the next Show(true) builds a fresh one.
 */
using UnityEngine;

public class CpUI_StoreReward : MonoBehaviour
{
	public UIPanel			m_Grade;
	public UISprite			m_GradeImg;
	public UIPanel			m_Unit;
    public CpUI_UnitSlot    m_UnitSlot;
	public UIPanel			m_Item;
	/// <summary>
	/// Six grade marks: in the Item state UpdateUI turns on one per grade step and spreads them 50
	/// units apart around x = 0.
	/// </summary>
	public GameObject  	    m_ItemGrade_0;
	public GameObject       m_ItemGrade_1;
	public GameObject			m_ItemGrade_2;
    public GameObject       m_ItemGrade_3;
    public GameObject       m_ItemGrade_4;
    public GameObject       m_ItemGrade_5;
    public UITexture	    m_ItemIcon;
    public UISprite         m_ItemIconGrade;
    public UILabel          m_ItemName;
    public UIPanel			m_MsgBox;

    public UIPanel			m_TouchScreen;
    public UIPanel			m_BG;
    /// <summary>
    /// Grade effects: UpdateUI turns on m_Effect_0 for Normal and Magic, m_Effect_1 for Rare and
    /// Master, and m_Effect_2 for Unique and Legend. In this file only Show(false) turns them off.
    /// </summary>
    public GameObject       m_Effect_0;
    public GameObject       m_Effect_1;
    public GameObject       m_Effect_2;

    /// <summary>
    /// The one live instance. It is null when nothing is shown, and Show(false) sets it back to
    /// null before the old object is destroyed.
    /// </summary>
    static CpUI_StoreReward m_This = null;
    public static eUIState m_UIState = eUIState.CNT;
    /// <summary>
    /// UpdateUI reads this reward data, so the caller must fill m_UnitInfo before the Unit state
    /// and m_ItemInfo before the Item state. Being static, both outlive each popup and keep their
    /// last values.
    /// </summary>
    public static CUnitInfo m_UnitInfo = new CUnitInfo();
    public static CItem m_ItemInfo = new CItem();

    /// <summary>
    /// Logs "Link Error" for each of these five panels that is unassigned in the prefab. It only
    /// logs, so it does not stop Show from going on to use the same fields.
    /// </summary>
    public void Check()
	{
		if( m_Grade == null )
			CpDebug.Log( "Link Error" );

		if( m_Unit == null )
			CpDebug.Log( "Link Error" );

		if( m_Item == null )
			CpDebug.Log( "Link Error" );

        if (m_TouchScreen == null)
            CpDebug.Log("Link Error");

        if (m_BG == null)
            CpDebug.Log("Link Error");
    }
	
	/// <summary>
	/// With bShow false it tears the popup down. With bShow true it creates the popup if needed and
	/// applies nState, an eUIState value cast to int (the default 0 is Unit). It returns the
	/// instance, or null when hiding or when the prefab lacks this component.
	/// </summary>
	public static CpUI_StoreReward Show( bool bShow, int nState = 0 )
	{
		if( bShow == false )
		{
			if( m_This == null )
				return null;
            CpDebug.Log("CpUI_StoreReward");
			// Each panel fades to alpha 0 over 0.3 s, and the destroy at 0.4 s lands after those
			// fades end.
			CpTweenCmd.Alpha( m_This.m_Grade.gameObject, 0.3f, 0, 0 , UITweener.Method.EaseOut, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_Unit.gameObject, 0.3f, 0, 0 , UITweener.Method.EaseOut, UITweener.Style.Once, false);
			CpTweenCmd.Alpha( m_This.m_Item.gameObject, 0.3f, 0, 0 , UITweener.Method.EaseOut, UITweener.Style.Once, false);
            CpTweenCmd.Alpha(m_This.m_MsgBox.gameObject, 0.3f, 0, 0, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            m_This.m_Effect_0.SetActive(false);
            m_This.m_Effect_1.SetActive(false);
            m_This.m_Effect_2.SetActive(false);

            CpTweenCmd.Alpha( m_This.m_TouchScreen.gameObject, 0.3f, 0, 0 , UITweener.Method.EaseOut, UITweener.Style.Once, false);
            CpTweenCmd.Alpha(m_This.m_BG.gameObject, 0.3f, 0, 0, UITweener.Method.EaseOut, UITweener.Style.Once, false);
            CpTweenCmd.Destroy(m_This.gameObject, 0.4f, false);

            // Cleared at once rather than after the destroy, so a Show(true) during the fade-out
            // builds a new instance instead of reusing the one being removed.
            m_This = null;
			return null;
		}
		
		if( m_This == null )
		{
			// Loaded from the UI asset bundle. If the prefab root has no CpUI_StoreReward, the
			// GetComponent call below returns null.
			GameObject obj = ResourceMgr.Instantiate( "UI", "Store_Reward", eLoadType.AssetBundle );
			m_This = obj.GetComponent<CpUI_StoreReward>();
			
			if( m_This == null )
			{
				CpDebug.Log( "CpUI_Store 없음 Prefabs/UI/Store_Reward" );
				return null;
			}
			
			m_This.Check();
			// Parented under the clipping root at its origin with unit scale, then sized to the
			// screen by UIMgr.AdjustUISize.
			obj.transform.parent = UIMgr.UIClipping.transform;
			obj.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
			obj.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
			UIMgr.AdjustUISize( obj );
			// Every content panel starts invisible, so only the background fades in here. UpdateUI
			// brings in the right panel afterward.
			m_This.m_Unit.alpha = 0.0f;
			m_This.m_Item.alpha = 0.0f;
			m_This.m_MsgBox.alpha = 0.0f;
			m_This.m_Grade.alpha = 0.0f;
			m_This.m_TouchScreen.alpha = 0.0f;

			// Taken from the child path panel_unit/slot_unit, which replaces any slot set in the
			// Inspector. If that path is missing, Find returns null and the GetComponent call
			// throws.
			m_This.m_UnitSlot = obj.transform.Find("panel_unit/slot_unit").GetComponent<CpUI_UnitSlot>();
			m_This.m_BG.alpha = 0.0f;
			CpTweenCmd.Alpha( m_This.m_BG.gameObject, 0.3f, 1.0f, 0 , UITweener.Method.EaseOut, UITweener.Style.Once, false);
		}

		// Runs on every Show(true), so calling Show again on a live popup restages it for the new
		// state.
		m_This.UpdateUI( nState );
		return m_This;
	}

	/// <summary>
	/// Values other than Unit, Item and Etc, including CNT, do nothing. It uses m_This and its own
	/// fields interchangeably, so it expects to run on the shared instance.
	/// </summary>
	public void UpdateUI( int nState )
	{
		switch( nState )
		{
		case(int)eUIState.Unit:
			{
                // Plays at once. The grade sound below is queued for 2.35, just after the badge
                // starts at 2.3.
                SoundMgr.PlayUIEffectSound("Gamble_1", 0f, 1f,-1f,eLoadType.AssetBundle);
		
                // Stays empty when the grade is none of the six cases below, and is still passed
                // to PlayUIEffectSound in that case.
                string sound = string.Empty;
				m_This.m_Grade.alpha = 0.0f;
				CpTweenCmd.Alpha( m_This.m_Grade.gameObject, 0.1f, 1.0f, 2.3f , UITweener.Method.EaseOut, UITweener.Style.Once, false);
				// Pop-in: the scale is set to half, then tweened back to 1 over 0.2 from 2.3
				// together with the fade. The badge therefore appears after the unit panel, which
				// starts at 2.0.
				m_This.m_Grade.transform.localScale = new Vector3( 0.5f, 0.5f, 0.5f );
				CpTweenCmd.Scale( m_This.m_Grade.gameObject, 0.2f, new Vector3( 1.0f, 1.0f, 1.0f ), 2.3f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
	
				m_This.m_TouchScreen.alpha = 0.0f;
                // PingPong keeps the touch prompt fading in and out from 2.3 on, instead of
                // stopping at full alpha.
                CpTweenCmd.Alpha(m_This.m_TouchScreen.gameObject, 0.8f, 1.0f, 2.3f, UITweener.Method.EaseInOut, UITweener.Style.PingPong, false);
				
				m_Unit.alpha = 0.0f;
				CpTweenCmd.Alpha( m_Unit.gameObject, 0.3f, 1.0f, 2.0f , UITweener.Method.EaseOut, UITweener.Style.Once, false);
				m_Unit.transform.localScale = new Vector3( 0.5f, 0.5f, 0.5f );
				CpTweenCmd.Scale( m_Unit.gameObject, 0.2f, new Vector3( 1.0f, 1.0f, 1.0f ), 2.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);

				// Without a table entry, no effect, badge sprite or grade sound is set, but the
				// slot below is still filled.
				if( m_UnitInfo.tbl != null )
				{
                    switch (m_UnitInfo.tbl.grade)
                    {
                        case eGrade.Normal:
                        case eGrade.Magic:
                            m_This.m_Effect_0.SetActive(true);
                            break;
                        case eGrade.Rare:
                        case eGrade.Master:
                            m_This.m_Effect_1.SetActive(true);
                            break;
                        case eGrade.Unique:
                        case eGrade.Legend:
                            m_This.m_Effect_2.SetActive(true);
                            break;

                    }
				
					switch( m_UnitInfo.tbl.grade )
					{
						case eGrade.Normal:		sound = "Gamble_2";		m_GradeImg.spriteName = "Img_Grade_Normal"	; break;
						case eGrade.Magic:		sound = "Gamble_2";		m_GradeImg.spriteName = "Img_Grade_Magic";	break;
						case eGrade.Rare:		sound = "Gamble_2";		m_GradeImg.spriteName = "Img_Grade_Rare"	; break;
						case eGrade.Master:		sound = "Gamble_2";		m_GradeImg.spriteName = "Img_Grade_Master"	; break;
						case eGrade.Unique:		sound = "Gamble_2";		m_GradeImg.spriteName = "Img_Grade_Unique"	; break;
						case eGrade.Legend:		sound = "Gamble_2";		m_GradeImg.spriteName = "Img_Grade_Legend"	; break;
					}
				
			
                    SoundMgr.PlayUIEffectSound(sound,2.35f, 1f, -1f, eLoadType.AssetBundle);
					// Sets the badge's x and y scale to the sprite's inner size in pixels and
					// keeps z, so a 120 by 40 inner rect gives scale (120, 40, z). This has to
					// come after the spriteName change so that the new sprite's size is read.
					Vector3 vec = m_GradeImg.transform.localScale;
					vec.x = m_GradeImg.GetAtlasSprite().inner.width;
					vec.y = m_GradeImg.GetAtlasSprite().inner.height;
					m_GradeImg.transform.localScale = vec;
				}

                // Fills the unit slot from m_UnitInfo whether or not a table entry was found.
                m_UnitSlot.UpdateUI(m_UnitInfo, true);
			}
			break;
			
		// Uses the same badge, touch prompt and panel timings as Unit, but shows m_Item and plays
		// no sounds.
		case(int)eUIState.Item:
			{
				m_This.m_Grade.alpha = 0.0f;
				CpTweenCmd.Alpha( m_This.m_Grade.gameObject, 0.1f, 1.0f, 2.3f , UITweener.Method.EaseOut, UITweener.Style.Once, false);
				m_This.m_Grade.transform.localScale = new Vector3( 0.5f, 0.5f, 0.5f );
				CpTweenCmd.Scale( m_This.m_Grade.gameObject, 0.2f, new Vector3( 1.0f, 1.0f, 1.0f ), 2.3f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
	
				m_This.m_TouchScreen.alpha = 0.0f;
                CpTweenCmd.Alpha(m_This.m_TouchScreen.gameObject, 0.8f, 1.0f, 2.3f, UITweener.Method.EaseInOut, UITweener.Style.PingPong, false);
				
				m_Item.alpha = 0.0f;
				CpTweenCmd.Alpha( m_Item.gameObject, 0.3f, 1.0f, 2.0f , UITweener.Method.EaseOut, UITweener.Style.Once, false);
				m_Item.transform.localScale = new Vector3( 0.5f, 0.5f, 0.5f );
				CpTweenCmd.Scale( m_Item.gameObject, 0.2f, new Vector3( 1.0f, 1.0f, 1.0f ), 2.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);

				if( m_ItemInfo.m_Tbl != null )
				{
                    // nGrade is an int cast to eGrade. A value that matches no case leaves all
                    // three effects as they were.
                    switch( (eGrade)m_ItemInfo.m_Tbl.nGrade )
                    {
                        case eGrade.Normal:
                        case eGrade.Magic:
                            m_This.m_Effect_0.SetActive(true);
                            break;
                        case eGrade.Rare:
                        case eGrade.Master:
                            m_This.m_Effect_1.SetActive(true);
                            break;
                        case eGrade.Unique:
                        case eGrade.Legend:
                            m_This.m_Effect_2.SetActive(true);
                            break;

                    }
				
					switch( (eGrade)m_ItemInfo.m_Tbl.nGrade )
					{
						case eGrade.Normal:		m_GradeImg.spriteName = "Img_Grade_Normal"	; break;
						case eGrade.Magic:		m_GradeImg.spriteName = "Img_Grade_Magic";	break;
						case eGrade.Rare:		m_GradeImg.spriteName = "Img_Grade_Rare"	; break;
						case eGrade.Master:		m_GradeImg.spriteName = "Img_Grade_Master"	; break;
						case eGrade.Unique:		m_GradeImg.spriteName = "Img_Grade_Unique"	; break;
						case eGrade.Legend:		m_GradeImg.spriteName = "Img_Grade_Legend"	; break;
					}

					Vector3 vec = m_GradeImg.transform.localScale;
					vec.x = m_GradeImg.GetAtlasSprite().inner.width;
					vec.y = m_GradeImg.GetAtlasSprite().inner.height;
					m_GradeImg.transform.localScale = vec;

                    // Card items get a fixed icon per grade instead of their own icon code. Every
                    // other item type loads iconResCode.
                    if (m_ItemInfo.m_Tbl.itemType == eItemType.Card)
                    {
                        switch ((eGrade)m_ItemInfo.m_Tbl.nGrade)
                        {
                            case eGrade.Normal: CpTweenCmd.Texture(m_ItemIcon.gameObject, "UITexture_Icon_Item", "Icon_Card00000", 0f, false, eShader.Alpha); break;
                            case eGrade.Magic: CpTweenCmd.Texture(m_ItemIcon.gameObject, "UITexture_Icon_Item", "Icon_Card00001", 0f, false, eShader.Alpha); break;
                            case eGrade.Rare: CpTweenCmd.Texture(m_ItemIcon.gameObject, "UITexture_Icon_Item", "Icon_Card00002", 0f, false, eShader.Alpha); break;
                            case eGrade.Master: CpTweenCmd.Texture(m_ItemIcon.gameObject, "UITexture_Icon_Item", "Icon_Card00003", 0f, false, eShader.Alpha); break;
                            case eGrade.Unique: CpTweenCmd.Texture(m_ItemIcon.gameObject, "UITexture_Icon_Item", "Icon_Card00004", 0f, false, eShader.Alpha); break;
                            case eGrade.Legend: CpTweenCmd.Texture(m_ItemIcon.gameObject, "UITexture_Icon_Item", "Icon_Card00005", 0f, false, eShader.Alpha); break;
                        }
                    }
                    else
                    {
					    CpTweenCmd.Texture( m_ItemIcon.gameObject, "UITexture_Icon_Item/", m_ItemInfo.m_Tbl.iconResCode, 0.0f, false, eShader.Alpha );
                    }

					m_ItemIconGrade.spriteName = Icon.GetGradeSpriteName( m_ItemInfo.m_Tbl );

					// The name is the aName entry at the index of the current language.
					Utility.SetTextWithFont( m_ItemName, m_ItemInfo.m_Tbl.aName[(int)Main.m_eLanguage] , true, true );

                    // Turns on one grade mark per grade step, from 1 for Normal up to 6 for
                    // Legend, placed 50 apart and centered on x = 0. Even counts sit at odd
                    // multiples of 25 (Master: -75, -25, 25, 75), and odd counts sit at multiples
                    // of 50 (Rare: -50, 0, 50). New marks take the outer positions as the count
                    // grows, so their order along x is not their index order. Any other value
                    // leaves the marks unchanged.
                    switch ( (eGrade)m_ItemInfo.m_Tbl.nGrade )
                    {
                        case eGrade.Normal:
                            m_ItemGrade_0.SetActive(true);
                            m_ItemGrade_0.transform.localPosition = new Vector3(0f, m_ItemGrade_0.transform.localPosition.y, m_ItemGrade_0.transform.localPosition.z);
                            m_ItemGrade_1.SetActive(false);
                            m_ItemGrade_2.SetActive(false);
                            m_ItemGrade_3.SetActive(false);
                            m_ItemGrade_4.SetActive(false);
                            m_ItemGrade_5.SetActive(false);
                            break;
                        case eGrade.Magic:
                            m_ItemGrade_0.SetActive(true);
                            m_ItemGrade_0.transform.localPosition = new Vector3(-25f, m_ItemGrade_0.transform.localPosition.y, m_ItemGrade_0.transform.localPosition.z);
                            m_ItemGrade_1.SetActive(true);
                            m_ItemGrade_1.transform.localPosition = new Vector3(25f, m_ItemGrade_1.transform.localPosition.y, m_ItemGrade_1.transform.localPosition.z);
                            m_ItemGrade_2.SetActive(false);
                            m_ItemGrade_3.SetActive(false);
                            m_ItemGrade_4.SetActive(false);
                            m_ItemGrade_5.SetActive(false);
                            break;
                        case eGrade.Rare:
                            m_ItemGrade_0.SetActive(true);
                            m_ItemGrade_0.transform.localPosition = new Vector3(-50f, m_ItemGrade_0.transform.localPosition.y, m_ItemGrade_0.transform.localPosition.z);
                            m_ItemGrade_1.SetActive(true);
                            m_ItemGrade_1.transform.localPosition = new Vector3(0f, m_ItemGrade_1.transform.localPosition.y, m_ItemGrade_1.transform.localPosition.z);
                            m_ItemGrade_2.SetActive(true);
                            m_ItemGrade_2.transform.localPosition = new Vector3(50f, m_ItemGrade_2.transform.localPosition.y, m_ItemGrade_2.transform.localPosition.z);
                            m_ItemGrade_3.SetActive(false);
                            m_ItemGrade_4.SetActive(false);
                            m_ItemGrade_5.SetActive(false);
                            break;
                        case eGrade.Master:
                            m_ItemGrade_0.SetActive(true);
                            m_ItemGrade_0.transform.localPosition = new Vector3(-25f, m_ItemGrade_0.transform.localPosition.y, m_ItemGrade_0.transform.localPosition.z);
                            m_ItemGrade_1.SetActive(true);
                            m_ItemGrade_1.transform.localPosition = new Vector3(25f, m_ItemGrade_1.transform.localPosition.y, m_ItemGrade_1.transform.localPosition.z);
                            m_ItemGrade_2.SetActive(true);
                            m_ItemGrade_2.transform.localPosition = new Vector3(-75f, m_ItemGrade_2.transform.localPosition.y, m_ItemGrade_2.transform.localPosition.z);
                            m_ItemGrade_3.SetActive(true);
                            m_ItemGrade_3.transform.localPosition = new Vector3(75f, m_ItemGrade_3.transform.localPosition.y, m_ItemGrade_3.transform.localPosition.z);
                            m_ItemGrade_4.SetActive(false);
                            m_ItemGrade_5.SetActive(false);
                            break;
                        case eGrade.Unique:
                            m_ItemGrade_0.SetActive(true);
                            m_ItemGrade_0.transform.localPosition = new Vector3(-50f, m_ItemGrade_0.transform.localPosition.y, m_ItemGrade_0.transform.localPosition.z);
                            m_ItemGrade_1.SetActive(true);
                            m_ItemGrade_1.transform.localPosition = new Vector3(0f, m_ItemGrade_1.transform.localPosition.y, m_ItemGrade_1.transform.localPosition.z);
                            m_ItemGrade_2.SetActive(true);
                            m_ItemGrade_2.transform.localPosition = new Vector3(50f, m_ItemGrade_2.transform.localPosition.y, m_ItemGrade_2.transform.localPosition.z);
                            m_ItemGrade_3.SetActive(true);
                            m_ItemGrade_3.transform.localPosition = new Vector3(100f, m_ItemGrade_3.transform.localPosition.y, m_ItemGrade_3.transform.localPosition.z);
                            m_ItemGrade_4.SetActive(true);
                            m_ItemGrade_4.transform.localPosition = new Vector3(-100f, m_ItemGrade_3.transform.localPosition.y, m_ItemGrade_3.transform.localPosition.z);
                            m_ItemGrade_5.SetActive(false);
                            break;
                        case eGrade.Legend:
                            m_ItemGrade_0.SetActive(true);
                            m_ItemGrade_0.transform.localPosition = new Vector3(-25f, m_ItemGrade_0.transform.localPosition.y, m_ItemGrade_0.transform.localPosition.z);
                            m_ItemGrade_1.SetActive(true);
                            m_ItemGrade_1.transform.localPosition = new Vector3(25f, m_ItemGrade_1.transform.localPosition.y, m_ItemGrade_1.transform.localPosition.z);
                            m_ItemGrade_2.SetActive(true);
                            m_ItemGrade_2.transform.localPosition = new Vector3(-75f, m_ItemGrade_2.transform.localPosition.y, m_ItemGrade_2.transform.localPosition.z);
                            m_ItemGrade_3.SetActive(true);
                            m_ItemGrade_3.transform.localPosition = new Vector3(75f, m_ItemGrade_3.transform.localPosition.y, m_ItemGrade_3.transform.localPosition.z);
                            m_ItemGrade_4.SetActive(true);
                            m_ItemGrade_4.transform.localPosition = new Vector3(125f, m_ItemGrade_3.transform.localPosition.y, m_ItemGrade_3.transform.localPosition.z);
                            m_ItemGrade_5.SetActive(true);
                            m_ItemGrade_5.transform.localPosition = new Vector3(-125f, m_ItemGrade_3.transform.localPosition.y, m_ItemGrade_3.transform.localPosition.z);
                            break;
                    }
				}
			}
			break;
		// Message only: pops m_MsgBox in at once, with no delay, sound or effect.
		case(int)eUIState.Etc:
			m_MsgBox.alpha = 0;
			CpTweenCmd.Alpha( m_MsgBox.gameObject, 0.3f, 1.0f, 0.0f , UITweener.Method.EaseOut, UITweener.Style.Once, false);
			m_MsgBox.transform.localScale = new Vector3( 0.5f, 0.5f, 0.5f );
			CpTweenCmd.Scale( m_MsgBox.gameObject, 0.2f, new Vector3( 1.0f, 1.0f, 1.0f ), 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			break;
		default:
			break;
		}
	}

    /// <summary>
    /// Cast to int for UpdateUI's switch: Unit is 0, Item 1 and Etc 2. CNT, which is 3, is the
    /// starting value of m_UIState and matches no case.
    /// </summary>
    public enum eUIState
    {
        Unit,
        Item,
        Etc,
        CNT
    }
}
