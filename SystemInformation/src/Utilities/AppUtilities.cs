/*
 * Maps a screen density bucket to a pixel size for the app launcher icon.
 */
using Android.Util;

namespace SystemInformation.Utilities
{
	public class AppUtilities
	{
		/// <returns>Returns a value suitable for use in function like Android.Graphics.Bitmap.CreateScaledBitmap</returns>
		/// <remarks>
		/// 48dp applications launch icon
		/// ref: https://developer.android.com/guide/practices/ui_guidelines/icon_design#icon_types
		/// </remarks>
		public static int GetPreferredAppIconSize(DisplayMetricsDensity displayMetricsDensity)
		{
			// Each size is 48 scaled by the bucket's dots per inch over 160. For example, High at
			// 240 dpi gives 48*240/160 = 72, and Tv at 213 gives 63.9, stored as 64. Any density
			// not listed keeps this default, the Xxhigh size of 144.
			int res = 144;
			switch (displayMetricsDensity)
			{
				case DisplayMetricsDensity.Low:
					res = 36;
					break;

				case DisplayMetricsDensity.Medium:
					res = 48;
					break;

				case DisplayMetricsDensity.Tv:
					res = 64;
					break;

				case DisplayMetricsDensity.High:
					res = 72;
					break;

				case DisplayMetricsDensity.N260:
					res = 78;
					break;

				case DisplayMetricsDensity.N280:
					res = 84;
					break;

				case DisplayMetricsDensity.N300:
					res = 90;
					break;

				case DisplayMetricsDensity.Xhigh:
					res = 96;
					break;

				case DisplayMetricsDensity.N340:
					res = 102;
					break;

				case DisplayMetricsDensity.N360:
					res = 108;
					break;

				case DisplayMetricsDensity.N400:
					res = 120;
					break;

				case DisplayMetricsDensity.Xxhigh:
					res = 144;
					break;

				case DisplayMetricsDensity.N560:
					res = 168;
					break;

				case DisplayMetricsDensity.Xxxhigh:
					res = 192;
					break;
			}

			return (res);
		}
	}
}
