/*
 * Fixed-layout server reply to deleting a character board post: a result code followed by exactly
 * 30 board entries, packed without padding.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace NETWORK.Protocol
{
	//-------------------------------------------------
	// 8. 캐릭터 보드 글 지우기 응답 (S->C)
	//-------------------------------------------------

	[Serializable()]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct CHARBOARD_DELETE_RES_S_TO_C
	{
		public Int32 nResult;   // NET_RESULT

		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
		public CHARBOARD_DATA_S[] aCharBoardData;

		public CHARBOARD_DELETE_RES_S_TO_C(bool b)
		{
			nResult = 0;

			// All 30 slots are filled so the array length matches SizeConst, which the inline
			// marshaling of the array expects.
			aCharBoardData = new CHARBOARD_DATA_S[30];
			for (int i = 0; i < 30; i++)
			{
				aCharBoardData[i] = new CHARBOARD_DATA_S(true);
			}
		}
	}
}
