/*
 * Writes SavedProperties as XML into the persistent data folder and reads SavedProperties or
 * SavedPacks back from a file named after the type, such as SavedProperties.xml. Both Load methods
 * go through Read. Read raises onLoadingDone with success, noSave or unreadable, then returns the
 * object or null, so listeners must be attached before a load.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads and writes the save as XML files under Application.persistentDataPath, one file a type.
/// </summary>
public class SaveManager : ISave<SavedProperties>, ISave<SavedPacks>
{
	public event LoadingDone onLoadingDone;

	public SavedProperties Load()
	{
		return Read<SavedProperties>();
	}

	/// <summary>
	/// This is an explicit implementation, reached only through an ISave&lt;SavedPacks&gt;
	/// reference, because the public Load already returns SavedProperties.
	/// </summary>
	SavedPacks ISave<SavedPacks>.Load()
	{
		return Read<SavedPacks>();
	}

	public void Save(SavedProperties savedProperties)
	{
		// The folder may not exist on a first save, and File.Create needs it to exist.
		Directory.CreateDirectory(Application.persistentDataPath);
		using (FileStream file = File.Create(PathOf(typeof(SavedProperties))))
		{
			new XmlSerializer(typeof(SavedProperties)).Serialize(file, savedProperties);
		}
	}

	private T Read<T>() where T : class
	{
		T loaded = null;
		LoadMessages message = LoadMessages.success;
		if (!File.Exists(PathOf(typeof(T))))
		{
			message = LoadMessages.noSave;
		}
		else
		{
			try
			{
				using (FileStream file = File.OpenRead(PathOf(typeof(T))))
				{
					loaded = (T)new XmlSerializer(typeof(T)).Deserialize(file);
				}
			}
			catch (InvalidOperationException)
			{
				// XmlSerializer wraps bad XML in InvalidOperationException, so a damaged file
				// gives null and unreadable instead of an exception.
				message = LoadMessages.unreadable;
			}
		}
		if (onLoadingDone != null)
		{
			onLoadingDone(message);
		}
		return loaded;
	}

	private static string PathOf(Type type)
	{
		return Path.Combine(Application.persistentDataPath, type.Name + ".xml");
	}
}

/// <summary>
/// The player's saved choices and progress; a new one holds the first-launch defaults.
/// </summary>
public class SavedProperties
{
	public List<LevelEndInfo> levelEndInfos = new List<LevelEndInfo>();
	public bool showAds = true;
	public float fxVolume = 1f;
	public float musicVolume = 1f;
	public int language = -1;
	public int quality = -1;
	public bool showCinematic = true;
	public bool showFireTutorial = true;
	public bool showChopperTutorial = true;
	public int totalCoins = 0;
}

public class SavedPacks
{
}

public class LevelEndInfo
{
}
