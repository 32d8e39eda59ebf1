/*
 * Collects Android device, display, memory and storage facts into one AllDeviceInformation record
 * and hands out copies of it. LoadInitialData runs Fill, which reads build and screen values once
 * and then calls UpdateInternal for memory and storage. Update later reruns only UpdateInternal,
 * on the caller's thread or on the thread pool. Most reads sit in their own try block, so a
 * failing read leaves just that property at its earlier value while the rest still fill.
 * UpdateInternal and GetAllDeviceInformation lock on the instance, so a snapshot is never taken
 * midway through a memory and storage refresh.
 */
using Android.App;
using Android.Content;
using Android.Content.Res;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Util;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using SystemInformation.Utilities;

namespace SystemInformation.DataProvider
{
    public class DeviceInformation
    {
        /// <summary>
        /// The single record that Fill and UpdateInternal write into; outside callers only receive
        /// copies made by GetAllDeviceInformation.
        /// </summary>
        private AllDeviceInformation allDeviceInfo = new AllDeviceInformation();

        /// <summary>
        /// Set once in the constructor. If that lookup fails it stays null, and the memory and
        /// OpenGL reads then throw inside their try blocks, leaving those values unset.
        /// </summary>
        private ActivityManager ActivityManager { get; set; }

        private AllDeviceInformation AllDeviceInfo { get { return allDeviceInfo; } }

