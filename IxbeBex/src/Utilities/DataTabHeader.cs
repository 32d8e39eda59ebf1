using System;
using System.Collections.Generic;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidUtilities.Utilities;

namespace IxbeBex.Utilities;

/// <summary>
/// The bar above a tab's content: the tab's caption, and for the apps tab a checkbox and a search
/// field as well.
/// </summary>
public static class DataTabHeader
{
    /// <summary>
    /// The caption on the header colour, across the full width.
    /// </summary>
    public static View CreateHeader(Context context, string caption)
    {
        return CreateHeaderBar(context, caption);
    }

    /// <summary>
    /// The caption bar with a checkbox at its end, then a search field below it; the views come
    /// in the order they are to be added. Typing hands the field's text to onSearchValueChange,
    /// and toggling the checkbox hands its new state to onCheckboxChanged.
    /// </summary>
    public static List<View> CreateHeaderWithCheckboxAndSearchBar(Context context, string caption, string checkboxCaption, Action<string> onSearchValueChange, Action<bool> onCheckboxChanged)
    {
        LinearLayout headerBar = CreateHeaderBar(context, caption);

        CheckBox checkBox = new CheckBox(context);
        checkBox.Text = checkboxCaption ?? "";
        checkBox.SetTextColor(new Color(context.GetColorWrapper(Resource.Color.toolbarTitle)));
        checkBox.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent)
        {
            Gravity = GravityFlags.CenterVertical
        };
        checkBox.CheckedChange += (sender, e) => onCheckboxChanged?.Invoke(e.IsChecked);
        headerBar.AddView(checkBox);

        LinearLayout searchBar = new LinearLayout(context);
        searchBar.Orientation = Orientation.Horizontal;
        searchBar.SetBackgroundColor(new Color(context.GetColorWrapper(Resource.Color.searchbarBackground)));
        searchBar.SetPadding(Dp(context, 8), Dp(context, 4), Dp(context, 8), Dp(context, 4));
        searchBar.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

        EditText searchField = new EditText(context);
        searchField.Hint = "Search";
        searchField.SetSingleLine(true);
        searchField.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1f);
        searchField.TextChanged += (sender, e) => onSearchValueChange?.Invoke(searchField.Text);
        searchBar.AddView(searchField);

        return new List<View> { headerBar, searchBar };
    }

    private static LinearLayout CreateHeaderBar(Context context, string caption)
    {
        LinearLayout headerBar = new LinearLayout(context);
        headerBar.Orientation = Orientation.Horizontal;
        headerBar.SetGravity(GravityFlags.CenterVertical);
        headerBar.SetBackgroundColor(new Color(context.GetColorWrapper(Resource.Color.header)));
        headerBar.SetPadding(Dp(context, 16), Dp(context, 8), Dp(context, 16), Dp(context, 8));
        headerBar.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);

        TextView captionView = new TextView(context);
        captionView.Text = caption ?? "";
        captionView.SetTextSize(ComplexUnitType.Sp, 20);
        captionView.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
        captionView.SetTextColor(new Color(context.GetColorWrapper(Resource.Color.toolbarTitle)));
        captionView.LayoutParameters = new LinearLayout.LayoutParams(0, ViewGroup.LayoutParams.WrapContent, 1f);
        headerBar.AddView(captionView);

        return headerBar;
    }

    private static int Dp(Context context, float dp)
    {
        return (int)Math.Round(TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, context.Resources.DisplayMetrics));
    }
}
