using UnityEngine;

/// <summary>
/// Class that Highlight combo /skill
/// 스킬 / 콤보 발동에 대한 하이라이트 처리를 하는 class
/// </summary>
public class CpUI_SkillHighlight : MonoBehaviour
{
    public UIPanel m_Sprite_0;                  ///Beam 전용 위젯
    public UIPanel m_Sprite_1;                  ///Beam 전용 위젯
    public UITexture m_UITexture;               ///스킬 초상화 값을 받아오는 용도의 위젯
    public UISprite m_usFrame0;                 ///2색상 프레임 좌측 담당
    public UISprite m_usFrame1;                 ///2색상 프레임 우측 담당

    static private CpUI_SkillHighlight m_This;  ///Instance화 하여 사용하기 위함

    /// <summary>
    /// Material Transform_Ani안에 있는 Animation component 주소
    /// </summary>
    static private Animation m_Animation;

    static private float m_fTimeScale;          ///원상복귀를 위한 baseTime값

    public GameObject m_goParent;               ///Frame 전용 하위 오브젝트.
    static public GameObject m_goEfxObj;

	static public CpUI_SkillHighlight_Efx m_cpSkillEfx;			///이펙트 오브젝트 전용 스크립트

    /// <summary>
    /// 리소스 로드
    /// </summary>
    public static GameObject m_Res = null;
    public static void LoadRes()
    {
        m_Res = ResourceMgr.Load("UI", "SkillHighlight", eLoadType.AssetBundle) as GameObject;
    }

    /// <summary>
    /// 리소스 해제
    /// </summary>
    public static void ReleaseRes()
    {
        m_Res = null;
    }

    /// <summary>
    /// 원형 실행함수
    /// </summary>
    /// <param name="tbl"></param>
    public static void Show( CUnitData tbl )
    {
        if( m_Res == null )
            m_Res = ResourceMgr.Load("UI", "SkillHighlight", eLoadType.AssetBundle) as GameObject;

        if (m_Res == null)
        {
            CpDebug.Log("리소스 없음 Prefabs/UI/SkillHighlight");
            return;
        }


        GameObject go = (GameObject)GameObject.Instantiate(m_Res);
        m_This = go.GetComponent<CpUI_SkillHighlight>();
        if (m_This == null)
        {
            CpDebug.Log("CpUI_Store 없음 Prefabs/UI/SkillHighlight");
            return;
        }
        go.transform.parent = UIMgr.UINormal.transform;
        go.transform.localPosition = new Vector3(0, 0, 0);
        go.transform.localScale = new Vector3(1, 1, 1);

        // The current time scale is stored here, but OnDestroy always resets Time.timeScale to 1
        // and never reads this value.
        m_fTimeScale = Time.timeScale;

        Show_PrevSkill(tbl);
    }

    /// <summary>
    /// 실제 하이라이트를 실행하는 함수(Skill)
    /// </summary>
    /// <param name="tbl"></param>
    private static void Show_PrevSkill( CUnitData tbl )
    {
        if (m_This == null)
            return;

        ///프레임 연출
        m_This.Show_Frame();
        ///광선 연출
        m_This.Show_LightBeam();

        // This if guards only the portrait call below it; the frame and beam play even when tbl is
        // null.
        if (tbl != null)	// Add My hero Highlight
        /// 초상화 연출
        m_This.Show_Character(tbl.Skill_Portrait);      
    }

    /// <summary>
    /// 실제 하이라이트를 실행하는 함수
    /// </summary>
    // 콤보는 하나, 스킬은 특화.
    public static bool Play(CUnitData data = null)
    {
		// Disable for 5th week
		if((null!=data)&&("-1"==data.Skill_Portrait))
		{
			return	false;
		}

        ///인스턴스를 생성
        GameObject go = ResourceMgr.Instantiate("UI", "SkillHighlight", eLoadType.AssetBundle);

        m_This = go.GetComponent<CpUI_SkillHighlight>();
        if (m_This == null)
        {
            CpDebug.Log("CpUI_Store 없음 Prefabs/UI/SkillHighlight");
            return false;
        }


        go.transform.parent = UIMgr.UINormal.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;

        /// 콤보 연출인지,스킬 연출인지를 판단
        /// 카운트 자체가 0이상 이니. 콤보도 가능한 상태이다.
        if (data == null)
        {
            // A null data means the combo path: every ally currently able to fire picks a portrait
            // slot.
            if (!Set_ComboHighlight(Get_ComboCount()))
            {                
                Destroy(m_This.gameObject);
                m_This = null;
                return false;
            }
        }
        else
        {
            if (!Set_ComboHighlight(1, data))
            {
                Destroy(m_This.gameObject);
                m_This = null;
                return false;
            }
        }

        // 슬로 모션 처리
        Time.timeScale = 0.01f;

        /// 전지전능한 빡칠이를 위해 감마레이 처리
        ParticleSystem[] ps = go.GetComponentsInChildren<ParticleSystem>();
        {
        	int i = 0;
        	for( i = 0; i < ps.Length; ++i )
        		ps[i].playbackSpeed = 100.0f;
        }

        /// 전지전능한 빡칠이를 위해 감마레이 처리
        Animation[] anim = go.GetComponentsInChildren<Animation>();
        {
        	int i = 0;
        	for( i = 0; i < anim.Length; ++i )
        	{
        		if( anim[i] == null )
        			continue;

        		AnimationClip a = anim[i].clip;

        		if( a == null )
        			continue;

	            AnimationState animState = anim[i][a.name];
	            if( animState == null )
	            	continue;

	        	animState.speed = 100.0f;
        	}
        }

        // 4.5 seconds is game time scaled by timeScale 0.01, which is roughly 450 real seconds;
        // Update or OnDestroy usually ends the highlight first.
        Destroy(m_This.gameObject, 4.5f);
        return true;
    }

