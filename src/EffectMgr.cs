/*
 * Loads effect prefabs by code, caches them, and spawns instances that carry a CpEffectCtrl.
 * GetData fills a static cache on the first request for each code. Each CreateEffect overload
 * instantiates through that cache, applies UIMgr.ApplyShader and makes sure a CpEffectCtrl exists.
 * It then places the effect at a point, at given transforms, or on a unit. The unit overload hands
 * placement to SetEffectTargetPos, which picks an attachment transform from the unit's type and
 * the effect's EffectPos. ClearAll empties the cache, so later requests load again.
 */
using System.Collections.Generic;
using UnityEngine;

public class EffectMgr
{
	//--------------------------------------------------------------------------
	private static Dictionary< string, GameObject > m_mapData = new Dictionary< string, GameObject >();

	//--------------------------------------------------------------------------
	public static void ClearAll()
	{
		m_mapData.Clear();
	}

	//--------------------------------------------------------------------------
	public static GameObject GetData( string Code )
	{
		// Null or empty codes return null without touching the cache or ResourceMgr.
		if( Code == null || Code == string.Empty ) return null;

		GameObject Data;
		if( !m_mapData.TryGetValue( Code, out Data ) )
		{
			Data = ( ResourceMgr.Load( "Effect", Code ) as GameObject );

			// Failed loads are not cached, so a missing code is loaded and logged again on every
			// request.
			if( Data != null )
			{
				m_mapData.Add( Code, Data );
			}
			else
			{
				CpDebug.Log("리소스 없음" + Code);
			}
		}

		return Data;
	}

	//--------------------------------------------------------------------------
	public static CpEffectCtrl CreateEffect( string strCode, Vector3 pos )
	{
		GameObject Resource = EffectMgr.GetData( strCode );
		if( Resource == null ) 
		{
			CpDebug.Log("이펙트 리소스를 찾을 수 없습니다." + strCode );
			return null;
		}
		
		// Spawns with the prefab's own rotation; the position is set again once the controller is
		// in place.
		GameObject obj = (GameObject)GameObject.Instantiate( Resource, pos, Resource.transform.rotation );
		if( obj == null )
		{
			return null;
		}

		UIMgr.ApplyShader( obj );
		
		// Prefabs without a CpEffectCtrl get one added, so callers receive either a controller or
		// null.
		CpEffectCtrl effect = obj.GetComponent< CpEffectCtrl >();
		if( effect == null )
		{
			effect = obj.AddComponent< CpEffectCtrl >();
		}
		
		if( effect == null)
		{
			GameObject.Destroy( obj );
			return null;
		}
		
		obj.transform.position = pos;
		
		return effect;
	}

	//--------------------------------------------------------------------------
	public static CpEffectCtrl CreateEffect( string strCode, Transform TargetPos, Transform TargetRotate )
	{
		// Only TargetPos is checked here, but TargetRotate must also be non-null because its
		// rotation is read below.
		if( TargetPos == null ) return null;

		GameObject Resource = EffectMgr.GetData( strCode );
		if( Resource == null ) 
		{
			CpDebug.Log("이펙트 리소스를 찾을 수 없습니다." + strCode );
			return null;
		}
		
		GameObject obj = (GameObject)GameObject.Instantiate( Resource, TargetPos.position, TargetRotate.rotation );
		if( obj == null )
		{
			return null;
		}

		UIMgr.ApplyShader( obj );
		
		CpEffectCtrl effect = obj.GetComponent< CpEffectCtrl >();
		if( effect == null )
		{
			effect = obj.AddComponent< CpEffectCtrl >();
		}
		
		if( effect == null)
		{
			GameObject.Destroy( obj );
			return null;
		}
		
		// The targets are stored on the controller, and the instance is snapped to their current
		// position and rotation.
		effect.TargetPos	= TargetPos;
		effect.TargetRotate	= TargetRotate;
		
		obj.transform.localPosition	= new Vector3( 0.0f, 0.0f, 0.0f );
		obj.transform.position		= TargetPos.position;
		obj.transform.rotation		= TargetRotate.rotation;
		
		return effect;
	}

