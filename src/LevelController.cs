using System.Collections;
using UnityEngine;

/// <summary>
/// Runs a level: sets up the truck's car script, transform controller and input, the level time,
/// pauses, tutorials, running out of time and the level's end.
/// </summary>
public class LevelController : Singleton<LevelController>
{
	public delegate void CarScriptChanged(GenericCar currentCar);

	public static event CarScriptChanged onCarScriptChanged;

	public static bool outOfTime;

	public static int coinsLocal;

	public static int xpLocal;

	public static float carLife = 100f;

	public float levelTime = 60f;

	public TutorialManager tutorialManager = new TutorialManager();

	private GenericCar car;

	private TimeManager timeManager;

	private TransformController transformController;

	private IPlayerInput playerInput;

	private void Start()
	{
		carLife = 100f;
		PlayerInputView.currentTransformTaste = 1;
		GameObject truck = GameObject.Find("Truck");
		playerInput = new PlayerInputController();
		SetCar(truck.AddComponent<GenericCar>());
		transformController = truck.AddComponent<TransformController>();
		playerInput.onScreenControllClicked += new PlayerCommand(transformController.Clicked);
		timeManager = gameObject.AddComponent<TimeManager>();
		timeManager.UpdateTime(-levelTime);
		truck.GetComponent<PlayerInputView>().InitiatePlayerInput(playerInput);
	}

	/// <summary>Gives the commands to a new car script and tells the listeners of the swap.</summary>
	public void SetCar(GenericCar newCar)
	{
		if (car)
		{
			playerInput.onScreenControllPressed -= new PlayerCommand(car.Pressed);
			playerInput.onScreenControllReleased -= new PlayerCommand(car.Released);
		}
		car = newCar;
		playerInput.onScreenControllPressed += new PlayerCommand(car.Pressed);
		playerInput.onScreenControllReleased += new PlayerCommand(car.Released);
		if (onCarScriptChanged != null)
		{
			onCarScriptChanged(car);
		}
	}

	public ICar GetPlayerController()
	{
		return car;
	}

	public TimeManager GetTimeManager()
	{
		return timeManager;
	}

	public TransformController GetTransformController()
	{
		return transformController;
	}

	public void PauseGame()
	{
		Time.timeScale = 0f;
	}

	public void OutOfTime()
	{
		if (!outOfTime)
		{
			outOfTime = true;
			PauseGame();
			OpenPopup(PopupNames.OutOfTime_Popup.ToString());
		}
	}

	/// <summary>Slows time to a stop, then opens the tutorial popup.</summary>
	public IEnumerator SlowDownForTutorial(string popupName)
	{
		while (Time.timeScale > 0.1f)
		{
			Time.timeScale = Mathf.Max(0f, Time.timeScale - Time.unscaledDeltaTime * 2f);
			yield return null;
		}
		PauseGame();
		OpenPopup(popupName);
	}

	public void ChopperTutorial()
	{
		GameManager.canParse = false;
		StartCoroutine(SlowDownForTutorial(PopupNames.Tutorial_Chopper.ToString()));
	}

	public void ShowFireArrow()
	{
		tutorialManager.ShowFireArrow();
	}

	/// <summary>The level's end: the coins picked up join the saved total.</summary>
	public void Finish()
	{
		Singleton<GameManager>.Instance.GetGameStatus().savedProperties.totalCoins += coinsLocal;
		PauseGame();
		OpenPopup(PopupNames.LevelCompleted_Popup.ToString());
	}

	private void OpenPopup(string popupName)
	{
		InGameInterfaceView.Instance.correspondingController.LoadPopup(popupName, InGameInterfaceView.Instance.gameObject);
	}
}
