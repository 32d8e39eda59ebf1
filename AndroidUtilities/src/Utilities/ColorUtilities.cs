/*
 * Resolves a color resource id to its ARGB int as a Context extension, choosing the API by Android
 * level.
 */
using Android.Content;
using Android.OS;

namespace AndroidUtilities.Utilities
{
    public static class ColorUtilities
    {
        public static int GetColorWrapper(this Context context, int id)
        {
            // Context.GetColor exists from API 23 (M). Older levels fall back to the deprecated
            // Resources.GetColor, which applies no theme.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.M)
            {
                #pragma warning disable CA1416
                return context.GetColor(id);
                #pragma warning restore CA1416
            }
            else
            {
                #pragma warning disable CS0618, CA1422
                return context.Resources.GetColor(id);
                #pragma warning restore CS0618, CA1422
            }
        }
    }
}
