/*
 * Records battle statistics snapshots and shows them in a popup. Init allocates five snapshot
 * slots, each holding six ally and six enemy unit copies. MakeStatistics copies the live party's
 * info and six statistic values into one slot, and MakeNextStatistics fills the slots in order
 * while counting them in m_nCurCnt. Show creates or closes the single popup held in m_This, and
 * UpdateUI draws the selected slot, highlighting each column's top value and showing one tab per
 * recorded slot. Init must run before the other calls, because they index the arrays it creates.
 */
using UnityEngine;
using System.Text;

public class Statistics : MonoBehaviour {

	/// <summary>
	/// Number of snapshots recorded so far; UpdateUI shows this many tabs, up to five.
	/// </summary>
	public static int		m_nCurCnt;
	/// <summary>
	/// Slot currently displayed, set by Show.
	/// </summary>
	public static int		m_nCurIdx;
	/// <summary>
	/// Indexed [slot, party position] as five slots by six positions, allocated and filled with
	/// entries by Init.
	/// </summary>
	public static CUnit[,]	m_aAlly;
	public static CUnit[,]	m_aEnemy;

	public GameObject		m_Box;
	public UILabel[]		m_aTitle		= new UILabel[6];
	public CpUI_Statistics_Item[]	m_aItem_Ally	= new CpUI_Statistics_Item[6];
	public CpUI_Statistics_Item[]	m_aItem_Enemy	= new CpUI_Statistics_Item[6];

	public GameObject[]		m_aTab			= new GameObject[5];
	public UISprite[]		m_aTab_Bg		= new UISprite[5];		
	public UILabel[]		m_aTab_Text		= new UILabel[5];
	/// <summary>
	/// Reused for every label so formatting does not allocate a new builder each time.
	/// </summary>
	StringBuilder			sbGold			= new StringBuilder();


	/// <summary>
	/// The one open popup, which is null while closed; bShow and IsShow report exactly this.
	/// </summary>
	static Statistics m_This = null;
	public static bool bShow {
		get {
			return ( m_This != null ) ? true : false;
		}
	}

	public static bool IsShow() {
		if( m_This == null ) return false;
		return true;
	}

	//----------------------------------------------------------------------
	public static void MakeNextStatistics() {
		// m_nCurCnt keeps rising past 5, where MakeStatistics ignores the index; UpdateUI's
		// five-tab loop caps the visible tabs.
		MakeStatistics( m_nCurCnt );
		m_nCurCnt++;
	}


	//----------------------------------------------------------------------
	public static void MakeStatistics( int nIdx = 0 ) {
		// Only five slots exist, so indices outside 0-4 are ignored.
		if( nIdx < 0 || nIdx >= 5 ) return;

		CUnit unit;
		//----------------------------------------------------------------------
		for( int i=0; i<6; i++ )
		{
			unit = UnitMgr.GetAlly( (ePartyPos)i );

			// Every entry is reinitialised before copying. Only a live, valid unit is then marked
			// bValid and gets its info and six statistics copied.
			m_aAlly[ nIdx, i ].Init();
			m_aAlly[ nIdx, i ].Info.Init();

			if( unit != null && unit.bValid ) 
			{
				m_aAlly[ nIdx, i ].bValid = true;
				m_aAlly[ nIdx, i ].Info.Copy( unit.Info );
				for( int j=0; j<6; j++ ) {
					m_aAlly[ nIdx, i ].m_aStatistic[ j ] = unit.m_aStatistic[ j ];
				}
			}
		}

		//----------------------------------------------------------------------
		for( int i=0; i<6; i++ )
		{
			unit = UnitMgr.GetEnemy( (ePartyPos)i );

			m_aEnemy[ nIdx, i ].Init();
			m_aEnemy[ nIdx, i ].Info.Init();

			if( unit != null && unit.bValid ) 
			{
				m_aEnemy[ nIdx, i ].bValid = true;
				m_aEnemy[ nIdx, i ].Info.Copy( unit.Info );
				for( int j=0; j<6; j++ ) {
					m_aEnemy[ nIdx, i ].m_aStatistic[ j ] = unit.m_aStatistic[ j ];
				}
			}
		}
	}


