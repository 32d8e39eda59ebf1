/*
 * Builds and keeps a process-wide cache of installed Android apps, keyed by package name, and
 * loads each app's full details on demand. Fill does a cheap first pass in parallel over the
 * package manager's application list, storing only a label, an icon, a scaled bitmap and the
 * system flag. It also drops cached entries whose package is no longer installed. FillDetails
 * later runs FillDetailsInternal once per AppDetails to read package and application info, the APK
 * files, native libraries and manifest components. It then derives the app engine and frameworks
 * from those results.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.PM;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Runtime;
using AndroidUtilities.Utilities;
using NorvoNex.Extensions;
using SystemInformation.Entities;
using SystemInformation.Types;
using SystemInformation.Utilities;

namespace SystemInformation.DataProvider {
    /// <summary>
    /// The cache behind InstalledApps is static, so every AppInformation instance reads and fills
    /// the same dictionary, while GatherGeneration below is counted per instance.
    /// </summary>
    public class AppInformation {
        /// <summary>
        /// Describes one APK file of an app, either the base APK or one of its split APKs, filled
        /// from the file on disk by FillDetailsInternal.
        /// </summary>
        public class AppDetailsApk {
            public string ApkName { get; set; }
            public long ApkSize { get; set; }
            public bool IsApk64Bit { get; set; }
            public string DirectoryPublicSource { get; set; }
        }
        //global cache
        static ConcurrentDictionary<string, AppDetails> InstalledAppsCache { get; } = new ConcurrentDictionary<string, AppDetails>();
        //public reference
        public IReadOnlyCollection<AppDetails> InstalledApps => InstalledAppsCache.Values as IReadOnlyCollection<AppDetails>;
        /// <summary>
        /// Stamped onto each AppDetails that Fill adds. It goes up by one after any Fill call that
        /// added at least one entry, so entries from different passes carry different numbers.
        /// </summary>
        private int GatherGeneration { get; set; } = 0;

        /// <summary>
        /// The flags used for the detailed lookup, passed to both GetApplicationInfo and
        /// GetPackageInfo, so that the returned info carries components, permissions, signatures
        /// and configurations.
        /// </summary>
        private const PackageInfoFlags mainPackageInfoEnum =
            PackageInfoFlags.Activities | PackageInfoFlags.Receivers | PackageInfoFlags.Services | PackageInfoFlags.Providers |
            PackageInfoFlags.Signatures | PackageInfoFlags.MetaData | PackageInfoFlags.Instrumentation | PackageInfoFlags.SharedLibraryFiles |
            PackageInfoFlags.UriPermissionPatterns | PackageInfoFlags.Permissions | PackageInfoFlags.Configurations | PackageInfoFlags.SigningCertificates;

        /// <summary>
        /// Most fields stay null until FillDetails runs. Fill sets only Name, Icon, IconAsBitmap,
        /// IsSystemApp, PackageName and GatherGeneration.
        /// </summary>
        public class AppDetails {
            public bool IsSystemApp { get; set; } = false;
            /// <summary>
            /// Copied from the owning AppInformation's counter at the moment Fill created this
            /// entry.
            /// </summary>
            public int GatherGeneration { get; set; }
            public Drawable Icon { get; set; } = null;
            public Android.Graphics.Bitmap IconAsBitmap { get; set; } = null;
            public string Name { get; set; } = null;
            public string PackageName { get; set; } = null;
            public string VersionName { get; set; } = null;
            public long? VersionCode { get; set; } = null;
            public int? SdkVersionMinimum { get; set; } = null;
            public int? SdkVersionTarget { get; set; } = null;
            public long? InstallTime { get; set; } = null;
            public long? UpdateTime { get; set; } = null;
            /// <summary>
            /// Works with AreDetailsLoaded as a guard in FillDetails, so a second request made
            /// while a load is running does nothing.
            /// </summary>
            public bool AreDetailsLoading { get; set; } = false;
            public bool AreDetailsLoaded { get; set; } = false;

            //                Locations
            public string DirectoryData { get; set; } = null;
            public string DirectoryNativeLibrary { get; set; } = null;
            /// <summary>
            /// Write-only: the value is kept in InternalDirectorySource and has no public getter.
            /// </summary>
            public string DirectorySource {
                set => InternalDirectorySource = value;
            }
            string InternalDirectorySource = null;
            /// <summary>
            /// Get-only and appended to by FillDetailsInternal: the base APK first, then any split
            /// APKs.
            /// </summary>
            public List<AppDetailsApk> Apks { get; } = new List<AppDetailsApk>();

            //                Manifest Entries
            public List<string> Libraries { get; set; } = null;
            public List<string> SharedLibraries { get; set; } = null;
            public List<string> RequestedPermissions { get; set; } = null;
            public List<string> RequestedFeatures { get; set; } = null;
            public List<string> Activities { get; set; } = null;
            public List<string> Providers { get; set; } = null;
            public List<string> Receivers { get; set; } = null;
            public List<string> Services { get; set; } = null;
            /// <summary>
            /// Write-only like DirectorySource: the list is stored in InternalGIDs.
            /// </summary>
            public List<int> GIDs {
                set => InternalGIDs = value;
            }
            List<int> InternalGIDs = null;

            //                Specific Properties
            public AppEngine AppEngine { get; set; } = AppEngine.Unknown;
            public string AppEngineVersion { get; set; } = null;
            /// <summary>
            /// The list is created once with the object and filled with AddRange in
            /// FillDetailsInternal, so callers see the same list instance before and after loading.
            /// </summary>
            public List<SecurityUtilities.AppSignature> AppSignatures => InternalAppSignatures;
            private List<SecurityUtilities.AppSignature> InternalAppSignatures = new List<SecurityUtilities.AppSignature>();
            public List<AppFramework> AppFrameworks { get; set; } = new List<AppFramework>();
            public ApplicationCategories? Category { get; set; } = null;
        }

        /// <summary>
        /// An app counts as a system app when the System bit is set in its ApplicationInfo flags.
        /// </summary>
        static bool IsSystemPackage(PackageInfo pkgInfo) {
            return ((pkgInfo.ApplicationInfo.Flags & ApplicationInfoFlags.System) != 0);
        }

        public AppInformation(Context context) {
        }

        /// <summary>
        /// Returns a factor that scales the icon down to fit the preferred square size. It never
        /// scales up. For example, a 192x144 icon with a preferred size of 96 gives min(0.5, 0.667)
        /// = 0.5, while a 48x48 icon gives 2.0, which is clamped to 1.0.
        /// </summary>
        static float GetAppIconScaling(Drawable icon, float? preferredAppIconSize) {
            float returnVal = 1.0f;

            if (icon != null && preferredAppIconSize != null) {
                int origIconWidth = 0;
                int origIconHeight = 0;

                // Reading the intrinsic size may fail, and then both values stay 0. The check
                // below then skips scaling and the factor stays 1.0.
                try {
                    origIconWidth = icon.IntrinsicWidth;
                    origIconHeight = icon.IntrinsicHeight;
                } catch (Exception) { }

                if (origIconWidth > 0 && origIconHeight > 0 && preferredAppIconSize.Value > 0) {
                    float widthScaling = preferredAppIconSize.Value / origIconWidth;
                    float heightScaling = preferredAppIconSize.Value / origIconHeight;
                    returnVal = Math.Min(widthScaling, heightScaling);
                }
            }
            
            // The clamp keeps small icons at their own size instead of enlarging them.
            return Math.Min(returnVal, 1.0f);
        }

        /// <summary>
        /// Always excludes system apps. With blockThread set, Fill runs on the caller's thread.
        /// Otherwise it runs on the thread pool. OnComplete is called after Fill finishes in both
        /// cases.
        /// </summary>
        public async void LoadInitialData(Context context, bool blockThread, Action OnComplete) {
            if (blockThread) {
                Fill(context, false);
            }
            else {
                await Task.Run(() => Fill(context, false));
            }

            OnComplete?.Invoke();
        }

        /// <summary>
        /// Adds only packages that are not yet cached, so existing entries keep their icons and
        /// loaded details. After the parallel pass, it removes every cached key whose package is
        /// missing from this call's application list. A system app cached by an earlier call with
        /// includeSystemApps true stays cached when a later call passes false, because removal
        /// checks only whether the package is installed.
        /// </summary>
        private void Fill(Context context, bool includeSystemApps) {
            bool anyAdded = false;

            // This list is kept for the whole call, because the removal step afterwards compares
            // the cache keys against it.
            List<ApplicationInfo> allInstalledApplications = context.PackageManager.GetInstalledApplications(PackageInfoFlags.Configurations).ToList();
            Android.Util.DisplayMetricsDensity? defaultScreenDensity = Utilities.DeviceUtilities.GetDefaultScreenDensity();
            // When no default screen density is available, the preferred size stays null and
            // GetAppIconScaling returns 1.0, so icons are drawn at their intrinsic size.
            float? preferredAppIconSize = defaultScreenDensity == null ? null : (float?)Utilities.AppUtilities.GetPreferredAppIconSize(defaultScreenDensity.Value);

            //parallelism to make the app more responsive
            Parallel.ForEach(allInstalledApplications, (app) => {
                // Skips packages that are already cached, which keeps existing entries and their
                // details.
                if (!InstalledAppsCache.ContainsKey(app.PackageName)) {
                    bool isSystemApp = IsSystemPackage(context.PackageManager.GetPackageInfo(app.PackageName, PackageInfoFlags.Configurations));

                    // Checks for a system app before the icon is loaded, so skipped system apps
                    // never pay for label and icon loading.
                    if (includeSystemApps || !isSystemApp) {
                        //add to cache
                        AppDetails appDetails = new AppDetails() {
                            Name = app.LoadLabel(context.PackageManager),
                            Icon = app.LoadIcon(context.PackageManager),
                            IsSystemApp = isSystemApp
                        };

                        //resize the icon if needed
                        float appIconScaling = GetAppIconScaling(appDetails.Icon, preferredAppIconSize);
                        appDetails.IconAsBitmap = ImageUtilities.DrawableToBitmap(appDetails.Icon, appIconScaling);

                        appDetails.PackageName = app.PackageName;
                        appDetails.AreDetailsLoaded = false;
                        appDetails.GatherGeneration = GatherGeneration;

                        // TryAdd does not overwrite, so if two threads reached the same package,
                        // the first entry added wins.
                        InstalledAppsCache.TryAdd(app.PackageName, appDetails);
                        anyAdded = true;
                    }
                }
            });

            //increment the generation counter if we added anything
            GatherGeneration = GatherGeneration + (anyAdded ? 1 : 0);

            //remove the ones uninstalled since the last call
            InstalledAppsCache.Keys
                .Where((cachePackageName) => !allInstalledApplications.Any((app) => app.PackageName == cachePackageName))
                .ToList()
                .ForEach((removedAppPackageName) => InstalledAppsCache.TryRemove(removedAppPackageName, out var dummy));
        }

        /// <summary>
        /// Runs only when details are neither loaded nor loading, and invokes OnComplete only in
        /// that case. With blockThread true the work runs on the caller's thread, otherwise on the
        /// thread pool.
        /// </summary>
        public static async Task FillDetails(bool blockThread, Context context, AppDetails appDetails, Action<AppDetails> OnComplete) {
            if (!appDetails.AreDetailsLoaded && !appDetails.AreDetailsLoading) {
                appDetails.AreDetailsLoading = true;
                
                if (blockThread) {
                    FillDetailsInternal(context, appDetails);
                }
                else {
                    await Task.Run(() => FillDetailsInternal(context, appDetails));
                }

                // Cleared after the work returns, while FillDetailsInternal has already set
                // AreDetailsLoaded. Later calls are then stopped by the loaded flag.
                appDetails.AreDetailsLoading = false;
                OnComplete?.Invoke(appDetails);
            }
        }

        /// <summary>
        /// Each lookup sits in its own try, so a failure leaves only that field at its default and
        /// the rest still load. The order of steps matters: DirectoryNativeLibrary must be set
        /// before Libraries lists that directory, and the component lists must exist before they
        /// are gathered into framework and engine candidates.
        /// </summary>
        private static void FillDetailsInternal(Context context, AppDetails appDetails) {
            //check to make sure it isn't already done in rare cases
            if (!appDetails.AreDetailsLoaded) {
                ApplicationInfo aInfo = null;
                PackageInfo pInfo = null;
                List<AppFramework> frameworks = new List<AppFramework>();

                //first tackle the easy data points
                try {
                    // aInfo and pInfo stay null if their lookup throws, and the null-conditional
                    // reads below then give null.
                    aInfo = context.PackageManager.GetApplicationInfo(appDetails.PackageName, mainPackageInfoEnum);
                } catch (Exception) { }

                try {
                    pInfo = context.PackageManager.GetPackageInfo(appDetails.PackageName, mainPackageInfoEnum);
                } catch (Exception) { }

                try {
                    appDetails.VersionName = pInfo?.VersionName;
                } catch (Exception) { }

                appDetails.VersionCode = AndroidUtilities.Utilities.AppUtilities.GetVersionCode(pInfo);

                try {
                    appDetails.InstallTime = pInfo?.FirstInstallTime;
                } catch (Exception) { }
                try {
                    appDetails.UpdateTime = pInfo?.LastUpdateTime;
                } catch (Exception) { }

                // MinSdkVersion is read only on Android N (API 24) or newer.
                if (Build.VERSION.SdkInt >= BuildVersionCodes.N) {
                    try {
                        appDetails.SdkVersionMinimum = aInfo?.MinSdkVersion;
                    } catch (Exception) { }
                }
                try {
                    appDetails.SdkVersionTarget = (int?)aInfo?.TargetSdkVersion;
                } catch (Exception) { }

                try {
                    appDetails.DirectoryData = aInfo?.DataDir;
                } catch (Exception) { }

                try {
                    appDetails.DirectoryNativeLibrary = aInfo?.NativeLibraryDir;
                } catch (Exception) { }

                try {
                    appDetails.DirectorySource = aInfo?.SourceDir;
                } catch (Exception) { }

                try {
                    appDetails.SharedLibraries = aInfo?.SharedLibraryFiles?.ToList();
                } catch (Exception) { }

                try {
                    //add the main apks
                    if (!string.IsNullOrEmpty(aInfo?.PublicSourceDir)) {
                        // Size and name come from the file itself. The 64-bit flag is judged from
                        // the native library path containing "64".
                        FileInfo apkDetails = new FileInfo(aInfo?.PublicSourceDir);
                        AppDetailsApk info = new AppDetailsApk() {
                            ApkName = apkDetails.Name,
                            ApkSize = apkDetails.Length,
                            IsApk64Bit = (aInfo?.NativeLibraryDir ?? "").Contains("64"),    //this has flaws but the only way I know
                            DirectoryPublicSource = aInfo.PublicSourceDir
                        };

                        appDetails.Apks.Add(info);
                    }
                } catch (Exception) { }
                // The null check reads aInfo directly, so if aInfo is null this try catches the
                // exception and no split APKs are added.
                try {
                    //add the split apks
                    if (aInfo.SplitPublicSourceDirs != null) {
                        foreach (string directoryApk in aInfo.SplitPublicSourceDirs) {
                            FileInfo apkDetails = new FileInfo(directoryApk);
                            AppDetailsApk info = new AppDetailsApk() {
                                ApkName = apkDetails.Name,
                                ApkSize = apkDetails.Length,
                                IsApk64Bit = (aInfo?.NativeLibraryDir ?? "").Contains("64"),   //this has flaws but the only way I know
                                DirectoryPublicSource = directoryApk
                            };

                            appDetails.Apks.Add(info);
                        }
                    }
                } catch (Exception) { }

                try {
                    // The engine found in the APK is preferred, and the APK's own guess is used
                    // only when that engine is Unknown.
                    ApkFile file = new ApkFile(aInfo?.PublicSourceDir);
                    appDetails.AppEngine = file.AppEngine == AppEngine.Unknown ? file.AppEngineGuess : file.AppEngine;
                    appDetails.AppEngineVersion = file.AppEngineVersion;
                    frameworks.AddRange(file.AppFrameworks);
                } catch (Exception) { }

                //directories
                try {
                    // Strips the directory prefix and slashes from each path. For example,
                    // "/x/lib/libfoo.so" under "/x/lib" becomes "libfoo.so".
                    appDetails.Libraries = Directory.GetFiles(appDetails.DirectoryNativeLibrary)
                        .Select(o => o.Replace(appDetails.DirectoryNativeLibrary, "").Replace("/", ""))  //cleanup
                        .ToList();
                } catch (Exception) { }

                //manifest properties
                try {
                    appDetails.RequestedPermissions = pInfo?.RequestedPermissions?.Where(o => !string.IsNullOrWhiteSpace(o)).ToList();
                } catch (Exception) { }
                try {
                    appDetails.RequestedFeatures = pInfo?.ReqFeatures?.Where(o => !string.IsNullOrWhiteSpace(o.Name)).Select(o => o.Name).ToList();
                } catch (Exception) { }
                try {
                    appDetails.Activities = pInfo?.Activities?.Where(o => !string.IsNullOrWhiteSpace(o.Name)).Select(o => o.Name).ToList();
                } catch (Exception) { }
                try {
                    appDetails.Providers = pInfo?.Providers?.Where(o => !string.IsNullOrWhiteSpace(o.Name)).Select(o => o.Name).ToList();
                } catch (Exception) { }
                try {
                    appDetails.Receivers = pInfo?.Receivers?.Where(o => !string.IsNullOrWhiteSpace(o.Name)).Select(o => o.Name).ToList();
                } catch (Exception) { }
                try {
                    appDetails.Services = pInfo?.Services?.Where(o => !string.IsNullOrWhiteSpace(o.Name)).Select(o => o.Name).ToList();
                } catch (Exception) { }
                try {
                    appDetails.GIDs = pInfo?.Gids?.ToList();
                } catch (Exception) { }

                //signatures
                appDetails.AppSignatures.AddRange(SecurityUtilities.GetApkSignatures(pInfo));

                //gather frameworks from various properties
                List<string> engineManifestEntries = new List<string>()
                    .AddRangeSafe(appDetails.Activities)
                    .AddRangeSafe(appDetails.Receivers)
                    .AddRangeSafe(appDetails.Services);
                // Frameworks are looked up by name across native and shared libraries and all four
                // component kinds. Engine candidates use only activities, receivers and services.
                // The engine then falls back twice: first to the first known engine among those
                // manifest entries, then to a lookup by package name, and each step runs only
                // while the engine is still Unknown.
                List<string> frameworkManifestEntries = new List<string>()
                    .AddRangeSafe(appDetails.Libraries)
                    .AddRangeSafe(appDetails.SharedLibraries)
                    .AddRangeSafe(appDetails.Activities)
                    .AddRangeSafe(appDetails.Providers)
                    .AddRangeSafe(appDetails.Receivers)
                    .AddRangeSafe(appDetails.Services);
                frameworks.AddRange(frameworkManifestEntries
                    .Select(o => AppFrameworkUtilities.GetAppFrameworkByEntityName(o))
                    .Where(o => o != AppFramework.Unknown));
                // Distinct removes duplicates when the APK scan and the manifest entries report
                // the same framework.
                appDetails.AppFrameworks = frameworks.Distinct().ToList();

                //attempt to grab the app engine from the manifest entries
                appDetails.AppEngine = appDetails.AppEngine == AppEngine.Unknown && engineManifestEntries.Any() ? engineManifestEntries
                    .Select(o => AppEngineUtilities.GetEngineByManifestEntry(o))
                    .Where(o => o != AppEngine.Unknown)
                    .FirstOrDefault()
                    : appDetails.AppEngine;

                //might as well try the package name (backup from the above attempt)
                appDetails.AppEngine = appDetails.AppEngine == AppEngine.Unknown && !string.IsNullOrEmpty(appDetails.PackageName)
                    ? AppEngineUtilities.GetEngineByPackage(appDetails.PackageName)
                    : appDetails.AppEngine;

                //newer device only
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O) {
                    // Category is read only on Android O (API 26) or newer.
                    try {
                        appDetails.Category = aInfo?.Category;
                    } catch (Exception) { }
                }

                // Set at the end, so the Apks and AppSignatures lists, which are appended to
                // rather than replaced, are filled only once per entry.
                appDetails.AreDetailsLoaded = true;
            }
        }

        /// <summary>
        /// Reruns the same cache update as the initial load, synchronously, and lets the caller
        /// choose whether system apps are added.
        /// </summary>
        public void Refresh(Context context, bool includeSystemApps) {
            Fill(context, includeSystemApps);
        }
    }
}
