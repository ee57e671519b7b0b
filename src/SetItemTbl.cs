/*
 * Loads set item definitions from a binary resource into SetItemData records keyed by code, each
 * with five member item codes and four effects. GetData returns null for a null or unknown code.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

public class SetItemTbl{

	public SetItemTbl(){}
	static Dictionary<string, SetItemData> m_mapData = new Dictionary<string, SetItemData>();
	public static void Load(){
		string fileName = "_bin_SetItemData";
		SetItemData pEachData;
		
		MemoryStream memoryStream;
		BinaryReader binaryReader;
		
		bool bFileCopy = DataTblMgr.LoadBinary(fileName, out memoryStream, out binaryReader);
		
		while( memoryStream.Position < memoryStream.Length )
		{
			pEachData = new SetItemData();
			
			pEachData.nIdx 			= binaryReader.ReadInt32();
			pEachData.code 			= binaryReader.ReadString();
			pEachData.name 			= binaryReader.ReadString();
			pEachData.nSetCount 	= binaryReader.ReadInt32();
			
			for(int i = 0; i < 5; ++i)
				pEachData.SetItemCode[i]	= binaryReader.ReadString();
			
			// The four effects are written into the CONT_EFFECT objects the SetItemData
			// constructor preallocates. Each effect consumes an int effect type, two floats, an
			// int and a string, in that order.
			for(int i = 0; i < 4; ++i)
			{
				pEachData.EffData[i].eEffect		= (eContEff)binaryReader.ReadInt32();
				pEachData.EffData[i].fAddValue		= binaryReader.ReadSingle();
				pEachData.EffData[i].fMultiValue	= binaryReader.ReadSingle();
				pEachData.EffData[i].fFunc			= binaryReader.ReadInt32();
				pEachData.EffData[i].strFunction	= binaryReader.ReadString();
			}
			
			// A repeated code makes Add throw.
			m_mapData.Add( pEachData.code, pEachData);
		}
	}
	
	public static SetItemData GetData( string Code){
		if(Code == null)
			return null;
		
		SetItemData ret;
		if(!m_mapData.TryGetValue( Code, out ret)){
			return null;
		}
		else
			return ret;
	}
}
