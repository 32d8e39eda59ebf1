using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Java.Lang;
using System;
using System.Globalization;
using System.Threading.Tasks;
using Exception = System.Exception;

namespace SystemInformation.DataProvider
{
    /// <summary>
    /// Mostly static build and JVM values read once in Fill. Update refreshes clock, culture and
    /// time zone; Refresh refreshes ad tracking and night mode. Properties are set directly on this
    /// instance, not copied.
    /// </summary>
    public class SystemInformation
    {
        #region Android Build / Version Information
        /// <summary>
        /// Android operating system build time.
        /// </summary>
        /// <remarks>
        /// https://developer.android.com/reference/android/os/Build#TIME<para />
        /// Corresponds to the java field: android.os.Build.TIME
        /// </remarks>
        public long Time { get; private set; }

        /// <summary>
        /// The system bootloader version number.
        /// </summary>
        /// <remarks>
        /// https://developer.android.com/reference/android/os/Build#BOOTLOADER<para />
        /// Corresponds to the java field: android.os.Build.BOOTLOADER
        /// </remarks>
        public string Bootloader { get; private set; }

        /// <summary>
        /// Android operating system build ID.
        /// </summary>
        /// <remarks>
        /// A string that uniquely identifies this build. Do not attempt to parse this value.<para />
        /// https://developer.android.com/reference/android/os/Build#DISPLAY<para />
        /// Corresponds to the java field: android.os.Build.DISPLAY
        /// </remarks>
        public string BuildId { get; private set; }

        /// <summary>
        /// A comma-separated list of tags chosen by the OEM at build time.
        /// </summary>
        /// <remarks>
        /// For example, "test-keys" or "dev-keys".<para />
        /// https://developer.android.com/reference/android/os/Build#TAGS<para />
        /// Corresponds to the java field: android.os.Build.TAGS
        /// </remarks>
        public string BuildTags { get; private set; }

        /// <summary>
        /// A string that describes the build type.
        /// </summary>
        /// <remarks>
        /// For example: "user", "userdebug" or "eng".<para />
        /// https://developer.android.com/reference/android/os/Build#TYPE<para />
        /// Corresponds to the java field: android.os.Build.TYPE
        /// </remarks>
        public string BuildType { get; private set; }

        /// <summary>
        /// The user-visible version string.
        /// </summary>
        /// <remarks>
        /// This field is an opaque string.<para />
        /// For example: "1.0" or "3.4b5".<para />
        /// https://developer.android.com/reference/android/os/Build.VERSION#RELEASE<para />
        /// Corresponds to the java field: android.os.Build.VERSION.RELEASE
        /// </remarks>
        public string AndroidVersion { get; private set; }

        /// <summary>
        /// The API level.
        /// </summary>
        /// <remarks>
        /// For example: 29<para />
        /// https://developer.android.com/reference/android/os/Build.VERSION#SDK_INT<para />
        /// Corresponds to the java field: android.os.Build.VERSION.SDK_INT
        /// </remarks>
        public int AndroidApiLevel { get; private set; }

        /// <summary>
        /// The user-visible security patch level.
        /// </summary>
        /// <remarks>
        /// For example: "2018-09-05"<para />
        /// https://developer.android.com/reference/android/os/Build.VERSION#SECURITY_PATCH<para />
        /// Corresponds to the java field: android.os.Build.VERSION.SECURITY_PATCH
        /// </remarks>
        public string AndroidSecurityPatch { get; private set; }

        /// <summary>
        /// The current development codename, or the string "REL" if this is a release build.
        /// </summary>
        /// <remarks>
        /// For example: "REL" (release build) or "N"<para />
        /// https://developer.android.com/reference/android/os/Build.VERSION#CODENAME<para />
        /// Corresponds to the java field: android.os.Build.VERSION.CODENAME
        /// </remarks>
        public string AndroidDevelopmentCodename { get; private set; }

        /// <summary>
        /// The developer preview revision of a prerelease SDK.
        /// This value will always be 0 on production platforms, and non-zero on pre-release SDKs.
        /// </summary>
        /// <remarks>
        /// For example: 0 (production) or 1 (preview release 1)<para />
        /// https://developer.android.com/reference/android/os/Build.VERSION#PREVIEW_SDK_INT<para />
        /// Corresponds to the java field: android.os.Build.VERSION.PREVIEW_SDK_INT
        /// </remarks>
        public int AndroidPreviewApiLevel { get; private set; }
        #endregion
        
        #region Date / Time
        /// <summary>
        /// The local time zone name, followed by its current standard or daylight saving name.
        /// </summary>
        /// <remarks>
        /// For example: "Eastern European Time (EEST)"
        /// </remarks>
        public string TimeZone { get; set; }

