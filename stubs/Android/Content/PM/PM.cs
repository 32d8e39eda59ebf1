// Stand-in for Mono.Android's Android.Content.PM: the package manager answers from the installed
// packages that the host's device file lists (each with its APK file on disk).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Newtonsoft.Json.Linq;

namespace Android.Content.PM
{
    [Flags]
    public enum PackageInfoFlags
    {
        Activities = 0x1, Receivers = 0x2, Services = 0x4, Providers = 0x8, Instrumentation = 0x10, IntentFilters = 0x20,
        Signatures = 0x40, ResolvedFilter = 0x40, MetaData = 0x80, Gids = 0x100, SharedLibraryFiles = 0x400, UriPermissionPatterns = 0x800,
        Permissions = 0x1000, Configurations = 0x4000, MatchDefaultOnly = 0x10000, SigningCertificates = 0x8000000
    }

    [Flags]
    public enum ApplicationInfoFlags { System = 0x1, Debuggable = 0x2, UpdatedSystemApp = 0x80 }

    public enum ApplicationCategories { Undefined = -1, Game = 0, Audio = 1, Video = 2, Image = 3, Social = 4, News = 5, Maps = 6, Productivity = 7 }

    public enum Permission { Granted = 0, Denied = -1 }

    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    [Flags]
    public enum ConfigChanges { Orientation = 0x80, Keyboard = 0x10, KeyboardHidden = 0x20, ScreenLayout = 0x100, UiMode = 0x200, ScreenSize = 0x400 }

    public class PackageManager : Java.Lang.Object
    {
        public class NameNotFoundException : Java.Lang.Exception
        {
            public NameNotFoundException(string name) : base(name) { }
        }

        private static JObject Find(string packageName) =>
            HostDevice.Packages.FirstOrDefault(p => p.Get<string>("packageName") == packageName) ?? throw new NameNotFoundException(packageName);

        public PackageInfo GetPackageInfo(string packageName, PackageInfoFlags flags) => new PackageInfo(Find(packageName));
        public PackageInfo GetPackageInfo(string packageName, int flags) => GetPackageInfo(packageName, (PackageInfoFlags)flags);
        public ApplicationInfo GetApplicationInfo(string packageName, PackageInfoFlags flags) => new ApplicationInfo(Find(packageName));

        public IList<ApplicationInfo> GetInstalledApplications(PackageInfoFlags flags) => HostDevice.Packages.Select(p => new ApplicationInfo(p)).ToList();

        /// <summary>Home intents resolve to the package the device file marks as the launcher.</summary>
        public ResolveInfo ResolveActivity(Intent intent, PackageInfoFlags flags)
        {
            // Only home-category intents resolve, to the first package marked isLauncher; Android
            // resolves any intent that matches an activity.
            var launcher = intent.Categories.Contains(Intent.CategoryHome) ? HostDevice.Packages.FirstOrDefault(p => p.Get<bool>("isLauncher")) : null;
            return launcher == null ? null : new ResolveInfo { ActivityInfo = new ActivityInfo(launcher) };
        }

        public Intent GetLaunchIntentForPackage(string packageName)
        {
            var package = HostDevice.Packages.FirstOrDefault(p => p.Get<string>("packageName") == packageName);
            // Android also sets the launch activity as component and adds NewTask; this intent
            // carries only action, category and package.
            return package == null || !package.Get("launchable", true) ? null : new Intent(Intent.ActionMain).AddCategory(Intent.CategoryLauncher).SetPackage(packageName);
        }

    }

    public class PackageItemInfo : Java.Lang.Object
    {
        protected JObject Source { get; }
        public PackageItemInfo(JObject source) { Source = source; }
        public string Name { get; set; }
        public string PackageName => Source?.Get<string>("packageName");
        public string LoadLabel(PackageManager pm) => Source?.Get<string>("label") ?? PackageName;
        /// <summary>
        /// The icon is a blank square bitmap of iconSize (48 by default), not the app's icon.
        /// </summary>
        public Android.Graphics.Drawables.Drawable LoadIcon(PackageManager pm) => new Android.Graphics.Drawables.BitmapDrawable(Source?.Get("iconSize", 48) ?? 48);
    }

