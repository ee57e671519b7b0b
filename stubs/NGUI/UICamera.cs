// Stands in for NGUI's UICamera: the event camera's shared state about the current touch.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification
	{
		None,
		Always,
		BasedOnDelta,
	}

	/// <summary>
	/// A mouse button or finger: where it is and whether letting go of it counts as a click.
	/// </summary>
	public class MouseOrTouch
	{
		public Vector2 pos;
		public Vector2 delta;
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	static public Camera currentCamera = null;
	static public MouseOrTouch currentTouch = null;
	static public RaycastHit lastHit;
}
