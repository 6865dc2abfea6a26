using UnityEngine;

/// <summary>
/// A script with one object in the scene: Instance finds it, and finds it again after a scene load.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (!instance)
			{
				instance = Object.FindObjectOfType<T>();
			}
			return instance;
		}
	}
}
