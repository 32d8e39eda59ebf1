using Android.Views;
using Android.Widget;

namespace IxbeBex.Utilities;

/// <summary>
/// A text shown over the window in the popup_window layout: a headline, the text, and a close
/// button. The apps tab shows manifests in it, and TabManager.Tab.showPopup any text.
/// </summary>
public static class PopupTextDialog
{
    public static void ShowTextPopup(View anchor, string headline, string text)
    {
        if (anchor == null) return;

        var content = LayoutInflater.From(anchor.Context).Inflate(Resource.Layout.popup_window, null);
        content.FindViewById<TextView>(Resource.Id.popupwindow_text_headline).Text = headline;

        var textView = content.FindViewById<TextView>(Resource.Id.popupwindow_text_content);
        textView.Text = text;
        // Long texts such as manifests can be selected and copied.
        textView.SetTextIsSelectable(true);

        // The popup fills the window and takes focus, so the back key closes it too.
        var popup = new PopupWindow(content, ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.MatchParent, true);
        content.FindViewById<View>(Resource.Id.popupwindow_btn_close).Click += (sender, e) => popup.Dismiss();
        popup.ShowAtLocation(anchor, GravityFlags.Center, 0, 0);
    }
}
