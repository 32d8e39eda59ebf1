/*
 * Shows operating system, build, runtime and store details as a table on a tab. Most values are
 * read once, when the provider's initial load completes, and are written as fixed text. Only the
 * kept cells change later: local and UTC time, time zone, culture and uptime in Update, and ad
 * tracking and night mode in Refresh. Both Update and Refresh do nothing until
 * HasInitialDataLoaded is set at the end of the load callback. Export reads from the rendered
 * table.
 */
using Android.Content;
using Android.Widget;
using IxbeBex.Export.Entites;
using IxbeBex.Utilities;
using NorvoNex.Utilities;
using System;

namespace IxbeBex.Tabs
{
    public class DataTabSystem : DataTab
    {
        /// <summary>
        /// These are the only cells rewritten after load. OnInitialDataLoaded assigns every one of
        /// them without conditions, so they are non-null once the flag is set.
        /// </summary>
        private TextView CellTimeCurrent;
        private TextView CellTimeCurrentUtc;
        private TextView CellCulture;
        private TextView CellTimeZone;
        private TextView CellUptime;
        private TextView CellAdvertisingHasLimitedAdTracking;
        private TextView CellNightMode;

        private SystemInformation.DataProvider.SystemInformation SystemInformation { get; set; }

        public DataTabSystem(Context context) : base(context)
        {
            this.SystemInformation = new SystemInformation.DataProvider.SystemInformation(context);
        }

        /// <summary>
        /// The table is built in the load callback, and until then Update and Refresh ignore calls
        /// because the flag is still false.
        /// </summary>
        protected override void CreateView(bool blockThread)
        {
            this.CreateContainer();

            this.SystemInformation.LoadInitialData(this.Context, blockThread, this.OnInitialDataLoaded);
        }

        private void OnInitialDataLoaded()
        {
            TableLayout table = DataTabTable.CreateStandardTabTable(this.Context);

            // The codename is appended in parentheses only when it is not blank. For example, a
            // version "14" with a blank codename shows just "14".
            string androidVersionCodenameDescription = AndroidUtilities.Utilities.OsUtilities.ApiVersionToCodename(this.SystemInformation.AndroidApiLevel);
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Android Version", this.SystemInformation.AndroidVersion + (!string.IsNullOrWhiteSpace(androidVersionCodenameDescription) ? $" ({androidVersionCodenameDescription})" : "")));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "API Version", this.SystemInformation.AndroidApiLevel.ToString()));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Security Patch", this.SystemInformation.AndroidSecurityPatch));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Is Rooted?", this.SystemInformation.IsRootedDevice ? "Yes" : "No"));

            // The row appears only when the development codename is anything other than "rel" in
            // any letter case. The codename must be non-null here, because Equals is called on it
            // directly.
            if (!this.SystemInformation.AndroidDevelopmentCodename.Equals("rel", StringComparison.InvariantCultureIgnoreCase))
            {
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Development Codename", this.SystemInformation.AndroidDevelopmentCodename));
            }

            // A preview revision of 0 means no row.
            if (this.SystemInformation.AndroidPreviewApiLevel != 0)
            {
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Preview revision", this.SystemInformation.AndroidPreviewApiLevel.ToString()));
            }

