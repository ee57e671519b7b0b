// Stands in for the Unity engine: Animation and AudioSource; they keep what is set and report clips as played.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4,
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2,
	}

	public enum AnimationCullingType
	{
		AlwaysAnimate,
		BasedOnRenderers,
	}

	// A state's time runs with Time.time while it is enabled; a clip plays once through its length.
	[Serializable]
	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public int layer;
		float m_fSpeed = 1f;
		float m_fTime;
		float m_fAt;
		bool m_bEnabled;

		internal void Fold()
		{
			if (m_bEnabled)
				m_fTime += (Time.time - m_fAt) * m_fSpeed;
			m_fAt = Time.time;
		}

		public float speed
		{
			get { return m_fSpeed; }
			set
			{
				Fold();
				m_fSpeed = value;
			}
		}

		public float time
		{
			get
			{
				Fold();
				return m_fTime;
			}
			set
			{
				Fold();
				m_fTime = value;
			}
		}

		public bool enabled
		{
			get
			{
				Fold();
				if (m_bEnabled && (m_fSpeed >= 0f ? m_fTime >= length : m_fTime <= 0f))
					m_bEnabled = false;
				return m_bEnabled;
			}
			set
			{
				Fold();
				m_bEnabled = value;
			}
		}

		public float length
		{
			get { return clip != null ? clip.length : 0f; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_states = new List<AnimationState>();
		public AnimationClip clip;
		public AnimationCullingType cullingType;

		// A blank placeholder's Animation answers any clip name with an empty clip.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = m_states.Find(x => x.name == name);
				if (s == null && gameObject != null && gameObject.m_bBlank)
				{
					AnimationClip c = new AnimationClip();
					c.name = name;
					AddClip(c, name);
					s = m_states.Find(x => x.name == name);
				}
				return s;
			}
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = m_states.Find(x => x.name == newName);
			if (s == null)
			{
				s = new AnimationState();
				s.name = newName;
				m_states.Add(s);
			}
			s.clip = clip;
		}

		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			if (s == null)
				return false;
			foreach (AnimationState o in m_states)
			{
				if (o.layer == s.layer)
					o.enabled = false;
			}
			s.time = 0f;
			s.enabled = true;
			return true;
		}

		public void CrossFade(string animation)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength)
		{
			Play(animation);
		}

		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			if (mode == PlayMode.StopAll)
				Stop();
			Play(animation);
		}

		public AnimationState CrossFadeQueued(string animation)
		{
			return CrossFadeQueued(animation, 0.3f, QueueMode.CompleteOthers);
		}

		// CompleteOthers: starts once the playing states of its layer are through.
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue)
		{
			AnimationState s = this[animation];
			if (s == null)
				return null;
			float wait = 0f;
			if (queue == QueueMode.CompleteOthers)
			{
				foreach (AnimationState o in m_states)
				{
					if (o != s && o.layer == s.layer && o.enabled)
						wait = Mathf.Max(wait, (o.length - o.time) / (o.speed != 0f ? o.speed : 1f));
				}
			}
			Play(animation);
			s.time = -wait * s.speed;
			return s;
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = m_states.Find(x => x.name == name);
			return s != null && s.enabled;
		}

		public bool isPlaying
		{
			get { return m_states.Exists(x => x.enabled); }
		}

		public void Stop()
		{
			foreach (AnimationState o in m_states)
				o.enabled = false;
		}

		public IEnumerator GetEnumerator()
		{
			return m_states.ToArray().GetEnumerator();
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool mute;
		public float pitch = 1f;
		bool m_bPlaying;

		public bool isPlaying
		{
			get { return m_bPlaying; }
		}

		public void Play()
		{
			m_bPlaying = clip != null;
		}

		public void PlayDelayed(float delay)
		{
			Play();
		}

		public void Stop()
		{
			m_bPlaying = false;
		}

	}
}
