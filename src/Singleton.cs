using UnityEngine;

/// <summary>
/// Base of the game's managers. Instance gives the live T in the scene; when the scene holds
/// none, a new GameObject named after T is made to carry it. A destroyed instance compares equal
/// to null, so it is forgotten and looked up again.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType<T>();
				if (instance == null)
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			return instance;
		}
	}
}
