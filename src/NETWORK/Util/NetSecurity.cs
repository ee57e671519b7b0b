/*
 * Applies symmetric byte transforms to packet bodies, chosen by PACKET_VERSION: a fixed XOR with
 * 0xFF, or a byte-wise keystream whose running key advances from each ciphertext byte. That
 * keystream is seeded either by a hard-coded value or by the caller's session key. Encrypt and
 * Decrypt must be given the same version and key, and each writes nSize bytes from pSrc into pDst.
 */
namespace NETWORK.Util
{
	public class NetSecurity
	{
        /// <summary>
        /// Returns false only for null buffers; nSize must not exceed either array's length, and a
        /// version outside the three cases leaves pDst unchanged but still returns true.
        /// </summary>
        public static bool Encrypt(PACKET_VERSION ePacketVer, uint dwSessionKey, byte[] pDst, byte[] pSrc, int nSize)
		{
			if (pDst == null || pSrc == null)
				return false;
			
			switch (ePacketVer)
			{
#region PV_XOR
            case PACKET_VERSION.PV_XOR:
				{
					// XOR with 0xFF undoes itself, e.g. 0x41 becomes 0xBE and then 0x41 again.
					for (int i = 0; i < nSize; i++)
						pDst[i] = (byte)(pSrc[i] ^ 0xFF);
				}
                break;
#endregion
#region PV_LOCAL_KEY
            case PACKET_VERSION.PV_LOCAL_KEY:
				{
					// The argument is overwritten, so this version ignores the caller's
					// dwSessionKey.
					dwSessionKey = 5139841;	// 하드코딩 되있음. 

					uint	dwMullti	= 1528794;
					uint	dwPlus		= 66890432;

                    for (int i = 0; i < nSize; i++)
					{
						// Each byte is XORed with bits 8 to 15 of the running key, e.g. a key of
						// 0x00001234 gives 0x12; the key then advances from the output byte using
						// wrapping uint arithmetic.
						pDst[i] = (byte)(pSrc[i] ^ (byte)(dwSessionKey >> 8));
						dwSessionKey = (uint)(((uint)(pDst[i]) + dwSessionKey) * dwMullti + dwPlus);
					}
				}
                break;
#endregion
#region PV_SESSION_KEY
            case PACKET_VERSION.PV_SESSION_KEY:
				{
					uint	dwMullti	= 5176893;
					uint	dwPlus		= 2941323;
                    for (int i = 0; i < nSize; i++)
					{
						pDst[i] = (byte)(pSrc[i] ^ (byte)(dwSessionKey >> 8));
						dwSessionKey = (uint)(((uint)(pDst[i]) + dwSessionKey) * dwMullti + dwPlus);
					}
				}
                break;
#endregion
            }

			return true;
		}

       public static bool Decrypt(PACKET_VERSION ePacketVer, uint dwSessionKey, byte[] pDst, byte[] pSrc, int nSize)
		{
			if (pDst == null || pSrc == null)
				return false;
			switch (ePacketVer)
			{
#region XOR
            case PACKET_VERSION.PV_XOR:
				{
					for (int i = 0; i < nSize; i++)
						pDst[i] = (byte)(pSrc[i] ^ 0xFF);
				}
                break;
#endregion
#region LOCAL_KEY
            case PACKET_VERSION.PV_LOCAL_KEY:
				{
					dwSessionKey = 5139841;	// 하드코딩 되있음. 

					uint	dwMullti	= 1528794;
					uint	dwPlus		= 66890432;
                    for (int i = 0; i < nSize; i++)
					{
						// The ciphertext byte is saved first so the key advances from the same
						// byte Encrypt used, even when pDst and pSrc are the same array and
						// writing pDst[i] overwrites it.
						byte	byDec	= pSrc[i];
						pDst[i] = (byte)(pSrc[i] ^ (byte)(dwSessionKey >> 8));
						dwSessionKey = (uint)(((uint)(byDec) + dwSessionKey) * dwMullti + dwPlus);
					}
				}
				break;
            #endregion
            case PACKET_VERSION.PV_SESSION_KEY:
				{
					uint	dwMullti	= 5176893;
					uint	dwPlus		= 2941323;
                    for (int i = 0; i < nSize; i++)
					{
						byte	byDec	= pSrc[i];
						pDst[i] = (byte)(pSrc[i] ^ (byte)(dwSessionKey >> 8));
						dwSessionKey = (uint)(((uint)(byDec) + dwSessionKey) * dwMullti + dwPlus);
					}
				}
                break;
            }
			return true;
		}
	}

}
