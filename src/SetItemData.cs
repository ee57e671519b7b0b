using UnityEngine;
using System.Collections.Generic;
using System.IO;

//--------------------------------------------------------------------------------
public class SetItemData
{

	/// <summary>
	/// nIdx, code, name and nSetCount are read in this order from the binary file.
	/// </summary>
	public int				nIdx;			//  0	ÀÎµ¦½º
	public string			code;			//  1.ÄÚµå
	public string			name;			//  1.ÄÚµå
	public int				nSetCount;		//  2.¼¼Æ®¼öÄ¡
	public string[]			SetItemCode = new string[5];	//  3.1 ¾ÆÀÌÅÛ ÄÚµå1
	/// <summary>
	/// Each effect is preallocated so that Load can assign its fields directly.
	/// </summary>
	public CONT_EFFECT[]	EffData = new CONT_EFFECT[4];

	//-------------------------------------------------------------------------
	public SetItemData()
	{
		nIdx		= 0;
		code		= string.Empty;
		name		= string.Empty;
		nSetCount	= 0;

		for( int i = 0; i < SetItemCode.Length; ++i)
		{
			SetItemCode[i] = string.Empty;
		}

		for( int i = 0; i < EffData.Length; ++i)
		{
			EffData[i] = new CONT_EFFECT();
		}
	}
};
