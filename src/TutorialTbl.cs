/*
 * Reads tutorial steps from a binary data file and files each one under two keys. Its nQuater
 * value picks one of five dictionaries, and its nIdx is the key inside that dictionary. Load must
 * run before GetData, because the dictionaries are created there.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class TutorialTbl
{
	private static System.Collections.Generic.Dictionary<long, CTutorialData>[]	m_mapData = new Dictionary<long, CTutorialData>[5];

	public static void Load()
	{
		for( int i=0; i<5; ++i)
		{
			if(m_mapData[i] == null)
			{
				m_mapData[i] = new Dictionary<long,CTutorialData>();
			}
		}
		
		string strFile = "_bin_TutorialData";
		
		MemoryStream ms;
		BinaryReader reader;

		bool bResult = DataTblMgr.LoadBinary(strFile, out ms, out reader);

		while(ms.Position < ms.Length)
		{
			CTutorialData eachData = new CTutorialData();
			eachData.nIdx = reader.ReadInt64();
			eachData.nQuater = reader.ReadInt32();
			eachData.Code = reader.ReadString();
			eachData.nMsgBox = reader.ReadInt32();
			eachData.nDir	= reader.ReadInt32();
			eachData.nX	= reader.ReadInt32();
			eachData.nY	= reader.ReadInt32();
			eachData.nWidth	= reader.ReadInt32();
			eachData.nHeight	= reader.ReadInt32();
			eachData.cmd = reader.ReadString();
			eachData.nCmdVal = reader.ReadInt32();
			eachData.HelpMsg = reader.ReadString();
			
			// Ten line entries follow, each read as name, line, image and an Int32 position.
			for( int i=0; i<10; ++i)
			{
				eachData.aLineInfo[i].name = reader.ReadString();
				eachData.aLineInfo[i].line = reader.ReadString();
				eachData.aLineInfo[i].image = reader.ReadString();
				eachData.aLineInfo[i].nPos = reader.ReadInt32();
			}

			eachData.EventTitle = reader.ReadString();
			eachData.EventDesc = reader.ReadString();

			// nQuater must be 0 to 4 or the array index throws; a repeated nIdx within one nQuater
			// makes Add throw.
			m_mapData[eachData.nQuater].Add(eachData.nIdx, eachData);
		}
	}

	public static CTutorialData GetData( int nQuater, long nIdx)
	{
		CTutorialData pData = null;
		
		// A missing step is only logged and null is returned, so callers must check the result.
		if(m_mapData[nQuater].TryGetValue(nIdx, out pData) == false)
		{
			CpDebug.Log("튜토리얼 정보 없음 nIdx = "+ nIdx + ", nQuater = " + nQuater);
		}
		
		return pData;
	}
}
