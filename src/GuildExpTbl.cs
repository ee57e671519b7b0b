/*
 * Holds the guild level table as a list in file order, each row a level plus guild and member
 * experience values. Rows are filled from the binary stream returned by DataTblMgr.LoadBinary.
 * When bFirst is false, the CSV file is compared with the list by position and mismatches are
 * logged. When bFirst is true, the list is written back as binary in the same five-field order.
 * GetData indexes the list directly by its argument.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class CGuildExpData
{
	public int nLv;
	public int nGuildExp;
	public int nPrevGuildExp;
	public int nGuildMemberExp;
	public int nPrevGuildMemberExp;
}

public class GuildExpTbl
{
	private static List<CGuildExpData> m_List = new List<CGuildExpData>();
	
	public static void Load()
	{
		string name = "_bin_GuildExpData";

		MemoryStream stream;
		BinaryReader reader;
		// 바이너리 포멧의 파일을 읽으시오.
		bool bFirst = DataTblMgr.LoadBinary(name, out stream, out reader);

		while( stream.Position < stream.Length )
		{
			CGuildExpData data = new CGuildExpData();
			
			data.nLv = reader.ReadInt32();
			data.nGuildExp = reader.ReadInt32();
			data.nPrevGuildExp = reader.ReadInt32();
			data.nGuildMemberExp = reader.ReadInt32();
			data.nPrevGuildMemberExp	= reader.ReadInt32();
			
			m_List.Add(data);
		}

		// csv 파일이 변경 되었는지 비교 하는 부분
		if(bFirst == false)
		{
			// Position in m_List for pairing rows. The check stops after m_List.Count rows, so
			// extra CSV rows are never examined, and a shorter CSV simply ends the check early.
			int i=0;
			string strFileName = DataTblMgr.GetFileName(Define_Lms.DB_PATH_GuildExpData);
			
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
			// 길드 경험치 테이블 개체 수만큼 읽는다.
			while ( m_List.Count > i && parser.ReadLine() )
			{
				CGuildExpData data = new CGuildExpData();

				data.nLv = parser.GetInt();
				data.nGuildExp = parser.GetInt();
				data.nPrevGuildExp = parser.GetInt();
				data.nGuildMemberExp = parser.GetInt();
				data.nPrevGuildMemberExp = parser.GetInt();
				
				// Rows are paired by position, not by nLv. Inserting one CSV row therefore shifts
				// every later comparison.
				CGuildExpData prev = m_List[i];
				if(prev.nLv != data.nLv || prev.nGuildExp != data.nGuildExp || prev.nPrevGuildExp != data.nPrevGuildExp
					|| prev.nGuildMemberExp != data.nGuildMemberExp || prev.nPrevGuildMemberExp != data.nPrevGuildMemberExp)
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
				CGuildExpData data = m_List[i];

				writer.Write(data.nLv);
				writer.Write(data.nGuildExp);
				writer.Write(data.nPrevGuildExp);
				writer.Write(data.nGuildMemberExp);
				writer.Write(data.nPrevGuildMemberExp);
			}
			
			writer.Flush();
			fileStream.Flush();
			writer.Close();
			fileStream.Close();
		}
	}

	/// <summary>
	/// nLv is used as a zero-based list index, and the row's own nLv field is not consulted.
	/// GetData(0) returns the first row, and GetData(m_List.Count) or any negative value returns
	/// null.
	/// </summary>
	public static CGuildExpData GetData(int nLv)
	{
		if(nLv < 0 || nLv >= m_List.Count)
		{
			return null;
		}
		return m_List[nLv];
	}
}
