/*
 * Forwards its three arguments unchanged to CpUI_Connecting.Show, with a default limit of 10.
 */
using UnityEngine;
using NETWORK.Protocol;

public class Connecting {
	
	public static void Show( bool bShow, float fLimit = 10.0f, bool bDestroyImmediately = false )
	{
		CpUI_Connecting.Show( bShow, fLimit, bDestroyImmediately );
	}
}
