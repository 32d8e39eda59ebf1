/*
 * Shows one row per thermal zone with its temperature. After the ThermalInformation provider
 * finishes its initial load, rows are created in order of zone name. Each row's value cell is
 * stored in a dictionary keyed by zone number. UpdateUI writes Celsius and Fahrenheit readings
 * from the latest snapshot into those cells. It runs once right after the rows are built and again
 * inside the callback passed to the provider's Update.
 */
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Widget;
using IxbeBex.Export.Entites;
using IxbeBex.Utilities;
using NorvoNex.Utilities;
using SystemInformation.DataProvider;
using Page = IxbeBex.Export.Entites.Page;

namespace IxbeBex.Tabs
{
    public class DataTabThermal : DataTab
    {
        #region Properties
        private ThermalInformation ThermalInformation { get; set; }
        /// <summary>
        /// The most recent snapshot, replaced on the initial load and in each Update callback;
        /// UpdateUI reads only this.
        /// </summary>
        private ThermalInformation.AllThermalInformation LatestAllThermalInformation { get; set; }
        #endregion

        #region Cells
        /// <summary>
        /// Keyed by zone number, not name. Add throws if two zones share a number.
        /// </summary>
        private readonly Dictionary<int, TextView> CellsThermal = new Dictionary<int, TextView>();
        #endregion

        #region Constructors
        public DataTabThermal(Context context) : base(context)
        {
            ThermalInformation = new ThermalInformation();
        }
        #endregion

        #region Methods
        protected override void CreateView(bool blockThread)
        {
            CreateContainer();
            ThermalInformation.LoadInitialData(blockThread, OnInitialDataLoaded);
        }

        private void OnInitialDataLoaded()
        {
            LatestAllThermalInformation = ThermalInformation.GetAllThermalInformation();

            var TableData = DataTabTable.CreateStandardTabTable(Context);

            // A null snapshot, null zone list or empty list all end here as zero. In that case one
            // "Access denied" row is shown, and later updates find no matching cells.
            if ((LatestAllThermalInformation?.ThermalZones?.Count ?? 0) > 0)
            {
                var result = LatestAllThermalInformation?.ThermalZones?.OrderBy(o => o.Name);

                foreach (var thermalZone in result)
                {
                    TextView CellThermal;
                    // The row is created with an empty value; UpdateUI fills it.
                    DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, thermalZone.Name, "", out CellThermal));
                    CellsThermal.Add(thermalZone.Number, CellThermal);
                }
            }
            else
            {
                DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Access denied", out _));
            }

            DataView.AddView(TableData);

            // Fills the values at once instead of waiting for the first Update call.
            UpdateUI();

            // Set after the first fill, so Update cannot run before the dictionary is complete.
            HasInitialDataLoaded = true;
        }

        private void UpdateUI()
        {
            if (LatestAllThermalInformation?.ThermalZones != null)
            {
                // Zones that had no row at the initial load are skipped.
                foreach (var thermalZone in LatestAllThermalInformation?.ThermalZones.Where(o => CellsThermal.ContainsKey(o.Number)))
                {
                    // Writes both units with two decimals, separated by " / ".
                    DataTabTable.SetValueCellValue(CellsThermal[thermalZone.Number], thermalZone.Temperature.ToString("f2") + " ℃ / " + TemperatureUtilities.CelsiusToFahrenheit(thermalZone.Temperature).ToString("f2") + " ℉");
                }
            }
        }

        public override void Update(bool force)
        {
            // As in the other tabs, | evaluates both operands. Updating needs the initial load and
            // either an active tab or a forced refresh.
            if (HasInitialDataLoaded && (IsActive | force))
            {
                // The snapshot is read again inside the completion callback before UpdateUI runs,
                // so the cells show data from after the refresh.
                ThermalInformation?.Update(force, () =>
                {
                    LatestAllThermalInformation = ThermalInformation.GetAllThermalInformation();

                    UpdateUI();
                });
            }
        }
        #endregion

        #region Export

        public override Page Export()
        {
            // The result of base.Export is not used. The page comes from Caption and the table
            // rows in DataView.
            base.Export();

            return DataExportUtilities.ExportStandardTable(Caption, DataView);
        }

        #endregion
    }
}
