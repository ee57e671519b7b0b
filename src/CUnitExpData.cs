public class CUnitExpData
{
	public int nLv;

	/// <summary>
	/// Six cumulative exp entries per level, each paired with the previous level's total.
	/// </summary>
	public int[] aPrevNeedTotalExp = new int[6];		// #14858, 14858, 이전 누적치 정보 추가
	public int[] aNeedTotalExp = new int[6];
}
