/*
 * Plays background music and effect sounds through AudioSource components added to Main.Instance's
 * game object, so Main.Instance must exist before any play call. Sources are kept in two pools
 * that grow on demand and reuse the first source that is not playing. Clips come from
 * ResourceMgr.Load under "Sound_BGM", "Sound_UI" or "Sound_Effect" and are cached by code in
 * m_mapData. Starting a new BGM fades out every other playing BGM source over two seconds. The
 * volume setters store a level for later plays and also apply it to existing sources.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 사운드 이펙트 매니저
/// </summary>
public class SoundMgr
{
	public static string BGM_LOBBY = "00_Main";
	public static string BGM_BATTLE = "Hero_Battle_sample";

	/// <summary>
	/// Keyed by code alone, so a UI sound and a game sound with the same code share one clip,
	/// whichever bundle loaded it first; ClearAll empties only this cache, not the source pools.
	/// </summary>
	private static Dictionary<string, AudioClip> m_mapData = new Dictionary<string, AudioClip>();

	private static List<AudioSource> m_aBGM = new List<AudioSource>();
	private static List<AudioSource> m_aEffect = new List<AudioSource>();
	/// <summary>
	/// Code of the last requested BGM; PlayBGM returns at once for the same code, so a repeated
	/// call never restarts the track.
	/// </summary>
	private static string m_strCurrBGM;

	/// <summary>
	/// Base levels: the BGM level is multiplied by PlayBGM's scale, and the effect level is used
	/// whenever an effect call passes a volume of -1.
	/// </summary>
	private static float m_fVolumeBGM = 0.5f;
	private static float m_fVolumeEffect = 0.5f;

	public static void ClearAll()
	{
		m_mapData.Clear();
	}

	/// <summary>
	/// BGM 사운드 사용 가능한지.
	/// </summary>
	public static bool IsValidBGMSound()
	{
		return (m_aBGM != null) ? true : false;
	}

	/// <summary>
	/// Effect 사운드 사용가능한지.
	/// </summary>
	public static bool IsValidEffectSound()
	{
		return (m_aEffect != null) ? true : false;
	}

	/// <summary>
	/// BGM 볼륨 조정.
	/// </summary>
	public static void VolumeBGM(float fVolume = 0)
	{
		if (m_aBGM == null)
		{
			CpDebug.Log("m_BGM is Null");
			return;
		}

		m_fVolumeBGM = fVolume;

		for (int i = 0; i < m_aBGM.Count; ++i)
		{
			if (m_aBGM[i] == null) continue;

			m_aBGM[i].volume = m_fVolumeBGM;
			// Zero or below also mutes the source; for example 0 mutes it, and a later 0.3 unmutes
			// it.
			if (m_fVolumeBGM <= 0)
			{
				m_aBGM[i].mute = true;
			}
			else
			{
				m_aBGM[i].mute = false;
			}
		}
	}

	/// <summary>
	/// Effect 볼륨 조정.
	/// </summary>
	public static void VolumeEffect(float fVolume = 0)
	{
		if (m_aEffect == null)
		{
			CpDebug.Log("m_Effect is Null");
			return;
		}

		m_fVolumeEffect = fVolume;

		for (int i = 0; i < m_aEffect.Count; ++i)
		{
			if (m_aEffect[i] == null) continue;

			m_aEffect[i].volume = m_fVolumeEffect;
			if (m_fVolumeEffect <= 0)
			{
				m_aEffect[i].mute = true;
			}
			else
			{
				m_aEffect[i].mute = false;
			}
		}
	}

	/// <summary>
	/// BGM 끄기
	/// </summary>
	public static void StopBGMSound()
	{
		for (int i = 0; i < m_aBGM.Count; ++i)
		{
			if (m_aBGM[i] == null) continue;

			if (m_aBGM[i].isPlaying)
			{
				m_aBGM[i].Stop();
			}
		}
	}

	/// <summary>
	/// Effect 끄기
	/// </summary>
	public static void StopEffectSound()
	{
		for (int i = 0; i < m_aEffect.Count; ++i)
		{
			if (m_aEffect[i] == null) continue;

			if (m_aEffect[i].isPlaying)
			{
				m_aEffect[i].Stop();
			}
		}
	}

	/// <summary>
	/// BGM Play
	/// fVolumeScale : bgm 소리 스케일 효과, 1마다 100% m_fVolumeBGM를 계산 
	/// </summary>
	public static void PlayBGM(string code, float fVolumeScale = 1, eLoadType type = eLoadType.AssetBundle)
	{
		if (m_strCurrBGM == code) return;

		m_strCurrBGM = code;

		AudioSource FindAudio = null;
		// A source that is still fading counts as playing until FadeOut stops it, so quick track
		// changes add new sources instead of reusing one.
		for (int i = 0; i < m_aBGM.Count; i++)
		{
			if (!m_aBGM[i].isPlaying)
			{
				FindAudio = m_aBGM[i];
				break;
			}
		}

		if (FindAudio == null)
		{
			FindAudio = Main.Instance.gameObject.AddComponent<AudioSource>();
			m_aBGM.Add(FindAudio);
		}

		FindAudio.clip = LoadAudioClip("Sound_BGM", code, type);
		FindAudio.loop = true;;
		// For example, a base level of 0.5 with a scale of 1.2 gives 0.6.
		FindAudio.volume = m_fVolumeBGM * fVolumeScale;
		FindAudio.Play();

		// Runs after Play, so only the new source is skipped and every other playing BGM source
		// fades out.
		for (int i = 0; i < m_aBGM.Count; ++i)
		{
			if (m_aBGM[i] == FindAudio || !m_aBGM[i].isPlaying) continue;
			Main.Instance.StartCoroutine(FadeOut(m_aBGM[i], 2.0f));
		}
	}

	public static void PlayUIEffectSound(string code, float fDelay = 0, float fPitch = 1, float fVolume = -1, eLoadType type = eLoadType.AssetBundle)
	{
		// Null and "-1" both mean that no sound is wanted.
		if (code == null || code == "-1") return;
		PlayEffectSound("Sound_UI", code, fDelay, fPitch, fVolume, type);
	}

	public static void PlayGameEffectSound(string code, float fDelay = 0, float fPitch = 1, float fVolume = -1, eLoadType type = eLoadType.AssetBundle)
	{
        if (code == null || code == "-1") return;
        PlayEffectSound("Sound_Effect", code, fDelay, fPitch, fVolume, type);
    }

	/// <summary>
	/// Effect Sounds Play
	/// </summary>
	private static void PlayEffectSound(string BundleName, string code, float fDelay = 0, float fPitch = 1, float fVolume = -1, eLoadType type = eLoadType.AssetBundle)
	{

		AudioClip Clip = LoadAudioClip(BundleName, code, type);
		if (Clip == null) return;

		try
		{
			AudioSource FindAudio = null;
			for (int i = 0; i < m_aEffect.Count; i++)
			{
				if (!m_aEffect[i].isPlaying)
				{
					FindAudio = m_aEffect[i];
					break;
				}
			}

			if (FindAudio == null)
			{
				FindAudio = Main.Instance.gameObject.AddComponent<AudioSource>();
				m_aEffect.Add(FindAudio);
			}

			FindAudio.clip = Clip;
			FindAudio.loop = false;

			// Any volume other than -1, including 0, is used exactly as given and is not scaled by
			// the stored effect level.
			if (fVolume != -1) FindAudio.volume = fVolume;
			else FindAudio.volume = m_fVolumeEffect;

			FindAudio.pitch = fPitch;

			if (fDelay > 0) FindAudio.PlayDelayed(fDelay);
			else FindAudio.Play();
		}
		catch (System.Exception e) 
		{
			CpDebug.Log( "PlayEffectSound" + e.Message );
		}
	}

	/// <summary>
	/// File Load
	/// </summary>
	public static AudioClip LoadAudioClip(string BundleName, string code, eLoadType type = eLoadType.AssetBundle)
	{
		AudioClip SoundData = null;
		// Only successful loads are cached, so a missing clip is requested from ResourceMgr again
		// on every call.
		if (!m_mapData.TryGetValue(code, out SoundData))
		{
			SoundData = ResourceMgr.Load(BundleName, code, type) as AudioClip;
			if (SoundData == null)
			{
				if(code != "-1") CpDebug.Log("오디오 파일 오류" + code);
				return null;
			}
			else
			{
				m_mapData.Add(code, SoundData);
			}
		}

		return SoundData;
	}

	/// <summary>
	/// The volume drops each frame by the starting volume times the frame time over FadeTime, which
	/// gives a linear fade; 0.5 over 2 seconds falls by 0.25 per second. A source that starts at
	/// zero volume stops at once.
	/// </summary>
	public static IEnumerator FadeOut(AudioSource audioSource, float FadeTime) 
	{
		float fVolume = audioSource.volume;

		while (audioSource.volume > 0) 
		{
			audioSource.volume -= fVolume * Time.deltaTime / FadeTime;
			yield return null;
		}

		audioSource.Stop();
	}
}
