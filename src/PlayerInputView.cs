/*
 * Turns player input into events on the IPlayerInput controller and keeps the three transform
 * buttons in step with the car's form. InitiatePlayerInput stores the controller and waits for the
 * input manager and asset loader, then subscribes to the interface-loaded and transform-animation
 * events. Once the interface loads, on-screen press and release events and next-transform signals
 * are handled. Update polls keyboard and joystick for throttle, brake, fire and number-key
 * transforms, sharing GameControlller.dpad with InGameInterfaceView. A transform click is taken
 * once, then click handling stays off until the car animation completes; when a transform
 * reverses, ChangeButton renames the buttons and swaps their icons, using the arrays
 * InitializeButtonTransform fills.
 */
using UnityEngine;
using System.Collections;
using System;

public class PlayerInputView : MonoBehaviour
{
	private IInput inputManager;
	private IPlayerInput playerInputController;
	private ILoader assetsLoader;
	private SliderPlayerController accelerationSlider;
	private bool playerInputViewIsActive;
	private int lastDpad;
	/// <summary>
	/// Number keys 1 to 4 do nothing while this equals their own number.
	/// </summary>
	public static int currentTransformTaste=1;
	
	/// <summary>
	/// Overwritten by InitializeButtonTransform with the interface's arrays. buttons, buttonIcons
	/// and lightIcons line up by index, as do buttonSprites and lightSprites.
	/// </summary>
	public GameObject[] buttons=new GameObject[3];
	public Sprite[] buttonSprites;
	public Sprite[] lightSprites;
	public GameObject[] buttonIcons = new GameObject[3];
	public GameObject[] lightIcons = new GameObject[3];
	
	private GameObject currentTransformButton;
	/// <summary>
	/// Set by ActivateButtonSignal to the colour for the next transform's button.
	/// </summary>
	public static Color32 iconColor; 
	public static Color32 iconColorDefault;
	/// <summary>
	/// The names the three transform buttons return to, by index, whenever ChangeButton runs.
	/// </summary>
	private string[] initialNames=new string[3]{
		"GunButton",
		"DrillButton",
		"HelicopterButton"
	};
	
	private TransformController transformController;
	
	private InGameInterfaceController inGameInterfaceController;
	
	private bool showFireTutorial;
	private bool showChopperTutorial;
	
	public void InitiatePlayerInput(IPlayerInput inputController)
	{
		playerInputController = inputController;
		StartCoroutine(InitializedScripts());
	}
	
	/// <summary>
	/// Each manager is polled once per frame until present. The tutorial flags come from saved
	/// properties, and the transform animation handlers are added here rather than in
	/// EnableInterface.
	/// </summary>
	private IEnumerator InitializedScripts()
	{
		inputManager = Singleton<GameManager>.Instance.GetInputManager();
		assetsLoader = Singleton<GameManager>.Instance.GetAssetLoader();
		iconColorDefault=new Color32(0,250,232,255);
		while (inputManager == null)
		{			
			inputManager = Singleton<GameManager>.Instance.GetInputManager();
			yield return null;
		}
		
		while(assetsLoader == null)
		{
			assetsLoader = Singleton<GameManager>.Instance.GetAssetLoader();
			yield return null;
		}
		showFireTutorial=Singleton<GameManager>.Instance.GetGameStatus().savedProperties.showFireTutorial;
		showChopperTutorial=Singleton<GameManager>.Instance.GetGameStatus().savedProperties.showChopperTutorial;
		inputManager.SetCamera(CameraManagerGlobal.guiCamera);
		transformController=Singleton<LevelController>.Instance.GetTransformController();
		assetsLoader.onInterfaceWasLoaded+= new InterfaceWasLoaded(AllWasLoaded);
		TransformController.onCarAnimationComplete+=new CarAnimationComplete(CarAnimation);
		TransformController.onCarAnimationReverseComplete+=new CarAnimationReverseComplete(ChangeButton);
	}
	
	private void AllWasLoaded(string currentInterface)
	{
		// Removes itself first, so this handler runs for one interface load only.
		assetsLoader.onInterfaceWasLoaded-= new InterfaceWasLoaded(AllWasLoaded);
		EnableInterface();
	}
	
