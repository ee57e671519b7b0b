/*
 * Shows one notice label whose Update advances through a fixed message sequence every five
 * seconds, then asks NoticeMgr to hide it. Show creates the instance on demand. Auto starts at
 * Step0 and shows three localized messages, the second formatted with the minute count. Manual
 * starts at Step7 and shows the given text. Both paths then reach Step5, which clears the label,
 * and then Step6, which triggers the hide.
 */
using UnityEngine;

public class CpUI_Notice : MonoBehaviour
{
	public enum eNotice
	{
		Step0,
		Step1,
		Step2,
		Step3,
		Step4,
		Step5,
		Step6,
		Step7,
		CNT,
	}

	public enum eNoticeType
	{
		Auto,
		Manual,
		CNT,
	}

	public UILabel					m_ulNotice;
	/// <summary>
	/// Until Show sets a step, CNT makes Update only reset the timer.
	/// </summary>
	public eNotice					m_eNotice 			= eNotice.CNT;

	/// <summary>
	/// Static, so the minute count, timer and text are shared across instances.
	/// </summary>
	public static int				m_nMinute;
	public static float				m_fTime;
	public static string 			m_strNotice;
	public static bool 				m_bStartNotice;
	private static CpUI_Notice 		m_This 				= null;	


	public static CpUI_Notice	Show( bool bShow, string strDesc, int nMinitue, eNoticeType eType )		
	{
		if( bShow == false )
		{			
			if( m_This == null )
				return null;

			Destroy( m_This.gameObject );
			m_This	=	null;				
			return null;
		}

		if( m_This == null )
		{
			GameObject uiObj 	= ResourceMgr.Instantiate( "UI", "Notice", eLoadType.AssetBundle );
			m_This 				= uiObj.GetComponent<CpUI_Notice>();
			
			if( m_This == null )
			{
				CpDebug.Log( "CpUI_ItemUpgrade 없음 Prefabs/UI/Loading" );
				return null;
			}

			// 쉐이더 교체
			UIMgr.ApplyShader( uiObj );

			uiObj.transform.parent  = UIMgr.UINormal.transform;
			uiObj.transform.localPosition = new Vector3( 0.0f, 0.0f, -300.0f );
			uiObj.transform.localScale  = Vector3.one;
		}

		// Any other type leaves the current step unchanged.
		switch( eType )
		{
		case eNoticeType.Auto:
			m_This.m_eNotice = eNotice.Step0;
			m_nMinute = nMinitue;
			break;
		case eNoticeType.Manual:
			m_This.m_eNotice = eNotice.Step7;
			m_strNotice = strDesc;
			break;
		}

		return m_This;
	}

	public void Destroy()
	{
	}

	private void Update()
	{
		// 5초마다 갱신
		m_fTime += Time.deltaTime;

		// Each handled step resets the timer. For Auto, the three messages appear at about 5, 10
		// and 15 seconds, and the label clears at 20.
		if( m_fTime > 5.0f )
		{
			switch( m_eNotice )
			{
			case eNotice.Step0:
				m_eNotice = eNotice.Step1;
				m_fTime = 0.0f;

				Utility.SetTextWithFont( m_ulNotice, KW.Get( "STR_MESSAGE_28_01" ), true, true );
				break;
			case eNotice.Step1:
				m_eNotice = eNotice.Step2;
				m_fTime = 0.0f;
			
				Utility.SetTextWithFont( m_ulNotice, string.Format( KW.Get( "STR_MESSAGE_28_02" ), m_nMinute ), true, true );			
				break;
			case eNotice.Step2:
				m_eNotice = eNotice.Step5;
				m_fTime = 0.0f;

				Utility.SetTextWithFont( m_ulNotice, KW.Get( "STR_MESSAGE_28_03" ), true, true );
				break;
			case eNotice.Step5:
				m_eNotice = eNotice.Step6;
				m_fTime = 0.0f;

				Utility.SetTextWithFont( m_ulNotice, string.Empty, true, true );
				break;
			case eNotice.Step7:
				m_eNotice = eNotice.Step5;
				m_fTime = 0.0f;

				Utility.SetTextWithFont( m_ulNotice, m_strNotice, true, true );
				break;
			default:
				m_fTime = 0.0f;
				break;
			}
		}

		// Checked every frame, so the hide request is made in the same frame that Step5 clears the
		// label.
		if( m_eNotice == eNotice.Step6 )
		{
			NoticeMgr.Show( false, string.Empty, 0, eNoticeType.CNT );
		}
	}
}
