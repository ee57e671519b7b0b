/*
 * Drives a scene object's legacy Animation component through idle, attack and die states, and
 * spawns effects and camera shakes from animation events. Awake runs Init, which finds the
 * Animation component, fills in missing clips and anchor objects with fallbacks, and starts Idle.
 * It then runs Validate, which opens a developer message box if the type is still CNT or no
 * Animation exists. Action starts a clip and records the state in m_CurAniType, which
 * Update_Animation reads to return the object to Idle once the clip stops.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

public class CpSceneObject : MonoBehaviour 
{
	public AnimationClip Idle;
	public AnimationClip Attack;
	public AnimationClip Die;

	public GameObject Dummy_Fire;
	public GameObject Dummy_Head;
	public GameObject Dummy_Center;
		
	public float Speed_Idle = 1.0f;
	public float Speed_Die = 1.0f;
	public float Speed_Attack = 1.0f;
	
	/// <summary>
	/// CNT is the unset value; leaving it here makes Validate report a bug on Awake.
	/// </summary>
	public eObjectType m_Type = eObjectType.CNT;
	
	protected eObjectAniType	m_CurAniType;
	public eObjectAniType CurAniType
	{
		get { return m_CurAniType; }
	}
	
	protected Animation			m_Animation;
	protected CUnit 			m_Unit;
	protected GameObject		m_Root;
	
	/// <summary>
	/// Init must run before Validate, because Validate checks the m_Animation field that Init
	/// assigns.
	/// </summary>
	void Awake() {		
		Init();
		Validate();

		if(m_Type == eObjectType.EndlessDungeon)
		{
			EndlessDungeon.CreateEndlessDungeonObject(this); 
		}
		
	}

	private void Validate()
	{
		if( m_Type == eObjectType.CNT)
		{
			MsgBox.Open(eMsgBoxType.Dev, " (CpSceneObject::Validate_1)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
		}
		
		if( m_Animation == null)
		{
			MsgBox.Open(eMsgBoxType.Dev, " (CpSceneObject::Validate_2)", "[BUG]", eCmd.CloseMsgBox, eCmd.CloseMsgBox, "default", "default", "default", -1, -1, "default", eGrade.CNT);
		}
	}
	
	public virtual void Init()
	{		
		m_Animation = gameObject.GetComponent<Animation>();
		if( !m_Animation )
		{
			CpDebug.Log("[Animation] Component 를 찾을 수 없습니다.");
		}
		if( !Idle )
		{
			CpDebug.Log("[Idle] 애니메이션 클립이 없습니다.");
		}
		// A missing Die clip falls back to Idle, so later lookups by Die.name still resolve to a
		// clip.
		if( !Die ) 
		{
			Die = Idle;
			CpDebug.Log("[Die] 애니메이션 클립이 없습니다.");
		}		
		
		bool bCanAnimate = m_Animation != null && Idle != null;
		if( bCanAnimate )
			m_Animation.CrossFade(Idle.name);
		
		// The anchors fall back in a chain: Center defaults to this object, and Head and Fire
		// default to Center.
		if(Dummy_Center == null)
			Dummy_Center = this.gameObject;
		
		if(Dummy_Head == null)
			Dummy_Head = Dummy_Center;
		
		if(Dummy_Fire == null)
			Dummy_Fire = Dummy_Center;
		
		// Only the Idle and Die speeds are set here; the Attack speed is applied each time Action
		// plays it.
		if( bCanAnimate )
		{
			m_Animation[Idle.name].speed = Speed_Idle;
			m_Animation[Die.name].speed = Speed_Die;
		}
	}
	
	
	/// <summary>
	/// Depth-first search by name that returns the first match, with t itself checked before its
	/// children, or null if nothing matches.
	/// </summary>
	public Transform FindTransform ( Transform t,  string name )
	{
		if( t == null )
			return null;
		
		if( t.name == name )
			return t;
		
		Transform search_t = null;
		
		for( int i = 0 ; i < t.childCount ; ++i)
		{
			search_t = t.GetChild(i);
			
			if( search_t.name == name )
				return search_t;
			
			Transform find_result = FindTransform(search_t, name);
			if( find_result != null )
				return find_result;
		}
		
		return null;
	}
	

	/// <summary>
	/// Attack reverts to Idle once its clip stops. In the Idle state, Idle is restarted through
	/// Action whenever it isn't playing.
	/// </summary>
	public virtual void Update_Animation () 
	{
		if( m_Animation == null )
			return;	
		
		switch(m_CurAniType)
		{
		case eObjectAniType.Attack:
			if( !m_Animation.IsPlaying(Attack.name) )
				m_CurAniType = eObjectAniType.Idle;
			break;			
		// When the Die clip has finished, control falls into the Idle branch, so the object
		// returns to Idle.
		case eObjectAniType.Die:
			if( m_Animation.IsPlaying(Die.name) )
				break;
			goto default;
		default: // eObjectAniType.Idle
			if( !m_Animation.IsPlaying(Idle.name) )
			{
				Action(eObjectAniType.Idle);
				m_CurAniType = eObjectAniType.Idle;
			}
			break;
		}
		
	}
	
	/// <summary>
	/// Attack plays immediately and queues a crossfade back to Idle. Die plays without queuing
	/// anything, so it holds until Update_Animation restarts Idle.
	/// </summary>
	public virtual void Action(eObjectAniType eType, bool bIgnoreCheck = false)
	{
		switch(eType)
		{
		case eObjectAniType.Idle:
			m_Animation[Idle.name].speed = Speed_Idle;
			m_Animation.CrossFade(Idle.name);
			break;
		case eObjectAniType.Attack:
			m_Animation[Attack.name].speed = Speed_Attack;
			m_Animation.Play(Attack.name);
			m_Animation.CrossFadeQueued(Idle.name);
			break;
		case eObjectAniType.Die:
			m_Animation.Play(Die.name);
			break;
		default:
			m_Animation.CrossFade(Idle.name);
			break;
		}
		
		m_CurAniType = eType;
	}

	public void ActEvent_Effect(string strEffect)
	{
		// An empty effect name spawns nothing.
		if( strEffect == String.Empty )
		{
			return;
		}
			
		CpEffectCtrl effect = EffectMgr.CreateEffect(strEffect, gameObject.transform.position);
		if( effect == null )
		{
			return;
		}
		
		// Every particle system and clip speed in the spawned effect is reset to 1.
		float itemSpeed = 1.0f;
			
		ParticleSystem[] particle = effect.gameObject.GetComponentsInChildren<ParticleSystem>();
		for( int i = 0; i < particle.Length; ++i )
		{
			particle[i].playbackSpeed = itemSpeed;
		}
		
		Animation[] anim = effect.gameObject.GetComponentsInChildren<Animation>();
		for( int i = 0; i < anim.Length; ++i )
		{
			if( anim[i] == null )
			{
				continue;
			}
			
			AnimationClip clip = anim[i].clip;
			if( clip == null )
			{
				continue;
			}
			
			AnimationState state = anim[i][clip.name];
			if( state == null )
			{
				continue;
			}
			
			state.speed = itemSpeed;
		}
		
		// The effect's scale is reset to one after it is created at this object's position.
		effect.gameObject.transform.localScale = new Vector3( 1f, 1f, 1f );
	}
	
	public void ActEvent_MonitorShake( Vector3 Vec3, float fSpeed = 100f, float fDist = 1f, int nCount = -1 )
	{
		CpBound.Play( Stage.m_ActorCamera.cam.gameObject, Vec3, 100f, fDist, nCount );
	}
	
	/// <summary>
	/// Values other than 0, 1 or 2 play no shake.
	/// </summary>
	public void ActEvent_TestMonitorShake( int nType )
	{
		switch(nType)
		{
		case 0 :
			{
				CpBound.Play( Stage.m_ActorCamera.cam.gameObject, new Vector3(1f, 0, 0), 70, 0.17f, 20);
			}
			break;
		case 1 :
			{
				CpBound.Play( Stage.m_ActorCamera.cam.gameObject, new Vector3(1f, 1f, 0), 100, 0.6f, 6);
			}
			break;
		case 2 :
			{
				CpBound.Play( Stage.m_ActorCamera.cam.gameObject, new Vector3(1f, 0, 0), 50, 0.17f, 18);
			}
			break;
		}
	}
	
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
}
