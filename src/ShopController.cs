using UnityEngine;

/// <summary>
/// The shop page: each ShopItem asks the billing plug-in to buy it.
/// </summary>
public class ShopController : PanelView
{
	public static ShopController Instance { get { return current as ShopController; } }

	public override void PerformClickActions(GameObject button)
	{
		base.PerformClickActions(button);
		if (IsOwnButton(button, AllButtons.ShopItem))
		{
			string item = "item" + buttons.IndexOf(button.transform);
			Debug.Log(item + (Unibiller.Buy(item) ? " bought" : " not bought"));
		}
	}

	public void MoveShop(GameManager.JoyHandType handType)
	{
		Move(handType);
	}
}
