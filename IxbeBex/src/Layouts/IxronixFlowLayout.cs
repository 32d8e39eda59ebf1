using Android.Content;
using Android.Views;

namespace IxbeBex.Layouts
{
    /// <summary>
    /// A group that lays its children out left to right and wraps onto a new line when a line is
    /// full, as the apps tab does with a framework's type labels. The children keep the order they
    /// were added in, which is also the order the export reads the labels in.
    /// </summary>
    public class IxronixFlowLayout : ViewGroup
    {
        public IxronixFlowLayout(Context context) : base(context)
        {
        }

        /// <summary>
        /// The gaps a child keeps to its right-hand neighbour and to the line below, in pixels.
        /// One instance may be shared by all children of a layout.
        /// </summary>
        public new class LayoutParams : ViewGroup.LayoutParams
        {
            public int HorizontalSpacing { get; }
            public int VerticalSpacing { get; }

            public LayoutParams(int horizontalSpacing, int verticalSpacing) : base(WrapContent, WrapContent)
            {
                HorizontalSpacing = horizontalSpacing;
                VerticalSpacing = verticalSpacing;
            }
        }
    }
}
