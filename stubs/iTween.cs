// Stand-in for the iTween tween script: MoveTo alone, moving the object in a straight line.
using UnityEngine;

/// <summary>
/// Moves its object to a position over a time, frame by frame, then removes itself.
/// </summary>
public class iTween : MonoBehaviour
{
	private Vector3 from;
	private Vector3 to;
	private float duration;
	private float elapsed;

	public static void MoveTo(GameObject target, Vector3 position, float time)
	{
		iTween tween = target.AddComponent<iTween>();
		tween.from = target.transform.position;
		tween.to = position;
		tween.duration = time;
	}

	private void Update()
	{
		elapsed += Time.deltaTime;
		transform.position = Vector3.Lerp(from, to, elapsed / duration);
		if (elapsed >= duration)
		{
			Destroy(this);
		}
	}
}
