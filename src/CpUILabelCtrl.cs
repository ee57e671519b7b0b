/*
 * Scales UI labels by language, multiplying each label's first recorded scale by a per-language
 * factor from a table filled by Init.
 */
using UnityEngine;

public class CpUILabelCtrl : MonoBehaviour {
	
	public Vector3 m_OriginalScale;
	
	public static Vector3[] m_aScaleRate = new Vector3[13];
	/// <summary>
	/// Must run before Scale, or the table entries stay zero vectors and labels shrink to nothing.
	/// </summary>
	public static void Init()
	{
		for( int i = 0 ; i < 13 ; ++i )
		{
			m_aScaleRate[i] = Vector3.one;
		}
		m_aScaleRate[1]= new Vector3( 0.8f, 0.87f, 1.0f );
	}
	public static void Scale( UILabel label, eLanguage type )
	{
		if( label == null )
		{
			return;
		}
		// The original scale is recorded only when the component is first added, so repeated calls
		// never compound; for example entry 1 turns (1,1,1) into (0.8,0.87,1).
		CpUILabelCtrl script = label.GetComponent<CpUILabelCtrl>();
		if( script == null )
		{
			script	= label.gameObject.AddComponent<CpUILabelCtrl>();
			script.m_OriginalScale = label.transform.localScale;
		}
		label.transform.localScale	= new Vector3( script.m_OriginalScale.x * m_aScaleRate[(int)type].x
												 , script.m_OriginalScale.y * m_aScaleRate[(int)type].y
												 , script.m_OriginalScale.z * m_aScaleRate[(int)type].z );
	}
}
