/*
 * Caches icon textures by code. Each texture is loaded from a named asset bundle through
 * ResourceMgr or, when no bundle name is given, from Resources.
 */
using System.Collections.Generic;
using UnityEngine;

public class IconResMgr
{
	//--------------------------------------------------------------------------
	private static Dictionary< string, Texture2D > m_mapData = new Dictionary< string, Texture2D >();

	//--------------------------------------------------------------------------
	public static Texture2D GetData( string bundleName, string Code )
	{
		Texture2D Data;
		// The key is the code alone, so the same code asked for from two bundles returns whichever
		// loaded first. Failed loads are not cached and are retried.
		if( !m_mapData.TryGetValue( Code, out Data ) )
		{
			if( !string.IsNullOrEmpty( bundleName ) )
				Data = ( ResourceMgr.LoadResource( Code, bundleName, typeof( Texture2D ) ) as Texture2D );
			else
				Data = ( Resources.Load( Code ) as Texture2D );

			if( Data != null )
			{
				m_mapData.Add( Code, Data );
			}
		}

		return Data;
	}

	public static void ClearAll()
	{
		m_mapData.Clear();
	}
}
