/*
 * Shows one shared popup that lists every inventory entry whose table code matches a chosen base
 * item. Show creates the prefab on first use and keeps it in the static m_This. SetItemList then
 * fills the shared static m_ItemList with positions in User.Item, and UpdateUI drives CpUIList,
 * which calls UpdateUI_Slot_Item once per slot. Show registers that callback before calling
 * UpdateUI, so the list already has a handler when it first refreshes.
 */
using UnityEngine;
using System.Collections.Generic;

public class CpUI_TooltipItemSelect : MonoBehaviour
{
    public UILabel m_ulTitleName;
    public CpUIList m_CpUIList;
    /// <summary>
    /// Fixed pool of slot widgets addressed by the list's slot index; a callback whose slot index
    /// falls outside this array is logged and ignored.
    /// </summary>
    public CpUI_ItemSlot[] m_aItem = new CpUI_ItemSlot[40];

	public static CpUI_TooltipItemSelect m_This = null;
	public static CItem m_BaseItem = null;

	/// <summary>
	/// Holds positions in User.Item rather than the items themselves, so each slot reads User.Item
	/// again when it is drawn.
	/// </summary>
	public static List<int> m_ItemList = new List<int>();
	//=============================================================================================
	public static CpUI_TooltipItemSelect Show( bool bShow, CItem item = null, bool bDestroyImmediately = false )
	{
		// Hiding deactivates the panel and resets the shared state; execution then goes on to the
		// null-item check below.
		if( bShow == false )
		{
			if( m_This == null ) return null;
			m_This.gameObject.SetActive( false );
			m_ItemList.Clear();
			m_BaseItem = null;
		}
		if(item == null)
		{
			CpDebug.Log( "Base Item is Empty - Call by Dc" );
			return null;
		}

		//-----------------------------------------------------------------------------
		if( m_This == null ) {
			// Runs only while no instance exists: the prefab is parented under the normal UI root
			// with unit scale and placed at z -30.
			GameObject goRes = ResourceMgr.Instantiate( "UI", "Tooltip_Item_Select", eLoadType.AssetBundle );
			goRes.transform.parent = UIMgr.UINormal.transform;
			goRes.transform.localPosition = new Vector3( 0f, 0f, -30f );
			goRes.transform.localScale = Vector3.one;
			
			m_This = goRes.GetComponent< CpUI_TooltipItemSelect >();

			if( m_This == null ) {
				CpDebug.Log( "CpUI_InvenItem 없음 Prefabs/UI/Inven_Item" );
				return null;
			}

			UIMgr.AdjustUISize( goRes );
		}
		//-----------------------------------------------------------------------------
		m_BaseItem = item;
		m_This.SetItemList(m_BaseItem);
		m_This.gameObject.SetActive( true );
		
		m_This.m_CpUIList.onUpdateList = new CpUIList.OnUpdateList( m_This.UpdateUI_Slot_Item );
		
		//-----------------------------------------------------------------------------
		m_This.UpdateUI_KW();
		m_This.UpdateUI();

		return m_This;
	}

    // 선택 가능한 아이템 List 적용
	public void SetItemList(CItem baseItem)
	{
		if(baseItem == null)
		{
            CpDebug.Log("Base Item is Empty");
            return;
		}

		if(m_ItemList != null)
			m_ItemList.Clear();

		// Matches on m_Tbl.code, so three stacks of the base item's code at positions 2, 7 and 15
		// give m_ItemList = [2, 7, 15].
		for(int i = 0; i < User.Item.Count; i++)
		{
			if( User.Item[ i ] == null || User.Item[ i ].m_Tbl == null ) continue;

			if(User.Item[ i ].m_Tbl.code == baseItem.m_Tbl.code)
			{
				CpDebug.Log( i.ToString( "D2" ) + " : " + User.Item[ i ].m_Data.Serial );
				m_ItemList.Add( i );
			}
		}
	}

    public void UpdateUI_KW()
    {
    }

    public void UpdateUI()
    {
		m_CpUIList.Reposition();
		m_CpUIList.UpdateListAll();
    }

	public void UpdateUI_Slot_Item( int nListIdx, int nDataIdx )
	{
        CpDebug.Log("Test");
        if(nListIdx < 0 || nListIdx >= m_aItem.Length)
        {
            CpDebug.Log(nListIdx);
            return;
        }
			
        // A data index past the end of m_ItemList means the list has more slots than matches, and
        // those extra slots are hidden.
        if(nDataIdx < 0 || m_ItemList.Count <= nDataIdx)
        {
            m_aItem[ nListIdx ].gameObject.SetActive( false );
			return;
		}

		// Basic
        CpDebug.Log(m_ItemList.Count.ToString("D2") + ":" + nDataIdx.ToString("D2"));
        CpDebug.Log(m_ItemList[nDataIdx]);
        int nIdx			= m_ItemList[ nDataIdx ];
		m_aItem[ nListIdx ].gameObject.SetActive( true );

		// An invalid entry keeps its slot visible but shows only the empty frame background.
		if( User.Item[ nIdx ].IsValid() == false )
		{
			// SetToEmpty
            CpDebug.Log("isValid");
            m_aItem[ nListIdx ].m_Icon.gameObject.SetActive( false );
			m_aItem[ nListIdx ].m_Select.gameObject.SetActive( false );
			m_aItem[ nListIdx ].m_Count.gameObject.SetActive( false );
			m_aItem[ nListIdx ].m_Mask.gameObject.SetActive( false );
			m_aItem[ nListIdx ].m_Upgrade.gameObject.SetActive( false );
			
			m_aItem[ nListIdx ].m_Bg.spriteName = "Frame_RN_ItemEmpty";
			m_aItem[ nListIdx ].m_Bg.gameObject.SetActive( true );
			return;
		}

		//-----------------------------------
        m_aItem[nListIdx].m_Icon.gameObject.SetActive(true);
        m_aItem[nListIdx].m_Count.gameObject.SetActive(true);
        m_aItem[nListIdx].m_Upgrade.gameObject.SetActive(true);
		// SetToDisplay
        CpDebug.Log(User.Item[nIdx].m_Data.Serial);
        m_aItem[ nListIdx ].UpdateData( User.Item[ nIdx ] );
		//-----------------------------------
	}    
}
