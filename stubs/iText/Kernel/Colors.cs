// A small stand-in for iText 7 (iText.Kernel.Colors) that hands the work to iTextSharp.LGPLv2.Core.
// Only the members the app calls are provided.
namespace iText.Kernel.Colors
{
    public abstract class Color
    {
        internal abstract iTextSharp.text.BaseColor ToSharp();
    }

    public class DeviceRgb : Color
    {
        private readonly int r, g, b;

        /// <summary>Components 0..255.</summary>
        public DeviceRgb(int r, int g, int b)
        {
            this.r = Clamp(r);
            this.g = Clamp(g);
            this.b = Clamp(b);
        }

        private static int Clamp(int v) => v < 0 ? 0 : (v > 255 ? 255 : v);

        internal override iTextSharp.text.BaseColor ToSharp() => new iTextSharp.text.BaseColor(r, g, b);
    }
}
