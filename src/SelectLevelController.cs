using UnityEngine;

/// <summary>
/// The three level select pages: the chosen button's index becomes the world, then the pack, then
/// the level, and the last choice starts the level.
/// </summary>
public class SelectLevelController : PanelView
{
	public static SelectLevelController Instance { get { return current as SelectLevelController; } }

	public override void PerformClickActions(GameObject button)
	{
		int index = buttons.IndexOf(button.transform);
		if (index >= 0 && button.name != AllButtons.BackButton.ToString())
		{
			CurrentLevelProperties level = Singleton<GameManager>.Instance.GetGameStatus().GetCurrentLevelProperties();
			if (panelType == PanelType.LevelSelect1)
			{
				level.currentWorld = index;
			}
			else if (panelType == PanelType.LevelSelect2)
			{
				level.currentPack = index;
			}
			else
			{
				level.currentLevel = index;
				LoadScene(SceneNames.Level, MenuInterfaces.InGameInterface);
			}
		}
		base.PerformClickActions(button);
	}

	public void MoveLevel1(GameManager.JoyHandType handType)
	{
		Move(handType);
	}

	public void JoyHandOK1(bool back)
	{
		JoyHandOK(back);
	}

	public void JoyHandOK2(bool back)
	{
		JoyHandOK(back);
	}

	public void JoyHandOK3(bool back)
	{
		JoyHandOK(back);
	}
}
