using UnityEngine;

/// <summary>The scene's one instance of T: found in the scene, or made on a new object when there is none.</summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T s_Instance;

	public static T Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = (T)FindObjectOfType(typeof(T));
				if (s_Instance == null)
				{
					s_Instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return s_Instance;
		}
	}
}
