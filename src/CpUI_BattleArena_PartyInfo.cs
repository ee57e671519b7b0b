/*
 * Fills one battle arena opponent card with rank, level and name, the party leader's icon, and the
 * summed power of all the opponent's parties. The challenge button sprite turns gray when
 * Check_InitBtn with CNT returns true. UpdateUI_KW sets localized captions that UpdateUI then
 * partly overwrites, and UpdateUI_LabelPos lays out the labels separately.
 */
using UnityEngine;

[AddComponentMenu("Cp/GUI/BattleArena/CpUI_BattleArena_PartyInfo")]
public class CpUI_BattleArena_PartyInfo : MonoBehaviour {

	/// <summary> 위에 캡틴 아이콘 UI </summary>
	public CpUI_UnitIcon	m_cpParty;

	/// <summary> 누구의 파티 정보 인가? </summary>
	public UILabel		m_ulName;
	public UILabel		m_ulRank_Title;
	public UILabel		m_ulRank_Value;
	public UILabel		m_ulRank_ValueTitle;
	public UILabel		m_ulPower;
	public UILabel		m_ulPowerValue;
	public UILabel		m_ulBtn;
	public UISprite		m_usBtn;

	public void UpdateUI_KW()
	{
		// 도전 하기 다국어
		Utility.SetTextWithFont( m_ulBtn, KW.Get( "STR_BA_CHALLENGE" ), true, true);

		Utility.SetTextWithFont(m_ulRank_Title, KW.Get( "STR_BA_RANK01" ), true, true );
		Utility.SetTextWithFont(m_ulRank_ValueTitle, KW.Get( "STR_MESSAGE_22" ), true, true );
		Utility.SetTextWithFont(m_ulPower, KW.Get( "STR_POWER_00" ), true, true );

	}


	public void UpdateUI( CBAUserInfo info )
	{
		UpdateUI_KW();

		float fPower = 0.0f;
		// Adds power over BattleArena.PartyCnt parties of six slots each, skipping slots whose
		// unit has no table entry; unlike the popup, the float total is shown untruncated.
		for( int i = 0; i < BattleArena.PartyCnt; ++i )
			for( int j= 0; j < 6; ++j )
			{
				if( info.m_Party[i][j].unit.tbl == null )
					continue;

				// 전투력 이렇게 함수에서 가져오면 됨
				fPower += CUnit.Calc_Power( info.m_Party[i][j].unit );
			}

		// 대장 아이콘 띄우기
		if( info.m_Party[0].Leader != null )
		{
			m_cpParty.UpdateUI( info.m_Party[0].Leader, true, true, true );
			m_cpParty.gameObject.SetActive(true);
		}
		else m_cpParty.gameObject.SetActive(false);


		// 도전 버튼 활성 비활성화 필요한 함수
		if( BattleArena.Check_InitBtn( BattleArena.eInitType.CNT ) )
			m_usBtn.spriteName = "Img_Box00_Gray";
		else
			m_usBtn.spriteName = "Btn_RN02";

		// UI 설정
		string strLv = "Lv." + info.nLv.ToString() + "\n" + info.strName;
		// The name label gets two lines; level 42, for example, gives "Lv.42" with the name on the
		// next line.
		Utility.SetTextWithFont( m_ulName, strLv, false , true );

		CpLabel.ResizeLabel( m_ulName, 0f );

		// This overwrites the localized caption set by UpdateUI_KW with the literal POWER.
		Utility.SetTextWithFont( m_ulPower, "POWER", true, true);
		Utility.SetTextWithFont(m_ulPowerValue, fPower.ToString(), true, true );

		Utility.SetTextWithFont(m_ulRank_Value, info.nRank.ToString(), true, true );
	}

	/// <summary>
	/// Chains the rank title, value and value caption with gaps of 10 and 4, then sorts the power
	/// caption beside its value; UpdateUI does not call this.
	/// </summary>
	public void UpdateUI_LabelPos()
	{
		CpLabel.SetLabelPos_Auto( CpLabel.eSortType.LEFT, m_ulRank_Title, m_ulRank_Value, 10f );
		CpLabel.SetLabelPos_Auto( CpLabel.eSortType.LEFT, m_ulRank_Value, m_ulRank_ValueTitle, 4f );
		CpLabel.SetLabelPos_Auto( CpLabel.eSortType.RIGHT, m_ulPowerValue, m_ulPower, 10f );

	}
}
