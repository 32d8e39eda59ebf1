namespace NorvoNex.Helpers
{
    public class MeasureUtilities
    {
        public static double InchesToMilimeters(double inches)
        {
            // An inch is exactly 25.4 mm, so 6 inches gives 152.4.
            return inches * 25.4;
        }
    }
}
