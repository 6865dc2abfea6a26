/*
 * Moves the truck each frame by its speed, which held commands raise or lower and friction wears
 * down, and handles what it touches by tag. Pickups fly to the coin text and raise
 * onObjectColected, form triggers raise onNextTransform, obstacles lower LevelController.carLife
 * and raise onLifeChanged, and Finish ends the level. InitializePositionForColectables sets the
 * pickups' flight target, which is otherwise the origin.
 */
using System;
using UnityEngine;

/// <summary>
/// The truck in one of its forms: drives on the held commands, picks up what it runs into, takes
/// damage from obstacles and ends the level at the finish.
/// </summary>
public class GenericCar : MonoBehaviour, ICar
{
	/// <summary>
	/// These events are static, so listeners stay subscribed when LevelController swaps in a new
	/// car script.
	/// </summary>
	public static event LifeChanged onLifeChanged;

	public static event NextTransform onNextTransform;

	public event ObjectColected onObjectColected;

	public CarTransforms form;

	public float speed;

	/// <summary>Degrees, positive when tilted back.</summary>
	public float tilt;

	public float acceleration = 10f;

	public float brake = 20f;

	public float friction = 2f;

	public float maxSpeed = 20f;

	public float obstacleDamage = 25f;

	private Vector3 colectablesTarget;

	public void InitializePositionForColectables()
	{
		colectablesTarget = GameObject.Find("CoinsText").transform.position;
	}

	/// <summary>A command held for this frame.</summary>
	public void Pressed(Keys key)
	{
		float step = Time.deltaTime;
		if (key == Keys.up)
		{
			// Effects scale with the frame time: at 0.02 s, a held up command adds 10 × 0.02 = 0.2
			// to speed, reaching the cap of 20 after 100 frames.
			speed = Mathf.Min(maxSpeed, speed + acceleration * step);
		}
		if (key == Keys.down)
		{
			speed = Mathf.Max(0f, speed - brake * step);
		}
		if (key == Keys.left || key == Keys.right)
		{
			// Left tilts back at 90 degrees a second and right tilts forward, clamped to ±30.
			tilt = Mathf.Clamp(tilt + (key == Keys.left ? 90f : -90f) * step, -30f, 30f);
		}
		if (key == Keys.fire && form == CarTransforms.Gun)
		{
			RaycastHit hit;
			if (Physics.Raycast(transform.position, Vector3.right, out hit, 30f) && hit.collider.tag == "Obstacle")
			{
				Debug.Log("Shot " + hit.collider.name);
				Destroy(hit.collider.gameObject);
			}
		}
		if (key == Keys.fire && form == CarTransforms.Helicopter)
		{
			transform.position += new Vector3(0f, 4f * step, 0f);
		}
	}

	/// <summary>Letting go of a tilt levels the car.</summary>
	public void Released(Keys key)
	{
		if (key == Keys.left || key == Keys.right)
		{
			tilt = 0f;
		}
	}

	private void Update()
	{
		speed = Mathf.Max(0f, speed - friction * Time.deltaTime);
		Vector3 p = transform.position;
		transform.position = new Vector3(p.x + speed * Time.deltaTime, Mathf.Max(0f, p.y - 2f * Time.deltaTime), p.z);
	}

	private void OnTriggerEnter(Collider other)
	{
		Colectables colected;
		TransformMode mode;
		// A tag is tried as a collectable, then as a form, then as Obstacle or Finish;
		// Enum.TryParse matches case-sensitively.
		if (Enum.TryParse(other.tag, out colected))
		{
			// Disabling the collider stops the same item from being collected again during its
			// half-second flight.
			other.enabled = false;
			iTween.MoveTo(other.gameObject, colectablesTarget, 0.5f);
			Destroy(other.gameObject, 0.5f);
			if (onObjectColected != null)
			{
				onObjectColected(colected);
			}
		}
		else if (Enum.TryParse(other.tag, out mode))
		{
			if (onNextTransform != null)
			{
				onNextTransform(mode);
			}
		}
		else if (other.tag == "Obstacle")
		{
			LevelController.carLife = Mathf.Max(0f, LevelController.carLife - obstacleDamage);
			if (onLifeChanged != null)
			{
				onLifeChanged(LevelController.carLife, false);
			}
		}
		else if (other.tag == "Finish")
		{
			Singleton<LevelController>.Instance.Finish();
		}
	}
}
