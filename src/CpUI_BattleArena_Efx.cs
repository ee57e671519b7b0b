/*
 * Plays a battle arena class-up effect. Play_ClassUp picks rank icon and light textures for the
 * given class, optionally fills the new class's name and description from the arena table, and
 * stores how the effect should end. Update then watches m_aAnimation; once it stops on an active
 * m_goThis, it either destroys m_goThis after m_fDestroyDelayTime or, with auto destroy off,
 * enables m_ubMessage. When m_goThis is gone, the component removes itself.
 */
using UnityEngine;

[AddComponentMenu("Cp/GUI/BattleArena/CpUI_BattleArena_Efx")]
public class CpUI_BattleArena_Efx : MonoBehaviour {

	static CpUI_BattleArena_Efx m_This;
	static public bool IsShow()
	{
		if( m_This == null ) return false;
		else return true;
	}

	/// <summary>아이콘</summary>
	public MeshRenderer		m_MeshIcon;

	/// <summary>하얀빛</summary>
	public MeshRenderer		m_MeshWhite;

	/// <summary>받은 보상</summary>
	public UILabel			m_ulName;

	/// <summary>보상 설명</summary>
	public UILabel			m_ulDesc;

	/// <summary>재생 할 애님</summary>
	public Animation		m_aAnimation;

	/// <summary>없애질때 이펙트 후 몇초 있다가 없애질 지만 정해줌</summary>
	public float			m_fDestroyDelayTime;

	/// <summary>Anim 재생이 끝난 다음 지워줄것</summary>
	public bool				m_bAutoDestroy = true;

	/// <summary>생성 됬는지? 확인하여 지워줄 놈</summary>
	public GameObject		m_goThis;

	/// <summary>마지막에 실행된  커맨드 스트링 값</summary>
	public UIButtonMessage	m_ubMessage;

	/// <summary>
	/// Its strValue receives the new class's table Code when Play_ClassUp runs with bAfter.
	/// </summary>
	public	CpCmd			m_cpCmd;

