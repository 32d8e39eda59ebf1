/*
 * Answers device questions through the package manager and the file system: whether a package is
 * installed, whether signs of root access exist, which home launcher is active, and what codename
 * an API level has. Root detection probes fixed file paths first, then listed packages, and stops
 * at the first hit. Lookups that can throw are caught and turned into false or null, so these
 * methods do not throw on a failed lookup.
 */
using Android.Content;
using Android.Content.PM;
using System;
using System.IO;

namespace AndroidUtilities.Utilities
{
    public class OsUtilities
    {
        /// <summary>
        /// Paths whose existence counts as evidence of root; all are checked before any package
        /// query.
        /// </summary>
        private static readonly string[] RootAccessFiles = new[] { "/system/app/Superuser.apk", "/system/xbin/su", "/system/bin/su", "/sbin/su", "/system/su", "/system/bin/.ext/.su", "/system/usr/we-need-root/su-backup", "/system/xbin/mu" };
        /// <summary>
        /// Package names whose installation counts as evidence of root.
        /// </summary>
        private static readonly string[] RootAccessPackages = new[] { "com.noshufou.android.su", "com.thirdparty.superuser", "eu.chainfire.supersu", "com.koushikdutta.superuser" };

        public static bool IsPackageInstalled(Context context, string packageName)
        {
            try
            {
                // GetPackageInfo throws for a package that is not installed, so the catch below is
                // the normal not-installed path. The null check covers a null return.
                return context.PackageManager.GetPackageInfo(packageName, PackageInfoFlags.MetaData) != null;
            }
            catch (Exception)
            {
            }

            return false;
        }

        public static bool IsRootedDevice(Context context)
        {
            // Any one existing path returns true at once. A path whose check throws is treated as
            // absent, and the loop moves on.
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

            // Reached only when no listed path exists; returns true on the first installed
            // package.
            foreach (var package in RootAccessPackages)
            {
                if (IsPackageInstalled(context, package))
                {
                    return true;
                }
            }

            return false;
        }

        public static string GetActiveLauncherName(Context context)
        {
            try
            {
                // An ACTION_MAIN intent with CATEGORY_HOME resolves to the home-screen activity.
                // MatchDefaultOnly limits matches to activities that declare the default category.
                using (var intent = new Intent(Intent.ActionMain))
                {
                    intent.AddCategory(Intent.CategoryHome);

                    using (var info = context.PackageManager.ResolveActivity(intent, PackageInfoFlags.MatchDefaultOnly))
                    {
                        // The package name is the fallback when the label cannot be loaded or is
                        // blank.
                        var name = info.ActivityInfo.PackageName;

                        try
                        {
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
                // Any failure gives null, including a null ResolveActivity result, which makes
                // info.ActivityInfo throw.
                return null;
            }
        }

        /// <summary>
        /// Gives the codename of an Android API level as its Build.VERSION_CODES entry names it,
        /// e.g. 21 gives "Lollipop" and 33 "Tiramisu"; null for levels not listed.
        /// </summary>
        public static string ApiVersionToCodename(int apiVersion)
        {
            switch (apiVersion)
            {
                case 1: return "Base";
                case 2: return "Base 1.1";
                case 3: return "Cupcake";
                case 4: return "Donut";
                case 5: return "Eclair";
                case 6: return "Eclair 0.1";
                case 7: return "Eclair MR1";
                case 8: return "Froyo";
                case 9: return "Gingerbread";
                case 10: return "Gingerbread MR1";
                case 11: return "Honeycomb";
                case 12: return "Honeycomb MR1";
                case 13: return "Honeycomb MR2";
                case 14: return "Ice Cream Sandwich";
                case 15: return "Ice Cream Sandwich MR1";
                case 16: return "Jelly Bean";
                case 17: return "Jelly Bean MR1";
                case 18: return "Jelly Bean MR2";
                case 19: return "KitKat";
                case 20: return "KitKat Watch";
                case 21: return "Lollipop";
                case 22: return "Lollipop MR1";
                case 23: return "Marshmallow";
                case 24: return "Nougat";
                case 25: return "Nougat MR1";
                case 26: return "Oreo";
                case 27: return "Oreo MR1";
                case 28: return "Pie";
                // From 29 on Android's public names are plain numbers; the codenames are the
                // desserts behind Q, R, S and S_V2.
                case 29: return "Quince Tart";
                case 30: return "Red Velvet Cake";
                case 31: return "Snow Cone";
                case 32: return "Snow Cone v2";
                case 33: return "Tiramisu";
                case 34: return "Upside Down Cake";
                case 35: return "Vanilla Ice Cream";
                case 36: return "Baklava";
                // Zero, negative levels and levels above 36 land here.
                default: return null;
            }
        }

        /// <summary>
        /// A null level, as for an app whose manifest gives none, has no codename.
        /// </summary>
        public static string ApiVersionToCodename(int? apiVersion)
        {
            return apiVersion.HasValue ? ApiVersionToCodename(apiVersion.Value) : null;
        }
    }
}
