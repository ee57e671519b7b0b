// 테이블 로드 중 오류 기록
public static class LOG
{
	public static void Log_Error(string strMsg)
	{
		CpDebug.Log(strMsg);
	}
}
