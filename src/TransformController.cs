using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the truck's arrival and its transforms: slow motion, the old form's reverse animation, the
/// car script swapped for the new form, then the new form's animation. The art is not here: each
/// animation is a timed wait.
/// </summary>
public class TransformController : MonoBehaviour
{
	public static event CarAnimationComplete onCarAnimationComplete;

	public static event CarAnimationReverseComplete onCarAnimationReverseComplete;

	public float animationTime = 0.5f;

	public float slowMotionScale = 0.3f;

	private int form;

	private bool transforming;

	private IEnumerator Start()
	{
		yield return new WaitForSeconds(animationTime);
		AnimationComplete(0);
	}

	public void Clicked(Keys key)
	{
		int newForm = key == Keys.transformGun ? 1 : key == Keys.transformDrill ? 2 : key == Keys.Helicopter ? 3 : key == Keys.transformTruck ? 0 : -1;
		if (newForm >= 0 && !transforming)
		{
			StartCoroutine(Transform(newForm));
		}
	}

	private IEnumerator Transform(int newForm)
	{
		transforming = true;
		GameManager.useSlowMotion = true;
		Time.timeScale = slowMotionScale;
		yield return new WaitForSeconds(animationTime);
		int oldForm = form;
		form = newForm;
		GenericCar oldCar = GetComponent<GenericCar>();
		GenericCar newCar = gameObject.AddComponent<GenericCar>();
		newCar.form = (CarTransforms)newForm;
		newCar.speed = oldCar.speed;
		Singleton<LevelController>.Instance.SetCar(newCar);
		Destroy(oldCar);
		PlayerInputView.currentTransformTaste = newForm + 1;
		if (onCarAnimationReverseComplete != null)
		{
			onCarAnimationReverseComplete(newForm, oldForm);
		}
		yield return new WaitForSeconds(animationTime);
		transforming = false;
		AnimationComplete(newForm);
	}

	private void AnimationComplete(int currentTransform)
	{
		if (onCarAnimationComplete != null)
		{
			onCarAnimationComplete(currentTransform);
		}
	}
}
