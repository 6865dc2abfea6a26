/// <summary>
/// Moves the hand on the upgrades page that it sits on.
/// </summary>
public class Upgrades1Controller : GenericInterfaceController
{
	public void MoveUpgrade(GameManager.JoyHandType handType)
	{
		GetComponent<Upgrades1View>().Move(handType);
	}
}
