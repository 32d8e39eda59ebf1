using System;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using AndroidUtilities.Utilities;
using IxbeBex.Controls;

namespace IxbeBex.Utilities;

/// <summary>
/// Builds the tables every tab shows. DataExportUtilities reads these views back by position, so
/// the shapes below are fixed:
/// <list type="bullet">
/// <item>A standard tab table is a TableLayout of DataTableRows (key TextView, value TextView),
/// each followed by a divider unless it is added as the last row.</item>
/// <item>An expandable section is a TableLayout of four children: CreateAppDividerTop, the row
/// from CreateIconHeaderRow (icon, then a group holding the title and the optional subtitle
/// TextView), the row from CreateAppDetailsRow holding one container, and CreateAppDividerBottom.</item>
/// <item>The container holds the tables from CreateAppDetailsSectionTable. A titled one starts with
/// its title: a group holding one TextView, the same shape as CreateAppDetailsSectionHeading.</item>
/// </list>
/// Dividers are plain views, never groups, so the export skips them.
/// </summary>
public static class DataTabTable
{
    /// <summary>
    /// Constants for the cells of data rows.
    /// </summary>
    public static class DataRow
    {
        /// <summary>
        /// What a value cell shows when the value is empty, for callers that want the cell to say
        /// so rather than stay blank.
        /// </summary>
        public const string EmptyCellTitlePlaceholder = "-";
    }

    /// <summary>
    /// Marks a value cell as showing the "missing permission" text, and remembers the text colour
    /// it had before, for when a real value arrives.
    /// </summary>
    private sealed class MissingPermissionState : Java.Lang.Object
    {
        public int TextColor { get; }

        public MissingPermissionState(int textColor)
        {
            TextColor = textColor;
        }
    }

    #region Standard tab table

    /// <summary>
    /// The table of a tab that shows one list of rows: keys on the left, values taking the rest
    /// of the width and wrapping when they are long.
    /// </summary>
    public static TableLayout CreateStandardTabTable(Context context)
    {
        TableLayout table = new TableLayout(context);
        table.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        table.SetColumnStretchable(1, true);
        table.SetColumnShrinkable(1, true);
        table.SetPadding(Dp(context, 8), Dp(context, 4), Dp(context, 8), Dp(context, 8));
        return table;
    }

    /// <summary>
    /// A key/value row; a null value shows an empty cell.
    /// </summary>
    public static DataTableRow CreateDataRow(Context context, string key, string value)
    {
        return CreateDataRow(context, key, value, out _);
    }

    /// <summary>
    /// A key/value row whose value cell is handed out, so the caller can rewrite the value later.
    /// </summary>
    public static DataTableRow CreateDataRow(Context context, string key, string value, out TextView valueCell)
    {
        valueCell = CreateValueCell(context, value);
        return new DataTableRow(context, CreateKeyCell(context, key), valueCell);
    }

    /// <summary>
    /// A key/value row whose key explains itself on a tap: the description (the long form of an
    /// abbreviated key, say) appears as a toast.
    /// </summary>
    public static DataTableRow CreateDataRow(Context context, string key, string description, string value)
    {
        TextView keyCell = CreateKeyCell(context, key);

        if (!string.IsNullOrEmpty(description))
        {
            keyCell.Click += (sender, e) => Toast.MakeText(context, description, ToastLength.Long).Show();
        }

        return new DataTableRow(context, keyCell, CreateValueCell(context, value));
    }

    /// <summary>
    /// A row of one cell across both columns, for a message or a block of text (a list, a file's
    /// content). It is not a DataTableRow: a section reads it as its title when it comes first and
    /// as a heading entry otherwise, and a standard tab's export leaves it out.
    /// </summary>
    public static TableRow CreateDataRow(Context context, string text, out TextView cell)
    {
        TableRow row = new TableRow(context);
        row.SetPadding(0, Dp(context, 2), 0, Dp(context, 2));

        cell = CreateValueCell(context, text).SetColSpan(2);
        row.AddView(cell);

        return row;
    }

