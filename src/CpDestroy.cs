/*
 * Destroys a GameObject when either of two timers, both checked every frame, runs out. fLifeTime
 * counts down by frame time, while Begin sets an end time on the Time.time clock. cbDestroy
 * destroys the object at once and takes a tweener argument.
 */
using UnityEngine;

public class CpDestroy : MonoBehaviour {

	public GameObject dest;
	public float fLifeTime;

	private bool m_bActive;
	private float m_fEndTime;
	// Use this for initialization
	void Awake () {
		m_fEndTime = 0;
		m_bActive = false;

		if(dest == null )
		{
			dest = this.gameObject;
		}
	}

	public void cbDestroy(UITweener ui)
	{
		Destroy(dest);
	}
	
	public static void Begin(GameObject dest, float fDelay)
	{
		if (dest == null )
		{
			return;
		}
		CpDestroy kCpDestroy = dest.GetComponent<CpDestroy> ();
		if(kCpDestroy == null )
		{
			// On an active object, AddComponent runs Awake straight away, so the fields set below
			// are not reset by it afterwards.
			kCpDestroy = dest.AddComponent<CpDestroy>();
		}
		kCpDestroy.dest = dest;
		kCpDestroy.m_bActive = true;
		// For example, Begin(obj, 2) called at Time.time 10 destroys obj in the first Update after
		// time 12.
		kCpDestroy.m_fEndTime = Time.time + fDelay;
	}

	// Update is called once per frame
	void Update () {
		if(fLifeTime > 0 )
		{
			fLifeTime -= Time.deltaTime;
			if(fLifeTime <= 0 )
			{
				// Clearing m_bActive stops the second check below from calling Destroy again for
				// the same object.
				m_bActive = false;
				fLifeTime = 0;
				Destroy(dest);
			}
		}

		if(m_bActive && m_fEndTime < Time.time )
		{
			Destroy(dest);
			m_bActive = false;
		}
	}

}
