/*
 * Converts Android size values into System.Drawing sizes, copying the width and height unchanged.
 */
using System.Drawing;

namespace AndroidUtilities.Extensions
{
    public static class SizeExtensions
    {
        public static Size ToDotNet(this Android.Util.Size size)
        {
            return new Size(size.Width, size.Height);
        }

        /// <summary>
        /// Float dimensions stay floats, with no rounding.
        /// </summary>
        public static SizeF ToDotNet(this Android.Util.SizeF size)
        {
            return new SizeF(size.Width, size.Height);
        }
    }
}