            // Time is converted from a Unix timestamp and shown in the current culture's default
            // date format.
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Build Time", DateTimeUtilties.UnixTimeStampToDateTime(this.SystemInformation.Time).ToString()));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Build ID", this.SystemInformation.BuildId));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Build Type", this.SystemInformation.BuildType));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Build Tags", this.SystemInformation.BuildTags));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "OS Kernel", this.SystemInformation.OsKernel));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "OS Architecture", this.SystemInformation.OsArchitecture));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Bootloader", this.SystemInformation.Bootloader));
            // Launcher, OpenSSL, zlib, ICU and the store versions each get a row only when their
            // value is not null or whitespace, so the number of rows varies from device to device.
            if (!string.IsNullOrWhiteSpace(this.SystemInformation.ActiveLauncherName))
            {
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Launcher", this.SystemInformation.ActiveLauncherName));
            }
            // This row starts with a value and also keeps its cell, so Refresh can replace the
            // text later.
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Night/Dark mode", DisplayUtilities.UiNightModeToString(this.SystemInformation.UiNightMode), out this.CellNightMode));
            // The clock, zone, culture and uptime cells start empty. This method does not call
            // Update, so they stay blank until the first Update call arrives.
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Time Local", "", out this.CellTimeCurrent));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Time UTC", "", out this.CellTimeCurrentUtc));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Time Zone", "", out this.CellTimeZone));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Culture", "", out this.CellCulture));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Last Reboot", this.SystemInformation.TimeLastBoot.ToString()));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Uptime", "", out this.CellUptime));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Java Runtime", this.SystemInformation.JavaRuntime));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Java VM", this.SystemInformation.JavaVm));
            // The value is divided by 1024 twice to give megabytes, for example 268435456 shows as
            // 256 MB. A missing value gives an empty cell.
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Java VM Heap Size", this.SystemInformation.JavaMaxHeap.HasValue ? $"{(this.SystemInformation.JavaMaxHeap.Value / 1024 / 1024):f0} MB" : ""));
            if (!string.IsNullOrWhiteSpace(this.SystemInformation.OpenSslVersion))
            {
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "OpenSSL Version", this.SystemInformation.OpenSslVersion));
            }
            if (!string.IsNullOrWhiteSpace(this.SystemInformation.ZLibVersion))
            {
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "ZLib Version", this.SystemInformation.ZLibVersion));
            }
            if (!string.IsNullOrWhiteSpace(this.SystemInformation.IcuLibraryVersion))
            {
                // This overload takes a description between the label and the value, which the ICU
                // rows use to spell out the abbreviation.
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "ICU Version", "International Components for Unicode", this.SystemInformation.IcuLibraryVersion));
            }
            if (!string.IsNullOrWhiteSpace(this.SystemInformation.IcuCldrVersion))
            {
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "ICU CLDR Ver.", "International Components for Unicode - Common Locale Data Repository", this.SystemInformation.IcuCldrVersion));
            }
            if (!string.IsNullOrWhiteSpace(this.SystemInformation.IcuUnicodeVersion))
            {
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "ICU Unicode Ver.", "International Components for Unicode", this.SystemInformation.IcuUnicodeVersion));
            }

            // The nullable flag maps three ways: true gives "Yes", false gives "No", and null
            // leaves the value null. Refresh repeats the same mapping.
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Limited ad tracking", this.SystemInformation.HasLimitedAdTracking.HasValue ? this.SystemInformation.HasLimitedAdTracking.Value ? "Yes" : "No" : null, out this.CellAdvertisingHasLimitedAdTracking));
            // The "\n" splits the label over two lines in the cell.
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Google Play\nServices Version", this.SystemInformation.GooglePlayServicesVersion));

            if (!string.IsNullOrWhiteSpace(this.SystemInformation.HuaweiMobileServicesVersion))
            {
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Huawei Mobile\nServices Version", this.SystemInformation.HuaweiMobileServicesVersion));
            }
            if (!string.IsNullOrWhiteSpace(this.SystemInformation.HuaweiStoreVersion))
            {
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Huawei Store Ver.", this.SystemInformation.HuaweiStoreVersion));
            }
            if (!string.IsNullOrWhiteSpace(this.SystemInformation.SamsungStoreVersion))
            {
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Samsung Store Ver.", this.SystemInformation.SamsungStoreVersion));
            }


            this.DataView.AddView(table);
            this.HasInitialDataLoaded = true;
        }

        /// <summary>
        /// The provider's Update must run first so that TimeCurrent is fresh. Uptime is then
        /// derived as TimeCurrent minus TimeLastBoot.
        /// </summary>
        public override void Update(bool force)
        {
            if (this.HasInitialDataLoaded && (this.IsActive || force))
            {
                this.SystemInformation.Update();

                TimeSpan currentUptime = this.SystemInformation.TimeCurrent - this.SystemInformation.TimeLastBoot;
                DataTabTable.SetValueCellValue(this.CellTimeCurrent, this.SystemInformation.TimeCurrent.ToString());
                DataTabTable.SetValueCellValue(this.CellTimeCurrentUtc, this.SystemInformation.TimeCurrentUtc.ToString());
                DataTabTable.SetValueCellValue(this.CellTimeZone, this.SystemInformation.TimeZone);
                DataTabTable.SetValueCellValue(this.CellCulture, this.SystemInformation.CultureName);
                // A day prefix is added only when Days is above 0, and it reads "day" only for
                // exactly 1. For example, 1 day 2 h 3 min 4 s shows as "1 day, 02:03:04", while
                // less than a day shows just "02:03:04". The hh part holds only the hours within
                // the day.
                DataTabTable.SetValueCellValue(this.CellUptime, $"{(currentUptime.Days <= 0 ? "" : $"{currentUptime.Days} {(currentUptime.Days <= 1 ? "day" : "days")}, ")}{currentUptime:hh\\:mm\\:ss}");
            }
        }

        /// <summary>
        /// Only acts after the initial load. The base Refresh runs first, then the provider
        /// re-reads ad tracking and night mode, which are the only two cells rewritten here.
        /// </summary>
        public override void Refresh()
        {
            if (this.HasInitialDataLoaded)
            {
                base.Refresh();

                // Note: this data is not being updated on Update by default because of possible performance impacts.
                this.SystemInformation.Refresh(this.Context);

                DataTabTable.SetValueCellValue(this.CellAdvertisingHasLimitedAdTracking, this.SystemInformation.HasLimitedAdTracking.HasValue ? this.SystemInformation.HasLimitedAdTracking.Value ? "Yes" : "No" : null);
                DataTabTable.SetValueCellValue(this.CellNightMode, DisplayUtilities.UiNightModeToString(this.SystemInformation.UiNightMode));
            }
        }

        public override Page Export()
        {
            // Note: not using this.SystemInformation data source here because the export should (for now) reflect the visual output.
            base.Export();
            // The page mirrors the rendered rows, so optional rows that were skipped are absent
            // from the export too.
            return DataExportUtilities.ExportStandardTable(this.Caption, this.DataView);
        }
    }
}
