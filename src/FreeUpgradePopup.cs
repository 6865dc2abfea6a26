/// <summary>
/// Popup offering a free upgrade.
/// </summary>
public class FreeUpgradePopup : PanelView
{
	public static FreeUpgradePopup Instance { get { return current as FreeUpgradePopup; } }
}
