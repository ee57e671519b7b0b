// Stands in for the Unity engine: Animation and AudioSource; they keep what is set and report clips as played,
// and a playing clip's events call their functions on the object (as SendMessage) when its time passes them.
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
		bool m_bRanOut;		// played through its length since its events were last sampled
		float m_fSampled;	// the time up to which its events have fired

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
				{
					m_bEnabled = false;
					m_bRanOut = true;
				}
				return m_bEnabled;
			}
			set
			{
				Fold();
				m_bEnabled = value;
				m_bRanOut = false;
			}
		}

		internal void Restart()
		{
			time = 0f;
			enabled = true;
			m_fSampled = float.NegativeInfinity;
		}

		// The events whose time the state has passed since the last call, in order.
		internal List<AnimationEvent> Passed()
		{
			List<AnimationEvent> passed = new List<AnimationEvent>();
			bool bOn = enabled || m_bRanOut;
			m_bRanOut = false;
			if (!bOn || clip == null || clip.events.Length == 0)
				return passed;
			float fNow = Mathf.Clamp(m_fTime, 0f, length);
			foreach (AnimationEvent e in clip.events)
			{
				if (m_fSpeed >= 0f ? e.time > m_fSampled && e.time <= fNow : e.time < m_fSampled && e.time >= fNow)
					passed.Add(e);
			}
			m_fSampled = fNow;
			return passed;
		}

		public float length
		{
			get { return clip != null ? clip.length : 0f; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_states = new List<AnimationState>();
		bool m_bListed;		// its clips come from a data file: it answers those only
		public AnimationClip clip;
		public AnimationCullingType cullingType;

		static readonly List<Animation> s_playing = new List<Animation>();

		// A blank placeholder's Animation answers any clip name with an empty clip.
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = m_states.Find(x => x.name == name);
				if (s == null && !m_bListed && gameObject != null && gameObject.m_bBlank)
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
			s.Restart();
			if (s.clip != null && s.clip.events.Length > 0 && !s_playing.Contains(this))
				s_playing.Add(this);
			return true;
		}

		// Once a frame, after the Updates and coroutines (as Unity samples animations): the events each playing
		// clip has passed are sent to the object's scripts, their parameter of the type the receiver takes.
		internal static void SampleAll()
		{
			foreach (Animation a in s_playing.ToArray())
			{
				if (a.m_bDestroyed || a.gameObject == null)
				{
					s_playing.Remove(a);
					continue;
				}
				if (!a.gameObject.activeInHierarchy)
					continue;
				foreach (AnimationState s in a.m_states.ToArray())
				{
					foreach (AnimationEvent e in s.Passed())
						a.Fire(e);
				}
			}
		}

		void Fire(AnimationEvent e)
		{
			foreach (MonoBehaviour b in gameObject.GetComponents<MonoBehaviour>())
			{
				System.Reflection.MethodInfo m = Messages.Find(b.GetType(), e.functionName);
				if (m == null || b.m_bDestroyed || !gameObject.activeInHierarchy)
					continue;
				System.Reflection.ParameterInfo[] ps = m.GetParameters();
				object arg = null;
				if (ps.Length == 1)
				{
					Type t = ps[0].ParameterType;
					arg = t == typeof(float) ? (object)e.floatParameter : t == typeof(int) ? (object)e.intParameter
						: t == typeof(AnimationEvent) ? (object)e : e.stringParameter;
				}
				Messages.Send(b, e.functionName, arg, true);
			}
		}

		// A prefab whose Animation holds the clips a data file lists, one a line, tab-separated:
		//   clip name, length in seconds, then its events, each "time function [parameter]".
		// The rest of the prefab stays a blank placeholder.
		internal static GameObject LoadPrefab(string name, string file)
		{
			GameObject go = Blank.MakePrefab(name);
			Animation anim = go.AddComponent<Animation>();
			anim.m_bListed = true;
			foreach (string line in System.IO.File.ReadAllLines(file))
			{
				if (line.Trim().Length == 0 || line.StartsWith("#"))
					continue;
				string[] cells = line.Split('\t');
				AnimationClip c = new AnimationClip();
				c.name = cells[0].Trim();
				c.length = float.Parse(cells[1], System.Globalization.CultureInfo.InvariantCulture);
				List<AnimationEvent> events = new List<AnimationEvent>();
				for (int i = 2; i < cells.Length; ++i)
				{
					string[] w = cells[i].Trim().Split(new char[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
					if (w.Length < 2)
						continue;
					AnimationEvent e = new AnimationEvent();
					e.time = float.Parse(w[0], System.Globalization.CultureInfo.InvariantCulture);
					e.functionName = w[1];
					if (w.Length > 2)
					{
						e.stringParameter = w[2];
						float.TryParse(w[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out e.floatParameter);
						int.TryParse(w[2], out e.intParameter);
					}
					events.Add(e);
				}
				c.events = events.ToArray();
				anim.AddClip(c, c.name);
				if (anim.clip == null)
					anim.clip = c;
			}
			return go;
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
