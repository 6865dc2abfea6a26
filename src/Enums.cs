/// <summary>Scenes by their exact scene names.</summary>
public enum SceneNames
{
	TitleScreen,
	Level
}

/// <summary>Interface prefabs that the loader instantiates after a scene.</summary>
public enum MenuInterfaces
{
	TitleScreenInterface,
	InGameInterface
}

public enum LoadingDirection
{
	Default,
	TopToBottom
}

public enum LoadMessages
{
	success,
	noSave,
	unreadable,
	noConnection
}

public enum LanguageMessages
{
	success
}

/// <summary>Values are the numbers kept in SavedProperties.language.</summary>
public enum SuportedLanguages
{
	EN,
	CN
}

/// <summary>The panel that holds the selection hand.</summary>
public enum PanelType
{
	TitleScreen,
	InGame,
	ExitGamePop,
	Setting1,
	Setting2,
	UpGrade1,
	UpGrade2,
	UpGrade2Buy,
	Skin,
	SkinBuy,
	Credit,
	LevelSelect1,
	LevelSelect2,
	LevelSelect3,
	GamePausePop,
	GameFailPop,
	GameSuccessPop,
	FreeSkinPop,
	FreeUpGradePop,
	StoryTellPopup,
	TutorialPop,
	Shop,
	InfoPop,
	FirstGuidePop
}

/// <summary>Panel prefabs by name; a button with one of these names opens that panel.</summary>
public enum PopupNames
{
	LevelSelect1_Popup,
	LevelSelect2_Popup,
	LevelSelect3_Popup,
	Settings1_Popup,
	Settings2_Popup,
	Upgrades1_Popup,
	Upgrades2_Popup,
	Upgrades2Buy_Popup,
	Skin_Popup,
	SkinBuy_Popup,
	Shop_Popup,
	Credits_Popup,
	ExitGame_Popup,
	FreeSkin_Popup,
	FreeUpgrade_Popup,
	StoryTelling_Popup,
	Info_Popup,
	Guide_Popup,
	InGameMenu_Popup,
	OutOfTime_Popup,
	LevelCompleted_Popup,
	Tutorial_Move,
	Tutorial_Fire,
	Tutorial_Chopper
}

/// <summary>Clip names in AllSounds.</summary>
public enum SoundNames
{
	Collect_Experience,
	HUD_ButtonPause,
	HUD_ButtonTransform
}

/// <summary>Button object names that scripts act on.</summary>
public enum AllButtons
{
	MenuButton_InGameInterface,
	AccelerationButton_InGameInterface,
	BrakeButton_InGameInterface,
	BackButton_InGameInterface,
	FrontButton_InGameInterface,
	FireButton_InGameInterface,
	BackButton,
	YesButton,
	BuyButton,
	ShopItem,
	RestartButton,
	MenuButton,
	NextButton
}

/// <summary>Tags of the objects that the car picks up.</summary>
public enum Colectables
{
	Coin,
	Artefact,
	TimeBonus
}

/// <summary>Tags of the triggers that tell which form the level needs next.</summary>
public enum TransformMode
{
	Truck,
	Gun,
	Drill,
	Helicopter
}

/// <summary>The car's forms; the numbers are the form numbers that the animation events carry.</summary>
public enum CarTransforms
{
	Truck = 0,
	Gun = 1,
	Drill = 2,
	Helicopter = 3
}

public enum TransformButtons
{
	TruckButton,
	GunButton,
	DrillButton,
	HelicopterButton
}

/// <summary>Player commands from the screen buttons, keyboard and gamepad.</summary>
public enum Keys
{
	up,
	down,
	left,
	right,
	fire,
	transformTruck,
	transformGun,
	transformDrill,
	Helicopter
}
