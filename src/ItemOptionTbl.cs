/*
 * Loads item option tables into a static map keyed by code. Each table has an index, a name and
 * ten rows of option id, minimum, maximum and rate. Data comes from the binary stream returned by
 * DataTblMgr.LoadBinary. With bFirst false, the CSV file is compared with the cache by code and
 * differences are logged; with bFirst true, the map is written back as binary in the same field
 * order. GetData returns null for a null or unknown code.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

//////////////////////////////////////
// CItemOptionData
//////////////////////////////////////
// 아이템 옵션에 대한 정보

public class CItemOptionRateInfo
{
	public int nOption;			// 옵션
	/// <summary>
	/// Stored as a 32-bit float. It is read with ReadSingle and written with Write(float), so the
	/// binary round trip keeps the exact bits.
	/// </summary>
	public float fMin;			// 최소수치
	public float fMax;			// 최대수치
	public int nRate;			// 가챠 확률

	public CItemOptionRateInfo()
	{
		nOption = 0;

		fMin = 0;

		fMax = 0;

		nRate = 0;
	}
};

// 아이템 옵션 하나에 대한정보
public class CItemOptionData
{
	// 데이터
	public int nIdx;				// 순번
	public string code;				// 고유코드
	public string name;				// 옵션이름
	public CItemOptionRateInfo[] aOption;	// 옵션 리스트

	public CItemOptionData()
	{
		nIdx = 0;
		code = string.Empty;
		name = string.Empty;

		// Ten rows, each created up front. The loops in Load read, compare and write exactly ten.
		aOption = new CItemOptionRateInfo[10];

		for(int i=0; i<10; i++)
		{
			aOption[i] = new CItemOptionRateInfo();
		}
	}

};

//////////////////////////////////////
// ItemOptionTbl
//////////////////////////////////////
// 아이템 옵션 테이블
public class ItemOptionTbl
{
	private static Dictionary<string, CItemOptionData> m_mapData = new Dictionary<string, CItemOptionData>();

	public static void Load()
	{
		string name = "_bin_ItemOptionData";

		MemoryStream stream;
		BinaryReader reader;
		bool bFirst = DataTblMgr.LoadBinary(name, out stream, out reader);

		while( stream.Position < stream.Length )
		{
			CItemOptionData data = new CItemOptionData();

			data.nIdx = reader.ReadInt32();
			data.code = reader.ReadString();
			data.name = reader.ReadString();
			
			for(int i = 0; i < 10; ++i)
			{
				data.aOption[i].nOption = reader.ReadInt32();
				data.aOption[i].fMin = reader.ReadSingle();
				data.aOption[i].fMax = reader.ReadSingle();
				data.aOption[i].nRate = reader.ReadInt32();
			}

			// The map is keyed by code, and a repeated code makes Add throw.
			m_mapData.Add(data.code, data);
		}

		if(bFirst == false)
		{
			string strFileName = DataTblMgr.GetFileName(Define_Lms.DB_PATH_ItemOptionData);

			CSVParser parser = new CSVParser();
			if(false == parser.LoadFile(strFileName))
			{
				CpDebug.Log("파일 읽기 실패임" + strFileName);
				stream.Close();
				reader.Close();
				return ;
			}

			// 첫 라인은 무시(1,2 라인이 주석이다.)
			parser.ReadLine();
			// 첫 라인은 무시(1,2 라인이 주석이다.)
			parser.ReadLine();
			
			while ( parser.ReadLine() )
			{
				CItemOptionData data = new CItemOptionData();
				data.nIdx = parser.GetInt();
				data.code = parser.GetString();
				data.name = parser.GetString();
				
				for(int i = 0; i < 10; ++i)
				{
					data.aOption[i].nOption = parser.GetInt();
					data.aOption[i].fMin = parser.GetFloat();
					data.aOption[i].fMax = parser.GetFloat();
					data.aOption[i].nRate = parser.GetInt();
				}

				// Rows are matched by code, so the indexer throws for a CSV code that the cache
				// lacks.
				CItemOptionData prev = m_mapData[data.code];
				bool bSame = prev.nIdx == data.nIdx && prev.name == data.name;
				for(int i = 0; i < 10; ++i)
				{
					// Floats are compared with exact equality. A CSV value that parses to a
					// slightly different float is reported as a change.
					if(prev.aOption[i].nOption != data.aOption[i].nOption || prev.aOption[i].fMin != data.aOption[i].fMin
						|| prev.aOption[i].fMax != data.aOption[i].fMax || prev.aOption[i].nRate != data.aOption[i].nRate)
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
			
			Dictionary<string, CItemOptionData>.Enumerator iter = m_mapData.GetEnumerator();
			while ( iter.MoveNext() )
			{
				CItemOptionData data = iter.Current.Value;

				writer.Write(data.nIdx);
				writer.Write(data.code);
				writer.Write(data.name);

				for(int i = 0; i < 10; ++i)
				{
					writer.Write(data.aOption[i].nOption);
					writer.Write(data.aOption[i].fMin);
					writer.Write(data.aOption[i].fMax);
					writer.Write(data.aOption[i].nRate);
				}
			}

			writer.Flush();
			fileStream.Flush();
			writer.Close();
			fileStream.Close();
		}
	}
	
	public static CItemOptionData GetData(string Code)
	{
		if(Code == null)
		{
			return null;
		}

		CItemOptionData temp;
		if( !m_mapData.TryGetValue(Code, out temp))
		{
			return null;
		}
		
		return temp;
	}
}
