/*
 * While enabled, pulses its object's scale and tints its sprite. SetDefaultScale restores the
 * scale saved in Awake and switches the pulsing off.
 */
using UnityEngine;

/// <summary>
/// While enabled, the transform button pulses in PlayerInputView.iconColor.
/// </summary>
public class ScaleTransformButton : MonoBehaviour
{
	private Vector3 defaultScale;

	private void Awake()
	{
		defaultScale = transform.localScale;
	}

	private void Update()
	{
		// The scale swings between 0.85 and 1.15 times the default, about 1.6 cycles a second.
		transform.localScale = defaultScale * (1f + 0.15f * Mathf.Sin(Time.time * 10f));
		GetComponent<SpriteRenderer>().color = PlayerInputView.iconColor;
	}

	public void SetDefaultScale()
	{
		transform.localScale = defaultScale;
		GetComponent<SpriteRenderer>().color = PlayerInputView.iconColorDefault;
		enabled = false;
	}
}
