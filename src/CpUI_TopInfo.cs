/*
 * Fills the top status bar from the global User data: name, level, experience, currencies, SP and
 * AP gauges and friend count. UpdateUI refreshes each assigned widget and skips unassigned fields,
 * so one component can serve bars that show only part of this data.
 */
using UnityEngine;

public class CpUI_TopInfo : MonoBehaviour 
{
	public	UISprite m_usExp;
	public	UISprite m_usAp;
	public	UISprite m_usSp;

	public	UILabel m_ulName;
	public	UILabel m_ulLv;
	public	UILabel m_ulExp;
	public	UILabel m_ulMoney;
	public	UILabel m_ulHcoin;
	public	UILabel m_ulGem;
	public	UILabel m_ulGp;
	public  UILabel m_ulSp;
    public UILabel m_ulAp;
	public	UILabel m_ulFriend;

	/// <summary>
	/// Indexed by eTopName; CNT sets the array size, so a currency added before CNT grows it.
	/// </summary>
	public	UILabel[] m_ulTitleName = new UILabel[(int)eTopName.CNT];

    public enum eTopName
    {
        GOLD,
        HC,
        GEM,
        GP,
        CNT
    }

	public void UpdateUI()
	{
        UpdateUI_Title();
		if( m_ulName != null )			Utility.SetTextWithFont( m_ulName, User.data.chName, true , true );
		if( m_ulLv != null )			Utility.SetTextWithFont( m_ulLv, User.data.byLevel.ToString(), true , true );
		// Places the name just right of the level label: x grows by the label's scaled width plus
		// a tenth of its scale, so scale 20 and relative width 1.5 move it 30 + 2 = 32 units.
		if( m_ulName != null && m_ulLv )
		{
			Vector3		vPos	= m_ulLv.transform.localPosition;
			float		fWidth	= m_ulLv.transform.localScale.x * m_ulLv.relativeSize.x;
			
				vPos.x	+= fWidth + m_ulLv.transform.localScale.x * 0.1f;
				
				m_ulName.transform.localPosition = vPos;
		}
		
		
		if( m_ulExp != null )
		{
			// Shows progress within the current level, using the next level's row: a previous
			// total of 200, a next total of 600 and nExp 300 give fRate 0.25 and the label "25%".
			CUserExpData tblData	= UserExpTbl.GetData( User.data.byLevel + 1 );

			int nExp				= User.data.nExp - tblData.nPrevNeedTotalExp;
			int nNeedExp			= tblData.nNeedTotalExp - tblData.nPrevNeedTotalExp;
			
			float fRate				= ( float )nExp / ( float )nNeedExp;
			Utility.SetTextWithFont( m_ulExp, ( ( int )( fRate * 100f ) ).ToString() + "%", true , true );

			if( m_usExp != null )
				m_usExp.fillAmount	= fRate;
		}

		if( m_ulMoney != null )			Utility.SetTextWithFont( m_ulMoney, User.data.nMoney.ToString(), true , true );
		if( m_ulHcoin != null )			Utility.SetTextWithFont( m_ulHcoin, User.data.nHCoin.ToString(), true , true );
		if( m_ulGem != null )			Utility.SetTextWithFont( m_ulGem, User.data.nGem.ToString(), true , true );
		if( m_ulGp != null )			Utility.SetTextWithFont( m_ulGp, User.data.nGp.ToString(), true , true );

		if( m_ulSp != null )			Utility.SetTextWithFont( m_ulSp, User.data.nSp.ToString() + "/" + User.data.nSpMax.ToString(), true , true );
		// Each gauge fills by current over maximum, so 30/120 fills a quarter.
		if( m_usSp != null )			m_usSp.fillAmount	= ( float )User.data.nSp / ( float )User.data.nSpMax;

		if( m_ulAp != null )			Utility.SetTextWithFont( m_ulAp, User.data.nAp.ToString() + "/" + User.data.nApMax.ToString(), true , true );
		if( m_usAp != null )			m_usAp.fillAmount	= ( float )User.data.nAp / ( float )User.data.nApMax;

		if( m_ulFriend != null )		Utility.SetTextWithFont( m_ulFriend, User.FriendList.Count + "/" + User.data.byFriendMax.ToString(), true , true  );
	}

    /// <summary>
    /// Each title label is optional: the implicit UnityEngine.Object bool test skips labels that
    /// are missing or destroyed, and the rest get localized text from KW.
    /// </summary>
    public void UpdateUI_Title()
    {
        if (m_ulTitleName[(int)eTopName.GOLD])
        {
            Utility.SetTextWithFont(m_ulTitleName[(int)eTopName.GOLD], KW.Get("STR_GOLD"));
        }

        if (m_ulTitleName[(int)eTopName.HC])
        {
            Utility.SetTextWithFont(m_ulTitleName[(int)eTopName.HC], KW.Get("HT_FRIEND_7_1"));
        }
        
        if (m_ulTitleName[(int)eTopName.GEM])
        {
            Utility.SetTextWithFont(m_ulTitleName[(int)eTopName.GEM], KW.Get("STR_GEM"));
        }

        if (m_ulTitleName[(int)eTopName.GP])
        {
            Utility.SetTextWithFont(m_ulTitleName[(int)eTopName.GP], KW.Get("STR_GP"));
        }
    }
}
