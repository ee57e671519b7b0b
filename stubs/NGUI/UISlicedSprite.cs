// Stands in for NGUI's UISlicedSprite: a sprite drawn in nine slices.
using UnityEngine;

public class UISlicedSprite : UISprite
{
	public override Type type { get { return Type.Sliced; } }
}
