//--------------------------------------------------------------------
// 이름 : StringExt
// 용도 : 문자열 확장 (null 이나 빈 문자열 검사)
//--------------------------------------------------------------------
public static class StringExt
{
	public static bool IsEmpty(this string str)
	{
		return string.IsNullOrEmpty(str);
	}
}
