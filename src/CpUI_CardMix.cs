/*
 * Shows the card-mix window as a single instance and draws it from the static CardMix state.
 * Show(false) destroys it; Show(true) creates it once from the UI asset bundle under the normal UI
 * root, then refreshes texts and layout on every call. UpdateUI shows up to three material cards,
 * up to two result slots with their percentages, and the mix cost from CardMix.CalcCardMixCost.
 */
using UnityEngine;

public class CpUI_CardMix : MonoBehaviour 
{
	private static CpUI_CardMix m_This = null;
	public static bool IsShow() { return (m_This != null )? true : false; }

    public static CpUI_CardMix Show(bool bShow, int nUIState = 0 )
	{
        if( bShow == false )
		{
			if( m_This == null )
				return null;

			GameObject.Destroy( m_This.gameObject );
			
			m_This = null;

			return null;
		}
		
		// The prefab is instantiated only on the first show; later calls reuse it and just
		// refresh.
		if( m_This == null )
		{
			GameObject go = ResourceMgr.Instantiate( "UI", "CardMix", eLoadType.AssetBundle );
            m_This = go.GetComponent<CpUI_CardMix>();
            if (m_This == null)
			{
				CpDebug.Log("CpUI_CardMix 없음 Prefabs/UI/CardMix");
				return null;
			}

			go.transform.parent        = UIMgr.UINormal.transform;
			go.transform.localPosition = new Vector3( 0.0f, 0.0f, -15.0f );
			go.transform.localScale    = Vector3.one;
		}

        m_This.UpdateKW();
		m_This.UpdateUI();
        return m_This;
	}

    public UILabel m_ulCardMixCost;

	public CpUI_CardSlot[] m_aResultCard = new CpUI_CardSlot[2];
	public UISprite[] m_aRandomCard      = new UISprite[2];
	public UILabel[] m_aUlResultRate     = new UILabel[2];

	public CpUI_CardSlot[] m_aMaterialCard = new CpUI_CardSlot[3];

	public UILabel m_ulKW_Title;
	public UILabel m_ulKW_CardMixCost;
	public UILabel m_ulKW_CardMix;
	public UILabel m_ulKW_SelectCard;

    public void UpdateKW()
    {
		Utility.SetTextWithFont( m_ulKW_Title,			KW.Get( "STR_TITLE_10" ),			true, true );
		Utility.SetTextWithFont( m_ulKW_CardMixCost,	KW.Get( "STR_CARDMIX_00" ),			true, true );
		Utility.SetTextWithFont( m_ulKW_CardMix,		KW.Get( "STR_CARDMIX_15_2" ),		true, true );
		Utility.SetTextWithFont( m_ulKW_SelectCard,		KW.Get( "STR_MSG_CARDMIX_00" ),		true, true );
    }

