// A small stand-in for iText 7 (iText.Layout.Borders) that hands the work to iTextSharp.LGPLv2.Core.
// Borders become iTextSharp cell borders (per side width and colour).
using iText.Kernel.Colors;

namespace iText.Layout.Borders
{
    public abstract class Border
    {
        /// <summary>As in iText 7, "no border" is null.</summary>
        public static readonly Border NO_BORDER = null;

        protected readonly Color color;
        protected readonly float width;

        protected Border(Color color, float width)
        {
            this.color = color;
            this.width = width;
        }

        public virtual Color GetColor() => color;

        public virtual float GetWidth() => width;
    }

    public class SolidBorder : Border
    {
        public SolidBorder(float width) : base(new DeviceRgb(0, 0, 0), width)
        {
        }

        public SolidBorder(Color color, float width) : base(color, width)
        {
        }
    }
}
