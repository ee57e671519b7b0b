/*
 * Shows one package-offer popup built from the store and package tables, and later closes it while
 * reporting package progress to the server. Show(true) looks up the store row by index and then
 * its package row. It rejects the offer when the player's goal flag or level rules it out, then
 * instantiates the prefab and fills either a two-button layout or a three-product layout.
 * Show(false) first raises a confirmation box, and it closes only on a call made while a message
 * box is shown. The static m_This is the one live instance; Update also tears it down when the UI
 * state moves on.
 */
using UnityEngine;

public class CpUI_Package : MonoBehaviour 
{
	public UITexture			m_utBg;
	public UITexture			m_utBg2;
	public UITexture			m_utProduct0;
	public UITexture			m_utProduct1;
	public UITexture			m_utProduct2;
	public UILabel				m_ulBuy;
	public UILabel				m_ulCancel;

	public GameObject			m_goTwoButton;
	public GameObject			m_goThreeButton;
	
	public UILabel				m_ulCost0;
	public UILabel				m_ulCost1;
	public UILabel				m_ulCost2;

	public UILabel				m_ulTitle0;
	public UILabel				m_ulTitle1;
	public UILabel				m_ulTitle2;
	
	public UILabel				m_ulMsg0;
	public UILabel				m_ulMsg1;
	public UILabel				m_ulMsg2;

	/// <summary>
	/// The single live popup; null means nothing is shown, which is all IsShow tests.
	/// </summary>
	private static CpUI_Package m_This = null;

	public static bool IsShow()
	{
		if( m_This == null )
			return false;

		return true;
	}