    // 스킬 발동 가능한 카운트.
    public static int Get_ComboCount()
    {
        int nCount = 0;
        {
        	CUnit unit;
			int i = 0;
			// The filter here must stay the same as the one in Set_ComboHighlight, because this
			// count decides how many material slots that loop fills.
			int count = UnitMgr.GetAllyCnt();
			for( ; i < count; ++i )
			{
				unit = UnitMgr.GetAllyAt( i );
				if( unit == null || !unit.bValid || !unit.CanUseSkill() )
					continue;

        		/// 특수추가원이고 스킬쿨다운이 끝나면 그리고 Portrait가 -1이 아니라면 숫자 증가
				if( unit.Info.data.nSpecial == (int)eSpecialType.Combo && unit.Skill[(int)eSkillIdx.Skill_6].fCooltime <= Time.time && unit.Tbl.Skill_Portrait != "-1")
        		{
        			nCount += 1;
        		}
        	}
        }

        return nCount;
    }

    /// <summary>
    /// 콤보 발동시 하이라이트
    /// </summary>
    /// <param name="nCount"></param>
    /// <returns></returns>
    static private bool Set_ComboHighlight( int nCount, CUnitData data=null )
    {
        if (m_This == null)
            return false;

        // The effect holds six material slots, so the count must be from 1 to 6 (for example, 7
        // allies ready gives false and no highlight).
        if (nCount <= 0 || nCount > 6)
        {
            CpDebug.Log("Combo Highlight is Wrong");
            return false;
        }
        
        string strResName;
        strResName = "UI_SkillPortrait_" + nCount.ToString();

        // 언어별로 구분해 주기.
        if( nCount > 1 )
        	strResName += Def.GetNationCode();
        
        //실제 인스턴싱되는 부분
        m_goEfxObj = ResourceMgr.Instantiate("Effect", strResName, eLoadType.AssetBundle); ;
        
        if (m_goEfxObj == null)
        {
            CpDebug.Log("Effect load falied - Call by kt");
            return false;
        }


        m_goEfxObj.transform.parent = m_This.m_goParent.transform;
        m_goEfxObj.transform.localPosition = Vector3.zero;
        m_goEfxObj.transform.localScale = Vector3.one;
        
        //이펙트 스크립트 받아오기.
        m_cpSkillEfx = m_goEfxObj.GetComponent<CpUI_SkillHighlight_Efx>();

        // Init_Material must run before the slot materials are replaced below, so the cache keeps
        // the prefab's own materials.
        m_cpSkillEfx.Init_Material();


        //애니메이션 컴포넌트 받아오기
        if (m_cpSkillEfx.transform.FindChild("Transform_Ani") != null
            && m_cpSkillEfx.transform.FindChild("Transform_Ani").GetComponent<Animation>())
            m_Animation = m_cpSkillEfx.transform.FindChild("Transform_Ani").GetComponent<Animation>();

        // m_Animation is static and is only assigned when Transform_Ani is found, so it can still
        // hold a previous effect's Animation.
        if (m_Animation == null)
            CpDebug.Log("Animation is Null - Call By Kt");


        /// 캐릭턱터가 변수로 넘어왔을 경우에는 콤보 조건이 아닌 특화 조건이다.
        int index = 0;
        if (data == null)
        {
            /// 특정 이펙트를 변경해준다.
            CUnit unit;
            int i = 0;

            int count = UnitMgr.GetAllyCnt();

            for( ; i < count; ++i )
            {
            	unit = UnitMgr.GetAllyAt( i );
            	if(unit == null || !unit.bValid || !unit.CanUseSkill() )
            		continue;

                if(unit.Info.data.nSpecial == (int)eSpecialType.Combo && unit.Skill[(int)eSkillIdx.Skill_6].fCooltime <= Time.time 
                    && unit.Tbl.Skill_Portrait != "-1")
            	{
            		string strTex = unit.Tbl.Skill_Portrait;
                    // More than three portraits use the "_S" texture variant and three or fewer
                    // use "_M"; for example, a count of 4 loads "<portrait>_S".
                    strTex += ( nCount > 3 ? "_S" : "_M" );
                    Material mat = Get_Material(strTex);

                    // index counts the same units as Get_ComboCount, so it stays below nCount,
                    // which is at most 6.
                    m_cpSkillEfx.m_goMaterial[index].GetComponent<MeshRenderer>().material = mat;
            		index += 1;
            	}
            }
            // 특수추가원 옵션이 있는 원을 찾아서
            // 상태가 활성화면, 콤보에 +1.
        }
        else
        {
            string strTex = data.Skill_Portrait;
            strTex += (nCount > 3 ? "_S" : "_M");
            Material mat = Get_Material(strTex);

            m_cpSkillEfx.m_goMaterial[index].GetComponent<MeshRenderer>().material = mat;
        }

        m_goEfxObj.SetActive(true);
        

        return true;
    }