	public void InitializeButtonTransform()
	{
		// Copies the interface controller's arrays into this view; InGameInterfaceView calls it
		// once its own load finishes.
		inGameInterfaceController=GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>();
		buttons=GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().buttons;
		buttonIcons=GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().buttonIcons;
		buttonSprites=GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().buttonSprites;
		lightIcons=GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().lightIcons;
		lightSprites=GameObject.Find("InGameInterface(Clone)").GetComponent<InGameInterfaceController>().lightSprites;
	}
	
	private void EnableInterface()
	{
		// The flag keeps each handler subscribed at most once, however often this is called.
		if(!playerInputViewIsActive)
		{
			playerInputViewIsActive = true;
			inputManager.onButtonPressed += new ButtonPressed(PerformButtonPressedActions);
			inputManager.onButtonUp += new ButtonUp(PerformButtonUpActions);
			GenericCar.onNextTransform+= new NextTransform(ActivateButtonSignal);
		}
	}
	private void DisableInterface()
	{
		if(playerInputViewIsActive)
		{
			playerInputViewIsActive = false;
			inputManager.onButtonPressed -= new ButtonPressed(PerformButtonPressedActions);
			inputManager.onButtonUp -= new ButtonUp(PerformButtonUpActions);
			TransformController.onCarAnimationComplete-= new CarAnimationComplete(CarAnimation);
			TransformController.onCarAnimationReverseComplete-= new CarAnimationReverseComplete(ChangeButton);
			GenericCar.onNextTransform-= new NextTransform(ActivateButtonSignal);
		}
		// Click handling is dropped even when the view was not active.
		RemoveClickActions();
	}
	
	private void ActivateButtonSignal(TransformMode transformMode)
	{
		// A button whose current name contains the mode name, e.g. DrillButton for Drill, sets the
		// colour for that mode and enables its ScaleTransformButton; every other button goes back
		// to its default scale. A mode name other than the four leaves the colour as it was.
		for(int i=0;i<buttons.Length;i++)
		{
			if(buttons[i].name.Contains(transformMode.ToString()))
			{
				if(transformMode.ToString()=="Gun")
				{
					iconColor=new Color32(255,16,0,255);	
				}
				if(transformMode.ToString()=="Drill")
				{
					iconColor=new Color32(255,150,0,255);	
				}
				if(transformMode.ToString()=="Helicopter")
				{
					iconColor=new Color32(0,60,255,255);	
				}
				if(transformMode.ToString()=="Truck")
				{
					iconColor=new Color32(73,255,0,255);	
				}
				buttons[i].GetComponent<ScaleTransformButton>().enabled=true;
			}
			else{
				buttons[i].GetComponent<ScaleTransformButton>().SetDefaultScale();
			}
		}
	}
	
	private void CarAnimation(int currentTransform)
	{
		// When the car animation finishes, time scale goes back to 1 and slow motion is turned
		// off, then the next transform click is allowed.
		Time.timeScale=1;
		GameManager.useSlowMotion=false;
		AddClickActions();
	}
	
	private bool clickActionsActive=false;
	private void AddClickActions()
	{
		// The flag keeps at most one PerformButtonClickActions subscription, so one click can't
		// send a transform twice.
		if(!clickActionsActive)
		{
			DebugMessages.Write("ADD perform click actions");
			clickActionsActive=true;
			inputManager.onButtonDown += new ButtonDown(PerformButtonClickActions);
		}
	}
	
	private void RemoveClickActions()
	{
		if(clickActionsActive)
		{
			DebugMessages.Write("REMOVE perform click actions");
			clickActionsActive=false;
			inputManager.onButtonDown -= new ButtonDown(PerformButtonClickActions);
		}
	}
	
