/*
 * Shows one pre-match popup that sets the player's party leader, level, name and power against the
 * opponent's, for guild war and battle arena stages. The static Show overloads own the single live
 * instance in m_This. The first Show(true) instantiates the prefab under the UI clipping root,
 * later calls only refresh it, and Show(false) clears m_This and then fades or destroys the
 * object. The UpdateUI overloads fill the labels and, for guild war or the BattleArena stage,
 * start the match effect and sound and arm a static flag. Update then watches m_AnimBattleArena
 * and closes the popup through Show(false) once that animation has stopped.
 */
using UnityEngine;

[AddComponentMenu("Cp/GUI/MsgBox/CpUI_BattleArenaUserInfo")]
public class CpUI_BattleArenaUserInfo : MonoBehaviour
{
	public GameObject m_UserInfo;
	public GameObject m_EnemyInfo;

	public CpUI_UnitIcon m_UserUnitIcon;
	public UILabel m_UserLv;
	public UILabel m_UserName;
	public UISprite m_UserArenaClass;

	public CpUI_UnitIcon m_EnemyUnitIcon;
	public UILabel m_EnemyLv;
	public UILabel m_EnemyName;
	public UISprite m_EnemyArenaClass;

	public GameObject	m_goBattleArenaEffect;
	public GameObject	m_goCarnavanMatchEffect;
	public GameObject	m_goSerdinMatchEffect;
	public GameObject	m_goCarnavanMatchEffect_Wanted;
	public GameObject	m_goSerdinMatchEffect_Wanted;

	public Animation	m_AnimBattleArena;
	/// <summary>
	/// This is static, so it is shared by every instance: UpdateUI sets it to arm the auto-close,
	/// and Update clears it once the animation stops.
	/// </summary>
	public static bool	m_bAnimBattleArena = false;
	/// <summary>
	/// This static time is compared against Time.time in Update; zero never exceeds Time.time, so
	/// resetting it to 0 keeps Update from closing the popup.
	/// </summary>
	public static float	m_fDelayTime = 0.0f;

	public UILabel		m_ulMyPower_Title;
	public UILabel		m_ulMyPower_Value;

	public UILabel		m_ulTargetPower_Title;
	public UILabel		m_ulTargetPower_Value;

	/// <summary>
	/// These are the delays passed to CpTweenCmd.Active when the info panels are scheduled on and
	/// off.
	/// </summary>
	public float		m_fInfoFadeIn;
	public float		m_fInfoFadeOut;

	public GameObject	m_goVersus;