    /// <summary>
    /// Adds the row to the table, followed by a divider unless it is the table's last row. Code
    /// that clears rows again (the bluetooth devices of the network tab) counts on this pairing:
    /// removing everything between a table's second child and its last keeps it whole.
    /// </summary>
    public static void AddDataRow(Context context, TableLayout table, TableRow row, bool isLast = false)
    {
        table.AddView(row);

        if (!isLast)
        {
            table.AddView(CreateDivider(context, 1, Resource.Color.choiceheaderBackground));
        }
    }

    #endregion
    #region Cells

    /// <summary>
    /// A value cell: wraps long values and lets the user select and copy the text.
    /// </summary>
    public static TextView CreateValueCell(Context context, string value)
    {
        TextView cell = new TextView(context);
        cell.Text = value ?? "";
        cell.SetTextSize(ComplexUnitType.Sp, 14);
        cell.SetTextColor(new Color(context.GetColorWrapper(Resource.Color.appDetailsTitle)));
        cell.SetTextIsSelectable(true);
        cell.SetPadding(Dp(context, 8), Dp(context, 4), Dp(context, 8), Dp(context, 4));
        cell.LayoutParameters = new TableRow.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, 1f);
        return cell;
    }

    /// <summary>
    /// A label box for a flow of tags. It starts unselected; SetLabelBoxSelected switches its
    /// look.
    /// </summary>
    public static TextView CreateLabelBox(Context context, string text, ViewGroup.LayoutParams layoutParams)
    {
        TextView labelBox = new TextView(context);
        labelBox.Text = text ?? "";
        labelBox.SetTextSize(ComplexUnitType.Sp, 12);
        labelBox.SetSingleLine(true);
        labelBox.SetPadding(Dp(context, 6), Dp(context, 2), Dp(context, 6), Dp(context, 2));
        labelBox.Clickable = true;
        labelBox.LayoutParameters = layoutParams;
        labelBox.SetLabelBoxSelected(false);
        return labelBox;
    }

    /// <summary>
    /// Lets a cell or a container in a table row span the given number of columns, and hands the
    /// view back for chaining.
    /// </summary>
    public static T SetColSpan<T>(this T view, int span = 2) where T : View
    {
        if (view.LayoutParameters is TableRow.LayoutParams layoutParams)
        {
            layoutParams.Span = span;
        }
        else
        {
            view.LayoutParameters = new TableRow.LayoutParams
            {
                Span = span
            };
        }

        return view;
    }

    private static TextView CreateKeyCell(Context context, string key)
    {
        TextView cell = new TextView(context);
        cell.Text = key ?? "";
        cell.SetTextSize(ComplexUnitType.Sp, 14);
        cell.SetTextColor(Color.Gray);
        cell.SetPadding(Dp(context, 8), Dp(context, 4), Dp(context, 8), Dp(context, 4));
        cell.LayoutParameters = new TableRow.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent);
        return cell;
    }

    #endregion
    #region Cell values

    /// <summary>
    /// Shows the value (null shows an empty cell) and takes the cell out of the "missing
    /// permission" state if it was in it.
    /// </summary>
    public static void SetValueCellValue(TextView cell, string value)
    {
        ClearMissingPermission(cell);
        cell.Text = value ?? "";
    }

    /// <summary>
    /// The same as SetValueCellValue(cell, value), written on the cell itself; hands the cell back.
    /// </summary>
    public static T SetValueCellValue<T>(this T cell, string value) where T : TextView
    {
        SetValueCellValue((TextView)cell, value);
        return cell;
    }

    /// <summary>
    /// Without the permission the cell says a permission is needed, in the warning colour, until a
    /// real value is set. With it, a cell in that state is emptied and leaves it; any other cell
    /// keeps what it shows.
    /// </summary>
    public static void SetValueCellValue(Context context, TextView cell, bool hasPermission)
    {
        if (!hasPermission)
        {
            SetMissingPermission(context, cell);
        }
        else if (cell.Tag is MissingPermissionState)
        {
            SetValueCellValue(cell, null);
        }
    }

    /// <summary>
    /// With the permission the value is shown; without it the cell goes into the "missing
    /// permission" state instead.
    /// </summary>
    public static void SetValueCellValue(Context context, TextView cell, bool hasPermission, string value)
    {
        if (hasPermission)
        {
            SetValueCellValue(cell, value);
        }
        else
        {
            SetMissingPermission(context, cell);
        }
    }

    /// <summary>
    /// Shows the value, or the placeholder (usually DataRow.EmptyCellTitlePlaceholder) when the
    /// value is null or empty.
    /// </summary>
    public static void SetValueCellValue(Context context, string emptyCellPlaceholder, TextView cell, string value)
    {
        SetValueCellValue(cell, string.IsNullOrEmpty(value) ? emptyCellPlaceholder : value);
    }

    /// <summary>
    /// As SetValueCellValue(context, cell, hasPermission, value), with the placeholder shown for an
    /// empty value.
    /// </summary>
    public static void SetValueCellValue(Context context, string emptyCellPlaceholder, TextView cell, bool hasPermission, string value)
    {
        SetValueCellValue(context, cell, hasPermission, string.IsNullOrEmpty(value) ? emptyCellPlaceholder : value);
    }

    private static void SetMissingPermission(Context context, TextView cell)
    {
        // The colour from before the first switch is kept, so repeated calls don't lose it.
        if (!(cell.Tag is MissingPermissionState))
        {
            cell.Tag = new MissingPermissionState(cell.CurrentTextColor);
        }

        cell.Text = context.Resources.GetString(Resource.String.permissionrationale_title);
        cell.SetTextColor(new Color(context.GetColorWrapper(Resource.Color.appDetailsSystem)));
    }

    private static void ClearMissingPermission(TextView cell)
    {
        if (cell.Tag is MissingPermissionState state)
        {
            cell.SetTextColor(new Color(state.TextColor));
            cell.Tag = null;
        }
    }

    #endregion
    #region Expandable sections

    /// <summary>
    /// The clickable header of an expandable section: the icon (the bitmap when one is given),
    /// then a group holding the name and, when given, the details line. The name is coloured for
    /// a system app, or for an app found after the first load (a gather generation above 0).
    /// </summary>
    public static TableRow CreateIconHeaderRow(Context context, Drawable icon, Bitmap iconAsBitmap = null, string name = null, string details = null, bool isSystemApp = false, int? gatherGeneration = null)
    {
        TableRow row = new TableRow(context);
        row.Clickable = true;
        row.SetBackgroundColor(Color.White);
        row.SetPadding(Dp(context, 8), Dp(context, 8), Dp(context, 8), Dp(context, 8));

        ImageView iconView = new ImageView(context);
        if (iconAsBitmap != null)
        {
            iconView.SetImageBitmap(iconAsBitmap);
        }
        else
        {
            iconView.SetImageDrawable(icon);
        }
        iconView.SetAdjustViewBounds(true);
        iconView.LayoutParameters = new TableRow.LayoutParams(Dp(context, 36), Dp(context, 36))
        {
            Gravity = GravityFlags.CenterVertical
        };
        row.AddView(iconView);

        LinearLayout textGroup = new LinearLayout(context);
        textGroup.Orientation = Orientation.Vertical;
        textGroup.SetPadding(Dp(context, 12), 0, 0, 0);
        textGroup.LayoutParameters = new TableRow.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent, 1f)
        {
            Gravity = GravityFlags.CenterVertical
        };

        TextView title = new TextView(context);
        title.Text = name ?? "";
        title.SetTextSize(ComplexUnitType.Sp, 16);
        title.SetTypeface(Typeface.Default, TypefaceStyle.Bold);
        int titleColor = isSystemApp
            ? Resource.Color.appDetailsSystem
            : (gatherGeneration > 0 ? Resource.Color.appDetailsNew : Resource.Color.appDetailsTitle);
        title.SetTextColor(new Color(context.GetColorWrapper(titleColor)));
        textGroup.AddView(title);

        if (details != null)
        {
            TextView subtitle = new TextView(context);
            subtitle.Text = details;
            subtitle.SetTextSize(ComplexUnitType.Sp, 12);
            subtitle.SetTextColor(Color.Gray);
            textGroup.AddView(subtitle);
        }

        row.AddView(textGroup);

        return row;
    }

    /// <summary>
    /// The line above a section's header row.
    /// </summary>
    public static View CreateAppDividerTop(Context context)
    {
        return CreateDivider(context, 1, Resource.Color.appDetailsBackground);
    }

    /// <summary>
    /// The line closing a section, below its details row.
    /// </summary>
    public static View CreateAppDividerBottom(Context context)
    {
        return CreateDivider(context, 1, Resource.Color.appDetailsBackground);
    }

    /// <summary>
    /// The row under a section's header that holds its details. The caller adds exactly one
    /// container to it, spanning both columns (SetColSpan), and shows or hides the row.
    /// </summary>
    public static TableRow CreateAppDetailsRow(Context context)
    {
        TableRow row = new TableRow(context);
        row.SetBackgroundColor(new Color(context.GetColorWrapper(Resource.Color.appDetailsBackground)));
        row.SetPadding(Dp(context, 8), Dp(context, 8), Dp(context, 8), Dp(context, 8));
        return row;
    }

    /// <summary>
    /// The gap between two section tables inside a details container.
    /// </summary>
    public static View CreateAppDetailsSectionDivider(Context context)
    {
        View divider = new View(context);
        divider.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Dp(context, 8));
        return divider;
    }

    /// <summary>
    /// A table inside a section's details. With a title, the title group comes first; the given
    /// column (the value column, or column 0 for tables of one-cell rows) takes the spare width.
    /// </summary>
    public static TableLayout CreateAppDetailsSectionTable(Context context, string title = null, int? col = null)
    {
        TableLayout table = new TableLayout(context);
        table.LayoutParameters = new LinearLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        table.SetBackgroundColor(new Color(context.GetColorWrapper(Resource.Color.appDetailsSectionBackground)));
        table.SetPadding(Dp(context, 4), Dp(context, 4), Dp(context, 4), Dp(context, 4));

        if (col != null)
        {
            table.SetColumnStretchable(col.Value, true);
            table.SetColumnShrinkable(col.Value, true);
        }

        if (!string.IsNullOrEmpty(title))
        {
            table.AddView(CreateTextGroup(context, title, 15, TypefaceStyle.Bold));
        }

        return table;
    }

    /// <summary>
    /// A heading between rows of a section table (e.g. "SIM #1"): a group holding one TextView,
    /// which the export takes as a heading entry.
    /// </summary>
    public static View CreateAppDetailsSectionHeading(Context context, string heading)
    {
        return CreateTextGroup(context, heading, 14, TypefaceStyle.Italic);
    }

    private static LinearLayout CreateTextGroup(Context context, string text, float textSizeSp, TypefaceStyle style)
    {
        LinearLayout group = new LinearLayout(context);
        group.LayoutParameters = new TableLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, ViewGroup.LayoutParams.WrapContent);
        group.SetPadding(Dp(context, 8), Dp(context, 6), Dp(context, 8), Dp(context, 4));

        TextView textView = new TextView(context);
        textView.Text = text ?? "";
        textView.SetTextSize(ComplexUnitType.Sp, textSizeSp);
        textView.SetTypeface(Typeface.Default, style);
        textView.SetTextColor(new Color(context.GetColorWrapper(Resource.Color.appDetailsTitle)));
        group.AddView(textView);

        return group;
    }

    #endregion

    /// <summary>
    /// A full-width line of the given height (in dp) and colour; a plain view, not a group.
    /// </summary>
    private static View CreateDivider(Context context, int heightDp, int colorResourceId)
    {
        View divider = new View(context);
        divider.LayoutParameters = new TableLayout.LayoutParams(ViewGroup.LayoutParams.MatchParent, Math.Max(1, Dp(context, heightDp)));
        divider.SetBackgroundColor(new Color(context.GetColorWrapper(colorResourceId)));
        return divider;
    }

    private static int Dp(Context context, float dp)
    {
        return (int)Math.Round(TypedValue.ApplyDimension(ComplexUnitType.Dip, dp, context.Resources.DisplayMetrics));
    }
}