	public void UpdateUI()
	{
		int nCnt = 0;

		// 재료카드
		for( int i=0; i<3; i++ )
		{
			// A slot counts as a material only when the entry exists and reports IsValid; the
			// count drives the prompt text and whether a random result can appear.
			if( CardMix.m_aTempCard[i] != null && CardMix.m_aTempCard[i].IsValid() == true )
			{
				m_aMaterialCard[i].gameObject.SetActive( true );
				m_aMaterialCard[i].UpdateData( CardMix.m_aTempCard[i] );

				nCnt++;
			}
			else
			{
				m_aMaterialCard[i].gameObject.SetActive( false );
			}
		}

		// 카드 선택 텍스트 처리
		if( nCnt > 0 )
		{
			m_ulKW_SelectCard.gameObject.SetActive( false );
		}
		else
		{
			m_ulKW_SelectCard.gameObject.SetActive( true );
		}

		// 결과카드
		bool bNoCard = false;
		int nSamiResult = 0;
		int nRandomCardPercent = 100;
		// Each result entry with nCnt 2 or more and a table row gets a fixed slot at 60%, or 100%
		// when nCnt is 3, and that share is taken from the random card's 100%. Any entry with nCnt
		// 1 or no row marks that a random card is possible.
		for( int i=0; i<3; i++ )
		{
			if( CardMix.m_aResultInfo[i].nCnt == 1 || CardMix.m_aResultInfo[i].resultTbl == null )
			{
				bNoCard = true;
			}

			if( CardMix.m_aResultInfo[i].nCnt >= 2 && CardMix.m_aResultInfo[i].resultTbl != null )
			{
				// Only two result slots exist; once both are filled, the remaining entries are not
				// examined.
				if( nSamiResult >= 2 )
				{
					break;
				}
				
				m_aResultCard[nSamiResult].gameObject.SetActive( true );
				m_aRandomCard[nSamiResult].gameObject.SetActive( false );
				
				m_aResultCard[nSamiResult].UpdateData( CardMix.m_aResultInfo[i].resultTbl );

				int nRandomPercent = 60;
                if( CardMix.m_aResultInfo[i].nCnt == 3 )
				{
                    nRandomPercent = 100;
				}

				// 기본 랜덤카드확률 변경
				nRandomCardPercent -= nRandomPercent;

				Utility.SetTextWithFont( m_aUlResultRate[nSamiResult], nRandomPercent.ToString() + "%", true, true );
				nSamiResult++;
			}
		}

		// The random slot takes what is left, e.g. one 60% result leaves 40%, shown in slot 1. Two
		// fixed results leave at most -20, and a 100% result leaves 0, so this never runs with
		// both slots already used.
		if( nCnt > 0 && bNoCard == true && nRandomCardPercent > 0 )
		{
			m_aResultCard[nSamiResult].gameObject.SetActive( false );
			m_aRandomCard[nSamiResult].gameObject.SetActive( true );
			Utility.SetTextWithFont( m_aUlResultRate[nSamiResult], nRandomCardPercent.ToString() + "%", true, true );
			nSamiResult++;
		}

		// 나머지 초기화
		for( int i=0; i<2; i++ )
		{
			if( i >= nSamiResult )
			{
				m_aResultCard[i].gameObject.SetActive( false );
				m_aRandomCard[i].gameObject.SetActive( false );
				Utility.SetTextWithFont( m_aUlResultRate[i], string.Empty, true, true );
			}
		}

		// One slot is moved to x -310, and two are spread to -400 and -220. The result card,
		// random card and rate label of a slot move together. With no slots nothing is moved.
		switch( nSamiResult )
		{
		case 1:
			{
				m_aResultCard[0].gameObject.transform.localPosition = new Vector3( -310.0f, m_aResultCard[0].gameObject.transform.localPosition.y, m_aResultCard[0].gameObject.transform.localPosition.z );
				m_aUlResultRate[0].gameObject.transform.localPosition = new Vector3( -310.0f, m_aUlResultRate[0].gameObject.transform.localPosition.y, m_aUlResultRate[0].gameObject.transform.localPosition.z );
				m_aRandomCard[0].gameObject.transform.localPosition = new Vector3( -310.0f, m_aRandomCard[0].gameObject.transform.localPosition.y, m_aRandomCard[0].gameObject.transform.localPosition.z );
			}
			break;

		case 2:
			{
				m_aResultCard[0].gameObject.transform.localPosition = new Vector3( -400.0f, m_aResultCard[0].gameObject.transform.localPosition.y, m_aResultCard[0].gameObject.transform.localPosition.z );
				m_aUlResultRate[0].gameObject.transform.localPosition = new Vector3( -400.0f, m_aUlResultRate[0].gameObject.transform.localPosition.y, m_aUlResultRate[0].gameObject.transform.localPosition.z );
				m_aRandomCard[0].gameObject.transform.localPosition = new Vector3( -400.0f, m_aRandomCard[0].gameObject.transform.localPosition.y, m_aRandomCard[0].gameObject.transform.localPosition.z );

				m_aResultCard[1].gameObject.transform.localPosition = new Vector3( -220.0f, m_aResultCard[1].gameObject.transform.localPosition.y, m_aResultCard[1].gameObject.transform.localPosition.z );
				m_aUlResultRate[1].gameObject.transform.localPosition = new Vector3( -220.0f, m_aUlResultRate[1].gameObject.transform.localPosition.y, m_aUlResultRate[1].gameObject.transform.localPosition.z );
				m_aRandomCard[1].gameObject.transform.localPosition = new Vector3( -220.0f, m_aRandomCard[1].gameObject.transform.localPosition.y, m_aRandomCard[1].gameObject.transform.localPosition.z );
			}
			break;
		}


        Utility.SetTextWithFont(m_ulCardMixCost, CardMix.CalcCardMixCost().ToString(), true, true);


	}

}
