using UnityEngine;

/// <summary>
/// Times the developer logo and reports when it is over.
/// </summary>
public class LogoManager : MonoBehaviour, ILogo
{
	public event LogoAnimationComplete onLogoAnimationComplete;

	public float logoTime = 2f;

	public void ShowLogo()
	{
		Invoke("LogoTimeIsUp", logoTime);
	}

	private void LogoTimeIsUp()
	{
		if (onLogoAnimationComplete != null)
		{
			onLogoAnimationComplete();
		}
	}

	public void DestroyLogo()
	{
		Destroy(this);
	}
}
