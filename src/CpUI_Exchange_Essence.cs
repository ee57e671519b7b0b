/*
 * Runs a single essence-exchange popup that moves through four panels: picking a target essence,
 * choosing an amount, confirming, and showing the result. The static Show call builds the window
 * from the "ExchangeEssence" asset-bundle prefab the first time, sets the mode, refreshes the item
 * slots and then the text. All state is static and shared with the other static entry points: the
 * four candidate essences, the selected source and target, and a paired spend/receive count that
 * starts at 3/2 and moves in steps of 3 and 2. EssenceSelect, EssenceChageCheck and
 * RecvExchangeEssence each re-enter Show with modes 1, 2 and 3. SendExchangeEssenceReq sends the
 * counts and table indices to the server. Closing the window resets the counts and selections.
 */
using UnityEngine;

class CpUI_Exchange_Essence : MonoBehaviour {
	static public CpUI_Exchange_Essence m_This = null;
	/// <summary>
	/// Candidate essences for the select panel, one per entry in m_aSelectItem; every entry must be
	/// a non-null CItem, because UpdateUI reads m_Tbl on each one directly.
	/// </summary>
	static public CItem[] m_aEssence = new CItem[4];
	static public CItem m_SelectEssence = null;
	static public CItem m_ChageEssence = null;
	/// <summary>
	/// Amount of source essence to spend; it is kept at 3 × k while m_nResultEssenceCount is 2 × k,
	/// and both return to 3/2 whenever the window closes.
	/// </summary>
	static int m_nChangeEssenceCount = 3;
	static int m_nResultEssenceCount = 2;
	public GameObject m_goBox;

	public CpUI_ItemSlot[] m_aSelectItem = new CpUI_ItemSlot[4]; 
	public CpUI_ItemSlot[] m_aInputItem = new CpUI_ItemSlot[2]; 
	public CpUI_ItemSlot[] m_aCheckItem = new CpUI_ItemSlot[2]; 
	public CpUI_ItemSlot[] m_aResultItem = new CpUI_ItemSlot[1]; 

	public UILabel m_ulSelectTitle= null;
	public UILabel m_ulSelectDesc= null;

	public UILabel m_ulInputDesc= null;
	public UILabel m_ulInputNum= null;
	public UILabel m_ulInputEssenceNum1= null;
	public UILabel m_ulInputEssenceNum2= null;
	public UILabel m_ulInputBtnChange= null;
	public UILabel m_ulInputBtnCancle= null;

	public UILabel m_ulCheckDesc= null;
	public UILabel m_ulCheckBtnOk= null;
	public UILabel m_ulCheckBtnCancle= null;
	public UILabel m_ulCheckEssenceNum1= null;
	public UILabel m_ulCheckEssenceNum2= null;

	public UILabel m_ulResultDesc= null;
	public UILabel m_ulResultBtnOk= null;
	public UILabel m_ulResultEssenceNum1= null;

	public GameObject m_goSelct = null;
	public GameObject m_goInput = null;
	public GameObject m_goCheck = null;
	public GameObject m_goResult = null;


	/// <summary>
	/// Current panel mode, cast from the int passed to Show; it selects the branch in both UpdateUI
	/// and UpdateUI_KW.
	/// </summary>
	eExChageType m_Type = eExChageType.ECT_NONE;
	int m_nCount = 0;

