/*
 * Builds a CPU tab that shows core count, model summaries, frequency ranges and one row per core,
 * then refreshes the per-core rows with live clock speeds on each poll. CreateView creates the
 * container and passes OnInitialDataLoaded to the data source as a callback. That callback builds
 * the table, stores each core's value cell by core index, and sets HasInitialDataLoaded, which
 * Update checks before polling.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Widget;
using Java.Lang;
using IxbeBex.Export.Entites;
using IxbeBex.Utilities;
using SystemInformation.DataProvider;
using SystemInformation.Utilities;

namespace IxbeBex.Tabs
{
	public class DataTabCpu : DataTab
	{
		private CpuInformation CpuInformation { get; set; }

		/// <summary>
		/// Filled once in OnInitialDataLoaded and indexed directly by Update using CpuState.Index,
		/// so it relies on the same cores being reported as at load time.
		/// </summary>
		private readonly Dictionary<int, TextView> CellsCpu = new Dictionary<int, TextView>();

		public DataTabCpu(Context context) : base(context)
		{
			CpuInformation = new CpuInformation();
		}

		protected override void CreateView(bool blockThread)
		{
			CreateContainer();

			// The table is built only in the callback; until it runs, HasInitialDataLoaded stays
			// false and Update does nothing.
			CpuInformation.LoadInitialData(blockThread, OnInitialDataLoaded);

		}

		private void OnInitialDataLoaded()
		{
			#region Overview

			#region Initialize

			CpuInformation.AllCpuInformation allCpuInformation = CpuInformation.GetAllCpuInformation();

			TableLayout tableLayout = DataTabTable.CreateStandardTabTable(Context);

			#endregion
			#region CPUs

			DataTabTable.AddDataRow(Context, tableLayout, DataTabTable.CreateDataRow(Context, "Cores", allCpuInformation?.CpuStates.Count.ToString()));

			#endregion
			#region Models

			IEnumerable<string> models = null;

			if (allCpuInformation?.CpuModels?.Count >= 1)
			{
				// Each line reads like "4x <name>", with a Features line added only when features
				// are non-blank; a trailing newline this leaves is removed by Trim after joining.
				models = allCpuInformation.CpuModels.Select(o =>
					$"{ o.Count }x { o.Name }{ (!string.IsNullOrWhiteSpace(o.Features) ? Environment.NewLine + "Features: " + o.Features + Environment.NewLine : "") }");
			}

			// The label becomes "Models" whenever at least one model exists, including exactly
			// one; with none it is "Model" with an empty value.
			DataTabTable.AddDataRow(Context, tableLayout, DataTabTable.CreateDataRow(Context, "Model" + (allCpuInformation?.CpuModels?.Count >= 1 ? "s" : ""), models != null ? string.Join(Environment.NewLine, models).Trim() : ""));

			#endregion
			#region Clock speed

			IEnumerable<string> speeds = null;

			// Per-policy ranges are preferred. Frequencies are divided by 1000 with no decimals,
			// so 1800000 prints "1800 MHz". Core numbers are shown 1-based and sorted, so cores 0
			// and 1 print "1, 2".
			if (allCpuInformation?.PolicyStates?.Count >= 1)
			{
				speeds = allCpuInformation?.PolicyStates.Select(o =>
					$"{ o.Cpus.Count }x { (o.MinimumFrequency.HasValue ? (o.MinimumFrequency.Value / 1000f).ToString("f0") + " MHz" : "") } - { (o.MaximumFrequency.HasValue ? (o.MaximumFrequency.Value / 1000f).ToString("f0") + " MHz" : "") }{ Environment.NewLine }Core(s): { string.Join(", ", o.Cpus.Select(cpu => cpu + 1).OrderBy(cpuIndex => cpuIndex)) }");
			}
			else if (allCpuInformation?.CpuStates?.Count >= 1)
			{
				// Without policy data, cores with the same min/max pair are grouped, so each
				// distinct range prints once with its core count.
				speeds = allCpuInformation?.CpuStates.GroupBy(o => new
				{
					o.MinimumFrequency,
					o.MaximumFrequency
				}).Select(o =>
				$"{ o.Count() }x { (o.Key.MinimumFrequency.HasValue ? (o.Key.MinimumFrequency.Value / 1000f).ToString("f0") + " MHz" : "") } - { (o.Key.MaximumFrequency.HasValue ? (o.Key.MaximumFrequency.Value / 1000f).ToString("f0") + " MHz" : "") }{ Environment.NewLine }Core(s): { string.Join(", ", o.Select(cpu => cpu.Index + 1).OrderBy(cpuIndex => cpuIndex)) }");
			}

			// Blocks are separated by a blank line; the value is empty when neither source has
			// entries.
			DataTabTable.AddDataRow(Context, tableLayout, DataTabTable.CreateDataRow(Context, "Speed", speeds != null ? string.Join(Environment.NewLine + Environment.NewLine, speeds) : ""));

			#endregion

			if (allCpuInformation?.CpuStates != null)
			{
				foreach (CpuInformation.CpuState core in allCpuInformation?.CpuStates)
				{
					// Left blank here; Update writes the current frequency into this cell.
					DataTabTable.AddDataRow(Context, tableLayout, DataTabTable.CreateDataRow(Context, "Core " + (core.Index + 1), "", out TextView cell));

					CellsCpu.Add(core.Index, cell);
				}
			}

			DataView.AddView(tableLayout);

			#endregion
			#region Done

			HasInitialDataLoaded = true;

			#endregion
		}

		#region Polling

		public override void Update(bool force)
		{
			if (HasInitialDataLoaded && (IsActive || force))
			{
				CpuInformation?.Update(force);

				// Skips the refresh when no information is available; a core without a current
				// frequency shows "-".
				if (CpuInformation.GetAllCpuInformation() is CpuInformation.AllCpuInformation allCpuInformation)
				{
					foreach (var core in allCpuInformation.CpuStates)
					{
						DataTabTable.SetValueCellValue(CellsCpu[core.Index], core.CurrentFrequency.HasValue ? (core.CurrentFrequency.Value / 1000f).ToString("f0") + " MHz" : "-");
					}
				}
			}
		}

		#endregion
		#region Exporting

		public override Page Export()
		{
			#region Base

			base.Export();

			#endregion

			// The returned page is built from the rendered table under the tab caption; the base
			// call's result is not used.
			return DataExportUtilities.ExportStandardTable(Caption, DataView);
		}

		#endregion
	}
}
