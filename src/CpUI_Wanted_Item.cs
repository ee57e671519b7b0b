using UnityEngine;

/// <summary>
/// One row of the bounty list, filled by CpUI_Wanted.UpdateUI_Slot.
/// </summary>
public class CpUI_Wanted_Item : MonoBehaviour {

	public UILabel m_Title; // 몬스터 제목
	public UILabel m_Desc;  // 몬스터 설명
	public UITexture m_RewardIcon; // 보상 아이콘
	public UILabel m_Reward;  // 텍스트
	public UILabel m_ulChallenge; // 도전하기

	/// <summary>
	/// Only indices 0 to 4 are filled by the list.
	/// </summary>
	public CpUI_UnitIcon[] m_aUnitIcon = new CpUI_UnitIcon[6];

}
