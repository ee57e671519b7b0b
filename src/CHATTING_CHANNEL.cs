/// <summary>
/// Two channel groups, each a BEGIN/END bound pair: 1 to 500 and 501 to 1000.
/// </summary>
public enum CHATTING_CHANNEL
{
	SERDIN_BEGIN = 1,
	SERDIN_END = 500,

	CANABAN_BEGIN = 501,
	CANABAN_END = 1000,    
}
