/*
 * Drives a started level with input scripts and checks the truck's transforms, held and released
 * commands, pickups after the car script is swapped, the next-transform signal and the one-time
 * tutorials. Each test starts from GameTest's reset statics and level 1. Each test checks the HUD,
 * the GenericCar and shared static fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class DrivingTests : GameTest
{
	[Fact]
	public void TappingTheGunButtonTransformsTheTruckAndRenamesTheButtons()
	{
		// This pref is set here but not in TheGunAndChopperTutorialsShowOnce, where the first gun
		// transform opens Tutorial_Fire.
		PlayerPrefs.SetInt("FirstGun", 1);
		StartLevel();
		// At slowMotionScale 0.3, each 0.5 s WaitForSeconds lasts about 1.67 s, so both steps of
		// Transform end after about 3.3 s, inside the 4 s wait.
		Play("tap GunButton", "wait 4");
		InGameInterfaceController hud = Object.FindObjectOfType<InGameInterfaceController>();
		Assert.Equal(new[] { "TruckButton", "DrillButton", "HelicopterButton" }, hud.buttons.Select(b => b.name));
		Assert.Equal(new[] { "Truck", "Drill", "Helicopter" }, hud.buttonIcons.Select(i => i.GetComponent<SpriteRenderer>().sprite.name));
		Assert.Equal("FireIcon", hud.fireButtonIcon.sprite.name);
		Assert.Equal(CarTransforms.Gun, Object.FindObjectOfType<GenericCar>().form);
		// currentTransformTaste is the new form plus one, and Clicked maps the gun to form 1, so
		// the value is 2.
		Assert.Equal(2, PlayerInputView.currentTransformTaste);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void HeldCommandsDriveTheCarAndReleasedOnesStopIt()
	{
		StartLevel();
		Play("tap AccelerationButton_InGameInterface*30");
		GenericCar car = Object.FindObjectOfType<GenericCar>();
		Assert.True(car.speed > 5 && car.transform.position.x > 1);
		Play("LeftArrow*30");
		Assert.Equal(0f, car.speed);
		// Holding the pointer on the HUD back button is expected to tilt the car, and letting go
		// is expected to bring the tilt back to zero.
		Input.mousePosition = GameObject.Find("BackButton_InGameInterface").transform.position;
		Host.pointer = true;
		Play("wait 0.2");
		Assert.True(car.tilt > 0);
		Host.pointer = false;
		Play("wait 0.1");
		Assert.Equal(0f, car.tilt);
	}

	[Fact]
	public void KeyStickAndButtonSendOneReleaseWhenLetGo()
	{
		StartLevel();
		// The input object is a private field of LevelController, so the test reads it by
		// reflection to subscribe to its released event.
		IPlayerInput input = (IPlayerInput)typeof(LevelController).GetField("playerInput", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(LevelController.Instance);
		List<Keys> released = new List<Keys>();
		input.onScreenControllReleased += key => released.Add(key);
		Play("RightArrow*10", "Horizontal=-1*10", "tap BrakeButton_InGameInterface*10");
		// Each input is held for ten frames and gives exactly one release: the right arrow
		// releases up, while the stick at -1 and the brake button both release down.
		Assert.Equal(new[] { Keys.up, Keys.down, Keys.down }, released);
	}

	[Fact]
	public void NumberKeysTransformToEveryFormButTheCurrentOne()
	{
		StartLevel();
		// Alpha1 asks for the truck, the form already in use, so no slow motion may start.
		Play("Alpha1");
		Assert.Equal(1f, Time.timeScale);
		Play("Alpha3", "wait 4");
		Assert.Equal(CarTransforms.Drill, Object.FindObjectOfType<GenericCar>().form);
		Play("Alpha3");
		Assert.Equal(1f, Time.timeScale);
		Play("Alpha1", "wait 4");
		Assert.Equal(CarTransforms.Truck, Object.FindObjectOfType<GenericCar>().form);
		// After a pause with Escape and the entry below the first chosen with DownArrow and
		// Return, the number keys must still transform.
		Play("Alpha3", "wait 4", "Escape", "DownArrow", "Return", "wait 3", "Alpha3", "wait 4");
		Assert.Equal(CarTransforms.Drill, Object.FindObjectOfType<GenericCar>().form);
	}

	[Fact]
	public void PickupsStillCountAfterTheCarScriptIsSwapped()
	{
		StartLevel();
		Play("Alpha3", "wait 4", "hit Coin");
		Assert.Equal(1, LevelController.coinsLocal);
		// The new GenericCar is added before the old one is destroyed, and exactly one car script
		// must remain.
		Assert.Single(Object.FindObjectsOfType<GenericCar>());
	}

	[Fact]
	public void TheNextTransformSignalPulsesOnlyTheMatchingButton()
	{
		StartLevel();
		Play("hit Helicopter");
		InGameInterfaceController hud = Object.FindObjectOfType<InGameInterfaceController>();
		// The Helicopter signal must enable pulsing on the third HUD button only and set the
		// shared icon colour.
		Assert.Equal(new[] { false, false, true }, hud.buttons.Select(b => b.GetComponent<ScaleTransformButton>().enabled));
		Assert.Equal(new Color32(0, 60, 255, 255), PlayerInputView.iconColor);
	}

	[Fact]
	public void TheGunAndChopperTutorialsShowOnce()
	{
		StartLevel();
		Play("tap GunButton", "wait 4");
		Assert.True(GameObject.Find("Tutorial_Fire(Clone)"));
		Play("Return", "wait 2", "tap TruckButton", "wait 4", "tap GunButton", "wait 4");
		Assert.Equal(PanelType.InGame, GameManager.curPanel);
		Play("Alpha4", "wait 4");
		Assert.True(GameObject.Find("Tutorial_Chopper(Clone)"));
		Play("Return", "wait 2", "Alpha1", "wait 4", "Alpha4", "wait 4");
		Assert.Equal(PanelType.InGame, GameManager.curPanel);
		Assert.Equal(CarTransforms.Helicopter, Object.FindObjectOfType<GenericCar>().form);
	}
}
