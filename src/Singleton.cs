using UnityEngine;

/// <summary>
/// One shared component of type T. Instance gives the first one made; on first use it makes a
/// game object named after T that lives across scene loads and adds T to it.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T m_Instance = null;

	public static T Instance
	{
		get
		{
			if( m_Instance == null )
			{
				GameObject go = new GameObject( typeof(T).Name );
				DontDestroyOnLoad( go );
				m_Instance = go.AddComponent<T>();
			}
			return m_Instance;
		}
	}
}
