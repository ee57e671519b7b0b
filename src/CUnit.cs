/*
 * Holds the runtime state of one battle unit and ties its table data, its spawned GameObject and
 * its battle AI together. Create stores the unit info first, then SetResource builds the model,
 * shadow, effects and scale from that info and hands the unit to its CpActCtrl, after which
 * health, head UI and AI patterns are set. Each frame Update runs Update_AI_Battle, which picks a
 * target, walks toward it through Update_AI_Battle_MoveToPos and fires ProcAction, and only then
 * updates the buff controller. In a real-time raid with m_bSendPacket set, moves and actions are
 * also sent to the server. Release tears down what SetResource and Create built.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;				// C# 헤쉬

//-----------------------------------------------------------------
public partial class CUnit						///< 유닛 하나의 정보, 실제 Unity GameObject 포함
//-----------------------------------------------------------------
{
  #region ◈Variables◈

    // 임시용 변수.
    public static SET_ITEM_TBL_INFO[]  m_aTempSetItemCheck;

	/// <summary>
	/// Shared shader cache filled by Initialize through Shader.Find, which yields null for a name
	/// it cannot find; ApplyUnitShader looks the basic and rim light shaders up again if they are
	/// still null.
	/// </summary>
	public static Shader m_BasicShader;
    public static Shader m_SelfIlluminShader;
    public static Shader m_TransparentShader;
	public static Shader m_RimLight;
    public static Shader m_Particle;
	
	/// <summary>
	/// Source of table data, abilities, skills and continuous effects; most accessors below return
	/// null while it is unset, but the Ability setter and SetResource dereference it directly, so
	/// it must be assigned first.
	/// </summary>
	private	CUnitInfo				m_UnitInfo			= null;		///< 정보
    private CRaidObjectInfo         m_RaidObjectInfo    = null;

    /// <summary>
    /// Reset and filled by Update_AI_Battle just before each standard attack is issued.
    /// </summary>
    public CActReserve				m_ActReserve		= new CActReserve();
    public List<CActResult>			m_actResultList		= new List<CActResult>();	// 전투시뮬레이션 결과 리스트.

    /// <summary>
    /// Ground and flying attack patterns read in turn by GetNextAIPattern; both lists share the
    /// single index m_nCurAIIdx.
    /// </summary>
    private List<eAIPattern>        m_AIPattern         = new List<eAIPattern>();
    private List<eAIPattern>        m_AIPattern_Fly     = new List<eAIPattern>();

	private	String					m_strName			= null;                 //< Unity Object명
	/// <summary>
	/// Set true by Create and false by Release.
	/// </summary>
	private	bool					m_bValid			= false;				//< Update여부

	private eUnitType				m_eUnitType			= eUnitType.CNT;		//< 유닛분류.
    public	ePartyPos				m_ePartyPos;								//< 파티 위치.
    public	bool					m_bLeader			= false;				//< 카메라 thumbnail 위치
	/// <summary>
	/// Passed in through Create.
	/// </summary>
	public  byte					m_bySerial			= 0;					//< 맵에서 위치하는 곳.

	private GameObject				m_GameObject		= null;					//< 액터.
	private String					m_strResCode		= null;					//< Res.unit. 코드
	public	GameObject				m_CircleShadow		= null;					//< 원형 그림자.
    public  GameObject              m_SelectEffect      = null;                 //< 선택 이펙트.
    public  GameObject              m_RunEffect         = null;                 //< 힐드래곤 달릴때 나오는 이펙트.
    public  GameObject              m_DashEffect        = null;                 //< 석상하임 달릴때 나오는 이펙트.
	/// <summary>
	/// Found among the GameObject's children by SetResource and cleared whenever the GameObject is
	/// replaced or released.
	/// </summary>
	private CpActCtrl				m_ActCtrl			= null;					//< 액션 제어.
    public  HeadInfo                m_HeadInfo          = null;                 //< 머리 위에 붙는 체력바 정보.
    public  Headinfo_RaidObject     m_HeadInfo_Raid     = null;                 //< Raid object 쪽 도 쓰고있다.

    // Shader 복원용.
    public Shader                   m_CurShader         = null;                 //< 유닛 Shader
    public IEnumerator              m_EtorAlpha;                                //< 유닛 Shader.

	/// <summary>
	/// Drives the AI gating: Skill and Casting block new decisions, Run and Stand allow movement,
	/// and Die selects the transparent shader.
	/// </summary>
	private eUnitState				m_eUnitState		= eUnitState.Stand;		//< 현재 상태.
	public  CBuffCtrl				m_BuffCtrl			= null;					//< 버프제어.
    public  CPassive[]              m_aPassive          = null;                 //< 고유스킬 정보					(전투계산기)
    /// <summary>
    /// Kept no higher than Ability[9] by Create.
    /// </summary>
    public  int                     m_nCurHealth        = 0;                    //< 현재 펫 체력.

    public	bool					m_bAI;										//< AI 사용여부
    /// <summary>
    /// Checked together with RealTimeRaid.m_nIndunIdx != -1 before ProcAction and
    /// Update_AI_Battle_MoveToPos send their packets.
    /// </summary>
    public  bool                    m_bSendPacket       = false;                //< AI 사용하고 있을때, Clnt -> Svr 로만 패킷을 보낸다.
    public  bool                    m_bBattle           = false;                //< 전투중 여부.
    //<- 밑에 3개는 Clnt -> Svr로 쏴주고 있다.
    public  bool                    m_bFly              = false;               //< 날고있다.
    public  bool                    m_bAirborne         = false;                //< 공중에 들려있는 상태.
    public  bool                    m_bKnockBack        = false;                //< 날라가는 중.
    /// <summary>
    /// Only stored here, from Create's bChain argument.
    /// </summary>
    private bool                    m_bApplyChain       = false;                //< Chain 적용여부

    // Client -> Server 로 변경된 것.
    public CUnit					m_ActTarget			= null;                 //< 타겟
    private Vector3					m_MoveTargetPos;                            //< 이동위치.
    /// <summary>
    /// Set by ProcAction for casting as the current time plus the skill's casting time.
    /// </summary>
    public  float					m_fCastingEndTime	= 0.0f;                 //< 시전종료시간
	/// <summary>
	/// Earliest Time.time at which the next standard attack may start; Update_AI_Battle returns
	/// early while it lies in the future.
	/// </summary>
	public	float					m_fActStartTime		= 0.0f;
    /// <summary>
    /// Incremented before use by GetActSerial and reset to zero by Release.
    /// </summary>
    private int                     m_nActSerial        = 0;                    //< 해당 액션 시리얼번호.

    /// <summary>
    /// Scale actually applied to the GameObject by SetResource, including the mirrored X for
    /// enemies.
    /// </summary>
    public Vector3                  m_BaseScale;                                //< 초기 스케일값
    public float                    m_fGlobalSkillCooltime = 0f;                //< 전체스킬 쿨타임
	
    /// <summary>
    /// Sized to eStatistic.CNT in the constructor and zeroed by Init.
    /// </summary>
    public float[]					m_aStatistic		= null;                 //< 유닛 통계.

    /// <summary>
    /// Position within the current AI pattern list; wraps to zero when it runs past the end.
    /// </summary>
    private int                     m_nCurAIIdx         = 0;                    //< 현재 기본 AI 인덱스.
    /// <summary>
    /// While true, Update does nothing at all, so neither AI nor buffs advance.
    /// </summary>
    private bool                    m_bPause            = false;                //< 일시 정지상태.

    public CpEffectCtrl             m_CastingEffect     = null;                 //< 캐스팅 인디케이터 모양 이펙트.
    public List<CpEffectCtrl>       m_aCpEffect         = new List<CpEffectCtrl>();     //< 모든 유닛들의 CpEffect List
    public bool						m_bDmgCheck			= false;				// 데미지 이모티콘 체크여부.

    // Temp Target
    public List<CUnit>              m_aTempActTarget    = new List<CUnit>();    // 다중 타격일경우.
    /// <summary>
    /// Ground point targeted by the unit's action, stored alongside m_aTempActTarget.
    /// </summary>
    public Vector3                  m_ActTargetPos      = new Vector3();        // 유닛을 타겟팅하는 땅 위치.
	
  #endregion ◈Variables◈
	
	//-----------------------------------------------------------------
	public  int GetActSerial()					{ return ++m_nActSerial; }
    /// <summary>
    /// Returns eClassType.CNT as a no-data value when no unit info is attached.
    /// </summary>
    public eClassType getClassType()
    {
        if ( m_UnitInfo == null )
            return eClassType.CNT;

        return m_UnitInfo.tbl.classType;
    }

    public String Name
    {
        get { return m_strName; }
        set { m_strName = value; }
    }
    public bool bValid
    {
        get { return m_bValid; }
        set { m_bValid = value; }
    }
    public eUnitState UnitState
    {
        get { return m_eUnitState; }
        set { m_eUnitState = value; }
    }
	public eUnitType UnitType
	{
		get	{ return m_eUnitType; }
        set { m_eUnitType = value; }
	}
    public GameObject gameObject
    {
        get { return m_GameObject; }
        set { m_GameObject = value; }
    }
    /// <summary>
    /// With no GameObject the getter reports the origin and the setter is ignored, so callers
    /// cannot tell a unit at the origin from one without a model.
    /// </summary>
    public Vector3 Position
    {
        get
        {
            if ( m_GameObject != null )
                return m_GameObject.transform.position;

            return new Vector3( 0, 0, 0 );
        }
        set
        {
            if ( m_GameObject != null )
                m_GameObject.transform.position = value;
        }
    }

    /// <summary>
    /// Berkas and GuildRaidBoss units are aimed at their ActCtrl's Dummy_Center when it exists;
    /// every other unit uses the root transform position.
    /// </summary>
    public Vector3 HitPosition
    {
        get
        {
            if ( m_GameObject != null )
            {
                if ( Tbl != null )
                {
                    if( Tbl.unitDataType == eUnitDataType.Berkas ||
                        Tbl.unitDataType == eUnitDataType.GuildRaidBoss )
                        if ( ActCtrl != null )
                            if ( ActCtrl.Dummy_Center != null )
                                return ActCtrl.Dummy_Center.transform.position;
                }
                
                return m_GameObject.transform.position;
            }
            
            return new Vector3( 0, 0, 0 );
        }
    }

    public float[] Ability
    {
        get
        {
            if ( m_UnitInfo == null )
                return null;

            return m_UnitInfo.aAbility;
        }
        // Unlike the getter, writes straight into m_UnitInfo with no null check, so Info must
        // already be set.
        set
        {
            m_UnitInfo.aAbility = value;
        }
    }
    public CONT_EFFECT[] ContEffect
    {
        get
        {
            if ( m_UnitInfo == null )
                return null;

            return m_UnitInfo.aContEffect;
        }
    }
    // ActCtrl 바로가기
    public CpActCtrl ActCtrl
    {
        get { return m_ActCtrl; }
    }
    public SKILL[] Skill
    {
        get
        {
            if ( m_UnitInfo == null )
                return null;

            return m_UnitInfo.aSkill;
        }
    }

    // Table 바로가기
    public CUnitData Tbl
    {
        get
        {
            if ( m_UnitInfo == null )
                return null;

            if ( m_UnitInfo.tbl == null )
                CpDebug.Log( "Not Found Table . Index : " + m_UnitInfo.data.wIdx );

            return m_UnitInfo.tbl;
        }
        // Replaces the table only when the info already holds one; a null tbl cannot be filled
        // through this setter.
        set
        {
            if ( m_UnitInfo != null &&
                 m_UnitInfo.tbl != null )
                m_UnitInfo.tbl = value;
        }
    }

    // Info 바로가기
    public CUnitInfo Info
    {
        get { return m_UnitInfo; }
        set { m_UnitInfo = value; }
    }
    public CRaidObjectInfo RaidInfo
    {
        get { return m_RaidObjectInfo; }
    }

	/// <summary>
	/// Prefers the action controller's notion of forward and falls back to the transform's forward
	/// before an ActCtrl exists.
	/// </summary>
	public	Vector3 Forward
	{
		get
		{
            if( gameObject == null )
                return Vector3.zero;

            if ( m_ActCtrl == null )
                return gameObject.transform.forward;
			else
				return m_ActCtrl.Forward;
		}
	}

    /// <summary>
    /// Returns patterns round-robin from the flying list while m_bFly is set, otherwise from the
    /// ground list. Example: with the six-entry Berkas000 ground list and the index at 6, it wraps
    /// to 0 and returns eSkill_0, leaving the index at 1. The chosen list must hold at least one
    /// entry. Switching between flying and ground keeps the shared index, and the bounds check
    /// wraps it if it exceeds the shorter list.
    /// </summary>
    public eAIPattern GetNextAIPattern()
    {
        eAIPattern eRetValue = eAIPattern.CNT;

        if ( m_nCurAIIdx < 0 )
            m_nCurAIIdx = 0;

        if ( m_bFly )
        {
            if ( m_nCurAIIdx >= m_AIPattern_Fly.Count )
                m_nCurAIIdx = 0;

            eRetValue = m_AIPattern_Fly[m_nCurAIIdx];
            ++m_nCurAIIdx;
        }
        else
        {
            if ( m_nCurAIIdx >= m_AIPattern.Count )
                m_nCurAIIdx = 0;

            eRetValue = m_AIPattern[m_nCurAIIdx];
            ++m_nCurAIIdx;
        }
        
        return eRetValue;
    }

    //-----------------------------------------------------------------
    public static void Initialize()
    {
        // Four reusable entries are created once here; callers share this static array instead of
        // allocating.
        m_aTempSetItemCheck = new SET_ITEM_TBL_INFO[4];

        for (int i = 0; i < 4; ++i )
            m_aTempSetItemCheck[i] = new SET_ITEM_TBL_INFO();

		// Initialize must run before units are created so these statics are filled.
		m_BasicShader			= Shader.Find ("Custom/BRDF");
        m_SelfIlluminShader     = Shader.Find("Custom/SelfIllumin");
        m_TransparentShader     = Shader.Find("Custom/Transparent");
		m_RimLight		       	= Shader.Find("Custom/RimLight");
        m_Particle              = Shader.Find("Custom/Particles");
    }
    //-----------------------------------------------------------------
	public CUnit()
	{
		m_eUnitType		= eUnitType.CNT;
		// The buff controller gets a back reference to this unit.
		m_BuffCtrl		= new CBuffCtrl(this);

        // One CPassive per skill slot is created up front, so every index below eSkillIdx.CNT
        // can always be used.
        m_aPassive = new CPassive[(int)eSkillIdx.CNT];
        for ( int i = 0; i < ( int )eSkillIdx.CNT; ++i )
            m_aPassive[i] = new CPassive();

        // Allocated once; Init below only zeroes the entries, so later resets reuse the same
        // array.
        m_aStatistic    = new float[( int )eStatistic.CNT];

        m_HeadInfo          = null;
        m_HeadInfo_Raid     = null;
		
		// Init resets only flags, state and statistics; unit info, AI lists and GameObjects are
		// left to Create and Release.
		Init();
	}

    //-----------------------------------------------------------------
    public void Init()
    {
        m_eUnitType			= eUnitType.CNT;
        m_eUnitState        = eUnitState.Stand;
        m_bLeader			= false;
        m_fGlobalSkillCooltime = 0f;
        m_bBattle           = false;
        m_bFly              = false;
        m_bAirborne         = false;
        m_bKnockBack        = false;

        for ( int i = 0; i < ( int )eStatistic.CNT; i++ )
            m_aStatistic[i] = 0;

        m_bDmgCheck = false;
    }

    //-----------------------------------------------------------------
    public bool Create( CUnitInfo UnitInfo, eUnitType eType, ePartyPos ePos, byte bySerial, int nHp = -1, int nHpMax = -1, bool bLeader = false, bool bChain = false )
    {
        // Info must be assigned before anything else, because Tbl, Ability and SetResource all
        // read it.
        m_UnitInfo				= UnitInfo;
        
        if ( Tbl == null )
            CpDebug.Log( "CUnitData 를 찾을 수 없습니다." );

        m_bValid				= true;
        Name                    = Tbl.aName[( int )Main.m_eLanguage];
        UnitState	            = eUnitState.Stand;
        // The unit type is stored before SetResource because SetResource chooses the scale from
        // it.
        m_eUnitType             = eType;
        m_ePartyPos             = ePos;
        m_bySerial				= bySerial;
        m_bLeader				= bLeader;
        m_bApplyChain           = bChain;
        SetResource(Tbl.ResCode);

		// Assumes SetResource produced a GameObject; the battle position comes from the unit type
		// and party slot.
		m_GameObject.transform.position = Stage.GetBattlePos(eType, ePos);

        // Only non-pet allies get an enabled collider tagged Player; enemies, pets and every other
        // type have the collider disabled and untagged.
        if ( eType == eUnitType.Ally && Tbl.unitDataType != eUnitDataType.Pet )
        {
            ActCtrl.GetComponent<Collider>().enabled = true;
            ActCtrl.GetComponent<Collider>().tag = "Player";
        }
        else
        {
            ActCtrl.GetComponent<Collider>().enabled = false;
            ActCtrl.GetComponent<Collider>().tag = "Untagged";
        }

        // 체력 계산.
        // Ability[9] = Hp
        if ( nHpMax != -1 )
            Ability[9] = nHpMax;

        // nHp of -1 means full health and nHpMax of -1 keeps the table value. Example: nHp 1200
        // with nHpMax 1000 sets Ability[9] to 1000, and the clamp below lowers health from 1200 to
        // 1000.
        if ( nHp != -1 )
            m_nCurHealth = nHp;
        else
            m_nCurHealth = ( int )Ability[9];

        if ( m_nCurHealth > ( int )Ability[9] ) 
            m_nCurHealth = ( int )Ability[9];

        // 능력치 계산.
        UpdateAbility();

        // 체력 다시 계산.
        if ( nHpMax != -1 )
            Ability[9] = nHpMax;

        // Applied again after UpdateAbility so the stored health and Ability[9] reflect whatever
        // that call leaves, with the same overrides and clamp as before.
        if ( nHp != -1 )
            m_nCurHealth = nHp;
        else
            m_nCurHealth = ( int )Ability[9];

        if ( m_nCurHealth > ( int )Ability[9] )
            m_nCurHealth = ( int )Ability[9];


		// Head bars exist only in the battle scene; outside it both head info fields stay null.
		if( SceneMgr.CurScene == eScene.Battle )
		{
            if( eType == eUnitType.RaidObject )
            {
                m_RaidObjectInfo = new CRaidObjectInfo();

                // A table code of Ballista0 makes a ballista and any other raid object a blocker,
                // both taking level and energy from the first raid entry.
                if ( Tbl.Code == "Ballista0" )
                {
                    m_RaidObjectInfo.Init( eRaidUnitType.Balista, User.aRaid[0].nBalista_Level, User.aRaid[0].nBalista_Energy );
                    m_HeadInfo_Raid = Headinfo_RaidObject.InitHeadInfo( this );
                }
                else
                {
                    m_RaidObjectInfo.Init( eRaidUnitType.Blocker, User.aRaid[0].nBlocker_Level, User.aRaid[0].nBlocker_Energy );
                    m_HeadInfo_Raid = Headinfo_RaidObject.InitHeadInfo( this );
                }
            }
            else
            {
			    m_HeadInfo			= HeadInfo.InitHeadInfo( this );
            }
		}

        // Every created unit starts AI-driven, not sending packets and out of battle, at the start
        // of its pattern list.
        m_bAI			    = true;
        m_bSendPacket       = false;
        m_bBattle           = false;
        m_nCurAIIdx         = 0;

        // 임시로 AI세팅
        if ( Info.tbl.Code == "Berkas000" )
        {
            // Only Berkas000 rebuilds its pattern lists here; for any other code the lists keep
            // whatever they already hold.
            m_AIPattern.Clear();
            m_AIPattern.Add( eAIPattern.eSkill_0 );
            m_AIPattern.Add( eAIPattern.eAttack );
            m_AIPattern.Add( eAIPattern.eAttack );
            m_AIPattern.Add( eAIPattern.eSkill_1 );
            m_AIPattern.Add( eAIPattern.eSkill_2 );
            m_AIPattern.Add( eAIPattern.eAttack );

            m_AIPattern_Fly.Clear();
            m_AIPattern_Fly.Add( eAIPattern.eSkill_2 );
            m_AIPattern_Fly.Add( eAIPattern.eSkill_3 );
            m_AIPattern_Fly.Add( eAIPattern.eSkill_1 );
        }

		return	true;
    }

    //-----------------------------------------------------------------
    public void SetResource(String strResCode)										//< 리소스만 불러(Res/Unit)
    {
        // 이전거 다 날리고
        if ( m_GameObject != null )
        {
            // Clears every reference tied to the old model so nothing points at destroyed
            // children; the select effect is destroyed separately because it is not parented to
            // the model.
            GameObject.Destroy( m_GameObject );
            m_GameObject			= null;
            m_CircleShadow			= null;
            m_RunEffect             = null;
            m_DashEffect            = null;
            m_ActCtrl				= null;
            m_strResCode			= String.Empty;

            GameObject.Destroy( m_SelectEffect );
            m_SelectEffect			= null;
        }

        // If the resource cannot be created the method stops here, leaving the shadow, effects and
        // ActCtrl null.
        m_GameObject = UnitResMgr.New_UnitRes( strResCode );

        if ( m_GameObject == null )
            return;

        ApplyUnitShader();
        UIMgr.ApplyShader( m_GameObject );

        m_CircleShadow = UnitResMgr.New_CircleShadow();

        if ( m_CircleShadow != null ) 
        {
            m_CircleShadow.transform.parent = m_GameObject.transform;
            // Lifted slightly above the ground so the shadow is drawn on top of it; it is shown
            // only at graphic type 0.
            m_CircleShadow.transform.localPosition = new Vector3( 0.0f, 0.01f, 0.0f );

            if ( Option.GetGraphicType() == 0 )
                m_CircleShadow.SetActive( true );
            else
                m_CircleShadow.SetActive( false );
        }

        m_RunEffect = UnitResMgr.New_RunEffect();

        if ( m_RunEffect != null )
        {
            m_RunEffect.transform.parent = m_GameObject.transform;
            m_RunEffect.transform.localPosition = Vector3.zero;
            // Run and dash effects start hidden; the dash effect is switched on later by
            // Update_AI_Battle_MoveToPos.
            m_RunEffect.SetActive( false );
        }

        m_DashEffect = UnitResMgr.New_DashEffect();

        if( m_DashEffect != null )
        {
            m_DashEffect.transform.parent = m_GameObject.transform;
            m_DashEffect.transform.localPosition = Vector3.zero;
            m_DashEffect.SetActive( false );
        }

        this.m_strResCode		= strResCode;
        // Without an ActCtrl the method returns before scaling and before ActCtrl.Init, so the
        // unit is left without its controller.
        this.m_ActCtrl			= m_GameObject.GetComponentInChildren<CpActCtrl>();
        
        if( ! (bool)this.m_ActCtrl )
        {
            CpDebug.Log( "ActorCtrl 로드 실패" );
            return;
        }

        // 전설 유닛일 경우.
        if( m_UnitInfo.tbl.grade == eGrade.Legend )
        {
            // The unit's attribute picks which coloured transcendence effect to load.
            String str = string.Empty;

            switch ( m_UnitInfo.tbl.attribute )
            {
                case eAttribute.Fire:
                    str = "Effect_Transcendence_R";
                    break;

                case eAttribute.Tree:
                    str = "Effect_Transcendence_G";
                    break;

                case eAttribute.Water:
                    str = "Effect_Transcendence_B";
                    break;

                case eAttribute.Earth:
                    str = "Effect_Transcendence_Y";
                    break;

                case eAttribute.Iron:
                    str = "Effect_Transcendence_W";
                    break;
            }

            GameObject effect = EffectMgr.GetData( str );

            if ( effect != null )
            {
                m_ActCtrl.Effect_Transcendence = GameObject.Instantiate( effect ) as GameObject;

                if ( m_ActCtrl.Effect_Transcendence != null )
                {
                    m_ActCtrl.Effect_Transcendence.transform.parent = m_GameObject.transform;
                    m_ActCtrl.Effect_Transcendence.transform.localPosition = new Vector3( 0, 0, 0 );

                    // Shown only when the unit has at least one upgrade, and never for pets,
                    // whatever the upgrade.
                    if ( m_UnitInfo.data.byUpgrade > 0 )
                        m_ActCtrl.Effect_Transcendence.SetActive( true );
                    else
                        m_ActCtrl.Effect_Transcendence.SetActive( false );

                    // 펫은 보여지면 안됨.
                    if ( m_UnitInfo.tbl.unitDataType == eUnitDataType.Pet )
                        m_ActCtrl.Effect_Transcendence.SetActive( false );
                }
            }
        }
        

        // 유닛별 스케일.
        switch( this.m_eUnitType )
        {
            case eUnitType.Enemy:
                // A negative X scale mirrors enemies horizontally. Child particle systems are
                // scaled by the same factor so effects match the model size; the factor also
                // multiplies startRotation.
                m_GameObject.transform.localScale = m_BaseScale = new Vector3( -m_UnitInfo.tbl.fCharScale, m_UnitInfo.tbl.fCharScale, m_UnitInfo.tbl.fCharScale );
                
                ParticleSystem[] aParticleSystem = m_GameObject.GetComponentsInChildren<ParticleSystem>();

                for ( int i = 0; i < aParticleSystem.Length; ++i )
                {
                    aParticleSystem[i].startSize		*= m_UnitInfo.tbl.fCharScale;
                    aParticleSystem[i].startSpeed		*= m_UnitInfo.tbl.fCharScale;
                    aParticleSystem[i].startRotation	*= m_UnitInfo.tbl.fCharScale;
                    aParticleSystem[i].transform.localScale	*= m_UnitInfo.tbl.fCharScale;
                }

                break;

            case eUnitType.Worldmap:
                // World map units use the UI scale times 0.4; for example a ScaleInUI of 2.5 gives
                // a uniform scale of 1.0.
                float fScale = ActCtrl.ScaleInUI * 0.4f;
                m_GameObject.transform.localScale = m_BaseScale = new Vector3( fScale, fScale, fScale );

                ParticleSystem[] aParticleSystem2 = m_GameObject.GetComponentsInChildren<ParticleSystem>();

                for ( int i = 0; i < aParticleSystem2.Length; ++i )
                {
                    aParticleSystem2[i].startSize *= fScale;
                    aParticleSystem2[i].startSpeed *= fScale;
                    aParticleSystem2[i].startRotation *= fScale;
                    aParticleSystem2[i].transform.localScale *= fScale;
                }

                break;

            default:
                // Every other unit type uses the table scale unmirrored.
                m_GameObject.transform.localScale = m_BaseScale = new Vector3( m_UnitInfo.tbl.fCharScale, m_UnitInfo.tbl.fCharScale, m_UnitInfo.tbl.fCharScale );
                
                ParticleSystem[] aParticleSystem3 = m_GameObject.GetComponentsInChildren<ParticleSystem>();

                for ( int i = 0; i < aParticleSystem3.Length; ++i )
                {
                    aParticleSystem3[i].startSize *= m_UnitInfo.tbl.fCharScale;
                    aParticleSystem3[i].startSpeed *= m_UnitInfo.tbl.fCharScale;
                    aParticleSystem3[i].startRotation *= m_UnitInfo.tbl.fCharScale;
                    aParticleSystem3[i].transform.localScale *= m_UnitInfo.tbl.fCharScale;
                }

                break;
        }

        // Called last so the controller starts with the final scale and shader in place.
        this.m_ActCtrl.Init(this);
    }

    //-----------------------------------------------------------------
    public void ApplyUnitShader()
    {
        // Needs both a model and table data; without either it changes nothing.
        if ( m_GameObject == null ||
             Tbl == null )
            return;

		// Retries lookups that may have failed in Initialize; if either shader is still missing no
		// shader change is made at all.
		if( m_BasicShader == null )
			m_BasicShader = Shader.Find( "Custom/BRDF" );

		if( m_RimLight == null )
			m_RimLight = Shader.Find( "Custom/RimLight" );

		if( m_BasicShader == null ||
		    m_RimLight == null)
				return;
	
		// Shader 적용하면서, 그림자도 먹고있기때문에, Layer을 Shadow를 제외하고 있는 걸로 바꿔준다.
		Utility.SetLayer( m_GameObject, 17, true );

		// Set when a type-specific case below has already chosen a shader; otherwise the generic
		// rules after the switch apply.
		bool bApply = false;
		switch(m_eUnitType)
		{
			case eUnitType.Worldmap:
				// Named world map units get the rim light with a stage colour and 0.15 shininess,
				// or the basic shader on low graphics; others get the basic shader with 1.0.
				if(Tbl.byNamed == 1)
				{
                    if ( Option.GetGraphicType() == ( int )Option.eOption.LOW )
                        ApplyShader( m_BasicShader, 0 );
                    else
					    ApplyShader(m_RimLight, Stage.GetShaderColor(Tbl));
					
					SetShininess(m_GameObject.transform, 0.15f);
				}
				else
					ApplyShader(m_BasicShader, 1.0f);
				bApply = true;
				break;

			// 명전에서 HIDE
			case eUnitType.Enemy:
				// Enemies in stages other than HallOfHeroes and Labyrinth, or with no stage
				// loaded, fall through to the generic rules.
				if(Stage.m_Stage == null || Stage.m_Stage.tbl == null)
					break;
				
				switch(Stage.m_Stage.tbl.StageType)
				{
					case eStageType.HallOfHeroes:
						// In HallOfHeroes enemies are made fully transparent.
						SetAlpha(m_GameObject.transform, 0f);
						bApply = true;
						break;

					case eStageType.Labyrinth:
						// In the labyrinth the rim light colour is requested with no unit data.
						if(UnitState == eUnitState.Die)
							ApplyShader(m_TransparentShader, 0.4f);
						else if ( Option.GetGraphicType() == ( int )Option.eOption.LOW )
							ApplyShader( m_BasicShader, 0f );
						else
							ApplyShader(m_RimLight, Stage.GetShaderColor(( CUnitData )null));
						
						bApply = true;
						break;
				}
				break;
		}

		if(!bApply)
		{
			// Generic order of precedence: dead units first, then named units, then damage
			// immunity, then the basic shader.
			if(UnitState == eUnitState.Die)
				ApplyShader(m_TransparentShader, 0.4f);
			else if(Tbl.byNamed == 1)
			{
                if ( Option.GetGraphicType() == ( int )Option.eOption.LOW )
                    ApplyShader(m_BasicShader, new Color(0.7f, 0.7f, 0.7f, 0));
                else
				    ApplyShader(m_RimLight, Stage.GetShaderColor(Tbl));
            }
			else if(ContEffect[( int )eContEff.ImmuneDmg].IsActive())			// 무적일 경우 갑자기 색 바뀜. -> 보라색? 하늘색? 녹색?
			{
				// 투명	=> OneMinusDstAlpha - DstAlpha BLEND.
				CpTweenCmd.AlphaFadeEnd(gameObject);
				// Running alpha tweens are stopped so they do not override the transparency
				// applied next.
				CpAlphaFade.End(gameObject);
				
				ApplyShader(m_TransparentShader, 0.5f);
			}
			else
				ApplyShader(m_BasicShader, 0f);
		}
    }

    //-----------------------------------------------------------------
    public void Release()										///< 리소스 해제 
    {
        // Effects are destroyed while the unit's references are still intact, before the fields
        // below are cleared.
        DestroyCpEffect();
        DestroyCastingEffect();

        m_bValid				= false;
        m_bLeader				= false;

        m_UnitInfo				= null;
        m_ActTarget			    = null;

        // Buffs are cleared before the GameObject is destroyed.
        m_BuffCtrl.ClearBuff( true );
        GameObject.Destroy( m_GameObject );

        m_GameObject	        = null;
        m_CircleShadow			= null;

        if ( m_SelectEffect )
        {
            GameObject.Destroy( m_SelectEffect );
            m_SelectEffect = null;
        }

        m_RunEffect             = null;
        m_DashEffect            = null;
        m_ActCtrl				= null;

        if( m_HeadInfo )
        {
            HeadInfo.Delete( m_HeadInfo );
            m_HeadInfo = null;
        }

        if ( m_HeadInfo_Raid )
        {
            GameObject.Destroy( m_HeadInfo_Raid.gameObject );
            m_HeadInfo_Raid = null;
        }

        m_actResultList.Clear();
        // Resetting the serial means the next GetActSerial after reuse returns 1 again.
        m_nActSerial = 0;
        m_bFly = false;
    }

    //-----------------------------------------------------------------
    public void Active_Shadow(bool bActive)
    {
        if ( m_CircleShadow == null )
            return;

        m_CircleShadow.SetActive(bActive);
    }
	
	//-----------------------------------------------------------------
	public void Active_Select(bool bActive)
	{
		// The select marker is created lazily on first use and reused afterwards; if the resource
		// is missing the call just logs and returns.
		if( m_SelectEffect == null )
		{
            GameObject obj1 = EffectMgr.GetData( "Effect_CastingTGT" );

            if ( obj1 == null )
            {
                CpDebug.Log( "Shadow 이펙트 리소스를 찾을 수 없습니다." );
                return;
            }

            m_SelectEffect = GameObject.Instantiate( obj1 ) as GameObject;
            UIMgr.ApplyShader( m_SelectEffect );

            if ( m_SelectEffect != null )
                m_SelectEffect.transform.localPosition = new Vector3( 0.0f, 0.1f, 0.0f );
		}

        // Update moves this marker under the unit each frame.
        m_SelectEffect.SetActive( bActive );
    }

    //-----------------------------------------------------------------
	public void Update()										///< 일반 업데이트
	{
        // A paused unit skips AI, buffs and marker placement.
        if (m_bPause == true)
            return;

        // 모두 싱크유닛으로 변경.
        Update_AI_Battle();
        m_BuffCtrl.Update();// State나, AI가 다들어간 후에 해줘야 스킬 발사에 문제가 없다.

        //--------------------------------------------------------
        // circle shadow
        if (m_CircleShadow != null)
            m_CircleShadow.transform.position = new Vector3(m_CircleShadow.transform.position.x, 0.01f, m_CircleShadow.transform.position.z);
        //--------------------------------------------------------
		// 타겟팅 Image.
		if( m_SelectEffect != null )
			m_SelectEffect.transform.position	= new Vector3(m_GameObject.transform.position.x, 0.1f, m_GameObject.transform.position.z);
	}

    //-----------------------------------------------------------------
    public void Update_AI_Battle()
    {
        // Each early return below leaves the unit's current action running; a decision is made
        // only when every gate passes.
        if (m_bAI == false)                                     //< AI사용여부
            return;

        if ( m_nCurHealth <= 0 )
            return;
        
        if ( Stage.IsBattleState() == false )
            return;

        if ( CanAct() == false )                                        //< 액션을 취할 수 없다면
            return;

        // Units mid skill or casting, or on a forced move, are not interrupted.
        if ( m_eUnitState == eUnitState.Skill ||
             m_eUnitState == eUnitState.Casting ||
             ActCtrl.m_bMustMoveToPos )
            return;

        if ( Stage.CheckAllEnemyDie( this ) == true )
            return;

        // A started skill cast takes priority over standard attacks for this frame.
        if ( ProcStartSkillCasting() == true )                          //< 스킬 캐스팅이 시작됬다면
            return;
        
        if ( m_ActTarget != null )
            if ( CanAttackTarget( m_ActTarget ) == false )
                m_ActTarget = null;

        // A running unit re-picks the best target every frame and stops with an idle animation if
        // none is reachable.
        if ( m_eUnitState == eUnitState.Run &&
             ActCtrl.m_bMustMoveToPos == false )
        {
            m_ActTarget = FindStdAttackTarget();

            if ( m_ActTarget == null ||
                 CanAttackTarget( m_ActTarget ) == false )
            {
                ActCtrl.Action( eAniType.Idle, false );
                ActCtrl.StopMove();
                return;
            }
        }
            
        // An attacking unit keeps its target; others pick a new one when they have none.
        if ( m_ActTarget == null && m_eUnitState != eUnitState.Attack )    // 공격중인 유닛은 타겟을 새로 찾지 말자.
            m_ActTarget = FindStdAttackTarget();

        if ( m_ActTarget == null )                              // 공격대상이 없다면
            return;
		
		//////////////////////////////////////////////////////////////////////////////////////////////////////
        float fAtkDist = Ability[( int )eAbility.AttackDist];

		// Under SlowMove the attack range shrinks to 1.0, and further down the unit never attacks.
		if ( ContEffect[( int )eContEff.SlowMove].IsActive() == true )
			fAtkDist = 1.0f;

        // 대상 쪽으로 이동해야 함.
		if ( Update_AI_Battle_MoveToPos( fAtkDist ) == true )
			return;

        // Arrived while running: stop and attack this frame; otherwise wait until m_fActStartTime
        // has passed.
        if ( m_eUnitState == eUnitState.Run )
        {
            ActCtrl.Action( eAniType.Idle, false );
            ActCtrl.StopMove();
        }
        else if ( m_fActStartTime > Time.time )
            return;

        if ( UnitState != eUnitState.Stand &&
             UnitState != eUnitState.Attack )    // 147221. Attack이나 Stand는 Pass다...
			return;
		//////////////////////////////////////////////////////////////////////////////////////////////////////
		
		// 타겟 쪽으로 이동을 완료했을 경우,
		// => 타겟이 Move중에 죽었을 수도 있다. 다시 타겟을 찾자.
		m_ActTarget = FindStdAttackTarget();
		
		// 찾아서 다시 이동완료해서 회전하는 거라면 Stand로 바꿔줌
		if ( m_ActTarget == null &&
             (int)UnitState != 0 )
			ActCtrl.Action( eAniType.Idle, false );

		if ( m_ActTarget == null )
			return;

		//////////////////////////////////////////////////////////////////////////////////////////////////////
		// => Attack 진행.

		
		/////////////////////////////////
        if ( ContEffect[( int )eContEff.SlowMove].IsActive() == true )
            return;
		/////////////////////////////////
		
		// Pet은 Attack 하지마!
        if( Tbl.unitDataType == eUnitDataType.Pet )
			return;

        m_ActReserve.Init();
        m_ActReserve.bValid = true;
        m_ActReserve.actType = eAniType.Attack;

        // Random.Range with integers excludes the upper bound, so values 0 to 19 give a 20 percent
        // shout chance and the shout index runs from 0 to 3.
        int nRand = UnityEngine.Random.Range( 0, 100 );

        if ( nRand < 20 )
        {
            SoundMgr.PlayGameEffectSound( Tbl.aShoutSound[UnityEngine.Random.Range( 0, 4 )], 0f, 1f, -1f, eLoadType.AssetBundle );
        }
        
        // Standard attacks use eSkillIdx.Max as their skill index, which is also what the packet
        // reports.
        ProcAction( eAniType.Attack, ( byte )eSkillIdx.Max );    // Attack스킬은 인덱스가 255로 셋팅한다.
        // AttackSpeed is read as milliseconds; a value of 1500 delays the next attack by 1.5
        // seconds.
        m_fActStartTime = Time.time + Ability[( int )eAbility.AttackSpeed] * 0.001f;
		
		// Marks the stage's first hit, which changes later move speeds in
		// Update_AI_Battle_MoveToPos.
		if( Stage.m_bFirstHit == false )
			Stage.m_bFirstHit = true;
            
	}

    //-----------------------------------------------------------------
    public void ProcAction( eAniType action, byte bySkillIdx = ( byte )eSkillIdx.Max )
    {
        // Any action first stops the current move.
        ActCtrl.StopMove();

        switch ( action )
        {
            // Skill animations put the unit in the Skill state, which blocks new AI decisions
            // until the state changes.
            case eAniType.Skill_0:
            case eAniType.Skill_1:
            case eAniType.Skill_2:
            case eAniType.Skill_3:
            case eAniType.Skill_4:
            case eAniType.Skill_5:
            case eAniType.Skill_6:
                m_eUnitState = eUnitState.Skill;
                m_ActCtrl.Action( action, false );
            break;

            // A standard attack plays its animation and sound without changing the unit state.
            case eAniType.Attack:
                m_ActCtrl.Action( action, false );
                SoundMgr.PlayGameEffectSound( Tbl.AttackSound, 0f, 1f, -1f, eLoadType.AssetBundle );
            break;
            case eAniType.Casting:
                {                    
                    m_eUnitState = eUnitState.Casting;                    
                    // Casting needs a valid skill index; Update_AI_Battle waits while the state is
                    // Casting.
                    m_fCastingEndTime = Time.time + Skill[( int )bySkillIdx].tbl.fCastingTime;
                    m_ActCtrl.Action( action, false );

                    SoundMgr.PlayGameEffectSound( Skill[( int )bySkillIdx].tbl.castingSound, 0f, 1f, -1f, eLoadType.AssetBundle );

                    // 스킬날릴때 채우는 원
                    CpEffectCtrl effect = EffectMgr.CreateEffect( Skill[( int )bySkillIdx].tbl.invokeEffect, this );

                    // The invoke effect plays once, while the casting effect is kept in
                    // m_CastingEffect so it can be destroyed later.
                    if ( effect != null )
                        effect.bLoop = false;

                    // 스킬 채널링하는 원
                    m_CastingEffect = EffectMgr.CreateEffect( Skill[( int )bySkillIdx].tbl.castingEffect, this );
                }
            break;
        }

        // 레이드에서 조종캐릭터일 경우 서버에 패킷을 보내자.
        if ( RealTimeRaid.m_nIndunIdx != -1 &&
             m_bSendPacket == true )
        {
            // The packet carries the indices of actor and target, the animation and the skill
            // index; the target index is left at its default when there is no target.
            NETWORK.Protocol.ACT_ACTION_REQ_C_TO_S Send = new NETWORK.Protocol.ACT_ACTION_REQ_C_TO_S( true );

            Send.nIndunIdx = RealTimeRaid.m_nIndunIdx;
            Send.byActorIdx = RealTimeRaid.GetUnitIdx( this );

            if ( m_ActTarget != null )
                Send.byTargetIdx = RealTimeRaid.GetUnitIdx( m_ActTarget );

            Send.byAniType = ( byte )action;
            Send.bySkillIdx = bySkillIdx;

            NETWORK.Net.Send( NETWORK.LINE.BATTLE, NETWORK.Protocol.MSGT.BATTLE, ( byte )NETWORK.Protocol.MSGT_BATTLE._ACT_ACTION_REQ_C_TO_S, Send );
        }
    }
	
	//-----------------------------------------------------------------
	public bool Update_AI_Battle_MoveToPos( float fAtkDist )
	{
		// Returns false only when the unit is inside attack range and CheckActAttackPos accepts
		// its position, letting the caller attack.
		float fDist = Distance( Position, m_ActTarget );

		// 딱 이 안에 들어가야 한다.
		if ( fDist < fAtkDist &&
             CheckActAttackPos( this, m_ActTarget, Position ) == true )                                  // 겹치는지 체크하자.
			return false;

        // Outside a real-time raid a running unit can keep re-routing; in one, only a standing
        // unit issues a new move.
        if ( RealTimeRaid.m_nIndunIdx == -1 )
        {
            if ( m_eUnitState != eUnitState.Stand &&
                 m_eUnitState != eUnitState.Run ) // 이동중이 아니라면.
                return true;        // 액션을 재생중이라도 이동은 끊지 말자. 186110
        }
        else// Realtime 레이드일 경우
        {
            if ( m_eUnitState != eUnitState.Stand )     // Idle이 아니라면.
                return true;
        }
        
        float fMoveSpeed = 5.0f;                                    // NULL 위험때문에 10.0f 에서 5.0으로 줄임...
        CpActCtrl.eMoveStyle eMoveStyle = CpActCtrl.eMoveStyle.Normal;

		// 예외처리. 156133. 야광버섯.
		if( ContEffect[( int )eContEff.SlowMove].IsActive() == true )
			fMoveSpeed = 1.0f;

		// 근접일 경우,
		else if ( m_UnitInfo.tbl.attackType == eAttackType.Melee &&
                  fDist < 5.0f )
        {
            // Realtime 만 쌩쌩이로 붙는다.
            if ( Stage.m_Stage.tbl.StageType == eStageType.DefenseDungeon ||
                 Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid )
            {
                // In these two stage types an enemy's first approach of the stage is fast, at 6.5
                // with the dash effect; afterwards enemies move at 2.8 and allies at 3.5.
                if ( Stage.m_bFirstHit == false && UnitType == eUnitType.Enemy )
                {
                    fMoveSpeed = 6.5f;

                    if ( m_DashEffect != null &&
                         m_DashEffect.activeSelf == false &&
                         Option.GetGraphicType() < 1 )
                        m_DashEffect.SetActive( true );
                }
                else if ( m_eUnitType == eUnitType.Enemy )
                {
                    fMoveSpeed = 2.8f;
                }
                else
                {
                    fMoveSpeed = 3.5f;
                }

                eMoveStyle = CpActCtrl.eMoveStyle.AttackToTarget;
            
            }
            else
            {
		        // In other stages melee units always dash at 6.5. Example: a melee ally 4 units
		        // away in a normal stage moves at 6.5 and shows the dash effect at graphic type 0.
		        fMoveSpeed		= 6.5f;
		        eMoveStyle		= CpActCtrl.eMoveStyle.AttackToTarget;

                if ( m_DashEffect != null &&
                     m_DashEffect.activeSelf == false &&
                     Option.GetGraphicType() < 1 )
                    m_DashEffect.SetActive( true );
            }
		}
        else if ( Stage.m_Stage.tbl.StageType == eStageType.DefenseDungeon ||
                  Stage.m_Stage.tbl.StageType == eStageType.RealTimeRaid )
        {
            // Ranged or distant units in these stage types also use the 2.8 and 3.5 speeds.
            if ( m_eUnitType == eUnitType.Enemy )
            {
                fMoveSpeed = 2.8f;
            }
            else
            {
                fMoveSpeed = 3.5f;
            }

            eMoveStyle = CpActCtrl.eMoveStyle.AttackToTarget;
        }
        else if ( Stage.m_bFirstHit == true )
        {
            // Elsewhere units move at 3.0 once the first hit has landed and at 5.0 before it.
            fMoveSpeed = 3.0f;
        }
		// 그외엔 Default!
		else
		{
			fMoveSpeed = 5.0f;
		}

        // The destination is a standing spot near the target computed by GetActAttackPos, not the
        // target's own position.
        Vector3 vecDest = GetActAttackPos( this, m_ActTarget );

        m_ActCtrl.MoveToPos( vecDest, fMoveSpeed, 0f, eMoveStyle, false );

        // 레이드에서 조종캐릭터일 경우 서버에 패킷을 보내자.
        if ( m_bSendPacket == true &&
             RealTimeRaid.m_nIndunIdx != -1 )
        {
            NETWORK.Protocol.ACT_MOVE_REQ_C_TO_S Send = new NETWORK.Protocol.ACT_MOVE_REQ_C_TO_S( true );

            Send.nIndunIdx = RealTimeRaid.m_nIndunIdx;
            Send.byUnitIdx = RealTimeRaid.GetUnitIdx( this );
            Send.byStyle = ( byte )eMoveStyle;
            Send.aValue[0] = vecDest.x;
            Send.aValue[1] = vecDest.y;
            Send.aValue[2] = vecDest.z;
            // The move packet sends the destination as three coordinates followed by the chosen
            // speed.
            Send.aValue[3] = fMoveSpeed;

            NETWORK.Net.Send( NETWORK.LINE.BATTLE, NETWORK.Protocol.MSGT.BATTLE, ( byte )NETWORK.Protocol.MSGT_BATTLE._ACT_MOVE_TO_POS_REQ_C_TO_S, Send );
        }

		// Returning true tells Update_AI_Battle to stop for this frame while the move runs.
		return true;
	}
}
