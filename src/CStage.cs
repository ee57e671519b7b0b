using NETWORK.Protocol;

/// <summary>
/// One stage of an area: its table row, the server's record of it (m_Data) and the client's
/// unlock flag and tag type. Level, Exp, CurProcCnt and BossClear read and write that record.
/// </summary>
public class CStage
{
	// 스테이지 태그 (서버의 byState)
	public enum eType
	{
		None,
		Default,
		New,
		ExpX2,
		DropX2,
	}

	public string		code;
	public bool			bUnlock;
	public eType		type;
	public CStageData	tbl;
	public STAGE_DATA	m_Data;			// 서버 스테이지 정보
	public bool			responsibility;

	public CStage()
	{
		code			= string.Empty;
		bUnlock			= false;
		type			= eType.None;
		tbl				= null;
		m_Data			= new STAGE_DATA(true);
		responsibility	= false;
	}

	public byte Level
	{
		get { return m_Data.byLevel; }
		set { m_Data.byLevel = value; }
	}

	public ushort Exp
	{
		get { return m_Data.wExp; }
		set { m_Data.wExp = value; }
	}

	public ushort CurProcCnt
	{
		get { return m_Data.wCurProcCnt; }
		set { m_Data.wCurProcCnt = value; }
	}

	public byte BossClear
	{
		get { return m_Data.byBossClear; }
		set { m_Data.byBossClear = value; }
	}
}
