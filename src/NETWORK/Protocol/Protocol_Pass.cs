/*
 * Packet structs for a password change. The request carries the client header, the user's DID byte
 * and the new password, and the reply carries only a result code.
 */
using UnityEngine;
using System;
using System.Runtime.InteropServices;

namespace NETWORK.Protocol
{
	//-------------------------------------------------
	// 2. 비밀번호 변경 ( C->S )
	//-------------------------------------------------

	[Serializable()]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct CHANGEPW_REQ_C_TO_S
	{
		public CLIENT_PACKET c;
		public Byte byDID;						// 사용자 고유번호
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 14)]
		public String szPassword;	//새 비밀번호
		
		/// <summary>
		/// The constructor reads User.data and User.Password, so User.Password must already hold
		/// the new value. The password is marshaled inline into 14 UTF-16 characters including the
		/// terminator, so longer strings are cut.
		/// </summary>
		public CHANGEPW_REQ_C_TO_S(bool b)
		{
			c = new CLIENT_PACKET(true);
			byDID= User.data.byDID;
			szPassword = User.Password;
		}
	}
	
	// 2. 비밀번호 변경 ( S->C )	
	[Serializable()]
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode, Pack = 1)]
	public struct CHANGEPW_RES_S_TO_C
	{
		public Int32 nResult;
		
		public CHANGEPW_RES_S_TO_C(bool b)
		{
			nResult = 0;
		}
	}
}
