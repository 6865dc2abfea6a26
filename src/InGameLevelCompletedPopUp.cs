using UnityEngine;

/// <summary>
/// Shown at the level's end: NextButton starts the next level, MenuButton goes to the title.
/// </summary>
public class InGameLevelCompletedPopUp : PanelView
{
	public static InGameLevelCompletedPopUp Instance { get { return current as InGameLevelCompletedPopUp; } }

	public override void PerformClickActions(GameObject button)
	{
		if (IsOwnButton(button, AllButtons.NextButton))
		{
			Singleton<GameManager>.Instance.GetGameStatus().GetCurrentLevelProperties().currentLevel++;
			LoadScene(SceneNames.Level, MenuInterfaces.InGameInterface);
		}
		base.PerformClickActions(button);
	}
}
