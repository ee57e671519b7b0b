// Stands in for the Unity engine: Application, Screen, SleepTimeout and Input (no device: the mouse stays up).
namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate = -1;

		// the game's data folder stands for the player's data folder
		public static string dataPath
		{
			get { return DataFiles.Root; }
		}

		public static string loadedLevelName
		{
			get { return ""; }
		}

		public static void Quit()
		{
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1280; }
		}

		public static int height
		{
			get { return 720; }
		}

		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public static class Input
	{
		public static Vector3 mousePosition
		{
			get { return Vector3.zero; }
		}

		public static bool GetMouseButton(int button)
		{
			return false;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return false;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return false;
		}
	}
}
