/*
 * Holds the HUD references that the level scripts change. The three-slot arrays are indexed by
 * transform button, with slot i standing for form i + 1.
 */
using UnityEngine;

/// <summary>
/// The HUD's parts that the level's scripts change.
/// </summary>
public class InGameInterfaceController : GenericInterfaceController
{
	public GameObject damageIndicator;

	public Transform SelectItem;

	public GameObject[] buttons = new GameObject[3];

	public GameObject[] buttonIcons = new GameObject[3];

	public Sprite[] buttonSprites;

	public GameObject[] lightIcons = new GameObject[3];

	public Sprite[] lightSprites;

	public SpriteRenderer fireButtonIcon;

	public Sprite fireIcon;

	public Sprite chopperIcon;

	public GameObject leftArrow;

	public GameObject rightArrow;
}
