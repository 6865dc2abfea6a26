/// <summary>
/// Popup with game information.
/// </summary>
public class InfoPopUp : PanelView
{
	public static InfoPopUp Instance { get { return current as InfoPopUp; } }
}
