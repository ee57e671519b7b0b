/*
 * Holds the user level table as a list in file order. Each row is a level, previous and current
 * total experience, and three further values: nSp, nAp and nFriend. Rows come from the binary
 * stream returned by DataTblMgr.LoadBinary. With bFirst false, the CSV file is compared with the
 * list by position and differences are logged. With bFirst true, the list is written back as
 * binary in the same six-field order. GetData takes a one-based level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class CUserExpData
{
	public int nLv;
	public int nPrevNeedTotalExp;
	public int nNeedTotalExp;
	public int nSp;
	public int nAp;
	public int nFriend;
}

public class UserExpTbl
{
	private static List<CUserExpData> m_List = new List<CUserExpData>();
	
	public static void Load()
	{
		string name = "_bin_UserExpData";

		MemoryStream stream;
		BinaryReader reader;

		bool bFirst = DataTblMgr.LoadBinary(name, out stream, out reader);
		// 바이너리 파일로 저장된 UserExpData를 읽어 들인다.
		while( stream.Position < stream.Length )
		{
			CUserExpData data = new CUserExpData();

			data.nLv = reader.ReadInt32();
			data.nPrevNeedTotalExp = reader.ReadInt32();
			data.nNeedTotalExp = reader.ReadInt32();
			data.nSp = reader.ReadInt32();
			data.nAp = reader.ReadInt32();
			data.nFriend = reader.ReadInt32();
			
			m_List.Add(data);
		}

		// csv 파일이 변경 되었는지 비교 하는 부분
		if(bFirst == false)
		{
			// Index into m_List for positional pairing. The check stops after m_List.Count rows,
			// so extra CSV rows are ignored.
			int i=0;
			string strFileName = DataTblMgr.GetFileName(Define_Lms.DB_PATH_UserExpData);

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
			// 유저 경험치  개체 수만큼 읽는다.
			while ( m_List.Count > i && parser.ReadLine() )
			{
				CUserExpData data = new CUserExpData();

				data.nLv = parser.GetInt();
				data.nPrevNeedTotalExp = parser.GetInt();		
				data.nNeedTotalExp = parser.GetInt();
				data.nSp = parser.GetInt();
				data.nAp = parser.GetInt();
				data.nFriend = parser.GetInt();
				
				// Rows are paired by position, not by nLv, so one inserted CSV row makes every
				// later row report a mismatch.
				CUserExpData prev = m_List[i];
				if(prev.nLv != data.nLv || prev.nPrevNeedTotalExp != data.nPrevNeedTotalExp || prev.nNeedTotalExp != data.nNeedTotalExp
					|| prev.nSp != data.nSp || prev.nAp != data.nAp || prev.nFriend != data.nFriend)
				{
					LOG.Log_Error(string.Format("!=* : csvfile = {0}", strFileName));
				}
				
				++i;
			}
			parser.ReleaseFile();
		}

		// 바이너리 파일로 불러온 UserExpData를 메모리에 저장 시킨다.
		stream.Close();
		reader.Close();

		// 바이너리화 한다
		if(bFirst == true)
		{
			FileStream fileStream = new FileStream(name, System.IO.FileMode.Create);
			BinaryWriter writer = new BinaryWriter(fileStream);
			
			// The write order must match the six ReadInt32 calls above, or the next load misreads
			// every record.
			for(int i = 0; i < m_List.Count; ++i)
			{
				CUserExpData data = m_List[i];

				writer.Write(data.nLv);
				writer.Write(data.nPrevNeedTotalExp);
				writer.Write(data.nNeedTotalExp);
				writer.Write(data.nSp);
				writer.Write(data.nAp);
				writer.Write(data.nFriend);
			}
			
			writer.Flush();
			fileStream.Flush();
			writer.Close();
			fileStream.Close();
		}
	}

	public static CUserExpData GetData(int nLv)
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
