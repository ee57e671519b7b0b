/*
 * Holds the medal grade table as a list in file order. Each row is a level, a required total
 * experience held in aNeedTotalExp, a grade string and an icon string. Rows come from the binary
 * stream returned by DataTblMgr.LoadBinary. With bFirst false, the CSV file is compared with the
 * list by position and differences are logged. With bFirst true, the list is written back as
 * binary in the same four-field order. GetData takes a one-based level.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;

public class CUnitMedalExpData 
{
	public int nLv;
	/// <summary>
	/// A single int despite its name, read with ReadInt32 and written as one value.
	/// </summary>
	public int aNeedTotalExp;
	public string strGrade;
	public string strIcon;
}

public class UnitMedalExpTbl
{
	// 레벨에따라 받을 메달 이력을 건네줌 (수인데 받은 메달은 못건네줌)
	private static List<CUnitMedalExpData> m_List = new List<CUnitMedalExpData>();

	public static void Load()
	{
		string name = "_bin_GradeData";

		MemoryStream stream;
		BinaryReader reader;

		bool bFirst = DataTblMgr.LoadBinary(name, out stream, out reader);

		while( stream.Position < stream.Length )
		{
			CUnitMedalExpData data = new CUnitMedalExpData();

			data.nLv = reader.ReadInt32();
			data.aNeedTotalExp = reader.ReadInt32();
			data.strGrade = reader.ReadString();
			data.strIcon = reader.ReadString();

			m_List.Add(data);
		}

		// csv 파일이 변경 되었는지 비교 하는 부분
		if(bFirst == false)
		{
			// Index into m_List for positional pairing. The check stops after m_List.Count rows,
			// so extra CSV rows are ignored and a shorter CSV ends the check early.
			int i=0;
			string strFileName = DataTblMgr.GetFileName(Define_Lms.DB_PATH_GradeExpData);
			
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
			
			// 특성 테이블 개체 수만큼 읽는다.
			while ( m_List.Count > i && parser.ReadLine() )
			{
				CUnitMedalExpData data = new CUnitMedalExpData();
				
				data.nLv = parser.GetInt();
				data.aNeedTotalExp = parser.GetInt();
				data.strGrade = parser.GetString();
				data.strIcon = parser.GetString();
				
				// Rows are paired by position, not by nLv, so inserting one CSV row shifts every
				// later comparison.
				CUnitMedalExpData prev = m_List[i];
				if(prev.nLv != data.nLv || prev.aNeedTotalExp != data.aNeedTotalExp || prev.strGrade != data.strGrade || prev.strIcon != data.strIcon)
				{
					LOG.Log_Error(string.Format("!=* : csvfile = {0}", strFileName));
				}
				
				++i;
			}
			
			parser.ReleaseFile();
		}

		// 바이너리 파일로 불러온 정보를 메모리에 저장 시킨다.
		stream.Close();
		reader.Close();

		// 바이너리화 한다
		if(bFirst == true)
		{
			FileStream fileStream = new FileStream(name, System.IO.FileMode.Create);
			BinaryWriter writer = new BinaryWriter(fileStream);
			
			for(int i = 0; i < m_List.Count; ++i)
			{
				CUnitMedalExpData data = m_List[i];

				writer.Write(data.nLv);
				writer.Write(data.aNeedTotalExp);
				writer.Write(data.strGrade);
				writer.Write(data.strIcon);
			}
			
			writer.Flush();
			fileStream.Flush();
			writer.Close();
			fileStream.Close();
		}
	}

	public static CUnitMedalExpData GetData(int nLv)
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
