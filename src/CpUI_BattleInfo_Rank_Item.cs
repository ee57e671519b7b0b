/*
 * Fills one row of a battle ranking list from either a raid rank record or a kingdom-war rank
 * record, writing name, level, score and rank into labels and storing the caller's command value
 * in the visit command's first slot. The raid overload also repositions the score label and swaps
 * the rank text for a medal texture on ranks 1 to 3. The kingdom-war overload hides the row when
 * no unit data is passed. Both overloads end by activating the row if it was inactive.
 */
using UnityEngine;
using NETWORK.Protocol;

public class CpUI_BattleInfo_Rank_Item : MonoBehaviour
{
    public UILabel m_UserName = null;
    public UILabel m_UserLevel = null;
    public UILabel m_UserScore = null;
    public UILabel m_UserRank = null;
    public UILabel m_BtnName = null;
    public UILabel m_ScoreText = null;

    public CpCmd m_CmdVisit = null;

    public UITexture m_RankMark = null;

    /// <summary>
    /// Sets the two fixed localized captions; both UpdateUI overloads call this, so the captions
    /// are refreshed on every row update.
    /// </summary>
    public void UpdateUI_KW()
    {
        Utility.SetTextWithFont(m_BtnName, KW.Get("STR_FRIEND_31_18"));
        Utility.SetTextWithFont(m_ScoreText, KW.Get("STR_RAID_00"));
    }

    public void UpdateUI(RAID_RANK_DATA data, int nCmdValue, CUnitData unitdata = null)
    {
        UpdateUI_KW();

        Utility.SetTextWithFont(m_UserName, data.szUserName, false);
        Utility.SetTextWithFont(m_UserLevel, data.byLevel.ToString());
        Utility.SetTextWithFont(m_UserScore, data.nScore.ToString());

        // The score value is placed just right of the score caption: caption x plus its rendered
        // width plus a 40-unit gap, e.g. caption at x 100 with relativeSize.x 3 and scale 26 gives
        // 100 + 78 + 40 = 218.
        Vector2 baseValue = m_ScoreText.relativeSize;
        float width = baseValue.x * m_ScoreText.transform.localScale.x;

        width = m_ScoreText.transform.localPosition.x + width + 40.0f;
        Vector3 v3Pos = m_UserScore.transform.localPosition;
        v3Pos.x = width;
        m_UserScore.transform.localPosition = v3Pos;

        // Ranks 1 to 3 get a medal texture and an empty rank label; any other value, including 0
        // or a negative ranking, is printed as a number and the medal is hidden.
        if (data.nRanking > 0 && data.nRanking <= 3)
        {
            switch (data.nRanking)
            {
                case 1:
                    {
                        CpTweenCmd.Texture(m_RankMark.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward01", 0, false, eShader.Alpha);
                        break;
                    }
                case 2:
                    {
                        CpTweenCmd.Texture(m_RankMark.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward02", 0, false, eShader.Alpha);
                        break;
                    }
                case 3:
                    {
                        CpTweenCmd.Texture(m_RankMark.gameObject, "UITexture_Icon_Rank", "Img_Raid_Reward03", 0, false, eShader.Alpha);
                        break;
                    }
            }

            m_RankMark.gameObject.SetActive(true);

            Utility.SetTextWithFont(m_UserRank, string.Empty);
        }
        else
        {
            Utility.SetTextWithFont(m_UserRank, data.nRanking.ToString());
            m_RankMark.gameObject.SetActive(false);
        }

        // Assumes the visit command already has at least one Value slot; the caller's value is
        // written into slot 0.
        m_CmdVisit.Value[0] = nCmdValue;

        if (false == gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }

    public void UpdateUI(KINGDOM_WAR_RANK_DATA data, int nCmdValue, CUnitData unitdata = null)
    {
        // In this overload unitdata is only checked for null: a missing unit hides the row and
        // leaves its labels as they were.
        if (null == unitdata)
        {
            gameObject.SetActive(false);
            return;
        }

        Utility.SetTextWithFont(m_UserName, data.szUserName, false);
        Utility.SetTextWithFont(m_UserLevel, data.byLevel.ToString());
        Utility.SetTextWithFont(m_UserRank, data.nRanking.ToString());
        Utility.SetTextWithFont(m_UserScore, data.nScore.ToString());

        m_CmdVisit.Value[0] = nCmdValue;

        // Lines up the level label against the name label with a 10-unit spacing; it runs after
        // both texts are set.
        CpLabel.SetLabelPos_Auto(CpLabel.eSortType.LEFT, m_UserLevel, m_UserName, 10.0f);

        UpdateUI_KW();

        if (false == gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }
    }
}
