/// <summary>
/// The four effect steps of the store reward popup, in play order; CNT sizes the per-step arrays
/// and the second index of CpUI_Store_Reward.m_strUnitEffect.
/// </summary>
public enum eRewardEffectStep
{
	Step0,
	Step1,
	Step2,
	Step3,
	CNT
}
