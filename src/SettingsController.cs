/// <summary>
/// The two settings pages.
/// </summary>
public class SettingsController : PanelView
{
	public static SettingsController Instance { get { return current as SettingsController; } }

	/// <summary>
	/// Each settings page calls its own entry, but both Move and both OK entries forward unchanged
	/// to the shared PanelView logic.
	/// </summary>
	public void MoveSetting1(GameManager.JoyHandType handType)
	{
		Move(handType);
	}

	public void MoveSetting2(GameManager.JoyHandType handType)
	{
		Move(handType);
	}

	public void JoyHandOK1(bool back)
	{
		JoyHandOK(back);
	}

	public void JoyHandOK2(bool back)
	{
		JoyHandOK(back);
	}
}
