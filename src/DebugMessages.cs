using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Logs the game's progress messages and, when printToScreen is set, draws the latest on screen.
/// </summary>
public class DebugMessages : MonoBehaviour
{
	public static bool printToScreen;

	private static List<string> latest = new List<string>();

	public static void Write(string message)
	{
		Debug.Log(message);
		latest.Add(message);
		if (latest.Count > 10)
		{
			latest.RemoveAt(0);
		}
	}

	private void OnGUI()
	{
		GUI.Label(new Rect(10, 10, 600, 400), string.Join("\n", latest));
	}
}
