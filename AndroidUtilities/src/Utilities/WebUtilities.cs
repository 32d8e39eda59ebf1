/*
 * Opens a geo: URI for the given coordinates in whichever app handles map views.
 */
using System.Globalization;
using Android.Content;
using Android.Net;

namespace AndroidUtilities.Utilities
{
    public class WebUtilities
    {
        public static void OpenMapLink(Context context, float latitude, float longitude)
        {
            // Invariant culture keeps a decimal point, so 52.5 and 13.4 give "geo:52.5,13.4" in
            // every locale.
            var uri = string.Format(CultureInfo.InvariantCulture, "geo:{0},{1}", latitude, longitude);

            using (var intent = new Intent(Intent.ActionView, Uri.Parse(uri)))
            {
                // StartActivity throws when no installed app handles the URI.
                context.StartActivity(intent);
            }
        }
    }
}
