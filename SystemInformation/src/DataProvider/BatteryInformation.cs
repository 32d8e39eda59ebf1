/*
 * Collects Android battery readings into a shared AllBatteryInformation object and hands callers
 * locked copies of it. LoadInitialData reads the fixed facts (presence, technology) once, then
 * runs the same update path that Update uses for the changing values. Every reading sits in its
 * own try block, so a failed reading keeps that property's previous value and the other readings
 * still run. Readings come from two sources: the sticky battery-changed intent and the
 * BatteryManager properties. UpdateInternal and GetAllBatteryInformation lock on the instance, so
 * a snapshot never mixes values from two updates.
 */
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using System;
using System.Threading.Tasks;

namespace SystemInformation.DataProvider
{
    public class BatteryInformation
    {
        private BatteryManager BatteryManager { get; set; }
        /// <summary>
        /// Shared mutable state, written under the instance lock by UpdateInternal; callers only
        /// ever get copies of it.
        /// </summary>
        private AllBatteryInformation AllBatteryInfo { get; } = new AllBatteryInformation();
        private Context Context { get; set; }


        public BatteryInformation(Context context)
        {
            Context = context;
            try
            {
                // The service comes from the application context, not the passed one; if the
                // lookup fails, BatteryManager stays null and each counter read in UpdateInternal
                // fails into its catch.
                BatteryManager = global::Android.App.Application.Context.GetSystemService(Context.BatteryService).JavaCast<BatteryManager>();
            }
            catch (Exception)
            {

            }
        }


        /// <summary>
        /// With blockThread true, Fill runs on the caller's thread and OnComplete fires before this
        /// returns; otherwise Fill runs on the thread pool and OnComplete fires after the await
        /// resumes.
        /// </summary>
        public async void LoadInitialData(bool blockThread, Action OnComplete)
        {
            if (blockThread)
            {
                Fill();
            }
            else
            {
                await Task.Run(() =>
                {
                    Fill();
                });
            }

            OnComplete?.Invoke();
        }

        private Intent GetBatteryIntent()
        {
            try
            {
                IntentFilter batteryReceiverFilter = new IntentFilter(Intent.ActionBatteryChanged);
                // A null receiver registers nothing and only returns the current sticky
                // battery-changed intent, which may be null. Any exception also yields null.
                return Context.RegisterReceiver(null, batteryReceiverFilter);
            }
            catch (Exception)
            {

            }
            return null;
        }

        private void Fill()
        {
            // A null intent makes each extra read below throw into its catch, and UpdateInternal
            // then tries to fetch the intent again.
            var batteryStatusIntent = GetBatteryIntent();

            try
            {
                AllBatteryInfo.IsBatteryPresent = batteryStatusIntent.GetBooleanExtra(BatteryManager.ExtraPresent, false);
            }
            catch (Exception)
            {

            }

            try
            {
                AllBatteryInfo.BatteryTechnology = batteryStatusIntent.GetStringExtra(BatteryManager.ExtraTechnology);
            }
            catch (Exception)
            {

            }

            // Passing the intent already fetched saves UpdateInternal from querying it a second
            // time during the first load.
            UpdateInternal(batteryStatusIntent);
        }


        public async void Update(bool blockThread, Action OnComplete)
        {
            if (blockThread)
            {
                // Null makes UpdateInternal fetch a fresh intent, so every update reads current
                // values.
                UpdateInternal(null);
            }
            else
            {
                await Task.Run(() =>
                {
                    UpdateInternal(null);
                });
            }

            OnComplete?.Invoke();
        }

