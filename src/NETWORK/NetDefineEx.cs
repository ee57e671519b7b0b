namespace NETWORK
{
	// 결과 코드 : 엔진(서버 공용) 알림
	public class ENGINE
	{
		public enum NTF
		{
			GOLDTREE_TAKE_COOLTIME = 1,		// 황금나무 : 아직 쿨타임
		}
	}

	public enum CNSTMAX
	{
		PC_MAX_OTHERS_COUNT = 32,			// ACT_SKILL_HIT_LIST_RES_S_TO_C.aDmgInfo 의 크기
	}
}
