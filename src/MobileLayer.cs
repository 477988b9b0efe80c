using UnityEngine;

/// <summary>
/// Tells what kind of device the game runs on.
/// </summary>
public class MobileLayer {

	/// <summary>
	/// A common (low-end) phone has 2 GB of memory or less.
	/// </summary>
	public static bool isCommonPhone(){
		return SystemInfo.systemMemorySize <= 2048;
	}
}
