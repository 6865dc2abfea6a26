using UnityEngine;

/// <summary>
/// Points an arrow at the fire button while the fire tutorial is on.
/// </summary>
public class TutorialManager
{
	private GameObject fireArrow;

	public void ShowFireArrow()
	{
		fireArrow = new GameObject("FireArrow");
		fireArrow.transform.parent = GameObject.Find(AllButtons.FireButton_InGameInterface.ToString()).transform;
		fireArrow.transform.localPosition = Vector3.zero;
	}

	public void DestroyFireArrow()
	{
		Object.Destroy(fireArrow);
	}
}