	/// <summary>
	/// Entry point for both opening and closing: bShow false tears down the instance, and bShow
	/// true creates it if needed, then switches it to mode nValue; nEssence is not read here.
	/// </summary>
	static public void Show(bool bShow, int nValue = 0, int nEssence = 0) {
		//1 창을 닫는다.
		if (bShow == false) {
			if (m_This == null) {
				return;
			}

			// Resetting the counts and selections here means the next opening always starts at 3
			// spent for 2 received with nothing chosen.
			m_nChangeEssenceCount = 3;
			m_nResultEssenceCount = 2;

			m_SelectEssence = null;
			m_ChageEssence = null;


			
			TweenAlpha.Begin(m_This.gameObject, 0.2f, 0);
			
			TweenScale ts = TweenScale.Begin(m_This.m_goBox, 0.2f ,new Vector3(0,0,0));
			ts.from = new Vector3(1f,1f,1);
			ts.method = UITweener.Method.EaseOut;

			// The object is handed to CpDestroy with a 0.4 s delay so the 0.2 s fade and shrink
			// can play, but m_This is cleared immediately so IsShow and the static handlers treat
			// the window as closed at once.
			CpDestroy.Begin(m_This.gameObject, 0.4f);
			m_This = null;
			return;
		}

		//2 창을 오픈한다.
		if (m_This == null) { 
			GameObject res = ResourceMgr.Instantiate("UI", "ExchangeEssence", eLoadType.AssetBundle);
			res.transform.parent = UIMgr.UINormal.transform;
			res.transform.localScale = Vector3.one;

			res.transform.localPosition = new Vector3(0,0,-15);

			m_This = res.GetComponent<CpUI_Exchange_Essence>();
			if(m_This == null) 
			{ 
				CpDebug.Log("CpUI_QuestMent 없음 Prefabs/UI/ExchangeEssence");
				return; 
			}

			res.SetActive(true);
			// Alpha starts at 0 so the TweenAlpha below fades the panel in from invisible, while
			// the box grows from 0.2 to full scale over the same 0.2 s.
			res.GetComponent<UIPanel>().alpha = 0f;

			TweenAlpha.Begin(res, 0.2f, 1);

			TweenScale ts = TweenScale.Begin(m_This.m_goBox, 0.2f ,new Vector3(1,1,1));
			ts.from = new Vector3(0.2f,0.2f,0.2f);
			ts.method = UITweener.Method.EaseOut;		
		}


		//창을 열었으면...? 갱신한다.
		m_This.m_Type = (eExChageType)nValue;
		// UpdateUI can call Show(false) when its data is missing, which nulls m_This, so the check
		// below stops UpdateUI_KW from running on a closed window.
		m_This.UpdateUI();
		if (m_This == null) return;
		m_This.UpdateUI_KW();
	}

	static public bool IsShow() {
		if (m_This == null) {
			return false;
		}
		return true;
	}

