/*
 * When the pointer goes down, it casts from the set camera, or from the global GUI camera when
 * none is set, and the hit object becomes the pressed button. While the pointer is held, that
 * button is reported every frame; on release it is reported once and then cleared.
 */
using UnityEngine;

/// <summary>
/// Casts the pointer from the camera onto the buttons' colliders and reports press, hold and release.
/// </summary>
public class InputManager : MonoBehaviour, IInput
{
	public event ButtonDown onButtonDown;

	public event ButtonPressed onButtonPressed;

	public event ButtonUp onButtonUp;

	private Camera inputCamera;

	private GameObject pressedButton;

	public void SetCamera(Camera camera)
	{
		inputCamera = camera;
	}

	private void Update()
	{
		RaycastHit hit;
		if (Input.GetMouseButtonDown(0) && Physics.Raycast((inputCamera ? inputCamera : CameraManagerGlobal.guiCamera).ScreenPointToRay(Input.mousePosition), out hit))
		{
			pressedButton = hit.collider.gameObject;
			if (onButtonDown != null)
			{
				onButtonDown(pressedButton);
			}
		}
		if (Input.GetMouseButton(0) && pressedButton && onButtonPressed != null)
		{
			onButtonPressed(pressedButton);
		}
		if (Input.GetMouseButtonUp(0) && pressedButton)
		{
			if (onButtonUp != null)
			{
				onButtonUp(pressedButton);
			}
			pressedButton = null;
		}
	}
}
