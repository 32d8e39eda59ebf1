// Stand-in for Mono.Android's Android.Widget.Toast: shown toasts are kept for the host to print.
using Android.Content;

namespace Android.Widget
{
    public enum ToastLength { Short = 0, Long = 1 }

    public class Toast : Java.Lang.Object
    {
        private readonly string text;
        private Toast(string text) { this.text = text; }
        public static Toast MakeText(Context context, string text, ToastLength duration) => new Toast(text);
        public static Toast MakeText(Context context, int resId, ToastLength duration) => new Toast(context.GetString(resId));
        public void Show() { lock (HostLog.Toasts) { HostLog.Toasts.Add(text); } }
    }
}
