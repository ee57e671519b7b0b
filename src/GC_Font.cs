/*
 * Holds static font and scale tables for thirteen slots. Init_Font loads one font prefab and puts
 * the same UIFont in every slot. Init_Scale resets every slot to unit scale, then shrinks slots
 * 1-7 and 10 to (0.8, 0.87) and slots 8, 9, 11 and 12 to (0.7, 0.8), leaving slot 0 at 1.
 */
using UnityEngine;

public class GC_Font : MonoBehaviour {

    static public UIFont[] m_aFont = new UIFont[13];
	static public Vector3[] m_aNationScale = new Vector3[13];

	public static void Init_Font() {

		// The prefab must exist, since a null load result fails at GetComponent.
		m_aFont[0]		= ( Resources.Load("Atlas/Font/NanumGothic") as GameObject).GetComponent<UIFont>();

		m_aFont[1]		= m_aFont[0];
		m_aFont[2]		= m_aFont[0];
		m_aFont[3]		= m_aFont[0];
		m_aFont[4]		= m_aFont[0];
		m_aFont[5]		= m_aFont[0];
		m_aFont[6]		= m_aFont[0];
		m_aFont[7]		= m_aFont[0];
		m_aFont[8]		= m_aFont[0];
		m_aFont[9]		= m_aFont[0];
		m_aFont[10]		= m_aFont[0];
		m_aFont[11]		= m_aFont[0];
		m_aFont[12]		= m_aFont[0];
    }

    public static void Init_Scale() {
        // Resetting first matters because slot 0 gets no explicit value below.
        for (int i = 0; i < m_aNationScale.Length; i++) {
            m_aNationScale[i] = new Vector3(1.0f, 1.0f, 1.0f);
        }

		m_aNationScale[1]		= new Vector3(0.8f, 0.87f, 1.0f);
		m_aNationScale[2]		= new Vector3(0.8f, 0.87f, 1.0f);
		m_aNationScale[3]		= new Vector3(0.8f, 0.87f, 1.0f);
		m_aNationScale[4]		= new Vector3(0.8f, 0.87f, 1.0f);
		m_aNationScale[5]		= new Vector3(0.8f, 0.87f, 1.0f);
		m_aNationScale[6]		= new Vector3(0.8f, 0.87f, 1.0f);
		m_aNationScale[7]		= new Vector3(0.8f, 0.87f, 1.0f);
		m_aNationScale[10]		= new Vector3(0.8f, 0.87f, 1.0f);

		m_aNationScale[8]		= new Vector3(0.7f, 0.8f, 1.0f);
		m_aNationScale[9]		= new Vector3(0.7f, 0.8f, 1.0f);
		m_aNationScale[11]		= new Vector3(0.7f, 0.8f, 1.0f);
		m_aNationScale[12]		= new Vector3(0.7f, 0.8f, 1.0f);
	}
}