        /// <summary>
        /// The current date and time, in local timezone.
        /// </summary>
        public DateTime TimeCurrent { get; set; }

        /// <summary>
        /// The current date and time, in UTC timezone.
        /// </summary>
        public DateTime TimeCurrentUtc { get; set; }

        /// <summary>
        /// The default culture name.
        /// </summary>
        /// <remarks>
        /// For example: "čeština (Česká republika)"
        /// </remarks>
        public string CultureName { get; set; }
        #endregion

        #region Other
        /// <summary>
        /// The local date and time, when device was last started.
        /// </summary>
        public DateTime TimeLastBoot { get; set; }

        /// <summary>
        /// Gets the value of the JVM system property specified by "os.arch".
        /// </summary>
        /// <remarks>
        /// For example: "x86"<para />
        /// https://docs.oracle.com/javase/7/docs/api/java/lang/System.html#getProperty(java.lang.String)
        /// </remarks>
        public string OsArchitecture { get; set; }

        /// <summary>
        /// Gets the value of the JVM system property specified by "os.name" and "os.version".
        /// </summary>
        /// <remarks>
        /// For example: "Linux 3.18.71-perf-gddead66"<para />
        /// https://docs.oracle.com/javase/7/docs/api/java/lang/System.html#getProperty(java.lang.String)
        /// </remarks>
        public string OsKernel { get; set; }

        /// <summary>
        /// Gets the value of the JVM system property specified by "java.vm.name".
        /// </summary>
        /// <remarks>
        /// For example: "Dalvik 2.1.0"<para />
        /// https://docs.oracle.com/javase/7/docs/api/java/lang/System.html#getProperty(java.lang.String)
        /// </remarks>
        public string JavaVm { get; set; }

        /// <summary>
        /// Gets the value of the JVM system property specified by "java.runtime.name".
        /// </summary>
        /// <remarks>
        /// For example: "Android Runtime 0.9"<para />
        /// https://docs.oracle.com/javase/7/docs/api/java/lang/System.html#getProperty(java.lang.String)
        /// </remarks>
        public string JavaRuntime { get; set; }

        /// <summary>
        /// Maximum amount of memory the JVM will attempt to use.
        /// </summary>
        /// <remarks>
        /// Represented in bytes.<para />
        /// https://docs.oracle.com/javase/7/docs/api/java/lang/Runtime.html#maxMemory()
        /// </remarks>
        public long? JavaMaxHeap { get; set; }

        /// <summary>
        /// Gets the value of the JVM system property specified by "android.openssl.version".
        /// </summary>
        /// <remarks>
        /// For example: "OpenSSL 1.0.2l"<para />
        /// https://docs.oracle.com/javase/7/docs/api/java/lang/System.html#getProperty(java.lang.String)
        /// </remarks>
        public string OpenSslVersion { get; set; }

        /// <summary>
        /// Gets the value of the JVM system property specified by "android.zlib.version".
        /// </summary>
        /// <remarks>
        /// For example: "1.2.11"<para />
        /// https://docs.oracle.com/javase/7/docs/api/java/lang/System.html#getProperty(java.lang.String)
        /// </remarks>
        public string ZLibVersion { get; set; }

        /// <summary>
        /// <see langword="true" /> if root access detected; Otherwise <see langword="false" />.
        /// </summary>
        public bool IsRootedDevice { get; set; }

        /// <summary>
        /// The name of the activity that handles the HOME intent, and is currently enabled.
        /// </summary>
        /// <remarks>
        /// For example: "ONE UI Home"
        /// </remarks>
        public string ActiveLauncherName { get; set; }

        /// <summary>
        /// The version of installed Google Play Services in device.
        /// </summary>
        /// <remarks>
        /// https://support.google.com/googleplay/answer/1098021?hl=en
        /// <para /><para />
        /// For example: "20.46.16 (3511332-442)"
        /// </remarks>
        public string GooglePlayServicesVersion { get; private set; }

        /// <summary>
        /// <see langword="true" /> if the user has specified that advertising data is to be limited; Otherwise <see langword="false" />.
        /// </summary>
        public bool? HasLimitedAdTracking { get; private set; }

        /// <summary>
        /// The version of installed Huawei Mobile Services in device.
        /// </summary>
        /// <remarks>
        /// https://developer.huawei.com/consumer/en/hms/
        /// <para /><para />
        /// For example: "3.0.0.305"
        /// </remarks>
        public string HuaweiMobileServicesVersion { get; private set; }

        /// <summary>
        /// The version of installed Huawei AppGallery in device.
        /// </summary>
        /// <remarks>
        /// https://consumer.huawei.com/en/mobileservices/appgallery/
        /// <para /><para />
        /// For example: "12.5.2.301"
        /// </remarks>
        public string HuaweiStoreVersion { get; private set; }