    /// <summary>
    /// 메테리얼을 받아 오기 위한 함수
    /// </summary>
    /// <param name="strTex"></param>
    static private Material Get_Material(string strTex)
    {
        Texture2D TempTexture = ResourceMgr.Load("UITexture_SkillPortrait", strTex, eLoadType.AssetBundle) as Texture2D;
        if (TempTexture == null)
            CpDebug.Log(string.Format("Texture is null - :: {0} :: - call by kt", strTex));

    	// Shader.Find returns null when the shader is not included in the build, and creating the
    	// material then throws instead of reaching the null check.
    	var material = new Material(Shader.Find("Particles/Alpha Blended"));
    	if( material == null )
    	{
            CpDebug.Log("Material is Null");
            return null;
        }
    	material.SetTexture("_MainTex", TempTexture);
        material.mainTextureOffset = new Vector2(0, 0);
        material.mainTextureScale = new Vector2(1, 1);

        return material;
    }

    /// <summary>
    /// Unity Update를 사용함
    /// 이펙트가 연출 종료후 객체를 지워주는 역할
    /// 사용하는 이유는 유니티 특유의 Start Time 문제 컨트롤을 위해서이다.
    /// </summary>
    void Update()
    {
        // The highlight is destroyed once the effect animation stops playing; with no animation it
        // waits for the timed destroys.
        if (m_Animation == null)
            return;

        if (m_Animation.isPlaying)
            return;

        if (m_This != null)
        {
            Destroy(m_This.gameObject);
            m_This = null;
        }
    }

    // 프레임을 보여주는 함수
    void Show_Frame()
    {
        if (m_This == null)
            return;

        if (m_This.m_usFrame0 == null || m_This.m_usFrame1 == null)
        {
            CpDebug.Log("frame is null");
            return;
        }

        ///해당 오브젝트의 위치를 받아온다.
        Vector3 vPos0 = m_This.m_usFrame0.transform.localPosition;
        Vector3 vPos1 = m_This.m_usFrame1.transform.localPosition;

        ///해당 오브젝트를 정해진 위치로 위치시켜준다.
        /// 프레임 원상 복귀 시간(탄성) 0.2초
        /// 프레임 원상 복귀 시간(탄성) + 프레임 처음 연출 딜레이
        Vector3 vY = m_This.m_usFrame0.transform.localPosition;
        // The left frame starts half a screen height above its place and the right frame starts
        // half a screen height below, then both bounce back in 0.2s.
        vY.y += (Screen.height / 2);
        m_This.m_usFrame0.transform.localPosition = vY;

        vY = m_This.m_usFrame1.transform.localPosition;
        vY.y -= (Screen.height / 2);
        m_This.m_usFrame1.transform.localPosition = vY;


        CpTweenCmd.Position(m_This.m_usFrame0.gameObject, 0.2f, vPos0, 0.2f, UITweener.Method.BounceIn, UITweener.Style.Once, true);
        CpTweenCmd.Position(m_This.m_usFrame1.gameObject, 0.2f, vPos1, 0.2f, UITweener.Method.BounceIn, UITweener.Style.Once, true);

        ///원래 있던 자리로 다시 가자
        /// 1.4 초 소모 + 프레임의 퇴장 연출 시간 0.3초
        vY = m_This.m_usFrame0.transform.localPosition;
        vY.y += (Screen.height / 2);
        CpTweenCmd.Position(m_This.m_usFrame0.gameObject, 0.2f, vY, 1.4f, UITweener.Method.EaseIn, UITweener.Style.Once, true);

        vY = m_This.m_usFrame1.transform.localPosition;
        vY.y -= (Screen.height / 2);
        CpTweenCmd.Position(m_This.m_usFrame1.gameObject, 0.3f, vY, 1.4f, UITweener.Method.EaseIn, UITweener.Style.Once, true);

        // 객체를 파괴
        CpTweenCmd.Destroy(m_This.gameObject, 1.6f, true);
    }

