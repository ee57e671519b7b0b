/*
 * Loads the localized string table into a static map from a code to thirteen texts, one per
 * language slot. Entries come from the binary stream returned by DataTblMgr.LoadBinary. With
 * bFirst false, the CSV file is read after one skipped line and each row is compared with the
 * cached texts. With bFirst true, the map is written back as binary in code-then-texts order. Get
 * returns the text for the current language or for a given one.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

//////////////////////////////////////
// CKW
//////////////////////////////////////
// 문자열 한개에 대한 정보
public class CKW
{
	public string code;	    // 서버에서 해당 문자열을 알아보기 위한 코드
	public string[] aText = new string[13]; // 보여질 문자열
};

//////////////////////////////////////
// KW
//////////////////////////////////////
// 문자열 테이블
public class KW
{
	private static Dictionary<string, CKW> m_mapData = new Dictionary<string, CKW>();

	public static void Load()
	{
		string name = "_bin_StringData";

		MemoryStream stream;
		BinaryReader reader;
		bool bFirst = DataTblMgr.LoadBinary(name, out stream, out reader);
		while( stream.Position < stream.Length )
		{
			CKW data = new CKW();

			data.code = reader.ReadString();

			for(int a=0; a<13; ++a )
			{
				data.aText[a] = reader.ReadString();
			}

			m_mapData.Add(data.code, data);
		}
		if(bFirst == false)
		{
			string strFileName = DataTblMgr.GetFileName(Define_Lms.DB_PATH_StringData);

			CSVParser parser = new CSVParser();
			
			if ( false == parser.LoadFile( strFileName) )
			{
				CpDebug.Log( "File Read Fail" + strFileName);
				stream.Close();
				reader.Close();
				return ;
			}
			
			parser.ReadLine();
			while( parser.ReadLine() )
			{
				CKW data = new CKW();
				
				data.code = parser.GetString();
				for(int a=0; a<13; ++a )
				{
					data.aText[a] = parser.GetString();
				}
				
				// Rows are matched by code, so the indexer throws for a code missing from the
				// cache.
				CKW prev = m_mapData[data.code];
				bool bSame = true;
				for(int a=0; a<13; ++a )
				{
					if(prev.aText[a] != data.aText[a])
						bSame = false;
				}

				if(bSame == false)
				{
					LOG.Log_Error(string.Format("!=* : csvfile = {0}", strFileName));
				}
			}
			
			parser.ReleaseFile();
		}
		
		stream.Close();
		reader.Close();
		
		// 바이너리화 한다
		if(bFirst == true)
		{
			FileStream fileStream = new FileStream(name, System.IO.FileMode.Create);
			BinaryWriter writer = new BinaryWriter(fileStream);
			
			Dictionary<string, CKW>.Enumerator iter = m_mapData.GetEnumerator();
			while ( iter.MoveNext() )
			{
				writer.Write(iter.Current.Value.code);

				for(int a=0; a<13; ++a )
				{
					writer.Write(iter.Current.Value.aText[a]);
				}
			}

			writer.Flush();
			fileStream.Flush();
			writer.Close();
			fileStream.Close();
		}

	}
	
	// 검색 키워드에 맞는 문자열을 검색한다
	public static string Get(string KeyWord)
	{
		// A null or unknown key returns an error string that contains the key, rather than
		// throwing.
		if(KeyWord == null)
		{
			return "Error : string Null (" + KeyWord + ")" ;
		}
		
		CKW temp;
		
		if(!m_mapData.TryGetValue(KeyWord, out temp) )
		{
			return "Error : string Null (" + KeyWord + ")" ;
		}

		// The language index comes from Main.m_eLanguage and is not range-checked here, unlike in
		// the overload below.
		return temp.aText[(int)Main.m_eLanguage];
	}

	// 언어 설정값을 param으로 넘기는 버전
	public static string Get(eLanguage type, string KeyWord)
	{
		// A language outside 0 to 12, a null key or an unknown key all return "NONE".
		if(KeyWord == null || (int)type < 0 || (int)type >= 13 )
		{
			return "NONE";
		}
		
		CKW temp;
		
		if(!m_mapData.TryGetValue(KeyWord, out temp) )
		{
			return "NONE";
		}
		
		return temp.aText[(int)type];
	}

};