	/// <summary>
	/// Shows only the panel for m_Type: each of the other three panels that is active is faded and
	/// shrunk over 0.2 s and passed to CpTweenCmd.Active with false and 0.3f. The target panel is
	/// switched on and tweened in from alpha 0 and scale 0.2. If the data that panel needs is
	/// missing, the whole window is closed instead.
	/// </summary>
	public void UpdateUI() {
		switch (m_Type) {
		case eExChageType.ECT_SELECT : 			
				if( m_goInput.activeSelf == true )
				{
					TweenAlpha.Begin(m_goInput, 0.2f, 0);
					
					TweenScale ts = TweenScale.Begin(m_goInput, 0.2f ,new Vector3(0,0,0));
					ts.from = new Vector3(1f,1f,1);
					ts.method = UITweener.Method.EaseOut;

					CpTweenCmd.Active(m_This.gameObject, m_goInput, false, 0.3f,false);
				}

				if( m_goCheck.activeSelf == true )
				{
					TweenAlpha.Begin(m_goCheck, 0.2f, 0);
					
					TweenScale ts = TweenScale.Begin(m_goCheck, 0.2f ,new Vector3(0,0,0));
					ts.from = new Vector3(1f,1f,1);
					ts.method = UITweener.Method.EaseOut;

					CpTweenCmd.Active(m_This.gameObject, m_goCheck, false, 0.3f,false);
				}

				if( m_goResult.activeSelf == true )
				{
					TweenAlpha.Begin(m_goResult, 0.2f, 0);
					
					TweenScale ts = TweenScale.Begin(m_goResult, 0.2f ,new Vector3(0,0,0));
					ts.from = new Vector3(1f,1f,1);
					ts.method = UITweener.Method.EaseOut;

					CpTweenCmd.Active(m_This.gameObject, m_goResult, false, 0.3f,false);
				}

				if( m_goSelct.activeSelf == false ) {
					m_goSelct.SetActive(true);

					TweenAlpha ta = TweenAlpha.Begin(m_goSelct, 0.2f, 1);
					ta.from = 0;
					
					TweenScale ts = TweenScale.Begin(m_goSelct, 0.2f ,new Vector3(1,1,1));
					ts.from = new Vector3(0.2f,0.2f,0.2f);
					ts.method = UITweener.Method.EaseOut;
				}

				// Fills each select slot from the matching m_aEssence entry; one entry with no
				// table data closes the window and abandons the rest of the loop.
				for(int i=0; i<m_aSelectItem.Length; ++i) {
					if( m_aEssence[i].m_Tbl == null ) {
						CpUI_Exchange_Essence.Show(false, 0,0);						
						return;					
					}

					m_aSelectItem[i].UpdateData(m_aEssence[i],-1);
				}
			break;

		case eExChageType.ECT_INPUT : 	
			if( m_goSelct.activeSelf == true )
			{
				TweenAlpha.Begin(m_goSelct, 0.2f, 0);
				
				TweenScale ts = TweenScale.Begin(m_goSelct, 0.2f ,new Vector3(0,0,0));
				ts.from = new Vector3(1f,1f,1);
				ts.method = UITweener.Method.EaseOut;

				CpTweenCmd.Active(m_This.gameObject, m_goSelct, false, 0.3f,false);
			}
			
			if( m_goCheck.activeSelf == true )
			{
				TweenAlpha.Begin(m_goCheck, 0.2f, 0);
				
				TweenScale ts = TweenScale.Begin(m_goCheck, 0.2f ,new Vector3(0,0,0));
				ts.from = new Vector3(1f,1f,1);
				ts.method = UITweener.Method.EaseOut;

				CpTweenCmd.Active(m_This.gameObject, m_goCheck, false, 0.3f,false);
			}
			
			if( m_goResult.activeSelf == true )
			{
				TweenAlpha.Begin(m_goResult, 0.2f, 0);
				
				TweenScale ts = TweenScale.Begin(m_goResult, 0.2f ,new Vector3(0,0,0));
				ts.from = new Vector3(1f,1f,1);
				ts.method = UITweener.Method.EaseOut;

				CpTweenCmd.Active(m_This.gameObject, m_goResult, false, 0.3f,false);
			}
			
			if( m_goInput.activeSelf == false ) {
				m_goInput.SetActive(true);

				TweenAlpha ta = TweenAlpha.Begin(m_goInput, 0.2f, 1);
				ta.from = 0f;
				
				TweenScale ts = TweenScale.Begin(m_goInput, 0.2f ,new Vector3(1,1,1));
				ts.from = new Vector3(0.2f,0.2f,0.2f);
				ts.method = UITweener.Method.EaseOut;

			}

			// The input and check panels need both the source and the target essence; without
			// either one the window closes rather than showing empty slots.
			if( m_SelectEssence == null || m_ChageEssence == null) {
				CpUI_Exchange_Essence.Show(false);			
				return;
			}
				
			m_aInputItem[0].UpdateData(m_SelectEssence, -1);
			m_aInputItem[1].UpdateData(m_ChageEssence, -1);
			break;

		case eExChageType.ECT_CHECK : 	
			if( m_goSelct.activeSelf == true )
			{
				TweenAlpha.Begin(m_goSelct, 0.2f, 0);
				
				TweenScale ts = TweenScale.Begin(m_goSelct, 0.2f ,new Vector3(0,0,0));
				ts.from = new Vector3(1f,1f,1);
				ts.method = UITweener.Method.EaseOut;

				CpTweenCmd.Active(m_This.gameObject, m_goSelct, false, 0.3f,false);
			}
			
			if( m_goInput.activeSelf == true )
			{
				TweenAlpha.Begin(m_goInput, 0.2f, 0);
				
				TweenScale ts = TweenScale.Begin(m_goInput, 0.2f ,new Vector3(0,0,0));
				ts.from = new Vector3(1f,1f,1);
				ts.method = UITweener.Method.EaseOut;

				CpTweenCmd.Active(m_This.gameObject, m_goInput, false, 0.3f,false);
			}
			
			if( m_goResult.activeSelf == true )
			{
				TweenAlpha.Begin(m_goResult, 0.2f, 0);
				
				TweenScale ts = TweenScale.Begin(m_goResult, 0.2f ,new Vector3(0,0,0));
				ts.from = new Vector3(1f,1f,1);
				ts.method = UITweener.Method.EaseOut;

				CpTweenCmd.Active(m_This.gameObject, m_goResult, false, 0.3f,false);
			}
			
			if( m_goCheck.activeSelf == false ) {
				m_goCheck.SetActive(true);
			
				TweenAlpha ta = TweenAlpha.Begin(m_goCheck, 0.2f, 1);
				ta.from = 0f;
				
				TweenScale ts = TweenScale.Begin(m_goCheck, 0.2f ,new Vector3(1,1,1));
				ts.from = new Vector3(0.2f,0.2f,0.2f);
				ts.method = UITweener.Method.EaseOut;

			}

			if( m_SelectEssence == null || m_ChageEssence == null) {
				CpUI_Exchange_Essence.Show(false);			
				return;
			}
			
			m_aCheckItem[0].UpdateData(m_SelectEssence, -1);
			m_aCheckItem[1].UpdateData(m_ChageEssence, -1);
			break;

		case eExChageType.ECT_RESULT : 	
			if( m_goSelct.activeSelf == true )
			{
				TweenAlpha.Begin(m_goSelct, 0.2f, 0);
				
				TweenScale ts = TweenScale.Begin(m_goSelct, 0.2f ,new Vector3(0,0,0));
				ts.from = new Vector3(1f,1f,1);
				ts.method = UITweener.Method.EaseOut;

				CpTweenCmd.Active(m_This.gameObject, m_goSelct, false, 0.3f,false);
			}
			
			if( m_goInput.activeSelf == true )
			{
				TweenAlpha.Begin(m_goInput, 0.2f, 0);
				
				TweenScale ts = TweenScale.Begin(m_goInput, 0.2f ,new Vector3(0,0,0));
				ts.from = new Vector3(1f,1f,1);
				ts.method = UITweener.Method.EaseOut;

				CpTweenCmd.Active(m_This.gameObject, m_goInput, false, 0.3f,false);
			}
			
			if( m_goCheck.activeSelf == true )
			{
				TweenAlpha.Begin(m_goCheck, 0.2f, 0);
				
				TweenScale ts = TweenScale.Begin(m_goCheck, 0.2f ,new Vector3(0,0,0));
				ts.from = new Vector3(1f,1f,1);
				ts.method = UITweener.Method.EaseOut;

				CpTweenCmd.Active(m_This.gameObject, m_goCheck, false, 0.3f,false);
			}
			
			if( m_goResult.activeSelf == false ) {
				m_goResult.SetActive(true);
			
				TweenAlpha ta = TweenAlpha.Begin(m_goResult, 0.2f, 1);
				ta.from = 0f;
				
				TweenScale ts = TweenScale.Begin(m_goResult, 0.2f ,new Vector3(1,1,1));
				ts.from = new Vector3(0.2f,0.2f,0.2f);
				ts.method = UITweener.Method.EaseOut;

			}

			// The result panel only shows the target essence, so only m_ChageEssence is required
			// here.
			if( m_ChageEssence == null ){
				CpUI_Exchange_Essence.Show(false);			
				return;
			}
			
			m_aResultItem[0].UpdateData(m_ChageEssence, -1);
			break;
		} 
	}

