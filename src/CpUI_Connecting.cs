/*
 * Shows a blocking connecting overlay that hides itself after a time limit. Show(true) builds the
 * Connecting prefab once, stretches its background to the screen and fades it in, then on every
 * call restarts the countdown with the given limit. Show(false) clears m_This at once, so IsShow
 * turns false, and either destroys the object now or fades it out and destroys it 0.42 s later.
 * Update counts frame time and calls Show(false) when the limit is reached.
 */
using UnityEngine;

public class CpUI_Connecting : MonoBehaviour
{
	public UISprite			m_BG;
	public GameObject		m_goConnect;

	public	float			m_fLimitTime		= 10;
	bool					m_bStart			= false;
	float					m_fTempTime			= 0;

    public static CpUI_Connecting m_This = null;

	public static CpUI_Connecting Show( bool bShow, float fLimit = 10, bool bDestroyImmediately = false ) 
	{
		if ( bShow == false ) 
		{
			if ( m_This == null )		return null;
			
			if ( bDestroyImmediately )		GameObject.Destroy( m_This.gameObject );
			else
			{	
				CpTweenCmd.Active( m_This.gameObject, m_This.m_goConnect, false, 0.2f );
				CpTweenCmd.Alpha( m_This.m_BG.gameObject, 0.2f, 0, 0.2f, UITweener.Method.EaseOut, UITweener.Style.Once, /*ignoretimescale*/false );			// 지속시간 
				CpTweenCmd.Destroy( m_This.gameObject, 0.42f );
			}
            // Resetting the outgoing instance's timer keeps its Update idle while the fade-out
            // runs.
            m_This.m_fLimitTime = 0;
			m_This.m_bStart = false;
			m_This.m_fTempTime = 0;
			m_This = null;
			return null;
		}		
		
		if ( m_This == null )
		{
			GameObject		goNew = ResourceMgr.Instantiate("UI","Connecting");
			UIMgr.ApplyShader( goNew );
			m_This = goNew.GetComponent<CpUI_Connecting>();
			if ( m_This == null )
			{
				CpDebug.Log("CpUI_Connecting is Nothing. Prefabs/UI/Connecting");
				return null;
			}
			Check();
			goNew.transform.parent = UIMgr.UIClipping.transform;
			goNew.transform.localPosition = Vector3.zero;
			goNew.transform.localScale = Vector3.one;
			Transform		TransBG = goNew.transform.FindChild( "panel_bg" );
			
			// The background is scaled against an 800x450 reference: on a 1600x900 screen both
			// factors are 2, doubling its x and y scale.
			float	fW = (float)Screen.width / 800;
			float	fH = (float)Screen.height / 450;
			Vector3	vScale = TransBG.localScale;
			vScale.x *= fW;
			vScale.y *= fH;
			TransBG.localScale = vScale;
			
			m_This.m_BG.alpha = 0.5f;
			CpTweenCmd.Alpha( m_This.m_BG.gameObject, 0.3f, 1, 0, UITweener.Method.EaseOut, UITweener.Style.Once, /*ignoretimescale*/false );			// 지속시간 
			CpTweenCmd.Active( m_This.gameObject, m_This.m_goConnect, true, 0 );
		}
		
		// UI 셋팅
		m_This.UpdateUI();
		
		// A repeat Show(true) on an open overlay restarts the count, so the limit is measured from
		// the latest call.
		m_This.m_fTempTime = 0;
		m_This.m_fLimitTime = fLimit;
		m_This.m_bStart = true;
		return m_This;
	}

	static void		Check()
	{
		if ( m_This.m_BG == null )		CpDebug.Log("m_BG is null");
	}

	void UpdateUI() 
	{
	}
	
	public static bool IsShow()
	{
		if ( m_This != null )
			return true;
		return false;
	}
	
	void Update () 
	{
		if ( !m_bStart || !m_This )		return;
		m_fTempTime += Time.deltaTime;
		if ( m_fTempTime >= m_fLimitTime ) 
		{
			m_fTempTime = 0;
            m_fLimitTime = 0;
			m_bStart = false;
			Show( false );
		}
	}
}
