/*
 * Shows battery readings as a two-column table on a tab, built once from the provider's first
 * snapshot and then rewritten in place. CreateView makes the container and hands
 * OnInitialDataLoaded to the BatteryInformation provider as its load callback. That callback takes
 * a snapshot, adds the rows, keeps the value cells it will rewrite, fills them through UpdateUI
 * and only then sets HasInitialDataLoaded. Update is ignored until that flag is set; after that it
 * asks the provider to update and, in its callback, takes a fresh snapshot and calls UpdateUI
 * again.
 */
using Android.Content;
using Android.Widget;
using IxbeBex.Export.Entites;
using IxbeBex.Utilities;
using NorvoNex.Utilities;

namespace IxbeBex.Tabs
{
    public class DataTabBattery : DataTab
    {
        /// <summary>
        /// Value cells are captured through the out parameter when their rows are created, and
        /// UpdateUI writes into them. The voltage, current, energy and charge cells stay null when
        /// their rows are skipped, which is why UpdateUI checks each of them before writing.
        /// </summary>
        private TextView CellCurrentNow;
        private TextView CellTemperature;
        private TextView CellHealth;
        private TextView CellLevel;
        private TextView CellPowerSource;
        private TextView CellVoltage;
        private TextView CellEnergyCounter;
        private TextView CellChargeCounter;

        private SystemInformation.DataProvider.BatteryInformation BatteryInformation { get; set; }

        /// <summary>
        /// The most recent provider snapshot, replaced on load and on each update. Every read goes
        /// through null-conditional access, so a null snapshot produces fallback text rather than
        /// an exception.
        /// </summary>
        private SystemInformation.DataProvider.BatteryInformation.AllBatteryInformation LatestAllBatteryInformation { get; set; }

        public DataTabBattery(Context context) : base(context)
        {
            this.BatteryInformation = new SystemInformation.DataProvider.BatteryInformation(context);
        }

        /// <summary>
        /// The table is built only in the load callback, so until it runs the container stays empty
        /// and Update does nothing.
        /// </summary>
        protected override void CreateView(bool blockThread)
        {
            this.CreateContainer();

            this.BatteryInformation.LoadInitialData(blockThread, this.OnInitialDataLoaded);
        }

        /// <summary>
        /// Which optional rows exist is decided once, from this first snapshot. Later updates never
        /// add or remove rows, so a reading that becomes available later is not shown. For example,
        /// if the first voltage is 0, no Voltage row is added and CellVoltage stays null.
        /// </summary>
        private void OnInitialDataLoaded()
        {
            this.LatestAllBatteryInformation = this.BatteryInformation?.GetAllBatteryInformation();

            TableLayout table = DataTabTable.CreateStandardTabTable(this.Context);

            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Health", "", out this.CellHealth));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Level", "", out this.CellLevel));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Temperature", "", out this.CellTemperature));
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Power Source", "", out this.CellPowerSource));

            // With a null snapshot, the lifted comparison null > 0 is false, so the row is
            // skipped.
            if (this.LatestAllBatteryInformation?.BatteryVoltage > 0)
            {
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Voltage", "", out this.CellVoltage));
            }

            if (this.LatestAllBatteryInformation?.IsBatteryCurrentNowAvailable ?? false)
            {
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Current meter", "", out this.CellCurrentNow));
            }
            if (this.LatestAllBatteryInformation?.IsBatteryEnergyCounterAvailable ?? false)
            {
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Remaining Energy", "", out this.CellEnergyCounter));
            }
            if (this.LatestAllBatteryInformation?.IsBatteryChargeCounterAvailable ?? false)
            {
                DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Remaining Capacity", "", out this.CellChargeCounter));
            }

            // Technology is written once as fixed text and its cell is not kept, so updates never
            // change it.
            DataTabTable.AddDataRow(this.Context, table, DataTabTable.CreateDataRow(this.Context, "Technology", this.LatestAllBatteryInformation?.BatteryTechnology));

            this.DataView.AddView(table);
            // UpdateUI runs before the flag is set, so the cells show their first values before
            // any Update is accepted.
            this.UpdateUI();
            this.HasInitialDataLoaded = true;
        }

        private void UpdateUI()
        {
            // When there is no snapshot, the temperature shows 0.0 ℃ rather than being left blank.
            float temperature = this.LatestAllBatteryInformation?.BatteryTemperatureCelsius ?? 0;

            DataTabTable.SetValueCellValue(this.CellHealth, BatteryUtilities.BatteryHealthToString(this.LatestAllBatteryInformation?.BatteryHealth ?? global::Android.OS.BatteryHealth.Unknown));
            DataTabTable.SetValueCellValue(this.CellLevel, $"{this.LatestAllBatteryInformation?.BatteryLevel.ToString("f1")}% ({BatteryUtilities.BatteryStatusToString(this.LatestAllBatteryInformation?.BatteryStatus ?? global::Android.OS.BatteryStatus.Unknown)})");
            // The same value feeds both units, for example 31.5 ℃ / 88.7 ℉.
            DataTabTable.SetValueCellValue(this.CellTemperature, $"{temperature.ToString("f1")} ℃ / {TemperatureUtilities.CelsiusToFahrenheit(temperature)} ℉");
            DataTabTable.SetValueCellValue(this.CellPowerSource, this.LatestAllBatteryInformation?.BatteryPowerSource != null ? BatteryUtilities.BatteryPowerSourceToString(this.LatestAllBatteryInformation.BatteryPowerSource) : null);

            if (this.CellVoltage != null)
            {
                DataTabTable.SetValueCellValue(this.CellVoltage, $"{this.LatestAllBatteryInformation?.BatteryVoltage} mV");
            }
            if (this.CellCurrentNow != null)
            {
                // The raw value is divided by 1000 and shown with at most one decimal, for example
                // 1234567 becomes 1234.6 mA.
                DataTabTable.SetValueCellValue(this.CellCurrentNow, $"{this.LatestAllBatteryInformation?.BatteryCurrentNow / 1000d:0.#} mA");
            }
            if (this.CellEnergyCounter != null)
            {
                DataTabTable.SetValueCellValue(this.CellEnergyCounter, $"{this.LatestAllBatteryInformation?.BatteryEnergyCounter} nWh");
            }
            if (this.CellChargeCounter != null)
            {
                // Uses the same scaling, for example 2500000 becomes 2500 mAh, because "0.#" drops
                // a zero decimal.
                DataTabTable.SetValueCellValue(this.CellChargeCounter, $"{this.LatestAllBatteryInformation?.BatteryChargeCounter / 1000d:0.#} mAh");
            }
        }

        /// <summary>
        /// Only runs after the initial load, and only while the tab is active unless force is set.
        /// force is also passed on to the provider.
        /// </summary>
        public override void Update(bool force)
        {
            if (this.HasInitialDataLoaded && (this.IsActive || force))
            {
                this.BatteryInformation?.Update(force, () =>
                {
                    this.LatestAllBatteryInformation = this.BatteryInformation?.GetAllBatteryInformation();

                    this.UpdateUI();
                });
            }
        }

        public override Page Export()
        {
            // Note: not using this.BatteryInformation data source here because the export should (for now) reflect the visual output.
            base.Export();
            // The page is built from the rendered rows, so rows skipped at load are missing from
            // the export as well.
            return DataExportUtilities.ExportStandardTable(this.Caption, this.DataView);
        }
    }
}
