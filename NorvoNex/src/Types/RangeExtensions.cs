/*
 * Formats int and double ranges as text and tests whether they are empty, where empty means both
 * bounds are zero; the two overloads of each method use the same logic.
 */
namespace NorvoNex.Types
{
    public static class RangeExtensions
    {
        public static string ToRangeString(this Range<int> range, bool doEmptyCheck = false, string format = null, string unit = null)
        {
            // A zero-to-zero range gives an empty string only when the caller asks for the check;
            // otherwise it prints as "0".
            if (doEmptyCheck && IsEmpty(range))
            {
                return "";
            }

            bool hasFormat = !string.IsNullOrEmpty(format);
            string fromString = hasFormat ? range.From.ToString(format) : range.From.ToString();
            string toString = hasFormat ? range.To.ToString(format) : range.To.ToString();
            // The bounds are compared after formatting, so equal text collapses to one value: From
            // 1 To 3 with unit "kg" gives "1 - 3 kg", and 1.04 to 1.01 with format "0.0" gives
            // "1.0".
            return (fromString == toString ? fromString : fromString + " - " + toString) + (string.IsNullOrEmpty(unit) ? "" : " " + unit);
        }

        public static string ToRangeString(this Range<double> range, bool doEmptyCheck = false, string format = null, string unit = null)
        {
            if (doEmptyCheck && IsEmpty(range))
            {
                return "";
            }

            bool hasFormat = !string.IsNullOrEmpty(format);
            string fromString = hasFormat ? range.From.ToString(format) : range.From.ToString();
            string toString = hasFormat ? range.To.ToString(format) : range.To.ToString();
            return (fromString == toString ? fromString : fromString + " - " + toString) + (string.IsNullOrEmpty(unit) ? "" : " " + unit);
        }

        public static bool IsEmpty(this Range<int> range)
        {
            return range.From == 0 && range.To == 0;
        }

        public static bool IsEmpty(this Range<double> range)
        {
            return range.From == 0 && range.To == 0;
        }
    }
}
