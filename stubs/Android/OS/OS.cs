// Stand-in for Mono.Android's Android.OS: Build values, bundles, the UI queue and storage, served
// from the host's device file.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;

namespace Android.OS
{
    public enum BuildVersionCodes
    {
        Base = 1, Kitkat = 19, Lollipop = 21, LollipopMr1 = 22, M = 23, N = 24, NMr1 = 25, O = 26, OMr1 = 27, P = 28, Q = 29, R = 30, S = 31, SV2 = 32, Tiramisu = 33, UpsideDownCake = 34
    }

    public static class Build
    {
        public static string Model => HostDevice.Get<string>("build.model");
        public static string Manufacturer => HostDevice.Get<string>("build.manufacturer");
        public static string Brand => HostDevice.Get<string>("build.brand");
        public static string Hardware => HostDevice.Get<string>("build.hardware");
        public static string Product => HostDevice.Get<string>("build.product");
        public static string Board => HostDevice.Get<string>("build.board");
        public static string Device => HostDevice.Get<string>("build.device");
        public static string Host => HostDevice.Get<string>("build.host");
        public static string Id => HostDevice.Get<string>("build.id");
        public static string Display => HostDevice.Get<string>("build.display");
        public static string Tags => HostDevice.Get<string>("build.tags");
        public static string Type => HostDevice.Get<string>("build.type");
        public static string Bootloader => HostDevice.Get<string>("build.bootloader");
        public static long Time => HostDevice.Get<long>("build.time");
        public const string Unknown = "unknown";
        public static string Serial => HostDevice.Get<string>("build.serial", Unknown);

        /// <summary>Android asks for READ_PHONE_STATE here and throws without it.</summary>
        public static string GetSerial()
        {
            if (!HostDevice.IsGranted("android.permission.READ_PHONE_STATE"))
            {
                throw new Java.Lang.Exception("The user does not have the READ_PHONE_STATE permission");
            }
            return Serial;
        }

        public static IList<string> Supported32BitAbis => HostDevice.Get<string[]>("build.supported32BitAbis", new string[0]);
        public static IList<string> Supported64BitAbis => HostDevice.Get<string[]>("build.supported64BitAbis", new string[0]);

        public static class VERSION
        {
            /// <summary>
            /// With no value in the device file, this stub reports 30 (R), where Android reports
            /// the device's own level.
            /// </summary>
            public static BuildVersionCodes SdkInt => (BuildVersionCodes)HostDevice.Get("build.version.sdkInt", 30);
            public static string Release => HostDevice.Get<string>("build.version.release");
            public static string SecurityPatch => HostDevice.Get<string>("build.version.securityPatch");
            public static string Codename => HostDevice.Get<string>("build.version.codename", "REL");
            public static int PreviewSdkInt => HostDevice.Get("build.version.previewSdkInt", 0);
        }
    }

    /// <summary>
    /// This stub's Bundle is an empty class, with none of Android's methods for putting or getting
    /// values by key.
    /// </summary>
    public class Bundle : Java.Lang.Object
    {
    }

    public interface IParcelable : IJavaObject { }

    public enum BatteryHealth { Cold = 7, Dead = 4, Good = 2, Overheat = 3, OverVoltage = 5, Unknown = 1, UnspecifiedFailure = 6 }
    public enum BatteryStatus { Charging = 2, Discharging = 3, Full = 5, NotCharging = 4, Unknown = 1 }
    [Flags]
    public enum BatteryPlugged { Ac = 1, Usb = 2, Wireless = 4, Dock = 8 }
    public enum BatteryProperty { ChargeCounter = 1, CurrentNow = 2, CurrentAverage = 3, Capacity = 4, EnergyCounter = 5, Status = 6 }

    public class BatteryManager : Java.Lang.Object
    {
        public const string ExtraPresent = "present";
        public const string ExtraTechnology = "technology";
        public const string ExtraLevel = "level";
        public const string ExtraScale = "scale";
        public const string ExtraTemperature = "temperature";
        public const string ExtraVoltage = "voltage";
        public const string ExtraStatus = "status";
        public const string ExtraPlugged = "plugged";
        public const string ExtraHealth = "health";

        /// <summary>Android answers Long.MIN_VALUE for a property the device does not report.</summary>
        public long GetLongProperty(int id) => HostDevice.Get("battery.properties." + Enum.GetName(typeof(BatteryProperty), id), long.MinValue);
    }

    public class StatFs : Java.Lang.Object
    {
        private readonly System.IO.DriveInfo drive;
        public StatFs(string path)
        {
            // Android's StatFs throws IllegalArgumentException for a path it cannot stat, but this
            // stub falls back to the host's root drive.
            drive = new System.IO.DriveInfo(System.IO.Directory.Exists(path) ? path : "/");
        }
        /// <summary>
        /// This stub always reports 4096 as the block size, where Android reports the file system's
        /// real size; both counts are the host drive's bytes divided by 4096.
        /// </summary>
        public long BlockSizeLong => 4096;
        public long BlockCountLong => drive.TotalSize / 4096;
        public long AvailableBlocksLong => drive.AvailableFreeSpace / 4096;
    }

    /// <summary>Android's storage folders: the device file may point them at folders of this machine.</summary>
    public static class Environment
    {
        public const string MediaMounted = "mounted";
        public static string DirectoryDownloads = "Download";
        public static string DirectoryAlarms = "Alarms";
        public static string DirectoryDcim = "DCIM";
        public static string DirectoryDocuments = "Documents";
        public static string DirectoryMovies = "Movies";
        public static string DirectoryMusic = "Music";
        public static string DirectoryNotifications = "Notifications";
        public static string DirectoryPictures = "Pictures";
        public static string DirectoryPodcasts = "Podcasts";
        public static string DirectoryRingtones = "Ringtones";

        private static Java.IO.File Dir(string key, string fallback)
        {
            var path = HostDevice.Get<string>("environment." + key);
            return new Java.IO.File(path != null ? HostDevice.ResolvePath(path) : fallback);
        }

        public static Java.IO.File RootDirectory => Dir("root", "/system");
        public static Java.IO.File DataDirectory => Dir("data", "/data");
        public static Java.IO.File DownloadCacheDirectory => Dir("downloadCache", "/data/cache");
        public static Java.IO.File ExternalStorageDirectory => Dir("externalStorage", "/storage/emulated/0");
        public static Java.IO.File GetExternalStoragePublicDirectory(string type) => new Java.IO.File(System.IO.Path.Combine(ExternalStorageDirectory.AbsolutePath, type));
        public static bool IsExternalStorageEmulated => HostDevice.Get("environment.externalStorageEmulated", true);
        public static string ExternalStorageState => HostDevice.Get("environment.externalStorageState", MediaMounted);
    }

    public class Looper : Java.Lang.Object
    {
    }

    public class Handler : Java.Lang.Object
    {
        public Handler() { }
        /// <summary>
        /// This stub ignores the looper, so every post goes to UiQueue whatever looper is given.
        /// </summary>
        public Handler(Looper looper) { }
        /// <summary>
        /// Android returns false when the looper is exiting, but this stub always returns true.
        /// </summary>
        public bool Post(Action action) { UiQueue.Post(action, 0, this); return true; }
        public bool PostDelayed(Action action, long delayMillis) { UiQueue.Post(action, delayMillis, this); return true; }
        public void RemoveCallbacks(Action action) => UiQueue.Remove(this, action);
    }
}

namespace Android.OS
{
    /// <summary>Time since this machine booted, as Linux counts it.</summary>
    public static class SystemClock
    {
        public static long ElapsedRealtime() => System.Environment.TickCount64;
    }
}
