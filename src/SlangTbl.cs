/*
 * Loads slang entries from a binary resource into a list; each entry is a ushort index, an ID
 * string and 13 per-language words. GetData looks entries up by list position.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CSlangData
{
	public ushort	wIdx;				// id
    public string strID;
	public string[]	strWord = new string[13];
	
	public CSlangData()
	{ 
	}
}

public class SlangTbl
{
	public SlangTbl(){ }
	
	static List<CSlangData> m_listData = new List<CSlangData>();
	
	public static int nCount
	{
		get { return m_listData.Count; }
	}

	public static void Load()
	{
        string fileName = "_bin_SlangData";
		CSlangData pEachData;
		
		MemoryStream memoryStream;
		BinaryReader binaryReader;
		
		bool bFileCopy = DataTblMgr.LoadBinary(fileName, out memoryStream, out binaryReader);
		
		while( memoryStream.Position < memoryStream.Length )
		{
			pEachData = new CSlangData();
			
			pEachData.wIdx 		= binaryReader.ReadUInt16();
			pEachData.strID 	= binaryReader.ReadString();
			
			for(int i = 0; i < 13; ++i)
				pEachData.strWord[i] = binaryReader.ReadString();
            
			m_listData.Add(pEachData);
		}
		
		return;
	}

    public static CSlangData GetData(ushort wIdx)
    {
		// Returns null when wIdx is at or past the count. Otherwise it returns the entry at that
		// list position, which is not checked against the entry's own wIdx field.
		if(wIdx < 0 || wIdx >= nCount)
			return null;
		
		return m_listData[(int)wIdx];
	}

}
