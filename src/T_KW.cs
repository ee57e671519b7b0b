/*
 * Loads a keyword table from a binary data file into a static dictionary, then answers lookups for
 * a keyword's text in the current language or for its type. Load must run before Get or
 * GetStrType. A null or unknown key gets a placeholder instead of an exception.
 */
using System.Collections.Generic;
using UnityEngine;
using System.IO;

public class T_KW 
{    
	public struct S_TKW
	{
		public int  nType;    //0 일반 문자열 1. 효과
		public string[]	strText;    
	}
	
	/// <summary>
	/// Shared scratch record that Get and GetStrType both write their lookup result into, so each
	/// call overwrites what the previous one left.
	/// </summary>
	static S_TKW m_data;
	static string m_Text;
	private static Dictionary<string, S_TKW>	m_mapData = new Dictionary<string, S_TKW>();

	public static void Load()
	{
		string strFile = "_bin_TutorialStrData";

		MemoryStream ms;
		BinaryReader reader;
		
		bool bResult = DataTblMgr.LoadBinary(strFile, out ms, out reader);
		

		// Each record is a keyword, an Int32 type and 13 strings, read in that order until the
		// stream is used up. A repeated keyword makes Dictionary.Add throw.
		while(ms.Position < ms.Length)
		{
			S_TKW EachData;
			EachData.strText = new string[13];

			string Keyword = reader.ReadString();
			EachData.nType = reader.ReadInt32();
			
			for(int i = 0; i < 13; ++ i)
			{
				EachData.strText[i] = reader.ReadString();
			}
			
			m_mapData.Add(Keyword, EachData);
		}
	}

    public static string Get(string KeyWord)
    {
        if(KeyWord == null)
        {
            m_data.strText = new string[13];
            // A null key yields the string NONE, placed in the slot that (int)Main.m_eLanguage
            // selects.
            m_data.strText[(int)(Main.m_eLanguage)] = "NONE";
            return m_data.strText[(int)(Main.m_eLanguage)];
        }

        if(m_mapData.TryGetValue(KeyWord, out m_data) == false)
        {
            m_data.strText = new string[13];
            m_data.strText[(int)(Main.m_eLanguage)] = "NONE";
            return m_data.strText[(int)(Main.m_eLanguage)];
        }
        
        return m_data.strText[(int)(Main.m_eLanguage)];
    }
    public static int GetStrType(string KeyWord)
    {
        if(KeyWord == null)
        {
            m_data.nType = -1;
            return m_data.nType;
        }

        if(m_mapData.TryGetValue(KeyWord, out m_data) == false)
        {
            m_data.nType = -1;
            return m_data.nType;
        }
        
        return m_data.nType;
    }
}
