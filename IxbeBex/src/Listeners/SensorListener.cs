/*
 * Listens to every device sensor and keeps the latest values and accuracy per sensor name for
 * ISensorValuesProvider readers. Android callbacks read the needed fields inside a try block and
 * drop the event if the name or values can't be read. The internal methods then create the entry
 * on first sight and update it under a lock on this instance. Reads take no lock and return copies
 * of the value list. Registration is toggled once each way, guarded by Registered.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using Android.App;
using Android.Hardware;
using Android.Runtime;
using SystemInformation.Interfaces;
using SystemInformation.Utilities;

namespace IxbeBex.Listeners
{
    public class SensorListener : Java.Lang.Object, ISensorEventListener, ISensorValuesProvider
    {
        private SensorManager SensorManager { get; set; }
        private bool Registered { get; set; }
        /// <summary>
        /// Keyed by sensor name, so sensors sharing a name share one entry; entries stay after
        /// unregistering.
        /// </summary>
        private readonly ConcurrentDictionary<string, SensorValue> SensorValues = new ConcurrentDictionary<string, SensorValue>();

        private class SensorValue
        {
            private bool IsPossiblyEmptyValuesSensor { get; set; }
            private List<float> _values = new List<float>();

            /// <summary>
            /// Returns a copy, so callers can't change the cached list. For sensors that
            /// SensorUtilities flags as possibly empty, values older than 1.5 seconds are dropped
            /// on read. Example: last update at t=0 and a read at t=2 gives an empty list.
            /// </summary>
            public List<float> Values
            {
                get
                {
                    if (IsPossiblyEmptyValuesSensor)
                    {
                        if (ValueUpdateTime.AddSeconds(EmptyValueSensorKeepSeconds) < DateTime.UtcNow)
                        {
                            _values = new List<float>();
                        }
                    }

                    return new List<float>(_values);
                }
                set
                {
                    _values = value;
                    ValueUpdateTime = DateTime.UtcNow;
                }
            }
            public DateTime ValueUpdateTime { get; set; } = DateTime.UtcNow;
            /// <summary>
            /// (SensorStatus)(-1) is the value before any accuracy callback arrives;
            /// GetLatestSensorAccuracy also returns it for unknown names.
            /// </summary>
            public SensorStatus Accuracy { get; set; } = (SensorStatus)(-1);

            public SensorValue(SensorType sensorType)
            {
                IsPossiblyEmptyValuesSensor = SensorUtilities.IsPossiblyEmptyValuesSensor(sensorType);
            }
        }
        private const double EmptyValueSensorKeepSeconds = 1.5;

        public SensorListener()
        {
            SensorManager = Application.Context.GetSystemService(Android.Content.Context.SensorService).JavaCast<SensorManager>();
        }

        private void OnAccuracyChangedInternal(string sensorName, SensorType sensorType, SensorStatus accuracy)
        {
            lock (this)
            {
                try
                {
                    // The check and add happen under the lock, so the indexer below finds the
                    // entry; any exception here is ignored.
                    if (!SensorValues.ContainsKey(sensorName))
                    {
                        SensorValues.TryAdd(sensorName, new SensorValue(sensorType));
                    }

                    SensorValues[sensorName].Accuracy = accuracy;
                }
                catch (Exception)
                {
                }
            }
        }

        void ISensorEventListener.OnAccuracyChanged(Sensor sensor, [GeneratedEnum] SensorStatus accuracy)
        {
            string sensorName = null;
            SensorType sensorType = (SensorType)(-1);

            try
            {
                sensorType = sensor.Type;
                sensorName = sensor.Name;
            }
            catch (Exception)
            {
            }

            if (!string.IsNullOrEmpty(sensorName))
            {
                OnAccuracyChangedInternal(sensorName, sensorType, accuracy);
            }
        }

        private void OnSensorChangedInternal(string sensorName, SensorType sensorType, List<float> values)
        {
            lock (this)
            {
                try
                {
                    if (!SensorValues.ContainsKey(sensorName))
                    {
                        SensorValues.TryAdd(sensorName, new SensorValue(sensorType));
                    }

                    // The setter also stamps ValueUpdateTime, which the 1.5-second expiry reads.
                    SensorValues[sensorName].Values = values;
                }
                catch (Exception)
                {
                }
            }
        }

        void ISensorEventListener.OnSensorChanged(SensorEvent e)
        {
            string sensorName = null;
            SensorType sensorType = (SensorType)(-1);
            List<float> values = null;

            try
            {
                sensorType = e.Sensor.Type;
                sensorName = e.Sensor.Name;
                // Copies e.Values into a new list, so the cache does not share the event's array.
                values = new List<float>(e.Values);
            }
            catch (Exception)
            {
            }

            if (!string.IsNullOrEmpty(sensorName) && values != null)
            {
                OnSensorChangedInternal(sensorName, sensorType, values);
            }
        }

        public void RegisterForSensorEvents()
        {
            if (!Registered)
            {
                // Registers for each listed sensor at the UI delay rate; the Registered flag stops
                // a second call from registering twice.
                foreach (var sensor in SensorManager.GetSensorList(SensorType.All))
                {
                    SensorManager.RegisterListener(this, sensor, SensorDelay.Ui);
                }

                Registered = true;
            }
        }

        public void UnregisterForSensorEvents()
        {
            if (Registered)
            {
                // Removes this listener from every sensor at once; cached values remain readable.
                SensorManager.UnregisterListener(this);
                Registered = false;
            }
        }

        public List<float> GetLatestSensorValues(string sensorName)
        {
            if (SensorValues.TryGetValue(sensorName, out SensorValue sensorValue))
            {
                return sensorValue.Values;
            }
            else
            {
                // null means the sensor has not reported values yet, unlike an empty list from an
                // expired reading.
                return null;
            }
        }

        public SensorStatus GetLatestSensorAccuracy(string sensorName)
        {
            if (SensorValues.TryGetValue(sensorName, out SensorValue sensorValue))
            {
                return sensorValue.Accuracy;
            }
            else
            {
                return (SensorStatus)(-1);
            }
        }
    }
}
