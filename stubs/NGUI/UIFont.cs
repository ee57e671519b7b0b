// Stands in for NGUI's UIFont: the bitmap font a label prints with.
using UnityEngine;

public class UIFont : MonoBehaviour
{
}
