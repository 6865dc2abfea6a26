// Stand-in for the Unibiller billing plug-in: there is no store here, so nothing is ever paid.
using UnityEngine;

/// <summary>
/// Billing stand-in: starts without a store and answers every purchase unpaid.
/// </summary>
public static class Unibiller
{
	public static void Initialise(object settings)
	{
		Debug.Log("Unibiller: billing started (stand-in, no store)");
	}

	/// <summary>Always false: no purchase is paid.</summary>
	public static bool Buy(string productId)
	{
		Debug.Log("Unibiller: " + productId + " not paid");
		return false;
	}
}
