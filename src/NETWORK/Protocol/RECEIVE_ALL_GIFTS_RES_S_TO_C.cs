using System;
using System.Runtime.InteropServices;

namespace NETWORK.Protocol {
	/// <summary>
	/// Sequential layout with Pack = 1 keeps fields in declaration order with no padding, so byte
	/// offsets follow the server's wire format directly.
	/// </summary>
	[Serializable, StructLayout (LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
	/// <summary>
	/// 수령하지 않은 우편 목록 전체 받기 응답 패킷
	/// </summary>
	public struct RECEIVE_ALL_GIFTS_RES_S_TO_C {
		public int nResult;           // 결과
		public byte byEnd;            // 마지막 패킷인지 (0이 아닐 시 마지막 패킷)
		public byte byWarning;        // 0: 제작,  0이 아니면 보상으로 들어온 아이템이 가방 칸수를 초과한다
		public long tCurServerTime;   // 서버의 현재 시간 (초단위)

		/// <summary>
		/// The marshaller copies exactly 10 longs, so aGift must hold 10 elements before the struct
		/// is marshalled.
		/// </summary>
		[MarshalAs (UnmanagedType.ByValArray, SizeConst = 10)]
		public long[] aGift;

		/// <summary>
		/// A struct constructor needs a parameter, so bAlloc exists only to select this one, which
		/// allocates aGift.
		/// </summary>
		public RECEIVE_ALL_GIFTS_RES_S_TO_C (bool bAlloc) {
			nResult = 0;
			byEnd = 0;
			byWarning = 0;
			tCurServerTime = 0;
			aGift = new long[10];
		}
	}
}