	/// <summary>
	/// Classes with tier suffixes _1, _2 and _3 cycle through the same three light textures, while
	/// GRADE_GRAND has its own. BRONZE_3 and CNT both show the unranked icon. A class without a
	/// case leaves both names empty, so no material is changed.
	/// </summary>
	public void Play_ClassUp( eBA_Class type, bool bAfter, float fDestroyDelay = 0f, bool bAutoDestroy = true )
	{
		// Without a target object the component removes only itself and plays nothing.
		if( m_goThis == null ) { Destroy(this); return; }

		string strIcon = string.Empty;
		string strWhiteLight = string.Empty;
		string strName = string.Empty;
		string strDesc = string.Empty;

		switch( type )
		{
		case eBA_Class.GRADE_GRAND:
			strIcon = "Icon_BArena014";
			strWhiteLight = "Icon_BArena011-Light";
			break;

		case eBA_Class.GRADE_CHALLENGER_1:
			strIcon = "Icon_BArena020";
			strWhiteLight = "Icon_BArena008-Light";
			break;

		case eBA_Class.GRADE_CHALLENGER_2:
			strIcon = "Icon_BArena019";
			strWhiteLight = "Icon_BArena004-Light";
			break;

		case eBA_Class.GRADE_CHALLENGER_3:
			strIcon = "Icon_BArena018";
			strWhiteLight = "Icon_BArena000-Light";
			break;

		case eBA_Class.GRADE_MASTER_1:
			strIcon = "Icon_BArena017";
			strWhiteLight = "Icon_BArena008-Light";
			break;

		case eBA_Class.GRADE_MASTER_2:
			strIcon = "Icon_BArena016";
			strWhiteLight = "Icon_BArena004-Light";
			break;

		case eBA_Class.GRADE_MASTER_3:
			strIcon = "Icon_BArena015";
			strWhiteLight = "Icon_BArena000-Light";
			break;

		case eBA_Class.GRADE_DIA_1:
			strIcon = "Icon_BArena013";
			strWhiteLight = "Icon_BArena008-Light";
			break;

		case eBA_Class.GRADE_DIA_2:
			strIcon = "Icon_BArena012";
			strWhiteLight = "Icon_BArena004-Light";
			break;

		case eBA_Class.GRADE_DIA_3:
			strIcon = "Icon_BArena011";
			strWhiteLight = "Icon_BArena000-Light";
			break;

		case eBA_Class.GRADE_PLATINUM_1:
			strIcon = "Icon_BArena010";
			strWhiteLight = "Icon_BArena008-Light";
			break;

		case eBA_Class.GRADE_PLATINUM_2:
			strIcon = "Icon_BArena009";
			strWhiteLight = "Icon_BArena004-Light";
			break;

		case eBA_Class.GRADE_PLATINUM_3:
			strIcon = "Icon_BArena008";
			strWhiteLight = "Icon_BArena000-Light";
			break;

		case eBA_Class.GRADE_GOLD_1:
			strIcon = "Icon_BArena007";
			strWhiteLight = "Icon_BArena008-Light";
			break;

		case eBA_Class.GRADE_GOLD_2:
			strIcon = "Icon_BArena006";
			strWhiteLight = "Icon_BArena004-Light";
			break;

		case eBA_Class.GRADE_GOLD_3:
			strIcon = "Icon_BArena005";
			strWhiteLight = "Icon_BArena000-Light";
			break;

		case eBA_Class.GRADE_SILVER_1:
			strIcon = "Icon_BArena004";
			strWhiteLight = "Icon_BArena008-Light";
			break;

		case eBA_Class.GRADE_SILVER_2:
			strIcon = "Icon_BArena003";
			strWhiteLight = "Icon_BArena004-Light";
			break;

		case eBA_Class.GRADE_SILVER_3:
			strIcon = "Icon_BArena002";
			strWhiteLight = "Icon_BArena000-Light";
			break;

		case eBA_Class.GRADE_BRONZE_1:
			strIcon = "Icon_BArena001";
			strWhiteLight = "Icon_BArena008-Light";
			break;

		case eBA_Class.GRADE_BRONZE_2:
			strIcon = "Icon_BArena000";
			strWhiteLight = "Icon_BArena004-Light";
			break;

		case eBA_Class.GRADE_BRONZE_3:
		case eBA_Class.CNT:
			strIcon = "Icon_Unranked";
			strWhiteLight = "Icon_BArena000-Light";
			break;

		default:
			break;
		}
		// The table row index is one below the class's integer value; if there is no row, name and
		// description stay empty and both labels are cleared.
		if( bAfter )
		{
			CBArenaData data = BArenaTbl.GetData( (int)type - 1 );
			if( data != null )
			{
				strName = data.Name[(byte)Main.m_eLanguage];
				// The localized STR_PROMOTION_02 format receives the class name as its first
				// argument.
				strDesc = string.Format( KW.Get("STR_PROMOTION_02"), strName );

				m_cpCmd.strValue = data.Code;
			}
		}

		// 아이콘 띄우기
		if( strIcon != string.Empty && strIcon != string.Empty && m_MeshIcon != null )
		{
			Material mat = Get_Material(strIcon);
			if( mat != null )
				m_MeshIcon.material = mat;
		
		}

		// 하얀빛 띄우기
		if( strWhiteLight != string.Empty && strWhiteLight != string.Empty && m_MeshWhite != null )
		{
			Material mat = Get_Material(strWhiteLight);
			m_MeshWhite.material = mat;
		}

		// 이름
		if( m_ulName != null )
			Utility.SetTextWithFont(m_ulName, strName, true, true);

		// Desc
		if( m_ulDesc != null )
			Utility.SetTextWithFont(m_ulDesc, strDesc, true, true);

		// Update reads both stored values once the animation stops.
		m_fDestroyDelayTime = fDestroyDelay;

		m_bAutoDestroy = bAutoDestroy;

		return;
	}

	/// <summary>
	/// Works like the popup's material helper but loads the texture from the UITexture_Icon_Rank
	/// bundle. Each call creates a new Material, and a missing texture is logged while the material
	/// is still returned.
	/// </summary>
	static Material Get_Material(string strTex)
	{
		Texture2D texture = ResourceMgr.Load("UITexture_Icon_Rank", strTex, eLoadType.AssetBundle) as Texture2D;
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



	void Update()
	{
		if( m_goThis == null ) { Destroy(this); return; }
		if( m_aAnimation == null ) return;

		// 애님이 있다.
		if( m_goThis.activeSelf && m_aAnimation.isPlaying == false && m_bAutoDestroy )
		{
			// Destroys the whole object after the stored delay and nulls m_goThis, so if this
			// component is still alive next frame the first check removes it.
			Destroy( m_goThis, m_fDestroyDelayTime );
			m_goThis = null;
			return;
		}

		// With auto destroy off the object stays, and the button message is enabled only after the
		// animation ends, so it cannot fire while the effect is playing.
		if( m_goThis.activeSelf && m_aAnimation.isPlaying == false && !m_bAutoDestroy && m_ubMessage != null )
		{
			if( ! m_ubMessage.enabled ) m_ubMessage.enabled = true;
		}
	}


}
