/*
 * Checks the HUD and the flow inside a level: pickup counters, the time bonus and the out-of-time
 * popup, damage, when pausing is refused, input after resuming, the first-run move tutorial and
 * coins added at the finish. Every test starts level 1 through StartLevel except the tutorial
 * test, which does not set the pref that marks the move tutorial as seen.
 */
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	[Fact]
	public void PickupsShowOnTheHud()
	{
		// The save is written before launch so the HUD starts at 120 coins, and two coins make
		// 122.
		new SaveManager().Save(new SavedProperties { totalCoins = 120 });
		StartLevel();
		Play("hit Coin", "hit Coin", "hit Artefact");
		Assert.Equal("122", Text("CoinsText"));
		Assert.Equal("100", Text("XPText"));
		Assert.Equal("Pack1_World1_Level1", Text("LevelNameText"));
	}

	[Fact]
	public void TheTimeBonusGivesTimeBackAndRunningOutOpensTheFailPopupOnce()
	{
		StartLevel();
		TimeManager time = LevelController.Instance.GetTimeManager();
		float before = time.GetFloatTime();
		Play("hit TimeBonus");
		Assert.True(time.GetFloatTime() > before + 9);
		// UpdateTime computes max(0, time - seconds), so subtracting the current time minus 4
		// leaves exactly 4 seconds on the clock.
		time.UpdateTime(time.GetFloatTime() - 4);
		Play("wait 0.1");
		Assert.Equal(Color.red, GameObject.Find("TimeText").GetComponent<TextMesh>().color);
		// Five seconds outlast the four that remain, and the clamp stops the clock at zero, so it
		// reads 00:00.
		Play("wait 5");
		Assert.Equal("00:00", Text("TimeText"));
		Assert.Equal(PanelType.GameFailPop, GameManager.curPanel);
		// Single checks that running out opened the popup once, not once for each frame spent at
		// zero.
		Assert.Single(Object.FindObjectsOfType<OutOfTimePopup>());
		// Return presses the popup's first button, and the test expects a fresh level with more
		// than 55 seconds.
		Play("Return", "wait 1");
		Assert.Equal(PanelType.InGame, GameManager.curPanel);
		Assert.True(LevelController.Instance.GetTimeManager().GetFloatTime() > 55);
	}

	[Fact]
	public void DamageUpdatesTextBarAndIndicatorAndStopsAtZero()
	{
		StartLevel();
		Play("hit Obstacle");
		Assert.Equal("75", Text("HealthText"));
		// One Obstacle hit takes 25 health here: 75 shows as a bar scaled to 0.75, and five hits
		// reach 0 and stay there.
		Assert.Equal(0.75f, GameObject.Find("Health_Bar").transform.localScale.x, 3);
		Assert.True(GameObject.Find("DamageIndicator"));
		Play("wait 1");
		Assert.False(GameObject.Find("DamageIndicator"));
		Play("hit Obstacle", "hit Obstacle", "hit Obstacle", "hit Obstacle");
		Assert.Equal("0", Text("HealthText"));
		Assert.Equal(0f, GameObject.Find("Health_Bar").transform.localScale.x);
	}

	[Fact]
	public void PauseIsRefusedDuringTheCountdownAndForEscapeWhileCanParseIsOff()
	{
		StartLevel();
		// An object with the countdown's clone name is enough for both pause routes to be refused.
		GameObject countdown = new GameObject("TimeCounter(Clone)");
		Play("Escape", "tap MenuButton_InGameInterface");
		Assert.Equal(PanelType.InGame, GameManager.curPanel);
		Object.Destroy(countdown);
		// With canParse off, only the Escape route is blocked, and the HUD menu button must still
		// pause and stop time.
		GameManager.canParse = false;
		Play("Escape");
		Assert.Equal(PanelType.InGame, GameManager.curPanel);
		Play("tap MenuButton_InGameInterface");
		Assert.Equal(PanelType.GamePausePop, GameManager.curPanel);
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void ResumingGivesTheHudItsInputBack()
	{
		StartLevel();
		Play("Escape", "Return");
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(PanelType.InGame, GameManager.curPanel);
		Play("wait 1.1", "UpArrow");
		// Close starts InitBoxButtonList on the HUD, so after 1.1 s the list is back and UpArrow
		// moves the hand to entry 1 and its position.
		Assert.Equal(1, GameManager.buttonIndex);
		Assert.Equal(GameManager.boxButtonList[1].position, GameManager.Instance.joyHand.transform.position);
	}

	[Fact]
	public void TheMoveTutorialShowsOnTheFirstRunOnly()
	{
		Title();
		Play("Return", "Return", "Return", "Return", "wait 3");
		Assert.Equal(PanelType.TutorialPop, GameManager.curPanel);
		// canParse stays off while the tutorial is open, and TutorialPopup.Close turns it back on.
		Assert.False(GameManager.canParse);
		Play("Return", "wait 1.5");
		Assert.Equal(PanelType.InGame, GameManager.curPanel);
		Assert.True(GameManager.canParse);
		Play("Escape", "DownArrow", "Return", "wait 3");
		Assert.Equal(PanelType.InGame, GameManager.curPanel);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void FinishAddsThePickedUpCoinsToTheTotal()
	{
		StartLevel();
		Play("hit Coin", "hit Coin", "hit Finish");
		// A fresh save has zero coins, so the two coins picked up give a total of 2.
		Assert.Equal(2, GameManager.Instance.GetGameStatus().GetTotalCoins());
		Assert.Equal(PanelType.GameSuccessPop, GameManager.curPanel);
	}
}
