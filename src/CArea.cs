/*
 * Holds one area's code, unlock flag, table row and stage list; a new instance starts locked and
 * empty.
 */
using System.Collections.Generic;
using NETWORK;

public class CArea
{
	public string		code;
	public bool			bUnlock;
	public CAreaData	tbl;
	public List<CStage>	aStage;

	public CArea()
	{
		code	= string.Empty;
		bUnlock	= false;
		tbl		= null;
		aStage	= new List<CStage>();
		aStage.Clear();
	}
}