	/// <summary>
	/// After a transform reverses, the tapped button (or the one its number key names) becomes
	/// TruckButton and the rest get their original names back, so there is always a way back to
	/// the truck.
	/// </summary>
	private void ChangeButton(int currentTransform , int oldTransform)
	{
		// A null button, e.g. when a number key found no button with the name it looked for, skips
		// the whole update.
		if(currentTransformButton != null)
		{
			currentTransformButton.GetComponent<ScaleTransformButton>().SetDefaultScale();
			bool isTransform=true;
			if(currentTransformButton.name.Contains(CarTransforms.Truck.ToString()))
			{
				isTransform=false;
			}
			// Example: after GunButton was tapped, the slots read TruckButton, DrillButton,
			// HelicopterButton. Tapping TruckButton in slot 0 next restores GunButton there, since
			// isTransform is false and no slot is renamed.
			for(int i=0;i<initialNames.Length;i++)
			{
				buttons[i].name=initialNames[i];	
			}
			if(isTransform)
			{
				currentTransformButton.name=CarTransforms.Truck.ToString()+"Button";
			}
			
			for(int i=0;i<buttons.Length;i++)
			{
				// Each button takes the sprite whose name appears in its new name, and the light
				// sprite at the same index.
				for(int j=0;j<buttonSprites.Length;j++)
				{
					if(buttons[i].name.Contains(buttonSprites[j].name))
					{
						buttonIcons[i].GetComponent<SpriteRenderer>().sprite=buttonSprites[j];
						lightIcons[i].GetComponent<SpriteRenderer>().sprite=lightSprites[j];
						buttons[i].GetComponent<ScaleTransformButton>().SetDefaultScale();
					}
				}
			}
			
			// The helicopter disables the arrows and uses the chopper icon on fire; the gun form
			// uses the fire icon.
			if(currentTransform==(int)CarTransforms.Helicopter){
				inGameInterfaceController.fireButtonIcon.sprite=inGameInterfaceController.chopperIcon;
				inGameInterfaceController.leftArrow.SetActive(false);
				inGameInterfaceController.rightArrow.SetActive(false);
				
				if(showChopperTutorial)
				{
					Debug.Log("ShowTutorial");
					Singleton<LevelController>.Instance.ChopperTutorial();
					showChopperTutorial=false;
					Singleton<GameManager>.Instance.GetGameStatus().savedProperties.showChopperTutorial=showChopperTutorial;
				}
			}
			
			if(currentTransform==(int)CarTransforms.Gun)
			{ 
				// The flag is stored and saved before the popup starts, so the fire tutorial shows
				// only while FirstGun is still 0; canParse is cleared as for the move tutorial.
				if(PlayerPrefs.GetInt("FirstGun",0) == 0)
				{
					PlayerPrefs.SetInt("FirstGun",1);
					PlayerPrefs.Save();
					GameManager.canParse = false;
					StartCoroutine (Singleton<LevelController>.Instance.SlowDownForTutorial (PopupNames.Tutorial_Fire.ToString ()));
				}
				inGameInterfaceController.fireButtonIcon.sprite=inGameInterfaceController.fireIcon;
				inGameInterfaceController.leftArrow.SetActive(true);
				inGameInterfaceController.rightArrow.SetActive(true);
			}
			if(currentTransform==(int)CarTransforms.Drill)
			{
				// Drill and truck show no fire icon and keep the arrows.
				inGameInterfaceController.fireButtonIcon.sprite=null;
				inGameInterfaceController.leftArrow.SetActive(true);
				inGameInterfaceController.rightArrow.SetActive(true);
			}
			if(currentTransform==(int)CarTransforms.Truck)
			{
				inGameInterfaceController.fireButtonIcon.sprite=null;
				inGameInterfaceController.leftArrow.SetActive(true);
				inGameInterfaceController.rightArrow.SetActive(true);
			}
			// Reread from saved properties after each change; PerformButtonClickActions only
			// clears this view's copy.
			showFireTutorial=Singleton<GameManager>.Instance.GetGameStatus().savedProperties.showFireTutorial;
		}
		
	}
	
	void OnDisable(){
		DisableInterface();
	}
	
