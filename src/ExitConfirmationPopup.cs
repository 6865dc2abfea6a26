using UnityEngine;

/// <summary>
/// Asks before leaving: YesButton exits the game, back closes the popup.
/// </summary>
public class ExitConfirmationPopup : PanelView
{
	public static ExitConfirmationPopup Instance { get { return current as ExitConfirmationPopup; } }

	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		if (IsOwnButton(button, AllButtons.YesButton))
		{
			Singleton<GameManager>.Instance.ExitGame();
		}
	}
}
