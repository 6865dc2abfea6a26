// The example program plays Unity's part: it builds the boot scene, registers the TitleScreen and
// Level scenes and the prefabs (only the objects, names, tags and inspector values that the scripts
// look up), then runs frames and feeds the input commands read from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Program
{
	/// <summary>
	/// Register runs before Boot so the scene loaders and prefabs are known to Host before any boot
	/// object exists or any frame runs.
	/// </summary>
	public static void Main()
	{
		Scenes.Register();
		Scenes.Boot();
		string line;
		// Reading stops at the end of input or once Host reports that the game exited, and
		// Host.Quit runs in both cases.
		while (!Host.exited && (line = Console.ReadLine()) != null)
		{
			Play(line);
		}
		Host.Quit();
	}

	/// <summary>
	/// One command: KEYCODE (pressed one frame; KEYCODE*N held N frames), Axis=VALUE[*N],
	/// tap NAME[*N] (pointer down on the object, then up), hit TAG, wait SECONDS or show.
	/// Every press is followed by one frame with nothing held.
	/// </summary>
	public static void Play(string line)
	{
		// Splitting into at most two parts keeps everything after the first space as the argument.
		// A blank line leaves words[0] empty, so it falls through to the end and runs two idle
		// frames.
		string[] words = line.Trim().Split(' ', 2);
		string argument = words.Length > 1 ? words[1] : "";
		if (words[0] == "wait")
		{
			// Seconds become frames by dividing by the host's frame time and rounding to the
			// nearest; with a frame time of 0.02, "wait 1" runs 50 frames. The invariant culture
			// makes "0.5" parse the same under any locale.
			Frames((int)Math.Round(float.Parse(argument, CultureInfo.InvariantCulture) / Host.frameTime));
			return;
		}
		if (words[0] == "show")
		{
			Show();
			return;
		}
		if (words[0] == "hit")
		{
			// GenericCar disables the collider of an item it collects, so skipping disabled
			// colliders lets a repeated "hit Coin" reach the next coin instead of the one already
			// taken.
			Collider other = Object.FindObjectsOfType<Collider>().FirstOrDefault(c => c.enabled && c.tag == argument);
			GameObject truck = GameObject.Find("Truck");
			if (other && truck)
			{
				// The truck's trigger handler is called directly rather than by moving the truck
				// onto the object. If no matching collider or no Truck exists, the command does
				// nothing and runs no frame.
				truck.SendMessage("OnTriggerEnter", other);
				Frames(1);
			}
			return;
		}
		string input = words[0] == "tap" ? argument : words[0];
		int frames = 1;
		// A trailing "*N" sets how many frames the input is held: "RightArrow*30" gives input
		// "RightArrow" and 30 frames. Text after the star that is not an integer throws.
		if (input.Contains('*'))
		{
			frames = int.Parse(input.Substring(input.IndexOf('*') + 1));
			input = input.Substring(0, input.IndexOf('*'));
		}
		if (words[0] == "tap")
		{
			// Only objects with a BoxCollider count as buttons. Several panels each have a
			// BackButton, so the last match returned is the one taken.
			GameObject button = Object.FindObjectsOfType<BoxCollider>().Select(c => c.gameObject).LastOrDefault(g => g.name == input);
			if (!button)
			{
				Console.WriteLine("No button " + input);
				return;
			}
			// The pointer is set to the button's world position and marked held for the frames
			// that follow.
			Input.mousePosition = button.transform.position;
			Host.pointer = true;
		}
		else if (input.Contains('='))
		{
			// Axis=VALUE sets one axis: "Horizontal=-1*10" holds Horizontal at -1 for 10 frames.
			Host.axes[input.Split('=')[0]] = float.Parse(input.Split('=')[1], CultureInfo.InvariantCulture);
		}
		else if (input != "")
		{
			// The key name must match a KeyCode member exactly, case included, or Enum.Parse
			// throws.
			Host.keys.Add((KeyCode)Enum.Parse(typeof(KeyCode), input));
		}
		Frames(frames);
		// After the hold, the pointer, keys and axes are all released and one more frame runs.
		// This lets the release be seen, and two identical commands in a row count as two separate
		// presses.
		Host.pointer = false;
		Host.keys.Clear();
		Host.axes.Clear();
		Frames(1);
	}

	private static void Frames(int count)
	{
		// Stops early when the game exits partway through, so the remaining frames of a long wait
		// or hold are skipped.
		for (int i = 0; i < count && !Host.exited; i++)
		{
			Host.Frame();
		}
	}

	/// <summary>Prints the panel and its selected button, every shown text and the truck.</summary>
	private static void Show()
	{
		// An index outside the button list, such as -1, prints "none" rather than throwing.
		int index = GameManager.buttonIndex;
		Console.WriteLine("Panel " + GameManager.curPanel + ", selected " + (index >= 0 && index < GameManager.boxButtonList.Count ? GameManager.boxButtonList[index].name : "none"));
		foreach (TextMesh text in Object.FindObjectsOfType<TextMesh>())
		{
			Console.WriteLine(text.name + ": " + text.text);
		}
		GenericCar car = Object.FindObjectOfType<GenericCar>();
		if (car)
		{
			Console.WriteLine("Truck " + car.form + " at " + car.transform.position + ", speed " + car.speed.ToString("0.0", CultureInfo.InvariantCulture) + ", tilt " + car.tilt.ToString("0", CultureInfo.InvariantCulture));
		}
	}
}