	private void PerformButtonClickActions(GameObject button)
	{
		// Each transform button sends its clicked event only when no TimeCounter(Clone) object
		// exists. It then records the button for ChangeButton and drops click handling until
		// CarAnimation adds it back; a blocked click leaves handling on.
		DebugMessages.Write("PerformButtonClickActions" + button.name);
		if(button.name == TransformButtons.TruckButton.ToString() && !GameObject.Find("TimeCounter(Clone)"))
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonTransform);
			currentTransformButton=button;
			playerInputController.TriggerScreenControllClickedEvent(Keys.transformTruck);
			RemoveClickActions();
		}
		if(button.name == TransformButtons.GunButton.ToString() )
		{
			if(!GameObject.Find("TimeCounter(Clone)"))
			{
				// The first gun click while the saved flag is set shows the fire arrow; the field
				// then stays false until ChangeButton rereads it.
				if(showFireTutorial)
				{
					Singleton<LevelController>.Instance.ShowFireArrow();
					showFireTutorial=false;
				}
				Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonTransform);
				currentTransformButton=button;
				playerInputController.TriggerScreenControllClickedEvent(Keys.transformGun);
				RemoveClickActions();
			}
		}
		else
		{
			// A click on any button other than GunButton removes the fire arrow.
			Singleton<LevelController>.Instance.tutorialManager.DestroyFireArrow();
		}
		if(button.name == TransformButtons.DrillButton.ToString() && !GameObject.Find("TimeCounter(Clone)"))
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonTransform);
			currentTransformButton=button;
			playerInputController.TriggerScreenControllClickedEvent(Keys.transformDrill);
			RemoveClickActions();
		}
		if(button.name == TransformButtons.HelicopterButton.ToString() && !GameObject.Find("TimeCounter(Clone)"))
		{
			Singleton<GameManager>.Instance.GetSoundManager().AddFxSound(SoundNames.HUD_ButtonTransform);
			currentTransformButton=button;
			playerInputController.TriggerScreenControllClickedEvent(Keys.Helicopter);
			RemoveClickActions();
		}
	}
	
	public void PerformButtonPressedActions(UnityEngine.Object button)
	{
		// Each of the five on-screen controls maps to one key, and PerformButtonUpActions sends
		// the release for the same key, so a held control stays pressed until lifted.
		DebugMessages.Write(" pressed action " + button.name);
		if (button.name == AllButtons.AccelerationButton_InGameInterface.ToString()) 
		{
			playerInputController.TriggerScreenControllPressedEvent(Keys.up);
		} 
		if(button.name == AllButtons.BrakeButton_InGameInterface.ToString())
		{
			playerInputController.TriggerScreenControllPressedEvent(Keys.down);
		}
		if(button.name == AllButtons.BackButton_InGameInterface.ToString())
		{
			playerInputController.TriggerScreenControllPressedEvent(Keys.left);
		}
		if(button.name == AllButtons.FrontButton_InGameInterface.ToString())
		{
			playerInputController.TriggerScreenControllPressedEvent(Keys.right);
		}
		if(button.name == AllButtons.FireButton_InGameInterface.ToString())
		{
			playerInputController.TriggerScreenControllPressedEvent(Keys.fire);
		}
	}
	
	public void PerformButtonUpActions(UnityEngine.Object button)
	{
		if (button.name == AllButtons.AccelerationButton_InGameInterface.ToString()) 
		{
			playerInputController.TriggerScreenControllReleasedEvent(Keys.up);
		} 
		if(button.name == AllButtons.BrakeButton_InGameInterface.ToString())
		{
			playerInputController.TriggerScreenControllReleasedEvent(Keys.down);
		}

		if(button.name == AllButtons.BackButton_InGameInterface.ToString())
		{
			playerInputController.TriggerScreenControllReleasedEvent(Keys.left);
		}
		if(button.name == AllButtons.FrontButton_InGameInterface.ToString())
		{
			playerInputController.TriggerScreenControllReleasedEvent(Keys.right);
		}
		if(button.name == AllButtons.FireButton_InGameInterface.ToString())
		{
			playerInputController.TriggerScreenControllReleasedEvent(Keys.fire);
		}
	}
	
	void Update()
	{
		// Polling stops off the in-game panel and while clicks are blocked, e.g. during the first
		// second after the button list is built.
		if(GameManager.curPanel != PanelType.InGame ) return;
		if (!GameManager.canClick)
			return;
		
		KeyCode okkeyCode=(KeyCode)10;
		
		
		// Fire is sent as pressed on every frame that any of these keys or Space is held, and
		// released on key up below.
		if(Input.GetKey(KeyCode.JoystickButton0)||Input.GetKey (okkeyCode)||Input.GetKey(KeyCode.Return))
		{
			playerInputController.TriggerScreenControllPressedEvent(Keys.fire);
		}
		
		// The stick has a dead zone of 0.3: -0.5 gives dpad -1 and sends the brake key, 0.2 gives
		// 0 and sends nothing, and 0.8 gives 1 and sends the throttle key.
		GameControlller.dpad = 0;
		if(Input.GetAxis("Horizontal")<-0.3f)
		{
			GameControlller.dpad=-1;
		}
		if(Input.GetAxis("Horizontal")>0.3f)
		{
			GameControlller.dpad=1;
		}
		
		if(Input.GetKey(KeyCode.LeftArrow) ||GameControlller.dpad==-1 )
		{
			playerInputController.TriggerScreenControllPressedEvent(Keys.down);
		}
		
		if (Input.GetKey (KeyCode.RightArrow)||GameControlller.dpad==1) {
			playerInputController.TriggerScreenControllPressedEvent (Keys.up);
		}
		//fire
		if(Input.GetKey(KeyCode.Space))
		{
			playerInputController.TriggerScreenControllPressedEvent(Keys.fire);
		}
		
		
		// Each key finds the button that now carries its name, so ChangeButton can rename that
		// button after the transform; keys 1 to 4 pick truck, gun, drill and helicopter.
		if(Input.GetKeyDown(KeyCode.Alpha1) && currentTransformTaste!=1 )
		{
			currentTransformButton=Array.Find(buttons, b => b.name == TransformButtons.TruckButton.ToString());
			playerInputController.TriggerScreenControllClickedEvent(Keys.transformTruck);
		}
		if(Input.GetKeyDown(KeyCode.Alpha2) && currentTransformTaste!=2 )
		{
			currentTransformButton=Array.Find(buttons, b => b.name == TransformButtons.GunButton.ToString());
			playerInputController.TriggerScreenControllClickedEvent(Keys.transformGun);
		}
		if(Input.GetKeyDown(KeyCode.Alpha3)&& currentTransformTaste!=3 )
		{
			currentTransformButton=Array.Find(buttons, b => b.name == TransformButtons.DrillButton.ToString());
			playerInputController.TriggerScreenControllClickedEvent(Keys.transformDrill);
		}
		if(Input.GetKeyDown(KeyCode.Alpha4)&& currentTransformTaste!=4 )
		{
			currentTransformButton=Array.Find(buttons, b => b.name == TransformButtons.HelicopterButton.ToString());
			playerInputController.TriggerScreenControllClickedEvent(Keys.Helicopter);
		}
			
		
		
		
		if(Input.GetKeyUp(KeyCode.JoystickButton0)||Input.GetKeyUp (okkeyCode)||Input.GetKeyUp(KeyCode.Return))
		{
			playerInputController.TriggerScreenControllReleasedEvent(Keys.fire);
		}
		
		// The stick leaving a side releases the brake or throttle it held, once.
		if(Input.GetKeyUp(KeyCode.LeftArrow)||(lastDpad==-1&&GameControlller.dpad!=-1))
		{
			playerInputController.TriggerScreenControllReleasedEvent(Keys.down);
		}
		if(Input.GetKeyUp(KeyCode.RightArrow)||(lastDpad==1&&GameControlller.dpad!=1))
		{
			playerInputController.TriggerScreenControllReleasedEvent(Keys.up);
		}
		// Kept for the next frame's release check above.
		lastDpad=GameControlller.dpad;
		//fire1 pc up
		if(Input.GetKeyUp(KeyCode.Space))
		{
			playerInputController.TriggerScreenControllReleasedEvent(Keys.fire);
		}
	}
	
	/// <summary>
	/// Maps GameManager.buttonIndex 0 to 2 to Button1 to Button3 of the in-game view and passes the
	/// child carrying the BoxCollider to the click handler, whose name checks pick the transform;
	/// other indices do nothing. The handler is called directly, not through the onButtonDown
	/// subscription.
	/// </summary>
	public void JoyHandHandlerOK ()
	{
		switch (GameManager.buttonIndex) {
		case 0:
			PerformButtonClickActions (InGameInterfaceView.Instance.Button1.GetComponentInChildren<BoxCollider>().gameObject);
			break;
		case 1:
			PerformButtonClickActions (InGameInterfaceView.Instance.Button2.GetComponentInChildren<BoxCollider>().gameObject);
			break;
		case 2:
			PerformButtonClickActions (InGameInterfaceView.Instance.Button3.GetComponentInChildren<BoxCollider>().gameObject);
			break;
		}
	}
}
