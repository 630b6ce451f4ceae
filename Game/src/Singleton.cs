/*
 * Looks up T lazily, searching again whenever the cached object is missing or destroyed.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (!_instance) _instance = (T) FindObjectOfType(typeof(T));
			return _instance;
		}
	}
}
