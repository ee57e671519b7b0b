// Stands in for NGUI's UIScrollBar: keeps the scrolled amount and the bar's size, both 0 to 1.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
	public float scrollValue = 0f;
	public float barSize = 1f;
}
