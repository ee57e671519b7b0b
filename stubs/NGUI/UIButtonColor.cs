// Stands in for NGUI's UIButtonColor: the button part that tints its target when hovered or pressed.
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
}