	//----------------------------------------------------------------------
	public static void Init() {
		// Arrays and entries are created only when missing. Repeated calls reuse them,
		// reinitialise each entry and reset both counters.
		if( m_aAlly == null ) {
			m_aAlly = new CUnit[ 5, 6 ];
		}
		
		if( m_aEnemy == null ) {
			m_aEnemy = new CUnit[ 5, 6 ];
		}

		for( int i=0; i<5; i++ )
		{
			for( int j=0; j<6; j++ )
			{
				if( m_aAlly[i,j] == null ) {
					m_aAlly[i,j] = new CUnit();
				}

				if( m_aAlly[ i, j ].Info == null ) {
					m_aAlly[ i, j ].Info = new CUnitInfo();
				}

				if( m_aEnemy[i,j] == null ) {
					m_aEnemy[i,j] = new CUnit();
				}

				if( m_aEnemy[ i, j ].Info == null ) {
					m_aEnemy[ i, j ].Info = new CUnitInfo();
				}

				m_aAlly[i,j].Init();
				m_aEnemy[i,j].Init();
			}
		}

		m_nCurCnt = 0;
		m_nCurIdx = 0;
	}
	

	//----------------------------------------------------------------------
	public static void Show( bool bShow = true, int nIdx = 0 ) {
		// An out-of-range index aborts even a close request.
		if( nIdx < 0 || nIdx >= 5 ) return;

		if( bShow == false ) {
			if( m_This == null )	return;

			// Fades and shrinks over 0.2 s, with destruction scheduled at 0.4 s. m_This is cleared
			// at once, so a new Show(true) builds a fresh popup while the old one fades out.
			TweenAlpha.Begin( m_This.gameObject, 0.2f, 0.0f );
			TweenScale ts	= TweenScale.Begin( m_This.m_Box, 0.2f, new Vector3(0.2f, 0.2f, 0.2f) );
			ts.from			= new Vector3(1.0f, 1.0f, 1.0f);
			ts.method		= UITweener.Method.EaseOut;

			CpDestroy.Begin( m_This.gameObject, 0.4f );
			CpDestroy.Begin( m_This.gameObject, 0.4f );
			m_This = null;
		}
		else {
			// Opening while already shown skips creation and only switches the slot and redraws.
			if( m_This == null ) {
				GameObject obj	= ResourceMgr.Instantiate("UI", "Statistics_UI");
				m_This			= obj.GetComponent< Statistics >();
				m_This.transform.parent = UIMgr.UINormal.transform;
				m_This.transform.localScale				= new Vector3(1.0f, 1.0f, 1.0f );
				m_This.transform.localPosition			= new Vector3(0.0f, 0.0f, -85.0f );
				obj.SetActive(true);

				// Alpha starts at 0 and scale at 0.2, so the panel fades and grows in over 0.2 s.
				obj.GetComponent<UIPanel>().alpha = 0.0f;
				TweenAlpha.Begin( obj, 0.2f, 1.0f );
				TweenScale ts	= TweenScale.Begin( m_This.m_Box, 0.2f, new Vector3(1f, 1f, 1f) );
				ts.from			= new Vector3(0.2f, 0.2f, 0.2f);
				ts.method		= UITweener.Method.EaseOut;
			}

			m_nCurIdx	= nIdx;
			m_This.UpdateUI();
		}
	}


