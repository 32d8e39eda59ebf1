/*
 * Works out which cross-platform engine built an Android package by matching marker strings in
 * archive entry names, manifest entries and package names. It also reads version text out of
 * selected archive entries. The three GetEngineBy methods only test the string they are given, so
 * a caller can feed them every entry and combine the answers. Both version readers open their own
 * stream on the given entry, swallow read errors, and return an empty string when nothing is
 * found.
 */
using Java.Util.Zip;

using SystemInformation.Types;

using System;
using System.IO;

namespace SystemInformation.Utilities
{
	public class AppEngineUtilities
	{
		/// <summary>
		/// Checks run top to bottom and the first match returns, so a name that fits two rules gets
		/// the earlier engine. A weaker hint goes into guessResult instead, and the method still
		/// returns AppEngine.Unknown unless a later rule matches.
		/// </summary>
		public static AppEngine GetEngineByFilename(string fileName, out AppEngine? guessResult)
		{
			guessResult = null;

			if (fileName.EndsWith("/libUE4.so", StringComparison.OrdinalIgnoreCase))
			{
				return AppEngine.Unreal;
			}

			if (
				fileName.Equals("assets/bin/Data/Resources/unity_builtin_extra", StringComparison.OrdinalIgnoreCase) ||
				fileName.Equals("assets/bin/Data/data.unity3d", StringComparison.OrdinalIgnoreCase)
			)
			{
				return AppEngine.Unity;
			}

			// This rule does not return, so checking continues. The caller usually gets Unknown
			// together with this guess.
			if (fileName.EndsWith("/libunity.so", StringComparison.OrdinalIgnoreCase))
			{
				guessResult = AppEngine.Unity;
			}

			if (fileName.Equals("assets/META-INF/AIR/application.xml", StringComparison.OrdinalIgnoreCase))
			{
				return AppEngine.AdobeAir;
			}

			if (
				fileName.EndsWith("/libcocos2dcpp.so", StringComparison.OrdinalIgnoreCase) ||
				fileName.EndsWith("/libgame.so", StringComparison.OrdinalIgnoreCase) ||
				fileName.EndsWith("/libhellolua.so", StringComparison.OrdinalIgnoreCase) ||
				fileName.EndsWith("/libcocos2d.so", StringComparison.OrdinalIgnoreCase) ||
				fileName.EndsWith("/libcocosdension.so", StringComparison.OrdinalIgnoreCase)
			)
			{
				return AppEngine.Cocos2dx;
			}

			if (fileName.EndsWith("libyoyo.so", StringComparison.OrdinalIgnoreCase))
			{
				return AppEngine.YoYo;
			}

			if (fileName.EndsWith("/libmonodroid.so", StringComparison.OrdinalIgnoreCase))
			{
				return AppEngine.Xamarin;
			}

			if (fileName.EndsWith("assets/www/cordova.js", StringComparison.OrdinalIgnoreCase))
			{
				return AppEngine.Cordova;
			}

			if (
				fileName.IndexOf("/libQt5", StringComparison.OrdinalIgnoreCase) >= 0 ||
				fileName.IndexOf("/libQt6", StringComparison.OrdinalIgnoreCase) >= 0
			)
			{
				return AppEngine.Qt;
			}

			if (fileName.EndsWith("/libcorona.so", StringComparison.OrdinalIgnoreCase))
			{
				return AppEngine.Corona;
			}

			if (
				fileName.EndsWith("/libreactnativejni.so", StringComparison.OrdinalIgnoreCase) ||
				fileName.EndsWith("/libreactnativejnifb.so", StringComparison.OrdinalIgnoreCase)
			)
			{
				return AppEngine.ReactNative;
			}

			if (fileName.EndsWith("assets/index.android.bundle", StringComparison.OrdinalIgnoreCase))
			{
				guessResult = AppEngine.ReactNative;
			}

			return AppEngine.Unknown;
		}

