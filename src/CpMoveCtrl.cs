/*
 * Moves a GameObject in world space toward a point, easing its speed toward a target speed and
 * snapping onto the point instead of passing it. The static Move and Stop fetch or add the
 * component and set its state; Update acts only while the state is Moving.
 */
using UnityEngine;

public class CpMoveCtrl : MonoBehaviour 
{

    #region _Public Function

    public enum MoveState
    {
        Moving = 0,
        End
    }

    #endregion

    #region _Private Member Variable

	private Vector3 m_MovePos;
	private Vector3 m_MoveDir = new Vector3();
	private float 	m_fMoveSpeed = 0.0f;
	private float   m_fTargetMoveSpeed = 0.0f;
    private MoveState m_MoveState = MoveState.End;



    #endregion

    #region _Public Function



	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
        if ( m_MoveState == MoveState.End)
        {
            return;
        }

        // 속도차이에서 0.1만큼의 속도로 진행함 ( Effect )
        float fDiff = m_fTargetMoveSpeed - m_fMoveSpeed;
        // Closes 2 × deltaTime of the gap between current and target speed per frame: from 0
        // toward 100 at 60 fps the first frame reaches about 3.3.
        m_fMoveSpeed += fDiff * 0.1f * 20.0f * Time.deltaTime;

        // 현재 위치에서 목표 위치를 계산
        float fStartTargetDist = Vector3.Distance( gameObject.transform.position, m_MovePos);

        // 진행 방향 구하기 
        m_MoveDir = m_MovePos - gameObject.transform.position;
        m_MoveDir.Normalize();


		Vector3 vMove = m_MoveDir * m_fMoveSpeed * Time.deltaTime;
        Vector3 vFutureMove = gameObject.transform.position + vMove;

        // 미래 위치에서 목표 위치를 계산
		float fNextTargetDist = Vector3.Distance( vFutureMove, m_MovePos);

        // 미래 위치가 현재보다 목표에서 멀어지면 목표를 지나친 것이므로 목표 위치로 설정
        if (fNextTargetDist > fStartTargetDist)
        {
            gameObject.transform.position = m_MovePos;
        }
        else
        {
            gameObject.transform.position = vFutureMove;
        }




        // Unity's Vector3 == tolerates tiny differences; once equal the move ends and both speeds
        // drop to zero, so a later smooth MoveToPos ramps up from rest.
        if (m_MovePos == gameObject.transform.position)
        {
            m_MoveState = MoveState.End;
			m_fTargetMoveSpeed = 0.0f;
			m_fMoveSpeed = 0.0f;
        }


    }

	public void MoveToPos( Vector3 pos , float fSpeed , bool bSmooth=true )
	{
        m_MovePos = pos;
		// Smooth keeps the current speed so it eases toward fSpeed; otherwise the speed jumps to
		// fSpeed at once.
		if( bSmooth )
		{
			m_fTargetMoveSpeed = fSpeed;
		}
		else
		{
			m_fTargetMoveSpeed = fSpeed;
			m_fMoveSpeed = fSpeed;
		}
        
        m_MoveState = MoveState.Moving;
		
	}

	#endregion

    #region _Public Static Function

	public static CpMoveCtrl Move(
		GameObject	obj,
		Vector3		pos,
		float		fSpeed,
		bool		bSmooth = true 
	)
	{
		CpMoveCtrl ctrl =  obj.GetComponent<CpMoveCtrl>();
		if( ctrl == null )
		{
			ctrl = obj.AddComponent<CpMoveCtrl>();
		}
		ctrl.MoveToPos( pos ,fSpeed,bSmooth );
		
		
		return ctrl;
	}

	public static CpMoveCtrl Stop(
		GameObject	obj
	)
	{
		CpMoveCtrl ctrl =  obj.GetComponent<CpMoveCtrl>();
		if( ctrl == null )
		{
			// Stop adds the component if it is missing, so it returns a stopped controller either
			// way.
			ctrl = obj.AddComponent<CpMoveCtrl>();
		}
		ctrl.m_MoveState = MoveState.End;
		ctrl.m_fTargetMoveSpeed = 0.0f;
		ctrl.m_fMoveSpeed = 0.0f;
		return ctrl;
	}
    #endregion

}
