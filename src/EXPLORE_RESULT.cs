/// <summary>
/// 작전 결과: the explore event reply kept until its event is shown. nResult is the
/// eExploreEvent; the reward fields hold what was gained and the others the new totals.
/// </summary>
public struct EXPLORE_RESULT
{
	public bool	bValid;
	public int	nResult;
	public int	nRewardSp;
	public int	nSp;
	public int	nRewardAp;
	public int	nAp;
	public int	nRewardMoney;
	public int	nMoney;
	public int	nRewardExp;
	public int	nExp;
	public byte	byLvUp;

	public void Init()
	{
		bValid			= false;
		nResult			= 0;
		nRewardSp		= 0;
		nSp				= 0;
		nRewardAp		= 0;
		nAp				= 0;
		nRewardMoney	= 0;
		nMoney			= 0;
		nRewardExp		= 0;
		nExp			= 0;
		byLvUp			= 0;
	}
}
