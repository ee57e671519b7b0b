/*
 * Runs the area-targeting mode for a skill, keeping its state in static fields so only one area is
 * aimed at a time. Start slows time to 0.1, darkens the scene, switches the camera and spawns the
 * casting effect. Update then follows the mouse on the ground plane and highlights units in range.
 * End restores the scene, fires the skill if asked and clears everything through Init. A non-null
 * m_goAreaEffect marks the mode as active.
 */
using UnityEngine;

public class SkillAreaEffect
{
    //---- Member
    static private float m_fDelay = 0f;

	static public CUnit m_Actor = null;
	static public CSkillData m_SkillTbl = null;
    static public GameObject m_goAreaEffect = null;

	static public System.Collections.Generic.List <CUnit> m_aSelectList = new System.Collections.Generic.List <CUnit>();
	static public System.Collections.Generic.List <CUnit> m_aTempTarget = new System.Collections.Generic.List <CUnit>();


	//---- Func
    public static void Init()
    {
        GameObject.Destroy(m_goAreaEffect);
        m_goAreaEffect = null;
        m_Actor = null;
        m_SkillTbl = null;

		m_aSelectList.Clear();
		m_aTempTarget.Clear();
    }


	public static void Start(CUnit actor, Vector3 pos, CSkillData tbl)
	{
		if (tbl == null)
			return;

		// Cancels any earlier targeting without firing it, restoring time scale, lighting and
		// shaders before the new session starts.
		End(false);
		Init();

		// Battle Arena 에선. 방어스킬을 사용하지 못하도록..
		if (Stage.m_Stage != null
		&&	Stage.m_Stage.tbl != null
		&&	Stage.m_Stage.tbl.StageType == eStageType.BattleArena)
			return;

		// A null actor means a defense skill, which must be in the defense skill list and off
		// cooldown.
		if (actor == null) {
			int nIdx = DefenseDungeon.DefenseSkillIdx (tbl);
			if (nIdx == -1)
				return;

			if (DefenseDungeon.m_aDefenseSkill [nIdx].fCooltime > 0f)
				return;

			m_Actor = null;
			m_SkillTbl = tbl;
		} else {
			if (actor.CanUseSkill () == false)
				return;

			m_Actor = actor;
			m_SkillTbl = tbl;
		}
		
		Stage.SkillAreaTooltip (true, tbl);
        Stage.ChangeToAreaSkillCamera();

        LightmapSettings.lightmaps = null;
        // Ambient becomes a gray built from half of the red channel; End restores the saved scene
        // value.
        RenderSettings.ambientLight = new Color(RenderSettings.ambientLight.r * 0.5f, RenderSettings.ambientLight.r * 0.5f, RenderSettings.ambientLight.r * 0.5f);

        Time.timeScale = 0.1f;

		if (m_SkillTbl == null)
			return;

        m_goAreaEffect = ResourceMgr.Instantiate("Effect", m_SkillTbl.castingEffect, eLoadType.AssetBundle);
        m_goAreaEffect.transform.position = pos;
        m_goAreaEffect.transform.localScale = new Vector3(m_SkillTbl.fSkillSize, m_SkillTbl.fSkillSize, m_SkillTbl.fSkillSize);

		m_aSelectList.Clear();
		m_aTempTarget.Clear();
	}

	public static void End(bool bUseSkill)
	{
        if (m_goAreaEffect == null)
            return;

		if (bUseSkill)
		{
			if (m_Actor == null)    // Case Defense
			{
				Stage.UseDefenseSkill(m_SkillTbl);
			}
			else
			{
				Stage.ReserveSkillStart(m_Actor, m_SkillTbl, m_goAreaEffect.transform.position);
			}
		}

        Stage.SkillAreaTooltip (false, null);
        Stage.ChangeFromAreaSkillToBattleCamera();

        LightmapSettings.lightmaps = Stage.m_aSceneLightmapData;
        RenderSettings.ambientLight = Stage.m_SceneAmbientLight;

        Time.timeScale = 1f;

		// Area Shader 해제.
		int nCnt = UnitMgr.GetUnitCnt ();
		// Gives every unit back its own shader, removing the highlight applied during targeting.
		for (int i=0; i<nCnt; i++) {
			CUnit unit = UnitMgr.GetUnitAt (i);
			if (unit == null)
				continue;

			unit.ApplyUnitShader ();
		}

		Init();
	}
	
	public static void Update()
	{
        if (m_goAreaEffect == null)
            return;

        if (!m_goAreaEffect.activeInHierarchy  ||  m_goAreaEffect.transform == null)
            return;
        
		Ray ray = Stage.m_ActorCamera.cam.ScreenPointToRay(Input.mousePosition);
        // 바닥 배경같은걸 찍지 않기 위해 바닥에만 충돌 테스트 하는 평면을 사용한다.
        float fRaycastDist = 100.0f;
        // The out distance replaces the starting value of 100, and the effect is held at y = 0.3
        // over the hit point.
        if (Stage.m_GroundPlane.Raycast(ray, out fRaycastDist))
        {
            Vector3 vHitPos = ray.GetPoint(fRaycastDist);
            m_goAreaEffect.transform.position = new Vector3(vHitPos.x, 0.3f, vHitPos.z); 

        }

		// 체크는 100ms 마다 1회
		if (m_fDelay+0.1f < Time.realtimeSinceStartup)
		{
			m_fDelay = Time.realtimeSinceStartup;
			Update_SkillAreaShaderCheck();
		}
	}

	public static void Update_SkillAreaShaderCheck()
	{
		if (m_SkillTbl == null)
			return;

        if (m_goAreaEffect == null)
            return;

		m_aTempTarget.Clear();

		Vector3 vGroupSlash = m_goAreaEffect.transform.position;

		// Targets are chosen around the effect's position, passed by ref through a local copy so
		// the effect itself does not move.
		CUnit.SelectSkillTargets (m_Actor, m_SkillTbl, m_aTempTarget, ref vGroupSlash, false, true);

		// Units that have just entered the area cancel any running alpha fade and get the basic
		// shader tinted white.
		for (int i=0; i<m_aTempTarget.Count; i++) {
			if (!m_aSelectList.Contains (m_aTempTarget[i])) {
				m_aSelectList.Add (m_aTempTarget [i]);

				// FadeOut 중이었다면 제거해둔다.
				CpTweenCmd.AlphaFadeEnd (m_aTempTarget [i].gameObject);
                CpAlphaFade.End(m_aTempTarget[i].gameObject);
				
				m_aTempTarget[i].ApplyShader (CUnit.m_BasicShader, Color.white);
			}
		}

		int nCnt = m_aSelectList.Count;
		int j = 0;
		// Units no longer in range get their own shader back and are removed. j stays put after
		// RemoveAt because the next unit shifts into index j.
		while (j < nCnt) {
			if (!m_aTempTarget.Contains (m_aSelectList [j])) {
				m_aSelectList[j].ApplyUnitShader ();

				m_aSelectList.RemoveAt (j);

				nCnt = m_aSelectList.Count;
			}
			else {
				j ++;
			}
		}
	}
}
