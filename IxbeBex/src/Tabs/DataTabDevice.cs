/*
 * Builds a tab that shows device details. Creating the view asks a DeviceInformation provider to
 * load its data, and the load callback builds a table. The table holds fixed rows for identity,
 * screen, OpenGL and ABIs. It also holds empty memory and storage rows, and their TextView cells
 * are kept in fields. Update refreshes the provider and rewrites only those kept cells, converting
 * bytes to MB or GB with percentages. Export passes the finished table to the shared
 * standard-table exporter.
 */
using System;
using IxbeBex.Export.Entites;
using IxbeBex.Utilities;
using NorvoNex.Helpers;
using SystemInformation.DataProvider;
using Android.Content;
using Android.Content.Res;
using Android.Widget;

namespace IxbeBex.Tabs
{
	public class DataTabDevice : DataTab
	{
		#region Properties
		/// <summary>
		/// Created once in the constructor and used for the whole life of the tab: LoadInitialData
		/// fills it first, Update refreshes it later, and GetAllDeviceInformation reads its current
		/// snapshot each time.
		/// </summary>
		private DeviceInformation DeviceInformation { get; set; }
		#endregion

		#region Cells
		/// <summary>
		/// Value cells for figures that change over time. They are assigned through out parameters
		/// while rows are built. The low-threshold and external-storage cells stay null when their
		/// rows are skipped, which is why Update checks them for null.
		/// </summary>
		TextView
			CellMemoryTotal,
			CellMemoryUsed,
			CellMemoryFree,
			CellMemoryLowThreshold,
			CellStorageInternalSizeTotal,
			CellStorageInternalSizeUsed,
			CellStorageInternalSizeFree,
			CellIsStorageExternalAvailable,
			CellStorageExternalSizeTotal,
			CellStorageExternalSizeUsed,
			CellStorageExternalSizeFree;
		#endregion

		#region Constructors
		public DataTabDevice(Context context) : base(context)
		{
			DeviceInformation = new DeviceInformation();
		}
		#endregion

		#region Methods
		protected override void CreateView(bool blockThread)
		{
			CreateContainer();

			// OnInitialDataLoaded is the completion callback, and blockThread is passed through
			// unchanged. The table is therefore built only after the provider reports that its
			// data is loaded.
			DeviceInformation.LoadInitialData(Context, blockThread, OnInitialDataLoaded);
		}

