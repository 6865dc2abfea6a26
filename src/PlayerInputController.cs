/// <summary>
/// Passes the player's commands on as pressed, released and clicked events.
/// </summary>
public class PlayerInputController : IPlayerInput
{
	/// <summary>
	/// Each event carries the Keys value given to its matching Trigger method, and nothing is kept
	/// between calls.
	/// </summary>
	public event PlayerCommand onScreenControllPressed;

	public event PlayerCommand onScreenControllReleased;

	public event PlayerCommand onScreenControllClicked;

	/// <summary>
	/// With no subscribers, the null check makes the trigger do nothing, so a key sent before a
	/// listener attaches is dropped without an error.
	/// </summary>
	public void TriggerScreenControllPressedEvent(Keys key)
	{
		if (onScreenControllPressed != null)
		{
			onScreenControllPressed(key);
		}
	}

	public void TriggerScreenControllReleasedEvent(Keys key)
	{
		if (onScreenControllReleased != null)
		{
			onScreenControllReleased(key);
		}
	}

	public void TriggerScreenControllClickedEvent(Keys key)
	{
		if (onScreenControllClicked != null)
		{
			onScreenControllClicked(key);
		}
	}
}
