// Stands in for NGUI's UIButton: a UIButtonColor with a disabled state.
using UnityEngine;

public class UIButton : UIButtonColor
{
}
