/*
 * Holds a reward entry's references: a title, six reward slots, and the cost and gold labels.
 */
using UnityEngine;

public class CpUI_QBRewardItem : MonoBehaviour
{
    public UILabel m_ulTitle;

    public CpUI_RewardSlot[] m_aReward = new CpUI_RewardSlot[6];

	public UILabel m_ulCost;

	public UILabel m_ulRewardGold;
}
