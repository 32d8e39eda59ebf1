/*
 * Converts Celsius to Fahrenheit in double precision, so 100 gives 212.
 */
namespace NorvoNex.Utilities
{
    public class TemperatureUtilities
    {
        public static float CelsiusToFahrenheit(float celsius)
        {
            return (float)(celsius * 1.8 + 32);
        }
    }
}
