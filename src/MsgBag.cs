/// <summary>
/// Message ids of the user line (MSGT.USER) that the client sends by name. Each reply comes
/// under the next id (Net.Init registers it there).
/// </summary>
public class MsgBagUser
{
	public enum MSGID : short
	{
		CONNECTREWARD_TAKE_REQ_C_TO_S = 163,		// 접속 보상 받기 ( 응답 164 )
	}
}
