/*
 * Defines CGift, a plain gift record whose constructor sets strings to empty, numbers to zero,
 * giftType to eGiftType.CNT and tTimeLift to -1, and GiftMsg, which holds a static list of long
 * serials.
 */
using System.Collections.Generic;

public class CGift
{
	public long				Serial;
	public string			strName;
	public string			strSender;
	public ushort			wIndex;
	public int				nCount;
	public string			strMessage;
	public long				date;
	public eGiftType 		giftType;
	public int 				rewardtype;
	public long 			tTimeLift;
	public string           strTitle;

	public CGift()
	{
		Serial			= 0;
		strName			= string.Empty;
		strSender		= string.Empty;
		wIndex			= 0;
		nCount			= 0;
		strMessage		= string.Empty;
		date			= 0;
		giftType 		= eGiftType.CNT;
		rewardtype 		= 0;
		tTimeLift		= -1;
		strTitle		= string.Empty;
	}
}

public class GiftMsg {

	public static List<long> m_SerialList = new List<long>();

	public static void GiftMsgSet(long serial)
	{

	}

}
