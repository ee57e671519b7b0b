/*
 * Moves its GameObject with pointer drags on a plane that faces the UI camera and passes through
 * the point first pressed. It reports drag start, each drag step and release through three
 * delegates. OnPress sets up the plane and the pressed state. OnDrag turns each pointer move into
 * a world offset, scales it per local axis by m_Scale, and stores that offset divided by the
 * real-time delta in m_vecLast.
 */
using UnityEngine;

public class CpDrag : IgnoreTimeScale {

    public delegate void OnDragStart(CpDrag cpDrag);
    public delegate void OnDragFinished(CpDrag cpDrag);
    public delegate void OnDraging(CpDrag gameObject);

    public OnDragStart onDragStart;
    public OnDragFinished onDragFinished;
    public OnDraging onDraging;

    public Vector3 m_Scale = new Vector3(1,1,1);
    public Vector3 m_vecLast;

    private Plane mPlane;
    private Vector3 mLastPos;
    private bool m_bOldPressed, m_bPressed;


	void OnPress(bool pressed)
	{
		if (!enabled || !gameObject.activeInHierarchy || gameObject.transform == null ) return;

		m_bPressed = pressed;

		if (pressed)
		{
            SpringPosition kSpring = gameObject.transform.GetComponent<SpringPosition>();

            if (kSpring != null )
            {
                // A SpringPosition on the object is disabled on press, so it stops moving the
                // object while it is being dragged.
                kSpring.enabled = false;
            }

            mLastPos = UICamera.lastHit.point;
			mPlane = new Plane(UICamera.currentCamera.transform.rotation * Vector3.back, mLastPos);
		}
		else
		{
            m_bOldPressed = false;
            m_bPressed = false;
            if (onDragFinished != null) onDragFinished(this);
		}
	}
	/// <summary>
	/// Drag the object along the plane.
	/// </summary>
	void OnDrag (Vector2 delta)
	{
		if (!enabled || !gameObject.activeInHierarchy || gameObject.transform == null) return;

        // onDragStart fires only on the first drag event after a press, when m_bPressed differs
        // from the stored old value and is true.
        if (m_bPressed != m_bOldPressed && m_bPressed)
        {
            if (onDragStart != null) onDragStart(this);
        }

        m_bOldPressed = m_bPressed;

		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.BasedOnDelta;

		Ray ray = UICamera.currentCamera.ScreenPointToRay(UICamera.currentTouch.pos);
		float dist = 0f;

		if (mPlane.Raycast(ray, out dist))
		{
			Vector3 currentPos = ray.GetPoint(dist);
			Vector3 offset = currentPos - mLastPos;
			mLastPos = currentPos;

            if (offset.x != 0f || offset.y != 0f)
            {
                // m_Scale acts on local axes. For example, (1,0,1) removes movement along local y
                // before the offset is turned back into world space.
                offset = gameObject.transform.InverseTransformDirection(offset);
                offset.Scale(m_Scale);
                offset = gameObject.transform.TransformDirection(offset);
                float fTime = UpdateRealTimeDelta();
                m_vecLast = offset / fTime;
            }

			gameObject.transform.position += offset;

            if (onDraging != null) onDraging(this);
		}
	}
}