	/// <summary>
	/// nIdx is the store table index and is ignored while a popup already exists, so a repeated
	/// call returns the first offer unchanged. A null result means the offer was rejected or the
	/// popup was closed.
	/// </summary>
	public static CpUI_Package Show( bool bShow, int nIdx = 0 )
	{
		if( bShow )
		{
			if( m_This != null )
 			{
				return m_This;
 			}	
			
			// Store.m_StoreData stays assigned even when a later check rejects the offer.
			Store.m_StoreData = StoreTbl.GetData( nIdx );
			if(Store.m_StoreData == null)
			{
				CpDebug.Log("Not - Store Data");
				m_This = null;
				return m_This;
			}

			// Only this store code sets the one-chance flag, and nothing here clears it.
			if (Store.m_StoreData.Code == "PaStore01")
				Package.m_bOneChance = true;

			// The package row is keyed by the store row's GachaCode, not by nIdx.
			Package.m_PackageData = PackageTbl.GetData(Store.m_StoreData.GachaCode);
			if(Package.m_PackageData == null)
			{
				CpDebug.Log("Not - Package Data");
				m_This = null;
				return m_This;
			}
			
			// Check - Conditions
			switch(Package.m_PackageData.Type)
			{
			// Slots 0, 1 and 2 of aStorePackage belong to Start, FristLevelUp and Special; a
			// byGoal of 1 in the matching slot blocks the offer. The level must lie inside
			// [nLvMin, nLvMax], both ends included: with bounds 5 and 10, level 11 is rejected and
			// level 10 passes.
			case eStorePackage.Start :
				if(User.data.aStorePackage[0].byGoal == 1 || Package.m_PackageData.nLvMin > User.data.byLevel || Package.m_PackageData.nLvMax < User.data.byLevel )
				{
					m_This = null;
					return m_This;
				}
				break;
				
			case eStorePackage.FristLevelUp :
				if(User.data.aStorePackage[1].byGoal == 1 || Package.m_PackageData.nLvMin > User.data.byLevel || Package.m_PackageData.nLvMax < User.data.byLevel )
				{
					m_This = null;
					return m_This;
				}	
				break;
			// Special checks only its goal flag, with no level bounds.
			case eStorePackage.Special:
				if(User.data.aStorePackage[2].byGoal == 1 )
				{
					m_This = null;
					return m_This;
				}
				break;
			default :
				break;
			}
			
			// The banner texture name is the package image plus a language suffix, and any
			// language not listed falls back to the English one.
			string szImage		= string.Empty;
			switch(Main.m_eLanguage)
			{
			case eLanguage.KR :
				{
					szImage = Package.m_PackageData.szImage + "_KR";
				} break;
				
			case eLanguage.EN :
				{
					szImage = Package.m_PackageData.szImage + "_EN";
				} break;

			case eLanguage.TW :
				{
					szImage = Package.m_PackageData.szImage + "_TW";
				} break;

			case eLanguage.CH:
				{
					szImage = Package.m_PackageData.szImage + "_CH";
				} break;

			case eLanguage.JP: 
				{
					szImage = Package.m_PackageData.szImage + "_JP";
				} break;

			case eLanguage.TH:
				{
					szImage = Package.m_PackageData.szImage + "_TH";
				
				} break;
			case eLanguage.ID:
				{
					szImage = Package.m_PackageData.szImage + "_ID";

				} break;
			case eLanguage.DE:
				{
					szImage = Package.m_PackageData.szImage + "_DE";

				} break;
			case eLanguage.ES:
				{
					szImage = Package.m_PackageData.szImage + "_ES";

				} break;
			case eLanguage.FR:
				{
					szImage = Package.m_PackageData.szImage + "_FR";

				} break;
			case eLanguage.IT:
				{
					szImage = Package.m_PackageData.szImage + "_IT";

				} break;
			case eLanguage.PT:
				{
					szImage = Package.m_PackageData.szImage + "_PT";

				} break;
			case eLanguage.VI:
				{
					szImage = Package.m_PackageData.szImage + "_VI";
					
				} break;
				
			default :
				{
					szImage = Package.m_PackageData.szImage + "_EN";
				} break;
			}
			
			GameObject SelObj	= ResourceMgr.Instantiate( "UI", "Package", eLoadType.AssetBundle );
			SelObj.transform.parent 			= UIMgr.UINormal.transform;
			SelObj.transform.localScale			= Vector3.one;
			SelObj.transform.localPosition		= new Vector3( 0f, 0f, -150f );
			
			
			m_This = SelObj.GetComponent< CpUI_Package >();
			// The Special layout shows three products: the selected store row plus the fixed rows
			// PaStore10 and PaStore11.
			if( Package.m_PackageData.Type == eStorePackage.Special)
			{
				m_This.m_goTwoButton.SetActive( false );
				m_This.m_goThreeButton.SetActive( true );

				CStoreData  Store2 = StoreTbl.GetData ("PaStore10");
				CStoreData  Store3 = StoreTbl.GetData ("PaStore11");

				System.Text.StringBuilder      FirstCost	    = new System.Text.StringBuilder();
				System.Text.StringBuilder      SecondCost   = new System.Text.StringBuilder();
				System.Text.StringBuilder      ThreeCost    = new System.Text.StringBuilder();

				// "n0" prints the cost with group separators and no decimals, so 12000 becomes
				// "12,000" in an English culture.
				FirstCost.AppendFormat("{0}", Store.m_StoreData.fCost.ToString("n0"));
				SecondCost.AppendFormat("{0}", Store2.fCost.ToString("n0"));
				ThreeCost.AppendFormat("{0}", Store3.fCost.ToString("n0"));

				Utility.SetTextWithFont (m_This.m_ulCost0, FirstCost.ToString(), true,true);
				Utility.SetTextWithFont (m_This.m_ulCost1, SecondCost.ToString(), true,true);
				Utility.SetTextWithFont (m_This.m_ulCost2, ThreeCost.ToString(), true,true);

				// Desc and Name are indexed by the integer value of the language enum, so their
				// order must match the enum.
				Utility.SetTextWithFont( m_This.m_ulMsg0, Store.m_StoreData.Desc[ (int)Main.m_eLanguage ], true, true );
				Utility.SetTextWithFont( m_This.m_ulMsg1, Store2.Desc[ (int)Main.m_eLanguage ], true, true );
				Utility.SetTextWithFont( m_This.m_ulMsg2, Store3.Desc[ (int)Main.m_eLanguage ], true, true );
				
				Utility.SetTextWithFont (m_This.m_ulTitle0, Store.m_StoreData.Name[ (int)Main.m_eLanguage ], true, true );
				Utility.SetTextWithFont (m_This.m_ulTitle1, Store2.Name[ (int)Main.m_eLanguage ], true, true );
				Utility.SetTextWithFont (m_This.m_ulTitle2, Store3.Name[ (int)Main.m_eLanguage ], true, true );

				// In this layout the localized banner goes onto m_utBg2, while m_utBg is only
				// rescaled.
				CpTweenCmd.Texture( m_This.m_utBg2.gameObject, "UITexture_Icon_Store", szImage, 0.0f, false, eShader.Alpha );
				
				m_This.m_utBg.transform.localScale = new Vector3( 1146f, 582f, 1f );
				
				CpTweenCmd.Texture( m_This.m_utProduct0.gameObject, "UITexture_Icon_Store", Store.m_StoreData.IconCode, 0.0f
				                   , false, eShader.Alpha );
				CpTweenCmd.Texture( m_This.m_utProduct1.gameObject, "UITexture_Icon_Store", Store2.IconCode, 0.0f
				                   , false, eShader.Alpha );
				CpTweenCmd.Texture( m_This.m_utProduct2.gameObject, "UITexture_Icon_Store", Store3.IconCode, 0.0f
				                   , false, eShader.Alpha );
			}
			else
			{
				m_This.m_goThreeButton.SetActive( false );
				m_This.m_goTwoButton.SetActive( true );

				CpTweenCmd.Texture( m_This.m_utBg.gameObject, "UITexture_Icon_Store", szImage, 0.0f, false, eShader.Alpha );
				m_This.m_utBg.transform.localScale = new Vector3( 1146f, 582f, 1f );
				
				Utility.SetTextWithFont( m_This.m_ulBuy, KW.Get( "SRT_INSTANTBUY" ), true, true );
				Utility.SetTextWithFont( m_This.m_ulCancel, KW.Get( "STR_CANCLE" ), true, true );
			}
			
			
			return m_This;
		}
		else
 		{
			if( m_This == null )
				return m_This;

			// The first close call only opens a confirmation box whose buttons issue ClosePackage
			// or CloseMsgBox, and it leaves the popup alive. Unknown package types get a different
			// message key.
			if( !MsgBox.bShow )
			{
				switch(Package.m_PackageData.Type)
				{
				case eStorePackage.Start :
					MsgBox.Open( eMsgBoxType.TwoButton, KW.Get("STR_MSG_PACKAGE02"), KW.Get("HT_OPTION_9_12"), eCmd.ClosePackage,
				            eCmd.CloseMsgBox );	
					break;
				case eStorePackage.FristLevelUp :
					MsgBox.Open( eMsgBoxType.TwoButton, KW.Get("STR_MSG_PACKAGE02"), KW.Get("HT_OPTION_9_12"), eCmd.ClosePackage,
				            eCmd.CloseMsgBox );
					break;
				case eStorePackage.Special :
					MsgBox.Open( eMsgBoxType.TwoButton, KW.Get("STR_MSG_PACKAGE02"), KW.Get("HT_OPTION_9_12"), eCmd.ClosePackage,
				            eCmd.CloseMsgBox );
					break;
				default :
					MsgBox.Open (eMsgBoxType.TwoButton, KW.Get("STR_MSG_PACKAGE01"), KW.Get("HT_OPTION_9_12"), eCmd.ClosePackage,
				            eCmd.CloseMsgBox);
					break;
				}

				return m_This;
			}
			
			// Copies goal and state for all three slots into request 153 on the user channel
			// before the popup is destroyed.
			NETWORK.Protocol.UPDATE_STORE_PACKAGE_REQ_C_TO_S req = new NETWORK.Protocol.UPDATE_STORE_PACKAGE_REQ_C_TO_S( true );
			
			for(int i = 0; i < 3; ++i)
			{
			req.aPackage[i].byGoal = User.data.aStorePackage[i].byGoal;
			req.aPackage[i].byState = User.data.aStorePackage[i].byState;
			}
			
			NETWORK.Net.Send( NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, 153, req );

			GameObject.Destroy( m_This.gameObject );
			
			// Clearing the package row together with m_This lets the next Show(true) start a fresh
			// lookup.
			Package.m_PackageData = null;
			m_This = null;
			return m_This;
		}
	}
	
	/// <summary>
	/// Runs every frame on the popup. It removes the popup without sending the server request that
	/// Show(false) sends.
	/// </summary>
	public void Update()
	{
		if( m_This != null )
  		{
			//Logout , 로비나 월드에서도 다른 UI 안띄웠는데 아래로 내려간것.
			if( UIMgr.CurUIState != eUI.Lobby && UIMgr.CurUIState != eUI.World && UIMgr.CurUIState != eUI.Store && m_This.gameObject.activeSelf )
			{
				if(Store.m_StoreData != null)
					Package.m_PackageQueue.Enqueue(Store.m_StoreData.nIdx);
				GameObject.Destroy( m_This.gameObject );		
				Package.m_PackageData = null;
				m_This = null;
			}
			else if (UIMgr.CurUIState == eUI.Store && Package.m_PackageData.Type != eStorePackage.Special)
			{
				if(Store.m_StoreData != null)	
					Package.m_PackageQueue.Enqueue(Store.m_StoreData.nIdx);
				GameObject.Destroy( m_This.gameObject );		
				Package.m_PackageData = null;
				m_This = null;
				Package.m_fDelay = 3f;
			}
		}
	}
}
