// Stands in for NGUI's UIAnchor: keeps an object at a side of the screen.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
}
