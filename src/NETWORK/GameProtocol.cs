/*
 * Defines the fixed binary headers that prefix network packets, using sequential layout with
 * Pack=1 so the Marshal sizes match the byte layout with no padding. The plain header holds the
 * total packet size, type and message number, and the extended header appends sequence and
 * sync-time fields after it. GetSize reports the combined length of both parts.
 */
using UnityEngine;
using System.Runtime.InteropServices;

using NETWORK.Protocol;

namespace NETWORK
{
	//=====================================================================================
	// Network에서 사용되는 Extend Data 정의
	//=====================================================================================

	//-------------------------------------------------------------------------------------
	// 암호화 정보
	//-------------------------------------------------------------------------------------
	[System.Serializable]
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct _ENCRYPT_INFO
	{
		public uint    	        dwSequenceNum;	    // Sequence Number	
		public long    	        llSyncTime;		    // Sync Time

		/// <summary>
		/// Zeroes both fields so the header starts with sequence 0 and sync time 0.
		/// </summary>
		public void Init()
		{
			dwSequenceNum	= 0;
			llSyncTime		= 0;
		}
	}

	//-------------------------------------------------------------------------------------
	// 메시지 헤더
	//-------------------------------------------------------------------------------------
	[System.Serializable]
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct _MSG_HEADER
	{
		/// <summary>
		/// As a ushort, this caps a whole packet, header included, at 65535 bytes.
		/// </summary>
		public ushort			m_wSize;		// 헤더를 포함한 패킷 전체 크기
		public byte				m_byType;		// 메시지 타입 (MSGT)
		public byte				m_byMsg;		// 메시지 번호
	}

	//-------------------------------------------------------------------------------------
	// 메시지 헤더 확장
	//-------------------------------------------------------------------------------------
	[System.Serializable]
	[StructLayout(LayoutKind.Sequential, Pack=1)]
	public struct _MSG_HEADER_EX
	{
		/// <summary>
		/// H comes first, so an extended header begins with the same 4 bytes as a plain one.
		/// </summary>
		public _MSG_HEADER		H;				// 패킷 헤더
		public _ENCRYPT_INFO	EncryptInfo;	// 암호화 정보

		public int GetSize()
		{
			// With Pack=1 this is 4 bytes for H plus 12 for EncryptInfo, giving 16.
			return Marshal.SizeOf(H) + Marshal.SizeOf(EncryptInfo);
		}
	}
}