    public class ApplicationInfo : PackageItemInfo
    {
        public ApplicationInfo(JObject source) : base(source) { Name = source.Get<string>("className"); }
        /// <summary>
        /// Only the System bit is ever set; Debuggable and UpdatedSystemApp never appear.
        /// </summary>
        public ApplicationInfoFlags Flags => Source.Get<bool>("isSystem") ? ApplicationInfoFlags.System : 0;
        public int MinSdkVersion => Source.Get("minSdkVersion", 1);
        public int TargetSdkVersion => Source.Get("targetSdkVersion", 1);
        public string DataDir => Source.Get("dataDir", "/data/user/0/" + PackageName);
        public string NativeLibraryDir => HostDevice.ResolvePath(Source.Get<string>("nativeLibraryDir"));
        public string SourceDir => HostDevice.ResolvePath(Source.Get<string>("apk"));
        public string PublicSourceDir => SourceDir;
        public IList<string> SplitPublicSourceDirs => Source.Get<string[]>("splitApks")?.Select(HostDevice.ResolvePath).ToArray();
        public IList<string> SharedLibraryFiles => Source.Get<string[]>("sharedLibraryFiles");
        public ApplicationCategories Category => (ApplicationCategories)Source.Get("category", -1);
        public bool Enabled => Source.Get("enabled", true);
    }

    public class ComponentInfo : PackageItemInfo
    {
        public ComponentInfo(JObject source, string name) : base(source) { Name = name; }
    }

    public class ActivityInfo : ComponentInfo
    {
        public ActivityInfo(JObject source, string name = null) : base(source, name) { }
    }

    public class FeatureInfo : Java.Lang.Object
    {
        public string Name { get; set; }
    }

    public class ResolveInfo : Java.Lang.Object
    {
        public ActivityInfo ActivityInfo { get; set; }
    }

    public class Signature : Java.Lang.Object
    {
        private readonly byte[] bytes;
        public Signature(byte[] bytes) { this.bytes = bytes; }
        public byte[] ToByteArray() => bytes;
    }

    public class SigningInfo : Java.Lang.Object
    {
        private readonly Signature[] signers;
        public SigningInfo(Signature[] signers) { this.signers = signers; }
        public Signature[] GetApkContentsSigners() => signers;
    }

    public class PackageInfo : Java.Lang.Object
    {
        private readonly JObject source;
        public PackageInfo(JObject source) { this.source = source; }
        public string PackageName => source.Get<string>("packageName");
        public string VersionName => source.Get<string>("versionName");
        public int VersionCode => (int)LongVersionCode;
        public long LongVersionCode => source.Get<long>("versionCode");
        public long FirstInstallTime => source.Get<long>("firstInstallTime");
        public long LastUpdateTime => source.Get("lastUpdateTime", FirstInstallTime);
        public ApplicationInfo ApplicationInfo => new ApplicationInfo(source);
        public IList<string> RequestedPermissions => source.Get<string[]>("requestedPermissions");
        public IList<FeatureInfo> ReqFeatures => source.Get<string[]>("reqFeatures")?.Select(o => new FeatureInfo { Name = o }).ToArray();
        public IList<ActivityInfo> Activities => (source.Get<string[]>("activities") ?? new string[0]).Select(o => new ActivityInfo(source, o)).ToArray();
        public IList<ComponentInfo> Providers => Components("providers");
        public IList<ComponentInfo> Receivers => Components("receivers");
        public IList<ComponentInfo> Services => Components("services");
        public IList<int> Gids => source.Get<int[]>("gids");
        public IList<Signature> Signatures => source.Get<string[]>("signatures")?.Select(o => new Signature(Convert.FromBase64String(o))).ToArray();
        public SigningInfo SigningInfo => Signatures == null ? null : new SigningInfo(Signatures.ToArray());
        private IList<ComponentInfo> Components(string key) => source.Get<string[]>(key)?.Select(o => new ComponentInfo(source, o)).ToArray() ?? new ComponentInfo[0];
    }
}
