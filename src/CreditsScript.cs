/// <summary>
/// The credits page: OK or back closes it.
/// </summary>
public class CreditsScript : PanelView
{
	public static CreditsScript Instance { get { return current as CreditsScript; } }

	public void JoyHandOK()
	{
		Close();
	}
}
