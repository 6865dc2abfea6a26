/*
 * Boots the game as a persistent singleton. Start builds the service objects (save, loader, tween,
 * input, text, sound, and the optional cloud-save and logo managers), then StartGameManager loads
 * saved properties into a GameStatus and uses them to set sound volumes, quality level, language
 * and ad use. Each frame, Update turns keyboard and joystick input into JoyHandType actions and
 * runs a startup step that either loads the title scene or fires an interface event.
 * JoyHandHandler routes those actions to the controller of the panel held in the static curPanel.
 * Other code reaches the services through the Get methods, which return whatever the matching Set
 * last stored.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Start reaches its own instance through GameManager.Instance, and DontDestroyOnLoad keeps the
/// object across scene loads.
/// </summary>
public class GameManager : Singleton<GameManager>
{
	public static bool useCameraMotion = false;

	public static bool useSlowMotion = false;


    public static bool slowEnvironment;


    /// <summary>
    /// JoyHandHandler checks this flag; when it is false, direction moves are dropped, but the hand
    /// refresh and the OK and Back dispatch still run.
    /// </summary>
    public static bool canMove = true;


    /// <summary>
    /// When set, StartGameManager initialises sound with zero effect and music volume instead of
    /// the saved volumes.
    /// </summary>
    public bool muteSound;


    private bool showCinematic;

	/// <summary>
	/// Start copies this into DebugMessages.printToScreen and, when it is true, adds a
	/// DebugMessages component.
	/// </summary>
	public bool onScreenDebug;

	public bool clearData;

	/// <summary>
	/// These inspector switches are copied by Start into useCloudSave, useMultilanguage, useLogo
	/// and useVideo; cloudSave, multilanguage and showLogo also decide which optional managers
	/// Start creates.
	/// </summary>
	public bool cloudSave;

	public bool multilanguage;

	public bool showLogo;

	public bool showVideo;

	/// <summary>
	/// Update uses this to choose between loading titleScreenScene and firing the interface event
	/// from the scene already open.
	/// </summary>
	public bool showTitleScreen;

	/// <summary>
	/// Its enum member name, taken with ToString, is the scene name passed to the loader.
	/// </summary>
	public SceneNames titleScreenScene;

	/// <summary>
	/// ShowDeveloperLogo instantiates this prefab before it starts the logo animation.
	/// </summary>
	public GameObject logo;

	public GameObject videoPublisher;

	/// <summary>
	/// Update stores this with SetInterfaceToLoad when the title scene load begins, so code in the
	/// loaded scene can read it back through GetInterfaceToLoad.
	/// </summary>
	public MenuInterfaces menuToLoad;

	/// <summary>
	/// The Set methods fill these service references and the Get methods return them; most Get
	/// methods only log when a reference is null and still return it, so callers must check the
	/// result themselves.
	/// </summary>
	private SaveManager saveManager;

	private ICloudSave<SavedProperties> cloudSaveManager;

	private IMultilanguage textManager;

	private ILogo logoManager;

	private IVideo videoManager;

	private ILoader assetsLoader;

	private ITweenAnimation tweenAnimationManager;

	private IInput inputManager;

	private ISound soundManager;

	private IMenuController menuController;

    public static bool isComplete = false;

    /// <summary>
    /// This picks a branch in Update's startup step; both branches set the same two flags.
    /// </summary>
    public bool amazon;

	/// <summary>
	/// Only LoadLocalData creates this. StartGameManager, Update, SetCurrentQuality,
	/// SetCurrentLanguage and OnApplicationQuit all read gameStatus.savedProperties, so it must be
	/// set before they run.
	/// </summary>
	private GameStatus gameStatus;

	public static bool isTimeOut;

	internal LoadingDirection defaultDirection = LoadingDirection.TopToBottom;

	private AdvertisementManager advertisementManagerAds;

    /// <summary>
    /// It starts true so the first Update runs the startup step; LogoAnimationIsComplete sets it
    /// true again, which repeats that step on the next frame.
    /// </summary>
    private bool logoClosed = true;

    private bool useCloudSave;

	private bool useMultilanguage;

	internal bool useAds = false;

	private bool useLogo;

	private bool useVideo;

	/// <summary>
	/// This is set only when a load reports success; after a failure the defaults from
	/// LoadGameStatus stay in use.
	/// </summary>
	private bool saveLoaded;

	private bool languageLoaded;

	private bool adClosed;

	/// <summary>
	/// Each time this is set, Update runs its scene step once; the logo step in Update and
	/// VideoIsComplete set it.
	/// </summary>
	private bool videoClosed;

	private MenuInterfaces interfaceToLoad;

    /// <summary>
    /// The getter looks up the component on first use and caches it; Unity's null test also treats
    /// a destroyed component as null, so a later access fetches it again.
    /// </summary>
    public AdvertisementManager AdvertisementManagerAds
	{
		get
		{
			if (advertisementManagerAds == null)
			{
				advertisementManagerAds = gameObject.GetComponent<AdvertisementManager>();
			}
			return advertisementManagerAds;
		}
	}

	private void Start()
	{
		// GetInt returns 0 for a missing key, so this block runs only on the first launch: the key
		// is set to 1 and saved at once, and event 1 goes to the Android activity through
		// sendUmengEvent.
		if (PlayerPrefs.GetInt("FirstGameIn") == 0)
		{
			PlayerPrefs.SetInt("FirstGameIn", 1);
			PlayerPrefs.Save();
			GameManager.Instance.sendUmengEvent(1);
		}
		// The field is static, so it keeps its value across scene loads; Start resets it.
		isComplete = false;
		Debug.Log("gameManager");
		// Forces normal speed so that a time scale changed elsewhere does not carry into startup.
		Time.timeScale = 1f;
		// Keeps this object, and with it every service added as a component, alive across scene
		// loads.
		UnityEngine.Object.DontDestroyOnLoad(gameObject);
		// Keeps the screen from dimming or sleeping while the game runs.
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		DebugMessages.printToScreen = onScreenDebug;
		if (onScreenDebug)
		{
			gameObject.AddComponent<DebugMessages>();
		}
		// Copies the inspector switches into the use flags that StartGameManager checks.
		SetGameManagerProperties(cloudSave, multilanguage, showLogo, showVideo);
		if (cloudSave)
		{
			SetCloudSaveManager(new CloudSaveManager());
		}
		if (multilanguage)
		{
			SetTextManager(new TextManager());
		}
		if (showLogo)
		{
			SetLogoManager(gameObject.AddComponent<LogoManager>());
		}
		// These services are set whatever the switches say; the unconditional SetTextManager
		// replaces any text manager made above, so ReadXML below always has an instance.
		SetSaveManager(new SaveManager());
		SetAssetLoader(gameObject.AddComponent<AssetsLoaderManager>());
		SetTweenAnimation(new TweenManager());
		SetInputManager(gameObject.AddComponent<InputManager>());
		SetTextManager(new TextManager());
		SetSoundManager(gameObject.AddComponent<SoundManager>());
		// The game text is read before StartGameManager picks the language.
		textManager.ReadXML("GameTextXML");
		// StartGameManager must run after every Set call above, because it reads saveManager,
		// soundManager and textManager.
		StartGameManager();
	}

	private void OnEnable()
	{
	}

	/// <summary>
	/// Delegates compare equal by target and method, so removing a newly built delegate detaches
	/// the one added earlier, and removing one that was never attached does nothing.
	/// </summary>
	private void OnDisable()
	{
		if (saveManager != null)
		{
			saveManager.onLoadingDone -= new LoadingDone(LocalLoadingIsDone);
		}
		if (logoManager != null)
		{
			logoManager.onLogoAnimationComplete -= new LogoAnimationComplete(LogoAnimationIsComplete);
		}
	}

	/// <summary>
	/// Only stores flags and creates no services, so the matching Set methods must be called before
	/// StartGameManager.
	/// </summary>
	public void SetGameManagerProperties(bool _useCloudSave, bool _useMultilanguage, bool _useLogo, bool _useVideo)
	{
		useCloudSave = _useCloudSave;
		useMultilanguage = _useMultilanguage;
		useLogo = _useLogo;
		useVideo = _useVideo;
	}

	public void SetSaveManager(SaveManager _saveManager)
	{
		saveManager = _saveManager;
	}

	/// <summary>
	/// Returns the SaveManager that StartGameManager loads from and OnApplicationQuit saves to;
	/// unlike most getters here it writes no log when the reference is null.
	/// </summary>
	public SaveManager GetSaveManager()
	{
		return saveManager;
	}

	public void SetAssetLoader(ILoader _assetLoader)
	{
		assetsLoader = _assetLoader;
	}

	public ILoader GetAssetLoader()
	{
		if (assetsLoader == null)
		{
			Debug.Log(this + "assetsLoader is null");
		}
		else
		{
		}
		return assetsLoader;
	}

	public void SetTweenAnimation(ITweenAnimation _tweenAnimation)
	{
		tweenAnimationManager = _tweenAnimation;
	}

	public ITweenAnimation GetTweenAnimationManager()
	{
		if (tweenAnimationManager == null)
		{
			Debug.Log(this + "tweenAnimationManager is null");
		}
		else
		{
		}
		return tweenAnimationManager;
	}

	public void SetCloudSaveManager(ICloudSave<SavedProperties> _saveManager)
	{
		cloudSaveManager = _saveManager;
	}

	/// <summary>
	/// Unlike the other getters it logs on every call, whether the reference is null or not.
	/// </summary>
	public ICloudSave<SavedProperties> GetCloudSaveManager()
	{
		if (cloudSaveManager == null)
		{
			Debug.Log(this + "cloudSaveManager is null");
		}
		else
		{
			Debug.Log(this + "cloudSaveManager is valid");
		}
		return cloudSaveManager;
	}

	public void SetTextManager(IMultilanguage _textManager)
	{
		textManager = _textManager;
	}

	public IMultilanguage GetTextManager()
	{
		if (textManager == null)
		{
			Debug.Log(this + "textManager is null");
		}
		return textManager;
	}

	public void SetLogoManager(ILogo _logoManager)
	{
		logoManager = _logoManager;
	}

	public ILogo GetLogoManager()
	{
		if (logoManager == null)
		{
		}
		return logoManager;
	}

	public void SetVideoManager(IVideo _videoManager)
	{
		videoManager = _videoManager;
	}

	public IVideo GetVideoManager()
	{
		if (videoManager == null)
		{
			Debug.Log(this + "videoManager is null");
		}
		else
		{
			Debug.Log(this + "logoManager is valid");
		}
		return videoManager;
	}

	public void SetInputManager(IInput _inputManager)
	{
		inputManager = _inputManager;
	}

	public IInput GetInputManager()
	{
		if (inputManager == null)
		{
			Debug.Log(this + "inputManager is null");
		}
		else
		{
		}
		return inputManager;
	}

	public void SetSoundManager(ISound _soundManager)
	{
		soundManager = _soundManager;
	}

	public ISound GetSoundManager()
	{
		if (soundManager == null)
		{
			Debug.Log(this + "soundManager is null");
		}
		else
		{
		}
		return soundManager;
	}

	public void SetMenuManager(IMenuController _menuController)
	{
		menuController = _menuController;
	}

	public IMenuController GetMenuManager()
	{
		if (menuController == null)
		{
			Debug.Log(this + "menuController is null");
		}
		else
		{
		}
		return menuController;
	}

	/// <summary>
	/// LoadLocalData calls this with a fresh GameStatus, so the earlier status object is replaced,
	/// and code holding the old reference keeps the old data.
	/// </summary>
	public void SetGameStatus(GameStatus _gameStatus)
	{
		gameStatus = _gameStatus;
	}

	public GameStatus GetGameStatus()
	{
		if (gameStatus == null)
		{
		}
		return gameStatus;
	}

	/// <summary>
	/// The missing-service checks only log errors and do not stop the method. Later steps need
	/// gameStatus, which is set only by LoadLocalData; the cloud path reaches it when the cloud load
	/// fails.
	/// </summary>
	public void StartGameManager()
	{
		if (saveManager == null)
		{
			Debug.LogError(this + " A valid implementation of ISave has not been set. \nPlease use SetGameManagerProperties to set one");
		}
		if (assetsLoader == null)
		{
			Debug.LogError(this + " A valid implementation of ILoader has not been set. \nPlease use SetGameManagerProperties to set one");
		}
		if (useCloudSave && cloudSaveManager == null)
		{
			Debug.LogError(this + " A valid implementation of IcloudSave has not been set. \nPlease use SetCloudSaveManager(ICloudSave<int> _saveManager) to set one");
		}
		if (useMultilanguage && textManager == null)
		{
			Debug.LogError(this + " A valid implementation of IMultilanguage has not been set. \nPlease use SetTextManager(IMultilanguage _textManager) to set one");
		}
		if (useLogo && logoManager == null)
		{
			Debug.LogError(this + " A valid implementation of ILogo has not been set. \nPlease use SetLogoManager(ILogo _logoManager) to set one");
		}
		DebugMessages.Write("Start game manager");
		if (useCloudSave)
		{
			LoadCloudData();
		}
		else
		{
			LoadLocalData();
		}
		// The saved property turns ads on or off, and Update reads the result in its startup step.
		useAds = gameStatus.savedProperties.showAds;
		if (useAds)
		{
		}
		// Sounds attach to the GUI camera's object and use the AllSounds component on this object;
		// with muteSound set, both volumes are 0.
		if (!muteSound)
		{
			soundManager.InitializeSoundManager(CameraManagerGlobal.guiCamera.gameObject, gameStatus.savedProperties.fxVolume, gameStatus.savedProperties.musicVolume, gameObject.GetComponent<AllSounds>());
		}
		else
		{
			soundManager.InitializeSoundManager(CameraManagerGlobal.guiCamera.gameObject, 0f, 0f, gameObject.GetComponent<AllSounds>());
		}
		// Without multilanguage, the language is marked as loaded at once.
		if (useMultilanguage)
		{
			SetCurrentLanguage();
		}
		else
		{
			languageLoaded = true;
		}
		// Quality is set after loading because SetCurrentQuality reads and writes the saved
		// quality.
		SetCurrentQuality();
		InstantiateGamePlugins();
		// A stored language of -1 means none has been chosen yet, and the device language replaces
		// it; when multilanguage is on, SetCurrentLanguage has already done this, so the test
		// fails here.
		if (gameStatus.savedProperties.language == -1)
		{
			gameStatus.savedProperties.language = (int)LanguageDetection.GetDeviceLanguage();
		}
		// The saved language is applied last, so it replaces the CN language that
		// SetCurrentLanguage set.
		textManager.SetCurrentLanguage((SuportedLanguages)gameStatus.savedProperties.language);
	}

	public void SetInterfaceToLoad(MenuInterfaces _interfaceToLoad)
	{
		interfaceToLoad = _interfaceToLoad;
	}

	public MenuInterfaces GetInterfaceToLoad()
	{
		return interfaceToLoad;
	}

	/// <summary>
	/// Input handling runs every frame; the startup steps below run only on frames where their
	/// flags were set.
	/// </summary>
	private void Update()
	{
        detectPressedKeyOrButton();
		if (logoClosed)
		{
			// Clearing the flag first makes this step run once for each time logoClosed is set.
			logoClosed = false;
			// Every branch marks the ad and the video as closed, so the scene step below runs in
			// the same frame.
			if (useAds)
			{
                if (amazon)
                {
                    adClosed = true;
                    videoClosed = true;
                }
                else
                {
                    Debug.Log("SHOW FULL SCREEN AD");
                    adClosed = true;
                    videoClosed = true;
                }
			}
			else
			{
				adClosed = true;
				videoClosed = true;
			}
		}
		if (videoClosed)
		{
			videoClosed = false;
			if (showTitleScreen)
			{
				// The cinematic flag is copied from the saved properties before the scene change
				// begins.
				showCinematic = gameStatus.savedProperties.showCinematic;
				// The scene is loaded by the enum member's name as text, and the interface to open
				// is stored for that scene to read.
				assetsLoader.LoadNewScene(titleScreenScene.ToString(), true, LoadingDirection.Default);
				SetInterfaceToLoad(menuToLoad);
			}
			else
			{
				Debug.Log("NOT FIRST SCENE");
				// Invoke finds the method by its name string, so renaming StartFromAnotherScene
				// breaks this call without a compile error; the call runs one second later.
				Invoke("StartFromAnotherScene", 1f);
			}
		}
	}

	private void OnUserLoggedIn()
	{
	}

	/// <summary>
	/// Fires the loader's interface-loaded event without loading a scene, passing null, so its
	/// listeners must accept a null argument.
	/// </summary>
	private void StartFromAnotherScene()
	{
		assetsLoader.TriggerInterfaceWasLoadedEvent(null);
	}

	/// <summary>
	/// Chains the startup media: when the video completes, EndPublisherVideo shows the developer
	/// logo, and the logo's completion sets logoClosed for Update.
	/// </summary>
	private void ShowPublisherVideo()
	{
		videoManager.onVideoComplete += new VideoComplete(EndPublisherVideo);
		videoManager.ShowVideo();
	}

	private void EndPublisherVideo()
	{
		ShowDeveloperLogo();
	}

	/// <summary>
	/// Spawns the logo prefab and attaches the completion handler before the animation starts, so
	/// the completion event cannot fire before a listener exists.
	/// </summary>
	private void ShowDeveloperLogo()
	{
		UnityEngine.Object.Instantiate(logo);
		logoManager.onLogoAnimationComplete += new LogoAnimationComplete(LogoAnimationIsComplete);
		logoManager.ShowLogo();
	}

	/// <summary>
	/// Calls Unibiller.Initialise with a null argument while StartGameManager runs.
	/// </summary>
	private void InstantiateGamePlugins()
	{
		DebugMessages.Write("Instantiate game plugins");
		Unibiller.Initialise(null);
	}

	/// <summary>
	/// When the saved value is -1 this fills in the device language and passes its name to
	/// GA.API.Design.NewEvent; it then sets CN on the text manager, which StartGameManager later
	/// replaces with the saved language.
	/// </summary>
	private void SetCurrentLanguage()
	{
		if (gameStatus.savedProperties.language == -1)
		{
			gameStatus.savedProperties.language = (int)LanguageDetection.GetDeviceLanguage();
			GA.API.Design.NewEvent("LanguageDetected:" + (SuportedLanguages)gameStatus.savedProperties.language);
		}
		textManager.SetCurrentLanguage(SuportedLanguages.CN);
	}

	/// <summary>
	/// A saved quality of -1 means it has not been detected yet: DeviceChecking.GPUCapability picks
	/// 1 when true and 0 when false, the choice is sent as an event, and the value is stored in the
	/// saved properties so a later launch skips detection. Example: -1 with a capable GPU gives 1,
	/// so SetQualityLevel(1, true) runs, where true also applies the costly settings changes.
	/// </summary>
	private void SetCurrentQuality()
	{
		if (gameStatus.savedProperties.quality == -1)
		{
			if (DeviceChecking.GPUCapability())
			{
				DebugMessages.Write("HIGH QUALITY");
				gameStatus.savedProperties.quality = 1;
				GA.API.Design.NewEvent("QualityDetected:High");
			}
			else
			{
				DebugMessages.Write("LOW QUALITY");
				gameStatus.savedProperties.quality = 0;
				GA.API.Design.NewEvent("QualityDetected:Low");
			}
		}
		DebugMessages.Write("QUALITY: " + gameStatus.savedProperties.quality);
		QualitySettings.SetQualityLevel(gameStatus.savedProperties.quality, true);
	}

	private void LoadCloudData()
	{
		// The handler is attached before the load starts; a failed load falls back to LoadLocalData
		// in CloudLoadingIsDone, which sets gameStatus.
		cloudSaveManager.onCloudLoadingDone += new CloudLoadingDone(CloudLoadingIsDone);
		cloudSaveManager.Load();
	}

	/// <summary>
	/// The completion handler is attached before the load so a load that reports at once is still
	/// handled; the new GameStatus replaces any previous one.
	/// </summary>
	private void LoadLocalData()
	{
		saveManager.onLoadingDone += new LoadingDone(LocalLoadingIsDone);
		SetGameStatus(new GameStatus());
		// saveManager is used both for SavedProperties and, through the cast, for SavedPacks.
		// LoadGameStatus replaces null results with defaults.
		gameStatus.LoadGameStatus(saveManager.Load(), ((ISave<SavedPacks>)saveManager).Load());
	}

	/// <summary>
	/// Sets videoClosed so the next Update runs the scene step, then detaches itself, destroys the
	/// video and drops the reference; a later video needs a new SetVideoManager call.
	/// </summary>
	private void VideoIsComplete()
	{
		DebugMessages.Write("Video closed event received ");
		videoClosed = true;
		videoManager.onVideoComplete -= new VideoComplete(VideoIsComplete);
		videoManager.DestroyVideo();
		videoManager = null;
	}

	/// <summary>
	/// Setting logoClosed makes the next Update run its startup step again, which loads the title
	/// scene or fires the interface event. The manager is destroyed and the reference cleared, so
	/// showing the logo again needs a new SetLogoManager call.
	/// </summary>
	private void LogoAnimationIsComplete()
	{
		DebugMessages.Write("Logo closed event received ");
		logoClosed = true;
		logoManager.onLogoAnimationComplete -= new LogoAnimationComplete(LogoAnimationIsComplete);
		logoManager.DestroyLogo();
		logoManager = null;
	}

	/// <summary>
	/// Marks the language as ready and logs the message it received.
	/// </summary>
	private void LanguageSetIsDone(LanguageMessages error)
	{
		DebugMessages.Write("Language set event received ->" + error);
		languageLoaded = true;
	}

	/// <summary>
	/// Detaches itself first so one load reports only once; a successful cloud load marks the save
	/// as loaded, and any other message falls back to the local save.
	/// </summary>
	private void CloudLoadingIsDone(LoadMessages error)
	{
		cloudSaveManager.onCloudLoadingDone -= new CloudLoadingDone(CloudLoadingIsDone);
		DebugMessages.Write("cloud load event received-> " + error);
		if (error == LoadMessages.success)
		{
			saveLoaded = true;
		}
		else
		{
			LoadLocalData();
		}
	}

	/// <summary>
	/// Detaches itself and then records success; a failed local load leaves saveLoaded false.
	/// </summary>
	private void LocalLoadingIsDone(LoadMessages error)
	{
		saveManager.onLoadingDone -= new LoadingDone(LocalLoadingIsDone);
		DebugMessages.Write("load event received-> " + error);
		if (error == LoadMessages.success)
		{
			saveLoaded = true;
		}
	}

	private void OnGUI()
	{
	}

	/// <summary>
	/// Writes the saved properties, so the detected language and quality are kept for later launches.
	/// </summary>
	private void OnApplicationQuit()
	{
		saveManager.Save(gameStatus.savedProperties);
	}

    /// <summary>
    /// 检测方向键和确认键
    /// </summary>
    public void detectPressedKeyOrButton()
    {
        // No input is read while the panel is InGame or clicks are disabled, and dpad and
        // isjoystick keep their last values in that case.
        if (curPanel == PanelType.InGame)
        {
            return;
        }
        if (!canClick)
        {
            return;
        }

        // Cleared each frame, so a direction from the axes lasts only while the stick is held.
        GameControlller.dpad = -1;
        GameControlller.isjoystick = false;
        // Only full deflection, exactly 1 or -1, counts. The checks run up, down, left, right, so
        // when two axes are full the later one wins; for example, up and right together leave dpad
        // at 3, and count rises once for each matching axis.
        if (Input.GetAxis("Vertical") == 1)
        {
            Debug.Log("axis down: up");
            GameControlller.dpad = 0;
            GameControlller.isjoystick = true;

            GameControlller.count += 1;
        }
        if (Input.GetAxis("Vertical") == -1)
        {
            Debug.Log("axis down: down");
            GameControlller.dpad = 1;
            GameControlller.isjoystick = true;
            GameControlller.count += 1;
        }
        if (Input.GetAxis("Horizontal") == -1)
        {
            Debug.Log("axis down: left");
            GameControlller.dpad = 2;
            GameControlller.isjoystick = true;
            GameControlller.count += 1;
        }
        if (Input.GetAxis("Horizontal") == 1)
        {
            Debug.Log("axis down: right");
            GameControlller.dpad = 3;
            GameControlller.isjoystick = true;
            GameControlller.count += 1;
        }

        // Throttles a held stick: a frame passes only when count is a multiple of 5. Example:
        // holding up while count goes from 1 to 4 returns early each time, and at count 5 one move
        // goes through. This early return also skips the OK and Back checks for that frame.
        if (GameControlller.isjoystick && GameControlller.count % 5 != 0)
        {
            return;
        }


        //按下方向遥控器向前键  
        if (Input.GetKeyDown(KeyCode.UpArrow) || GameControlller.dpad == 0)
        {
            // Arrow keys fire once per press through GetKeyDown, while the stick fires through
            // dpad on the frames that pass the throttle.
            Debug.Log("KeyCode down: UpArrow");
            JoyHandHandler(JoyHandType.JoyHand_Up);
        }
        //按下方向遥控器向后键 
        if (Input.GetKeyDown(KeyCode.DownArrow) || GameControlller.dpad == 1)
        {
            Debug.Log("KeyCode down: DownArrow");
            JoyHandHandler(JoyHandType.JoyHand_Down);

        }
        //按下方向遥控器向左键  
        if (Input.GetKeyDown(KeyCode.LeftArrow) || GameControlller.dpad == 2)
        {
            Debug.Log("KeyCode down: LeftArrow");
            JoyHandHandler(JoyHandType.JoyHand_Left);
        }
        //按下方向遥控器向右键   
        if (Input.GetKeyDown(KeyCode.RightArrow) || GameControlller.dpad == 3)
        {
            Debug.Log("KeyCode down: RightArrow");
            JoyHandHandler(JoyHandType.JoyHand_Right);
        }

        KeyCode enterKey = (KeyCode)10;
        // OK is sent with isPressOK true, and JoyHandHandler's panel dispatch turns that into a
        // confirm call on the current panel.
        if (Input.GetKeyDown(KeyCode.JoystickButton0) || Input.GetKeyDown(enterKey) || Input.GetKeyDown(KeyCode.Return))
        {
            Debug.Log("KeyCode down: Confirm");
            JoyHandHandler(JoyHandType.JoyHand_Ok, true);
        }
        // Escape or joystick button 1 sends Back, which most listed panels handle as
        // JoyHandOK(true).
        if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.JoystickButton1))
        {
            JoyHandHandler(JoyHandType.JoyHand_Back);
        }
    }

    /// <summary>
    /// These are the input actions that detectPressedKeyOrButton produces and that JoyHandHandler
    /// and the panel controllers' move methods consume.
    /// </summary>
    public enum JoyHandType
    {
        JoyHand_Left,
        JoyHand_Right,
        JoyHand_Up,
        JoyHand_Down,
        JoyHand_Ok,
        JoyHand_Back
    }

    public static bool firstRun;
    [HideInInspector]
    public static List<Transform> boxButtonList = new List<Transform>();
    /// <summary>
    /// JoyHandHandler keeps this between 0 and boxButtonList.Count - 1 as long as the list does not
    /// shrink below the current index.
    /// </summary>
    public static int buttonIndex = 0;
    public GameObject joyHandPre;
    public GameObject joyHand;
    /// <summary>
    /// It starts false, so no input is read until other code enables it.
    /// </summary>
    public static bool canClick = false;
    /// <summary>
    /// Decides where JoyHandHandler sends input; while it is InGame, input reading stops entirely.
    /// </summary>
    public static PanelType curPanel = PanelType.TitleScreen;
    public static bool canParse = true;
    public static bool canExit = true;

    /// <summary>
    /// Works in two stages. If canMove is set, a direction moves the selection through the panel's
    /// own move method or, for other panels, steps buttonIndex. Then, whatever canMove is, the
    /// current panel refreshes its hand marker and gets OK as JoyHandOK(false) and Back as
    /// JoyHandOK(true). Panels missing from the second switch get no refresh and no confirm.
    /// </summary>
    public void JoyHandHandler(JoyHandType handType, bool isPressOK = false)
    {
        if (canMove)
        {
            if (curPanel == PanelType.UpGrade2)
            {
                Upgrades2Controller.Instance.MoveUpgrade1(handType);
            }
            else if (curPanel == PanelType.UpGrade1)
            {
                Upgrades1View.Instance.transform.GetComponent<Upgrades1Controller>().MoveUpgrade(handType);
            }
            else if (curPanel == PanelType.UpGrade2Buy)
            {
                Upgrades2Controller.Instance.MoveUpgrade1Buy(handType);
            }
            else if (curPanel == PanelType.Skin)
            {
                Upgrades2Controller.Instance.MoveSkin(handType);
            }
            else if (curPanel == PanelType.SkinBuy)
            {
                Upgrades2Controller.Instance.MoveSkinBuy(handType);
            }
            else if (curPanel == PanelType.Setting1)
            {
                SettingsController.Instance.MoveSetting1(handType);
            }
            else if (curPanel == PanelType.Setting2)
            {
                SettingsController.Instance.MoveSetting2(handType);
            }
            else if (curPanel == PanelType.Shop)
            {
                ShopController.Instance.MoveShop(handType);
            }
            else if (curPanel == PanelType.LevelSelect1)
            {
                SelectLevelController.Instance.MoveLevel1(handType);
            }
            else
            {
                // The generic navigation clamps at both ends: with 3 buttons and index 2, Right or
                // Down leaves it at 2, and Left or Up at 0 leaves it at 0. With an empty list the
                // upper bound is -1, so the index stays where it is.
                switch (handType)
                {
                    case JoyHandType.JoyHand_Left:
                    case JoyHandType.JoyHand_Up:
                        if (buttonIndex > 0)
                        {
                            buttonIndex--;
                        }
                        break;
                    case JoyHandType.JoyHand_Right:
                    case JoyHandType.JoyHand_Down:
                        if (buttonIndex < boxButtonList.Count - 1)
                        {
                            buttonIndex++;
                        }
                        break;
                    default:
                        break;
                }
            }
        }
        // This stage runs even when canMove is false; OK and Back presses reach it after falling
        // to the default case above.
        switch (curPanel)
        {
            // The title screen handles OK only, and Back has no effect here.
            case PanelType.TitleScreen:
                TitleScreenView.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    TitleScreenView.Instance.JoyHandOK(false);
                }
                break;
            case PanelType.ExitGamePop:
                ExitConfirmationPopup.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    ExitConfirmationPopup.Instance.JoyHandOK(false);
                }
                // On this popup Back also calls JoyHandOK, passing true instead of false.
                if (handType == JoyHandType.JoyHand_Back)
                {
                    ExitConfirmationPopup.Instance.JoyHandOK(true);
                }
                break;
            case PanelType.Setting1:
                SettingsController.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    SettingsController.Instance.JoyHandOK1(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    SettingsController.Instance.JoyHandOK1(true);
                }
                break;
            case PanelType.Setting2:
                SettingsController.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    SettingsController.Instance.JoyHandOK2(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    SettingsController.Instance.JoyHandOK2(true);
                }
                break;
            case PanelType.UpGrade1:
                Upgrades1View.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    Upgrades1View.Instance.JoyHandOK(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    Upgrades1View.Instance.JoyHandOK(true);
                }
                break;
            case PanelType.UpGrade2:
                Upgrades2Controller.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    Upgrades2Controller.Instance.JoyHandOK1(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    Upgrades2Controller.Instance.JoyHandOK1(true);
                }
                break;
            case PanelType.Skin:
                Upgrades2Controller.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    Upgrades2Controller.Instance.JoyHandOK2(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    Upgrades2Controller.Instance.JoyHandOK2(true);
                }
                break;
            case PanelType.UpGrade2Buy:
                Upgrades2Controller.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    Upgrades2Controller.Instance.JoyHandOK3(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    Upgrades2Controller.Instance.JoyHandOK3(true);
                }
                break;
            case PanelType.SkinBuy:
                Upgrades2Controller.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    Upgrades2Controller.Instance.JoyHandOK4(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    Upgrades2Controller.Instance.JoyHandOK4(true);
                }
                break;
            // The credits handle OK and Back the same way, through a single argument-free
            // JoyHandOK call.
            case PanelType.Credit:
                CreditsScript.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    CreditsScript.Instance.JoyHandOK();
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    CreditsScript.Instance.JoyHandOK();
                }
                break;
            case PanelType.LevelSelect1:
                SelectLevelController.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    SelectLevelController.Instance.JoyHandOK1(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    SelectLevelController.Instance.JoyHandOK1(true);
                }
                break;
            case PanelType.LevelSelect2:
                SelectLevelController.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    SelectLevelController.Instance.JoyHandOK2(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    SelectLevelController.Instance.JoyHandOK2(true);
                }
                break;
            case PanelType.LevelSelect3:
                SelectLevelController.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    SelectLevelController.Instance.JoyHandOK3(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    SelectLevelController.Instance.JoyHandOK3(true);
                }
                break;
            case PanelType.GamePausePop:
                InGameMenuPopup.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    InGameMenuPopup.Instance.JoyHandOK(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    InGameMenuPopup.Instance.JoyHandOK(true);
                }
                break;
            case PanelType.GameFailPop:
                OutOfTimePopup.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    OutOfTimePopup.Instance.JoyHandOK(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    OutOfTimePopup.Instance.JoyHandOK(true);
                }

                break;
            case PanelType.GameSuccessPop:
                InGameLevelCompletedPopUp.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    InGameLevelCompletedPopUp.Instance.JoyHandOK(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    InGameLevelCompletedPopUp.Instance.JoyHandOK(true);
                }
                break;
            case PanelType.FreeSkinPop:
                FreeSkinPopup.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    FreeSkinPopup.Instance.JoyHandOK(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    FreeSkinPopup.Instance.JoyHandOK(true);
                }
                break;
            case PanelType.FreeUpGradePop:
                FreeUpgradePopup.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    FreeUpgradePopup.Instance.JoyHandOK(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    FreeUpgradePopup.Instance.JoyHandOK(true);
                }
                break;
            case PanelType.StoryTellPopup:
                StoryTellingPopup.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    StoryTellingPopup.Instance.JoyHandOK(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    StoryTellingPopup.Instance.JoyHandOK(true);
                }
                break;
            case PanelType.TutorialPop:
                TutorialPopup.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    TutorialPopup.Instance.JoyHandOK(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    TutorialPopup.Instance.JoyHandOK(true);
                }
                break;
            case PanelType.Shop:
                ShopController.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    ShopController.Instance.JoyHandOK(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    ShopController.Instance.JoyHandOK(true);
                }
                break;
            case PanelType.InfoPop:
                InfoPopUp.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    InfoPopUp.Instance.JoyHandOK(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    InfoPopUp.Instance.JoyHandOK(true);
                }
                break;
            case PanelType.FirstGuidePop:
                GuidePop.Instance.UpdateHandPosition();
                if (isPressOK)
                {
                    GuidePop.Instance.JoyHandOK(false);
                }
                if (handType == JoyHandType.JoyHand_Back)
                {
                    GuidePop.Instance.JoyHandOK(true);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reaches the running Android activity through UnityPlayer.currentActivity and calls its Java
    /// method sendUmengEvent with the index and three strings; this works only in the Android
    /// player, and the activity must define that method. Start sends index 1 on the first launch.
    /// </summary>
    public void sendUmengEvent(int index, string ext0 = "", string ext1 = "", string ext2 = "")
    {
        Debug.Log("察人，event" + index);
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("sendUmengEvent", index, ext0, ext1, ext2);
    }

    /// <summary>
    /// Asks the Android activity to run its Exit method, so shutting the app down is left to that
    /// Java code.
    /// </summary>
    public void ExitGame()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("Exit");
    }
}