/// <summary>
/// The objects that Unity would load from the game's scenes and prefabs.
/// </summary>
public static class Scenes
{
	/// <summary>The boot scene; returns its GameManager so that its inspector values can be changed before the first frame.</summary>
	public static GameManager Boot()
	{
		GameObject manager = new GameObject("GameManager");
		GameManager gameManager = manager.AddComponent<GameManager>();
		gameManager.showTitleScreen = true;
		gameManager.multilanguage = true;
		gameManager.titleScreenScene = SceneNames.TitleScreen;
		gameManager.menuToLoad = MenuInterfaces.TitleScreenInterface;
		gameManager.joyHandPre = Host.RegisterPrefab(new GameObject("JoyHand"));
		// There is one clip per SoundNames member, named after it, so every sound name has a clip
		// of the same name.
		manager.AddComponent<AllSounds>().clips = Enum.GetNames(typeof(SoundNames)).Select(n => new AudioClip { name = n }).ToArray();
		GameObject guiCamera = new GameObject("GUICamera");
		guiCamera.AddComponent<Camera>();
		guiCamera.AddComponent<CameraManagerGlobal>();
		// The GUI camera stands at z -100, in front of the HUD at -10 and the level at 0. Popups
		// open one unit nearer the camera than their caller, so they stay between the camera and
		// the view they cover.
		guiCamera.transform.position = new Vector3(0, 0, -100);
		return gameManager;
	}

