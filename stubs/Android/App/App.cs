// Stand-in for Mono.Android's Android.App: the application, activities and the system managers
// that answer from the host's device file.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }
        public string Icon { get; set; }
        public string Theme { get; set; }
        public string Name { get; set; }
        public bool MainLauncher { get; set; }
        public Android.Content.PM.ConfigChanges ConfigurationChanges { get; set; }
        public Android.Content.PM.ScreenOrientation ScreenOrientation { get; set; }
        public Android.Content.PM.LaunchMode LaunchMode { get; set; }
        public bool NoHistory { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class IntentFilterAttribute : Attribute
    {
        public IntentFilterAttribute(string[] actions) { Actions = actions; }
        public string[] Actions { get; }
        public string[] Categories { get; set; }
        public string DataMimeType { get; set; }
        public string DataScheme { get; set; }
        public string Label { get; set; }
        public string Icon { get; set; }
    }

    public class Application : ContextWrapper
    {
        private static Application current;
        private readonly List<IActivityLifecycleCallbacks> callbacks = new List<IActivityLifecycleCallbacks>();

        /// <summary>The running application, as Android hands it out; a plain one until the host makes the app's.</summary>
        public static Context Context => current ?? (current = new Application());

        public Application() { }
        public Application(IntPtr handle, JniHandleOwnership transfer) { current = this; }

        public virtual void OnCreate() { current = this; }

        public void RegisterActivityLifecycleCallbacks(IActivityLifecycleCallbacks callback) => callbacks.Add(callback);
        internal IEnumerable<IActivityLifecycleCallbacks> LifecycleCallbacks => callbacks.ToArray();

        public static void Reset(Application application) { current = application; }

        public interface IActivityLifecycleCallbacks : IJavaObject
        {
            void OnActivityCreated(Activity activity, Bundle savedInstanceState);
            void OnActivityDestroyed(Activity activity);
            void OnActivityPaused(Activity activity);
            void OnActivityResumed(Activity activity);
            void OnActivitySaveInstanceState(Activity activity, Bundle outState);
            void OnActivityStarted(Activity activity);
            void OnActivityStopped(Activity activity);
        }
    }

    public class ConfigurationInfo : Java.Lang.Object
    {
        public string GlEsVersion => HostDevice.Get<string>("openGlVersion", "3.2");
    }

    public class ActivityManager : Java.Lang.Object
    {
        public class MemoryInfo : Java.Lang.Object
        {
            public long TotalMem { get; set; }
            public long AvailMem { get; set; }
            public long Threshold { get; set; }
        }

        public void GetMemoryInfo(MemoryInfo info)
        {
            info.TotalMem = HostDevice.Get<long>("memory.total");
            info.AvailMem = HostDevice.Get<long>("memory.available");
            info.Threshold = HostDevice.Get<long>("memory.threshold");
        }

        public ConfigurationInfo DeviceConfigurationInfo => new ConfigurationInfo();
    }

    public enum UiNightMode { Auto = 0, No = 1, Yes = 2, Custom = 3 }

    public class UiModeManager : Java.Lang.Object
    {
        public Android.Content.Res.UiMode CurrentModeType => (Android.Content.Res.UiMode)HostDevice.Get("uiMode.modeType", 1);
        public UiNightMode NightMode => (UiNightMode)HostDevice.Get("uiMode.nightMode", 1);
    }
}

namespace Android.Content.PM
{
    public enum LaunchMode { Multiple = 0, SingleTop = 1, SingleTask = 2, SingleInstance = 3 }
}

namespace Android.Content.Res
{
    [Flags]
    public enum UiMode { TypeUndefined = 0, TypeNormal = 1, TypeDesk = 2, TypeCar = 3, TypeTelevision = 4, TypeAppliance = 5, TypeWatch = 6, TypeVrHeadset = 7, TypeMask = 15, NightNo = 16, NightYes = 32, NightMask = 48 }
}
