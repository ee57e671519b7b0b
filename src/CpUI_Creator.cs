/*
 * Scrolls a texture upward over the clipping UI layer. Show(true) builds the Creator prefab once
 * and starts the texture at InitPos; Show(false) clears m_This and destroys the object after 0.15
 * s.
 */
using UnityEngine;

public class CpUI_Creator : MonoBehaviour
{
	static CpUI_Creator 		m_This;		// static으로 한 이유는. thru까지 객체를 넘기기 귀찮아서		

	public UITexture			m_utCreator;
	public float				UpSpeed;

    public static Vector3 InitPos = new Vector3(0, -1600.0f, -5);
	
	public static CpUI_Creator Show( bool bShow )
	{
		if ( !bShow )
		{
			if ( m_This == null )		return null;
			CpTweenCmd.Destroy( m_This.gameObject, 0.15f );
			m_This = null;			
			return null;
		}		
		
		if ( m_This == null )
		{
			GameObject		goNew = ResourceMgr.Instantiate("UI","Creator");
			m_This = goNew.GetComponent<CpUI_Creator>();
			if ( m_This == null )
			{
				CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Map_Area_EndlessDungeon");	
				return null;
			}
			goNew.transform.parent = UIMgr.UIClipping.transform;
			goNew.transform.localPosition = new Vector3( 0, 0, -250 );
			goNew.transform.localScale = new Vector3( 1, 1, 1 );
			UIMgr.AdjustUISize( goNew );
            
            m_This.m_utCreator.transform.localPosition = InitPos;
		}
		
		return m_This;
	}
	
	void		Update()
	{
		// Show(false) nulls m_This, so the movement stops at once while the object waits for its
		// delayed destroy.
		if ( m_This != null )
		{
			Vector3		vSetPos = m_This.m_utCreator.transform.localPosition;
			vSetPos.y += ( Time.deltaTime ) * m_This.UpSpeed;
			m_This.m_utCreator.transform.localPosition = vSetPos;

            // Ends on a left-button release or at y 2100. From -1600 that is 3700 units, or 37 s
            // at an UpSpeed of 100.
            if (Input.GetMouseButtonUp(0) || m_This.m_utCreator.transform.localPosition.y >= 2100)
            {
                Show(false);
            }
		}
	}
}
