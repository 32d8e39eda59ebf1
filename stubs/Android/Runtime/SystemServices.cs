// Stand-in for the Android host: the system services that Context.GetSystemService hands out.
using Android.Content;

namespace Android.Runtime
{
    internal static class SystemServices
    {
        /// <summary>
        /// This stub ignores the context and builds a new manager on each call, where Android
        /// caches one for each context.
        /// </summary>
        public static Java.Lang.Object Create(string name, Context context)
        {
            switch (name)
            {
                case Context.ActivityService: return new Android.App.ActivityManager();
                case Context.BatteryService: return new Android.OS.BatteryManager();
                case Context.CameraService: return new Android.Hardware.Camera2.CameraManager();
                case Context.ClipboardService: return new ClipboardManager();
                case Context.ConnectivityService: return new Android.Net.ConnectivityManager();
                case Context.SensorService: return new Android.Hardware.SensorManager();
                case Context.TelephonyService: return new Android.Telephony.TelephonyManager();
                case Context.TelephonySubscriptionService: return new Android.Telephony.SubscriptionManager();
                case Context.UiModeService: return new Android.App.UiModeManager();
                case Context.WifiService: return new Android.Net.Wifi.WifiManager();
                case Context.WindowService: return new Android.Views.WindowManager();
                default: return null;
            }
        }
    }
}