    // 발광 연출
    void Show_LightBeam()
    {
        //몇초동안 깜박이는가
        m_This.m_Sprite_0.alpha = 0.0f;
        m_This.m_Sprite_1.alpha = 0.0f;
        CpTweenCmd.Alpha(m_This.m_Sprite_0.gameObject, 0.15f, 1, 0.0f, UITweener.Method.Linear, UITweener.Style.PingPong);
        CpTweenCmd.Alpha(m_This.m_Sprite_1.gameObject, 0.10f, 1, 0.075f, UITweener.Method.Linear, UITweener.Style.PingPong);

        CpTweenCmd.Destroy(m_This.m_Sprite_0.gameObject, 1.0f, true);
        CpTweenCmd.Destroy(m_This.m_Sprite_1.gameObject, 1.0f, true);
    }

    // 초상화 연출
    private bool Show_Character(string strTex)
    {
        
        Texture2D TempTex = (Texture2D)ResourceMgr.Load("UITexture_SkillPortrait", strTex, eLoadType.AssetBundle);
        if (TempTex == null)
        {
            CpDebug.Log("Texture is null");
            return false;
        }

        var material = new Material(Shader.Find("Unlit/Transparent Colored"));
        if (material == null)
        {
            CpDebug.Log("Material is Null");
            return false;
        }
        material.SetTexture("_MainTex", TempTex);
        m_This.m_UITexture.material = material;
        
        Vector3 defaultPos = m_This.m_UITexture.transform.localPosition;

        Vector3 TempScale;

        // The portrait is scaled to 1.25 times its pixel size; a 256x256 texture becomes 320x320.
        TempScale.x = TempTex.width * 1.25f;
        TempScale.y = TempTex.height * 1.25f;
        TempScale.z = 1;

        m_This.m_UITexture.transform.localScale = TempScale;

        Vector3 TempPos = m_This.m_UITexture.transform.localPosition;
        Vector3 vPos0 = TempPos;
        // The portrait starts one screen width to the left and slides to defaultPos.
        vPos0.x = TempPos.x - Screen.width;
        m_This.m_UITexture.transform.localPosition = vPos0;

        ///해당 오브젝트를 정해진 위치로 위치시켜준다.
        /// 0.3초 동안 겹므 연출 후 1초동안 보여짐 이후 0.2초 동안 페이드 뒤 총 1.5초후에 사라짐
        m_This.m_UITexture.alpha = 0;

        CpTweenCmd.Position(m_This.m_UITexture.gameObject, /*현재 Position)*/0.3f, defaultPos, /*딜레이*/0.1f, UITweener.Method.EaseIn, UITweener.Style.Once);
        CpTweenCmd.Alpha(m_This.m_UITexture.gameObject, /*딜레이*/0.0f, 1, 0.3f, UITweener.Method.EaseIn, UITweener.Style.Once);

        //원래 있던 자리로 다시 가자
        /// 1초, 1.5초 후 연출
        CpTweenCmd.Position(m_This.m_UITexture.gameObject, /*퇴장되는 연출 시간*/0.4f, vPos0, 0.5f, UITweener.Method.EaseIn, UITweener.Style.Once);
        CpTweenCmd.Alpha(m_This.m_UITexture.gameObject, /*퇴장되는 연출 시간*/0.2f, 0, 0.7f, UITweener.Method.EaseIn, UITweener.Style.Once);
        // 첫번째 Alpha연출과 두번재 Alpha연출은 사실상 별차이가 없지만, 두번재 Alpha는 좀더 부드럽게 표현하기 위함이다.

        return true;
    }
    private bool Check_Resource(string strTex)
    {
        Texture2D TempTex = (Texture2D)ResourceMgr.Load("UITexture_SkillPortrait", strTex, eLoadType.AssetBundle);
        if (TempTex == null)
        {
            CpDebug.Log("Texture is null");
            return false;
        }
        TempTex = null;
        return true;
    }
    
    /// <summary>
    /// Every path that ends the highlight comes here: time goes back to normal speed and Stage is
    /// told the highlight step has finished.
    /// </summary>
    void OnDestroy()
    {
        // slow motion == false;
        Time.timeScale = 1.0f;
        
        /// 하이라이트가 종료 했으므로 처리
        Stage.ProcHighlight(eHighlight.Step_1, null, eHighlightType.Solo);
    }    
}
