/// <summary>
/// The gamepad's d-pad state for this frame, shared by the scripts that read it.
/// </summary>
public class GameControlller
{
	public static int dpad;

	public static bool isjoystick;

	public static int count;
}