	/// <summary>
	/// Writes the localized captions for the current mode and copies the static counts into the
	/// number labels; in input mode the receive count appears in two labels.
	/// </summary>
	public void UpdateUI_KW() {
		switch (m_Type) {
			case eExChageType.ECT_SELECT : 	
				Utility.SetTextWithFont( m_ulSelectTitle, KW.Get("STR_CHANGEATTRIBUTE02"), true, true);
				Utility.SetTextWithFont( m_ulSelectDesc, KW.Get("STR_MSG_CHANGEATTRIBUTE01"), true, true);
				break;
			case eExChageType.ECT_INPUT : 	
				Utility.SetTextWithFont( m_ulInputDesc, KW.Get("STR_MSG_CHANGEATTRIBUTE02"), true, true);
				Utility.SetTextWithFont( m_ulInputBtnChange, KW.Get("STR_CHANGEATTRIBUTE00"), true, true);
				Utility.SetTextWithFont( m_ulInputBtnCancle, KW.Get("STR_CANCLE"), true, true);

				// Counts are read from the static fields, so EssenceCountChange only needs to call
				// this method after it updates them for the labels to match.
				Utility.SetTextWithFont( m_ulInputEssenceNum1, m_nChangeEssenceCount.ToString(), true, true);
				Utility.SetTextWithFont( m_ulInputEssenceNum2, m_nResultEssenceCount.ToString(), true, true);

				Utility.SetTextWithFont( m_ulInputNum, m_nResultEssenceCount.ToString(), true, true);
				break;
			case eExChageType.ECT_CHECK : 	
				Utility.SetTextWithFont( m_ulCheckDesc, KW.Get("STR_MSG_CHANGEATTRIBUTE03"), true, true);
				Utility.SetTextWithFont( m_ulCheckBtnCancle, KW.Get("STR_CANCLE"), true, true);
				Utility.SetTextWithFont( m_ulCheckBtnOk, KW.Get("STR_OK"), true, true);

				Utility.SetTextWithFont( m_ulCheckEssenceNum1, m_nChangeEssenceCount.ToString(), true, true);
				Utility.SetTextWithFont( m_ulCheckEssenceNum2, m_nResultEssenceCount.ToString(), true, true);
				break;
			case eExChageType.ECT_RESULT : 	
				Utility.SetTextWithFont( m_ulResultDesc, KW.Get("STR_MSG_CHANGEATTRIBUTE04"), true, true);
				Utility.SetTextWithFont( m_ulResultBtnOk, KW.Get("STR_OK"), true, true);
				Utility.SetTextWithFont( m_ulResultEssenceNum1, m_nResultEssenceCount.ToString(), true, true);
				break;
		}
	}

