// Stand-in for Mono.Android's window manager and display: the "display" object of the device file.
using Android.Runtime;

namespace Android.Views
{
    public interface IWindowManager : IJavaObject
    {
        Display DefaultDisplay { get; }
    }

    public class WindowManager : Java.Lang.Object, IWindowManager
    {
        public Display DefaultDisplay { get; } = new Display();
    }

    public class Display : Java.Lang.Object
    {
        public void GetRealMetrics(Android.Util.DisplayMetrics metrics) => metrics.SetToDevice();
        public float RefreshRate => HostDevice.Get("display.refreshRate", 60f);
        public bool IsHdr => HostDevice.Get("display.hdr", false);
    }
}

namespace Android.Provider
{
    public static class Settings
    {
        public const string ActionApplicationDetailsSettings = "android.settings.APPLICATION_DETAILS_SETTINGS";
    }
}

namespace Android.Gms.Ads.Identifier
{
    /// <summary>Play services' ad id: no ad service is there, so every call says it is not available.</summary>
    public static class AdvertisingIdClient
    {
        public class Info : Java.Lang.Object
        {
            public string Id { get; }
            public bool IsLimitAdTrackingEnabled { get; }
        }

        public static Info GetAdvertisingIdInfo(Android.Content.Context context)
        {
            throw new Java.IO.IOException("Google Play services is not available on this device");
        }
    }
}

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException(string message) : base(message) { }
    }
}
