using UnityEngine;

/// <summary>
/// Keeps the GUI camera across scenes and gives it to the scripts that cast from it.
/// </summary>
public class CameraManagerGlobal : MonoBehaviour
{
	public static Camera guiCamera;

	private void Awake()
	{
		guiCamera = GetComponent<Camera>();
		DontDestroyOnLoad(gameObject);
	}
}