	#region ### Static Function ###
	/// <summary>
	/// Holds the one live popup; it is null when none is shown, and also from the moment
	/// Show(false) begins closing it.
	/// </summary>
	static CpUI_BattleArenaUserInfo m_This = null;
	/// <summary>
	/// Creates, refreshes or closes the guild war version of the popup; when bShow is false the
	/// target data is ignored.
	/// </summary>
	public static void Show(bool bShow, Guild.CGWUserInfo targetData, bool bDestroyImmediately = false)
	{
		if (bShow == false)
		{
			if (m_This == null) 
				return;

			// An immediate destroy skips the fade; otherwise alpha tweens to 0 over 0.3 s and the
			// object is destroyed at 0.4 s, just after the fade ends.
			if (bDestroyImmediately)
				Destroy(m_This.gameObject);
			else
			{
				CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0, 0, UITweener.Method.EaseOut, UITweener.Style.Once);
				CpTweenCmd.Destroy(m_This.gameObject, 0.4f);
			}
			// This is cleared at once rather than after the fade, so IsShow returns false during
			// the fade-out and a following Show(true) builds a new instance.
			m_This = null;
		}
		else
		{
			if (m_This == null)
			{
				// Only a missing instance is gated by the stage check; an existing one is
				// refreshed whatever the stage.
				if( CheckStageCondition() == false )
					return;

				GameObject go = ResourceMgr.Instantiate("UI", "BattleArenaUserInfo", eLoadType.AssetBundle);
				m_This = go.GetComponent<CpUI_BattleArenaUserInfo>() as CpUI_BattleArenaUserInfo;
				if (m_This == null) { CpDebug.Log("BattleArenaUserInfo 없음 Prefabs/UI/BattleArenaUserInfo"); return; }

				// The popup is reset to its parent's origin with unit scale so it sits centred in
				// the UI root before UIMgr adjusts its size.
				m_This.transform.parent = UIMgr.UIClipping.transform;
				m_This.transform.localPosition = new Vector3(0, 0, 0);
				m_This.transform.localScale = new Vector3(1, 1, 1);
				UIMgr.AdjustUISize(m_This.gameObject);

				CpGarbageEfx.Add(go, CpGarbageEfx.eType.Normal);
			}
			m_This.UpdateUI(targetData);
		}
	}

	/// <summary>
	/// Uses the same lifecycle as the guild war overload, but fills the popup from battle arena
	/// opponent data.
	/// </summary>
	public static void Show( bool bShow, CBAUserInfo targetData, bool bDestroyImmediately = false)
	{
		if (bShow == false)
		{
			if (m_This == null) 
				return;

			if (bDestroyImmediately)
				Destroy(m_This.gameObject);
			else
			{
				CpTweenCmd.Alpha(m_This.gameObject, 0.3f, 0, 0, UITweener.Method.EaseOut, UITweener.Style.Once);
				CpTweenCmd.Destroy(m_This.gameObject, 0.4f);
			}
			m_This = null;
		}
		else
		{
			if (m_This == null)
			{
				if( CheckStageCondition() == false )
					return;

				GameObject go = ResourceMgr.Instantiate("UI", "BattleArenaUserInfo", eLoadType.AssetBundle);
				m_This = go.GetComponent<CpUI_BattleArenaUserInfo>() as CpUI_BattleArenaUserInfo;
				if (m_This == null) { CpDebug.Log("BattleArenaUserInfo 없음 Prefabs/UI/BattleArenaUserInfo"); return; }

				m_This.transform.parent = UIMgr.UIClipping.transform;
				m_This.transform.localPosition = new Vector3(0, 0, 0);
				m_This.transform.localScale = new Vector3(1, 1, 1);
				UIMgr.AdjustUISize(m_This.gameObject);

				CpGarbageEfx.Add(go, CpGarbageEfx.eType.Normal);
			}
			m_This.UpdateUI(targetData);
		}
	}

	public static bool IsShow()
	{
		return ( (m_This == null)  ? false : true );
	}

	/// <summary>
	/// Decides whether a popup may be created for the current stage. A missing stage or stage table
	/// opens a dev message box and refuses. The ten listed types return false, BattleArena and
	/// GuildWar return true, and any stage type not named in the switch keeps the default of true.
	/// </summary>
	private static bool CheckStageCondition()
	{
		if( Stage.m_Stage == null || Stage.m_Stage.tbl == null )
		{
			MsgBox.Open( eMsgBoxType.Dev, " (CheckStageCondition)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default",
						-1, -1, "default", eGrade.CNT );
			return false;
		}

		eStageType eStageType = Stage.m_Stage.tbl.StageType;
		bool bOpen = true;

		switch( eStageType )
		{
		case eStageType.Normal:
		case eStageType.Labyrinth:
		case eStageType.Raid:
		case eStageType.Wanted:
		case eStageType.TrialTower:
		case eStageType.GuildRaid:
		case eStageType.Tutorial:
		case eStageType.HallOfHeroes:
		case eStageType.EndlessDungeon:
		case eStageType.DefenseDungeon:
			bOpen = false;
			break;
		case eStageType.BattleArena:
		case eStageType.GuildWar:
			bOpen = true;
			break;
		}

		return bOpen;
	}

	#endregion
	#region ### UI Update ###
	/// <summary>
	/// Places each power title beside its value with a 10-unit gap, sorting the player's side right
	/// and the target's side left; it needs the value texts to be set first.
	/// </summary>
	public void UpdateUI_LabelPos()
	{
		CpLabel.SetLabelPos_Auto(CpLabel.eSortType.RIGHT, m_ulMyPower_Value, m_ulMyPower_Title, 10.0f);
		CpLabel.SetLabelPos_Auto(CpLabel.eSortType.LEFT, m_ulTargetPower_Title, m_ulTargetPower_Value, 10.0f);
	}


	/// <summary>
	/// In the guild war layout both arena class sprites are hidden. The enemy leader comes from
	/// Guild.m_WarEnemyParty, while the enemy name comes from targetData.
	/// </summary>
	public void UpdateUI( Guild.CGWUserInfo targetData)
	{
		m_UserUnitIcon.UpdateUI(User.GetCurPartyLeader( eParty.BattleArena), true, true, true);
		Utility.SetTextWithFont(m_UserLv, User.data.byLevel.ToString(), true, true);
		Utility.SetTextWithFont(m_UserName, User.data.chName, false, true);
		m_UserArenaClass.gameObject.SetActive(false);

		// If the enemy party or its leader is missing, the enemy icon, level and name keep
		// whatever they showed before.
		if( Guild.m_WarEnemyParty != null && Guild.m_WarEnemyParty.CurParty != null )
		{
			if( Guild.m_WarEnemyParty.CurParty.Leader != null && Guild.m_WarEnemyParty.CurParty.Leader.tbl != null )
			{
				CUnitInfo unitInfo = Guild.m_WarEnemyParty.CurParty.Leader;
				m_EnemyUnitIcon.UpdateUI(unitInfo.tbl.IconCode, unitInfo.tbl.grade, unitInfo.tbl.attribute, (byte)unitInfo.data.byLevel, 0 );
				Utility.SetTextWithFont(m_EnemyLv, unitInfo.data.byLevel.ToString(), true, true);
				Utility.SetTextWithFont(m_EnemyName, targetData.strName, false, true);
				m_EnemyArenaClass.gameObject.SetActive(false);
			}
		}

		// Each info panel gets an activate call timed by m_fInfoFadeIn and a deactivate call timed
		// by m_fInfoFadeOut.
		CpTweenCmd.Active(m_This.gameObject, m_UserInfo, true, m_fInfoFadeIn, false);
		CpTweenCmd.Active(m_This.gameObject, m_EnemyInfo, true, m_fInfoFadeIn, false);
		CpTweenCmd.Active(m_This.gameObject, m_UserInfo, false, m_fInfoFadeOut, false);
		CpTweenCmd.Active(m_This.gameObject, m_EnemyInfo, false, m_fInfoFadeOut, false);

		
		/* 공격팀 파워 */
		Utility.SetTextWithFont( m_ulMyPower_Title, "Power", true, true );

		// Sums CUnit.Calc_Power over the six slots of User.aParty[2] and truncates the total; for
		// example, slots worth 1234.7 and 500.6 with four empty slots show 1735.
		float fPower = 0.0f;
		CPartyInfo.CParty AtkParty = User.aParty[2].CurParty;
		for( int i = 0; i < 6; ++i )
		{
			if( AtkParty[i].unit != null )
				fPower += CUnit.Calc_Power( AtkParty[i].unit );
		}
		Utility.SetTextWithFont( m_ulMyPower_Value, ((int)fPower).ToString(), true, true );


		/* 방어팀 파워 */
		fPower = 0.0f;

		Utility.SetTextWithFont( m_ulTargetPower_Title, "Power", true, true );
		for( int i = 0; Guild.m_WarEnemyParty != null && Guild.m_WarEnemyParty.CurParty != null && i < 6; ++i )
		{
			// This loop reads the enemy party only when it and its current party are set.
			if( Guild.m_WarEnemyParty.CurParty[i].unit != null )
				fPower += CUnit.Calc_Power( Guild.m_WarEnemyParty.CurParty[i].unit );
		}

		Utility.SetTextWithFont( m_ulTargetPower_Value, ((int)fPower).ToString(), true, true );

		UpdateUI_LabelPos();

		// Arms the auto-close in Update: the effect is started, the pending time is cleared and
		// the flag is set for a fresh run.
		m_goBattleArenaEffect.SetActive(true);
		SoundMgr.PlayUIEffectSound("BarenaMatch", 0f, 1f, -1, eLoadType.AssetBundle);
		m_fDelayTime = 0;
		m_bAnimBattleArena = true;

		// The versus texture name is the current guild war set plus one, so set 0 gives Img_VS_01.
		string strTex = "Img_VS_0";
		strTex += (Guild.m_byGW_CurSet+1).ToString();
		Material mat = Get_Material(strTex);
		m_goVersus.GetComponent<MeshRenderer>().material = mat;
	}

	/// <summary>
	/// In the battle arena layout both sides get an arena class sprite derived from ranking. Power
	/// labels, effects and the versus texture are only set when the stage is BattleArena.
	/// </summary>
	public void UpdateUI( CBAUserInfo targetData )
	{
		m_UserUnitIcon.UpdateUI(User.GetCurPartyLeader( eParty.BattleArena), true, true, true);
		Utility.SetTextWithFont(m_UserLv, User.data.byLevel.ToString(), true, true);
		Utility.SetTextWithFont(m_UserName, User.data.chName, false, true);

		eBA_Class myClass = BattleArena.GetArenaClass( User.BattleArenaData.nRanking );
		m_UserArenaClass.spriteName = BattleArena.GetArenaClassSpriteName( myClass );

		// The enemy attribute is hidden and the icon's level cleared first, so they stay blank
		// when no enemy leader is available.
		m_EnemyUnitIcon.m_Attribute.gameObject.SetActive(false);
		Utility.SetTextWithFont(m_EnemyUnitIcon.m_Lv, string.Empty, true, true);

		if( BattleArena.m_Enemy != null && BattleArena.m_Enemy.CurParty != null )
		{
			if( BattleArena.m_Enemy.CurParty.Leader != null && BattleArena.m_Enemy.CurParty.Leader.tbl != null )
			{
				CUnitInfo unitInfo = BattleArena.m_Enemy.CurParty.Leader;
				m_EnemyUnitIcon.UpdateUI(unitInfo.tbl.IconCode, unitInfo.tbl.grade, unitInfo.tbl.attribute, (byte)unitInfo.data.byLevel, 0 );
				m_EnemyUnitIcon.m_Attribute.gameObject.SetActive(true);
				Utility.SetTextWithFont(m_EnemyLv, unitInfo.data.byLevel.ToString(), true, true);
			}
		}
		// The name is written even when the enemy party or its leader is missing.
		Utility.SetTextWithFont(m_EnemyName, targetData.strName, false, true);

		myClass = BattleArena.GetArenaClass( targetData.nRank );
		m_EnemyArenaClass.spriteName = BattleArena.GetArenaClassSpriteName( myClass );

		CpTweenCmd.Active(m_This.gameObject, m_UserInfo, true, m_fInfoFadeIn, false);
		CpTweenCmd.Active(m_This.gameObject, m_EnemyInfo, true, m_fInfoFadeIn, false);
		CpTweenCmd.Active(m_This.gameObject, m_UserInfo, false, m_fInfoFadeOut, false);
		CpTweenCmd.Active(m_This.gameObject, m_EnemyInfo, false, m_fInfoFadeOut, false);

		// Stage types other than the three cases get no power labels, effect or sound, so this
		// call does not arm the auto-close in Update.
		switch( Stage.m_Stage.tbl.StageType )
		{
		case eStageType.BattleArena:
			{
				/* 공격팀 파워 */
				Utility.SetTextWithFont( m_ulMyPower_Title, "Power", true, true );

				float fPower = 0.0f;
				CPartyInfo.CParty AtkParty = User.aParty[2].CurParty;
				for( int i = 0; i < 6; ++i )
				{
					if( AtkParty[i].unit != null )
						fPower += CUnit.Calc_Power( AtkParty[i].unit );
				}
				Utility.SetTextWithFont( m_ulMyPower_Value, ((int)fPower).ToString(), true, true );


				/* 방어팀 파워 */
				fPower = 0.0f;

				Utility.SetTextWithFont( m_ulTargetPower_Title, "Power", true, true );
				for( int i = 0; i < 6; ++i )
				{
					if( BattleArena.m_Enemy.CurParty[i].unit != null )
						fPower += CUnit.Calc_Power( BattleArena.m_Enemy.CurParty[i].unit );
				}

				Utility.SetTextWithFont( m_ulTargetPower_Value, ((int)fPower).ToString(), true, true );

				UpdateUI_LabelPos();

				m_goBattleArenaEffect.SetActive(true);
				SoundMgr.PlayUIEffectSound("BarenaMatch", 0f, 1f, -1, eLoadType.AssetBundle);
				m_fDelayTime = 0;
				m_bAnimBattleArena = true;

				string strTex = "Img_VS_0";

				// A one-party arena uses Img_VS_00; otherwise the name is the set plus one, so set
				// 2 gives Img_VS_03.
				if( BattleArena.PartyCnt == 1 )
					strTex += "0";
				else
					strTex += (BattleArena.m_byBA_CurSet+1).ToString();

				Material mat = Get_Material(strTex);
				m_goVersus.GetComponent<MeshRenderer>().material = mat;
			}
			break;

		case eStageType.Wanted:
		case eStageType.DefenseDungeon:
			{
				// Kingdom 0 shows the Carnavan wanted effect and any other value shows the Serdin
				// one, so exactly one of the two is active.
				if( User.data.byKingdom == 0 )
				{
					m_goCarnavanMatchEffect_Wanted.gameObject.SetActive(true);
					m_goSerdinMatchEffect_Wanted.gameObject.SetActive(false);
				}
				else
				{
					m_goCarnavanMatchEffect_Wanted.gameObject.SetActive(false);
					m_goSerdinMatchEffect_Wanted.gameObject.SetActive(true);
				}
			}
			break;
		}
	}

	/// <summary>
	/// Builds a new Material on each call from a texture in the UITexture_Icon_Etc bundle, with
	/// zero offset and unit scale so the whole texture is shown. A missing texture is only logged,
	/// and the material is still returned without it.
	/// </summary>
	private static Material Get_Material( string strTex )
	{
		Texture2D texture = ResourceMgr.Load("UITexture_Icon_Etc", strTex, eLoadType.AssetBundle) as Texture2D;
		if( texture == null ) { CpDebug.Log(string.Format("Texture is null - :: {0} :: - call by dc", strTex) ); }

		Material mat = new Material( Shader.Find("Particles/Alpha Blended") );
		if( mat == null )
		{
			CpDebug.Log("Material is Null") ;
			return null;
		}

		mat.SetTexture("_MainTex", texture);
		mat.mainTextureOffset = new Vector2(0, 0);
		mat.mainTextureScale = new Vector2(1, 1);
		return mat;
	}

	#endregion

	#region ### Monobehaviour ###
	/// <summary>
	/// Closes the popup automatically once the arena animation finishes. Nothing happens while the
	/// animation plays; after it stops, and once UpdateUI has armed the static flag, the popup is
	/// closed with a fade.
	/// </summary>
	void Update()
	{
		if( m_This == null || m_AnimBattleArena == null )
			return;

		if( m_AnimBattleArena.isPlaying == true )
			return;
		
		if( m_AnimBattleArena.isPlaying == false && m_bAnimBattleArena == true )
		{
			// Disarming here makes this block run only once per arming.
			m_fDelayTime = Time.time + 0.2f;
			m_bAnimBattleArena = false;
		}

		if( m_AnimBattleArena.isPlaying == false && m_bAnimBattleArena == false )
		{
			// This holds in the same frame the time was just set 0.2 s ahead, so the close follows
			// directly; resetting the time to 0 stops it from firing again.
			if( m_fDelayTime > Time.time )
			{
				m_fDelayTime = 0;
				Show( false, BattleArena.m_Enemy, false );
			}
		}
	}
	#endregion
}
