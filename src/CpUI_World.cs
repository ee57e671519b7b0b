/*
 * Opens one world map screen from the "Map_World" prefab and, on every Show, toggles area buttons
 * by unlock state. Closing either destroys the object at once or fades its alpha over 0.3s and
 * destroys it after 0.4s. m_This is cleared at once, so a new Show can build a fresh instance
 * while the old one fades.
 */
using UnityEngine;

public class CpUI_World : MonoBehaviour {
	
	public GameObject[] m_aBtn = new GameObject[6];
	
	private static CpUI_World m_This = null;
	
	public static CpUI_World Show(bool bShow, bool bDestroyImmediately=false)
	{
		if(bShow == false)
		{
			if(m_This == null)
				return null;
			
			if(bDestroyImmediately) // 바로 삭제
			{
				GameObject.Destroy(m_This.gameObject);
			}
			else // 트위닝후 삭제
			{
				CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0f, 0f, UITweener.Method.EaseOut, UITweener.Style.Once, false);
				CpTweenCmd.Destroy(m_This.gameObject, 0.4f, false);
			}
			m_This = null;
			
			return null;
		}
		
		if(m_This == null)
		{
			GameObject obj = ResourceMgr.Instantiate("UI", "Map_World", eLoadType.AssetBundle);
			m_This = obj.GetComponent<CpUI_World>();
			
			if(m_This == null)
			{
				CpDebug.Log("CpUI_Store 없음 Prefabs/UI/Map_World");
				return null;
			}

			obj.transform.parent	  = UIMgr.UIClipping.transform;
			obj.transform.localPosition = new Vector3(0,0,0);
			obj.transform.localScale 		= new Vector3(1,1,1);
			
			UIMgr.AdjustUISize(obj);
			
		}
		
		m_This.UpdateUI();
		
		return m_This;
	}

	public void UpdateUI()
	{
		// A button is matched when its GameObject name equals an area code; a button with no match
		// keeps its prefab state.
		for(int i=0; i<User.aArea.Count; ++i)
		{
			for(int j=0; j<m_aBtn.Length; ++j)
			{
				if(User.aArea[i].code != m_aBtn[j].name)
					continue;

				m_aBtn[j].gameObject.SetActive(User.aArea[i].bUnlock);
			}
		}	
	}

}
