/*
 * Creates standalone center-screen text messages, one new prefab per call, each with a background
 * sized to its text. Auto-destroying messages fade out and remove themselves, while the others are
 * kept in m_MsgList until Close fades and removes all of them at once.
 */
using UnityEngine;
using NETWORK.Protocol;

public class CenterMsg {

	private static System.Collections.Generic.List<CCenterMsgData> m_MsgList = new System.Collections.Generic.List<CCenterMsgData>();

	public static void Show( string strText, bool bAutoDestroy = true )
	{
		CCenterMsgData data = new CCenterMsgData();

		data.gameObject = ResourceMgr.Instantiate( "UI", "CenterMsg", eLoadType.AssetBundle );
		data.gameObject.transform.parent = UIMgr.UINormal.transform;
		data.gameObject.transform.localScale = new Vector3( 1.0f, 1.0f, 1.0f );
		data.gameObject.transform.localPosition = new Vector3( 0.0f, 0.0f, -25.0f );

		data.sprite = data.gameObject.transform.Find( "sprite" ).GetComponent<UISprite>();
		data.label = data.gameObject.transform.Find( "label" ).GetComponent<UILabel>();
		Utility.SetTextWithFont( data.label, strText );

		// 배경 스프라이트 사이즈 조정
		Vector2 vec2RelSiz = data.label.relativeSize;
		// The background is the label's scaled size plus 100 wide and 20 high; for example,
		// relativeSize (10, 1) at scale 20 yields a 300 by 40 sprite.
		float fHeight = vec2RelSiz.y * data.label.transform.localScale.y;
		float fWidth = vec2RelSiz.x * data.label.transform.localScale.x;		
		data.sprite.transform.localScale = new Vector3( fWidth + 100.0f, fHeight + 20.0f, 1.0f );

		if( bAutoDestroy )
		{
			data.fCreateTime = Time.time;
			// The fade to alpha 0 over 0.3 seconds starts after a 1-second delay, and CpDestroy is
			// given 2 seconds for removal.
			TweenAlpha tweenAlpha = TweenAlpha.Begin( data.gameObject, 0.3f, 0.0f );
			tweenAlpha.delay = 1.0f;
			CpDestroy.Begin( data.gameObject, 2.0f );

		}
		else
		{
			// Persistent messages stay on screen until Close.
			m_MsgList.Add( data );
		}
	}

	public static void Close()
	{
		// Applies the same delayed fade and removal to every kept message, then empties the list
		// so a second Close does nothing.
		for( int i=0; i < m_MsgList.Count; ++i )
		{
			TweenAlpha tweenAlpha = TweenAlpha.Begin( m_MsgList[i].gameObject, 0.3f, 0.0f );
			tweenAlpha.delay = 1.0f;
			CpDestroy.Begin( m_MsgList[i].gameObject, 2.0f );
		}

		m_MsgList.Clear();
	}

	static void Update()
	{
		for( int i=0; i < m_MsgList.Count; ++i )
		{
			
		}
	}


	public class CCenterMsgData
	{
		public GameObject gameObject;
		public UILabel label;
		public UISprite sprite;
		public float fCreateTime;
	}
}
