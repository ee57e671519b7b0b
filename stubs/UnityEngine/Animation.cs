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

	public class AnimationState
	{
		public string name;
		public AnimationClip clip;
		public float speed = 1f;
		public float time;
		public bool enabled;
		public float weight;

		public float length
		{
			get { return clip != null ? clip.length : 0f; }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		List<AnimationState> m_states = new List<AnimationState>();
		public AnimationClip clip;
		public bool playAutomatically = true;
		public AnimationCullingType cullingType;

		public AnimationState this[string name]
		{
			get { return m_states.Find(s => s.name == name); }
		}

		public void AddClip(AnimationClip clip, string newName)
		{
			AnimationState s = this[newName];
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
				o.enabled = false;
			s.enabled = true;
			s.time = 0f;
			return true;
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = this[name];
			return s != null && s.enabled;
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
		bool m_bPlaying;

		public bool isPlaying
		{
			get { return m_bPlaying; }
		}

		public void Play()
		{
			m_bPlaying = clip != null;
		}

		public void Stop()
		{
			m_bPlaying = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}
