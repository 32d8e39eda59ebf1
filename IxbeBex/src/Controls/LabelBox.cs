using Android.Content;
using Android.Graphics;
using Android.Widget;
using AndroidUtilities.Utilities;

namespace IxbeBex.Controls
{
    /// <summary>
    /// The look of a label box (a small tag such as a framework type): plain when not selected,
    /// highlighted in the header colour when selected.
    /// </summary>
    public static class LabelBox
    {
        /// <summary>
        /// Switches the label between its plain and its highlighted look; the text stays the same.
        /// </summary>
        public static void SetLabelBoxSelected(this TextView labelBox, bool selected)
        {
            Context context = labelBox.Context;

            labelBox.Selected = selected;
            labelBox.SetBackgroundColor(new Color(context.GetColorWrapper(selected ? Resource.Color.header : Resource.Color.appDetailsBackground)));
            labelBox.SetTextColor(new Color(context.GetColorWrapper(selected ? Resource.Color.toolbarTitle : Resource.Color.appDetailsTitle)));
        }
    }
}
