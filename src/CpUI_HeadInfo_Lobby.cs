/*
 * Spawns a floating head label above a lobby unit. Create instantiates the HeadInfo_Lobby prefab
 * and switches on one grade icon per grade step, from one for Normal to six for Legend. It lays
 * them out along x around zero and moves only their x positions. It then writes a colored level
 * prefix plus the given text into the label, with "Lv.MAX" once CUnitInfo.CheckLvMax reports the
 * level as capped. Finally it places the object one unit above the unit's world position; no
 * reference to it is kept or returned.
 */
using UnityEngine;

public class CpUI_HeadInfo_Lobby : MonoBehaviour 
{
	#region Field
	/// <summary>
	/// Six grade icons; how many are shown and where depends only on the grade passed to Create.
	/// </summary>
	public GameObject m_Grade_0;
	public GameObject m_Grade_1;
	public GameObject m_Grade_2;
	public GameObject m_Grade_3;
	public GameObject m_Grade_4;
	public GameObject m_Grade_5;	
	public UILabel m_Label;
	public UIAnchor m_Anchor;
	#endregion
	
	#region Static Method
	public static void Create(GameObject unit, int nLevel, string strLabel, eGrade grade)
	{	
		GameObject go = ResourceMgr.Instantiate("UI", "HeadInfo_Lobby", eLoadType.AssetBundle);
		
		CpUI_HeadInfo_Lobby _This = go.GetComponent<CpUI_HeadInfo_Lobby>();
		// A prefab without this component leaves the instantiated object in the scene and returns
		// after logging.
		if (_This == null)
		{
			CpDebug.Log("CpUI_HeadInfo_Lobby 없음 Prefabs/UI/CpUI_HeadInfo_Lobby");
			return;
		}
		
		// Scale is reset before layout; the parent is never changed here.
		go.transform.localScale = new Vector3(1,1,1);
		
		// Icons step 30 units apart, centred on 0: one icon sits at 0, two at ±15, three at -30,
		// 0, 30. A grade with no case leaves every icon as the prefab had it.
		switch (grade)
		{
		case eGrade.Normal :
			{
				_This.m_Grade_0.SetActive(true);
				_This.m_Grade_0.transform.localPosition = new Vector3(0, _This.m_Grade_0.transform.localPosition.y, _This.m_Grade_0.transform.localPosition.z);
				
				_This.m_Grade_1.SetActive(false);
				_This.m_Grade_2.SetActive(false);
				_This.m_Grade_3.SetActive(false);
				_This.m_Grade_4.SetActive(false);
				_This.m_Grade_5.SetActive(false);
			}
			break;
			
		case eGrade.Magic :
			{
				_This.m_Grade_0.SetActive(true);
				_This.m_Grade_0.transform.localPosition = new Vector3(-15, _This.m_Grade_0.transform.localPosition.y, _This.m_Grade_0.transform.localPosition.z);
				
				_This.m_Grade_1.SetActive(true);
				_This.m_Grade_1.transform.localPosition = new Vector3(15, _This.m_Grade_1.transform.localPosition.y, _This.m_Grade_1.transform.localPosition.z);
				
				_This.m_Grade_2.SetActive(false);
				_This.m_Grade_3.SetActive(false);
				_This.m_Grade_4.SetActive(false);
				_This.m_Grade_5.SetActive(false);
			}
			break;		
			
		case eGrade.Rare :
			{
				_This.m_Grade_0.SetActive(true);
				_This.m_Grade_0.transform.localPosition = new Vector3(-30, _This.m_Grade_0.transform.localPosition.y, _This.m_Grade_0.transform.localPosition.z);
				
				_This.m_Grade_1.SetActive(true);
				_This.m_Grade_1.transform.localPosition = new Vector3(0, _This.m_Grade_1.transform.localPosition.y, _This.m_Grade_1.transform.localPosition.z);
				
				_This.m_Grade_2.SetActive(true);
				_This.m_Grade_2.transform.localPosition = new Vector3(30, _This.m_Grade_2.transform.localPosition.y, _This.m_Grade_2.transform.localPosition.z);
				
				_This.m_Grade_3.SetActive(false);
				_This.m_Grade_4.SetActive(false);
				_This.m_Grade_5.SetActive(false);
			}
			break;
			
		// Four icons at ±15 and ±45. Icons 0 and 1 keep the inner pair, as in Magic, and icons 2
		// and 3 take the outer pair.
		case eGrade.Master :
			{
				_This.m_Grade_0.SetActive(true);
				_This.m_Grade_0.transform.localPosition = new Vector3(-15, _This.m_Grade_0.transform.localPosition.y, _This.m_Grade_0.transform.localPosition.z);
				
				_This.m_Grade_1.SetActive(true);
				_This.m_Grade_1.transform.localPosition = new Vector3(15, _This.m_Grade_1.transform.localPosition.y, _This.m_Grade_1.transform.localPosition.z);
				
				_This.m_Grade_2.SetActive(true);
				_This.m_Grade_2.transform.localPosition = new Vector3(-45, _This.m_Grade_2.transform.localPosition.y, _This.m_Grade_2.transform.localPosition.z);
				
				_This.m_Grade_3.SetActive(true);
				_This.m_Grade_3.transform.localPosition = new Vector3(45, _This.m_Grade_3.transform.localPosition.y, _This.m_Grade_3.transform.localPosition.z);
				
				_This.m_Grade_4.SetActive(false);
				_This.m_Grade_5.SetActive(false);
			}			
			break;
			
		// Five icons at -60, -30, 0, 30, 60. Icon 2 takes the centre, and icons 3 and 4 take the
		// ends on opposite sides.
		case eGrade.Unique :
			{
				_This.m_Grade_0.SetActive(true);
				_This.m_Grade_0.transform.localPosition = new Vector3(-30, _This.m_Grade_0.transform.localPosition.y, _This.m_Grade_0.transform.localPosition.z);
				
				_This.m_Grade_1.SetActive(true);
				_This.m_Grade_1.transform.localPosition = new Vector3(30, _This.m_Grade_1.transform.localPosition.y, _This.m_Grade_1.transform.localPosition.z);
				
				_This.m_Grade_2.SetActive(true);
				_This.m_Grade_2.transform.localPosition = new Vector3(0, _This.m_Grade_2.transform.localPosition.y, _This.m_Grade_2.transform.localPosition.z);
				
				_This.m_Grade_3.SetActive(true);
				_This.m_Grade_3.transform.localPosition = new Vector3(60, _This.m_Grade_3.transform.localPosition.y, _This.m_Grade_3.transform.localPosition.z);
				
				_This.m_Grade_4.SetActive(true);
				_This.m_Grade_4.transform.localPosition = new Vector3(-60, _This.m_Grade_4.transform.localPosition.y, _This.m_Grade_4.transform.localPosition.z);
				
				_This.m_Grade_5.SetActive(false);
			}
			break;
			
		// Six icons at ±15, ±45, ±75, building on the four-icon layout by adding icon 4 at 75 and
		// icon 5 at -75.
		case eGrade.Legend :
			{
				_This.m_Grade_0.SetActive(true);
				_This.m_Grade_0.transform.localPosition = new Vector3(-15, _This.m_Grade_0.transform.localPosition.y, _This.m_Grade_0.transform.localPosition.z);
				
				_This.m_Grade_1.SetActive(true);
				_This.m_Grade_1.transform.localPosition = new Vector3(15, _This.m_Grade_1.transform.localPosition.y, _This.m_Grade_1.transform.localPosition.z);
				
				_This.m_Grade_2.SetActive(true);
				_This.m_Grade_2.transform.localPosition = new Vector3(-45, _This.m_Grade_2.transform.localPosition.y, _This.m_Grade_2.transform.localPosition.z);
				
				_This.m_Grade_3.SetActive(true);
				_This.m_Grade_3.transform.localPosition = new Vector3(45, _This.m_Grade_3.transform.localPosition.y, _This.m_Grade_3.transform.localPosition.z);
				
				_This.m_Grade_4.SetActive(true);
				_This.m_Grade_4.transform.localPosition = new Vector3(75, _This.m_Grade_4.transform.localPosition.y, _This.m_Grade_4.transform.localPosition.z);
				
				_This.m_Grade_5.SetActive(true);
				_This.m_Grade_5.transform.localPosition = new Vector3(-75, _This.m_Grade_5.transform.localPosition.y, _This.m_Grade_5.transform.localPosition.z);
			}
			break;
		}
		
		// The label text uses color tags: the level part is drawn in one color and strLabel in
		// white. A level of 12 gives "Lv 12" before the text.
		if (CUnitInfo.CheckLvMax(grade, nLevel, 0))
			Utility.SetTextWithFont(_This.m_Label, "[febb2b]Lv.MAX [ffffff]" + strLabel, true, true);
		else
			Utility.SetTextWithFont(_This.m_Label, "[febb2b]Lv " + nLevel.ToString() + " [ffffff]" + strLabel, true, true);
		
		
		// Only y is raised, by one world unit, so the label floats straight above the unit; x and
		// z follow the unit exactly.
		Vector3 vPos = unit.transform.position;
		vPos.y += 1;
		go.transform.position = vPos;
	}
	#endregion
}
