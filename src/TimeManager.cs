using UnityEngine;

/// <summary>
/// Counts the level's time down to zero.
/// </summary>
public class TimeManager : MonoBehaviour
{
	private float time;

	private void Update()
	{
		UpdateTime(Time.deltaTime);
	}

	public float GetFloatTime()
	{
		return time;
	}

	/// <summary>Minutes and seconds, as "01:05".</summary>
	public string GetFormatedTime()
	{
		return ((int)time / 60).ToString("00") + ":" + ((int)time % 60).ToString("00");
	}

	/// <summary>Uses up that many seconds; a negative amount gives time back.</summary>
	public void UpdateTime(float seconds)
	{
		time = Mathf.Max(0f, time - seconds);
	}
}
