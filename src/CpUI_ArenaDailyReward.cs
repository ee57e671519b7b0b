/*
 * Draws one arena daily reward row from a CBArenaDailyData: a rank name from BArenaTbl in the
 * current language, the reward value with group separators, and a grade icon; a null entry blanks
 * the row.
 */
using UnityEngine;

public class CpUI_ArenaDailyReward : MonoBehaviour {

    public UILabel          m_ulRank    = null;
    public UILabel          m_ulReward  = null;

    public UISprite         m_usSprite  = null;
    public UISprite         m_usFrame   = null;
    public UISprite         m_usGrade   = null;

    public void UpdateUI( CBArenaDailyData data ) 
    {
        // Null clears both labels and hides all three sprites, for empty slots.
        if ( data == null )
        {
            Utility.SetTextWithFont( m_ulRank,   string.Empty,    true,   true  );
            Utility.SetTextWithFont( m_ulReward, string.Empty,    true,   true  );
            m_usFrame.gameObject.SetActive( false );
            m_usSprite.gameObject.SetActive( false );
            m_usGrade.gameObject.SetActive( false );

            return ; 
        }

        // Odd nIdx shows the frame and even nIdx hides it, alternating rows.
        if ( data.nIdx % 2 == 0 )
            m_usFrame.gameObject.SetActive( false );
        else
            m_usFrame.gameObject.SetActive( true );

        m_usSprite.gameObject.SetActive( true );

        // Looked up with nIdx - 1, so nIdx 3 reads entry 2; when it is missing, the frame and
        // sprite are already set and the labels and grade keep their old values.
        CBArenaData arenadata = BArenaTbl.GetData( data.nIdx - 1  );        
        if ( arenadata == null )
            return ;

        Utility.SetTextWithFont( m_ulRank,   arenadata.Name[(int)Main.m_eLanguage],  true,   true  );
        // "n0" formats with group separators and no decimals, so 12000 becomes "12,000" under an
        // English culture.
        Utility.SetTextWithFont( m_ulReward, data.nValue.ToString("n0") ,           true,   true  );
        m_usGrade.spriteName = arenadata.Icon;
        m_usGrade.gameObject.SetActive( true );
    }
}
