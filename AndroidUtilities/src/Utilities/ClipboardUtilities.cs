/*
 * Puts text on the system clipboard as a labelled plain-text clip, replacing the current primary
 * clip.
 */
using Android.Content;

namespace AndroidUtilities.Utilities
{
    public class ClipboardUtilities
    {
        public static void CopyStringToClipboard(Context context, string label, string text)
        {
            var clipboard = (ClipboardManager)context.GetSystemService(Context.ClipboardService);
            var clip = ClipData.NewPlainText(label, text);
            clipboard.PrimaryClip = clip;
        }
    }
}
