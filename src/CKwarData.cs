using UnityEngine;

/// <summary>
/// Time window fields default to -1, meaning unset until assigned.
/// </summary>
public class CKwarData
{
	public ushort nIdx;			    // 분야 고유번호
	public string AreaCode;		    // 분야 코드
	public int nDailyCode;		    // 분야 Main, Sub 코드
	public int nStart_Hour; 	    // 시작시간
	public int nStart_Minute;	    // 시작분
	public int nEnd_Hour;		    // 끝시
	public int nEnd_Minute;		    // 끝분

	public CKwarData()
	{
		nIdx = 0;
		nDailyCode = -1;
		nStart_Hour = -1;
		nStart_Minute = -1;
		nEnd_Hour = -1;
		nEnd_Minute = -1;
		AreaCode = string.Empty;
	}
};
