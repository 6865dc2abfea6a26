/// <summary>
/// Popup with the first-time guide.
/// </summary>
public class GuidePop : PanelView
{
	public static GuidePop Instance { get { return current as GuidePop; } }
}
