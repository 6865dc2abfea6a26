/*
 * These are the event signatures shared across the game: loader, buttons, pickups, life, form
 * changes, car animations and player commands. Each event passes the button object, the collected
 * kind, the life value, a form number or a command.
 */
using UnityEngine;

public delegate void LoadingDone(LoadMessages error);

public delegate void CloudLoadingDone(LoadMessages error);

public delegate void LogoAnimationComplete();

public delegate void VideoComplete();

public delegate void InterfaceWasLoaded(string interfaceName);

public delegate void ButtonDown(GameObject button);

public delegate void ButtonPressed(GameObject button);

public delegate void ButtonUp(GameObject button);

public delegate void ObjectColected(Colectables colectedObject);

public delegate void LifeChanged(float currentLife, bool up);

public delegate void NextTransform(TransformMode transformMode);

public delegate void CarAnimationComplete(int currentTransform);

public delegate void CarAnimationReverseComplete(int currentTransform, int oldTransform);

public delegate void PlayerCommand(Keys key);
