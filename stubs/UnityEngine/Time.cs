// Stands in for the Unity engine: Time, advanced by a fixed step each frame of Engine.Frame.
namespace UnityEngine
{
	public static class Time
	{
		static float s_fTime;
		static float s_fDeltaTime;
		static float s_fRealtime;
		static int s_nFrameCount;

		public static float timeScale = 1f;

		public static float time
		{
			get { return s_fTime; }
		}

		public static float deltaTime
		{
			get { return s_fDeltaTime; }
		}

		public static float realtimeSinceStartup
		{
			get { return s_fRealtime; }
		}

		public static int frameCount
		{
			get { return s_nFrameCount; }
		}

		internal static void Advance(float step)
		{
			s_nFrameCount++;
			s_fDeltaTime = step * timeScale;
			s_fTime += s_fDeltaTime;
			s_fRealtime += step;
		}
	}
}
