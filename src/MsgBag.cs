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

/// <summary>
/// Message ids of the unit comment board (MSGT.CHARBOARD), the protocol's MSGT_CHARBOARD ones. Each reply comes under the next id.
/// </summary>
public class MsgBagCharBoard
{
	public enum MSGID : short
	{
		CHARBOARD_INFO_REQ_C_TO_S = (short)NETWORK.Protocol.MSGT_CHARBOARD._CHARBOARD_INFO_REQ_C_TO_S,
		CHARBOARD_WRITE_REQ_C_TO_S = (short)NETWORK.Protocol.MSGT_CHARBOARD._CHARBOARD_WRITE_REQ_C_TO_S,
		CHARBOARD_RECOMMEND_REQ_C_TO_S = (short)NETWORK.Protocol.MSGT_CHARBOARD._CHARBOARD_RECOMMEND_REQ_C_TO_S,
		CHARBOARD_DELETE_REQ_C_TO_S = (short)NETWORK.Protocol.MSGT_CHARBOARD._CHARBOARD_DELETE_REQ_C_TO_S,
	}
}
