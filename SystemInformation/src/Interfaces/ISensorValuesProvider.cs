/*
 * Contract for reading a sensor's latest values list and accuracy status, looked up by sensor
 * name.
 */
using System.Collections.Generic;
using Android.Hardware;

namespace SystemInformation.Interfaces
{
    public interface ISensorValuesProvider
    {
        List<float> GetLatestSensorValues(string sensorName);

        SensorStatus GetLatestSensorAccuracy(string sensorName);
    }
}