	//----------------------------------------------------------------------
	public void UpdateUI() {
		if( m_nCurIdx < 0 || m_nCurIdx >= 5 ) return;

		Utility.SetTextWithFont( m_aTitle[0], KW.Get("STR_STATISTICS01"), true, true );
		Utility.SetTextWithFont( m_aTitle[1], KW.Get("STR_STATISTICS02"), true, true );
		Utility.SetTextWithFont( m_aTitle[2], KW.Get("STR_STATISTICS03"), true, true );
		Utility.SetTextWithFont( m_aTitle[3], KW.Get("STR_STATISTICS04"), true, true );
		Utility.SetTextWithFont( m_aTitle[4], KW.Get("STR_STATISTICS05"), true, true );
		Utility.SetTextWithFont( m_aTitle[5], KW.Get("STR_STATISTICS06"), true, true );

		for( int i=0; i<m_aTab.Length; i++ ) {
			if( i == m_nCurIdx ) {
				m_aTab_Bg[ i ].spriteName	= "ChkBtn_RN_01_Enable";
			}
			else {
				m_aTab_Bg[ i ].spriteName	= "ChkBtn_RN_01_Disable";
			}
		}

		// Per-statistic maximums for each side are taken over all six positions of the slot,
		// including invalid entries and pets, starting from float.MinValue.
		float[] MaxEny  = new float[6];
		float[] MaxEnemy  = new float[6];

		for( int i=0; i<6; i++ ) {
			MaxEny[ i ]	= float.MinValue;
			for( int j=0; j<6; j++ ) {
				if( m_aAlly[m_nCurIdx, j].m_aStatistic[ i ] > MaxEny[ i ] ) {
					MaxEny[ i ] = m_aAlly[m_nCurIdx, j].m_aStatistic[ i ];
				}
			}

			MaxEnemy[ i ]	= float.MinValue;
			for( int j=0; j<6; j++ ) {
				if( m_aEnemy[m_nCurIdx, j].m_aStatistic[ i ] > MaxEnemy[ i ] ) {
					MaxEnemy[ i ] = m_aEnemy[m_nCurIdx, j].m_aStatistic[ i ];
				}
			}
		}

		// Rows are packed: these count the units shown, so a gap at a party position leaves no
		// empty row between units.
		int nAllyCnt	= 0;
		int nEnemyCnt	= 0;

		//----------------------------------------------------------------------
		for( int i=0; i<6; i++ )
		{
			// Pets and entries without valid table data get no row.
			if( m_aAlly[m_nCurIdx, i] != null && m_aAlly[m_nCurIdx, i].bValid && m_aAlly[m_nCurIdx, i].Tbl != null &&
				m_aAlly[m_nCurIdx, i].Tbl.unitDataType != eUnitDataType.Pet )
			{
				if( nAllyCnt < m_aItem_Ally.Length ) 
				{
					m_aItem_Ally[nAllyCnt].gameObject.SetActive(true);	
					m_aItem_Ally[nAllyCnt].m_UnitIcon.UpdateUI( m_aAlly[m_nCurIdx, i].Info, true, true, true );					

					for( int j=0; j<6; j++ ) {
						sbGold.Length = 0;
						// The value is truncated to int and printed with group separators. For
						// example, 12345.7 shows as 12,345, with the separator taken from the
						// current culture.
						sbGold.AppendFormat( "{0}", ( (int)m_aAlly[m_nCurIdx, i].m_aStatistic[ j ] ).ToString("n0") );
						Utility.SetTextWithFont( m_aItem_Ally[nAllyCnt].m_ulStatistics[ j ], sbGold.ToString(), true, true );

						// Only a positive column maximum is highlighted, so a column of all zeros
						// stays gray. Ties highlight every matching unit. Allies get a blue
						// outline.
						if( MaxEny[ j ] > 0 && MaxEny[ j ] == m_aAlly[m_nCurIdx, i].m_aStatistic[ j ] ) {
							m_aItem_Ally[nAllyCnt].m_ulStatistics[ j ].color				= new Color( 1.0f, 1.0f, 1.0f );
							m_aItem_Ally[nAllyCnt].m_ulStatistics[ j ].effectStyle		= UILabel.Effect.Outline; //외곽 테두리 주고
							m_aItem_Ally[nAllyCnt].m_ulStatistics[ j ].effectDistance		= new Vector2(2.0f, 2.0f);
							m_aItem_Ally[nAllyCnt].m_ulStatistics[ j ].effectColor		= new Color( 0.0f, 0.4f, 0.82f ); //blue로 테두리 색가져오고.
						}
						else {
							m_aItem_Ally[nAllyCnt].m_ulStatistics[ j ].color				= new Color( 0.75f, 0.75f, 0.75f ); //gray로.						
							m_aItem_Ally[nAllyCnt].m_ulStatistics[ j ].effectStyle		= UILabel.Effect.None;	 //그외건 없앰
						}
					}
				}
				nAllyCnt++;
			}

			if( m_aEnemy[m_nCurIdx, i] != null && m_aEnemy[m_nCurIdx, i].bValid && m_aEnemy[m_nCurIdx, i].Tbl != null &&
				m_aEnemy[m_nCurIdx, i].Tbl.unitDataType != eUnitDataType.Pet )
			{
				if( nEnemyCnt < m_aItem_Enemy.Length ) 
				{
					m_aItem_Enemy[nEnemyCnt].gameObject.SetActive( true );
					m_aItem_Enemy[nEnemyCnt].m_UnitIcon.UpdateUI( m_aEnemy[m_nCurIdx, i].Info, true, true, true );

					for( int j=0; j<6; j++ ) {
						sbGold.Length = 0;
						sbGold.AppendFormat( "{0}", ( (int)m_aEnemy[m_nCurIdx, i].m_aStatistic[ j ] ).ToString("n0") );
						Utility.SetTextWithFont( m_aItem_Enemy[nEnemyCnt].m_ulStatistics[ j ], sbGold.ToString(), true, true );

						// Same rule as the ally side, but with a dark red outline.
						if( MaxEnemy[ j ] > 0 && MaxEnemy[ j ] == m_aEnemy[m_nCurIdx, i].m_aStatistic[ j ] ) {
							m_aItem_Enemy[nEnemyCnt].m_ulStatistics[ j ].color					= new Color( 1.0f, 1.0f, 1.0f );
							m_aItem_Enemy[nEnemyCnt].m_ulStatistics[ j ].effectStyle			= UILabel.Effect.Outline;
							m_aItem_Enemy[nEnemyCnt].m_ulStatistics[ j ].effectDistance		= new Vector2(2.0f, 2.0f);
							m_aItem_Enemy[nEnemyCnt].m_ulStatistics[ j ].effectColor			= new Color( 0.560f, 0, 0 );
						}
						else {
							m_aItem_Enemy[nEnemyCnt].m_ulStatistics[ j ].color				= new Color( 0.75f, 0.75f, 0.75f );
							m_aItem_Enemy[nEnemyCnt].m_ulStatistics[ j ].effectStyle			= UILabel.Effect.None;
						}
					}
				}

				nEnemyCnt++;
			}
		}
		
		//----------------------------------------------------------------------
		for( int i=0; i<6; i++ ) 
		{
			// Rows past the shown count are hidden, which clears rows left over from a slot that
			// had more units.
			if( i < m_aItem_Ally.Length && i >= nAllyCnt  ) {
				m_aItem_Ally[ i ].gameObject.SetActive(false);
			}

			if( i < m_aItem_Enemy.Length && i >= nEnemyCnt ) {
				m_aItem_Enemy[ i ].gameObject.SetActive( false );
			}
		}

		//----------------------------------------------------------------------
		for( int i=0; i<5; i++ ) 
		{
			// One tab per recorded snapshot. The selected tab slides to x 580 and the others to
			// 540 over 0.06 s.
			if( i < m_nCurCnt )
			{
				m_aTab[ i ].SetActive( true );
				
				if( i == m_nCurIdx ) 
				{
					m_aTab_Bg[ i ].spriteName	= "ChkBtn_RN_01_Enable";
					m_aTab_Text[ i ].color		= new Color( 1f, 0.72f, 0f, 1f );

					Vector3 pos			= m_aTab[ i ].gameObject.transform.localPosition;
					CpTweenCmd.Position( m_aTab[ i ].gameObject, 0.06f, new Vector3( 580.0f, pos.y, pos.z ) );
				}
				else 
				{
					m_aTab_Bg[ i ].spriteName	= "ChkBtn_RN_01_Disable";
					m_aTab_Text[ i ].color		= new Color( 0.45f, 0.48f, 0.52f, 1f );

					Vector3 pos			= m_aTab[ i ].gameObject.transform.localPosition;
					CpTweenCmd.Position( m_aTab[ i ].gameObject, 0.06f, new Vector3( 540.0f, pos.y, pos.z ) );
				}
			}
			else 
			{
				m_aTab[ i ].SetActive( false );
			}
		}
	}
}
