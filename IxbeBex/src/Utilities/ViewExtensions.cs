using Android.OS;
using Android.Text;
using Android.Views;
using Android.Widget;

namespace IxbeBex.Utilities;

/// <summary>
/// Small view helpers the tabs call fluently on views they build themselves.
/// </summary>
public static class ViewExtensions
{
    /// <summary>
    /// Shows the value as it is; null shows an empty cell.
    /// </summary>
    public static void SetValue(this TextView textView, string value)
    {
        textView.Text = value ?? "";
    }

    /// <summary>
    /// Gives the view a share of its parent's spare width (a LinearLayout or a TableRow). Layout
    /// parameters the view already has keep their other settings.
    /// </summary>
    public static void SetWeight(this View view, float weight)
    {
        if (view.LayoutParameters is LinearLayout.LayoutParams layoutParams)
        {
            layoutParams.Weight = weight;
        }
        else
        {
            // With a weight the width comes from the share, so the measured width starts at 0.
            view.LayoutParameters = new TableRow.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, weight);
        }
    }

    /// <summary>
    /// Places the image inside its cell or line, e.g. GravityFlags.Right to push it to the right
    /// edge of a table row.
    /// </summary>
    public static void SetGravity(this ImageView imageView, GravityFlags gravity)
    {
        if (imageView.LayoutParameters is LinearLayout.LayoutParams layoutParams)
        {
            layoutParams.Gravity = gravity;
        }
        else
        {
            imageView.LayoutParameters = new TableRow.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
            {
                Gravity = gravity
            };
        }
    }

    /// <summary>
    /// Sets the caption from HTML (line breaks, small text and the like) and hands the button
    /// back, so it can be created and captioned in one expression.
    /// </summary>
    public static Button SetTextFromHtml(this Button button, string html)
    {
        // Html.FromHtml with flags exists only from API 24 (N); older levels use the one-argument
        // form, which reads HTML the same way.
        if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
        {
            #pragma warning disable CA1416
            button.TextFormatted = Html.FromHtml(html, FromHtmlOptions.ModeLegacy);
            #pragma warning restore CA1416
        }
        else
        {
            #pragma warning disable CS0618, CA1422
            button.TextFormatted = Html.FromHtml(html);
            #pragma warning restore CS0618, CA1422
        }

        return button;
    }
}
