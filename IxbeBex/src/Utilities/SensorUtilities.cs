/*
 * Converts a sensor accuracy status into a short label for display.
 */
using Android.Hardware;

namespace IxbeBex.Utilities;

public class SensorUtilities
{
    /// <summary>
    /// Low, Medium and High name the accuracy levels, and Unreliable is kept as a word. NoContact
    /// and any unlisted status both return an empty string, so the result cannot tell them apart.
    /// </summary>
    public static string SensorStatusToString(SensorStatus sensorStatus)
    {
        var sensorStatusString = "";

        switch (sensorStatus)
        {
            case SensorStatus.NoContact:
                sensorStatusString = "";
                break;
            case SensorStatus.Unreliable:
                sensorStatusString = "Unreliable";
                break;
            case SensorStatus.AccuracyLow:
                sensorStatusString = "Low";
                break;
            case SensorStatus.AccuracyMedium:
                sensorStatusString = "Medium";
                break;
            case SensorStatus.AccuracyHigh:
                sensorStatusString = "High";
                break;
            default:
                sensorStatusString = "";
                break;
        }

        return sensorStatusString;
    }
}
