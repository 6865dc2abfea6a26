/// <summary>
/// Records the current world, pack and level numbers as plain integer fields.
/// </summary>
public class CurrentLevelProperties
{
	public int currentWorld;

	public int currentPack;

	public int currentLevel;
}