		/// <summary>
		/// These are substring tests on a manifest entry such as an activity or class name. The
		/// first match in this order wins, and no match yields Unknown.
		/// </summary>
		public static AppEngine GetEngineByManifestEntry(string manifestEntry)
		{
			if (
				manifestEntry.IndexOf(".CocosActivity", StringComparison.OrdinalIgnoreCase) >= 0 ||
				manifestEntry.IndexOf("org.cocos2dx.", StringComparison.OrdinalIgnoreCase) >= 0
			)
			{
				return AppEngine.Cocos2dx;
			}

			if (manifestEntry.IndexOf("org.appcelerator", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return AppEngine.Appcelerator;
			}

			if (manifestEntry.IndexOf("com.unity3d.player.UnityPlayer", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return AppEngine.Unity;
			}

			if (manifestEntry.IndexOf("com.ansca.corona.", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return AppEngine.Corona;
			}

			if (
				manifestEntry.IndexOf("com.ideaworks3d.marmalade.", StringComparison.OrdinalIgnoreCase) >= 0 ||
				manifestEntry.IndexOf("com.marmalade.studio.", StringComparison.OrdinalIgnoreCase) >= 0
			)
			{
				return AppEngine.Marmalade;
			}

			if (manifestEntry.IndexOf("com.codename1.", StringComparison.OrdinalIgnoreCase) >= 0)
			{
				return AppEngine.CodenameOne;
			}

			return AppEngine.Unknown;
		}

		public static AppEngine GetEngineByPackage(string packageName)
		{
			if (packageName.StartsWith("com.andromo.", StringComparison.OrdinalIgnoreCase))
			{
				//An app made with appbuilder from andromo
				return AppEngine.Andromo;
			}

			return AppEngine.Unknown;
		}

		/// <summary>
		/// Returns the absolute index into arr of the first zero byte at or after startIndex, not a
		/// count of characters. It returns -1 when the rest of the array holds no zero.
		/// </summary>
		private static int CharactersBeforeNull(byte[] arr, int startIndex)
		{
			for (int i = startIndex; i < arr.Length; i++)
			{
				if (arr[i] == 0) //null
				{
					return (i);
				}
			}

			return (-1);
		}

		public static string GetUnity3dVersion(ZipFile zipFile, ZipEntry entry)
		{
			string value = "";
			using Stream stream = zipFile.GetInputStream(entry);
			using BinaryReader binaryReader = new(stream);
			try
			{
				bool isDataFile = !string.IsNullOrEmpty(entry.Name) && entry.Name.Equals("assets/bin/Data/data.unity3d", StringComparison.OrdinalIgnoreCase);
				// Skips 18 leading bytes for data.unity3d and 20 for any other entry, then reads a
				// 60-byte window. A shorter entry gives a shorter array.
				int offset = isDataFile ? 18 : 20;
				byte[] arr = binaryReader.ReadBytes(offset);
				arr = binaryReader.ReadBytes(60);
				int nullIndex = CharactersBeforeNull(arr, 0);
				if (nullIndex >= 1)
				{
					value = System.Text.Encoding.UTF8.GetString(arr, 0, nullIndex);
				}
				// For other entries, an empty or two-character result triggers a second try
				// starting at index 28 of the same window. Example: a zero at index 35 yields the
				// 7 bytes at 28 to 34, while a zero at 28 yields an empty string.
				if (!isDataFile && (string.IsNullOrWhiteSpace(value) || value.Length <= 2))
				{
					offset = 28;
					nullIndex = CharactersBeforeNull(arr, offset);
					if (nullIndex >= 1)
					{
						value = System.Text.Encoding.UTF8.GetString(arr, offset, nullIndex - offset);
					}
				}
			}
			catch (Exception)
			{
			}
			binaryReader.Close();
			stream.Close();

			return value;
		}

		/// <summary>
		/// Reads the whole script as text and takes the single-quoted value that follows the first
		/// PLATFORM_VERSION_BUILD_LABEL marker.
		/// </summary>
		public static string GetCordovaVersion(ZipFile zipFile, ZipEntry entry)
		{
			string res = "";
			using Stream stream = zipFile.GetInputStream(entry);
			using StreamReader streamReader = new(stream);
			try
			{
				string cordovaJs = streamReader.ReadToEnd();
				if (!string.IsNullOrWhiteSpace(cordovaJs))
				{
					int p = cordovaJs.IndexOf("PLATFORM_VERSION_BUILD_LABEL");
					if (p >= 0)
					{
						int q1 = cordovaJs.IndexOf("'", p + 1);
						if (q1 > p)
						{
							int q2 = cordovaJs.IndexOf("'", q1 + 1);
							// Limits the quoted text to 11 characters. Example: label = '1.2.3'
							// puts the quotes 6 apart, which passes and gives 1.2.3.
							if (q2 > q1 && q2 - q1 <= 12)
							{
								res = cordovaJs.Substring(q1 + 1, q2 - (q1 + 1));
							}
						}
					}
				}
			}
			catch (Exception)
			{
			}

			streamReader.Close();
			stream.Close();

			return (res);
		}
	}
}
