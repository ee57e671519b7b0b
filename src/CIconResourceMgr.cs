/*
 * Cuts square icons out of one atlas texture. The constructor keeps the atlas, and
 * CreateIconTexture maps an index to a grid cell and copies that cell's pixels into a new texture.
 */
using UnityEngine;



public class CIconResourceMgr
{
	public const int ICON_SIZE = 128;
	public const int BASE_TEXTURE_SIZE = 1024;
	public const int ICON_CNT = BASE_TEXTURE_SIZE / ICON_SIZE;
	
	private	Texture2D	m_pBaseTexture;
	
	public CIconResourceMgr( Texture2D pBaseTexture )
	{
		if( !pBaseTexture )
		{
			CpDebug.Log("오류 발생 고치세요");
		}

		m_pBaseTexture = pBaseTexture;
	}
	
	public Texture2D	CreateIconTexture( int nIndex )
	{
		int x, y;
		if( nIndex < ICON_CNT )
		{
			x = nIndex;
			y = 0;
		}
		else
		{
			x = nIndex % ICON_CNT;
			y = nIndex / ICON_CNT;
		}
		
		// Rows count down from the top, while GetPixels counts up from the bottom. For example,
		// index 9 gives x=1 and y=1, so nStartY = 1024-128-128 = 768 and nStartX = 128.
		int nStartY = BASE_TEXTURE_SIZE - ICON_SIZE - ICON_SIZE * y;
		int nStartX = ICON_SIZE * x;
		
		Texture2D pNewTexture = new Texture2D( ICON_SIZE, ICON_SIZE );
		pNewTexture.SetPixels( m_pBaseTexture.GetPixels( nStartX, nStartY, ICON_SIZE, ICON_SIZE ) );
		pNewTexture.Apply( true );
		
		return pNewTexture;
	}
}
