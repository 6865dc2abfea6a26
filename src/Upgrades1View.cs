/// <summary>
/// The upgrades page: opens the upgrade and skin lists.
/// </summary>
public class Upgrades1View : PanelView
{
	public static Upgrades1View Instance { get { return current as Upgrades1View; } }
}
