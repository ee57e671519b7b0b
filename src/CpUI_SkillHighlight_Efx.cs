using UnityEngine;

/// <summary>
/// Particle System들( 캐릭터 / frame )들을 Material 변경을 담당 하는 class이다
/// 1인 고정 Material
/// 다인 동적 Material
/// </summary>
public class CpUI_SkillHighlight_Efx : MonoBehaviour
{
    /// <summary>
    /// Material 변화가 필요한 효과 오브젝트
    /// </summary>
    public GameObject[] m_goMaterial = new GameObject[6];

    /// <summary>
    /// 기존 Material의 캐쉬
    /// </summary>
    public Material[] m_Material = new Material[6];

    /// <summary>
    /// This caches each slot's current material before SkillHighlight assigns portrait materials;
    /// slots that are null or have no renderer keep their old cache entry.
    /// </summary>
    public void Init_Material()
    {
        for (int i = 0; i < m_goMaterial.Length; ++i )
        {            
            if( m_goMaterial[i] == null)
                continue;

            if (m_goMaterial[i].GetComponent<MeshRenderer>() != null &&
            m_goMaterial[i].GetComponent<MeshRenderer>().material != null)
                m_Material[i] = m_goMaterial[i].GetComponent<MeshRenderer>().material;
        }
    }
}
