/*
 * Holds the unit experience table as a list in file order. Each row is a level plus six
 * previous-total and six total experience values. Rows come from the binary stream returned by
 * DataTblMgr.LoadBinary. With bFirst false, the CSV file is compared with the list by position and
 * differences are logged. With bFirst true, the list is written back as binary in the same
 * 13-value order. GetData takes a one-based level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class UnitExpTbl
{
	private static List<CUnitExpData> m_List = new List<CUnitExpData>();
	
	public static void Load()
	{
		string name = "_bin_CharExpData";

		MemoryStream stream;
		BinaryReader reader;

		bool bFirst = DataTblMgr.LoadBinary(name, out stream, out reader);
		// 바이너리 파일로 저장된 CharacterExpData를 읽어 들인다.
		while( stream.Position < stream.Length )
		{
			CUnitExpData data = new CUnitExpData();
			
			data.nLv = reader.ReadInt32();
			
			// Six values per array, matching the six-value CSV reads and writes below.
			for(int i = 0; i < 6; ++i)
				data.aPrevNeedTotalExp[i] = reader.ReadInt32();
			
			for(int i = 0; i < 6; ++i)
				data.aNeedTotalExp[i] = reader.ReadInt32();

			m_List.Add(data);
		}

		// csv 파일이 변경 되었는지 비교 하는 부분
		if(bFirst == false)
		{
			// Index into m_List for positional pairing. The check stops after m_List.Count rows,
			// so extra CSV rows are ignored.
			int i=0;
			string strFileName = DataTblMgr.GetFileName(Define_Lms.DB_PATH_CharExpData);
			
			CSVParser parser = new CSVParser();
			if(false == parser.LoadFile(strFileName))
			{
				CpDebug.Log("파일 읽기 실패임" + strFileName);
				stream.Close();
				reader.Close();
				return;
			}
			
			// 첫 라인은 무시(1,2 라인이 주석이다.)
			parser.ReadLine();
			// 첫 라인은 무시(1,2 라인이 주석이다.)
			parser.ReadLine();
			// 캐릭터 경험치 개체 수만큼 읽는다.
			while ( m_List.Count > i && parser.ReadLine() )
			{
				CUnitExpData data = new CUnitExpData();

				data.nLv = parser.GetInt();
				
				// 6개의 값을 읽는다.
				for(int j = 0; j < 6; ++j)
					data.aPrevNeedTotalExp[j] = parser.GetInt();

				// 6개의 값을 읽는다.
				for(int j = 0; j < 6; ++j)
					data.aNeedTotalExp[j] = parser.GetInt();
				
				// Rows are paired by position, and nLv is compared like any other value.
				bool bSame = m_List[i].nLv == data.nLv;
				for(int j = 0; j < 6; ++j)
				{
					if(m_List[i].aPrevNeedTotalExp[j] != data.aPrevNeedTotalExp[j] || m_List[i].aNeedTotalExp[j] != data.aNeedTotalExp[j])
						bSame = false;
				}

				if(bSame == false)
				{
					LOG.Log_Error(string.Format("!=* : csvfile = {0}", strFileName));
				}
				
				++i;
			}
			parser.ReleaseFile();
		}

		// 바이너리 파일로 불러온 CharacterExpData를 메모리에 저장 시킨다.
		stream.Close();
		reader.Close();

		// 바이너리화 한다
		if(bFirst == true)
		{
			FileStream fileStream = new FileStream(name, System.IO.FileMode.Create);
			BinaryWriter writer = new BinaryWriter(fileStream);
			
			for(int i = 0; i < m_List.Count; ++i)
			{
				CUnitExpData data = m_List[i];

				writer.Write(data.nLv);

				for(int j = 0; j < 6; ++j)
					writer.Write(data.aPrevNeedTotalExp[j]);

				for(int j = 0; j < 6; ++j)
					writer.Write(data.aNeedTotalExp[j]);
			}
			
			writer.Flush();
			fileStream.Flush();
			writer.Close();
			fileStream.Close();
		}
	}

	public static CUnitExpData GetData(int nLv)
	{
		// Converts the one-based level into a list index. Level 1 returns the first row, and level
		// 0 or m_List.Count + 1 returns null.
		nLv--;
		if(nLv < 0 || nLv >= m_List.Count)
		{
			return null;
		}
		return m_List[nLv];
	}
}
