using UnityEngine;

/// <summary>
/// This script, when attached to a camera, will make it act as if its viewport rectangle was set to the specified coordinates.
/// </summary>

[AddComponentMenu("NGUI/UI/Viewport Camera")]
[RequireComponent(typeof(Camera))]
[ExecuteInEditMode]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	void Start ()
	{
		mCam = GetComponent<Camera>();
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

	void LateUpdate ()
	{
		if (topLeft != null && bottomRight != null)
		{
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Screen y grows upward, so the bottom-right point gives the origin. On a 1000x500
			// screen, tl (100,400) and br (300,100) give (0.1, 0.2, 0.2, 0.6).
			Rect rect = new Rect(
				tl.x / Screen.width,
				br.y / Screen.height,
				(br.x - tl.x) / Screen.width,
				(tl.y - br.y) / Screen.height);

			// Ortho size scales with the viewport's height fraction, e.g. 0.6 of fullSize.
			float os = fullSize * rect.height;

			// Assign only on change.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != os) mCam.orthographicSize = os;
		}
	}
}
