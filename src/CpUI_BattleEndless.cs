/*
 * Manages one shared endless dungeon screen built from a cached prefab. Show loads the prefab on
 * first use and keeps it in a static field. Show(false) destroys the screen but keeps the cached
 * prefab until ReleaseRes clears it. The static UpdateUI methods read m_This, so they require a
 * successful Show(true) first.
 */
using UnityEngine;

public class CpUI_BattleEndless : MonoBehaviour
{
	private static float m_fPower = 0.0f;

	public static CpUI_BattleEndless m_This = null;
	private static GameObject m_Res = null;

	public static void LoadRes()
	{
		m_Res = ResourceMgr.Load("UI", "Endless_UI", eLoadType.AssetBundle) as GameObject;
	}

	public static void ReleaseRes()
	{
		m_Res = null;
	}

	public static CpUI_BattleEndless Show(bool bShow)
	{
		if(!bShow)
		{
			if(m_This == null)
				return null;

			Destroy(m_This.gameObject);
			m_This = null;

			return null;
		}

		if(m_This == null)
		{
			// A failed load leaves m_Res null. Show then returns null, and the next call tries to
			// load again.
			if(m_Res == null)
				LoadRes();

			if(m_Res == null)
				return null;

			GameObject go = Instantiate(m_Res) as GameObject;

			m_This = go.GetComponent<CpUI_BattleEndless>();

			if(m_This == null)
				return null;

			go.transform.parent = UIMgr.UIClipping.transform;
			go.transform.localPosition = new Vector3(0.0f, 0.0f, 0.0f);
			go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		}
		return m_This;
	}

	/// <summary>
	/// UpdateUI_EndlessDungeon_PartySelect hides this object.
	/// </summary>
	public GameObject m_goEndlessDungeon;
	

	/////// Party Setting /////
	public CpUI_Battle_ED_Party[] m_aED_Pary = new CpUI_Battle_ED_Party[5];

	public UILabel[] m_aSelectLabel = new UILabel[4];
	public UILabel[] m_ulTeamDie = new UILabel[4];
	public Collider[] m_goButtonCollider = new Collider[4];
	public static void UpdateUI_EndlessDungeon_PartySelect()
	{
		// Hides the dungeon object before the party selection labels are filled.
		m_This.m_goEndlessDungeon.SetActive(false);

		UpdateUI_KW();
	}
	public UILabel m_ulGiveUp;
	public UILabel m_ulStringPartytoggle;

	public static void UpdateUI_KW()
	{
		// Only the first four party entries get a team label, although the array has five entries.
		Utility.SetTextWithFont(m_This.m_aED_Pary[0].m_ulTeam, KW.Get("STR_MSG_UNITINVEN_04"), true, true);
		Utility.SetTextWithFont(m_This.m_aED_Pary[1].m_ulTeam, KW.Get("STR_MSG_UNITINVEN_05"), true, true);
		Utility.SetTextWithFont(m_This.m_aED_Pary[2].m_ulTeam, KW.Get("STR_MSG_UNITINVEN_06"), true, true);
		Utility.SetTextWithFont(m_This.m_aED_Pary[3].m_ulTeam, KW.Get("STR_MSG_UNITINVEN_07"), true, true);

		for(int i = 0; i < m_This.m_aSelectLabel.Length; i++)
			Utility.SetTextWithFont(m_This.m_aSelectLabel[i], KW.Get("STR_CHOICE"), true, true);

		for(int i = 0; i < m_This.m_ulTeamDie.Length; i++)
			Utility.SetTextWithFont(m_This.m_ulTeamDie[i], "[ff0000]" + KW.Get("STR_ENDLESSDUNGEON_02"), true, true);

		Utility.SetTextWithFont(m_This.m_ulGiveUp, KW.Get("STR_ENDLESSDUNGEON_01"), true, true);
		Utility.SetTextWithFont(m_This.m_ulStringPartytoggle, KW.Get("STR_ENDLESSDUNGEON_00"), true, true);
	}
}
