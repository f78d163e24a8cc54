using UnityEngine;

/// <summary>
/// Base of the scene's managers: Instance finds the one T in the scene and keeps it, so it still
/// answers after T's GameObject is hidden.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
			}
			return _instance;
		}
	}
}
