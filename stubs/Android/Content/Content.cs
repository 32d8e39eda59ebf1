// Stand-in for Mono.Android's Android.Content: contexts, intents and the clipboard, served from the
// host's device file.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.OS;
using Android.Runtime;
using Newtonsoft.Json.Linq;

namespace Android.Content
{
    public abstract class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string BatteryService = "batterymanager";
        public const string CameraService = "camera";
        public const string ClipboardService = "clipboard";
        public const string ConnectivityService = "connectivity";
        public const string SensorService = "sensor";
        public const string TelephonyService = "phone";
        public const string UiModeService = "uimode";
        public const string WifiService = "wifi";
        public const string WindowService = "window";
        public const string TelephonySubscriptionService = "telephony_subscription_service";

        public abstract Java.Lang.Object GetSystemService(string name);
        public abstract string PackageName { get; }
        public abstract Android.Content.PM.PackageManager PackageManager { get; }
        public abstract Android.Content.Res.Resources Resources { get; }
        public abstract Context ApplicationContext { get; }
        public abstract void StartActivity(Intent intent);
        public abstract Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter);
        public abstract Java.IO.File FilesDir { get; }
        public abstract Java.IO.File CacheDir { get; }
        public abstract Java.IO.File[] GetExternalFilesDirs(string type);
        public abstract Java.IO.File GetExternalFilesDir(string type);

        public string GetString(int id) => Resources.GetString(id);
        public int GetColor(int id) => Resources.GetColor(id);
        public Android.Graphics.Drawables.Drawable GetDrawable(int id) => Resources.GetDrawable(id);
    }

    public class ContextWrapper : Context
    {
        private static readonly Dictionary<string, Java.Lang.Object> services = new Dictionary<string, Java.Lang.Object>();

        public ContextWrapper() { }
        public ContextWrapper(IntPtr handle, JniHandleOwnership transfer) { }

        /// <summary>Services are made once per run from the device file and shared, as Android's are.</summary>
        public override Java.Lang.Object GetSystemService(string name)
        {
            lock (services)
            {
                if (!services.TryGetValue(name, out var service))
                {
                    service = SystemServices.Create(name, this);
                    services[name] = service;
                }
                return service;
            }
        }

        public static void ResetServices()
        {
            lock (services) { services.Clear(); }
        }

        public override string PackageName => (string)HostDevice.App["packageName"];
        public override Android.Content.PM.PackageManager PackageManager { get; } = new Android.Content.PM.PackageManager();
        public override Android.Content.Res.Resources Resources => Android.Content.Res.Resources.Instance;
        public override Context ApplicationContext => Android.App.Application.Context;

        public override void StartActivity(Intent intent)
        {
            HostLog.StartedIntents.Add(intent);
        }

        /// <summary>With a null receiver this only hands back the sticky intent, as Android does.</summary>
        public override Intent RegisterReceiver(BroadcastReceiver receiver, IntentFilter filter)
        {
            // Only a filter with the battery action, while the host has battery data, gives an
            // intent, and its extras are copied from battery.extras; anything else gives null.
            if (filter.Actions.Contains(Intent.ActionBatteryChanged) && HostDevice.Token("battery") != null)
            {
                var intent = new Intent(Intent.ActionBatteryChanged);
                foreach (var p in (HostDevice.Token("battery.extras") as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                {
                    intent.Extras[p.Name] = p.Value;
                }
                return intent;
            }
            return null;
        }

        public override Java.IO.File FilesDir
        {
            get
            {
                System.IO.Directory.CreateDirectory(HostDevice.FilesDir);
                return new Java.IO.File(HostDevice.FilesDir);
            }
        }

        /// <summary>
        /// Android creates the cache directory before returning it; this stub does not create it.
        /// </summary>
        public override Java.IO.File CacheDir => new Java.IO.File(System.IO.Path.Combine(HostDevice.FilesDir, "cache"));
        /// <summary>
        /// Android returns one entry per storage volume; this stub always returns exactly one.
        /// </summary>
        public override Java.IO.File[] GetExternalFilesDirs(string type) => new[] { GetExternalFilesDir(type) };
        /// <summary>
        /// The type argument is ignored, whereas Android appends it as a subfolder and creates the
        /// folder; this path is not created at all.
        /// </summary>
        public override Java.IO.File GetExternalFilesDir(string type) => new Java.IO.File(System.IO.Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "Android", "data", PackageName, "files"));
    }

    /// <summary>What the host prints: intents started, toasts shown, the clipboard.</summary>
    public static class HostLog
    {
        public static List<Intent> StartedIntents { get; } = new List<Intent>();
        public static List<string> Toasts { get; } = new List<string>();
        public static void Clear() { StartedIntents.Clear(); Toasts.Clear(); }
    }

    public class BroadcastReceiver : Java.Lang.Object { }

    public class IntentFilter : Java.Lang.Object
    {
        public List<string> Actions { get; } = new List<string>();
        public IntentFilter(string action) { Actions.Add(action); }
    }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionView = "android.intent.action.VIEW";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionChooser = "android.intent.action.CHOOSER";
        public const string ActionDelete = "android.intent.action.DELETE";
        public const string ActionBatteryChanged = "android.intent.action.BATTERY_CHANGED";
        public const string CategoryHome = "android.intent.category.HOME";
        public const string CategoryLauncher = "android.intent.category.LAUNCHER";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string ExtraText = "android.intent.extra.TEXT";
        public const string ExtraStream = "android.intent.extra.STREAM";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraTitle = "android.intent.extra.TITLE";
        public const string ExtraIntent = "android.intent.extra.INTENT";

        internal JObject Extras { get; } = new JObject();
        public string Action { get; set; }
        public Android.Net.Uri Data { get; set; }
        public string Type { get; set; }
        public List<string> Categories { get; } = new List<string>();
        public ActivityFlags Flags { get; private set; }
        public string Package { get; private set; }
        public ComponentName Component { get; private set; }

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Android.Net.Uri uri) { Action = action; Data = uri; }
        public Intent(Context context, Type type) { Component = new ComponentName(context?.PackageName, type.FullName); }

        public Intent AddCategory(string category) { Categories.Add(category); return this; }
        public Intent SetType(string type) { Type = type; return this; }
        public Intent SetData(Android.Net.Uri uri) { Data = uri; return this; }
        public Intent SetAction(string action) { Action = action; return this; }
        public Intent SetPackage(string package) { Package = package; return this; }
        public Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
        public Intent PutExtra(string name, bool value) { Extras[name] = value; return this; }
        public Intent PutExtra(string name, int value) { Extras[name] = value; return this; }
        public Intent PutExtra(string name, IParcelable value) { Extras[name] = value?.ToString(); extraObjects[name] = value; return this; }
        private readonly Dictionary<string, object> extraObjects = new Dictionary<string, object>();

        public bool GetBooleanExtra(string name, bool fallback) => Extras.Get(name, fallback);
        public int GetIntExtra(string name, int fallback) => Extras.Get(name, fallback);
        public string GetStringExtra(string name) => Extras.Get<string>(name);

        public static Intent CreateChooser(Intent target, string title)
        {
            var chooser = new Intent(ActionChooser);
            chooser.PutExtra(ExtraTitle, title);
            chooser.extraObjects[ExtraIntent] = target;
            return chooser;
        }

        public Intent ChooserTarget => extraObjects.TryGetValue(ExtraIntent, out var v) ? v as Intent : null;

        public override string ToString()
        {
            var parts = new List<string> { "action=" + Action };
            if (Data != null) parts.Add("data=" + Data);
            if (Type != null) parts.Add("type=" + Type);
            if (Component != null) parts.Add("component=" + Component.ClassName);
            foreach (var p in Extras.Properties()) parts.Add(p.Name + "=" + p.Value);
            if (ChooserTarget != null) parts.Add("target={" + ChooserTarget + "}");
            return "Intent(" + string.Join(", ", parts) + ")";
        }
    }

    [Flags]
    public enum ActivityFlags { NewTask = 0x10000000, ClearTop = 0x04000000, GrantReadUriPermission = 1, NoHistory = 0x40000000, ExcludeFromRecents = 0x00800000 }

    public class ComponentName : Java.Lang.Object
    {
        public string PackageName { get; }
        public string ClassName { get; }
        public ComponentName(string package, string className) { PackageName = package; ClassName = className; }
    }

    public class ClipData : Java.Lang.Object
    {
        public string Label { get; private set; }
        public string Text { get; private set; }
        public static ClipData NewPlainText(string label, string text) => new ClipData { Label = label, Text = text };
        public override string ToString() => Label + ": " + Text;
    }

    public class ClipboardManager : Java.Lang.Object
    {
        /// <summary>
        /// This is a plain property, so a clip set here stays in this object, unlike Android's
        /// clipboard, which shares it with other apps.
        /// </summary>
        public ClipData PrimaryClip { get; set; }
    }
}
