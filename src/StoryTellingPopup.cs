/// <summary>
/// Popup that tells the story.
/// </summary>
public class StoryTellingPopup : PanelView
{
	public static StoryTellingPopup Instance { get { return current as StoryTellingPopup; } }
}
