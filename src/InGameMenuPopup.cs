/// <summary>
/// The pause popup: back resumes, RestartButton restarts the level, MenuButton goes to the title.
/// </summary>
public class InGameMenuPopup : PanelView
{
	public static InGameMenuPopup Instance { get { return current as InGameMenuPopup; } }
}
