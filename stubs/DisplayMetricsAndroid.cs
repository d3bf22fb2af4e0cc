// Stand-in for the DisplayMetricsAndroid plug-in: the device's pixel size and dpi, read from Screen.
using UnityEngine;

public static class DisplayMetricsAndroid
{
	public static int WidthPixels { get { return Screen.width; } }
	public static int HeightPixels { get { return Screen.height; } }
	public static float XDPI { get { return Screen.dpi; } }
	public static float YDPI { get { return Screen.dpi; } }
}
