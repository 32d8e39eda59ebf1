/*
 * Queries Google Play services for the user's ad-tracking preference and reports the installed
 * Play services version. Both return null whenever the lookup fails.
 */
using Android.Content;
using Android.Gms.Ads.Identifier;

namespace AndroidUtilities.Utilities
{
    public static class GoogleUtilities
    {
        public static AdvertisingInfo GetAdvertisingInfo(Context context)
        {
            try
            {
                // This call blocks and throws if made on the main thread. Any exception is
                // swallowed and the method returns null.
                var adInfo = AdvertisingIdClient.GetAdvertisingIdInfo(context);

                if (adInfo != null)
                {
                    // Only the limit-ad-tracking flag is copied; the advertising identifier itself
                    // is not kept.
                    return new AdvertisingInfo
                    {
                        HasLimitedAdTracking = adInfo.IsLimitAdTrackingEnabled
                    };
                }
            }
            catch
            {
            }

            return null;
        }

        public static string GetGooglePlayServicesVersion(Context context)
        {
            try
            {
                // GetAppVersion already catches its own failures and returns null when the package
                // is absent.
                return AppUtilities.GetAppVersion(context, "com.google.android.gms");
            }
            catch
            {
            }

            return null;
        }

        public class AdvertisingInfo
        {
            public bool HasLimitedAdTracking { get; set; }
        }
    }
}
