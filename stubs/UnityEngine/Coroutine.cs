// Stands in for the Unity engine: coroutines and the yield instructions they wait on, stepped once a frame by Engine.Frame.
using System;
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
		// true while the coroutine that yielded this must keep waiting
		internal virtual bool KeepWaiting
		{
			get { return false; }
		}

		internal virtual void Begin()
		{
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		readonly float m_fSeconds;
		float m_fUntil;

		public WaitForSeconds(float seconds)
		{
			m_fSeconds = seconds;
		}

		internal override void Begin()
		{
			m_fUntil = Time.time + m_fSeconds;
		}

		internal override bool KeepWaiting
		{
			get { return Time.time < m_fUntil; }
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_routine;
		internal bool m_bDone;
		object m_wait;
		int m_nLastFrame = -1;

		Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_routine = routine;
		}

		internal override bool KeepWaiting
		{
			get { return !m_bDone; }
		}

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner, routine);
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				c.m_bDone = true;
				return c;
			}
			owner.m_coroutines.Add(c);
			c.Resume();
			return c;
		}

		internal void Stop()
		{
			m_bDone = true;
			m_owner.m_coroutines.Remove(this);
			Coroutine inner = m_wait as Coroutine;
			if (inner != null && inner.m_bNested)
				inner.Stop();
		}

		bool m_bNested;
		Coroutine m_waiter;

		// Called once a frame: resumes the routine when what it waits on is over.
		internal void Step()
		{
			if (m_bDone || m_nLastFrame == Time.frameCount)
				return;
			if (m_wait is YieldInstruction && ((YieldInstruction)m_wait).KeepWaiting)
				return;
			if (m_wait is AsyncOperation && !((AsyncOperation)m_wait).isDone)
				return;
			if (m_wait is WWW && !((WWW)m_wait).isDone)
				return;
			Resume();
		}

		void Resume()
		{
			m_nLastFrame = Time.frameCount;
			bool bMore;
			try
			{
				bMore = m_routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				bMore = false;
			}
			if (!bMore || m_bDone)
			{
				if (!m_bDone)
					Stop();
				// the coroutine that waits on this one goes on in the same frame
				Coroutine waiter = m_waiter;
				m_waiter = null;
				if (waiter != null && !waiter.m_bDone && waiter.m_wait == this)
					waiter.Resume();
				return;
			}
			m_wait = m_routine.Current;
			if (m_wait is IEnumerator)
			{
				Coroutine inner = Start(m_owner, (IEnumerator)m_wait);
				inner.m_bNested = true;
				m_wait = inner;
			}
			if (m_wait is Coroutine && !((Coroutine)m_wait).m_bDone)
				((Coroutine)m_wait).m_waiter = this;
			else if (m_wait is YieldInstruction)
			{
				((YieldInstruction)m_wait).Begin();
			}
		}
	}
}
