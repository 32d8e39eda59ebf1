// Stand-in for Mono.Android's Android.Hardware sensors: the device file lists the sensors and the
// samples each reports; a registered listener gets them on the UI queue, one sample per interval.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Newtonsoft.Json.Linq;

namespace Android.Hardware
{
    public enum SensorType
    {
        All = -1, Accelerometer = 1, MagneticField = 2, Orientation = 3, Gyroscope = 4, Light = 5, Pressure = 6, Temperature = 7, Proximity = 8, Gravity = 9,
        LinearAcceleration = 10, RotationVector = 11, RelativeHumidity = 12, AmbientTemperature = 13, MagneticFieldUncalibrated = 14, GameRotationVector = 15,
        GyroscopeUncalibrated = 16, SignificantMotion = 17, StepDetector = 18, StepCounter = 19, GeomagneticRotationVector = 20, HeartRate = 21,
        Pose6dof = 28, StationaryDetect = 29, MotionDetect = 30, HeartBeat = 31, LowLatencyOffbodyDetect = 34, AccelerometerUncalibrated = 35
    }

    public enum SensorStatus { NoContact = -1, Unreliable = 0, AccuracyLow = 1, AccuracyMedium = 2, AccuracyHigh = 3 }
    public enum ReportingMode { Continuous = 0, OnChange = 1, OneShot = 2, SpecialTrigger = 3 }
    public enum SensorDirectRateLevel { Stop = 0, Normal = 1, Fast = 2, VeryFast = 3 }
    public enum SensorDelay { Fastest = 0, Game = 1, Ui = 2, Normal = 3 }

    public class Sensor : Java.Lang.Object
    {
        internal JObject Source { get; }
        internal Sensor(JObject source) { Source = source; }
        public string Name => Source.Get<string>("name");
        public SensorType Type => (SensorType)Source.Get<int>("type");
        public string StringType => Source.Get<string>("stringType");
        public string Vendor => Source.Get<string>("vendor");
        public float MaximumRange => Source.Get<float>("maximumRange");
        public float Resolution => Source.Get<float>("resolution");
        public int MinDelay => Source.Get<int>("minDelay");
        public int MaxDelay => Source.Get<int>("maxDelay");
        public float Power => Source.Get<float>("power");
        public int Version => Source.Get<int>("version");
        public ReportingMode ReportingMode => (ReportingMode)Source.Get<int>("reportingMode");
        public SensorDirectRateLevel HighestDirectReportRateLevel => (SensorDirectRateLevel)Source.Get<int>("highestDirectReportRateLevel");
        internal float[][] Samples => Source.Get<float[][]>("samples", new float[0][]);
        internal SensorStatus Accuracy => (SensorStatus)Source.Get("accuracy", 3);
    }

    public class SensorEvent : Java.Lang.Object
    {
        public Sensor Sensor { get; internal set; }
        public IList<float> Values { get; internal set; }
        public SensorStatus Accuracy { get; internal set; }
        public long Timestamp { get; internal set; }
    }

    public interface ISensorEventListener : IJavaObject
    {
        void OnAccuracyChanged(Sensor sensor, SensorStatus accuracy);
        void OnSensorChanged(SensorEvent e);
    }

    public class SensorManager : Java.Lang.Object
    {
        private readonly List<(ISensorEventListener Listener, Sensor Sensor)> registrations = new List<(ISensorEventListener, Sensor)>();
        private readonly List<Sensor> sensors = HostDevice.List("sensors").Select(s => new Sensor(s)).ToList();
        private const int IntervalMillis = 500;

        public IList<Sensor> GetSensorList(SensorType type) => sensors.Where(s => type == SensorType.All || s.Type == type).ToList();

        /// <summary>The accuracy comes first, then a sample every interval, in turn.</summary>
        public bool RegisterListener(ISensorEventListener listener, Sensor sensor, SensorDelay delay)
        {
            lock (registrations)
            {
                registrations.Add((listener, sensor));
            }
            Android.Runtime.UiQueue.Post(() =>
            {
                if (IsRegistered(listener, sensor))
                {
                    listener.OnAccuracyChanged(sensor, sensor.Accuracy);
                }
            }, 0);
            // The requested delay is ignored. The recorded samples are replayed in a loop, one
            // every 500 milliseconds, whatever rate is asked for, unlike Android, where the delay
            // sets how often live readings arrive.
            Deliver(listener, sensor, 0, 0);
            // This always returns true. A null sensor throws a NullReferenceException from the
            // Deliver call above, unlike Android, where registerListener returns false for a null
            // listener or sensor.
            return true;
        }

        private bool IsRegistered(ISensorEventListener listener, Sensor sensor)
        {
            lock (registrations)
            {
                return registrations.Contains((listener, sensor));
            }
        }

        private void Deliver(ISensorEventListener listener, Sensor sensor, int index, long delay)
        {
            var samples = sensor.Samples;
            if (samples.Length == 0)
            {
                return;
            }
            Android.Runtime.UiQueue.Post(() =>
            {
                if (!IsRegistered(listener, sensor))
                {
                    return;
                }
                listener.OnSensorChanged(new SensorEvent { Sensor = sensor, Values = samples[index % samples.Length], Accuracy = sensor.Accuracy, Timestamp = Android.Runtime.UiQueue.Now * 1000000 });
                Deliver(listener, sensor, index + 1, IntervalMillis);
            }, delay);
        }

        public void UnregisterListener(ISensorEventListener listener)
        {
            lock (registrations)
            {
                registrations.RemoveAll(r => r.Listener == listener);
            }
        }

        public void UnregisterListener(ISensorEventListener listener, Sensor sensor)
        {
            lock (registrations)
            {
                registrations.Remove((listener, sensor));
            }
        }
    }
}
