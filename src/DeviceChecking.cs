using UnityEngine;

public static class DeviceChecking
{
	/// <summary>True when the GPU has the memory for the high quality level.</summary>
	public static bool GPUCapability()
	{
		return SystemInfo.graphicsMemorySize >= 512;
	}
}
