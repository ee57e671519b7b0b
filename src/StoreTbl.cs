/*
 * Loads store products from a binary resource into public static maps keyed by nIdx and by Code.
 * Products whose estore is Guild are also appended to Guild.m_aStoreData. Each record is read in a
 * fixed sequence, with the 13-language names and descriptions placed around the scalar fields.
 * Both GetData overloads return null when the key is absent.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class CStoreData
{
    public int nIdx;
    public string Code;
	public string ProductID;
	public string[]	Name = new string[13];
    public eStore estore;
    public eMoneyType	emoney;
	public	float	fCost;
    public bool	bPresent;
    public eRewardType itemType;
    public string	GachaCode;
    public float fValue;
    public int nVipExp;
    public string EventGachaCode1;
    public string EventGachaCode2;
    public int nGuildPoint;
    public int nTimeType;
    public long tCoolTime;
    public string FreeCode;
    public string EventFreeCode1;
    public string EventFreeCode2;
    public int nHCoin;
    public string IconCode;
    public string strKWCode;
    public string[]	Desc = new string[13];

    /// <summary>
    /// Leaves scalar fields at their defaults. Name and Desc are allocated by their initializers
    /// and hold null entries until Load fills them.
    /// </summary>
    public CStoreData()
    {

    }
}

public class StoreTbl
{
	public StoreTbl(){}

	public static Dictionary<int, CStoreData> m_mapData = new Dictionary<int, CStoreData>();
	public static Dictionary<string, CStoreData> m_mapData_Str = new Dictionary<string, CStoreData>();

	public static void Load()
	{	
        string fileName = "_bin_StoreData";
		CStoreData pEachData;
		
		MemoryStream memoryStream;
		BinaryReader binaryReader;
		
		bool bFileCopy = DataTblMgr.LoadBinary(fileName, out memoryStream, out binaryReader);
		
		while( memoryStream.Position < memoryStream.Length )
		{
			pEachData = new CStoreData();
			
			pEachData.nIdx    	    = binaryReader.ReadInt32();
			pEachData.Code    	    = binaryReader.ReadString();
			pEachData.ProductID		= binaryReader.ReadString();
			
			for(int i = 0; i < 13; ++i)
				pEachData.Name[i]	= binaryReader.ReadString();
			
			pEachData.estore 	    = (eStore)binaryReader.ReadInt32();
			pEachData.emoney 	    = (eMoneyType)binaryReader.ReadInt32();
			pEachData.fCost 	    = binaryReader.ReadSingle();
			// nVipExp is read before bPresent, unlike their declaration order; ReadBoolean
			// consumes a single byte.
			pEachData.nVipExp 	    = binaryReader.ReadInt32();
			pEachData.bPresent 	    = binaryReader.ReadBoolean();
			pEachData.itemType	    = (eRewardType)binaryReader.ReadInt32();
			pEachData.GachaCode		= binaryReader.ReadString();
			pEachData.fValue		= binaryReader.ReadSingle();
			pEachData.EventGachaCode1= binaryReader.ReadString();
			pEachData.EventGachaCode2= binaryReader.ReadString();
			pEachData.nGuildPoint	= binaryReader.ReadInt32();
			pEachData.nTimeType		= binaryReader.ReadInt32();
			pEachData.tCoolTime		= binaryReader.ReadInt64();
			pEachData.FreeCode		= binaryReader.ReadString();
			pEachData.EventFreeCode1= binaryReader.ReadString();
			pEachData.EventFreeCode2= binaryReader.ReadString();
			pEachData.nHCoin		= binaryReader.ReadInt32();
			pEachData.IconCode		= binaryReader.ReadString();
			pEachData.strKWCode		= binaryReader.ReadString();
			
			for(int i = 0; i < 13; ++i)
				pEachData.Desc[i]	= binaryReader.ReadString();
            
			// Add throws on a duplicate index or code. The Guild list receives the entry only
			// after both maps accept it.
			m_mapData.Add(pEachData.nIdx, pEachData);
			m_mapData_Str.Add(pEachData.Code, pEachData);
			
			if(pEachData.estore == eStore.Guild)
				Guild.m_aStoreData.Add(pEachData);
		}
		
		return;
	}
	
	/// <summary>
	/// Returns the product for nIdx, or null when none was loaded under that index.
	/// </summary>
	public static CStoreData GetData( int nIdx )
    {
 		CStoreData ret;
		if(!m_mapData.TryGetValue( nIdx, out ret ))
        {
			return null;
		}
		
		return ret;
	}

	/// <summary>
	/// The code must be non-null, since Dictionary.TryGetValue throws ArgumentNullException for a
	/// null key. An unknown code returns null.
	/// </summary>
	public static CStoreData GetData( string code )
	{
		CStoreData ret;
		if(!m_mapData_Str.TryGetValue( code, out ret ))
		{
			return null;
		}
		
		return ret;
	}
}
