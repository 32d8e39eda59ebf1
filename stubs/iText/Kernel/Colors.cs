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

        /// <summary>Components 0..1.</summary>
        public DeviceRgb(float r, float g, float b) : this((int)(r * 255 + 0.5f), (int)(g * 255 + 0.5f), (int)(b * 255 + 0.5f))
        {
        }

        private static int Clamp(int v) => v < 0 ? 0 : (v > 255 ? 255 : v);

        internal override iTextSharp.text.BaseColor ToSharp() => new iTextSharp.text.BaseColor(r, g, b);
    }

    public sealed class ColorConstants
    {
        private ColorConstants() { }

        public static readonly Color BLACK = new DeviceRgb(0, 0, 0);
        public static readonly Color WHITE = new DeviceRgb(255, 255, 255);
        public static readonly Color GRAY = new DeviceRgb(128, 128, 128);
        public static readonly Color LIGHT_GRAY = new DeviceRgb(192, 192, 192);
        public static readonly Color DARK_GRAY = new DeviceRgb(64, 64, 64);
        public static readonly Color RED = new DeviceRgb(255, 0, 0);
        public static readonly Color GREEN = new DeviceRgb(0, 255, 0);
        public static readonly Color BLUE = new DeviceRgb(0, 0, 255);
    }
}
