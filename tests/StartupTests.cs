/*
 * Checks the boot path: first-launch language and quality detection, saved settings being kept,
 * the save read again on a second launch, defaults for an unreadable save, muted volumes, the
 * cloud load falling back to the local file, and the interface report without the title screen.
 * Save files are written with SaveManager before Title or Boot so that the launch reads them.
 */
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class StartupTests : GameTest
{
	[Fact]
	public void FirstLaunchDetectsLanguageAndQualityAndOpensTheTitleScreen()
	{
		Title();
		Assert.Equal(PanelType.TitleScreen, GameManager.curPanel);
		Assert.True(GameObject.Find("TitleScreenInterface(Clone)"));
		Assert.Equal(1, QualitySettings.GetQualityLevel());
		Assert.Contains("GA event: LanguageDetected:EN", log.ToString());
		Assert.Contains("Android activity: sendUmengEvent(1", log.ToString());
	}

	/// <summary>
	/// A saved 0 or 1 is kept, while -1, the SavedProperties default, counts as unset and is
	/// detected: Chinese gives language 1, and 256 of graphics memory gives quality 0.
	/// </summary>
	[Theory]
	[InlineData(0, -1, 0, 0)]
	[InlineData(-1, 1, 1, 1)]
	public void SavedLanguageAndQualityAreKeptWhileUnsetOnesAreDetected(int language, int quality, int expectedLanguage, int expectedQuality)
	{
		Application.systemLanguage = SystemLanguage.Chinese;
		SystemInfo.graphicsMemorySize = 256;
		new SaveManager().Save(new SavedProperties { language = language, quality = quality });
		Title();
		Assert.Equal(expectedLanguage, GameManager.Instance.GetGameStatus().savedProperties.language);
		Assert.Equal(expectedQuality, QualitySettings.GetQualityLevel());
	}

	[Fact]
	public void ASecondLaunchReadsTheSaveAndSendsNoFirstLaunchEvent()
	{
		Title();
		GameManager.Instance.GetGameStatus().savedProperties.totalCoins = 7;
		// Relaunch keeps the save folder, so the 7 coins set before it must come back, and the
		// first-launch event must appear only once in the combined log.
		Relaunch();
		Title();
		Assert.Single(Regex.Matches(log.ToString(), "sendUmengEvent"));
		Assert.Contains("load event received-> success", log.ToString());
		Assert.Equal(7, GameManager.Instance.GetGameStatus().GetTotalCoins());
	}

	[Fact]
	public void AnUnreadableSaveGivesDefaults()
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		// Text that is not XML makes Read report unreadable and return null, so defaults such as
		// fxVolume 1 and showAds true are expected.
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "SavedProperties.xml"), "not a save");
		Title();
		Assert.Contains("load event received-> unreadable", log.ToString());
		Assert.Equal(1f, GameManager.Instance.GetGameStatus().savedProperties.fxVolume);
		Assert.True(GameManager.Instance.GetGameStatus().savedProperties.showAds);
	}

	[Fact]
	public void MuteSoundStartsBothVolumesAtZero()
	{
		Boot().muteSound = true;
		Play("wait 1");
		AudioSource[] sources = CameraManagerGlobal.guiCamera.GetComponentsInChildren<AudioSource>();
		// InitializeSoundManager adds two sources to the listener: one for effects and one for
		// music.
		Assert.Equal(2, sources.Length);
		Assert.All(sources, s => Assert.Equal(0f, s.volume));
	}

	[Fact]
	public void CloudSaveFallsBackToTheLocalSave()
	{
		new SaveManager().Save(new SavedProperties { totalCoins = 5 });
		// CloudSaveManager.Load reports noConnection at once, and the game must then load the
		// local file with its 5 coins.
		Boot().cloudSave = true;
		Play("wait 1");
		Assert.Contains("cloud load event received-> noConnection", log.ToString());
		Assert.Equal(5, GameManager.Instance.GetGameStatus().GetTotalCoins());
		Assert.Equal(PanelType.TitleScreen, GameManager.curPanel);
	}

	[Fact]
	public void WithoutTheTitleScreenTheInterfaceIsReportedLoadedAfterOneSecond()
	{
		Boot().showTitleScreen = false;
		Play("wait 0.1");
		int reports = 0;
		GameManager.Instance.GetAssetLoader().onInterfaceWasLoaded += name => reports++;
		// The report must come between 0.9 s and 1.2 s after boot: none after 0.1 s plus 0.8 s,
		// and one after 0.3 s more.
		Play("wait 0.8");
		Assert.Equal(0, reports);
		Play("wait 0.3");
		Assert.Equal(1, reports);
		Assert.False(GameObject.Find("TitleScreenInterface(Clone)"));
	}
}
