/*
 * Holds one session's state: the saved properties and packs from LoadGameStatus, plus car upgrade
 * and current level records that exist from construction. LoadGameStatus must run before the
 * getters that read savedProperties.
 */
using System.Collections.Generic;

public class GameStatus
{
	public SavedProperties savedProperties;

	public SavedPacks savedPacks;
    public CarUpgrade carUpgrade = new CarUpgrade();

    public CurrentLevelProperties currentLevelProperties = new CurrentLevelProperties();

    public void LoadGameStatus(SavedProperties _savedProperties, SavedPacks _savedPacks)
    {
        // Null results become fresh defaults.
        savedProperties = ((_savedProperties != null) ? _savedProperties : new SavedProperties());
        savedPacks = ((_savedPacks != null) ? _savedPacks : new SavedPacks());
    }

    public List<LevelEndInfo> GetLevelEndInfos()
	{
		return savedProperties.levelEndInfos;
	}

	public SavedPacks GetSavedPacks()
	{
		return savedPacks;
	}

	public int GetTotalCoins()
	{
		return savedProperties.totalCoins;
	}

	public CurrentLevelProperties GetCurrentLevelProperties()
	{
		return currentLevelProperties;
	}
}
