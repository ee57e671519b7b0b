/*
 * Loads two keyed tables from binary resources. S_KW maps a keyword to 13 per-language strings,
 * and StoryTbl maps a story code to a CStoryData of ten dialogue lines. Each Load reads records
 * until the stream position reaches its length and adds them to a static dictionary. Load must
 * therefore run before Get or GetData, and a duplicate key makes Dictionary.Add throw.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class S_KW
{
	public struct S_TKW
	{
		public string[] aText;
		public void Init()
		{
			if( aText == null )
				aText = new string[13];
			
			for( int i =0; i < 13; i++ )
				aText[i] = string.Empty;
		}
	}
	/// <summary>
	/// Shared scratch slot that Get fills through TryGetValue, so it always holds the entry from
	/// the most recent lookup.
	/// </summary>
	static S_TKW m_data;
	
	public S_KW(){}
	
	static Dictionary<string, S_TKW> m_mapData = new Dictionary<string, S_TKW>();
	public static void Load()
	{
        string fileName = "_bin_StoryStrData";
		
		MemoryStream memoryStream;
		BinaryReader binaryReader;
		
		bool bFileCopy = DataTblMgr.LoadBinary(fileName, out memoryStream, out binaryReader);
		
		while( memoryStream.Position < memoryStream.Length )
		{
			S_TKW pEachData = new S_TKW();
			pEachData.Init();
			
			string szKeyword = binaryReader.ReadString();
			
			for(int i = 0; i < 13; ++i)
				pEachData.aText[i] = binaryReader.ReadString();
			
			m_mapData.Add( szKeyword, pEachData);
		}
		
		return;
	}

	/// <summary>
	/// Returns "NONE" for a null or unknown keyword; otherwise the text at index Main.m_eLanguage,
	/// which must lie in 0..12 to fit the 13-slot array.
	/// </summary>
	public static string Get(string KeyWord)
	{
		if(KeyWord == null)
		{
			return "NONE";
		
		}
		if(!m_mapData.TryGetValue(KeyWord, out m_data))
		{
			return "NONE";
		}
		
		return m_data.aText[ (int)Main.m_eLanguage ];
	}
}

public class CStoryData
{
	public long nIdx;
	public string Code;
	public sQuestInfo[]	aLineInfo;
	public int nToLobby;
	
	public CStoryData()
	{
		nIdx = -1;
		Code = string.Empty;
		aLineInfo = new sQuestInfo[10];
		for(int i = 0; i < 10; ++i)
			aLineInfo[i].Init();
		nToLobby = -1;
	}
}

public class StoryTbl
{
	public StoryTbl(){}

	static Dictionary<string, CStoryData> m_mapData = new Dictionary<string, CStoryData>();
	
	public static void Load()
	{
        string fileName = "_bin_StoryData";
		CStoryData pEachData;
		
		MemoryStream memoryStream;
		BinaryReader binaryReader;
		
		bool bFileCopy = DataTblMgr.LoadBinary(fileName, out memoryStream, out binaryReader);
		
		// Each record is an Int64 index, the code, then ten lines of name, line and image strings
		// plus an Int32 position, then an Int32 lobby value, read in exactly this order.
		while( memoryStream.Position < memoryStream.Length )
		{
			pEachData = new CStoryData();
			
			pEachData.nIdx 		= binaryReader.ReadInt64();
			pEachData.Code 		= binaryReader.ReadString();
			
			for(int i = 0; i < 10; ++i)
			{
				pEachData.aLineInfo[i].name	= binaryReader.ReadString();
				pEachData.aLineInfo[i].line	= binaryReader.ReadString();
				pEachData.aLineInfo[i].image	= binaryReader.ReadString();
				pEachData.aLineInfo[i].nPos		= binaryReader.ReadInt32();
			}
			
			pEachData.nToLobby 	    = binaryReader.ReadInt32();
			
			m_mapData.Add(pEachData.Code, pEachData);
		}
		
		return;
	}
	
	public static CStoryData GetData( string Code ) {

		if(Code == null)
			return null;

		CStoryData ret;
		if(!m_mapData.TryGetValue(Code, out ret)){
			return null;
		}
		
		return ret;
	}
}
