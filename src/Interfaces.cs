/*
 * These are the contracts between the game's services: saving, cloud saving, language, logo,
 * video, the scene loader, pointer input, sound, the car and player commands. Most pair their
 * calls with an event that reports completion or input back to subscribers.
 */
using UnityEngine;

/// <summary>Loads a saved T; null when there is none.</summary>
public interface ISave<T>
{
	event LoadingDone onLoadingDone;

	T Load();
}

public interface ICloudSave<T>
{
	event CloudLoadingDone onCloudLoadingDone;

	void Load();
}

public interface IMultilanguage
{
	void ReadXML(string fileName);

	void SetCurrentLanguage(SuportedLanguages language);
}

public interface ILogo
{
	event LogoAnimationComplete onLogoAnimationComplete;

	void ShowLogo();

	void DestroyLogo();
}

public interface IVideo
{
	event VideoComplete onVideoComplete;

	void ShowVideo();

	void DestroyVideo();
}

public interface ILoader
{
	event InterfaceWasLoaded onInterfaceWasLoaded;

	void LoadNewScene(string sceneName, bool loadInterface, LoadingDirection direction);

	/// <summary>
	/// Lets code other than the loader raise the loaded event.
	/// </summary>
	void TriggerInterfaceWasLoadedEvent(string interfaceName);
}

public interface IInput
{
	event ButtonDown onButtonDown;

	event ButtonPressed onButtonPressed;

	event ButtonUp onButtonUp;

	void SetCamera(Camera camera);
}

public interface ISound
{
	void InitializeSoundManager(GameObject listener, float fxVolume, float musicVolume, AllSounds allSounds);

	void AddFxSound(SoundNames sound);
}

public interface ICar
{
	event ObjectColected onObjectColected;

	void InitializePositionForColectables();
}

public interface IPlayerInput
{
	event PlayerCommand onScreenControllPressed;

	event PlayerCommand onScreenControllReleased;

	event PlayerCommand onScreenControllClicked;

	/// <summary>
	/// These let the input view raise the command events from outside the implementing object.
	/// </summary>
	void TriggerScreenControllPressedEvent(Keys key);

	void TriggerScreenControllReleasedEvent(Keys key);

	void TriggerScreenControllClickedEvent(Keys key);
}

/// <summary>
/// These declare no members; TweenManager implements the first one.
/// </summary>
public interface ITweenAnimation
{
}

public interface IMenuController
{
}
