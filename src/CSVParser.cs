/*
 * Reads a text table asset line by line and splits each line into tab-separated fields, which may
 * be wrapped in double quotes. Callers first call LoadFile, then call ReadLine once per row. After
 * each ReadLine they use the Get methods to take that row's fields from left to right, and they
 * finish with ReleaseFile.
 */
using System;
using System.IO;
using System.Collections.Generic;

using UnityEngine;

public class CSVParser
{
	// 변수
	private StreamReader 			m_Reader;
	private List<string>			m_StringList;
	private Int32					m_nLineCnt;
	
	public CSVParser()
	{
		m_Reader = null;
		m_StringList = new List<string>();
		m_nLineCnt = 0;
	}
	
	// 소멸자
	~CSVParser()
	{
		ReleaseFile();
	}

    public static StreamReader CreateStreamReader( string strFilePath )
    {
        // The table is taken from the DataTable asset bundle. Its raw bytes are wrapped in a
        // memory stream so lines can be read without a file on disk.
        TextAsset asset = ResourceMgr.Load( "DataTable", strFilePath, eLoadType.AssetBundle ) as TextAsset;
        if ( asset == null)
        {
            CpDebug.Log( "Loading Fail" + strFilePath );
            return null;
        }
        return new StreamReader( new MemoryStream(asset.bytes) );
    }

	// Csv 파일을 로드한다.
	public bool LoadFile( string strFilePath )
	{
        // When the asset can't be loaded, the reader stays null. ReadLine then returns false at
        // once, so a read loop simply ends.
        m_Reader = CreateStreamReader( strFilePath );
		return true;
	}
	
	// 파일을 해제한다.
	public void ReleaseFile()
	{
		if (m_Reader != null)
		{
			m_Reader.Dispose();
			m_Reader = null;
		}
	}
	
	// 한줄 읽는다.
	// 데이터 있으면 true, 없으면 false
	public bool ReadLine()
	{
		if (m_Reader == null)
		{
			return false;
		}
		
		string line = m_Reader.ReadLine();
		
		if (line == null)
		{
			m_StringList.Clear();
			return false; // 끝났다.
		}
		
		m_StringList.Clear();
		// Each pass cuts one field off the front of line. An unquoted field ends at the first tab.
		// A quoted field ends at a quote followed by a tab, or at a final quote, and doubled
		// quotes inside it become one. For example, "x""y" tab z gives the fields x"y and z.
		while (line != String.Empty)
		{
			bool isQuoted = false;
			if (line.StartsWith("\""))
			{
				isQuoted = true;
			}
			
			string term = String.Empty;
			int i = 0;
			int length = line.Length;
			bool done = false;
			while (!done && i <= length)
			{
				if (!isQuoted && i == length ||
				    !isQuoted && line.Substring(i, 1) == "\t" ||
				    isQuoted && i == length - 1 && line.EndsWith("\"") ||
				    isQuoted && line.Substring(i, 2) == "\"\t")
				{
					done = true;
				}
				else
				{
					i++;
				}
			}
			if (isQuoted)
			{
				if (i > length || !line.Substring(i, 1).StartsWith("\""))
				{
					// Quote 된 자료의 끝에 quote 가 없음
					throw new FormatException("Invalid CSV format: " + line.Substring(0, i));
				}
				i++;
			}
			term = line.Substring(0, i).Replace("\"\"", "\"");
			if (i < length)
			{
				line = line.Substring(i + 1);
			}
			else
			{
				line = String.Empty;
			}
			
			if (isQuoted)
			{
				if (term.StartsWith("\""))
				{
					term = term.Substring(1);
				}
				if (term.EndsWith("\""))
				{
					term = term.Substring(0, term.Length - 1);
				}
			}
			
			m_StringList.Add(term);
		}
		
		// A blank line yields no fields but still counts as a row, so Get calls on it return null
		// or -1.
		if (m_StringList.Count == 0)
		{
			return true;
		}
		
		// Resets the field cursor so the Get methods start again at the first field of the new
		// row.
		m_nLineCnt = 0;
		return true;
	}

   public string GetString()
	{
		if (m_StringList.Count == 0)
		{
			return null;
		}
		
		if (m_nLineCnt < 0 || m_nLineCnt >= m_StringList.Count)
		{
			return null;
		}
	
		return m_StringList[m_nLineCnt++];
	}
	
	public int GetInt()
	{
		string str = GetString();
		// A missing or empty field reads as -1, the same as a real -1 value. Non-numeric text
		// makes Convert.ToInt32 throw a FormatException.
		if (str == null)	{ return -1; }
		if (str.Length == 0){ return -1; }
		
		return System.Convert.ToInt32(str);
	}

    public long GetInt64()
    {
        string str = GetString();
        if (str == null) { return -1; }
        if (str.Length == 0) { return -1; }

        return System.Convert.ToInt64(str);
    }
		
	public float GetFloat()
	{
		string str = GetString();
		if (str == null) 	{ return -1; }
		if (str.Length == 0){ return -1; }
		
		// InvariantCulture makes the dot the decimal separator whatever the device locale.
		return (float)System.Convert.ToDouble(str, System.Globalization.CultureInfo.InvariantCulture);
	}
}
