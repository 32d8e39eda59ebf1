/*
 * Reports the installed versions of two vendor packages through AppUtilities.GetAppVersion, which
 * returns null when a package is missing or cannot be read.
 */
using Android.Content;

namespace AndroidUtilities.Utilities
{
    public static class HuaweiUtilities
    {
        public static string GetHuaweiMobileServicesVersion(Context context)
        {
            return AppUtilities.GetAppVersion(context, "com.huawei.hwid");
        }

        public static string GetHuaweiStoreVersion(Context context)
        {
            return AppUtilities.GetAppVersion(context, "com.huawei.appmarket");
        }
    }
}
