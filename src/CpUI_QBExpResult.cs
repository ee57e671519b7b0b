/*
 * Holds references for an experience result view: a title, six unit rows, the user's level, grade,
 * name and experience widgets, a max-level reward area with its button and collider, and quick
 * battle labels. It has no logic of its own.
 */
using UnityEngine;

public class CpUI_QBExpResult : MonoBehaviour
{
    public UILabel m_uITitle;
	public CpUI_QBExpResult_Item[] m_aItem = new CpUI_QBExpResult_Item[6];

	public UILabel m_ulUserRewardExp;

	public UILabel m_ulUserLvTitle;

	public UILabel m_ulUserGradeTitle;

	public UISprite m_usUserGrade;

	public UILabel m_ulUserName;

	public UILabel m_ulUserLv;

	public UILabel m_ulUserExpRate;

	public UISprite m_usUserExpGauge;

	public UISprite m_usStageMaxLvGague;

	public CpUI_ItemSlot m_RewardMaxItem;

	public CpUI_UnitIcon m_RewardMaxUnit;

	public UILabel m_ulMaxRewardTitle;

	public UILabel m_ulMaxRewardCnt;

	public UISprite m_usStageMaxLvButton;

	public UILabel m_ulStageMaxLvButtonReward;

	public BoxCollider m_StageMaxLvCol;

    public UILabel m_ulQuickBattleCnt;

    public UILabel m_ulQuickBattle5BtnTitle;

    public UILabel m_ulQuickBattleBtnTitle;
}
