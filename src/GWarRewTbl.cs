/*
 * Loads the ranked reward table into a static map keyed by nIdx, reading records first from the
 * binary stream that DataTblMgr.LoadBinary hands back. When LoadBinary returns bFirst false, the
 * CSV file named through DataTblMgr.GetFileName is also parsed, and each row is compared with the
 * cached record of the same nIdx; any difference is logged. When bFirst is true, the whole map is
 * written back to a binary file under the same name. The reader loop, the CSV loop and the writer
 * must all keep one field order: nIdx, Code, nRange, three rewards of type, code and value, then
 * Descript.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// One reward slot. Init marks it unset with -1 for type and value and an empty code.
/// </summary>
public struct sGWarRewardInfo
{	
	public int nType;	// eContGoods_Type 타입
	public string Code;
	public int nValue;

	public void Init()
	{
		nType = -1;
		Code = string.Empty;
		nValue = -1;
	}
}

public class CGWarRewData
{
	public int nIdx;
	public string Code;
	public int nRange;	// 현재 순위에서 참여 인수 * 퍼센티지 만큼의 랭킹이 보상받음
	/// <summary>
	/// The array always has three slots, and every loop in Load reads or writes exactly three.
	/// Changing the size means changing all of those loops as well.
	/// </summary>
	public sGWarRewardInfo[] aReward = new sGWarRewardInfo[3];
	public string Descript;



	public CGWarRewData()
	{
		nIdx = -1;
		Code = string.Empty;
		nRange = -1;
		
		for(int i=0; i<3; i++)
		{
			// The array holds structs, so Init runs on each element in place, not on a copy.
			aReward[i].Init();
		}
		Descript = string.Empty;
	}

};

public class GWarRewTbl
{
	static Dictionary<int, CGWarRewData> m_mapData = new Dictionary<int, CGWarRewData>();

	public static void Load()
	{
		string name = "_bin_GWarRewData";
		
		MemoryStream stream;
		BinaryReader reader;
		bool bFirst = DataTblMgr.LoadBinary(name, out stream, out reader);

		// Reads records until the stream is used up, so an empty stream leaves the map empty.
		while( stream.Position < stream.Length)
		{
			CGWarRewData data = new CGWarRewData();

			data.nIdx	= reader.ReadInt32();
			data.Code = reader.ReadString();

			data.nRange = reader.ReadInt32();

			for(int i=0; i<3; i++)
			{
				data.aReward[i].nType	= reader.ReadInt32();
				data.aReward[i].Code	= reader.ReadString();
				data.aReward[i].nValue	= reader.ReadInt32();
			}

			data.Descript = reader.ReadString();
			
			// Add throws on a repeated nIdx, so every index in the binary data must be unique.
			m_mapData.Add(data.nIdx, data);
		}

		if(bFirst == false)
		{
			CSVParser parser = new CSVParser();
			string strFilename = DataTblMgr.GetFileName(Define_Lms.DB_PATH_GWarRewData);
			if(false == parser.LoadFile(strFilename))
			{
				CpDebug.Log("파일 읽기 실패임" + strFilename);
				stream.Close();
				reader.Close();
				return ;
			}

			// 첫 라인은 무시(1,2 라인이 주석이다.)
			parser.ReadLine();
			// 첫 라인은 무시(1,2 라인이 주석이다.)
			parser.ReadLine();

			while (parser.ReadLine() )
			{
				CGWarRewData data	= new CGWarRewData();
				data.nIdx	= parser.GetInt();
				data.Code	= parser.GetString();

				data.nRange = parser.GetInt();

				for(int i=0; i<3; i++)
				{
					data.aReward[i].nType	= parser.GetInt();
					data.aReward[i].Code	= parser.GetString();
					data.aReward[i].nValue	= parser.GetInt();
				}

				data.Descript = parser.GetString();

				// Each CSV row's nIdx must already be in the map, because the indexer throws for
				// an absent key. CSV rows are only compared here and never stored.
				CGWarRewData prev = m_mapData[data.nIdx];
				bool bSame = prev.Code == data.Code && prev.nRange == data.nRange && prev.Descript == data.Descript;
				for(int i=0; i<3; i++)
				{
					if(prev.aReward[i].nType != data.aReward[i].nType || prev.aReward[i].Code != data.aReward[i].Code || prev.aReward[i].nValue != data.aReward[i].nValue)
						bSame = false;
				}

				if(bSame == false)
				{
					LOG.Log_Error(string.Format("!=* : csvfile = {0}", strFilename));
				}
			}
			parser.ReleaseFile();
		}
		
		stream.Close();
		reader.Close();
		
		// Writes the records in dictionary enumeration order, using the same field layout the
		// reader loop expects.
		if(bFirst == true)
		{
			FileStream fileStream = new FileStream(name, System.IO.FileMode.Create);
			BinaryWriter writer = new BinaryWriter(fileStream);

			Dictionary<int, CGWarRewData>.Enumerator iter = m_mapData.GetEnumerator();
			while ( iter.MoveNext() )
			{
				CGWarRewData data = iter.Current.Value;

				writer.Write(data.nIdx);
				writer.Write(data.Code);
				writer.Write(data.nRange);

				for(int i=0; i<3; i++)
				{
					writer.Write(data.aReward[i].nType);
					writer.Write(data.aReward[i].Code);
					writer.Write(data.aReward[i].nValue);
				}

				writer.Write(data.Descript);
			}
			
			writer.Flush();
			fileStream.Flush();
			writer.Close();
			fileStream.Close();
		}
	}

	public static CGWarRewData GetData(int nIdx)
	{
		CGWarRewData temp;
		// On a miss, TryGetValue leaves temp null, so null is returned after the log line.
		if( !m_mapData.TryGetValue(nIdx, out temp))
		{
			CpDebug.Log("Not Found GWarRewardInfo" + nIdx.ToString());
		}
		
		return temp;
	}
}
