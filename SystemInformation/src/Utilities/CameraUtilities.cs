/*
 * Translates the string values of the older camera parameter API into the matching Camera2 control
 * enum values. Each converter works alone: it lowercases its input, treats null as an empty
 * string, and returns null for any value it does not recognise. Callers must therefore handle a
 * missing mapping.
 */
using Android.Hardware.Camera2;

using System;

namespace SystemInformation.Utilities
{
	public class CameraUtilities
	{
		/// <summary>
		/// Example: "50Hz" lowercases to "50hz" and gives N50hz, while "100hz" matches no case and
		/// gives null.
		/// </summary>
		public static ControlAEAntibanding? ConvertCamera1ToCamera2Antibanding(string antibandingString)
		{
			ControlAEAntibanding? res = null;

			switch (antibandingString?.ToLower() ?? "")
			{
				case "50hz": res = ControlAEAntibanding.N50hz; break;
				case "60hz": res = ControlAEAntibanding.N60hz; break;
				case "auto": res = ControlAEAntibanding.Auto; break;
				case "off": res = ControlAEAntibanding.Off; break;
			}

			return res;
		}

		/// <summary>
		/// Matching ignores case, so "Continuous-Picture" gives ContinuousPicture just as the
		/// lowercase form does.
		/// </summary>
		public static ControlAFMode? ConvertCamera1ToCamera2FocusMode(string focusModeString)
		{
			ControlAFMode? res = null;

			switch (focusModeString?.ToLower() ?? "")
			{
				case "auto": res = ControlAFMode.Auto; break;
				case "continuous-picture": res = ControlAFMode.ContinuousPicture; break;
				case "continuous-video": res = ControlAFMode.ContinuousVideo; break;
				case "edof": res = ControlAFMode.Edof; break;
				// Both infinity and fixed collapse to Off, so the result cannot tell them apart.
				case "infinity":
				case "fixed": res = ControlAFMode.Off; break;
				case "macro": res = ControlAFMode.Macro; break;
			}

			return res;
		}

		/// <summary>
		/// Flash names map to auto-exposure modes. Torch and on become OnAlwaysFlash, auto becomes
		/// OnAutoFlash, and off keeps auto-exposure on without the flash.
		/// </summary>
		public static ControlAEMode? ConvertCamera1ToCamera2FlashMode(string flashModeString)
		{
			ControlAEMode? res = null;
			switch (flashModeString?.ToLower() ?? "")
			{
				case "auto": res = ControlAEMode.OnAutoFlash; break;
				case "off": res = ControlAEMode.On; break;
				case "on": res = ControlAEMode.OnAlwaysFlash; break;
				// Only "red-eye" maps to the red-eye variant. "torch" below shares OnAlwaysFlash
				// with "on", so those two are indistinguishable after conversion.
				case "red-eye": res = ControlAEMode.OnAutoFlashRedeye; break;
				case "torch": res = ControlAEMode.OnAlwaysFlash; break;
			}

			return res;
		}
		public static ControlEffectMode? ConvertCamera1ToCamera2ColorEffect(string colorEffectString)
		{
			ControlEffectMode? res = null;

			switch (colorEffectString?.ToLower() ?? "")
			{
				case "aqua": res = ControlEffectMode.Aqua; break;
				case "blackboard": res = ControlEffectMode.Blackboard; break;
				case "mono": res = ControlEffectMode.Mono; break;
				case "negative": res = ControlEffectMode.Negative; break;
				// The old API's "none" effect maps to Off.
				case "none": res = ControlEffectMode.Off; break;
				case "posterize": res = ControlEffectMode.Posterize; break;
				case "sepia": res = ControlEffectMode.Sepia; break;
				case "solarize": res = ControlEffectMode.Solarize; break;
				case "whiteboard": res = ControlEffectMode.Whiteboard; break;
			}

			return res;
		}

		/// <summary>
		/// Covers nine white-balance names, with "off" mapping to ControlAwbMode.Off. Any other
		/// string, including an empty one, returns null.
		/// </summary>
		public static ControlAwbMode? ConvertCamera1ToCamera2WhiteBalance(string whiteBalanceString)
		{
			ControlAwbMode? res = null;

			switch (whiteBalanceString?.ToLower() ?? "")
			{
				case "auto": res = ControlAwbMode.Auto; break;
				case "cloudy-daylight": res = ControlAwbMode.CloudyDaylight; break;
				case "daylight": res = ControlAwbMode.Daylight; break;
				case "fluorescent": res = ControlAwbMode.Fluorescent; break;
				case "incandescent": res = ControlAwbMode.Incandescent; break;
				case "shade": res = ControlAwbMode.Shade; break;
				case "twilight": res = ControlAwbMode.Twilight; break;
				case "warm-fluorescent": res = ControlAwbMode.WarmFluorescent; break;
				case "off": res = ControlAwbMode.Off; break;
			}

			return res;
		}

		/// <summary>
		/// Sixteen named scenes map onto their matching members, and "auto" is the only value that
		/// maps to Disabled.
		/// </summary>
		public static ControlSceneMode? ConvertCamera1ToCamera2SceneMode(string sceneModeString)
		{
			ControlSceneMode? res = null;

			switch (sceneModeString?.ToLower() ?? "")
			{
				// Scene "auto" means no scene mode.
				case "auto": res = ControlSceneMode.Disabled; break;
				case "action": res = ControlSceneMode.Action; break;
				case "barcode": res = ControlSceneMode.Barcode; break;
				case "beach": res = ControlSceneMode.Beach; break;
				case "candlelight": res = ControlSceneMode.Candlelight; break;
				case "fireworks": res = ControlSceneMode.Fireworks; break;
				case "hdr": res = ControlSceneMode.Hdr; break;
				case "landscape": res = ControlSceneMode.Landscape; break;
				case "night": res = ControlSceneMode.Night; break;
				case "night-portrait": res = ControlSceneMode.NightPortrait; break;
				case "party": res = ControlSceneMode.Party; break;
				case "portrait": res = ControlSceneMode.Portrait; break;
				case "snow": res = ControlSceneMode.Snow; break;
				case "sports": res = ControlSceneMode.Sports; break;
				case "steadyphoto": res = ControlSceneMode.Steadyphoto; break;
				case "sunset": res = ControlSceneMode.Sunset; break;
				case "theatre": res = ControlSceneMode.Theatre; break;
			}

			return res;
		}
	}
}
