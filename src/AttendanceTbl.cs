/*
 * Loads attendance reward definitions from a binary table into a static map keyed by each record's
 * nIdx. GetData returns one entry by that index. Load must run first; before that, every GetData
 * call logs a miss and returns null.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class CAttendanceData
{
	public int		nIdx;
	public string	Code;
    public string[] Name = new string[13];
    public string[] Desc = new string[13];

	public eAttendanceType	AttendanceType;
	public eRewardType		rewardType;
	public string	RewardCode;
	public int		nRewardValue;

	public string	Icon;

	public CAttendanceData()
	{
		nIdx		= 0;
		Code		= string.Empty;
		Name[0]		= string.Empty;
		Name[1]		= string.Empty;
		Name[2]		= string.Empty;
		Name[3]		= string.Empty;
		Name[4]		= string.Empty;

        // The reward type defaults to eRewardType.CNT until Load overwrites it with the file's
        // value.
        rewardType  = eRewardType.CNT;
		RewardCode	= string.Empty;
		nRewardValue = 0;
	}
}

public class AttendanceTbl
{
	private static Dictionary<int, CAttendanceData>	m_mapData = new Dictionary<int, CAttendanceData>();

	public static void Load()
	{
        string path = "_bin_AttendanceData";
        System.IO.MemoryStream dataStream;
        System.IO.BinaryReader dataReader;
        bool bRtn = DataTblMgr.LoadBinary(path, out dataStream, out dataReader);

        // Each pass reads one whole record in file order. The localized Desc strings come after
        // Icon rather than next to Name, and that order is fixed by the record layout.
        while (dataStream.Position < dataStream.Length)
        {
            CAttendanceData cAttendanceData = new CAttendanceData();
            cAttendanceData.nIdx = dataReader.ReadInt32();
            cAttendanceData.Code = dataReader.ReadString();

            for (int i = 0; i < 13; i++)
            {
                cAttendanceData.Name[i] = dataReader.ReadString();
            }

            // The attendance type is stored as a single byte, unlike the four-byte enums around
            // it. Reading it as Int32 would misalign every field after it.
            cAttendanceData.AttendanceType = (eAttendanceType)dataReader.ReadByte();
            cAttendanceData.rewardType = (eRewardType)dataReader.ReadInt32();
            cAttendanceData.RewardCode = dataReader.ReadString();
            cAttendanceData.nRewardValue = dataReader.ReadInt32();
            cAttendanceData.Icon = dataReader.ReadString();

            for (int i = 0; i < 13; i++)
            {
                cAttendanceData.Desc[i] = dataReader.ReadString();
            }

            // Entries are keyed on nIdx, so a repeated index in the file makes Dictionary.Add
            // throw.
            m_mapData.Add(cAttendanceData.nIdx, cAttendanceData);
        }
	}

	public static CAttendanceData GetData( int nIdx )
	{
		CAttendanceData cAttendanceData;
		if (!m_mapData.TryGetValue(nIdx, out cAttendanceData))
		{
			CpDebug.Log("Not Found RewardInfo" + nIdx.ToString());
		}
		return cAttendanceData;
	}
 }
