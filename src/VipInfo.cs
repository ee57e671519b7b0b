/*
 * Loads VIP grade data from a CSV table and drives the VIP info popup. VIPTbl.Load reads one
 * CVIPData per row into a static map keyed by index, and GetData looks rows up in that map.
 * VipInfo keeps the popup returned by CpUI_VipInfo.Show. InfoNext steps the popup's grade with
 * wraparound and redraws it, and SendReward requests the reward for that grade once the user's
 * grade reaches it. InfoNext and SendReward need Show to have set m_CpUI_VipInfo first.
 */
using UnityEngine;

using NETWORK;
using NETWORK.Protocol;

public class CVIPData
{
	public int		nIdx;                    //인덱스
	public byte		byVIPGrade;              //VIP등급
	public int		nNeedCoin;               //요구충전 다이아
	public int		nDailyAddAP;             //매일 추가 AP
	public int		nDailyAddTicket;         //매일 추가 영웅의광장 도전횟수
	public byte		byContinuTicket;         //연속 횟수
	public long		tReduceFriendCool;       //친구 우정 포인트 보내기 대기시간 감소
	public int		nUsePartySlot;           //영웅보관함 슬롯 사용 수
	public float	fReduceEnhanceCost;      //장비강화 비용 감소율
	public long		tReduceSPcharge;         //스페셜 활성화 시간 감소
	public float	fAddEndlessDungeonGold;  //무한의 탑 보상 골드 증가
	public int		nHallOfHeroesChallengeCnt;//영웅의 광장 매일 무료횟수
	public int		nWantedChallengeCnt;     //현상수배단 매일 무료횟수
	public int		nBattleArenaChallengeCnt;//투기장
	public int		nRaidChallengeCnt;       //레이드
	public float	fAddGoldTree;            //황금나무 획득골드 증가
	public long		tReduceFreeCool;         //무료스테이지 시간 감소
}

public class VIPTbl
{
	private static System.Collections.Generic.Dictionary< int, CVIPData > m_mapData = new System.Collections.Generic.Dictionary< int, CVIPData >();

	public static System.Collections.Generic.Dictionary< int, CVIPData > Data 
	{
		get { return m_mapData; }
	}
	
	public static void Load( string strFile )
	{
		CSVParser parser = new CSVParser();
		if( !parser.LoadFile( strFile ) )
		{
			CpDebug.Log("파일 읽기 실패임" + strFile );
			return;
		}

		// The first line is read and discarded before the data rows.
		parser.ReadLine();
	
		while( parser.ReadLine() )
		{
			CVIPData pData = new CVIPData();

			// Columns are read in this fixed order, so it must match the CSV column layout.
			pData.nIdx						= parser.GetInt();
			pData.byVIPGrade				= (byte)parser.GetInt();
			pData.nNeedCoin					= parser.GetInt();
			pData.nDailyAddAP				= parser.GetInt();
			pData.nDailyAddTicket			= parser.GetInt();
			pData.byContinuTicket			= (byte)parser.GetInt();
			pData.tReduceFriendCool			= parser.GetInt64();
			pData.nUsePartySlot				= parser.GetInt();
			pData.fReduceEnhanceCost		= parser.GetFloat();
			pData.tReduceSPcharge			= parser.GetInt64();
			pData.fAddEndlessDungeonGold	= parser.GetFloat();
			pData.nHallOfHeroesChallengeCnt	= parser.GetInt();
			pData.nWantedChallengeCnt		= parser.GetInt();
			pData.nBattleArenaChallengeCnt	= parser.GetInt();
			pData.nRaidChallengeCnt			= parser.GetInt();
			pData.fAddGoldTree				= parser.GetFloat();
			pData.tReduceFreeCool			= parser.GetInt64();
			
			// A repeated nIdx makes Dictionary.Add throw; the map is never cleared, so a second
			// Load repeats every key.
			m_mapData.Add( pData.nIdx, pData );
		}

		parser.ReleaseFile();
	}

	public static CVIPData GetData( int nIdx )
	{
		CVIPData pData;
		// A missing index is logged and returns null.
		if( !m_mapData.TryGetValue( nIdx, out pData ) )
		{
			CpDebug.Log("CVIPData 정보 없음" + nIdx );
			return null;
		}

		return pData;
	}
}

public class VipInfo 
{
	//--------------------------------------------------------------------------
	public static CpUI_VipInfo	m_CpUI_VipInfo	= null;

	//--------------------------------------------------------------------------
	public static void Show( bool bShow, int nState = 0 ) 
	{
		// Stores whatever CpUI_VipInfo.Show returns, and the later calls act on that instance.
		m_CpUI_VipInfo			= CpUI_VipInfo.Show( bShow, nState );
	}

	//--------------------------------------------------------------------------
	public static void InfoNext( int nValue )
	{
		// nValue 0 steps down and any other value steps up, within 2 to VipTbl.GetCount() with
		// wraparound. For example, with a count of 10, going down from 2 lands on 10 and going up
		// from 10 lands on 2.
		if ( nValue == 0 )
		{
			if ( m_CpUI_VipInfo.m_nCurGrade > 2 )	m_CpUI_VipInfo.m_nCurGrade--;
			else									m_CpUI_VipInfo.m_nCurGrade = VipTbl.GetCount();
		}
		else
		{
			if ( m_CpUI_VipInfo.m_nCurGrade < VipTbl.GetCount() )	m_CpUI_VipInfo.m_nCurGrade++;
			else													m_CpUI_VipInfo.m_nCurGrade = 2;
		}
		
		m_CpUI_VipInfo.UpdateUI();
	}

	//--------------------------------------------------------------------------
	public static void SendReward()
	{
		// A grade above the user's current VIP grade shows a message box instead of sending a
		// request.
		if ( m_CpUI_VipInfo.m_nCurGrade > User.data.nVipGrade ) 
		{
			MsgBox.Open( eMsgBoxType.OneButton, KW.Get("STR_NVIP25"), "default", eCmd.CloseMsgBox, eCmd.CloseMsgBox );
			return;
		}

		VIP_REWARD_REQ_C_TO_S req	= new VIP_REWARD_REQ_C_TO_S( true );
		// The request names the grade being viewed.
		req.nIdx					= m_CpUI_VipInfo.m_nCurGrade;
		Net.Send( LINE.GAME, MSGT.USER, 171, req );
	}
}
