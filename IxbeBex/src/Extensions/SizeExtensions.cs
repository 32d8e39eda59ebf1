/*
 * Formats sizes as "W x H" with optional units after each number, e.g. 1920 by 1080 with "px"
 * gives "1920px x 1080px".
 */
using System.Drawing;

namespace IxbeBex.Extensions
{
    public static class SizeExtensions
    {
        public static string ToStringX(this Size size, string units = null)
        {
            return size.Width.ToString() + units + " x " + size.Height.ToString() + units;
        }

        /// <summary>
        /// decimals sets fixed digits: 2 gives "1.50 x 2.00".
        /// </summary>
        public static string ToStringX(this SizeF size, int decimals, string units = null)
        {
            return size.Width.ToString("f" + decimals) + units + " x " + size.Height.ToString("f" + decimals) + units;
        }
    }
}