	/// <summary>
	/// Sets the target essence from the candidate list; nValue must be 0 to 3 to index the
	/// four-entry array.
	/// </summary>
	static public void SelectEssence(int nValue) {
		m_ChageEssence = m_aEssence[nValue];
	} 

	/// <summary>
	/// Adjusts the spend/receive pair by button. Plus and minus step by 3/2, max uses as many whole
	/// groups of 3 as the source holds, and min resets to 3/2. The labels are refreshed only when
	/// the result passes the range checks.
	/// </summary>
	static public void EssenceCountChange(int nValue) {
		if (m_This == null) return;

		if( m_SelectEssence == null ) return;
		if( m_ChageEssence == null ) return;

		int nPlus = 0;
		int nMinus = 0;

		switch ((eExChangeBtn)nValue) {
			case eExChangeBtn.EC_PLUS :
				nPlus = 2;
				nMinus = 3;
				break;

			case eExChangeBtn.EC_MINUS :
				nPlus = -2;
				nMinus = -3;
				break;

			case eExChangeBtn.EC_MAX : 
				// Example: a source stack of 7 gives 7 / 3 = 2 groups, so 6 spent and 4 received;
				// a stack under 3 gives 0, and the method returns with no change.
				int nCount = m_SelectEssence.m_Data.nCount/3;
				if (nCount <= 0) return;
				m_nChangeEssenceCount = nCount * 3;
				m_nResultEssenceCount = nCount * 2;
				break;

			// For max and min the counts are assigned here with nPlus and nMinus left at 0, so the
			// checks below then only decide whether the labels are refreshed.
			case eExChangeBtn.EC_MIN : 				
				m_nChangeEssenceCount = 3;
				m_nResultEssenceCount = 2;
				break;
		}

		//범위 체크 
		if (m_SelectEssence.m_Data.nCount < m_nChangeEssenceCount + nMinus) {
			return;
		}	
		if ((m_nResultEssenceCount + nPlus) <= 0) {
			return;
		}	

		//결과물 계산한다.
		m_nChangeEssenceCount += nMinus; 
		m_nResultEssenceCount += nPlus; 
		
		m_This.UpdateUI_KW();
	}


	//서버로 요청한다.
	static public void SendExchangeEssenceReq() {

		if( m_SelectEssence.m_Tbl == null || m_ChageEssence.m_Tbl == null) {
			return;
		}

		// The Connecting overlay is raised before sending; RecvExchangeEssence lowers it when the
		// reply is handled.
		Connecting.Show(true, 5f, false);

		NETWORK.Protocol.EXCHANGE_ESSENCE_REQ_C_TO_S request = new NETWORK.Protocol.EXCHANGE_ESSENCE_REQ_C_TO_S(true);
		request.ChangeEssence.wCnt = (ushort)m_nChangeEssenceCount; 
		request.wChangedEssenceCount = (ushort)m_nResultEssenceCount; 
		request.wChangeIdx = m_SelectEssence.m_Tbl.wIdx;
		request.wChangedEssenceIdx = m_ChageEssence.m_Tbl.wIdx;
		NETWORK.Net.Send(NETWORK.LINE.GAME, NETWORK.Protocol.MSGT.USER, (ushort)NETWORK.Protocol.CS_USER.EXCHANGE_ESSENCE_REQ, request);
	}
	/// <summary>
	/// Handles the server reply only while the window is open, then moves to mode 3 to show the
	/// received essence.
	/// </summary>
	static public void RecvExchangeEssence() {
		if (m_This == null) return;
		Connecting.Show(false, 10f, false);
		CpUI_Exchange_Essence.Show(true, 3);
	}

	/// <summary>
	/// Select-panel handler: stores the chosen target, then switches to mode 1 with that index.
	/// </summary>
	static public void EssenceSelect(int nValue) {
		if (m_This == null) return;

		CpUI_Exchange_Essence.SelectEssence(nValue);
		CpUI_Exchange_Essence.Show(true,1,nValue);
	}
	/// <summary>
	/// Confirm handler that moves to mode 2; it is ignored once the window is closed.
	/// </summary>
	static public void EssenceChageCheck() {
		if (m_This == null) return;
		CpUI_Exchange_Essence.Show(true,2);
	}


}
