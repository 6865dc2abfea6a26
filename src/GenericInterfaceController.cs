using UnityEngine;

/// <summary>
/// Opens popups for its view.
/// </summary>
public class GenericInterfaceController : MonoBehaviour
{
	/// <summary>Instantiates the named prefab one step nearer the camera than the caller.</summary>
	public void LoadPopup(string popupName, GameObject caller)
	{
		GameObject popup = (GameObject)Object.Instantiate(Resources.Load(popupName));
		popup.transform.position = caller.transform.position - Vector3.forward;
		popup.GetComponent<GenericInterfaceView>().caller = caller;
	}
}
