using UnityEngine;

/// <summary>
/// The upgrade and skin lists and their buy pages: an item on a list opens its buy page, whose
/// BuyButton stores that item as the car's upgrade or skin.
/// </summary>
public class Upgrades2Controller : PanelView
{
	public static Upgrades2Controller Instance { get { return current as Upgrades2Controller; } }

	/// <summary>The index of the item last chosen on a list page.</summary>
	private static int chosenItem;

	public override void PerformClickActions(GameObject button)
	{
		if (button.name == PopupNames.Upgrades2Buy_Popup.ToString() || button.name == PopupNames.SkinBuy_Popup.ToString())
		{
			chosenItem = buttons.IndexOf(button.transform);
		}
		if (IsOwnButton(button, AllButtons.BuyButton))
		{
			CarUpgrade carUpgrade = Singleton<GameManager>.Instance.GetGameStatus().carUpgrade;
			if (panelType == PanelType.UpGrade2Buy)
			{
				carUpgrade.currentUpgrade = chosenItem;
			}
			else
			{
				carUpgrade.currentSkin = chosenItem;
			}
			Debug.Log(panelType + " stored item " + chosenItem);
		}
		base.PerformClickActions(button);
	}

	public void MoveUpgrade1(GameManager.JoyHandType handType)
	{
		Move(handType);
	}

	public void MoveUpgrade1Buy(GameManager.JoyHandType handType)
	{
		Move(handType);
	}

	public void MoveSkin(GameManager.JoyHandType handType)
	{
		Move(handType);
	}

	public void MoveSkinBuy(GameManager.JoyHandType handType)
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

	public void JoyHandOK4(bool back)
	{
		JoyHandOK(back);
	}
}