        private void UpdateInternal(Intent batteryStatusIntent)
        {
            lock (this)
            {
                if (batteryStatusIntent == null)
                {
                    batteryStatusIntent = GetBatteryIntent();
                }


                try
                {
                    int level = batteryStatusIntent.GetIntExtra(BatteryManager.ExtraLevel, -1);
                    int scale = batteryStatusIntent.GetIntExtra(BatteryManager.ExtraScale, -1);
                    // Percentage from raw level and scale, e.g. level 150 and scale 200 give 150 /
                    // 200 × 100 = 75.
                    AllBatteryInfo.BatteryLevel = ((float)level / (float)scale) * 100.0f;
                }
                catch (Exception) { }


                try
                {
                    // The extra is in tenths of a degree, e.g. 312 for 31.2 ℃.
                    AllBatteryInfo.BatteryTemperatureCelsius = batteryStatusIntent.GetIntExtra(BatteryManager.ExtraTemperature, -1) / 10f;
                }
                catch (Exception) { }


                try
                {
                    // Raw integer from the extra, with no unit conversion; -1 if the extra is
                    // absent.
                    AllBatteryInfo.BatteryVoltage = batteryStatusIntent.GetIntExtra(BatteryManager.ExtraVoltage, -1);
                }
                catch (Exception) { }


                try
                {
                    // A missing extra casts -1 to the enum without throwing, so the stored value
                    // is one with no defined member.
                    AllBatteryInfo.BatteryStatus = (BatteryStatus)batteryStatusIntent.GetIntExtra(BatteryManager.ExtraStatus, -1);
                }
                catch (Exception) { }


                try
                {
                    AllBatteryInfo.BatteryPowerSource = (BatteryPlugged)batteryStatusIntent.GetIntExtra(BatteryManager.ExtraPlugged, -1);
                }
                catch (Exception) { }


                try
                {
                    AllBatteryInfo.BatteryHealth = (BatteryHealth)batteryStatusIntent.GetIntExtra(BatteryManager.ExtraHealth, -1);
                }
                catch (Exception) { }


                try
                {
                    // The availability properties on AllBatteryInformation treat long.MinValue
                    // from these property reads as "not supported".
                    AllBatteryInfo.BatteryChargeCounter = BatteryManager.GetLongProperty((int)BatteryProperty.ChargeCounter);
                }
                catch (Exception) { }


                try
                {
                    AllBatteryInfo.BatteryCurrentNow = BatteryManager.GetLongProperty((int)BatteryProperty.CurrentNow);
                }
                catch (Exception) { }


                try
                {
                    AllBatteryInfo.BatteryEnergyCounter = BatteryManager.GetLongProperty((int)BatteryProperty.EnergyCounter);
                }
                catch (Exception) { }
            }
        }


        public AllBatteryInformation GetAllBatteryInformation()
        {
            AllBatteryInformation info = null;
            lock (this)
            {
                // The copy is made under the same lock as UpdateInternal, so its fields all come
                // from one complete update.
                info = new AllBatteryInformation(AllBatteryInfo);
            }
            return info;
        }


        public class AllBatteryInformation
        {
            public bool IsBatteryPresent { get; set; }
            public float BatteryLevel { get; set; }
            public float BatteryTemperatureCelsius { get; set; }
            public int BatteryVoltage { get; set; }
            public string BatteryTechnology { get; set; }
            public BatteryStatus BatteryStatus { get; set; }
            public BatteryPlugged BatteryPowerSource { get; set; }
            public BatteryHealth BatteryHealth { get; set; }
            public long BatteryChargeCounter { get; set; }
            public long BatteryCurrentNow { get; set; }
            public long BatteryEnergyCounter { get; set; }

            public bool IsBatteryCurrentNowAvailable => BatteryCurrentNow != long.MinValue;
            /// <summary>
            /// Charge and energy counters must be positive to count as available. The current
            /// reading only excludes long.MinValue, so zero and negative currents still count as
            /// valid.
            /// </summary>
            public bool IsBatteryChargeCounterAvailable => BatteryChargeCounter != long.MinValue && BatteryChargeCounter > 0;
            public bool IsBatteryEnergyCounterAvailable => BatteryEnergyCounter != long.MinValue && BatteryEnergyCounter > 0;


            public AllBatteryInformation() { }

            /// <summary>
            /// Copies each property by hand. A property added to the class but not copied here will
            /// be missing from every snapshot.
            /// </summary>
            public AllBatteryInformation(AllBatteryInformation allBatteryInformation)
            {
                IsBatteryPresent = allBatteryInformation.IsBatteryPresent;
                BatteryLevel = allBatteryInformation.BatteryLevel;
                BatteryTemperatureCelsius = allBatteryInformation.BatteryTemperatureCelsius;
                BatteryVoltage = allBatteryInformation.BatteryVoltage;
                BatteryTechnology = allBatteryInformation.BatteryTechnology;
                BatteryStatus = allBatteryInformation.BatteryStatus;
                BatteryPowerSource = allBatteryInformation.BatteryPowerSource;
                BatteryHealth = allBatteryInformation.BatteryHealth;
                BatteryChargeCounter = allBatteryInformation.BatteryChargeCounter;
                BatteryCurrentNow = allBatteryInformation.BatteryCurrentNow;
                BatteryEnergyCounter = allBatteryInformation.BatteryEnergyCounter;
            }
        }
    }
}
