/*
 * Loads gacha entries into a static map keyed by Code, reading them from the binary stream
 * returned by DataTblMgr.LoadBinary. Each entry holds an index, thirteen names and fifteen
 * code/rate pairs. If bFirst is false, the CSV file is read after two skipped lines, and each row
 * is checked against the cached entry with the same Code; mismatches are logged. If bFirst is
 * true, the map is written back as binary in the layout the reader expects.
 */
using UnityEngine;
using System.Text;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;

//////////////////////////////////////
// CGachaData
//////////////////////////////////////
// 랜덤박스 한개에 대한 정보
public class CGachaData
{
	public int nIdx;			// 일련번호
	public string Code;			// 고유코드

	/// <summary>
	/// Thirteen language slots. The read, compare and write loops each run exactly 13 times.
	/// </summary>
	public string[] Name = new string[13];		// 이름

	// 가챠 리스트
	public sGachaInfo[] aGacha;

	public CGachaData()
	{
		// Fifteen slots, matching the 15-iteration loops in Load.
		aGacha = new sGachaInfo[15];
	}
};

//////////////////////////////////////
// GachaTbl
//////////////////////////////////////
// 가챠 테이블
public class GachaTbl
{
	static Dictionary<string, CGachaData> m_mapData = new Dictionary<string , CGachaData>();

	public static void Load()
	{
		string name = "_bin_GCRateData";

		MemoryStream stream;
		BinaryReader reader;
		bool bFirst = DataTblMgr.LoadBinary(name, out stream, out reader);

		while( stream.Position < stream.Length )
		{
			CGachaData data = new CGachaData();

			data.nIdx = reader.ReadInt32();
			data.Code = reader.ReadString();

			// 이름 총언어
			for(int i = 0; i < 13; ++i)
			{
				data.Name[i] = reader.ReadString();
			}

			for(int i = 0; i < 15; ++i)
			{
				data.aGacha[i].Code = reader.ReadString();
				data.aGacha[i].nRate = reader.ReadInt32();
			}
			
			// The map is keyed by Code, so a repeated Code in the binary data makes Add throw.
			m_mapData.Add(data.Code, data);
		}

		if(bFirst == false)
		{
			CSVParser parser = new CSVParser();
			string strFileName = DataTblMgr.GetFileName(Define_Lms.DB_PATH_GachaData);
			if ( false == parser.LoadFile( strFileName) )
			{
				CpDebug.Log( "파일 읽기 실패임" + strFileName);
				stream.Close();
				reader.Close();
				return ;
			}

			// 첫 라인은 무시(1,2 라인이 주석이다.)
			parser.ReadLine();
			// 첫 라인은 무시(1,2 라인이 주석이다.)
			parser.ReadLine();

			UnityEngine.Debug.Log("Load Gacha Start");
			while(parser.ReadLine())
			{
                CpDebug.Log("Load Gacha TblRead");

				CGachaData data = new CGachaData();
				data.nIdx = parser.GetInt();
				data.Code = parser.GetString();

				UnityEngine.Debug.Log(data.Code);
				for(int i = 0; i < 13; ++i)
				{
					data.Name[i] = parser.GetString();
				}
				
				for(int i = 0; i < 15; ++i)
				{
					data.aGacha[i].Code = parser.GetString();
					data.aGacha[i].nRate = parser.GetInt();
				}

				// Rows are matched by Code, not by nIdx; nIdx is then compared like any other
				// field. A CSV Code that is missing from the map makes the indexer throw.
				CGachaData prev = m_mapData[data.Code];
				bool bSame = prev.nIdx == data.nIdx;
				for(int i = 0; i < 13; ++i)
				{
					if(prev.Name[i] != data.Name[i])
						bSame = false;
				}
				for(int i = 0; i < 15; ++i)
				{
					if(prev.aGacha[i].Code != data.aGacha[i].Code || prev.aGacha[i].nRate != data.aGacha[i].nRate)
						bSame = false;
				}

				if(bSame == false)
				{
					LOG.Log_Error( string.Format("!=* : csvfile = {0}",strFileName));
				}
			}
			parser.ReleaseFile();
        }

        stream.Close();
		reader.Close();

		if(bFirst == true)
		{
			FileStream fileStream = new FileStream(name, System.IO.FileMode.Create);
			BinaryWriter writer = new BinaryWriter(fileStream);

			Dictionary<string, CGachaData>.Enumerator iter = m_mapData.GetEnumerator();

			while(iter.MoveNext())
			{
				CGachaData data = iter.Current.Value;

				writer.Write(data.nIdx);
				writer.Write(data.Code);

				for(int i = 0; i < 13; ++i)
				{
					writer.Write(data.Name[i]);
				}

				for(int i = 0; i < 15; ++i)
				{
					writer.Write(data.aGacha[i].Code);
					writer.Write(data.aGacha[i].nRate);
				}
			}

			writer.Flush();
			fileStream.Flush();
			writer.Close();
			fileStream.Close();
		}
    }

	/// <summary>
	/// A null or unknown Code returns null without logging.
	/// </summary>
	public static CGachaData GetData(string Code)
	{
		if(Code == null)
		{
			return null;
		}

		CGachaData temp;
		if(!m_mapData.TryGetValue(Code, out temp))
		{
			return null;
		}
		
		return temp;
	}
}
