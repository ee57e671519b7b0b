/*
 * Manages a single card-mix panel held in a static field and fills it from the two material card
 * ids in CardMix.m_aMaterialCard. Show(true) builds the panel from the asset bundle on first use
 * and refreshes it on every call, while Show(false) fades the panel out and destroys it. UpdateUI
 * looks up each id with User.GetCard to fill or hide its slot, then sets the mix button's look
 * from whether both ids are set.
 */
using UnityEngine;

public class CpUI_InvenItem_CardMix : MonoBehaviour 
{
	public GameObject	m_BGEffect;
	public UILabel		m_BtnLabel;
	public UISprite		m_BtnSprite;

	public CpUI_CardSlot[]		m_aCardSlot = new CpUI_CardSlot[2];
	public UISprite[]			m_aCardEffect = new UISprite[2];
	
	static CpUI_InvenItem_CardMix m_This = null;
	public static CpUI_InvenItem_CardMix Show(bool bShow, bool bDestroyImmediately = false)
	{
		if(bShow == false)
		{
			if(m_This == null)
				return null;

			if(bDestroyImmediately)
				Object.Destroy(m_This.gameObject);
			else
			{
				UIPanel[] aPanel = m_This.GetComponentsInChildren<UIPanel>();
				foreach(UIPanel panel in aPanel)
					TweenAlpha.Begin(panel.gameObject, 0.3f, 0.0f);
				CpTweenCmd.Destroy(m_This.gameObject, 0.4f, false);
			}

			// The destroy is delayed to 0.4 seconds so the 0.3-second panel fades can finish.
			// m_This is cleared at once, so IsShow turns false right away, and a following
			// Show(true) builds a new panel while the old one is still fading.
			m_This = null;			
			return null;
		}
		
		if(m_This == null)
		{
			GameObject root = ResourceMgr.Instantiate("UI", "Inven_Item_CardMix", eLoadType.AssetBundle);
			m_This = root.GetComponent<CpUI_InvenItem_CardMix>();
			if(m_This == null)
			{
				CpDebug.Log("CpUI_CardMix 없음 Prefabs/UI/Inven_Item_CardMix");
				return null;
			}
			root.transform.parent = UIMgr.UINormal.transform;
			root.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			root.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
				
		m_This.UpdateUI();
		return m_This;
	}

	public static bool IsShow()		{ return (m_This != null) ? true : false; }	//카드 오픈중일때는 상위UI의 다른 버튼들을 막기 위해.

	/// <summary>
	/// A material id of 0 hides its slot and effect. A nonzero id whose card User.GetCard can't
	/// find is hidden the same way.
	/// </summary>
	public void UpdateUI()
	{
		//재료카드
		if(CardMix.m_aMaterialCard[0] == 0)
		{
			m_aCardSlot[0].gameObject.SetActive(false);
			m_aCardEffect[0].gameObject.SetActive(false);
		}
		else
		{
			CCard card = User.GetCard(CardMix.m_aMaterialCard[0]);
			if(card == null)
			{
				m_aCardSlot[0].gameObject.SetActive(false);		
				m_aCardEffect[0].gameObject.SetActive(false);		
			}
			else
			{
				m_aCardSlot[0].gameObject.SetActive(true);		
				m_aCardEffect[0].gameObject.SetActive(true);		
				m_aCardSlot[0].UpdateData(card);
			}
		}
		
		if(CardMix.m_aMaterialCard[1] == 0)
		{
			m_aCardSlot[1].gameObject.SetActive(false);		
			m_aCardEffect[1].gameObject.SetActive(false);		
		}
		else
		{
			CCard card = User.GetCard(CardMix.m_aMaterialCard[1]);
			if(card == null)
			{
				m_aCardSlot[1].gameObject.SetActive(false);		
				m_aCardEffect[1].gameObject.SetActive(false);		
			}
			else
			{
				m_aCardSlot[1].gameObject.SetActive(true);		
				m_aCardEffect[1].gameObject.SetActive(true);		
				// Slot 1 is filled from the whole card, the same as slot 0.
				m_aCardSlot[1].UpdateData(card);
			}
		}

		//버튼
		if(CardMix.m_aMaterialCard[0] != 0 && CardMix.m_aMaterialCard[1] != 0)
		{
			// Readiness is judged from the ids alone, so a nonzero id whose card was not found
			// still gives the ready look. The background then pulses between alpha 1 and 0 in a
			// ping-pong loop.
			CpTweenCmd.SetAlpha(m_BGEffect, m_BGEffect, 1.0f, 1.0f, 0.0f, 0.0f, UITweener.Method.EaseInOut, UITweener.Style.PingPong, false);

			m_BtnSprite.spriteName = "Btn_Card_Mix_02";

			Utility.SetTextWithFont(m_BtnLabel, "[ffffff]"+KW.Get("STR_CARDMIX_15_2"), true, true);
			m_BtnLabel.color = new Color(0.12f, 0.11f, 0.03f);
		}
		else
		{	
			// When not ready, the background fades to alpha 0 over 0.5 seconds, once, and the
			// button takes the dimmer sprite and label colours.
			CpTweenCmd.Alpha(m_BGEffect, 0.5f, 0.0f, 0.0f, UITweener.Method.EaseInOut, UITweener.Style.Once, false);

			m_BtnSprite.spriteName = "Btn_Card_Mix_01";

			Utility.SetTextWithFont(m_BtnLabel, "[bdbdbf]"+KW.Get("STR_CARDMIX_15_2"), true, true);
			m_BtnLabel.color = new Color(0.76f, 0.68f, 0.01f);
		}		
	}
}
