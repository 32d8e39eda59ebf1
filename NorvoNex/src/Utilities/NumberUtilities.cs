/*
 * Formats a byte count with a unit scaled by powers of 1024, taking the power from the logarithm:
 * 1536 gives place 1 and "1.5 kb.", with the decimal separator taken from the current UI culture,
 * and zero or less gives "0 b".
 */
using System;
using System.Globalization;

namespace NorvoNex.Utilities
{
    public class NumberUtilities
    {
        public static string BytesToString(long byteCount)
        {
            string[] suf = {" b", " kb.", " mb.", " gb.", " tb.", " pb.", " eb."}; // Longs run out around EB
            if (byteCount <= 0)
            {
                return "0" + suf[0];
            }

            long bytes = Math.Abs(byteCount);
            int place = Convert.ToInt32(Math.Floor(Math.Log(bytes, 1024)));
            double num = Math.Round(bytes / Math.Pow(1024, place), 1);
            return (Math.Sign(byteCount) * num).ToString(CultureInfo.CurrentUICulture) + suf[place];
        }
    }
}