	//--------------------------------------------------------------------------
	public static CpEffectCtrl CreateEffect( string strCode, CUnit unit )
	{
		// The code "-1" means no effect and returns null before any lookup.
		if( unit == null || strCode == "-1" ) return null;

		GameObject Resource = EffectMgr.GetData( strCode );
		if( Resource == null ) 
		{
			CpDebug.Log("이펙트 리소스를 찾을 수 없습니다." + strCode );
			return null;
		}
		
		GameObject obj = (GameObject)GameObject.Instantiate( Resource, unit.gameObject.transform.position, unit.gameObject.transform.rotation );
		if( obj == null )
		{
			return null;
		}

		UIMgr.ApplyShader( obj );
		
		CpEffectCtrl effect = obj.GetComponent< CpEffectCtrl >();
		if( effect == null )
		{
			effect = obj.AddComponent< CpEffectCtrl >();
		}
		
		if( effect == null)
		{
			GameObject.Destroy( obj );
			return null;
		}
		
		effect.m_Unit = unit;
		// The spawn at the unit's root is only a start; this call moves the effect to the chosen
		// attachment point.
		SetEffectTargetPos( effect );
		
		return effect;
	}
	
	public static void SetEffectTargetPos( CpEffectCtrl effect )
	{
		// Needs an effect already bound to a unit through m_Unit.
		if( effect == null || effect.m_Unit == null ) return;
		
		// Berkas and GuildRaidBoss units always use their hit dummy, whatever EffectPos says.
		if( effect.m_Unit.Tbl.unitDataType == eUnitDataType.Berkas || 
			effect.m_Unit.Tbl.unitDataType == eUnitDataType.GuildRaidBoss ) 
		{
			effect.TargetPos	= effect.m_Unit.ActCtrl.Dummy_Hit.transform;
			effect.TargetRotate	= effect.m_Unit.gameObject.transform;
			
			effect.transform.position	= effect.m_Unit.ActCtrl.Dummy_Hit.transform.position;
			effect.transform.rotation	= effect.m_Unit.gameObject.transform.rotation;
		}
		else
		{
			// Other units attach by EffectPos: eHead to the head dummy, eBottom to the unit root,
			// and eCenter or any other value to the center dummy. In every case, rotation follows
			// the unit root.
			switch( effect.EffectPos )
			{
			case eEffectPos.eHead:
				{
					effect.TargetPos	= effect.m_Unit.ActCtrl.Dummy_Head.transform;
					effect.TargetRotate	= effect.m_Unit.gameObject.transform;
					
					effect.transform.position	= effect.m_Unit.ActCtrl.Dummy_Head.transform.position;
					effect.transform.rotation	= effect.m_Unit.gameObject.transform.rotation;
				}
				break;
			case eEffectPos.eBottom:
				{
					effect.TargetPos	= effect.m_Unit.gameObject.transform;
					effect.TargetRotate	= effect.m_Unit.gameObject.transform;
					
					effect.transform.position	= effect.m_Unit.gameObject.transform.position;
					effect.transform.rotation	= effect.m_Unit.gameObject.transform.rotation;
				}
				break;
			case eEffectPos.eCenter:
			default:
				{
					effect.TargetPos	= effect.m_Unit.ActCtrl.Dummy_Center.transform;
					effect.TargetRotate	= effect.m_Unit.gameObject.transform;
					
					effect.transform.position	= effect.m_Unit.ActCtrl.Dummy_Center.transform.position;
					effect.transform.rotation	= effect.m_Unit.gameObject.transform.rotation;
				}
				break;
			}
		}
	}

	//--------------------------------------------------------------------------
	public static CpEffectCtrl CreateBulletEffect( string strCode, GameObject target )
	{
		GameObject Resource = EffectMgr.GetData( strCode );
		// Unknown codes fall back to the arrow bullet prefab, which CreateEffect looks up again
		// through GetData.
		if( Resource == null ) strCode = "Blt_Arrow001";

		// target must be non-null; its transform serves as both the position target and the
		// rotation target.
		return CreateEffect( strCode, target.transform, target.transform );
	}
}
