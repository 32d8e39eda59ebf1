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

        public float GetValue() => value;

        public bool IsPointValue() => unitType == POINT;
    }
}
