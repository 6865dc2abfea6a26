/*
 * Plays the title menu through simulated frames and checks where key presses leave GameManager's
 * current panel, selected button index and saved choices, and what the game logs. Each test starts
 * from Title(), feeds steps to Play, then reads GameManager's static state or the captured log.
 */
using UnityEngine;
using Xunit;

public class NavigationTests : GameTest
{
	[Fact]
	public void KeysOpenPagesFromTheTitleAndBackGoesBack()
	{
		Title();
		Play("DownArrow", "DownArrow", "DownArrow", "Return");
		Assert.Equal(PanelType.Setting1, GameManager.curPanel);
		Play("Return");
		Assert.Equal(PanelType.Setting2, GameManager.curPanel);
		Play("Escape", "Escape");
		Assert.Equal(PanelType.TitleScreen, GameManager.curPanel);
		// Escape destroys the popup's clone, and Destroy takes it out of Host.objects, so Find
		// returns null and the implicit bool is false.
		Assert.False(GameObject.Find("Settings1_Popup(Clone)"));
		Assert.Equal(GameManager.boxButtonList[0].position, GameManager.Instance.joyHand.transform.position);
	}

	[Fact]
	public void TheHandStaysInsideTheListAndTheGrid()
	{
		Title();
		Play("UpArrow");
		Assert.Equal(0, GameManager.buttonIndex);
		// Eight presses from index 0 stop at 6, so the last index on this list is 6 and further
		// presses at the end change nothing.
		Play("DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow");
		Assert.Equal(6, GameManager.buttonIndex);
		Play("UpArrow", "UpArrow", "UpArrow", "UpArrow", "UpArrow", "Return");
		Assert.Equal(PanelType.UpGrade1, GameManager.curPanel);
		// Each step is a key and the index expected after it. A repeated move at an edge, such as
		// the second RightArrow or the second DownArrow, keeps the index.
		foreach (string step in new[] { "LeftArrow:0", "RightArrow:1", "RightArrow:1", "DownArrow:3", "DownArrow:3", "LeftArrow:2", "DownArrow:4", "UpArrow:2" })
		{
			Play(step.Split(':')[0]);
			Assert.Equal(int.Parse(step.Split(':')[1]), GameManager.buttonIndex);
		}
	}

	[Fact]
	public void AHeldAxisMovesOnEveryFifthCountedFrameAndNothingMovesWithoutCanClick()
	{
		Title();
		// Nine frames with the axis held give one move, and a tenth frame gives the next.
		Play("Vertical=-1*9");
		Assert.Equal(1, GameManager.buttonIndex);
		Play("Vertical=-1");
		Assert.Equal(2, GameManager.buttonIndex);
		GameManager.canClick = false;
		Play("DownArrow", "Return");
		Assert.Equal(2, GameManager.buttonIndex);
		Assert.Equal(PanelType.TitleScreen, GameManager.curPanel);
	}

	[Fact]
	public void LevelSelectSetsWorldPackAndLevelAndStartsTheLevel()
	{
		PlayerPrefs.SetInt("FirstMoveGuide", 1);
		Title();
		Play("Return", "RightArrow", "RightArrow", "Return", "DownArrow", "Return", "Return", "wait 1");
		CurrentLevelProperties level = GameManager.Instance.GetGameStatus().GetCurrentLevelProperties();
		Assert.Equal(new[] { 2, 1, 0 }, new[] { level.currentWorld, level.currentPack, level.currentLevel });
		Assert.Equal(PanelType.InGame, GameManager.curPanel);
		// The zero-based world 2, pack 1 and level 0 checked above show in the name as
		// Pack2_World3_Level1.
		Assert.Equal("Pack2_World3_Level1", Text("LevelNameText"));
	}

	[Fact]
	public void YesOnTheExitPopupExitsTheGame()
	{
		Title();
		Play("DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "DownArrow", "Return");
		Assert.Equal(PanelType.ExitGamePop, GameManager.curPanel);
		Play("Return");
		Assert.True(Host.exited);
		// The stub AndroidJavaObject both sets Host.exited and prints the call, and the test reads
		// that printed line from the captured log.
		Assert.Contains("Android activity: Exit()", log.ToString());
	}

	[Fact]
	public void ABuyPageStoresTheItemChosenOnItsList()
	{
		Title();
		Play("DownArrow", "Return", "RightArrow", "Return", "DownArrow", "Return");
		Assert.Equal(PanelType.SkinBuy, GameManager.curPanel);
		Play("Return");
		Assert.Equal(2, GameManager.Instance.GetGameStatus().carUpgrade.currentSkin);
		Assert.Equal(0, GameManager.Instance.GetGameStatus().carUpgrade.currentUpgrade);
	}

	[Fact]
	public void AShopPurchaseStaysUnpaid()
	{
		Title();
		Play("DownArrow", "DownArrow", "Return", "Return");
		Assert.Equal(PanelType.Shop, GameManager.curPanel);
		Assert.Contains("item0 not bought", log.ToString());
	}
}
