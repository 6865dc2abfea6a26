/// <summary>
/// A tutorial shown over the stopped level; closing it lets time run and the pause keys work again.
/// </summary>
public class TutorialPopup : PanelView
{
	public static TutorialPopup Instance { get { return current as TutorialPopup; } }

	public override void Close()
	{
		GameManager.canParse = true;
		base.Close();
	}
}
