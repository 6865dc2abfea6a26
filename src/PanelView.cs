using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// A menu page or popup that the remote or gamepad drives: its collider buttons, in order, are the
/// selection hand's stops on a grid of the given columns. Closing it gives the hand back to the
/// panel it was opened over, or to the HUD.
/// </summary>
public class PanelView : GenericInterfaceView
{
	public PanelType panelType;

	public int columns = 1;

	/// <summary>The panel that holds the hand; each panel class's Instance.</summary>
	public static PanelView current;

	protected List<Transform> buttons;

	public override void Start()
	{
		base.Start();
		TakeHand();
	}

	/// <summary>Makes this the current panel, with the hand on its first button.</summary>
	public void TakeHand()
	{
		current = this;
		GameManager.curPanel = panelType;
		buttons = GetComponentsInChildren<BoxCollider>().Select(b => b.transform).ToList();
		GameManager.boxButtonList.Clear();
		GameManager.boxButtonList.AddRange(buttons);
		GameManager.buttonIndex = 0;
		GameManager.canClick = true;
		GameManager gameManager = Singleton<GameManager>.Instance;
		if (!gameManager.joyHand)
		{
			gameManager.joyHand = Object.Instantiate(gameManager.joyHandPre);
		}
		UpdateHandPosition();
	}

	public void UpdateHandPosition()
	{
		GameObject joyHand = Singleton<GameManager>.Instance.joyHand;
		joyHand.SetActive(true);
		if (GameManager.buttonIndex >= 0 && GameManager.buttonIndex < GameManager.boxButtonList.Count)
		{
			joyHand.transform.position = GameManager.boxButtonList[GameManager.buttonIndex].position;
		}
	}

	/// <summary>Left and right step by one within the row, up and down by a row, inside the list.</summary>
	public void Move(GameManager.JoyHandType handType)
	{
		int index = GameManager.buttonIndex;
		if (handType == GameManager.JoyHandType.JoyHand_Left && index % columns > 0)
		{
			index--;
		}
		if (handType == GameManager.JoyHandType.JoyHand_Right && index % columns < columns - 1)
		{
			index++;
		}
		if (handType == GameManager.JoyHandType.JoyHand_Up)
		{
			index -= columns;
		}
		if (handType == GameManager.JoyHandType.JoyHand_Down)
		{
			index += columns;
		}
		if (index >= 0 && index < buttons.Count)
		{
			GameManager.buttonIndex = index;
		}
	}

	/// <summary>Back closes the panel; OK presses the selected button.</summary>
	public void JoyHandOK(bool back)
	{
		if (back)
		{
			Close();
		}
		else if (GameManager.buttonIndex < buttons.Count)
		{
			PerformClickActions(buttons[GameManager.buttonIndex].gameObject);
		}
	}

	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		if (IsOwnButton(button, AllButtons.BackButton))
		{
			Close();
		}
		if (IsOwnButton(button, AllButtons.RestartButton))
		{
			LoadScene(SceneNames.Level, MenuInterfaces.InGameInterface);
		}
		if (IsOwnButton(button, AllButtons.MenuButton))
		{
			LoadScene(SceneNames.TitleScreen, MenuInterfaces.TitleScreenInterface);
		}
	}

	/// <summary>True for this panel's own button of that name, not one of a panel beneath.</summary>
	protected bool IsOwnButton(GameObject button, AllButtons buttonName)
	{
		return button.transform.IsChildOf(transform) && button.name == buttonName.ToString();
	}

	/// <summary>Over the HUD, closing also lets the level's time run again.</summary>
	public virtual void Close()
	{
		Destroy(gameObject);
		if (!caller)
		{
			return;
		}
		PanelView below = caller.GetComponent<PanelView>();
		if (below)
		{
			below.TakeHand();
		}
		else
		{
			Time.timeScale = 1f;
			InGameInterfaceView.Instance.StartCoroutine(InGameInterfaceView.Instance.InitBoxButtonList());
		}
	}

	protected void LoadScene(SceneNames scene, MenuInterfaces menuInterface)
	{
		Time.timeScale = 1f;
		GameManager.canClick = false;
		Singleton<GameManager>.Instance.GetAssetLoader().LoadNewScene(scene.ToString(), true, LoadingDirection.Default);
		Singleton<GameManager>.Instance.SetInterfaceToLoad(menuInterface);
	}
}
