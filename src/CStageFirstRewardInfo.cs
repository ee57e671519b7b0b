//--------------------------------------------------------------------
// 이름 : CStageFirstRewardInfo
// 용도 : 스테이지 첫 클리어 보상 (aFirst_Reward) 칸 수
//--------------------------------------------------------------------
public class CStageFirstRewardInfo
{
	public enum eREWARD { CNT = 6 }
}
