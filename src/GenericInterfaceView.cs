using System;
using UnityEngine;

/// <summary>
/// Base of every interface view: once enabled, taps on its buttons reach PerformClickActions. A view
/// that the loader brought in enables when the loader reports the interface loaded; a popup enables
/// itself.
/// </summary>
public class GenericInterfaceView : MonoBehaviour
{
	public GenericInterfaceController correspondingController;

	/// <summary>The view this one was opened over; null for an interface that the loader brought in.</summary>
	public GameObject caller;

	protected bool viewIsEnabled;

	private ILoader assetsLoader;

	public virtual void Start()
	{
		correspondingController = GetComponent<GenericInterfaceController>();
		if (caller)
		{
			EnableGenericInterfaceView();
		}
		else
		{
			assetsLoader = Singleton<GameManager>.Instance.GetAssetLoader();
			assetsLoader.onInterfaceWasLoaded += new InterfaceWasLoaded(InterfaceLoaded);
		}
	}

	public virtual void Update()
	{
	}

	private void InterfaceLoaded(string interfaceName)
	{
		assetsLoader.onInterfaceWasLoaded -= new InterfaceWasLoaded(InterfaceLoaded);
		EnableGenericInterfaceView();
	}

	public virtual void EnableGenericInterfaceView()
	{
		if (!viewIsEnabled)
		{
			viewIsEnabled = true;
			Singleton<GameManager>.Instance.GetInputManager().onButtonDown += new ButtonDown(PerformClickActions);
		}
	}

	public virtual void DisableGenericInterfaceView()
	{
		if (viewIsEnabled)
		{
			viewIsEnabled = false;
			Singleton<GameManager>.Instance.GetInputManager().onButtonDown -= new ButtonDown(PerformClickActions);
		}
	}

	private void OnDisable()
	{
		if (assetsLoader != null)
		{
			assetsLoader.onInterfaceWasLoaded -= new InterfaceWasLoaded(InterfaceLoaded);
		}
		DisableGenericInterfaceView();
	}

	/// <summary>A button of this view named after a PopupNames value opens that panel over it.</summary>
	public virtual void PerformClickActions(GameObject button)
	{
		if (button.transform.IsChildOf(transform) && Enum.IsDefined(typeof(PopupNames), button.name))
		{
			correspondingController.LoadPopup(button.name, gameObject);
		}
	}
}