        /// <summary>
        /// The version of installed Samsung Galaxy Store in device.
        /// </summary>
        /// <remarks>
        /// https://www.samsung.com/global/galaxy/apps/galaxy-store/
        /// <para /><para />
        /// For example: "4.5.43.10"
        /// </remarks>
        public string SamsungStoreVersion { get; private set; }

        /// <summary>
        /// The currently configured night mode.
        /// </summary>
        public UiNightMode UiNightMode { get; private set; }

        /// <summary>
        /// The version string of the ICU library available.
        /// </summary>
        /// <remarks>
        /// Not all Android implementation have ICU library.
        /// <para /><para />
        /// For example: "60.2"
        /// </remarks>
        public string IcuLibraryVersion { get; set; }

        /// <summary>
        /// The version string of the CLDR bundle available.
        /// </summary>
        /// <remarks>
        /// Not all Android implementation have ICU library.
        /// <para /><para />
        /// For example: "34.0"
        /// </remarks>
        public string IcuCldrVersion { get; set; }

        /// <summary>
        /// The version string of the Unicode bundle available.
        /// </summary>
        /// <remarks>
        /// Not all Android implementation have ICU library.
        /// <para /><para />
        /// For example: "6.3"
        /// </remarks>
        public string IcuUnicodeVersion { get; set; }

        private UiModeManager UiModeManager { get; }
        #endregion
        
        
        /// <summary>
        /// If the service lookup fails, UiModeManager stays null, and Refresh then leaves
        /// UiNightMode at its default.
        /// </summary>
        public SystemInformation(Context context)
        {
            try
            {
                UiModeManager = context.GetSystemService(Context.UiModeService).JavaCast<UiModeManager>();
            }
            catch { }
        }


        /// <summary>
        /// async void: completion is reported only through OnComplete, after Fill has finished.
        /// </summary>
        public async void LoadInitialData(Context context, bool blockThread, Action OnComplete)
        {
            if (blockThread)
            {
                Fill(context);
            }
            else
            {
                await Task.Run(() =>
                {
                    Fill(context);
                });
            }

            OnComplete?.Invoke();
        }

