/*
 * Estimates the Android screen diagonal in inches from pixel counts and DPI (width/XDPI and
 * height/YDPI, then Pythagoras) and sorts the device by it. Both static methods recompute the size
 * and store it in the shared static fields, so androidDevSize holds the latest result.
 */
using UnityEngine;

public class AndroidDeviceCheck : MonoBehaviour
{
		public static double androidDevSize;
		static float screenWidth;
		static float screenHeight;
		
		void Start ()
		{
	
		}
		
		public static bool isAndroidPhone ()
		{
				screenWidth = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
				screenHeight = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
				androidDevSize = Mathf.Sqrt (Mathf.Pow (screenWidth, 2) + Mathf.Pow (screenHeight, 2));
				// Example: a 3 by 5 inch screen gives a diagonal of about 5.83, so this returns
				// true; only values above 6 count as not a phone.
				if (androidDevSize > 6) {
						return false;
				} else {
						return true;
				}
		}

		public static string androidDevType ()
		{
				screenWidth = DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.XDPI;
				screenHeight = DisplayMetricsAndroid.HeightPixels / DisplayMetricsAndroid.YDPI;
				androidDevSize = Mathf.Sqrt (Mathf.Pow (screenWidth, 2) + Mathf.Pow (screenHeight, 2));
				// All bounds are strict, so a diagonal of exactly 6 or 8, or of 11 and more,
				// reaches the last branch.
				if (androidDevSize > 6 && androidDevSize < 8) {
						return "androidTAB7inches";
				} else if (androidDevSize > 8 && androidDevSize < 11) {
						return "androidTAB10inches";
				} else if (androidDevSize < 6) {
						return "androidPhone";
				} else {
						return "checkforkindle";
				}
		}

		public static string chekDeviceName ()
		{
				return SystemInfo.deviceModel;
		}
}
