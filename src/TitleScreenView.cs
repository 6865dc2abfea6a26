/// <summary>
/// The title screen: its buttons open the menu pages.
/// </summary>
public class TitleScreenView : PanelView
{
	public static TitleScreenView Instance { get { return current as TitleScreenView; } }
}