        /// <summary>
        /// Every read has its own try, so one failing property leaves only that property unset.
        /// </summary>
        private void Fill(Context context)
        {
            // Captured once so the boot time is computed against a single instant.
            DateTime timeNow = DateTime.Now;

            #region Android Build / Version Information
            try
            {
                Time = global::Android.OS.Build.Time;
            }
            catch (Exception) { }
            try
            {
                Bootloader = global::Android.OS.Build.Bootloader;
            }
            catch (Exception) { }
            try
            {
                BuildId = global::Android.OS.Build.Display;
            }
            catch (Exception) { }
            try
            {
                BuildTags = global::Android.OS.Build.Tags;
            }
            catch (Exception) { }
            try
            {
                BuildType = global::Android.OS.Build.Type;
            }
            catch (Exception) { }
            try
            {
                AndroidVersion = global::Android.OS.Build.VERSION.Release;
            }
            catch (Exception) { }
            try
            {
                AndroidApiLevel = (int)global::Android.OS.Build.VERSION.SdkInt;
            }
            catch (Exception) { }
            try
            {
                AndroidSecurityPatch = global::Android.OS.Build.VERSION.SecurityPatch;
            }
            catch (Exception) { }
            try
            {
                AndroidDevelopmentCodename = global::Android.OS.Build.VERSION.Codename;
            }
            catch (Exception) { }
            try
            {
                AndroidPreviewApiLevel = global::Android.OS.Build.VERSION.PreviewSdkInt;
            }
            catch (Exception) { }
            #endregion

            #region Other
            try
            {
                // ElapsedRealtime is in milliseconds, and integer division drops the fraction:
                // 90500 ms gives 90 s, so the boot time is 90 s before timeNow.
                TimeLastBoot = timeNow.AddSeconds(-SystemClock.ElapsedRealtime() / 1000);
            }
            catch (Exception) { }

            try
            {
                OsArchitecture = JavaSystem.GetProperty("os.arch");
            }
            catch (Exception) { }

            try
            {
                string osName = JavaSystem.GetProperty("os.name");
                string osVersion = JavaSystem.GetProperty("os.version");
                // Joins name and version with a space only when the name is present, e.g. "Linux"
                // and "3.18.71" give "Linux 3.18.71". If only the version is present, the result
                // is just the version.
                OsKernel = (string.IsNullOrWhiteSpace(osName) == false ? (osName + " ") : "") + (string.IsNullOrWhiteSpace(osVersion) == false ? osVersion : "");
            }
            catch (Exception) { }

            try
            {
                string vmName = JavaSystem.GetProperty("java.vm.name") ?? "";
                string vmVersion = JavaSystem.GetProperty("java.vm.version") ?? "";
                // A VM that reports itself as Dalvik with a version starting "2." is shown as ART,
                // e.g. "Dalvik 2.1.0" becomes "ART 2.1.0".
                if (vmVersion.StartsWith("2.") && vmName.ToUpperInvariant() == "DALVIK")
                {
                    vmName = "ART";
                }
                // Trim removes the stray space left when either part is empty.
                JavaVm = (vmName + " " + vmVersion).Trim();
            }
            catch (Exception) { }

            try
            {
                string runtimeName = JavaSystem.GetProperty("java.runtime.name");
                string runtimeVersion = JavaSystem.GetProperty("java.runtime.version");
                // A null property concatenates as empty, and Trim then removes the leftover space.
                JavaRuntime = (runtimeName + " " + runtimeVersion).Trim();
            }
            catch (Exception) { }

            try
            {
                JavaMaxHeap = Runtime.GetRuntime().MaxMemory();
            }
            catch (Exception) { }

            try
            {
                OpenSslVersion = JavaSystem.GetProperty("android.openssl.version");
            }
            catch (Exception) { }

            try
            {
                ZLibVersion = JavaSystem.GetProperty("android.zlib.version");
            }
            catch (Exception) { }

            // These helper calls have no try here, so an exception from them ends Fill and skips
            // the ICU reads, Refresh and Update below.
            IsRootedDevice = AndroidUtilities.Utilities.OsUtilities.IsRootedDevice(context);

            ActiveLauncherName = AndroidUtilities.Utilities.OsUtilities.GetActiveLauncherName(context);

            GooglePlayServicesVersion = AndroidUtilities.Utilities.GoogleUtilities.GetGooglePlayServicesVersion(context);

            HuaweiMobileServicesVersion = AndroidUtilities.Utilities.HuaweiUtilities.GetHuaweiMobileServicesVersion(context);

            SamsungStoreVersion = AndroidUtilities.Utilities.SamsungUtilities.GetSamsungGalaxyStoreVersion(context);

            HuaweiStoreVersion = AndroidUtilities.Utilities.HuaweiUtilities.GetHuaweiStoreVersion(context);

            try
            {
                IcuLibraryVersion = JavaSystem.GetProperty("android.icu.library.version");
            }
            catch { }

            try
            {
                IcuCldrVersion = JavaSystem.GetProperty("android.icu.cldr.version");
            }
            catch { }

            try
            {
                IcuUnicodeVersion = JavaSystem.GetProperty("android.icu.unicode.version");
            }
            catch { }
            #endregion
            
            // Run at the end so the first load also holds the values that can later be refreshed
            // on their own.
            Refresh(context);

            Update();
        }


        /// <summary>
        /// Can be called repeatedly to refresh the clock, culture and time zone without redoing
        /// Fill.
        /// </summary>
        public void Update()
        {
            DateTime timeNow = DateTime.Now;
            
            DateTime timeNowUtc = DateTime.UtcNow;

            // build date and time
            DateTime timeNowDateTime = new DateTime(timeNow.Year, timeNow.Month, timeNow.Day, timeNow.Hour, timeNow.Minute, timeNow.Second, DateTimeKind.Local);
            // Rebuilt from components to drop sub-second precision and pin the Kind, e.g.
            // 12:30:45.678 becomes 12:30:45.
            DateTime timeNowUtcDateTime = new DateTime(timeNowUtc.Year, timeNowUtc.Month, timeNowUtc.Day, timeNowUtc.Hour, timeNowUtc.Minute, timeNowUtc.Second, DateTimeKind.Utc);

            TimeCurrent = timeNowDateTime;
            TimeCurrentUtc = timeNowUtcDateTime;

            CultureName = CultureInfo.CurrentCulture.NativeName;

            try
            {
                // The daylight-saving check uses the current UTC instant, so the name in
                // parentheses follows the current season, e.g. "... (EEST)" in summer.
                TimeZone = System.TimeZoneInfo.Local.DisplayName + " (" + (System.TimeZoneInfo.Local.IsDaylightSavingTime(DateTime.UtcNow) == true ? System.TimeZoneInfo.Local.DaylightName : System.TimeZoneInfo.Local.StandardName) + ")";
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Refreshes the values the user can change while the app runs. A null advertising result
        /// sets HasLimitedAdTracking to null.
        /// </summary>
        public void Refresh(Context context)
        {
            var advertisingInfo = AndroidUtilities.Utilities.GoogleUtilities.GetAdvertisingInfo(context);
            HasLimitedAdTracking = advertisingInfo?.HasLimitedAdTracking;

            try
            {
                UiNightMode = UiModeManager.NightMode;
            }
            catch { }
        }
    }
}
