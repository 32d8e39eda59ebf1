/*
 * Builds a sensor tab with one collapsible section per sensor, each headed by an icon row. A
 * details row is created on the first click, taking the place of an empty placeholder row. After
 * that, polling fills it with live values and accuracy. Sections are tracked by sensor id in
 * SensorSectionMap. UpdateUI refreshes only sections whose details exist and are expanded, unless
 * forced. Export first creates every details row and forces an update so collapsed sensors are
 * filled too. It then exports the view and gives each exported section the icon of the sensor
 * whose name matches its title.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.Text;
using Android.Views;
using Android.Widget;
using IxbeBex.Export.Entites;
using IxbeBex.Utilities;
using AndroidUtilities.Utilities;
using NorvoNex.Extensions;
using SystemInformation.DataProvider;
using SystemInformation.Interfaces;
using SystemInformation.Utilities;
using Color = Android.Graphics.Color;
using SensorUtilities = SystemInformation.Utilities.SensorUtilities;

namespace IxbeBex.Tabs
{
	public class DataTabSensors : DataTab
	{
		/// <summary>
		/// Keyed by sensor id; this links a sensor from SensorInformation to its views during
		/// polling and export.
		/// </summary>
		private Dictionary<Guid, SensorSection> SensorSectionMap { get; } = new Dictionary<Guid, SensorSection>();

		private SensorInformation SensorInformation { get; set; }

		public ISensorValuesProvider SensorValuesProvider { get; }

		#region Constructor

		public DataTabSensors(Context context, ISensorValuesProvider sensorValuesProvider)
			: base(context)
		{
			SensorValuesProvider = sensorValuesProvider;
			SensorInformation = new SensorInformation(sensorValuesProvider);
		}

		#endregion
		#region Common

		protected override void CreateView(bool blockThread)
		{
			CreateContainer();

			SensorInformation.LoadInitialData(blockThread, OnInitialDataLoaded);

		}

		private void OnInitialDataLoaded()
		{
			// Sections are added to the view sorted by sensor name.
			SensorInformation.Sensors.OrderBy(sensor => sensor.Name).ToList().ForEach(sensor =>
			{
				View sensorView = CreateSensorView(sensor);
				DataView.AddView(sensorView);
			});

			HasInitialDataLoaded = true;
		}

		private View CreateSensorView(SensorInformation.Sensor sensor)
		{
			TableRow iconHeaderRow = DataTabTable.CreateIconHeaderRow(Context, Context.GetDrawable(GetSensorIconResource(sensor.SensorType)), name: sensor.Name, details: sensor.TypeName);

			SensorSection sensorSection = new SensorSection() { Sensor = sensor, Expanded = false, IconHeaderRow = iconHeaderRow };
			// The placeholder holds the slot between the header and the bottom divider, so the
			// details row can later be inserted at exactly that index.
			sensorSection.DetailsRowPlaceHolder = new TableRow(Context);

			// The handler captures this section object, so each click toggles this sensor's own
			// state.
			iconHeaderRow.Click += (sender, e) => OnSensorClick(sensorSection);

			TableLayout tableLayout = new TableLayout(Context);
			// Column 1 is the second column, which absorbs the spare width.
			tableLayout.SetColumnStretchable(1, true);
			tableLayout.AddView(DataTabTable.CreateAppDividerTop(Context));
			tableLayout.AddView(iconHeaderRow);
			tableLayout.AddView(sensorSection.DetailsRowPlaceHolder);
			tableLayout.AddView(DataTabTable.CreateAppDividerBottom(Context));

			// Registered so UpdateUI and Export can find this section by sensor id.
			SensorSectionMap.AddOrGet(sensor.Id, sensorSection);

			return tableLayout;
		}

		private TableRow CreateSensorDetailsView(SensorSection sensorSection)
		{
			TableRow tableRow = DataTabTable.CreateAppDetailsRow(Context);
			// Starts hidden; OnSensorClick sets it visible right after the first creation, because
			// Expanded flips from false to true.
			tableRow.Visibility = ViewStates.Gone;

			// Spans both table columns so the nested sections get the full width.
			LinearLayout layout = DataTabTable.SetColSpan(new LinearLayout(Context), 2);
			layout.Orientation = Orientation.Vertical;

			List<TableLayout> layoutSections = new List<TableLayout>();

			layoutSections.Add(CreateSensorDetailsBasic(sensorSection));
			layoutSections.Add(CreateSensorDetailsValues(sensorSection));

			for (int i = 0; i < layoutSections.Count; i++)
			{
				// A divider goes only between sections, never before the first.
				if (i > 0)
				{
					layout.AddView(DataTabTable.CreateAppDetailsSectionDivider(Context));
				}

				layout.AddView(layoutSections[i]);
			}

			tableRow.AddView(layout);

			#region Done

			// Signals that CellAccuracy and ValueTable are now set; FillSensorDetailValues and
			// UpdateUI check this before writing.
			sensorSection.IsDetailSectionCreated = true;

			#endregion

			return tableRow;
		}

		private TableLayout CreateSensorDetailsBasic(SensorSection sensorSection)
		{
			TableLayout tableLayout = DataTabTable.CreateAppDetailsSectionTable(Context, "Basic information");

			DataTabTable.AddDataRow(Context, tableLayout, DataTabTable.CreateDataRow(Context, "Vendor", sensorSection.Sensor.VendorName));

			// The cell is captured through out, which is why CellAccuracy is a field: C# cannot
			// pass a property as out.
			DataTabTable.AddDataRow(Context, tableLayout, DataTabTable.CreateDataRow(Context, "Accuracy", string.Empty, out sensorSection.CellAccuracy));

			DataTabTable.AddDataRow(Context, tableLayout, DataTabTable.CreateDataRow(Context, "Max Range", SensorUtilities.GetSensorValueFormatted(sensorSection.Sensor.SensorType, null, sensorSection.Sensor.MaximumRange, true)));

			DataTabTable.AddDataRow(Context, tableLayout, DataTabTable.CreateDataRow(Context, "Resolution", SensorUtilities.GetSensorValueFormatted(sensorSection.Sensor.SensorType, null, sensorSection.Sensor.Resolution, true)));

			DataTabTable.AddDataRow(Context, tableLayout, DataTabTable.CreateDataRow(Context, "Min Delay", sensorSection.Sensor.MinimumDelay + " μs"));

			DataTabTable.AddDataRow(Context, tableLayout, DataTabTable.CreateDataRow(Context, "Max Delay", sensorSection.Sensor.MaximumDelay + " μs"));

			DataTabTable.AddDataRow(Context, tableLayout, DataTabTable.CreateDataRow(Context, "Power", sensorSection.Sensor.PowerConsumption.ToString("f2") + " mA"));

			DataTabTable.AddDataRow(Context, tableLayout, DataTabTable.CreateDataRow(Context, "Version", sensorSection.Sensor.Version.ToString()));

			return tableLayout;
		}

		private TableLayout CreateSensorDetailsValues(SensorSection sensorSection)
		{
			TableLayout tableLayout = DataTabTable.CreateAppDetailsSectionTable(Context, "Values");

			// The "-" row stays until the first non-empty reading, when FillSensorDetailValues
			// clears the table.
			DataTabTable.AddDataRow(Context, tableLayout, DataTabTable.CreateDataRow(Context, "-", ""));

			sensorSection.ValueTable = tableLayout;

			return tableLayout;
		}

		private void FillSensorDetailValues(SensorSection sensorSection, IList<float> values, SensorStatus accuracy)
		{
			if (sensorSection != null && sensorSection.IsDetailSectionCreated && sensorSection.Sensor != null)
			{
				DataTabTable.SetValueCellValue(sensorSection.CellAccuracy, global::IxbeBex.Utilities.SensorUtilities.SensorStatusToString(accuracy));

				if (values != null && values.Count >= 1)
				{
					#region Create values view

					// Value rows are built once, on the first non-empty reading, so their count is
					// fixed then. If later readings have more values, only the first rows update;
					// if they have fewer, the extra rows keep their old text.
					if (sensorSection.CellsValue.Count == 0)
					{
						sensorSection.ValueTable.RemoveAllViews();

						string currentSection = "";

						for (int i = 0; i < values.Count; i++)
						{
							string title = SensorUtilities.GetSensorValueIndexName(sensorSection.Sensor.SensorType, i);
							string section = SensorUtilities.GetSensorValueSectionName(sensorSection.Sensor.SensorType, i);

							// A heading is added when the section name changes and is non-blank.
							// For example, names A, A, B give headings before indexes 0 and 2. A
							// blank name keeps the current heading.
							if (section != currentSection && !string.IsNullOrWhiteSpace(section))
							{
								sensorSection.ValueTable.AddView(DataTabTable.CreateAppDetailsSectionHeading(Context, section));
								currentSection = section;
							}

							DataTabTable.AddDataRow(Context, sensorSection.ValueTable, DataTabTable.CreateDataRow(Context, title, "", out TextView cellValue));

							sensorSection.CellsValue.Add(cellValue);
						}
					}

					#endregion
					#region Update values view

					for (int i = 0; i < values.Count; i++)
					{
						// Guards against readings longer than the row set built on the first fill.
						if (sensorSection.CellsValue.Count > i)
						{
							sensorSection.CellsValue[i].Text = SensorUtilities.GetSensorValueFormatted(sensorSection.Sensor.SensorType, i, values[i], false);
						}
					}

					#endregion
				}
			}
		}

		private void UpdateUI(bool forceUpdate)
		{
			foreach (SensorInformation.Sensor sensor in SensorInformation.Sensors)
			{
				// Sensors without a registered section are skipped.
				SensorSection sensorSection = sensor != null && SensorSectionMap.ContainsKey(sensor.Id) ? SensorSectionMap[sensor.Id] : null;
				// Collapsed sections refresh only when forced, as Export does.
				if (sensorSection != null && sensorSection.IsDetailSectionCreated && (sensorSection.Expanded || forceUpdate))
				{
					List<float> values = SensorInformation.GetSensorValues(sensor.Name);
					SensorStatus accuracy = SensorInformation.GetSensorAccuracy(sensor.Name);

					if (values is null || values.Count == 0)
					{
						// For sensor types that can report nothing, a single 0 is shown. For other
						// types, empty values leave the "-" row in place.
						if (SensorUtilities.IsPossiblyEmptyValuesSensor(sensor.SensorType))
						{
							values = new List<float>() { 0 };
						}
					}

					FillSensorDetailValues(sensorSection, values, accuracy:accuracy);
				}
			}
		}

		public override void Update(bool force)
		{
			if (HasInitialDataLoaded && (IsActive || force))
			{
				UpdateUI(force);
			}
		}

		private void CreateSensorDetailsRowOnDemand(SensorSection sensorSection)
		{
			// A null DetailsRow means it has not been built yet, so repeated calls do nothing.
			if (sensorSection.DetailsRow is null)
			{
				sensorSection.DetailsRow = CreateSensorDetailsView(sensorSection);

				// The row replaces the placeholder at the same index, so the details sit directly
				// below the header. The placeholder is then dropped because it is no longer in the
				// layout.
				ViewGroup parent = sensorSection.DetailsRowPlaceHolder.Parent as ViewGroup;
				int iIndex = parent.IndexOfChild(sensorSection.DetailsRowPlaceHolder);
				parent.RemoveView(sensorSection.DetailsRowPlaceHolder);
				parent.AddView(sensorSection.DetailsRow, iIndex);

				sensorSection.DetailsRowPlaceHolder = null;
			}
		}

		private void OnSensorClick(SensorSection sensorSection)
		{
			CreateSensorDetailsRowOnDemand(sensorSection);

			sensorSection.Expanded = !sensorSection.Expanded;
			sensorSection.DetailsRow.Visibility = sensorSection.Expanded ? ViewStates.Visible : ViewStates.Gone;
			// An expanded header is tinted with the details background; a collapsed one goes back
			// to white.
			sensorSection.IconHeaderRow.SetBackgroundColor(sensorSection.Expanded ? new Color(ColorUtilities.GetColorWrapper(Context, Resource.Color.appDetailsBackground)) : Color.White);
		}
				
		private static int GetSensorIconResource(SensorType sensorType)
		{
			// Fallback icon for any sensor type without a case below.
			int iResource = Resource.Drawable.ic_perm_device_information_white_48dp;

			switch (sensorType)
			{
				case SensorType.Temperature:
				case SensorType.AmbientTemperature:
					iResource = Resource.Drawable.ic_ac_unit_black_36dp;
					break;
				case SensorType.Light:
					iResource = Resource.Drawable.ic_wb_sunny_black_36dp;
					break;
				case SensorType.RotationVector:
				case SensorType.GameRotationVector:
				case SensorType.GeomagneticRotationVector:
					iResource = Resource.Drawable.ic_screen_rotation_black_36dp;
					break;
				case SensorType.Orientation:
					iResource = Resource.Drawable.ic_explore_black_36dp;
					break;
				case SensorType.Gravity:
					iResource = Resource.Drawable.ic_public_black_36dp;
					break;
				case SensorType.SignificantMotion:
				case SensorType.StationaryDetect:
				case SensorType.MotionDetect:
				case SensorType.LowLatencyOffbodyDetect:
					iResource = Resource.Drawable.ic_transfer_within_a_station_black_36dp;
					break;
				case SensorType.RelativeHumidity:
					iResource = Resource.Drawable.ic_opacity_black_36dp;
					break;
				case SensorType.HeartRate:
				case SensorType.HeartBeat:
					iResource = Resource.Drawable.ic_favorite_black_36dp;
					break;
				case SensorType.StepDetector:
				case SensorType.StepCounter:
					iResource = Resource.Drawable.ic_directions_walk_black_36dp;
					break;
				case SensorType.Accelerometer:
				case SensorType.Pressure:
				case SensorType.LinearAcceleration:
				case SensorType.AccelerometerUncalibrated:
					iResource = Resource.Drawable.speedometer;
					break;
				case SensorType.Gyroscope:
				case SensorType.GyroscopeUncalibrated:
					iResource = Resource.Drawable.gyroscope;
					break;
				case SensorType.MagneticField:
				case SensorType.MagneticFieldUncalibrated:
					iResource = Resource.Drawable.magnet;
					break;
				case SensorType.Proximity:
					iResource = Resource.Drawable.proximity;
					break;
			}

			return iResource;
		}

		#endregion
		#region Exporting

		public override Page Export()
		{
			#region Base

			// This value is replaced by the multi-table export further down.
			Page pdfPage = base.Export();

			#endregion
			#region Prepare

			// A snapshot of all sections, used both to build the hidden rows and for the icon
			// lookup.
			List<SensorSection> sensorSections = SensorSectionMap.Values.ToList();

			// Create hidden views
			sensorSections.ForEach(sensorSection => CreateSensorDetailsRowOnDemand(sensorSection));

			// Update all
			UpdateUI(true);

			#endregion
			#region Export

			pdfPage = DataExportUtilities.ExportMultiTable(Caption, DataView);

			#endregion
			#region Add icons

			pdfPage.Sections.ForEach(pdfSection =>
			{
				// Sections are matched by sensor name, so if two sensors share a name the first
				// match supplies the icon; with no match, the default icon is used.
				SensorSection sensorSection = sensorSections.FirstOrDefault(sensor => sensor.Sensor.Name == pdfSection.Title);

				pdfSection.IconResourceId = sensorSection?.Sensor?.SensorType is SensorType sensorType ? GetSensorIconResource(sensorType) : Resource.Drawable.ic_perm_device_information_white_48dp;
			});

			#endregion

			return pdfPage;
		}

		#endregion

		#region Inner classes

		/// <summary>
		/// Per-sensor view state linking the header row, the details row built on first click, and
		/// the cells written during polling.
		/// </summary>
		private class SensorSection
		{
			public TextView CellAccuracy;

			public SensorInformation.Sensor Sensor { get; set; }
			public bool IsDetailSectionCreated { get; set; }
			public bool Expanded { get; set; }
			public TableRow IconHeaderRow { get; set; }
			public TableRow DetailsRow { get; set; }
			public TableRow DetailsRowPlaceHolder { get; set; }
			public TableLayout ValueTable { get; set; }
			/// <summary>
			/// Empty until the first non-empty fill; its count decides whether value rows still
			/// need to be built.
			/// </summary>
			public List<TextView> CellsValue { get; set; } = new List<TextView>();
		}

		#endregion
	}
}
