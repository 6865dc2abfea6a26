/*
 * Drives the in-game HUD: it waits for the level's player controller and time manager, then each
 * frame redraws the timer, coin and XP readouts, and turns collect and life events from the car
 * into counter, health bar and damage-indicator changes. It also runs the gamepad menu for the
 * three transform buttons. A joy hand and a selection marker sit on the button at
 * GameManager.buttonIndex, vertical input moves that index, and down passes the choice to
 * PlayerInputView. Start sets the static Instance, the button transforms and the controller before
 * creating the joy hand, because the button lists are filled as soon as that starts. The HUD
 * refresh waits on loadingComplete, and gamepad input waits on GameManager.canClick, which stays
 * false for one second after the lists are built.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class InGameInterfaceView : GenericInterfaceView
{
	TextMesh lifeText, coinsText, timeText, XPText;
	Color timeColor;
	ICar playerController;
	TimeManager timeManager;
	
	bool loadingComplete;
	
	PlayerInputView playerInputView;
	InGameInterfaceController inGameInterfaceController;
	
	GameObject healthBar = null;
	
	/// <summary>
	/// Coins already saved in the game status; the on-screen total adds this run's coins to it.
	/// </summary>
	float totalCoins = 0;
	
	public static InGameInterfaceView Instance;
	public Transform Button1;
	public Transform Button2;
	public Transform Button3;
	/// <summary>
	/// Holds the same three entries as GameManager.boxButtonList; UpdateHandPosition places the joy
	/// hand from the GameManager list and the selection marker from this one.
	/// </summary>
	public static List<Transform> boxButtonList = new List<Transform>();
	
	public override void Start ()
	{
		base.Start ();
		Instance = this;
		GameManager.curPanel = PanelType.InGame;
		LevelController.outOfTime = false;
		Debug.Log (GameManager.curPanel);
		StartCoroutine(InitializeInGameInterfaceView());
		// These must be found before InitGameJoyHand, since InitBoxButtonList adds them to both
		// button lists before its first yield.
		Button1 = transform.Find ("TransformButtons/GunButton");
		Button2 = transform.Find ("TransformButtons/DrillButton");
		Button3 = transform.Find ("TransformButtons/HelicopterButton");
		// Taken here, not in the coroutine above, because InitBoxButtonList uses it at once.
		inGameInterfaceController = GetComponent<InGameInterfaceController> ();
		InitGameJoyHand ();
	}
	
	void ShowMoveTutorial ()
	{
		// The flag is stored and saved before the popup starts, so the move tutorial appears only
		// while FirstMoveGuide is still 0. Clearing canParse keeps Escape from opening the pause
		// menu in Update.
		if (PlayerPrefs.GetInt ("FirstMoveGuide", 0) == 0) {
			PlayerPrefs.SetInt ("FirstMoveGuide", 1);
			PlayerPrefs.Save ();
			GameManager.canParse = false;
			StartCoroutine (Singleton<LevelController>.Instance.SlowDownForTutorial (PopupNames.Tutorial_Move.ToString ()));
		}
	}
	
	IEnumerator InitializeInGameInterfaceView()
	{
		// Polls once per frame until the level supplies each object, so nothing below runs with a
		// null controller or time manager.
		playerController = Singleton<LevelController>.Instance.GetPlayerController();
		
		while(playerController == null)
		{
			playerController = Singleton<LevelController>.Instance.GetPlayerController();
			yield return null;
		}
		
		timeManager = Singleton<LevelController>.Instance.GetTimeManager();
		
		while(timeManager == null)
		{
			timeManager = Singleton<LevelController>.Instance.GetTimeManager();
			yield return null;
		}

		totalCoins= Singleton<GameManager>.Instance.GetGameStatus().GetTotalCoins();
		// This run's XP and coin counters start at zero; the coin readout later adds them to
		// totalCoins.
		LevelController.xpLocal=0;
		LevelController.coinsLocal=0;
		lifeText=GameObject.Find("HealthText").GetComponent<TextMesh>();
		coinsText=GameObject.Find("CoinsText").GetComponent<TextMesh>();
		timeText=GameObject.Find("TimeText").GetComponent<TextMesh>();
		timeColor=timeText.color;
		XPText=GameObject.Find("XPText").GetComponent<TextMesh>();
		healthBar=GameObject.Find("Health_Bar");
		coinsText.text=LevelController.coinsLocal.ToString();
		XPText.text=LevelController.xpLocal.ToString();
		
		
		playerController.InitializePositionForColectables();
		playerInputView=GameObject.Find("Truck").GetComponent<PlayerInputView>();
		playerInputView.InitializeButtonTransform();
		// Update refreshes the timer and counters only from here on, because until now the text
		// meshes have not been found.
		loadingComplete=true;
		
		// The stored indices are zero-based, so pack 0, world 2, level 4 shows as
		// Pack1_World3_Level5.
		GameObject.Find("LevelNameText").GetComponent<TextMesh>().text = "Pack" + 
																		(Singleton<GameManager>.Instance.GetGameStatus().GetCurrentLevelProperties().currentPack+1) + 
																		"_World" +
																		(Singleton<GameManager>.Instance.GetGameStatus().GetCurrentLevelProperties().currentWorld+1) +
																		"_Level" +
																		(Singleton<GameManager>.Instance.GetGameStatus().GetCurrentLevelProperties().currentLevel+1);
	}
	
	private void CarScriptChanged(GenericCar currentCar)
	{
		// Moves the collect handler from the old controller to the one the level now reports, so
		// collectables keep counting after the car script changes.
		playerController.onObjectColected-= new ObjectColected(UpdateColectables);
		playerController = Singleton<LevelController>.Instance.GetPlayerController();
		playerController.onObjectColected+= new ObjectColected(UpdateColectables);
		playerController.InitializePositionForColectables();
	}
	
	private void UpdateColectables(Colectables colectedObject)
	{
		// A coin adds 1 coin and an artefact 100 XP plus a sound; a time bonus passes -10 to the
		// time manager.
		if(colectedObject==Colectables.Coin)
		{
			LevelController.coinsLocal+=1;
		}
		
		if (colectedObject == Colectables.Artefact)
		{
			LevelController.xpLocal+=100;
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.Collect_Experience);
		}
		
		if(colectedObject==Colectables.TimeBonus)
		{
			Debug.Log("de modificat timpul");
			timeManager.UpdateTime(-10);
		}
	}
	
	public override void Update () 
	{
		base.Update();
		if(loadingComplete){
		// Time at or below zero shows 00:00 and calls OutOfTime on every frame it stays there.
		// Above zero up to 5, e.g. 4.2, the timer is red, and above that it goes back to the
		// colour read at load.
		if(timeManager.GetFloatTime()<=0)
		{
			timeText.text="00:00";
			Singleton<LevelController>.Instance.OutOfTime();
		}else if(timeManager.GetFloatTime()<=5)
		{
			timeText.color=Color.red;
			timeText.text=timeManager.GetFormatedTime();
		}else{
			timeText.color=timeColor;
			timeText.text=timeManager.GetFormatedTime();
		}
		// The coin readout is the saved total plus this run's coins, e.g. 150 saved and 3
		// collected shows 153.
		coinsText.text=(totalCoins+LevelController.coinsLocal).ToString();
		XPText.text=LevelController.xpLocal.ToString();
		}
		if(GameManager.curPanel != PanelType.InGame) return;
		
		if (!GameManager.canClick)
			return;
		
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.KeypadEnter))
		{
			// The pause menu opens only when no TimeCounter(Clone) object exists and canParse is
			// set, which ShowMoveTutorial clears.
			if (!GameObject.Find("TimeCounter(Clone)") && GameManager.canParse)
			{
				Debug.Log("Load popup");
				Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonPause);
				Singleton<LevelController>.Instance.PauseGame();
				correspondingController.LoadPopup(PopupNames.InGameMenu_Popup.ToString(), this.gameObject);
			}
			
		}
		
		// A vertical axis at exactly +1 or -1 sets dpad 0 or 1 and counts a frame. While the stick
		// is held, only every fifth counted frame (count 5, 10 and so on) reaches the selection
		// code, so holding it steps slowly.
		GameControlller.dpad = -1;
		GameControlller.isjoystick = false;
		if(Input.GetAxis("Vertical")==1)
		{
			GameControlller.dpad=0;
				GameControlller.isjoystick = true;
				GameControlller.count++;
		}
		if(Input.GetAxis("Vertical")==-1)
		{
			GameControlller.dpad=1;
				GameControlller.isjoystick = true;
				GameControlller.count++;
		}
		if (GameControlller.isjoystick) {
			if(GameControlller.count % 5 !=0)
				return;
		}
		// Up moves the index one forward and wraps to 0 after the last entry or when the list is
		// empty; with three buttons, index 2 becomes 0. Down clicks the selected button through
		// PlayerInputView.
		if (Input.GetKeyDown (KeyCode.UpArrow)||GameControlller.dpad==0) {
			if (GameManager.boxButtonList.Count > 0 && GameManager.buttonIndex < GameManager.boxButtonList.Count - 1) {
				GameManager.buttonIndex = GameManager.buttonIndex + 1;
			} else {
				GameManager.buttonIndex = 0;
			}
			UpdateHandPosition ();
		} else if (Input.GetKeyDown (KeyCode.DownArrow)||GameControlller.dpad==1) {
			playerInputView.JoyHandHandlerOK ();
		} 
	}
	
	public override void EnableGenericInterfaceView ()
	{
		DebugMessages.Write("EnableGenericInterfaceView" + gameObject.name);
		// lifeText and healthBar are set by the init coroutine, so this needs loading done; the
		// current life is drawn at once instead of waiting for the next life event.
		if(!viewIsEnabled)
		{
			GenericCar.onLifeChanged+= new LifeChanged(UpdateLife);
			playerController.onObjectColected+= new ObjectColected(UpdateColectables);
			LevelController.onCarScriptChanged+= new LevelController.CarScriptChanged(CarScriptChanged);
			lifeText.text=Mathf.Round(LevelController.carLife).ToString();
			healthBar.transform.localScale=new Vector3(LevelController.carLife/100,healthBar.transform.localScale.y,healthBar.transform.localScale.z);
		}
		base.EnableGenericInterfaceView ();
	}
	
	public override void DisableGenericInterfaceView ()
	{
		DebugMessages.Write("EnableGenericInterfaceView" + gameObject.name);
		GenericCar.onLifeChanged-= new LifeChanged(UpdateLife);
		LevelController.onCarScriptChanged-= new LevelController.CarScriptChanged(CarScriptChanged);
		base.DisableGenericInterfaceView ();
	}
	
	public override void PerformClickActions (GameObject button)
	{	
		base.PerformClickActions (button);
		if(button.name == AllButtons.MenuButton_InGameInterface.ToString())
		{
			if(!GameObject.Find("TimeCounter(Clone)"))
			{
				Debug.Log("Load popup");
				Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonPause);
				Singleton<LevelController>.Instance.PauseGame();
				correspondingController.LoadPopup(PopupNames.InGameMenu_Popup.ToString(), this.gameObject);
			}
		}
	}
	
	private void UpdateLife(float currentLife,bool up)
	{
		// A drop in life resets the indicator timer to 0.5 seconds and starts
		// RemoveDamageIndicator only if none is running, so repeated hits keep one indicator up
		// until 0.5 seconds after the last one.
		if(!up)
		{
			timeTodestroy=0.5f;
			if(!damageIsActive)
			{
				inGameInterfaceController.damageIndicator.SetActive(true);
				damageIsActive=true;
				StartCoroutine(RemoveDamageIndicator());
			}
			
		}
		// The bar's x scale is life over 100, e.g. 75 gives 0.75; zero or less shows 0 and a bar
		// of no width.
		if(currentLife>0)
		{
			lifeText.text=Mathf.Round(currentLife).ToString();
			healthBar.transform.localScale=new Vector3(currentLife/100,healthBar.transform.localScale.y,healthBar.transform.localScale.z);
		}else{
			lifeText.text="0";
			healthBar.transform.localScale=new Vector3(0,healthBar.transform.localScale.y,healthBar.transform.localScale.z);
		}
	}
	
	bool damageIsActive=false;
	float timeTodestroy=0.5f;
	IEnumerator RemoveDamageIndicator()
	{
		while(timeTodestroy>0)
		{
			// Counts down by frame time, so a new hit that raises timeTodestroy again lengthens
			// this same loop.
			timeTodestroy-=Time.deltaTime;
			yield return null;
		}
		damageIsActive=false;
		inGameInterfaceController.damageIndicator.SetActive(false);
	}
	
	public IEnumerator InitBoxButtonList ()
	{
		GameManager.curPanel = PanelType.InGame;
		Singleton<GameManager>.Instance.joyHand.gameObject.SetActive (false);
		inGameInterfaceController.SelectItem.gameObject.SetActive (false);
		// Clicks stay blocked and the hand and marker stay hidden for one second while the lists
		// are rebuilt; afterwards the hand is placed on the first button and the move tutorial may
		// show.
		GameManager.canClick = false;
		GameManager.boxButtonList.Clear ();
		GameManager.boxButtonList.Add (Button1);
		GameManager.boxButtonList.Add (Button2);
		GameManager.boxButtonList.Add (Button3);
		boxButtonList.Clear ();
		boxButtonList.Add (Button1);
		boxButtonList.Add (Button2);
		boxButtonList.Add (Button3);
		GameManager.buttonIndex = 0;
		yield return new WaitForSeconds (1);
		
		GameManager.canClick = true;
		Debug.Log ("count" + GameManager.boxButtonList.Count);
		UpdateHandPosition ();
		
		ShowMoveTutorial ();
	}
	
	
	
	public void UpdateHandPosition ()
	{
		Singleton<GameManager>.Instance.joyHand.gameObject.SetActive (true);
		inGameInterfaceController.SelectItem.gameObject.SetActive (true);
		// The hand follows the entry at buttonIndex in the GameManager list; an index outside it
		// leaves the hand where it was.
		if (GameManager.buttonIndex >= 0 && GameManager.buttonIndex < GameManager.boxButtonList.Count) {
			Transform boxPosition = GameManager.boxButtonList [GameManager.buttonIndex];
			if(GameManager.buttonIndex == 1)
			{
				Singleton<GameManager>.Instance.joyHand.transform.position=boxPosition.position+new Vector3(0.0f,0.0f,0f);	
			}
			else
			{
				Singleton<GameManager>.Instance.joyHand.transform.position=boxPosition.position+new Vector3(0.0f,0f,0f);
			}
			
		}
		if (GameManager.buttonIndex >= 0 && GameManager.buttonIndex < boxButtonList.Count) {
			Transform boxPosition = boxButtonList [GameManager.buttonIndex];
			// The marker sits just right of and below the button; index 0 snaps there, and other
			// indices tween over 0.1 seconds.
			if(GameManager.buttonIndex==0)
			{
				inGameInterfaceController.SelectItem.position=boxPosition.position+new Vector3(0.03f,-0.01f,0);	
			}
			else
			{
				iTween.MoveTo (inGameInterfaceController.SelectItem.gameObject, boxPosition.position + new Vector3(0.03f, -0.01f, 0), 0.1f);
			}
			
		}
	}
	
	public void InitGameJoyHand ()
	{
		// Any previous joy hand is destroyed, and a fresh one is made from the prefab and parented
		// to this view before the button list coroutine places it.
		Destroy (Singleton<GameManager>.Instance.joyHand);
		Singleton<GameManager>.Instance.joyHand = Instantiate (Singleton<GameManager>.Instance.joyHandPre);
		Singleton<GameManager>.Instance.joyHand.transform.parent = this.transform;
		Singleton<GameManager>.Instance.joyHand.layer = 10;
		StartCoroutine (InitBoxButtonList ());
	}
}