	public static void Register()
	{
		// The title scene adds no objects of its own, while Level builds the truck, the level
		// controller and the road.
		Host.RegisterScene(SceneNames.TitleScreen.ToString(), () => { });
		Host.RegisterScene(SceneNames.Level.ToString(), Level);
		InGameInterface();
		// The title page has seven buttons in one column. Each is named after the popup it opens,
		// which is how GenericInterfaceView.PerformClickActions picks the prefab to load.
		Page<TitleScreenView>(MenuInterfaces.TitleScreenInterface.ToString(), PanelType.TitleScreen, 1, "LevelSelect1_Popup", "Upgrades1_Popup", "Shop_Popup", "Settings1_Popup", "Credits_Popup", "Guide_Popup", "ExitGame_Popup");
		Page<SelectLevelController>("LevelSelect1_Popup", PanelType.LevelSelect1, 3, "LevelSelect2_Popup", "LevelSelect2_Popup", "LevelSelect2_Popup", "BackButton");
		Page<SelectLevelController>("LevelSelect2_Popup", PanelType.LevelSelect2, 3, "LevelSelect3_Popup", "LevelSelect3_Popup", "LevelSelect3_Popup", "BackButton");
		Page<SelectLevelController>("LevelSelect3_Popup", PanelType.LevelSelect3, 3, "LevelButton", "LevelButton", "LevelButton", "BackButton");
		Page<Upgrades1View>("Upgrades1_Popup", PanelType.UpGrade1, 2, "Upgrades2_Popup", "Skin_Popup", "FreeUpgrade_Popup", "FreeSkin_Popup", "BackButton");
		Page<Upgrades2Controller>("Upgrades2_Popup", PanelType.UpGrade2, 2, "Upgrades2Buy_Popup", "Upgrades2Buy_Popup", "Upgrades2Buy_Popup", "Upgrades2Buy_Popup", "BackButton");
		Page<Upgrades2Controller>("Upgrades2Buy_Popup", PanelType.UpGrade2Buy, 2, "BuyButton", "BackButton");
		Page<Upgrades2Controller>("Skin_Popup", PanelType.Skin, 2, "SkinBuy_Popup", "SkinBuy_Popup", "SkinBuy_Popup", "SkinBuy_Popup", "BackButton");
		Page<Upgrades2Controller>("SkinBuy_Popup", PanelType.SkinBuy, 2, "BuyButton", "BackButton");
		Page<ShopController>("Shop_Popup", PanelType.Shop, 3, "ShopItem", "ShopItem", "ShopItem", "BackButton");
		Page<SettingsController>("Settings1_Popup", PanelType.Setting1, 1, "Settings2_Popup", "Info_Popup", "StoryTelling_Popup", "BackButton");
		Page<SettingsController>("Settings2_Popup", PanelType.Setting2, 1, "BackButton");
		Page<CreditsScript>("Credits_Popup", PanelType.Credit, 1, "BackButton");
		Page<GuidePop>("Guide_Popup", PanelType.FirstGuidePop, 1, "BackButton");
		Page<InfoPopUp>("Info_Popup", PanelType.InfoPop, 1, "BackButton");
		Page<StoryTellingPopup>("StoryTelling_Popup", PanelType.StoryTellPopup, 1, "BackButton");
		Page<FreeSkinPopup>("FreeSkin_Popup", PanelType.FreeSkinPop, 1, "BackButton");
		Page<FreeUpgradePopup>("FreeUpgrade_Popup", PanelType.FreeUpGradePop, 1, "BackButton");
		Page<ExitConfirmationPopup>("ExitGame_Popup", PanelType.ExitGamePop, 1, "YesButton", "BackButton");
		Page<InGameMenuPopup>("InGameMenu_Popup", PanelType.GamePausePop, 1, "BackButton", "RestartButton", "MenuButton");
		Page<OutOfTimePopup>("OutOfTime_Popup", PanelType.GameFailPop, 1, "RestartButton", "MenuButton");
		Page<InGameLevelCompletedPopUp>("LevelCompleted_Popup", PanelType.GameSuccessPop, 1, "NextButton", "MenuButton");
		foreach (string tutorial in new[] { "Tutorial_Move", "Tutorial_Fire", "Tutorial_Chopper" })
		{
			Page<TutorialPopup>(tutorial, PanelType.TutorialPop, 1, "BackButton");
		}
	}

	/// <summary>A panel prefab whose buttons lie on a grid of the given columns.</summary>
	private static void Page<T>(string name, PanelType panelType, int columns, params string[] buttons) where T : PanelView, new()
	{
		GameObject page = new GameObject(name);
		T view = page.AddComponent<T>();
		view.panelType = panelType;
		view.columns = columns;
		// Upgrades1View gets its own controller. Every other page gets GenericInterfaceController,
		// which GenericInterfaceView.Start looks up to open popups.
		if (view is Upgrades1View)
		{
			page.AddComponent<Upgrades1Controller>();
		}
		else
		{
			page.AddComponent<GenericInterfaceController>();
		}
		for (int i = 0; i < buttons.Length; i++)
		{
			// Buttons fill the grid row by row, two units apart. With 3 columns, button i = 3
			// lands at x 0, y -2, and i = 4 at x 2, y -2.
			Child(page, buttons[i], i % columns * 2, -(i / columns) * 2).AddComponent<BoxCollider>();
		}
		Host.RegisterPrefab(page);
	}

