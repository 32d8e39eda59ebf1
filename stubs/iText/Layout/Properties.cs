// A small stand-in for iText 7 (iText.Layout.Properties) that hands the work to iTextSharp.LGPLv2.Core.
// Only the members the app calls are provided.
namespace iText.Layout.Properties
{
    public enum TextAlignment
    {
        LEFT,
        RIGHT,
        CENTER,
        JUSTIFIED,
        JUSTIFIED_ALL
    }

    public enum VerticalAlignment
    {
        TOP,
        MIDDLE,
        BOTTOM
    }

    public enum HorizontalAlignment
    {
        LEFT,
        RIGHT,
        CENTER
    }

    /// <summary>A length in points or in percent.</summary>
    public class UnitValue
    {
        public const int POINT = 1;
        public const int PERCENT = 2;

        private readonly int unitType;
        private readonly float value;

        public UnitValue(int unitType, float value)
        {
            this.unitType = unitType;
            this.value = value;
        }

        public static UnitValue CreatePointValue(float value) => new UnitValue(POINT, value);

        public static UnitValue CreatePercentValue(float value) => new UnitValue(PERCENT, value);

        /// <summary>Percent values in the ratio of the given numbers, adding up to 100.</summary>
        public static UnitValue[] CreatePercentArray(float[] columnWidths)
        {
            float sum = 0;
            foreach (float w in columnWidths)
            {
                sum += w;
            }
            UnitValue[] result = new UnitValue[columnWidths.Length];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = CreatePercentValue(sum > 0 ? columnWidths[i] * 100 / sum : 100f / result.Length);
            }
            return result;
        }

        /// <summary>Equal percent values adding up to 100.</summary>
        public static UnitValue[] CreatePercentArray(int size)
        {
            UnitValue[] result = new UnitValue[size];
            for (int i = 0; i < size; i++)
            {
                result[i] = CreatePercentValue(100f / size);
            }
            return result;
        }

        public float GetValue() => value;

        public bool IsPercentValue() => unitType == PERCENT;

        public bool IsPointValue() => unitType == POINT;
    }
}
