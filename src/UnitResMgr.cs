/*
 * Pools unit game objects and three shared effect objects: circle shadows, run effects and dash
 * effects. Unit prefabs are loaded from "Unit" through ResourceMgr.Load and cached by code.
 * Add_UnitRes pre-creates inactive instances, New_UnitRes hands one out by matching its object
 * name, and Delete_UnitRes takes a unit back while returning its attached effects to their own
 * pools. The effect pools are built from EffectMgr prefabs, create an object on demand when empty,
 * take from the front and are refilled at the end with detached objects. ClearAll destroys the
 * pooled units but only empties the effect lists.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 유닛 리소스 매니저 
/// </summary>
public class UnitResMgr  {
	/// <summary>
	/// Prefab cache; only prefabs that loaded are stored, so a failed code is looked up again on
	/// each call.
	/// </summary>
	static Dictionary<string, GameObject> m_mapData = new Dictionary<string, GameObject>();
    /// <summary>
    /// Inactive unit instances waiting for reuse. They are found by name, and instances made with
    /// Instantiate carry the "(Clone)" suffix.
    /// </summary>
    static List<GameObject> m_listUnitRes = new List<GameObject>();                             //자원 보관.
	static List<GameObject> m_listCircleShadow = new List<GameObject>();                       //미리 생성해놓을 원그림자.
    static List<GameObject> m_listRunEffect = new List<GameObject>();                           //미리 생성해놓을 달리기 이펙트.
    static List<GameObject> m_listDashEffect = new List<GameObject>();

    /// <summary>
    /// 사전에 데이터를 로드해서 로드된 데이터 리턴
    /// </summary>
    public static GameObject GetData(string Code)
    {
        GameObject data;
        if (!m_mapData.TryGetValue(Code, out data))
        {
            data = ResourceMgr.Load("Unit", Code) as GameObject;
            if (data != null)
            {
                m_mapData.Add(Code, data);
            }
        }
        return data;
    }
    //=================================================================================================================

    //GameObject 단위로 캐릭터 리소스 관리.
    ///////////////// 유닛 리소스 관리.
    /// <summary>
    /// 유닛 리소스 추가.
    /// </summary>
    public static void Add_UnitRes(string Code)
    {
        if (Code == string.Empty) return;

        GameObject prefab = GetData(Code)as GameObject;
        if (prefab == null) return;

        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        if (go == null) return;

        go.SetActive(false);
        m_listUnitRes.Add(go);
    }

    /// <summary>
    /// 유닛 리소스 존재 체크.
    /// </summary>
    public static bool Find_UnitRes(string Code)
    {
        // Uses a case-insensitive substring match, which is looser than New_UnitRes; code "A1"
        // matches a pooled "A10(Clone)", so true here does not mean New_UnitRes will reuse an
        // object.
        for (int i = 0; i < m_listUnitRes.Count; i++)
        {
            if (m_listUnitRes[i].name.ToUpper().Contains(Code.ToUpper())) return true;
        }
        return false;
    }

    /// <summary>
    /// 유닛 리소스 생성.
    /// </summary>
    public static GameObject New_UnitRes(string Code)
    {
        if (Code == string.Empty) return null;

        for (int i = 0; i < m_listUnitRes.Count; i++)
        {
            // The first pooled object whose name matches the code (with or without the clone
            // suffix) is taken out of the pool and activated.
            string resName = m_listUnitRes[i].name.ToUpper();
            if (resName == Code.ToUpper() || resName == (Code + "(Clone)").ToUpper())
            {
                GameObject go = m_listUnitRes[i];
                m_listUnitRes.RemoveAt(i);
                go.SetActive(true);

                return go as GameObject;
            }
        }

        // On a pool miss a fresh instance is returned without entering the pool; it joins the pool
        // only when it is passed to Delete_UnitRes.
        GameObject prefab = GetData(Code)as GameObject;
        if (prefab == null) return null;

        GameObject newGo = GameObject.Instantiate(prefab) as GameObject;
        return newGo;
    }

    /// <summary>
    /// 유닛 리소스 삭제.
    /// </summary>
    public static void Delete_UnitRes(CUnit unit)
    {
        if (unit == null) return;
        if (unit.gameObject == null) return;

       
        // Attached effects go back to their pools first. The select effect is destroyed rather
        // than pooled, because it has no pool.
        if (unit.m_RunEffect != null) Delete_RunEffect(unit.m_RunEffect);                   //달리기.(일반적으로 몬스터나 화분도 들어옴.)
        if (unit.m_CircleShadow != null) Delete_CircleShadow(unit.m_CircleShadow);          //원그림자 정리.
        if (unit.m_SelectEffect != null) GameObject.Destroy(unit.m_SelectEffect);
        if (unit.m_DashEffect != null) Delete_DashEffect(unit.m_DashEffect);

        // The object keeps its name when pooled, so New_UnitRes later finds it by code plus
        // "(Clone)".
        unit.gameObject.SetActive(false);
        m_listUnitRes.Add(unit.gameObject);
    }

	//=================================================================================================================

	///////////////// UI리소스(유닛과 상관없는 원그림자, 달리기 이펙트등. 잠재적으로 영역이 확장 될 수 있다는것을 전제) 관리.
	public static void Add_CircleShadow()
    {
		GameObject prefab = EffectMgr.GetData("Shadow") as GameObject;
		if (prefab == null)
        {
			CpDebug.Log("Shadow 이펙트 리소스를 찾을 수 없습니다.");
            return;
        }

        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        if (go == null)
        {
            CpDebug.Log("쉐도우를 찾을 수 없습니다.");
        }
        // The object has no parent yet, so this places it just above zero height in world space.
        go.transform.localPosition = new Vector3(0, 0.01f, 0);
        UIMgr.ApplyShader(go);
        go.SetActive(false);
        m_listCircleShadow.Add(go);
    }

    public static GameObject New_CircleShadow()
    {
        // Creates one object when the pool is empty; the second check covers a missing prefab, in
        // which case the caller gets null.
        if (0 == m_listCircleShadow.Count) Add_CircleShadow();
        if (m_listCircleShadow.Count == 0) return null;
        
        // Objects are taken from the front and returned to the end, so the one returned earliest
        // is reused first.
        GameObject go = m_listCircleShadow[0];
        m_listCircleShadow.RemoveAt(0);
        go.SetActive(true);
        return go as GameObject;
    }

    public static void Delete_CircleShadow(GameObject goCircleShadow)
    {
        if(goCircleShadow == null) return;
        // Detaching stops the object from following its previous owner, and it will not be
        // destroyed along with that owner.
        goCircleShadow.transform.parent = null;
        goCircleShadow.SetActive(false);
        m_listCircleShadow.Add(goCircleShadow);
    }

    public static void Add_RunEffect()
    {
		GameObject prefab = EffectMgr.GetData("Effect_Run") as GameObject;
		if (prefab == null)
        {
			CpDebug.Log("Effect_Run 이펙트 리소스를 찾을 수 없습니다.");
            return;
        }

        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        if (go == null)
        {
            CpDebug.Log("Effect_Run를 찾을 수 없습니다.");
        }
        go.transform.localPosition = Vector3.zero;
        go.SetActive(false);
        UIMgr.ApplyShader(go);
        m_listRunEffect.Add(go);
    }

    public static GameObject New_RunEffect()
    {
        // Works like the circle shadow pool: one object is created on demand, and null is returned
        // if the prefab is missing.
        if (m_listRunEffect.Count == 0) Add_RunEffect();
        if (m_listRunEffect.Count == 0) return null;

        GameObject go = m_listRunEffect[0];
        m_listRunEffect.RemoveAt(0);
        go.SetActive(true);
        return go as GameObject;
    }

    public static void Delete_RunEffect(GameObject go)
    {
        if (go == null) return;
        go.transform.parent = null;
        go.SetActive(false);
        m_listRunEffect.Add(go);
    }
    
    //=================================================================================================================
    public static void Add_DashEffect()
    {
		GameObject prefab = EffectMgr.GetData("Effect_Dash_Default") as GameObject;
		if (prefab == null)
        {
			CpDebug.Log("Effect_Dash_Default 이펙트 리소스를 찾을 수 없습니다.");
            return;
        }

        GameObject go = GameObject.Instantiate(prefab) as GameObject;
        if (go == null)
        {
            CpDebug.Log("Effect_Dash_Default 를 찾을 수 없습니다.");
        }
        go.transform.localPosition = Vector3.zero;
        go.SetActive(false);
        UIMgr.ApplyShader(go);
        m_listDashEffect.Add(go);
    }
    public static GameObject New_DashEffect()
    {
        // Works like the circle shadow pool, built from the default dash prefab.
        if (m_listDashEffect.Count == 0) Add_DashEffect();
        if (m_listDashEffect.Count == 0) return null;

        GameObject go = m_listDashEffect[0];
        m_listDashEffect.RemoveAt(0);
        go.SetActive(true);
        return go as GameObject;
    }
    public static void Delete_DashEffect(GameObject go)
    {
        if (go == null) return;
        go.transform.parent = null;
        go.SetActive(false);
        m_listDashEffect.Add(go);
    }

	/// <summary>
	/// Pooled unit instances are destroyed, but the effect lists are only emptied, which leaves
	/// their inactive objects in the scene. Objects that are handed out stay with their owners.
	/// </summary>
	public static void ClearAll()
	{
		m_mapData.Clear();
		for (int i = 0; i < m_listUnitRes.Count; ++i)
		{
			GameObject.Destroy(m_listUnitRes[i]);
		}
		m_listUnitRes.Clear();
		m_listCircleShadow.Clear();
		m_listRunEffect.Clear();
		m_listDashEffect.Clear();
	}
}