	private static GameObject Child(GameObject parent, string name, float x, float y)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, 0);
		return child;
	}

	private static GameObject Button(GameObject parent, string name, float x, float y)
	{
		GameObject button = Child(parent, name, x, y);
		button.AddComponent<BoxCollider>();
		return button;
	}

	/// <summary>The HUD prefab, in front of the level.</summary>
	private static void InGameInterface()
	{
		GameObject hud = new GameObject(MenuInterfaces.InGameInterface.ToString());
		hud.transform.position = new Vector3(0, 0, -10);
		hud.AddComponent<InGameInterfaceView>();
		InGameInterfaceController controller = hud.AddComponent<InGameInterfaceController>();
		// Form names are in CarTransforms order, Truck at 0 up to Helicopter at 3, so sprite i
		// belongs to form number i.
		string[] forms = { "Truck", "Gun", "Drill", "Helicopter" };
		controller.buttonSprites = forms.Select(f => new Sprite { name = f }).ToArray();
		controller.lightSprites = forms.Select(f => new Sprite { name = f + "Light" }).ToArray();
		GameObject transformButtons = Child(hud, "TransformButtons", 8, 0);
		// Only Gun, Drill and Helicopter get buttons: slot i holds form i + 1 and takes sprite i +
		// 1, so the Truck sprites have no button.
		for (int i = 0; i < 3; i++)
		{
			GameObject button = Button(transformButtons, forms[i + 1] + "Button", 0, -2 * i);
			button.AddComponent<SpriteRenderer>();
			button.AddComponent<ScaleTransformButton>().enabled = false;
			controller.buttons[i] = button;
			controller.buttonIcons[i] = Child(button, "Icon", 0, 0);
			controller.buttonIcons[i].AddComponent<SpriteRenderer>().sprite = controller.buttonSprites[i + 1];
			controller.lightIcons[i] = Child(button, "Light", 0, 0);
			controller.lightIcons[i].AddComponent<SpriteRenderer>().sprite = controller.lightSprites[i + 1];
		}
		string[] texts = { "HealthText", "CoinsText", "TimeText", "XPText", "LevelNameText" };
		for (int i = 0; i < texts.Length; i++)
		{
			// The texts sit in a row at y 5, from x -8 in steps of 3. GenericCar reads the
			// position of CoinsText as the point that collected items fly to.
			Child(hud, texts[i], -8 + 3 * i, 5).AddComponent<TextMesh>();
		}
		Child(hud, "Health_Bar", -8, 4);
		controller.damageIndicator = Child(hud, "DamageIndicator", 0, 0);
		controller.damageIndicator.SetActive(false);
		controller.SelectItem = Child(hud, "SelectItem", 0, 0).transform;
		controller.leftArrow = Child(hud, "LeftArrow", -6, -4);
		controller.rightArrow = Child(hud, "RightArrow", -4, -4);
		string[] buttons = { "MenuButton", "AccelerationButton", "BrakeButton", "BackButton", "FrontButton", "FireButton" };
		for (int i = 0; i < buttons.Length; i++)
		{
			Button(hud, buttons[i] + "_InGameInterface", -8 + 3 * i, -6);
		}
		controller.fireButtonIcon = GameObject.Find("FireButton_InGameInterface").AddComponent<SpriteRenderer>();
		controller.fireIcon = new Sprite { name = "FireIcon" };
		controller.chopperIcon = new Sprite { name = "ChopperIcon" };
		Host.RegisterPrefab(hud);
	}

	/// <summary>The level: the truck, the level controller and what lies on the road, by tag.</summary>
	private static void Level()
	{
		// LevelController.Start finds this object by the name Truck and adds the car and transform
		// scripts to it.
		new GameObject("Truck").AddComponent<PlayerInputView>();
		new GameObject("LevelController").AddComponent<LevelController>();
		string[] road = { "Coin", "Coin", "Coin", "Artefact", "TimeBonus", "Obstacle", "Gun", "Obstacle", "Helicopter", "Obstacle", "Drill", "Truck", "Finish" };
		for (int i = 0; i < road.Length; i++)
		{
			// The index suffix keeps names unique (Coin0, Coin1, Coin2); the tag alone says what
			// the object is.
			GameObject thing = new GameObject(road[i] + i);
			thing.tag = road[i];
			// Items are 5 units apart starting at x 10, so Finish (index 12) is at x 70. Obstacles
			// lie at y 0 and everything else at y 2.
			thing.transform.position = new Vector3(10 + 5 * i, road[i] == "Obstacle" ? 0 : 2, 0);
			thing.AddComponent<BoxCollider>();
		}
	}
}
