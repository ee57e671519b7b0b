/*
 * Runs the animated reward screen shown after a store purchase or an item option re-roll. Show
 * instantiates the StoreReward prefab and keeps the single live instance in the static m_This.
 * UpdateUI then dispatches on m_RewardType to a Set_* method, which fills the card, item, unit or
 * comparison widgets from Store's static fields. Each Set_* copies its type's four step times into
 * the shared m_fStartTime_* values, picks effect names by grade through UpdateUI_TypeEffect, hides
 * its result widget and calls UpdateUI_Effect_Start. Update then spawns the four effect steps as
 * their times pass, reveals the hidden widget just before m_fShowTime, and stops the step timeline
 * at step 3.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Component on the StoreReward prefab. Nearly all of its state is static, so callers drive it
/// without holding a reference. The screen that Show last created is the one tracked through
/// m_This.
/// </summary>
public class CpUI_Store_Reward : MonoBehaviour
{
	//아이템 구성요소
	[Serializable]
	public class CStoreItemInfo
	{
		/// <summary>
		/// Root of the item reward widgets. Set_ItemInfo hides it, and Update switches it back on
		/// at the reveal time.
		/// </summary>
		public GameObject	m_goParentObj;
		public UITexture	m_utItem;
		public UILabel		m_ulName;
		/// <summary>
		/// Grade star objects. Set_ItemInfo switches on indices 0 through 5, so the serialized
		/// array needs at least six entries.
		/// </summary>
		public GameObject[]	m_goGrade = new GameObject[(int)eGrade.CNT];
	}
	public CStoreItemInfo		m_cItem;

	/// <summary>
	/// Screens registered through addBackUIList. BackUIShow hides or restores them around the
	/// reward screen.
	/// </summary>
	public enum BackUIType
	{
		Chatting,
		UnitProfile,
	}
		//소녀정보 구성요소
	[Serializable]
	public class CStoreUnitInfo
	{
		/// <summary>
		/// Root of the unit reward widgets, hidden and revealed the same way as the item root.
		/// </summary>
		public GameObject		m_goParentObj;
		public UILabel			m_ulName;
		public UISprite			m_usGradeFrame;
		/// <summary>
		/// m_goUnitObj is the parent of the spawned lobby unit. m_camUnit renders that unit and is
		/// enabled only while a screen is open.
		/// </summary>
		public GameObject		m_goUnitObj;
		public Camera			m_camUnit;
		/// <summary>
		/// Unit grade stars, laid out by Set_UnitInfo in the same pattern as the item stars.
		/// </summary>
		public GameObject[]		m_goGrade = new GameObject[(int)eGrade.CNT];
	}
	public CStoreUnitInfo		m_cUnit;

	//카드 정보
	public GameObject			m_goCard;
	/// <summary>
	/// Filled from Store.m_CardTbl in Set_CardInfo.
	/// </summary>
	public CpUI_CardSlot		m_CardSlot;
	
	//유닛 인포
	private static CUnit		m_Unit;
	
	/// <summary>
	/// Once m_fActionStart reaches this many seconds, Update stops the action timer and plays the
	/// unit's Attack animation once.
	/// </summary>
	private float				m_fActionDelay			= 6.0f;
	/// <summary>
	/// The open reward screen, or null. Every static entry point returns early when it is null.
	/// </summary>
	public static CpUI_Store_Reward m_This				= null;
	/// <summary>
	/// CNT matches no case in UpdateUI, so nothing is filled until Show stores a real type here.
	/// </summary>
	public static eRewardType	m_RewardType			= eRewardType.CNT;
	/// <summary>
	/// Current timeline for effect steps 0 to 3, in seconds of m_fAccumTime. Each Set_* method
	/// overwrites these from one of the preset groups below.
	/// </summary>
	private static float		m_fStartTime_0			= 0.0f;
	private static float		m_fStartTime_1			= 0.0f;
	private static float		m_fStartTime_2			= 0.0f;
	private static float		m_fStartTime_3			= 0.0f;
	
	//카드
	private static float		m_fCardStartTime_0		= 0.0f;
	/// <summary>
	/// Card preset: step 0 starts at once, steps 1 and 2 start together at 3.5 s, and step 3 starts
	/// at 4.0 s.
	/// </summary>
	private static float		m_fCardStartTime_1		= 3.5f;
	private static float		m_fCardStartTime_2		= 3.5f;
	private static float		m_fCardStartTime_3		= 4.0f;

	//아이템
	private static float		m_fItemStartTime_0		= 0.0f;
	/// <summary>
	/// Item preset, using the same times as the card preset.
	/// </summary>
	private static float		m_fItemStartTime_1		= 3.5f;
	private static float		m_fItemStartTime_2		= 3.5f;
	private static float		m_fItemStartTime_3		= 4.0f;
	
	//유닛
	private static float		m_fUnitStartTime_0		= 0.0f;
	/// <summary>
	/// Unit preset, which runs later: 3.6 s for steps 1 and 2 and 4.6 s for step 3.
	/// </summary>
	private static float		m_fUnitStartTime_1		= 3.6f;
	private static float		m_fUnitStartTime_2		= 3.6f;
	private static float		m_fUnitStartTime_3		= 4.6f;
	
	/// <summary>
	/// Effect-name table indexed [grade 0..5, step 0..3]. It stays empty until Init_EffetName
	/// copies the names below into it.
	/// </summary>
	private static string[,]	m_strItemEffect 		= new string[6,4];
	/// <summary>
	/// m_strItem_G_S is the name for grade G and step S. Grades 0–1, 2–3 and 4–5 share their step 0
	/// and 1 names, all grades share step 2, and step 3 differs for every grade.
	/// </summary>
	private static string		m_strItem_0_0			= "UI_Gacha_0_Item";
	private static string		m_strItem_0_1			= "UI_Gacha_1_Item";
	private static string		m_strItem_0_2			= "UI_Gacha_2_Item";
	private static string		m_strItem_0_3			= "UI_Gacha_Grade_0";
	private static string		m_strItem_1_0			= "UI_Gacha_0_Item";
	private static string		m_strItem_1_1			= "UI_Gacha_1_Item";
	private static string		m_strItem_1_2			= "UI_Gacha_2_Item";
	private static string		m_strItem_1_3			= "UI_Gacha_Grade_1";
	private static string		m_strItem_2_0			= "UI_Gacha_0_Item_Grade3";
	private static string		m_strItem_2_1			= "UI_Gacha_1_Item_Grade3";
	private static string		m_strItem_2_2			= "UI_Gacha_2_Item";
	private static string		m_strItem_2_3			= "UI_Gacha_Grade_2";
	private static string		m_strItem_3_0			= "UI_Gacha_0_Item_Grade3";
	private static string		m_strItem_3_1			= "UI_Gacha_1_Item_Grade3";
	private static string		m_strItem_3_2			= "UI_Gacha_2_Item";
	private static string		m_strItem_3_3			= "UI_Gacha_Grade_3";
	private static string		m_strItem_4_0			= "UI_Gacha_0_Item_Grade5";
	private static string		m_strItem_4_1			= "UI_Gacha_1_Item_Grade5";
	private static string		m_strItem_4_2			= "UI_Gacha_2_Item";
	private static string		m_strItem_4_3			= "UI_Gacha_Grade_4";
	private static string		m_strItem_5_0			= "UI_Gacha_0_Item_Grade5";
	private static string		m_strItem_5_1			= "UI_Gacha_1_Item_Grade5";
	private static string		m_strItem_5_2			= "UI_Gacha_2_Item";
	private static string		m_strItem_5_3			= "UI_Gacha_Grade_5";
	
	/// <summary>
	/// Card-effect table with the same layout and sharing pattern as the item table.
	/// </summary>
	private static string[,]	m_strCardEffect 		= new string[6,4];
	private static string		m_strCard_0_0			= "UI_Gacha_0_Card";
	private static string		m_strCard_0_1			= "UI_Gacha_1_Card";
	private static string		m_strCard_0_2			= "UI_Gacha_2_Card";
	private static string		m_strCard_0_3			= "UI_Gacha_Grade_0";
	private static string		m_strCard_1_0			= "UI_Gacha_0_Card";
	private static string		m_strCard_1_1			= "UI_Gacha_1_Card";
	private static string		m_strCard_1_2			= "UI_Gacha_2_Card";
	private static string		m_strCard_1_3			= "UI_Gacha_Grade_1";
	private static string		m_strCard_2_0			= "UI_Gacha_0_Card_Grade3";
	private static string		m_strCard_2_1			= "UI_Gacha_1_Card_Grade3";
	private static string		m_strCard_2_2			= "UI_Gacha_2_Card";
	private static string		m_strCard_2_3			= "UI_Gacha_Grade_2";
	private static string		m_strCard_3_0			= "UI_Gacha_0_Card_Grade3";
	private static string		m_strCard_3_1			= "UI_Gacha_1_Card_Grade3";
	private static string		m_strCard_3_2			= "UI_Gacha_2_Card";
	private static string		m_strCard_3_3			= "UI_Gacha_Grade_3";
	private static string		m_strCard_4_0			= "UI_Gacha_0_Card_Grade5";
	private static string		m_strCard_4_1			= "UI_Gacha_1_Card_Grade5";
	private static string		m_strCard_4_2			= "UI_Gacha_2_Card";
	private static string		m_strCard_4_3			= "UI_Gacha_Grade_4";
	private static string		m_strCard_5_0			= "UI_Gacha_0_Card_Grade5";
	private static string		m_strCard_5_1			= "UI_Gacha_1_Card_Grade5";
	private static string		m_strCard_5_2			= "UI_Gacha_2_Card";
	private static string		m_strCard_5_3			= "UI_Gacha_Grade_5";
	
	/// <summary>
	/// Unit-effect table with the same layout. It also serves the ItemReOption and HeroCoin types.
	/// </summary>
	private static string[,]	m_strUnitEffect 			= new string[6,4];
	private static string		m_strUnit_0_0				= "UI_Gacha_0_Unit";
	private static string		m_strUnit_0_1				= "UI_Gacha_1_Unit";
	private static string		m_strUnit_0_2				= "UI_Gacha_2_Unit";
	private static string		m_strUnit_0_3				= "UI_Gacha_Grade_0";
	private static string		m_strUnit_1_0				= "UI_Gacha_0_Unit";
	private static string		m_strUnit_1_1				= "UI_Gacha_1_Unit";
	private static string		m_strUnit_1_2				= "UI_Gacha_2_Unit";
	private static string		m_strUnit_1_3				= "UI_Gacha_Grade_1";
	private static string		m_strUnit_2_0				= "UI_Gacha_0_Unit_Grade3";
	private static string		m_strUnit_2_1				= "UI_Gacha_1_Unit_Grade3";
	private static string		m_strUnit_2_2				= "UI_Gacha_2_Unit";
	private static string		m_strUnit_2_3				= "UI_Gacha_Grade_2";
	private static string		m_strUnit_3_0				= "UI_Gacha_0_Unit_Grade3";
	private static string		m_strUnit_3_1				= "UI_Gacha_1_Unit_Grade3";
	private static string		m_strUnit_3_2				= "UI_Gacha_2_Unit";
	private static string		m_strUnit_3_3				= "UI_Gacha_Grade_3";
	private static string		m_strUnit_4_0				= "UI_Gacha_0_Unit_Grade5";
	private static string		m_strUnit_4_1				= "UI_Gacha_1_Unit_Grade5";
	private static string		m_strUnit_4_2				= "UI_Gacha_2_Unit";
	private static string		m_strUnit_4_3				= "UI_Gacha_Grade_4";
	private static string		m_strUnit_5_0				= "UI_Gacha_0_Unit_Grade5";
	private static string		m_strUnit_5_1				= "UI_Gacha_1_Unit_Grade5";
	private static string		m_strUnit_5_2				= "UI_Gacha_2_Unit";
	private static string		m_strUnit_5_3				= "UI_Gacha_Grade_5";

	/// <summary>
	/// Effect names for the current screen. These initial values are overwritten by
	/// UpdateUI_TypeEffect before any step spawns.
	/// </summary>
	private static string		m_strEffect_0				= "UI_Gacha_0";
	private static string		m_strEffect_1				= "UI_Gacha_1_Unit";
	private static string		m_strEffect_2				= "UI_Gacha_2_Unit";
	private static string		m_strEffect_3				= "UI_Gacha_Grade_5";
	/// <summary>
	/// Local position given to each step's parent when its effect spawns. It is copied from one of
	/// the per-type positions below, which are all zero.
	/// </summary>
	private static Vector3		m_vEffectPos				= Vector3.zero;
	
	private static Vector3		m_vItemPos					= new Vector3(0.0f, -0.0f, 0.0f);
	private static Vector3		m_vCardPos					= new Vector3(0.0f, 0.0f, 0.0f);
	private static Vector3		m_vUnitPos					= new Vector3(0.0f, 0.0f, 0.0f);

	//강화관련
	public CpUI_Reward_ItemOpResetSlot[] m_RewardItemResetOp;
	public GameObject			m_goItemReset;

	/// <summary>
	/// Divider sprites placed above each item's upgrade block. They are shown only when that item
	/// has an upgrade level.
	/// </summary>
	public UISprite				m_usLineBefore;
	public UISprite				m_usLineAfter;

	public CpUI_ItemSlot		m_ResetItem;
	public UISprite				m_usItemMark;
	public UILabel				m_ulItemName;
	public UITexture			m_utArrow;

	/// <summary>
	/// One flag per effect step, set when the step has been spawned, so that Update spawns each
	/// step only once.
	/// </summary>
	private bool[]				m_bEffectPlay			= new bool[(int)eRewardEffectStep.CNT];
	/// <summary>
	/// Effect objects spawned for each step. They are kept so that skipping or OnDisable can
	/// destroy them.
	/// </summary>
	private GameObject[]		m_goTemp				= new GameObject[(int)eRewardEffectStep.CNT];
	/// <summary>
	/// The result widget hidden during the effects. Update activates it once at m_fShowTime minus
	/// 0.1 s.
	/// </summary>
	private	GameObject			m_goHideObj				= null;
	/// <summary>
	/// Per-step anchor objects that spawned effects are parented under.
	/// </summary>
	public GameObject[]			m_goParentObj			= new GameObject[(int)eRewardEffectStep.CNT];
		
	/// <summary>
	/// The skip collider is enabled by UpdateUI_Effect_Start and disabled as step 1 starts. The
	/// close collider is enabled by UpdateUI_Effect_End.
	/// </summary>
	public BoxCollider			m_bcSkip				= null;
	public BoxCollider			m_bcClose				= null;
	
	/// <summary>
	/// Background screens to hide while the reward shows. The list is cleared after they are
	/// restored on close.
	/// </summary>
	private static List<BackUIType> m_backUIList		= new List<BackUIType>();
	/// <summary>
	/// Opens the screen when bShow is true, or closes it when false. rewardType is used only when
	/// opening and selects which Set_* method fills the screen.
	/// </summary>
	public static void Show( bool bShow, eRewardType rewardType = eRewardType.CNT)
	{
		if( !bShow)
		{
			if( m_This == null)
				return;
			
			// The spawned unit is not a child of this prefab, so it is destroyed here rather than
			// with the screen.
			if( m_Unit != null)
			{
				GameObject.Destroy(m_Unit.gameObject);
				m_Unit	= null;
			}
			
			if(m_This.m_cUnit.m_camUnit)
				m_This.m_cUnit.m_camUnit.enabled = false;
				
			// Fades to zero alpha over 0.2 s and destroys the object at 0.21 s, so the fade
			// finishes first. m_This is cleared at once, so static calls made during the fade
			// return early.
			CpTweenCmd.Alpha(m_This.gameObject, 0.2f, 0.0f, 0.0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
			CpTweenCmd.Destroy(m_This.gameObject, 0.21f, false);
			m_This = null;
			
			// Undoes the Hide(true) call made on open, and restores the background screens.
			CpUI_TrayUserInfo.Hide( false);	
			BackUIShow(true);
			return;
		}
		// Background screens are hidden before the new screen is built.
		BackUIShow(false);
		GameObject obj	= ResourceMgr.Instantiate("UI", "StoreReward", eLoadType.AssetBundle);
		obj.transform.parent	= UIMgr.UINormal.transform;
		obj.transform.localScale	= Vector3.one;
		// z of -100 places the screen in front of other children of UINormal.
		obj.transform.localPosition	= new Vector3( 0.0f, 0.0f, -100.0f);
		
		// A re-roll result renders on the GUI_TOP layer and every other type on GUI_MID. The
		// spawned effects follow the same rule.
		if( rewardType == eRewardType.ItemReOption)
			ChangeLayer(obj.transform, LayerMask.NameToLayer("GUI_TOP"));
		else
			ChangeLayer(obj.transform, LayerMask.NameToLayer("GUI_MID"));
			
        UIMgr.ApplyShader(obj);
		
		m_This = obj.GetComponent<CpUI_Store_Reward>();
		if( m_This == null)
		{
			CpDebug.Log("CpUI_QuestMent 없음 Prefabs/UI/StoreReward");
			return;
		}
		// The unit camera stays off while no screen is open.
		if(m_This.m_cUnit.m_camUnit)
			m_This.m_cUnit.m_camUnit.enabled = true;

		// Must run before UpdateUI, because UpdateUI_TypeEffect reads the grade tables this fills.
		Init_EffetName();
		
		CpUI_TrayUserInfo.Hide( true);
		
		// Stored before UpdateUI, whose dispatch and the effect-name choice both read it.
		m_RewardType	= rewardType;
		UpdateUI();
	}
	
	/// <summary>
	/// Fills a card reward. The card is hidden while the effects play and revealed 0.1 s before
	/// step 3, at 3.9 s with the card preset.
	/// </summary>
	private static void Set_CardInfo()
	{
		if( m_This == null)
			return;

		m_fStartTime_0		= m_fCardStartTime_0;
		m_fStartTime_1		= m_fCardStartTime_1;
		m_fStartTime_2		= m_fCardStartTime_2;
		m_fStartTime_3		= m_fCardStartTime_3;
		
		m_This.m_CardSlot.UpdateData( Store.m_CardTbl);
		// The card's grade selects the effect-name row.
		UpdateUI_TypeEffect( (int)Store.m_CardTbl.nGrade);
		
		m_This.m_goCard.SetActive(false);
		m_This.m_goHideObj	= m_This.m_goCard;
		m_This.m_fShowTime	= m_fStartTime_3;
		m_This.UpdateUI_Effect_Start();
	}
	
	/// <summary>
	/// Builds the before-and-after view for an option re-roll of Store.m_BaseItem into
	/// Store.m_ResetItem. It lays out both items' stat rows, then appends a colored change to each
	/// stat present in both items and turns new options green. Finally it starts the effect
	/// timeline.
	/// </summary>
	private static void Set_ItemReOption()
	{
		if( m_This == null)
			return;
			
			// The header shows the re-rolled item's slot, type mark and name.
			m_This.m_ResetItem.UpdateData(Store.m_ResetItem);
			m_This.m_usItemMark.spriteName = TooltipItem.GetItemTypeSprite( Store.m_ResetItem.m_Tbl.itemType);
			m_This.m_usItemMark.MakePixelPerfect();
			TooltipItem._UpdateUI_Tooltip_Name(ref m_This.m_ulItemName, ref Store.m_ResetItem);
			
			// Before layout, every name label is reset to white and every value label to gold.
			// Later passes change only the rows that differ.
			Color whiteColor	= new Color( 255.0f, 255.0f, 255.0f);
			Color greenColor	= new Color( 0.44f, 0.99f, 0.0f);
			Color redColor		= new Color( 0.97f, 0.0f, 0.02f);
			Color goldColor		= new Color( 1.0f, 0.72f, 0.0f, 1.0f);
		
			for( int i=0; i<m_This.m_RewardItemResetOp.Length; ++i)
			{
				for( int j=0; j<m_This.m_RewardItemResetOp[i].m_rand.Length; ++j)
				{
					m_This.m_RewardItemResetOp[i].m_rand[j].color		= whiteColor;
					m_This.m_RewardItemResetOp[i].m_randValue[j].color	= goldColor;
				}
			}
		
			// fY is the running vertical offset down a column. fHYValue is the y of the column's
			// first row, taken from the prefab's first label.
			float fY		= 0.0f;
			float fHYValue	= 0.0f;

			// i = 0 fills the base item into panel 0, and i = 1 fills the re-rolled item into
			// panel 1.
			for( int i=0; i<2; ++i)
			{
				fY		= 0.0f;
				fHYValue	= 0.0f;
				
				int j	= 0;	
				CpUI_Reward_ItemOpResetSlot rewardSlot = m_This.m_RewardItemResetOp[i];
				CItem item = null;
				
				if( i == 0)
					item	= Store.m_BaseItem;
				else
					item	= Store.m_ResetItem;
					
				// Row 0 always holds the item type's main stat, shown as the table value plus the
				// upgrade bonus m_fUpAddValue.
				string strOptionName = TooltipItem.GetOptionFromItemType( item.m_Tbl.itemType);
				Utility.SetTextWithFont( rewardSlot.m_rand[j], strOptionName, true, true);
				rewardSlot.m_rand[j].color	= goldColor;
				
				Utility.SetTextWithFont( rewardSlot.m_randValue[j], "+" + ( item.m_Data.nValue + item.m_fUpAddValue).ToString(), true, true);
				rewardSlot.m_rand[j].gameObject.SetActive( true);
				
				rewardSlot.m_randValue[j++].gameObject.SetActive( true);
				
				// Option rows follow. Slots whose effect is negative or 116 and above are skipped,
				// and j advances only for written rows, so the rows stay packed with no gaps.
				for( int k=0; k<4; ++k)
				{
					if( item.m_aOption[k].eEffect < 0 || (int)item.m_aOption[k].eEffect >= 116)
						continue;
						
					strOptionName = TooltipItem.GetOptionString(item.m_aOption[k].eEffect);
					string strValue	= TooltipItem.GetValueString(item.m_aOption[k]);
					Utility.SetTextWithFont( rewardSlot.m_rand[j], strOptionName, true, true);
					Utility.SetTextWithFont( rewardSlot.m_randValue[j], strValue, true, true);
					rewardSlot.m_rand[j].gameObject.SetActive( true);
					rewardSlot.m_randValue[j++].gameObject.SetActive( true);
				}
				// Rows beyond the last one written are hidden, so rows left over from a longer
				// item do not show.
				for( int k=j; k<rewardSlot.m_rand.Length; ++k)
				{
					rewardSlot.m_rand[k].gameObject.SetActive(false);
				}
				for( int k=j; k<rewardSlot.m_randValue.Length; ++k)
				{
					rewardSlot.m_randValue[k].gameObject.SetActive(false);
				}
				
				// Rows step down 33 units each. A row whose name label wrapped (relativeSize.y at
				// least 2) drops its own value 15 units, and pushes the next row and every later
				// row down another 30. Example with three rows where row 1 wraps: row 0 sits at h,
				// row 1 at h-33 with its value at h-48, and row 2 at h-96.
				float fExAddY	= 0.0f;
                float fExAddY1 = 0.0f;
				fHYValue	= rewardSlot.m_rand[0].transform.localPosition.y;
			
				for( int k=0; k<rewardSlot.m_rand.Length; ++k)
				{
					if( !rewardSlot.m_rand[k].gameObject.activeSelf)
						continue;
						
					if( k >= 1)
					{
						if( rewardSlot.m_rand[k-1].relativeSize.y >= 2)
							fExAddY	= -30.0f;
					}
					
					if( rewardSlot.m_rand[k].relativeSize.y >= 2)
						fExAddY1	= -15.0f;
						
					rewardSlot.m_rand[k].transform.localPosition = new Vector3( rewardSlot.m_rand[k].transform.localPosition.x, fHYValue + fY + fExAddY, 0.0f);
					rewardSlot.m_randValue[k].transform.localPosition = new Vector3( rewardSlot.m_randValue[k].transform.localPosition.x, fHYValue + fY + fExAddY1 + fExAddY, 0.0f);
					
					// Adding fExAddY into fY keeps the 30-unit wrap shift for all later rows, not
					// only the row right after the wrapped one.
					fY	= fY - 33.0f;
					fY	= fY + fExAddY;
					fExAddY1 = 0.0f;	
					fExAddY	= 0.0f;	
				}
				
				// Panels 2 and 3 hold the upgrade block of the same item. It is laid out only when
				// the item has an upgrade level.
				rewardSlot	= m_This.m_RewardItemResetOp[i+2];
				if( item.m_Data.byUpgrade > 0)
				{
					UISprite sp;
					if( i == 0)
						sp	= m_This.m_usLineBefore;
					else	
						sp	= m_This.m_usLineAfter;
						
					// If the last option row of the column above wrapped, the upgrade block starts
					// 30 units lower.
					if( m_This.m_RewardItemResetOp[i].m_rand[j-1].relativeSize.y >= 2)
						fY -= 30.0f;
						
					sp.gameObject.SetActive( true);
					// The divider sits 65 units above the block's first row, and the block then
					// begins 24 units further down.
					sp.transform.localPosition = new Vector3( sp.transform.localPosition.x, fHYValue + fY + 65.0f, sp.transform.localPosition.z);					
                    fY -= 24.0f;
					
					// The upgrade block lists its rows in order: the upgrade level first, then the
					// main-stat bonus from upgrading, then each valid extra upgrade option.
					j	= 0;	
					rewardSlot.m_rand[j].color	= goldColor;
					Utility.SetTextWithFont( rewardSlot.m_rand[j], KW.Get("STR_CARDTOOLTIP_03"), true, true);
					Utility.SetTextWithFont( rewardSlot.m_randValue[j], item.m_Data.byUpgrade.ToString() + KW.Get("STR_ITUPGRADE_21_20"), true, true);
					rewardSlot.m_rand[j].gameObject.SetActive( true);
					rewardSlot.m_randValue[j++].gameObject.SetActive( true);

					strOptionName = TooltipItem.GetOptionFromItemType( item.m_Tbl.itemType);
					Utility.SetTextWithFont( rewardSlot.m_rand[j], strOptionName, true, true);
					Utility.SetTextWithFont( rewardSlot.m_randValue[j], "+" + item.m_fUpAddValue.ToString(), true, true);
					rewardSlot.m_rand[j].gameObject.SetActive( true);
					rewardSlot.m_randValue[j++].gameObject.SetActive( true);
					
					for( int k=0; k<item.m_aUpExOption.Length; ++k)
					{
						if( item.m_aUpExOption[k].eEffect < 0 || (int)item.m_aUpExOption[k].eEffect >= 116)
							continue;
						strOptionName = TooltipItem.GetOptionString(item.m_aUpExOption[k].eEffect);
						string strValue	= TooltipItem.GetValueString(item.m_aUpExOption[k]);
						Utility.SetTextWithFont( rewardSlot.m_rand[j], strOptionName, true, true);
						Utility.SetTextWithFont( rewardSlot.m_randValue[j], strValue, true, true);
						rewardSlot.m_rand[j].gameObject.SetActive( true);
						rewardSlot.m_randValue[j++].gameObject.SetActive( true);
					}
					
					for( int k=j; k<rewardSlot.m_rand.Length; ++k)
                        rewardSlot.m_rand[k].gameObject.SetActive(false);
						
					for( int k=j; k<rewardSlot.m_randValue.Length; ++k)
						rewardSlot.m_randValue[k].gameObject.SetActive(false);
						
					// Rows are placed the same way as in the main column, except that each wrapped
					// row adds 25 units to fExAddY and fExAddY never resets here. The shift
					// therefore grows with every wrapped row and applies to every row after it.
					for( int k=0; k<rewardSlot.m_rand.Length; ++k)
					{
						if( !rewardSlot.m_rand[k].gameObject.activeSelf)
							continue;
							
						if( k >= 1)
						{
							if( rewardSlot.m_rand[k-1].relativeSize.y >= 2)
								fExAddY	-= 25.0f;
						}
					
						if( rewardSlot.m_rand[k].relativeSize.y >= 2)
							fExAddY1 = -15.0f;
					
						rewardSlot.m_rand[k].transform.localPosition = new Vector3( rewardSlot.m_rand[k].transform.localPosition.x, fHYValue + fY + fExAddY, 0.0f);
						rewardSlot.m_randValue[k].transform.localPosition = new Vector3( rewardSlot.m_randValue[k].transform.localPosition.x, fHYValue + fY + fExAddY1 + fExAddY, 0.0f);	
						
						fY	= fY - 33.0f;
						fExAddY1 = 0.0f;
					}
				}
			}
			
			// fY and fHYValue still hold the re-rolled item's column after the loop. The arrow
			// moves from its prefab y by the top row's y plus half that column's height.
			Vector3 vPos	= m_This.m_utArrow.transform.localPosition;
			vPos.y	= fHYValue + (fY/2.0f) + vPos.y;
			m_This.m_utArrow.transform.localPosition	= vPos;
			
			
			string strOptionUp		= "[71FD00]";
			string strOptionDown	= "[F70006]";
			string strUnKnownMark	= String.Empty;
			CItem baseItem	= Store.m_BaseItem;
			CItem resetItem	= Store.m_ResetItem;
			// Only the table value nValue is compared, not the upgrade bonus. A rise such as 120
			// to 125 appends "(+ 5)" after the up color tag to the re-rolled item's main value,
			// and a drop appends the negative number after the down tag.
			int	 nValueChange= resetItem.m_Data.nValue - baseItem.m_Data.nValue;
			if( nValueChange > 0)
			{
				Utility.SetTextWithFont( m_This.m_RewardItemResetOp[1].m_randValue[0],
				m_This.m_RewardItemResetOp[1].m_randValue[0].text + strOptionUp + " (+ " + nValueChange + ")", true, true);
			}
			else if( nValueChange < 0)
			{
				
				Utility.SetTextWithFont( m_This.m_RewardItemResetOp[1].m_randValue[0],
				m_This.m_RewardItemResetOp[1].m_randValue[0].text + strOptionDown + " (" +nValueChange + ")", true, true);
			}
			
			// Pass 0 compares the regular options on panel 1. Pass 1 compares the upgrade options
			// on panel 3, and only if the re-rolled item has an upgrade level.
			for( int outTableLoof=0; outTableLoof<2; ++outTableLoof)
			{	
				CONT_EFFECT[] baseOption, resetOption;
				int nFirst, nLoophSize;
				if( outTableLoof == 0)
				{
					// nLoophSize converts an option index into a row index. Regular options begin
					// below the one main-stat row, and upgrade options below the level and bonus
					// rows. It drops by one for each skipped slot, to match the packed layout:
					// options [A, empty, B] land on rows 1 and 2.
					nFirst		= 1;
					nLoophSize	= 1;
					baseOption	= baseItem.m_aOption;
					resetOption	= resetItem.m_aOption;
				}
				else
				{
					nFirst		= 3;
					nLoophSize	= 2;
					baseOption	= baseItem.m_aUpExOption;
					resetOption	= resetItem.m_aUpExOption;
					
					if( resetItem.m_Data.byUpgrade <= 0)
						continue;
				}

				for( int resetOptionIndex=0; resetOptionIndex<resetOption.Length; ++resetOptionIndex)
				{
					if( resetOption[resetOptionIndex].eEffect < 0 || (int)resetOption[resetOptionIndex].eEffect >= 116)
					{
						--nLoophSize;
						continue;
					}
					
					bool bSame	= false;
					int nSndIndex	=-1;
					// Looks for a base option with the same effect as the current re-rolled
					// option. When duplicates exist, the first valid match wins.
					for( int baseIndex=0; baseIndex<resetOption.Length; ++baseIndex)
					{
						if( baseOption[baseIndex].eEffect < 0 || (int)baseOption[baseIndex].eEffect >= 116)
							continue;
							
						if( resetOption[resetOptionIndex].eEffect == baseOption[baseIndex].eEffect)
						{
							bSame	= true;
							nSndIndex = baseIndex;
							// Writing CNT marks the matched base entry as used, so a second
							// re-rolled option with the same effect cannot pair with it. The write
							// goes into the base item's own option array.
							baseOption[baseIndex].eEffect	= eContEff.CNT;
							break;
						}
					}
				
					if( bSame)
					{
						string strBit;
						float fValueChange;
						// A zero flat value means the option is a multiplier. Its difference is
						// scaled by 100 and shown with one decimal and a %: 0.12 against 0.10
						// gives 2.0%. Flat options are compared as whole numbers.
						if(resetOption[resetOptionIndex].fAddValue == 0.0f)
						{
							fValueChange	= resetOption[resetOptionIndex].fMultiValue - baseOption[nSndIndex].fMultiValue;
							fValueChange	*= 100.0f;
							strUnKnownMark	="%";
							strBit			= "n1";
						}
						else
						{
							fValueChange	= resetOption[resetOptionIndex].fAddValue - baseOption[nSndIndex].fAddValue;
							fValueChange	= (int)fValueChange;
							strUnKnownMark	= String.Empty;
							strBit			= "n0";
						}
						
						// Unchanged values get no change text.
						if( fValueChange == 0.0f)
							continue;
						
						if( fValueChange > 0.0f)
						{
							Utility.SetTextWithFont( m_This.m_RewardItemResetOp[nFirst].m_randValue[resetOptionIndex + nLoophSize],
							m_This.m_RewardItemResetOp[nFirst].m_randValue[resetOptionIndex + nLoophSize].text + strOptionUp + " (+ " + fValueChange.ToString(strBit) + strUnKnownMark + ")", true, true);
						}
						else if( fValueChange < 0.0f)
						{
							
							Utility.SetTextWithFont( m_This.m_RewardItemResetOp[nFirst].m_randValue[resetOptionIndex + nLoophSize],
							m_This.m_RewardItemResetOp[nFirst].m_randValue[resetOptionIndex + nLoophSize].text + strOptionDown + " (" + fValueChange.ToString(strBit) + strUnKnownMark + ")", true, true);
						}
					}
					else
					{
						// An option that has no counterpart on the base item is new, and its name
						// is colored green.
						m_This.m_RewardItemResetOp[nFirst].m_rand[resetOptionIndex + nLoophSize].color	= greenColor;
					}
				}
			}
		
		// A re-roll uses the card preset times.
		m_fStartTime_0		= m_fCardStartTime_0;
		m_fStartTime_1		= m_fCardStartTime_1;
		m_fStartTime_2		= m_fCardStartTime_2;
		m_fStartTime_3		= m_fCardStartTime_3;
		
		// For ItemReOption, UpdateUI_TypeEffect ignores the grade argument and uses the Rare row,
		// so the 11 here is never used as an index.
		UpdateUI_TypeEffect(11);
		m_This.m_goHideObj	= m_This.m_goItemReset;
		// The comparison panel is activated by a tween at the step 3 time. It is also stored as
		// m_goHideObj, so Update activates it as well, 0.1 s earlier.
		CpTweenCmd.Active( m_This.gameObject, m_This.m_goItemReset, true, m_fStartTime_3, false);
		m_This.m_fShowTime	= m_fStartTime_3;
		m_This.UpdateUI_Effect_Start();
	}
		
		
	/// <summary>
	/// HeroCoin rewards reuse the unit path after calling UIMgr.Return.
	/// </summary>
	private static void Set_BuyUnitInfo()
	{
		UIMgr.Return();
		Set_UnitInfo();
	}
	
	/// <summary>
	/// Fills a unit reward: name, grade stars, and a spawned lobby unit framed by m_camUnit. It
	/// returns without changes when no unit table is set.
	/// </summary>
	private static void Set_UnitInfo()
	{
		if( m_This == null || Store.m_UnitTbl == null)
			return;
			
		m_fStartTime_0		= m_fUnitStartTime_0;
		m_fStartTime_1		= m_fUnitStartTime_1;
		m_fStartTime_2		= m_fUnitStartTime_2;
		m_fStartTime_3		= m_fUnitStartTime_3;
		
		// The unit's name is picked from its name array by the current language index.
		Utility.SetTextWithFont( m_This.m_cUnit.m_ulName, Store.m_UnitTbl.aName[(int)Main.m_eLanguage], true, true);
		
		// Only x is changed, and stars are centred on 0. Odd counts use steps of 50 (1: 0; 3: -50,
		// 0, 50; 5: -100 to 100). Even counts use ±25, ±75 and ±125. A grade outside these cases
		// leaves the stars as they were.
		switch( Store.m_UnitTbl.grade)
		{
		case eGrade.Normal:
			m_This.m_cUnit.m_goGrade[0].SetActive(true);
			m_This.m_cUnit.m_goGrade[0].transform.localPosition = new Vector3( 0.0f, m_This.m_cUnit.m_goGrade[0].transform.localPosition.y, m_This.m_cUnit.m_goGrade[0].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[1].SetActive(false);
			m_This.m_cUnit.m_goGrade[2].SetActive(false);
			m_This.m_cUnit.m_goGrade[3].SetActive(false);
			m_This.m_cUnit.m_goGrade[4].SetActive(false);
			m_This.m_cUnit.m_goGrade[5].SetActive(false);
			break;
		case eGrade.Magic:
			m_This.m_cUnit.m_goGrade[0].SetActive(true);
			m_This.m_cUnit.m_goGrade[0].transform.localPosition = new Vector3( -25.0f, m_This.m_cUnit.m_goGrade[0].transform.localPosition.y, m_This.m_cUnit.m_goGrade[0].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[1].SetActive(true);
			m_This.m_cUnit.m_goGrade[1].transform.localPosition = new Vector3( 25.0f, m_This.m_cUnit.m_goGrade[1].transform.localPosition.y, m_This.m_cUnit.m_goGrade[1].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[2].SetActive(false);
			m_This.m_cUnit.m_goGrade[3].SetActive(false);
			m_This.m_cUnit.m_goGrade[4].SetActive(false);
			m_This.m_cUnit.m_goGrade[5].SetActive(false);
			break;
		case eGrade.Rare:
			m_This.m_cUnit.m_goGrade[0].SetActive(true);
			m_This.m_cUnit.m_goGrade[0].transform.localPosition = new Vector3( -50.0f, m_This.m_cUnit.m_goGrade[0].transform.localPosition.y, m_This.m_cUnit.m_goGrade[0].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[1].SetActive(true);
			m_This.m_cUnit.m_goGrade[1].transform.localPosition = new Vector3( 0.0f, m_This.m_cUnit.m_goGrade[1].transform.localPosition.y, m_This.m_cUnit.m_goGrade[1].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[2].SetActive(true);
			m_This.m_cUnit.m_goGrade[2].transform.localPosition = new Vector3( 50.0f, m_This.m_cUnit.m_goGrade[2].transform.localPosition.y, m_This.m_cUnit.m_goGrade[2].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[3].SetActive(false);
			m_This.m_cUnit.m_goGrade[4].SetActive(false);
			m_This.m_cUnit.m_goGrade[5].SetActive(false);
			break;
		case eGrade.Master:
			m_This.m_cUnit.m_goGrade[0].SetActive(true);
			m_This.m_cUnit.m_goGrade[0].transform.localPosition = new Vector3( -25.0f, m_This.m_cUnit.m_goGrade[0].transform.localPosition.y, m_This.m_cUnit.m_goGrade[0].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[1].SetActive(true);
			m_This.m_cUnit.m_goGrade[1].transform.localPosition = new Vector3( 25.0f, m_This.m_cUnit.m_goGrade[1].transform.localPosition.y, m_This.m_cUnit.m_goGrade[1].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[2].SetActive(true);
			m_This.m_cUnit.m_goGrade[2].transform.localPosition = new Vector3( -75.0f, m_This.m_cUnit.m_goGrade[2].transform.localPosition.y, m_This.m_cUnit.m_goGrade[2].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[3].SetActive(true);
			m_This.m_cUnit.m_goGrade[3].transform.localPosition = new Vector3( 75.0f, m_This.m_cUnit.m_goGrade[3].transform.localPosition.y, m_This.m_cUnit.m_goGrade[3].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[4].SetActive(false);
			m_This.m_cUnit.m_goGrade[5].SetActive(false);
			break;
		case eGrade.Unique:
			m_This.m_cUnit.m_goGrade[0].SetActive(true);
			m_This.m_cUnit.m_goGrade[0].transform.localPosition = new Vector3( -50.0f, m_This.m_cUnit.m_goGrade[0].transform.localPosition.y, m_This.m_cUnit.m_goGrade[0].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[1].SetActive(true);
			m_This.m_cUnit.m_goGrade[1].transform.localPosition = new Vector3( 0.0f, m_This.m_cUnit.m_goGrade[1].transform.localPosition.y, m_This.m_cUnit.m_goGrade[1].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[2].SetActive(true);
			m_This.m_cUnit.m_goGrade[2].transform.localPosition = new Vector3( 50.0f, m_This.m_cUnit.m_goGrade[2].transform.localPosition.y, m_This.m_cUnit.m_goGrade[2].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[3].SetActive(true);
			m_This.m_cUnit.m_goGrade[3].transform.localPosition = new Vector3( 100, m_This.m_cUnit.m_goGrade[3].transform.localPosition.y, m_This.m_cUnit.m_goGrade[3].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[4].SetActive(true);
			m_This.m_cUnit.m_goGrade[4].transform.localPosition = new Vector3( -100.0f, m_This.m_cUnit.m_goGrade[4].transform.localPosition.y, m_This.m_cUnit.m_goGrade[4].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[5].SetActive(false);
			break;
		case eGrade.Legend:
			m_This.m_cUnit.m_goGrade[0].SetActive(true);
			m_This.m_cUnit.m_goGrade[0].transform.localPosition = new Vector3( -25.0f, m_This.m_cUnit.m_goGrade[0].transform.localPosition.y, m_This.m_cUnit.m_goGrade[0].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[1].SetActive(true);
			m_This.m_cUnit.m_goGrade[1].transform.localPosition = new Vector3( 25.0f, m_This.m_cUnit.m_goGrade[1].transform.localPosition.y, m_This.m_cUnit.m_goGrade[1].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[2].SetActive(true);
			m_This.m_cUnit.m_goGrade[2].transform.localPosition = new Vector3( -75.0f, m_This.m_cUnit.m_goGrade[2].transform.localPosition.y, m_This.m_cUnit.m_goGrade[2].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[3].SetActive(true);
			m_This.m_cUnit.m_goGrade[3].transform.localPosition = new Vector3( 75.0f, m_This.m_cUnit.m_goGrade[3].transform.localPosition.y, m_This.m_cUnit.m_goGrade[3].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[4].SetActive(true);
			m_This.m_cUnit.m_goGrade[4].transform.localPosition = new Vector3( 125.0f, m_This.m_cUnit.m_goGrade[4].transform.localPosition.y, m_This.m_cUnit.m_goGrade[4].transform.localPosition.z);
			m_This.m_cUnit.m_goGrade[5].SetActive(true);
			m_This.m_cUnit.m_goGrade[5].transform.localPosition = new Vector3( -125.0f, m_This.m_cUnit.m_goGrade[5].transform.localPosition.y, m_This.m_cUnit.m_goGrade[5].transform.localPosition.z);
			break;
		}
		
		CUnitInfo	info	= null;

		// Wraps the store's unit data and table in the structure UnitMgr.CreateUnit expects.
		info		= new CUnitInfo();
		info.data	= Store.m_UnitData;
		info.tbl	= Store.m_UnitTbl;
	
		if(info == null || info.tbl == null)
			return;

		// Any earlier unit is removed first, so only one reward unit exists at a time.
		if( m_Unit != null)
			UnitMgr.Delete( m_Unit);
 		m_Unit	= UnitMgr.CreateUnit( info, eUnitType.Lobby, ePartyPos.FrontLeft, -1, -1, false, false);
        
 		// The shadow is turned off, and the unit is placed at the origin of the unit anchor.
 		m_Unit.Active_Shadow( false);
		m_Unit.gameObject.transform.parent	= m_This.m_cUnit.m_goUnitObj.transform;
		m_Unit.gameObject.transform.localPosition = Vector3.zero;

		// Scale comes from the unit's ScaleInUI, falling back to 1 when it has no ActCtrl. The
		// camera turns to face the unit's view_CamPosition child.
		float fScale = 1.0f;
		if( m_Unit.ActCtrl != null)
		{
			fScale = m_Unit.ActCtrl.ScaleInUI;
			Transform trViewCamPos = m_Unit.gameObject.transform.Find( "view_CamPosition");
			if( trViewCamPos != null)
			{
				Vector3 vDirVec = trViewCamPos.position - m_This.m_cUnit.m_camUnit.transform.position;
				Quaternion quatCamPos = Quaternion.LookRotation( vDirVec);
				m_This.m_cUnit.m_camUnit.transform.rotation = quatCamPos;
			}
			else
			{
				// Without that child, the camera faces the unit's centre dummy instead.
				trViewCamPos = m_Unit.ActCtrl.Dummy_Center.transform;
				if( trViewCamPos != null)
				{
					Vector3 vDirVec = trViewCamPos.position - m_This.m_cUnit.m_camUnit.transform.position;
					Quaternion quatCamPos = Quaternion.LookRotation( vDirVec);
					m_This.m_cUnit.m_camUnit.transform.rotation = quatCamPos;
				}
			}
		}
		m_Unit.gameObject.transform.localScale = new Vector3( fScale, fScale, fScale);
		
		UpdateUI_TypeEffect( (int)Store.m_UnitTbl.grade);
		// The unit widgets stay hidden until 0.1 s before step 3, which is 4.5 s with the unit
		// preset.
		m_This.m_cUnit.m_goParentObj.SetActive(false);
		m_This.m_goHideObj	= m_This.m_cUnit.m_goParentObj;
		
		m_This.m_fShowTime	= m_fStartTime_3;
		m_This.UpdateUI_Effect_Start();
	}

	/// <summary>
	/// Fills an item reward: grade stars, icon, and a name colored by grade.
	/// </summary>
	private static void Set_ItemInfo()
	{
		if( m_This == null)
			return;
			
		m_fStartTime_0		= m_fItemStartTime_0;
		m_fStartTime_1		= m_fItemStartTime_1;
		m_fStartTime_2		= m_fItemStartTime_2;
		m_fStartTime_3		= m_fItemStartTime_3;
		
		// With no item table, the item root is hidden and no effect timeline starts.
		if( Store.m_ItemTbl == null)
		{
			m_This.m_cItem.m_goParentObj.SetActive(false);
			return;
		}
	
		switch( (eGrade)Store.m_ItemTbl.nGrade)
		{
		case eGrade.Normal:
			m_This.m_cItem.m_goGrade[0].SetActive(true);
			m_This.m_cItem.m_goGrade[0].transform.localPosition = new Vector3( 0.0f, m_This.m_cItem.m_goGrade[0].transform.localPosition.y, m_This.m_cItem.m_goGrade[0].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[1].SetActive(false);
			m_This.m_cItem.m_goGrade[2].SetActive(false);
			m_This.m_cItem.m_goGrade[3].SetActive(false);
			m_This.m_cItem.m_goGrade[4].SetActive(false);
			m_This.m_cItem.m_goGrade[5].SetActive(false);
			break;
		case eGrade.Magic:
			m_This.m_cItem.m_goGrade[0].SetActive(true);
			m_This.m_cItem.m_goGrade[0].transform.localPosition = new Vector3( -25.0f, m_This.m_cItem.m_goGrade[0].transform.localPosition.y, m_This.m_cItem.m_goGrade[0].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[1].SetActive(true);
			m_This.m_cItem.m_goGrade[1].transform.localPosition = new Vector3( 25.0f, m_This.m_cItem.m_goGrade[1].transform.localPosition.y, m_This.m_cItem.m_goGrade[1].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[2].SetActive(false);
			m_This.m_cItem.m_goGrade[3].SetActive(false);
			m_This.m_cItem.m_goGrade[4].SetActive(false);
			m_This.m_cItem.m_goGrade[5].SetActive(false);
			break;
		case eGrade.Rare:
			m_This.m_cItem.m_goGrade[0].SetActive(true);
			m_This.m_cItem.m_goGrade[0].transform.localPosition = new Vector3( -50.0f, m_This.m_cItem.m_goGrade[0].transform.localPosition.y, m_This.m_cItem.m_goGrade[0].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[1].SetActive(true);
			m_This.m_cItem.m_goGrade[1].transform.localPosition = new Vector3( 0.0f, m_This.m_cItem.m_goGrade[1].transform.localPosition.y, m_This.m_cItem.m_goGrade[1].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[2].SetActive(true);
			m_This.m_cItem.m_goGrade[2].transform.localPosition = new Vector3( 50.0f, m_This.m_cItem.m_goGrade[2].transform.localPosition.y, m_This.m_cItem.m_goGrade[2].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[3].SetActive(false);
			m_This.m_cItem.m_goGrade[4].SetActive(false);
			m_This.m_cItem.m_goGrade[5].SetActive(false);
			break;
		case eGrade.Master:
			m_This.m_cItem.m_goGrade[0].SetActive(true);
			m_This.m_cItem.m_goGrade[0].transform.localPosition = new Vector3( -25.0f, m_This.m_cItem.m_goGrade[0].transform.localPosition.y, m_This.m_cItem.m_goGrade[0].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[1].SetActive(true);
			m_This.m_cItem.m_goGrade[1].transform.localPosition = new Vector3( 25.0f, m_This.m_cItem.m_goGrade[1].transform.localPosition.y, m_This.m_cItem.m_goGrade[1].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[2].SetActive(true);
			m_This.m_cItem.m_goGrade[2].transform.localPosition = new Vector3( -75.0f, m_This.m_cItem.m_goGrade[2].transform.localPosition.y, m_This.m_cItem.m_goGrade[2].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[3].SetActive(true);
			m_This.m_cItem.m_goGrade[3].transform.localPosition = new Vector3( 75.0f, m_This.m_cItem.m_goGrade[3].transform.localPosition.y, m_This.m_cItem.m_goGrade[3].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[4].SetActive(false);
			m_This.m_cItem.m_goGrade[5].SetActive(false);
			break;
		case eGrade.Unique:
			m_This.m_cItem.m_goGrade[0].SetActive(true);
			m_This.m_cItem.m_goGrade[0].transform.localPosition = new Vector3( -50.0f, m_This.m_cItem.m_goGrade[0].transform.localPosition.y, m_This.m_cItem.m_goGrade[0].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[1].SetActive(true);
			m_This.m_cItem.m_goGrade[1].transform.localPosition = new Vector3( 0.0f, m_This.m_cItem.m_goGrade[1].transform.localPosition.y, m_This.m_cItem.m_goGrade[1].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[2].SetActive(true);
			m_This.m_cItem.m_goGrade[2].transform.localPosition = new Vector3( 50.0f, m_This.m_cItem.m_goGrade[2].transform.localPosition.y, m_This.m_cItem.m_goGrade[2].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[3].SetActive(true);
			m_This.m_cItem.m_goGrade[3].transform.localPosition = new Vector3( 100, m_This.m_cItem.m_goGrade[3].transform.localPosition.y, m_This.m_cItem.m_goGrade[3].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[4].SetActive(true);
			m_This.m_cItem.m_goGrade[4].transform.localPosition = new Vector3( -100.0f, m_This.m_cItem.m_goGrade[4].transform.localPosition.y, m_This.m_cItem.m_goGrade[4].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[5].SetActive(false);
			break;
		case eGrade.Legend:
			m_This.m_cItem.m_goGrade[0].SetActive(true);
			m_This.m_cItem.m_goGrade[0].transform.localPosition = new Vector3( -25.0f, m_This.m_cItem.m_goGrade[0].transform.localPosition.y, m_This.m_cItem.m_goGrade[0].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[1].SetActive(true);
			m_This.m_cItem.m_goGrade[1].transform.localPosition = new Vector3( 25.0f, m_This.m_cItem.m_goGrade[1].transform.localPosition.y, m_This.m_cItem.m_goGrade[1].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[2].SetActive(true);
			m_This.m_cItem.m_goGrade[2].transform.localPosition = new Vector3( -75.0f, m_This.m_cItem.m_goGrade[2].transform.localPosition.y, m_This.m_cItem.m_goGrade[2].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[3].SetActive(true);
			m_This.m_cItem.m_goGrade[3].transform.localPosition = new Vector3( 75.0f, m_This.m_cItem.m_goGrade[3].transform.localPosition.y, m_This.m_cItem.m_goGrade[3].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[4].SetActive(true);
			m_This.m_cItem.m_goGrade[4].transform.localPosition = new Vector3( 125.0f, m_This.m_cItem.m_goGrade[4].transform.localPosition.y, m_This.m_cItem.m_goGrade[4].transform.localPosition.z);
			m_This.m_cItem.m_goGrade[5].SetActive(true);
			m_This.m_cItem.m_goGrade[5].transform.localPosition = new Vector3( -125.0f, m_This.m_cItem.m_goGrade[5].transform.localPosition.y, m_This.m_cItem.m_goGrade[5].transform.localPosition.z);
			break;
		}
		
		// The icon texture is applied through CpTweenCmd with zero delay.
		CpTweenCmd.Texture( m_This.m_cItem.m_utItem.gameObject, "UITexture_Icon_Item", Store.m_ItemTbl.iconResCode, 0.0f, false);
		// Grades 0 to 5 map to the ItemNameColor colors. Any other value leaves the label's color
		// unchanged.
		switch( Store.m_ItemTbl.nGrade)
		{
		case 0:	//Normal
			m_This.m_cItem.m_ulName.color	= ItemNameColor.m_Item_NormalColor;
			break;
		case 1:	//Magic
			m_This.m_cItem.m_ulName.color	= ItemNameColor.m_Item_MagicColor;
			break;
		case 2:	//Rare
			m_This.m_cItem.m_ulName.color	= ItemNameColor.m_Item_RareColor;
			break;
		case 3:	//Master
			m_This.m_cItem.m_ulName.color	= ItemNameColor.m_Item_MasterColor;
			break;
		case 4:	//Unique
			m_This.m_cItem.m_ulName.color	= ItemNameColor.m_Item_UniqueColor;
			break;
		case 5:	//Legend
			m_This.m_cItem.m_ulName.color	= ItemNameColor.m_Item_LegendColor;
			break;
		}
		Utility.SetTextWithFont( m_This.m_cItem.m_ulName, Store.m_ItemTbl.aName[(int)Main.m_eLanguage], true, true);
		
		UpdateUI_TypeEffect( Store.m_ItemTbl.nGrade);
		m_This.m_cItem.m_goParentObj.SetActive(false);
		m_This.m_goHideObj	= m_This.m_cItem.m_goParentObj;
		
		// Items are revealed at the step 2 time, which is 3.4 s with the item preset, earlier than
		// the other types.
		m_This.m_fShowTime	= m_fStartTime_2;
		m_This.UpdateUI_Effect_Start();
	}

	/// <summary>
	/// Copies the four effect names for the current reward type and the given grade row into
	/// m_strEffect_*, and sets the effect position. nGrade must be between 0 and 5 for the table
	/// types.
	/// </summary>
	private static void UpdateUI_TypeEffect( int nGrade)
	{
		if( m_This == null)
			return;
			
		switch( m_RewardType)
		{
		case eRewardType.Card:
			m_strEffect_0		= m_strCardEffect[nGrade,0];
			m_strEffect_1		= m_strCardEffect[nGrade,1];
			m_strEffect_2		= m_strCardEffect[nGrade,2];
			m_strEffect_3		= m_strCardEffect[nGrade,3];
			m_vEffectPos		= m_vCardPos;
			break;
		case eRewardType.Item:
			m_strEffect_0		= m_strItemEffect[nGrade,0];
			m_strEffect_1		= m_strItemEffect[nGrade,1];
			m_strEffect_2		= m_strItemEffect[nGrade,2];
			m_strEffect_3		= m_strItemEffect[nGrade,3];
			m_vEffectPos		= m_vItemPos;
			break;
		case eRewardType.Unit:
			m_strEffect_0		= m_strUnitEffect[nGrade,0];
			m_strEffect_1		= m_strUnitEffect[nGrade,1];
			m_strEffect_2		= m_strUnitEffect[nGrade,2];
			m_strEffect_3		= m_strUnitEffect[nGrade,3];
			m_vEffectPos		= m_vUnitPos;
			break;
		// A re-roll always uses the Rare row of the unit table, whatever grade is passed.
		case eRewardType.ItemReOption:
			m_strEffect_0		= m_strUnitEffect[(int)eGrade.Rare,(int)eRewardEffectStep.Step0];
			m_strEffect_1		= m_strUnitEffect[(int)eGrade.Rare,(int)eRewardEffectStep.Step1];
			m_strEffect_2		= m_strUnitEffect[(int)eGrade.Rare,(int)eRewardEffectStep.Step2];
			m_strEffect_3		= m_strUnitEffect[(int)eGrade.Rare,(int)eRewardEffectStep.Step3];
			m_vEffectPos		= m_vUnitPos;
			break;
		// HeroCoin rewards use the unit effects for the given grade.
		case eRewardType.HeroCoin:
			m_strEffect_0		= m_strUnitEffect[nGrade,0];
			m_strEffect_1		= m_strUnitEffect[nGrade,1];
			m_strEffect_2		= m_strUnitEffect[nGrade,2];
			m_strEffect_3		= m_strUnitEffect[nGrade,3];
			m_vEffectPos		= m_vUnitPos;
			break;
		}
	}

	/// <summary>
	/// Refills the open screen for the stored reward type. A type with no case, such as CNT, does
	/// nothing.
	/// </summary>
	public static void UpdateUI()
	{
		if( m_This == null)
			return;
			
		switch( m_RewardType)
		{
		case eRewardType.Card:
			Set_CardInfo();
			break;
		case eRewardType.Unit:
			Set_UnitInfo();
			break;
		case eRewardType.Item:
			Set_ItemInfo();
			break;
		case eRewardType.ItemReOption:
			Set_ItemReOption();
			break;
		case eRewardType.HeroCoin:
			Set_BuyUnitInfo();
			break;
		}
	}

	/// <summary>
	/// Step 0 spawns the first effect and plays an opening sound chosen by grade. The flag is set
	/// before loading, so a failed load is not retried every frame.
	/// </summary>
	public void UpdateUI_Effect_0()
	{
		m_bEffectPlay[(int)eRewardEffectStep.Step0]= true;
	
		// The anchor is switched off while the effect is attached, then switched back on.
		m_goParentObj[(int)eRewardEffectStep.Step0].SetActive(false);	
		GameObject obj	= ResourceMgr.Instantiate("Effect", m_strEffect_0, eLoadType.AssetBundle);
		if( obj != null)
		{
            UIMgr.ApplyShader(obj);
			obj.transform.parent	= m_goParentObj[(int)eRewardEffectStep.Step0].transform;
			obj.transform.localPosition	= Vector3.zero;
			obj.transform.localScale	= Vector3.one;
			m_goParentObj[(int)eRewardEffectStep.Step0].SetActive(true);
			m_goParentObj[(int)eRewardEffectStep.Step0].transform.localPosition	= m_vEffectPos;
			if( m_RewardType == eRewardType.ItemReOption)
				ChangeLayer(obj.transform, LayerMask.NameToLayer("GUI_TOP"));
			else
				ChangeLayer(obj.transform, LayerMask.NameToLayer("GUI_MID"));
			m_goTemp[(int)eRewardEffectStep.Step0]	= obj;
			
			// The grade comes from the item table when one is set, otherwise from the unit table.
			// With neither, the grade stays CNT and no sound plays.
			eGrade grade = eGrade.CNT;
			if( Store.m_ItemTbl != null)
			{
				grade = (eGrade)Store.m_ItemTbl.nGrade;
			}
			else if( Store.m_UnitTbl != null)
			{
				grade = Store.m_UnitTbl.grade;
			}
			
			switch( grade)
			{
			case eGrade.Normal:
			case eGrade.Magic:
				SoundMgr.PlayUIEffectSound("Gacha_0", 0.0f, 1.0f, -1.0f, eLoadType.AssetBundle);
				break;
			case eGrade.Rare:
			case eGrade.Master:	
				SoundMgr.PlayUIEffectSound("Gacha_1", 0.0f, 1.0f, -1.0f, eLoadType.AssetBundle);
				break;
			case eGrade.Unique:
			case eGrade.Legend:	
				SoundMgr.PlayUIEffectSound("Gacha_2", 0.0f, 1.0f, -1.0f, eLoadType.AssetBundle);
				break;
			}			
		}
	}
	
	/// <summary>
	/// Step 1 disables the skip collider, so skipping is possible only before this step.
	/// </summary>
	public void UpdateUI_Effect_1()
	{
		m_bcSkip.enabled	= false;
		m_bEffectPlay[(int)eRewardEffectStep.Step1]= true;
		
		m_goParentObj[(int)eRewardEffectStep.Step1].SetActive(false);		
		GameObject obj	= ResourceMgr.Instantiate("Effect", m_strEffect_1, eLoadType.AssetBundle);
		if( obj != null)
		{
            UIMgr.ApplyShader(obj);
			obj.transform.parent	= m_goParentObj[(int)eRewardEffectStep.Step1].transform;
			obj.transform.localPosition	= Vector3.zero;
			obj.transform.localScale	= Vector3.one;
			m_goParentObj[(int)eRewardEffectStep.Step1].SetActive(true);
			m_goParentObj[(int)eRewardEffectStep.Step1].transform.localPosition	= m_vEffectPos;
			
			if( m_RewardType == eRewardType.ItemReOption)
				ChangeLayer(obj.transform, LayerMask.NameToLayer("GUI_TOP"));
			else
				ChangeLayer(obj.transform, LayerMask.NameToLayer("GUI_MID"));
		
			m_goTemp[(int)eRewardEffectStep.Step1]	= obj;
		}
	}
	
	/// <summary>
	/// Step 2 uses the same pattern but places its anchor at z -20 instead of the shared effect z.
	/// </summary>
	public void UpdateUI_Effect_2()
	{
		m_bEffectPlay[(int)eRewardEffectStep.Step2]= true;
		
		m_goParentObj[(int)eRewardEffectStep.Step2].SetActive(false);		
		GameObject obj	= ResourceMgr.Instantiate("Effect", m_strEffect_2, eLoadType.AssetBundle);
		if( obj != null)
		{
            UIMgr.ApplyShader(obj);
			obj.transform.parent	= m_goParentObj[(int)eRewardEffectStep.Step2].transform;
			obj.transform.localPosition	= Vector3.zero;
			obj.transform.localScale	= Vector3.one;
			m_goParentObj[(int)eRewardEffectStep.Step2].SetActive(true);
			m_goParentObj[(int)eRewardEffectStep.Step2].transform.localPosition	= new Vector3( m_vEffectPos.x, m_vEffectPos.y, -20.0f);
			
			if( m_RewardType == eRewardType.ItemReOption)
				ChangeLayer(obj.transform, LayerMask.NameToLayer("GUI_TOP"));
			else
				ChangeLayer(obj.transform, LayerMask.NameToLayer("GUI_MID"));
			
			m_This.m_goTemp[(int)eRewardEffectStep.Step2]	= obj;
		}
	}
	
	/// <summary>
	/// Step 3 spawns the last effect and plays the end sound, then always ends the timeline, even
	/// if the effect failed to load.
	/// </summary>
	public void UpdateUI_Effect_3()
	{
		m_bEffectPlay[(int)eRewardEffectStep.Step3]= true;
		m_goParentObj[(int)eRewardEffectStep.Step3].SetActive(false);	
		
		GameObject obj	= ResourceMgr.Instantiate("Effect", m_strEffect_3, eLoadType.AssetBundle);
        UIMgr.ApplyShader(obj);
		if( obj != null)
		{
			obj.transform.parent	= m_goParentObj[(int)eRewardEffectStep.Step3].transform;
			obj.transform.localPosition	= Vector3.zero;
			obj.transform.localScale	= Vector3.one;
			m_goParentObj[(int)eRewardEffectStep.Step3].SetActive(true);
			m_goParentObj[(int)eRewardEffectStep.Step3].transform.localPosition	= m_vEffectPos;
			
			// For a re-roll, the step 3 anchor is switched off right after setup, so its effect is
			// not shown.
			if( m_RewardType == eRewardType.ItemReOption)
			{
				ChangeLayer(obj.transform, LayerMask.NameToLayer("GUI_TOP"));
				m_goParentObj[(int)eRewardEffectStep.Step3].SetActive(false);	
			}
			else
				ChangeLayer(obj.transform, LayerMask.NameToLayer("GUI_MID"));
		
			m_goTemp[(int)eRewardEffectStep.Step3]	= obj;
			SoundMgr.PlayUIEffectSound("Gacha_End", 0.0f, 1.0f, -1.0f, eLoadType.AssetBundle);
		}
		UpdateUI_Effect_End();
	}
	
	/// <summary>
	/// Jumps the running timeline to the step 1 time. It returns false when every step has already
	/// played or when step 0 has not spawned yet, and true after skipping.
	/// </summary>
	public static bool UpdateUi_Effect_Skip()
	{
		if( m_This == null)
			return false;
			
		if( m_This.m_bEffectPlay[(int)eRewardEffectStep.Step0] && m_This.m_bEffectPlay[(int)eRewardEffectStep.Step1] && 
			m_This.m_bEffectPlay[(int)eRewardEffectStep.Step2] && m_This.m_bEffectPlay[(int)eRewardEffectStep.Step3])
			return false;
			
		if( m_This.m_goTemp[(int)eRewardEffectStep.Step0] == null)
			return false;
		
		// Only step 0 stays marked as played, so steps 1 to 3 can fire again from the new time.
		for( int i=0; i<m_This.m_bEffectPlay.Length; ++i)
		{
			if( i == 0)
				m_This.m_bEffectPlay[i]	= true;
			else
				m_This.m_bEffectPlay[i]	= false;
		}
		
		if( m_This.m_goTemp[(int)eRewardEffectStep.Step0])
		{
			GameObject.Destroy( m_This.m_goTemp[(int)eRewardEffectStep.Step0]);
			m_This.m_goTemp[(int)eRewardEffectStep.Step0]	= null;
		}
		// Moving both timers to the step 1 time makes the next Update start step 1, and step 2 as
		// well when it shares that time. For a card, both fire at once and step 3 follows 0.5 s
		// later, while the reveal moves to 0.4 s after the skip.
		m_This.m_fAccumTime		= m_fStartTime_1;
		m_This.m_fActionStart	= m_fStartTime_1;
		SoundMgr.StopEffectSound();
		return true;
	}

	/// <summary>
	/// Clears the step flags and effect references without destroying anything, then restarts both
	/// timers and enables the skip collider. Every Set_* method calls this last, after setting
	/// m_fShowTime and m_goHideObj.
	/// </summary>
	public void UpdateUI_Effect_Start()
	{
		for( int i=0; i<(int)eRewardEffectStep.CNT; ++i)
			m_goTemp[i]	= null;
		
		for( int i=0; i<m_bEffectPlay.Length; ++i)
			m_bEffectPlay[i]	= false;
		
		m_fAccumTime	= 0.0f;
		m_fActionStart	= 0.0f;
		m_bStart		= true;
		m_bAction		= true;
		m_bHideShow		= true;
		
		m_bcSkip.enabled	= true;
	}

	/// <summary>
	/// Stops the step timeline and marks every step as played, so that UpdateUi_Effect_Skip returns
	/// false. Enables closing. The action timer keeps running.
	/// </summary>
	public void UpdateUI_Effect_End()
	{
		CpDebug.Log("UpdateUI_Effect_End");
		m_bStart		= false;
		m_fAccumTime	= 0.0f;

		for( int i=0; i<m_bEffectPlay.Length; ++i)
			m_bEffectPlay[i]	= true;
		
		m_bcClose.enabled	= true;
	}

	/// <summary>
	/// Update runs two timers. m_fActionStart drives the widget reveal and the unit animation, and
	/// m_fAccumTime drives the effect steps.
	/// </summary>
	private bool	m_bAction		= false;
	private float	m_fActionStart	= 0.0f;
	private float	m_fShowTime		= 0.0f;
	private bool	m_bHideShow		= false;
	private bool	m_bStart		= false;
	private float	m_fAccumTime		= 0.0f;
	/// <summary>
	/// Several steps whose times have passed can fire in the same frame. The checks run in step
	/// order, and step 3 ends the step timeline.
	/// </summary>
	private void Update()
	{
		if( m_bAction)
		{
			m_fActionStart	+= Time.deltaTime;
			
			// m_bHideShow makes the reveal happen once, 0.1 s before m_fShowTime.
			if( m_fActionStart >= ( m_fShowTime - 0.1f) && m_bHideShow)
			{
				m_bHideShow		= false;	
				m_goHideObj.SetActive(true);		
			}
			
			if( m_fActionStart >= m_fActionDelay)
			{
				m_bAction		= false;
				if( m_Unit != null && m_Unit.ActCtrl != null)
					m_Unit.ActCtrl.Action(eAniType.Attack);
			}
		}
		
		if( !m_bStart)
			return;
		
		m_fAccumTime += Time.deltaTime;
		if( m_fAccumTime >= m_fStartTime_0 && !m_bEffectPlay[(int)eRewardEffectStep.Step0])
			UpdateUI_Effect_0();
		if( m_fAccumTime >= m_fStartTime_1 && !m_bEffectPlay[(int)eRewardEffectStep.Step1])
		   UpdateUI_Effect_1();
		if( m_fAccumTime >= m_fStartTime_2 && !m_bEffectPlay[(int)eRewardEffectStep.Step2])
			UpdateUI_Effect_2();
		if( m_fAccumTime >= m_fStartTime_3 && !m_bEffectPlay[(int)eRewardEffectStep.Step3])
			UpdateUI_Effect_3();
	}

	/// <summary>
	/// Destroys any spawned effects still referenced when the screen is disabled or destroyed.
	/// </summary>
	public void OnDisable()
	{
		for( int i=0; i<(int)eRewardEffectStep.CNT; ++i)
		{
			if( m_goTemp[i] == null)
				continue;
				
			GameObject.Destroy( m_goTemp[i]);
			m_goTemp[i]	= null;
		}
	}

	private void OnEnable()
	{}
	
	/// <summary>
	/// Sets the layer on trans and every descendant. Unity does not pass a layer down to children
	/// on its own.
	/// </summary>
	public static void ChangeLayer(Transform trans, int layer)  
	{  
		trans.gameObject.layer = layer;
		for(int i = 0; i < trans.childCount; i++)  
		{  
			Transform child = trans.GetChild(i);
			child.gameObject.layer = layer;  
			ChangeLayer(child, layer);
		}  
	}

	/// <summary>
	/// Fills the three grade-by-step tables from the name fields. It runs on every Show, so the
	/// tables always hold the current field values.
	/// </summary>
	private static void Init_EffetName()
	{
		m_strItemEffect[0,(int)eRewardEffectStep.Step0]	= m_strItem_0_0;
		m_strItemEffect[0,(int)eRewardEffectStep.Step1]	= m_strItem_0_1;
		m_strItemEffect[0,(int)eRewardEffectStep.Step2]	= m_strItem_0_2;
		m_strItemEffect[0,(int)eRewardEffectStep.Step3]	= m_strItem_0_3;
		m_strItemEffect[1,(int)eRewardEffectStep.Step0]	= m_strItem_1_0;
		m_strItemEffect[1,(int)eRewardEffectStep.Step1]	= m_strItem_1_1;
		m_strItemEffect[1,(int)eRewardEffectStep.Step2]	= m_strItem_1_2;
		m_strItemEffect[1,(int)eRewardEffectStep.Step3]	= m_strItem_1_3;
		m_strItemEffect[2,(int)eRewardEffectStep.Step0]	= m_strItem_2_0;
		m_strItemEffect[2,(int)eRewardEffectStep.Step1]	= m_strItem_2_1;
		m_strItemEffect[2,(int)eRewardEffectStep.Step2]	= m_strItem_2_2;
		m_strItemEffect[2,(int)eRewardEffectStep.Step3]	= m_strItem_2_3;
		m_strItemEffect[3,(int)eRewardEffectStep.Step0]	= m_strItem_3_0;
		m_strItemEffect[3,(int)eRewardEffectStep.Step1]	= m_strItem_3_1;
		m_strItemEffect[3,(int)eRewardEffectStep.Step2]	= m_strItem_3_2;
		m_strItemEffect[3,(int)eRewardEffectStep.Step3]	= m_strItem_3_3;
		m_strItemEffect[4,(int)eRewardEffectStep.Step0]	= m_strItem_4_0;
		m_strItemEffect[4,(int)eRewardEffectStep.Step1]	= m_strItem_4_1;
		m_strItemEffect[4,(int)eRewardEffectStep.Step2]	= m_strItem_4_2;
		m_strItemEffect[4,(int)eRewardEffectStep.Step3]	= m_strItem_4_3;
		m_strItemEffect[5,(int)eRewardEffectStep.Step0]	= m_strItem_5_0;
		m_strItemEffect[5,(int)eRewardEffectStep.Step1]	= m_strItem_5_1;
		m_strItemEffect[5,(int)eRewardEffectStep.Step2]	= m_strItem_5_2;
		m_strItemEffect[5,(int)eRewardEffectStep.Step3]	= m_strItem_5_3;

		m_strCardEffect[0,(int)eRewardEffectStep.Step0]	= m_strCard_0_0;
		m_strCardEffect[0,(int)eRewardEffectStep.Step1]	= m_strCard_0_1;
		m_strCardEffect[0,(int)eRewardEffectStep.Step2]	= m_strCard_0_2;
		m_strCardEffect[0,(int)eRewardEffectStep.Step3]	= m_strCard_0_3;
		m_strCardEffect[1,(int)eRewardEffectStep.Step0]	= m_strCard_1_0;
		m_strCardEffect[1,(int)eRewardEffectStep.Step1]	= m_strCard_1_1;
		m_strCardEffect[1,(int)eRewardEffectStep.Step2]	= m_strCard_1_2;
		m_strCardEffect[1,(int)eRewardEffectStep.Step3]	= m_strCard_1_3;
		m_strCardEffect[2,(int)eRewardEffectStep.Step0]	= m_strCard_2_0;
		m_strCardEffect[2,(int)eRewardEffectStep.Step1]	= m_strCard_2_1;
		m_strCardEffect[2,(int)eRewardEffectStep.Step2]	= m_strCard_2_2;
		m_strCardEffect[2,(int)eRewardEffectStep.Step3]	= m_strCard_2_3;
		m_strCardEffect[3,(int)eRewardEffectStep.Step0]	= m_strCard_3_0;
		m_strCardEffect[3,(int)eRewardEffectStep.Step1]	= m_strCard_3_1;
		m_strCardEffect[3,(int)eRewardEffectStep.Step2]	= m_strCard_3_2;
		m_strCardEffect[3,(int)eRewardEffectStep.Step3]	= m_strCard_3_3;
		m_strCardEffect[4,(int)eRewardEffectStep.Step0]	= m_strCard_4_0;
		m_strCardEffect[4,(int)eRewardEffectStep.Step1]	= m_strCard_4_1;
		m_strCardEffect[4,(int)eRewardEffectStep.Step2]	= m_strCard_4_2;
		m_strCardEffect[4,(int)eRewardEffectStep.Step3]	= m_strCard_4_3;
		m_strCardEffect[5,(int)eRewardEffectStep.Step0]	= m_strCard_5_0;
		m_strCardEffect[5,(int)eRewardEffectStep.Step1]	= m_strCard_5_1;
		m_strCardEffect[5,(int)eRewardEffectStep.Step2]	= m_strCard_5_2;
		m_strCardEffect[5,(int)eRewardEffectStep.Step3]	= m_strCard_5_3;

		m_strUnitEffect[0,(int)eRewardEffectStep.Step0]	= m_strUnit_0_0;
		m_strUnitEffect[0,(int)eRewardEffectStep.Step1]	= m_strUnit_0_1;
		m_strUnitEffect[0,(int)eRewardEffectStep.Step2]	= m_strUnit_0_2;
		m_strUnitEffect[0,(int)eRewardEffectStep.Step3]	= m_strUnit_0_3;
		m_strUnitEffect[1,(int)eRewardEffectStep.Step0]	= m_strUnit_1_0;
		m_strUnitEffect[1,(int)eRewardEffectStep.Step1]	= m_strUnit_1_1;
		m_strUnitEffect[1,(int)eRewardEffectStep.Step2]	= m_strUnit_1_2;
		m_strUnitEffect[1,(int)eRewardEffectStep.Step3]	= m_strUnit_1_3;
		m_strUnitEffect[2,(int)eRewardEffectStep.Step0]	= m_strUnit_2_0;
		m_strUnitEffect[2,(int)eRewardEffectStep.Step1]	= m_strUnit_2_1;
		m_strUnitEffect[2,(int)eRewardEffectStep.Step2]	= m_strUnit_2_2;
		m_strUnitEffect[2,(int)eRewardEffectStep.Step3]	= m_strUnit_2_3;
		m_strUnitEffect[3,(int)eRewardEffectStep.Step0]	= m_strUnit_3_0;
		m_strUnitEffect[3,(int)eRewardEffectStep.Step1]	= m_strUnit_3_1;
		m_strUnitEffect[3,(int)eRewardEffectStep.Step2]	= m_strUnit_3_2;
		m_strUnitEffect[3,(int)eRewardEffectStep.Step3]	= m_strUnit_3_3;
		m_strUnitEffect[4,(int)eRewardEffectStep.Step0]	= m_strUnit_4_0;
		m_strUnitEffect[4,(int)eRewardEffectStep.Step1]	= m_strUnit_4_1;
		m_strUnitEffect[4,(int)eRewardEffectStep.Step2]	= m_strUnit_4_2;
		m_strUnitEffect[4,(int)eRewardEffectStep.Step3]	= m_strUnit_4_3;
		m_strUnitEffect[5,(int)eRewardEffectStep.Step0]	= m_strUnit_5_0;
		m_strUnitEffect[5,(int)eRewardEffectStep.Step1]	= m_strUnit_5_1;
		m_strUnitEffect[5,(int)eRewardEffectStep.Step2]	= m_strUnit_5_2;
		m_strUnitEffect[5,(int)eRewardEffectStep.Step3]	= m_strUnit_5_3;
	}

	/// <summary>
	/// Registers a screen to be hidden while the next reward shows. Duplicate entries repeat the
	/// hide and restore calls.
	/// </summary>
	public static void addBackUIList(BackUIType uiType)
	{
		m_backUIList.Add(uiType);
	}

	/// <summary>
	/// When hiding, only Chatting is affected and the list is kept. When restoring, Chatting is
	/// shown again and UnitProfile is reopened with argument 1, then the list is cleared, so each
	/// registration covers one reward screen.
	/// </summary>
	private static void BackUIShow(bool bShow)
	{
		for( int i=0; i<m_backUIList.Count; ++i)
		{
			if( m_backUIList[i] == BackUIType.Chatting)
				Chatting.Show( bShow);
			
			if( m_backUIList[i] == BackUIType.UnitProfile && bShow)
				UIMgr.Show(eUI.UnitProfile, 1 );
		}
		
		if( bShow)
			m_backUIList.Clear();
	}

}
