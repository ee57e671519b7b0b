/*
 * Holds one unit row on the statistics screen: an icon and six value labels.
 */
using UnityEngine;

public class CpUI_Statistics_Item : MonoBehaviour {

	public CpUI_UnitIcon m_UnitIcon;
	public UILabel[] m_ulStatistics = new UILabel[6];

}
