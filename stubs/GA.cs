// Stand-in for the GameAnalytics plug-in: a design event is printed, nothing is sent.
using UnityEngine;

/// <summary>
/// Analytics stand-in: GA.API.Design.NewEvent prints the event.
/// </summary>
public static class GA
{
	public static class API
	{
		public static class Design
		{
			public static void NewEvent(string eventName)
			{
				Debug.Log("GA event: " + eventName);
			}
		}
	}
}
