/*
 * Reads and writes binary data tables. LoadBinary fetches a table asset through ResourceMgr and
 * wraps its bytes in a reader, while CreateBinary opens a file under the data table folder for
 * writing. Neither method closes the streams it returns, so closing them is left to the caller.
 */
using UnityEngine;
using System.IO;

public class DataTblMgr
{
	//--------------------------------------------------------------------------
	public static string strTblPath
	{
		// Built from Application.dataPath, so written tables land in the Resources/DataTable
		// folder that LoadBinary's "DataTable" lookup reads from.
		get { return Application.dataPath + "/Resources/DataTable/"; }
	}

	//--------------------------------------------------------------------------
	// 경로에서 테이블 이름만 (폴더와 확장자 제외)
	public static string GetFileName( string strPath )
	{
		return Path.GetFileNameWithoutExtension( strPath );
	}

	//--------------------------------------------------------------------------
	public static bool LoadBinary( string strFileName, out MemoryStream stream, out BinaryReader reader )
	{
		stream = null;
		reader = null;
		bool bClear = false;

		TextAsset asset = (ResourceMgr.Load( "DataTable", strFileName ) as TextAsset);
		if( asset == null )
		{
			// On a missing asset, both out values stay null and false is returned.
			return bClear;
		}

		stream = new MemoryStream( asset.bytes );
		reader = new BinaryReader( stream );

		return true;
	}

	//--------------------------------------------------------------------------
	public static void CreateBinary( string strFileName, out FileStream stream, out BinaryWriter writer  )
	{
		// FileMode.Create truncates any existing table of the same name, and ".bytes" is appended
		// to the given name.
		stream	= new FileStream( strTblPath + strFileName + ".bytes", FileMode.Create, FileAccess.Write, FileShare.None );
		writer  = new BinaryWriter ( stream );
	}
}
