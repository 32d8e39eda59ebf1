/*
 * Builds a snapshot of the sensors Android lists for SensorType.All, sorted by name, as Sensor
 * records, and fetches readings and accuracy through an injected values provider. LoadInitialData
 * runs Fill on the caller's thread or on a thread-pool task, then invokes the completion callback.
 * The internal list is guarded by a lock on itself, and readers get a copy through Sensors. Each
 * sensor property is read in its own try block, so a failing getter leaves only that field at its
 * default.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.App;
using Android.Content;
using Android.Hardware;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;

using AndroidUtilities;

namespace SystemInformation.DataProvider
{
    public class SensorInformation
    {
        private List<Sensor> SensorsInternal { get; } = new List<Sensor>();
        /// <summary>
        /// Copies the list under the same lock Fill takes for Add, so a caller can enumerate the
        /// result while a background fill is still appending.
        /// </summary>
        public IReadOnlyList<Sensor> Sensors { get { lock (SensorsInternal) return SensorsInternal.ToList(); } }
        private Interfaces.ISensorValuesProvider SensorValuesProvider { get; set; }

        public SensorInformation(Interfaces.ISensorValuesProvider sensorValuesProvider)
        {
            SensorValuesProvider = sensorValuesProvider;
        }

        /// <summary>
        /// Being async void, this cannot be awaited, so OnComplete is the only signal that the fill
        /// has finished. Each call runs Fill again and appends to the same list, with indexes
        /// restarting at 0.
        /// </summary>
        public async void LoadInitialData(bool blockThread, Action OnComplete)
        {
            if (blockThread)
            {
                Fill();
            }
            else
            {
                // The await hands control back to the caller right away, and OnComplete runs only
                // after the task has completed.
                await Task.Run(() =>
                {
                    Fill();
                });
            }
            OnComplete?.Invoke();
        }

        private void Fill()
        {
            IList<Android.Hardware.Sensor> sensorInfos = null;
            try
            {
                // If the service lookup, the cast or the list call throws, sensorInfos stays null
                // and no sensors are added.
                sensorInfos = Android.App.Application.Context.GetSystemService(global::Android.Content.Context.SensorService).JavaCast<SensorManager>().GetSensorList(SensorType.All);
            }
            catch (System.Exception)
            {
            }
            // Indexes follow the name order: for sensors named "B" and "A", "A" gets 0 and "B"
            // gets 1.
            var index = 0;
            if (sensorInfos != null)
                foreach (var sensorInfo in sensorInfos.OrderBy(o => o.Name))
                {
                    var sensor = new Sensor()
                    {
                        Index = index++
                    };
                    try
                    {
                        sensor.Name = sensorInfo.Name;
                    }
                    catch (System.Exception)
                    {
                    }
                    try
                    {
                        sensor.SensorType = sensorInfo.Type;
                    }
                    catch (System.Exception)
                    {
                    }
                    try
                    {
                        sensor.TypeName = sensorInfo.StringType;
                    }
                    catch (System.Exception)
                    {
                    }
                    try
                    {
                        sensor.VendorName = sensorInfo.Vendor;
                    }
                    catch (System.Exception)
                    {
                    }
                    try
                    {
                        sensor.MaximumRange = sensorInfo.MaximumRange;
                    }
                    catch (System.Exception)
                    {
                    }
                    try
                    {
                        sensor.Resolution = sensorInfo.Resolution;
                    }
                    catch (System.Exception)
                    {
                    }
                    try
                    {
                        sensor.MinimumDelay = sensorInfo.MinDelay;
                    }
                    catch (System.Exception)
                    {
                    }
                    try
                    {
                        sensor.MaximumDelay = sensorInfo.MaxDelay;
                    }
                    catch (System.Exception)
                    {
                    }
                    try
                    {
                        sensor.PowerConsumption = sensorInfo.Power;
                    }
                    catch (System.Exception)
                    {
                    }
                    try
                    {
                        sensor.Version = sensorInfo.Version;
                    }
                    catch (System.Exception)
                    {
                    }
                    try
                    {
#pragma warning disable CA1416 // Validieren Sie die Plattformkompatibilität
                        sensor.ReportingMode = sensorInfo.ReportingMode;
#pragma warning restore CA1416 // Validieren Sie die Plattformkompatibilität
                    }
                    catch (System.Exception)
                    {
                    }
                    try
                    {
#pragma warning disable CA1416 // Validieren Sie die Plattformkompatibilität
                        sensor.SensorDirectRateLevel = sensorInfo.HighestDirectReportRateLevel;
#pragma warning restore CA1416 // Validieren Sie die Plattformkompatibilität
                    }
                    catch (System.Exception)
                    {
                    }
                    // Readings are taken once, at fill time, so Values is a snapshot and is null
                    // when there is no provider or the provider throws.
                    sensor.Values = GetSensorValues(sensorInfo.Name);
                    lock (SensorsInternal) SensorsInternal.Add(sensor);
                }
        }

        /// <summary>
        /// Returns null both when no provider was given, because the null-conditional call
        /// short-circuits, and when the provider throws.
        /// </summary>
        public List<System.Single> GetSensorValues(String sensorName)
        {
            try
            {
                return SensorValuesProvider?.GetLatestSensorValues(sensorName);
            }
            catch (Exception)
            {
            }
            return null;
        }
        /// <summary>
        /// Falls back to NoContact in three cases: no provider, a provider that returns null, or a
        /// provider that throws.
        /// </summary>
        public SensorStatus GetSensorAccuracy(String sensorName)
        {
            SensorStatus? value = null;
            try
            {
                value = SensorValuesProvider?.GetLatestSensorAccuracy(sensorName);
            }
            catch (Exception)
            {
            }
            return value??SensorStatus.NoContact;
        }


        /// <summary>
        /// Index, ReportingMode, SensorDirectRateLevel and Values can only be set from outside,
        /// because their backing fields have no getters.
        /// </summary>
        public class Sensor
        {
            public int Index { set => index = value; }
            private int index = 0;
            public Guid Id => id;
            /// <summary>
            /// A new Guid is made for each instance, so two records stay distinct even when their
            /// sensors share a name.
            /// </summary>
            private Guid id = System.Guid.NewGuid();
            public string Name { get; set; }
            public string VendorName { get; set; }
            public SensorType SensorType { get; set; }
            public string TypeName { get; set; }
            public float MaximumRange { get; set; }
            public float Resolution { get; set; }
            public int MinimumDelay { get; set; }
            public int MaximumDelay { get; set; }
            public float PowerConsumption { get; set; }
            public int Version { get; set; }
            public ReportingMode ReportingMode { set => reportingMode = value; }
            private ReportingMode reportingMode;
            public SensorDirectRateLevel SensorDirectRateLevel { set => sensorDirectRateLevel = value; }
            private SensorDirectRateLevel sensorDirectRateLevel;
            public List<float> Values { set => values = value; }
            private List<float> values;
        }
    }
}
