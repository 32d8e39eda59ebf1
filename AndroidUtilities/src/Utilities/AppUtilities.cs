/*
 * Reads an installed package's version as "VersionName (code)" from the package manager, choosing
 * the version-code property by the running Android level. On failure the lookup gives null, or an
 * empty string for the app's own version.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.OS;

namespace AndroidUtilities.Utilities
{
    public class AppUtilities
    {
        public static string GetAppVersion(Context context)
        {
            try
            {
                // The "??" turns the null that the two-argument overload returns on failure into
                // an empty string.
                return GetAppVersion(context, context.PackageName) ?? "";
            }
            catch (Exception)
            {
            }
            return "";
        }

        public static string GetAppVersion(Context context, string package)
        {
            try
            {
                PackageInfo pInfo = context.PackageManager.GetPackageInfo(package, 0);
                var vc = GetVersionCode(pInfo);
                // For example, VersionName "1.2" with code 45 gives "1.2 (45)". A null code gives
                // "1.2 ()".
                return pInfo.VersionName + " (" + vc + ")";
            }
            catch (Exception)
            {
            }
            return null;
        }

        public static long? GetVersionCode(PackageInfo packageInfo)
        {
            if (packageInfo == null)
                return null;

            try
            {
                #pragma warning disable CA1416
                // From API 28 (P) the 64-bit LongVersionCode is read. Older levels only have the
                // int VersionCode, which is widened to long.
                return Build.VERSION.SdkInt >= BuildVersionCodes.P ? packageInfo.LongVersionCode : packageInfo.VersionCode;
                #pragma warning restore CA1416
            }
            catch
            {
            }

            return null;
        }
    }
}