        /// <summary>
        /// Uses Application.Context rather than the context later passed to Fill, so the activity
        /// manager is available before any load runs.
        /// </summary>
        public DeviceInformation()
        {
            try
            {
                ActivityManager = Application.Context.GetSystemService(Context.ActivityService).JavaCast<ActivityManager>();
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// With blockThread true, Fill and OnComplete both run before this method returns.
        /// Otherwise the method returns at the await and OnComplete runs once the task ends, on
        /// whatever context the await resumes on. Being async void, it gives the caller no task to
        /// await, so OnComplete is the only completion signal.
        /// </summary>
        public async void LoadInitialData(Context context, bool blockThread, Action OnComplete)
        {
            if (blockThread)
            {
                Fill(context);
            }
            else
            {
                await Task.Run(() => { Fill(context); });
            }

            OnComplete?.Invoke();
        }

        /// <summary>
        /// Reads build, ABI, display, OpenGL and UI mode values, then ends with UpdateInternal so
        /// memory and storage are also filled on the first load.
        /// </summary>
        private void Fill(Context context)
        {
            // Stays null if the service lookup fails; each display read below then throws inside
            // its own try block and leaves its property unchanged.
            IWindowManager windowManager = null;
            try
            {
                windowManager = context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
            }
            catch (Exception ex)
            {
            }

            UiModeManager uiModeManager = null;
            try
            {
                uiModeManager = context.GetSystemService(Context.UiModeService).JavaCast<UiModeManager>();
            }
            catch (Exception ex)
            {
            }

            // Device model, tablets and smartphsones
            try
            {
                AllDeviceInfo.Model = Build.Model;
            }
            catch (Exception ex)
            {
            }

            // Device manufacturer, tablets and smartphones
            try
            {
                AllDeviceInfo.Manufacturer = Build.Manufacturer;
            }
            catch (Exception ex)
            {
            }

            // Brand, tablets and smartphones
            try
            {
                AllDeviceInfo.Brand = Build.Brand;
            }
            catch (Exception ex)
            {
            }

            // Cpu hardware name, tablets and smartphones
            try
            {
                AllDeviceInfo.Hardware = Build.Hardware;
            }
            catch (Exception ex)
            {
            }

            // Overall product name
            try
            {
                AllDeviceInfo.Product = Build.Product;
            }
            catch (Exception ex)
            {
            }

            // Device HW baseboard code name, tablets and smartphones
            try
            {
                AllDeviceInfo.Board = Build.Board;
            }
            catch (Exception ex)
            {
            }

            // Device's HW serial code, tablets and smartphones
            AllDeviceInfo.Serial = DeviceUtilities.GetSerial();

            // Developers defined configuration name. Generic name of overall configuration of Device hardware
            try
            {
                AllDeviceInfo.Device = Build.Device;
            }
            catch (Exception ex)
            {
            }

            // Developers machine this build is being built in
            try
            {
                AllDeviceInfo.Host = Build.Host;
            }
            catch (Exception ex)
            {
            }

            // Build identifier
            try
            {
                AllDeviceInfo.Id = Build.Id;
            }
            catch (Exception ex)
            {
            }

            // Popular marketing name of the phone or tablet
            try
            {
                // Set only for a non-blank model; otherwise MarketingName keeps its earlier value,
                // which is null on a fresh record.
                if (!string.IsNullOrWhiteSpace(Build.Model)) AllDeviceInfo.MarketingName = DeviceUtilities.ModelToPopularName(Build.Model);
            }
            catch (Exception ex)
            {
            }

            // All supported 32-bit ABIs on this Device, empty array if none
            try
            {
                // The null check is part of the loop condition, so a null array adds nothing.
                // Entries are appended to the existing list, which nothing here clears.
                for (int i = 0; Build.Supported32BitAbis != null && i < Build.Supported32BitAbis.Count; i++)
                {
                    AllDeviceInfo.SupportedAbis32.Add(Build.Supported32BitAbis[i]);
                }
            }
            catch (Exception ex)
            {
            }

            // All supported 64-bit ABIs on this Device, empty array if none
            try
            {
                for (int i = 0; Build.Supported64BitAbis != null && i < Build.Supported64BitAbis.Count; i++)
                {
                    AllDeviceInfo.SupportedAbis64.Add(Build.Supported64BitAbis[i]);
                }
            }
            catch (Exception ex)
            {
            }

            // Filled in place by GetRealMetrics. If that call fails, the width, height, dpi,
            // inches and density below are still read from this unfilled object rather than
            // skipped.
            DisplayMetrics realDisplayMetrics = new DisplayMetrics();

            try
            {
                windowManager.DefaultDisplay.GetRealMetrics(realDisplayMetrics);
            }
            catch (Exception ex)
            {
            }

            // Screen refresh rate
            try
            {
                // Refresh rate and HDR are read from the display itself, not from
                // realDisplayMetrics, so each can succeed or fail on its own.
                AllDeviceInfo.ScreenRefreshRate = windowManager.DefaultDisplay.RefreshRate;
            }
            catch (Exception ex)
            {
            }

            // Screen HDR
            try
            {
                AllDeviceInfo.ScreenIsHdr = windowManager.DefaultDisplay.IsHdr;
            }
            catch (Exception ex)
            {
            }

            // Screen width
            try
            {
                AllDeviceInfo.ScreenWidth = realDisplayMetrics.WidthPixels;
            }
            catch (Exception ex)
            {
            }

            // Screen height
            try
            {
                AllDeviceInfo.ScreenHeight = realDisplayMetrics.HeightPixels;
            }
            catch (Exception ex)
            {
            }

            // Screen dpi x
            try
            {
                AllDeviceInfo.ScreenDpiX = realDisplayMetrics.Xdpi;
            }
            catch (Exception ex)
            {
            }

            // Screen dpi y
            try
            {
                AllDeviceInfo.ScreenDpiY = realDisplayMetrics.Ydpi;
            }
            catch (Exception ex)
            {
            }

            // Screen inches
            try
            {
                // Built from the same metrics as the width, height and dpi above;
                // CalculateScreenInches traces a worked value.
                AllDeviceInfo.ScreenInches = CalculateScreenInches(realDisplayMetrics);
            }
            catch (Exception ex)
            {
            }

            // Screen dpi
            try
            {
                AllDeviceInfo.ScreenDensityType = realDisplayMetrics.DensityDpi;
            }
            catch (Exception ex)
            {
            }

            // OpenGL version
            try
            {
                // Goes through the activity manager captured in the constructor, not through the
                // context passed to Fill.
                AllDeviceInfo.OpenGlVersion = ActivityManager.DeviceConfigurationInfo.GlEsVersion;
            }
            catch (Exception ex)
            {
            }

            // Ui mode
            try
            {
                AllDeviceInfo.UiMode = uiModeManager.CurrentModeType;
            }
            catch
            {
            }

            // Memory and storage come last, under the same lock that Update uses.
            UpdateInternal(context);
        }

        /// <summary>
        /// Refreshes only memory and storage. With blockThread false the task is started and not
        /// awaited, so the method returns at once with no completion signal, and a
        /// GetAllDeviceInformation call right after may still see the older values.
        /// </summary>
        public void Update(bool blockThread, Context context)
        {
            if (blockThread)
            {
                UpdateInternal(context);
            }
            else
            {
                Task.Run(() => { UpdateInternal(context); });
            }            
        }

        private void UpdateInternal(Context context)
        {
            // Serializes refreshes with each other and with GetAllDeviceInformation, so no
            // snapshot copies the record while these values are being written.
            lock (this)
            {
                // Memory
                try
                {
                    // Total, available and threshold all come from this one GetMemoryInfo call, so
                    // they match each other; if the call throws, none of the three is set.
                    ActivityManager.MemoryInfo mi = new ActivityManager.MemoryInfo();
                    ActivityManager.GetMemoryInfo(mi);

                    // Memory total
                    AllDeviceInfo.MemoryTotal = mi.TotalMem;

                    // Memory free
                    AllDeviceInfo.MemoryFree = mi.AvailMem;

                    // Memory low threshold
                    AllDeviceInfo.MemoryLowThreshold = mi.Threshold;
                }
                catch (Exception ex)
                {
                }

                // Storage external available
                try
                {
                    // Each storage value has its own try block, so one failing call, for example
                    // an external storage query, does not stop the others.
                    AllDeviceInfo.IsStorageExternalAvailable = Storage.IsExternalStorageAvailable(context);
                }
                catch (Exception ex)
                {
                }

                // Storage total internal memory space
                try
                {
                    AllDeviceInfo.StorageInternalSizeTotal = Storage.GetInternalStorageSizeTotal();
                }
                catch (Exception ex)
                {
                }

                // Storage free internal memory space
                try
                {
                    AllDeviceInfo.StorageInternalSizeFree = Storage.GetInternalStorageSizeFree();
                }
                catch (Exception ex)
                {
                }

                // Storage total external memory space
                try
                {
                    AllDeviceInfo.StorageExternalSizeTotal = Storage.GetExternalStorageSizeTotal(context);
                }
                catch (Exception ex)
                {
                }

                // Storage free external memory space
                try
                {
                    AllDeviceInfo.StorageExternalSizeFree = Storage.GetExternalStorageSizeFree(context);
                }
                catch (Exception ex)
                {
                }
            }
        }

        /// <summary>
        /// Copies the record while holding the lock, so the caller gets an independent snapshot
        /// that later refreshes do not change.
        /// </summary>
        public AllDeviceInformation GetAllDeviceInformation()
        {
            AllDeviceInformation allDeviceInformation = null;

            lock (this)
            {
                allDeviceInformation = new AllDeviceInformation(AllDeviceInfo);
            }

            return allDeviceInformation;
        }

        /// <summary>
        /// Plain data record. A fresh instance has null strings, zero numbers, default enum values,
        /// false flags and empty ABI lists until Fill writes to it.
        /// </summary>
        public class AllDeviceInformation
        {
            public string Model { get; set; }

            public string MarketingName { get; set; }

            public string Manufacturer { get; set; }

            public string Brand { get; set; }

            public string Hardware { get; set; }

            public string Product { get; set; }

            public string Board { get; set; }

            public string Serial { get; set; }

            /// <summary>
            /// Starts as an empty list so Fill can append without creating it; the copy constructor
            /// keeps a null here as null.
            /// </summary>
            public List<string> SupportedAbis32 { get; set; } = new List<string>();

            public List<string> SupportedAbis64 { get; set; } = new List<string>();

            public string Device { get; set; }

            public string Host { get; set; }

            public string Id { get; set; }

            public int ScreenWidth { get; set; }

            public int ScreenHeight { get; set; }

            public float ScreenDpiX { get; set; }

            public float ScreenDpiY { get; set; }

            public double ScreenInches { get; set; }

            public DisplayMetricsDensity ScreenDensityType { get; set; }

            public float ScreenRefreshRate { get; set; }

            public bool ScreenIsHdr { get; set; }

            public long MemoryTotal { get; set; }

            public long MemoryFree { get; set; }

            public long MemoryLowThreshold { get; set; }

            /// <summary>
            /// True only for a positive threshold. A record never refreshed holds 0 and gives
            /// false, as does any negative value, long.MinValue included.
            /// </summary>
            public bool IsMemoryLowThresholdAvailable
            {
                get { return MemoryLowThreshold != long.MinValue && MemoryLowThreshold > 0; }
            }

            public long StorageInternalSizeTotal { get; set; }

            public long StorageInternalSizeFree { get; set; }

            public bool IsStorageExternalAvailable { get; set; }

            public long StorageExternalSizeTotal { get; set; }

            public long StorageExternalSizeFree { get; set; }

            public string OpenGlVersion { get; set; }

            public UiMode UiMode { get; set; }

            public AllDeviceInformation() { }

            /// <summary>
            /// Copies every property. Strings share their immutable instances, while the ABI lists
            /// get new List objects, so later appends to the source lists do not show up in the
            /// copy. A null argument throws a NullReferenceException on the first read.
            /// </summary>
            public AllDeviceInformation(AllDeviceInformation allDeviceInformation)
            {
                Model = allDeviceInformation.Model;
                MarketingName = allDeviceInformation.MarketingName;
                Manufacturer = allDeviceInformation.Manufacturer;
                Brand = allDeviceInformation.Brand;
                Hardware = allDeviceInformation.Hardware;
                Product = allDeviceInformation.Product;
                Board = allDeviceInformation.Board;
                Serial = allDeviceInformation.Serial;
                Device = allDeviceInformation.Device;
                Host = allDeviceInformation.Host;
                Id = allDeviceInformation.Id;
                ScreenWidth = allDeviceInformation.ScreenWidth;
                ScreenHeight = allDeviceInformation.ScreenHeight;
                ScreenDpiX = allDeviceInformation.ScreenDpiX;
                ScreenDpiY = allDeviceInformation.ScreenDpiY;
                ScreenInches = allDeviceInformation.ScreenInches;
                ScreenDensityType = allDeviceInformation.ScreenDensityType;
                ScreenRefreshRate = allDeviceInformation.ScreenRefreshRate;
                ScreenIsHdr = allDeviceInformation.ScreenIsHdr;
                MemoryTotal = allDeviceInformation.MemoryTotal;
                MemoryFree = allDeviceInformation.MemoryFree;
                MemoryLowThreshold = allDeviceInformation.MemoryLowThreshold;
                StorageInternalSizeTotal = allDeviceInformation.StorageInternalSizeTotal;
                StorageInternalSizeFree = allDeviceInformation.StorageInternalSizeFree;
                IsStorageExternalAvailable = allDeviceInformation.IsStorageExternalAvailable;
                StorageExternalSizeTotal = allDeviceInformation.StorageExternalSizeTotal;
                StorageExternalSizeFree = allDeviceInformation.StorageExternalSizeFree;
                OpenGlVersion = allDeviceInformation.OpenGlVersion;
                SupportedAbis32 = allDeviceInformation.SupportedAbis32 == null ? null : new List<string>(allDeviceInformation.SupportedAbis32);
                SupportedAbis64 = allDeviceInformation.SupportedAbis64 == null ? null : new List<string>(allDeviceInformation.SupportedAbis64);
                UiMode = allDeviceInformation.UiMode;
            }
        }

        /// <summary>
        /// Diagonal in inches by Pythagoras, with pixels divided by dpi on each axis. For 1080 by
        /// 1920 pixels at 480 dpi on both axes that gives 2.25 and 4 inches, squares 5.0625 and 16,
        /// sum 21.0625, root about 4.59. Integer pixels are divided by float dpi, so a zero dpi
        /// yields infinity or NaN rather than an exception.
        /// </summary>
        private static double CalculateScreenInches(DisplayMetrics displayMetrics)
        {
            double wi = Math.Pow(displayMetrics.WidthPixels / displayMetrics.Xdpi, 2);
            double hi = Math.Pow(displayMetrics.HeightPixels / displayMetrics.Ydpi, 2);
            return Math.Sqrt(wi + hi);
        }
    }
}