		private void OnInitialDataLoaded()
		{
			var TableData = DataTabTable.CreateStandardTabTable(Context);

			var deviceInformation = DeviceInformation.GetAllDeviceInformation();

			// The Name row is added only when the marketing name has visible text. The other
			// identity rows are added even when their value is null.
			if (!string.IsNullOrWhiteSpace(deviceInformation?.MarketingName))
				DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Name", deviceInformation?.MarketingName));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Manufacturer", deviceInformation?.Manufacturer));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Brand", deviceInformation?.Brand));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Model", deviceInformation?.Model));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "ID", deviceInformation?.Id));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Device", deviceInformation?.Device));
			// Device Type is shown only for a UI mode other than TypeNormal, and only when
			// converting it gives non-empty text.
			if (deviceInformation != null && deviceInformation.UiMode != UiMode.TypeNormal)
			{
				var uiMode = DisplayUtilities.UiModeToString(deviceInformation?.UiMode);
				if (!string.IsNullOrEmpty(uiMode))
					DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Device Type", uiMode));
			}
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Product", deviceInformation?.Product));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Serial", deviceInformation?.Serial));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Hardware", deviceInformation?.Hardware));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Board", deviceInformation?.Board));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Host", deviceInformation?.Host));
			// Shows the size in inches with two decimals and in millimetres rounded to a whole
			// number. With a null snapshot, the millimetre part is computed from 0.
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Screen Size", (deviceInformation?.ScreenInches.ToString("f2")) + " inches / " + MeasureUtilities.InchesToMilimeters(deviceInformation?.ScreenInches ?? 0.0f).ToString("f0") + " mm"));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Screen Resolution", deviceInformation?.ScreenWidth + " x " + deviceInformation?.ScreenHeight + " pixels"));
			// Shows one value when X and Y dpi are equal, otherwise both. Each value is truncated
			// by the int cast: X 401.7 and Y 402.2 give "X = 401 dpi, Y = 402 dpi", followed by
			// the lower-cased density type in parentheses.
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Screen Density", (deviceInformation?.ScreenDpiX == deviceInformation?.ScreenDpiY ? ((int)(deviceInformation?.ScreenDpiX ?? 0)).ToString() + " dpi" : "X = " + ((int)(deviceInformation?.ScreenDpiX ?? 0)) + " dpi, Y = " + ((int)(deviceInformation?.ScreenDpiY ?? 0)) + " dpi") + " (" + deviceInformation?.ScreenDensityType.ToString().ToLower() + ")"));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Screen Refresh Rate", deviceInformation?.ScreenRefreshRate.ToString("f1") + " Hz"));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Screen HDR", deviceInformation?.ScreenIsHdr == true ? "Yes" : "No"));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "OpenGL ES", deviceInformation?.OpenGlVersion));
			// These rows start empty; Update writes their text.
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Ram Total", "", out CellMemoryTotal));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Ram Used", "", out CellMemoryUsed));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Ram Free", "", out CellMemoryFree));
			// Without this row, CellMemoryLowThreshold stays null and Update skips it.
			if (deviceInformation?.IsMemoryLowThresholdAvailable == true)
				DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Ram Low Threshold", "", out CellMemoryLowThreshold));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Storage Internal Total", "", out CellStorageInternalSizeTotal));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Storage Internal Used", "", out CellStorageInternalSizeUsed));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Storage Internal Free", "", out CellStorageInternalSizeFree));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Storage External Available", "", out CellIsStorageExternalAvailable));
			// External rows are added only when storage is available and both total and free are
			// non-negative. Otherwise their cells stay null and Update leaves them alone.
			if (deviceInformation?.IsStorageExternalAvailable == true && deviceInformation?.StorageExternalSizeTotal >= 0 && deviceInformation?.StorageExternalSizeFree >= 0)
			{
				DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Storage External Total", "", out CellStorageExternalSizeTotal));
				DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Storage External Used", "", out CellStorageExternalSizeUsed));
				DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Storage External Free", "", out CellStorageExternalSizeFree));
			}
			// Each ABI goes on its own line within one cell.
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Supported 32bit ABIs", string.Join(Environment.NewLine, deviceInformation?.SupportedAbis32)));
			DataTabTable.AddDataRow(Context, TableData, DataTabTable.CreateDataRow(Context, "Supported 64bit ABIs", string.Join(Environment.NewLine, deviceInformation?.SupportedAbis64)));

			DataView.AddView(TableData);

			// Set last, because Update does nothing until this flag is true and so never writes to
			// cells that have not been assigned.
			HasInitialDataLoaded = true;
		}

		public override void Update(bool force)
		{
			// The non-short-circuit | evaluates both operands. The refresh runs when the tab is
			// active or when the caller forces it.
			if (HasInitialDataLoaded && (IsActive | force))
			{
				DeviceInformation.Update(force, Context);

				var deviceInformation = DeviceInformation.GetAllDeviceInformation();

				// Bytes become MB by dividing by 1048576 (2^20), and the long cast truncates to
				// whole MB. For example, 3221225472 bytes give 3072 MB.
				var memoryTotal = (long)((deviceInformation?.MemoryTotal ?? 0) / 1048576f);
				var memoryFree = (long)((deviceInformation?.MemoryFree ?? 0) / 1048576f);
				// The percentage is null when the total is 0. Then "100 - null" is also null, so
				// the used cell shows "(%)" and the free cell shows "?". Example: total 4000 and
				// free 1000 give 25, so used shows "3000 MB (75%)".
				var memoryFreePercent = memoryTotal > 0 ? (long?)Math.Round((memoryFree / (double)memoryTotal) * 100) : null;

				CellMemoryTotal.Text = memoryTotal + " MB";
				CellMemoryUsed.Text = (memoryTotal - memoryFree) + " MB (" + (100 - memoryFreePercent) + "%)";
				CellMemoryFree.Text = memoryFree + " MB (" + (memoryFreePercent?.ToString() ?? "?") + "%)";
				// This cell exists only if its row was added during the initial load.
				if (CellMemoryLowThreshold != null)
					CellMemoryLowThreshold.Text = (deviceInformation?.MemoryLowThreshold / 1048576) + " MB";

				// Bytes become GB by dividing by 1073741824 (2^30), kept as double for two
				// decimals. A zero total gives 0% free and 100% used. Example: 64 GB total with 16
				// GB free shows "48.00 GB (75%)" used.
				var storageInternalSizeTotal = (deviceInformation?.StorageInternalSizeTotal ?? 0) / 1073741824d;
				var storageInternalSizeFree = (deviceInformation?.StorageInternalSizeFree ?? 0) / 1073741824d;
				var storageInternalSizeFreePercent = storageInternalSizeTotal > 0 ? (long)Math.Round((storageInternalSizeFree / storageInternalSizeTotal) * 100) : 0;

				// External values are computed even when their cells don't exist; a null snapshot
				// falls back to 0 here.
				var storageExternalSizeTotal = (deviceInformation?.StorageExternalSizeTotal ?? 0) / 1073741824d;
				var storageExternalSizeFree = (deviceInformation?.StorageExternalSizeFree ?? 0) / 1073741824d;
				var storageExternalSizeFreePercent = storageExternalSizeTotal > 0 ? (long)Math.Round((storageExternalSizeFree / storageExternalSizeTotal) * 100) : 0;

				CellStorageInternalSizeTotal.Text = storageInternalSizeTotal.ToString("f2") + " GB";
				CellStorageInternalSizeUsed.Text = (storageInternalSizeTotal - storageInternalSizeFree).ToString("f2") + " GB (" + (100 - storageInternalSizeFreePercent) + "%)";
				CellStorageInternalSizeFree.Text = storageInternalSizeFree.ToString("f2") + " GB (" + storageInternalSizeFreePercent + "%)";
				CellIsStorageExternalAvailable.Text = deviceInformation?.IsStorageExternalAvailable == true ? "Yes" : "No";
				// Each external cell is null when its row was skipped at load time, so each write
				// is guarded on its own.
				if (CellStorageExternalSizeTotal != null)
					CellStorageExternalSizeTotal.Text = storageExternalSizeTotal.ToString("f2") + " GB";
				if (CellStorageExternalSizeUsed != null)
					CellStorageExternalSizeUsed.Text = (storageExternalSizeTotal - storageExternalSizeFree).ToString("f2") + " GB (" + (100 - storageExternalSizeFreePercent) + "%)";
				if (CellStorageExternalSizeFree != null)
					CellStorageExternalSizeFree.Text = storageExternalSizeFree.ToString("f2") + " GB (" + storageExternalSizeFreePercent + "%)";
			}
		}
		#endregion

		#region Export

		public override Page Export()
		{
			// The result of base.Export is not used. The page is built from Caption and the rows
			// already in DataView.
			base.Export();

			return DataExportUtilities.ExportStandardTable(Caption, DataView);
		}

		#endregion
	}
}
