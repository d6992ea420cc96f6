using UnityEngine;

public static class DeviceInfo {
	/// <summary>
	/// Screens with a diagonal of 7 inches or more count as tablets.
	/// </summary>
	public static bool IsTablet {
		get {
			double inch = System.Math.Sqrt((double)Screen.width * Screen.width + (double)Screen.height * Screen.height) / Screen.dpi;
			return inch >= 7f;
		}
	}
}
