using Android.Content;
using Android.Content.PM;
using System;
using System.IO;

namespace AndroidUtilities.Utilities
{
    public class OsUtilities
    {
        /// <summary>
        /// These are common locations of an su binary or superuser app. Any one found counts as
        /// rooted.
        /// </summary>
        private static readonly string[] RootAccessFiles = new[] { "/system/app/Superuser.apk", "/system/xbin/su", "/system/bin/su", "/sbin/su", "/system/su", "/system/bin/.ext/.su", "/system/usr/we-need-root/su-backup", "/system/xbin/mu" };
        private static readonly string[] RootAccessPackages = new[] { "com.noshufou.android.su", "com.thirdparty.superuser", "eu.chainfire.supersu", "com.koushikdutta.superuser" };

        public static bool IsPackageInstalled(Context context, string packageName)
        {
            try
            {
                // GetPackageInfo throws NameNotFoundException for a missing package, so false
                // comes from the catch.
                return context.PackageManager.GetPackageInfo(packageName, PackageInfoFlags.MetaData) != null;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public static bool IsRootedDevice(Context context)
        {
            // File checks run first. A check that throws, for example on denied access, is skipped
            // rather than counted as rooted.
            foreach (var file in RootAccessFiles)
            {
                try
                {
                    if (File.Exists(file))
                    {
                        return true;
                    }
                }
                catch (Exception)
                {
                }
            }

            // IsPackageInstalled never throws, so this loop needs no try.
            foreach (var package in RootAccessPackages)
            {
                if (IsPackageInstalled(context, package))
                {
                    return true;
                }
            }

            // False only means none of the listed files or packages were found.
            return false;
        }

        public static string GetActiveLauncherName(Context context)
        {
            try
            {
                using (var intent = new Intent(Intent.ActionMain))
                {
                    intent.AddCategory(Intent.CategoryHome);

                    // MatchDefaultOnly resolves the default home app. With no default chosen, this
                    // can return the system chooser instead of a launcher.
                    using (var info = context.PackageManager.ResolveActivity(intent, PackageInfoFlags.MatchDefaultOnly))
                    {
                        var name = info.ActivityInfo.PackageName;

                        try
                        {
                            // The user-visible label is preferred. The package name is kept when
                            // the label is blank or fails to load.
                            var label = info.ActivityInfo.LoadLabel(context.PackageManager);

                            name = !string.IsNullOrWhiteSpace(label) ? label : name;
                        }
                        catch
                        {
                        }

                        return name;
                    }
                }
            }
            catch
            {
                // This is also reached when nothing resolves and info is null.
                return null;
            }
        }
    }
}
