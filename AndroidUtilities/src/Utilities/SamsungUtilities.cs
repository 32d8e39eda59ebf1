/*
 * Returns the store app's version, trying a second package name only when the first gives null or
 * blank text.
 */
using Android.Content;

namespace AndroidUtilities.Utilities
{
    public static class SamsungUtilities
    {
        public static string GetSamsungGalaxyStoreVersion(Context context)
        {
            var version = AppUtilities.GetAppVersion(context, "com.sec.android.app.samsungapps");

            // GetAppVersion returns null on failure, so a blank result means the first package is
            // absent or unreadable.
            if (string.IsNullOrWhiteSpace(version))
            {
                version = AppUtilities.GetAppVersion(context, "com.sec.android.widgetapp.samsungapps"); 
            }
            
            return version;
        }
    }
}
