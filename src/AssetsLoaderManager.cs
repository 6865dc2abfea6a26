using System.Collections;
using UnityEngine;

/// <summary>
/// Loads a scene, then the interface prefab that GameManager names, and tells when it is up.
/// </summary>
public class AssetsLoaderManager : MonoBehaviour, ILoader
{
	public event InterfaceWasLoaded onInterfaceWasLoaded;

	public void LoadNewScene(string sceneName, bool loadInterface, LoadingDirection direction)
	{
		StartCoroutine(LoadScene(sceneName, loadInterface));
	}

	/// <summary>
	/// The interface name is read after the first yield, because GameManager sets it only after
	/// LoadNewScene returns.
	/// </summary>
	private IEnumerator LoadScene(string sceneName, bool loadInterface)
	{
		Application.LoadLevel(sceneName);
		yield return null;
		if (loadInterface)
		{
			string interfaceName = Singleton<GameManager>.Instance.GetInterfaceToLoad().ToString();
			Object.Instantiate(Resources.Load(interfaceName));
			// One frame for the interface's Start methods to run.
			yield return null;
			TriggerInterfaceWasLoadedEvent(interfaceName);
		}
	}

	public void TriggerInterfaceWasLoadedEvent(string interfaceName)
	{
		if (onInterfaceWasLoaded != null)
		{
			onInterfaceWasLoaded(interfaceName);
		}
	}
}
