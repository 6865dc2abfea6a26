/// <summary>
/// Popup offering a free skin.
/// </summary>
public class FreeSkinPopup : PanelView
{
	public static FreeSkinPopup Instance { get { return current as FreeSkinPopup; } }
}
