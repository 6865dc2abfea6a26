/// <summary>
/// Shown when the level's time is up: RestartButton retries, MenuButton goes to the title.
/// </summary>
public class OutOfTimePopup : PanelView
{
	public static OutOfTimePopup Instance { get { return current as OutOfTimePopup; } }
}
