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
	/// Each effect is preallocated so that Load can assign eType directly.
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

//--------------------------------------------------------------------------------
public class SetItemTbl
{
	//-------------------------------------------------------------------------
	static Dictionary<string, SetItemData> m_mapData = new Dictionary<string, SetItemData>();

	//-------------------------------------------------------------------------
	public static void Load()
	{
        string binPath = "_bin_SetItemData";
        MemoryStream ms;
        BinaryReader br;
        bool bLoadBin = DataTblMgr.LoadBinary(binPath, out ms, out br);
        while (ms.Position < ms.Length)
        {
            SetItemData tNode = new SetItemData();

            tNode.nIdx = br.ReadInt32();
            tNode.code = br.ReadString();
            tNode.name = br.ReadString();
            tNode.nSetCount = br.ReadInt32();

            // Loop bounds come from the array lengths, so resizing SetItemCode or EffData changes
            // the expected binary record layout.
            for (int i = 0; i < tNode.SetItemCode.Length; ++i)
            {
                tNode.SetItemCode[i] = br.ReadString();
            }

            for (int i = 0; i < tNode.EffData.Length; ++i)
            {
                tNode.EffData[i].eType = (eComboEffect)br.ReadInt32();
            }

            // A duplicate set code throws.
            m_mapData.Add( tNode.code, tNode );
        }
    }

	//-------------------------------------------------------------------------
	///¼¼Æ®¾ÆÀÌÅÛ ÄÚµåº¸³»¸é µ¥ÀÌÅÍ¸¦ÁÖ´Â¾¾ÇÔ¼öÀÓ
	public static SetItemData GetData(string Code)
	{
		if (Code == null)
		{
			return null;
		}

		SetItemData tNode;
		if (m_mapData.TryGetValue(Code, out tNode) == false)
		{
			return null;
		}
		return tNode;
	}
}
