using UnityEngine;

/// <summary>
/// The battle's actor camera: the root object made from Prefabs/Camera/ActorCamera, its "camera"
/// child and the controller on the root.
/// </summary>
public class CCamera
{
	public GameObject		root;
	public Camera			cam;
	public CpCameraCtrl		ctrl;

	// 카메라 제거 및 초기화
	public void Init()
	{
		if (root != null)
		{
			GameObject.Destroy(root);
		}
		root	= null;
		cam		= null;
		ctrl	= null;
	}
}
