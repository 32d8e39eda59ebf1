/*
 * Builds the fixed, ordered list of data tabs that the pager shows, one object per tab, each given
 * a caption from a string resource and an icon drawable from the same context. The index constants
 * name pager positions, so MainActivity can turn a menu choice into a position; they hold only
 * while the Add calls below stay in the same order. The list is built once, in the constructor,
 * and the sensors tab alone receives the sensor provider passed in.
 */
using System.Collections.Generic;
using Android.Content;
using IxbeBex.Tabs;
using SystemInformation.Interfaces;

namespace IxbeBex
{
	public class DataTabCatalog
	{
		// All tabs are defined in this order
		public const int TAB_INDEX_DEVICE = 0;	
		public const int TAB_INDEX_SYSTEM = 1;	
		public const int TAB_INDEX_APPS = 2;	
		public const int TAB_INDEX_CPU = 3;	
		public const int TAB_INDEX_NETWORK = 4;	
		public const int TAB_INDEX_CAMERA = 5;	
		public const int TAB_INDEX_BATTERY = 6;	
		public const int TAB_INDEX_THERMAL = 7;	
		public const int TAB_INDEX_SENSORS = 8;	
		public const int TAB_INDEX_CODECS = 9;	
		/// <summary>
		/// Highest index: eleven tabs are added below, so valid positions run from 0 to 10.
		/// </summary>
		public const int TAB_INDEX_FILES = 10;

		/// <summary>
		/// Set once by the constructor; its order is the pager order that DataTabsAdapter and the
		/// index constants depend on.
		/// </summary>
		public List<DataTab> DataTabs { get; private set; }

		public DataTabCatalog(Context context, ISensorValuesProvider sensorValuesProvider)
		{
			CreateTabList(context, sensorValuesProvider);
		}

		/// <summary>
		/// Adding, removing or reordering a tab here shifts the positions of the tabs after it, so
		/// the TAB_INDEX constants and both menu mappings in MainActivity must change with it.
		/// </summary>
		private void CreateTabList(Context context, ISensorValuesProvider sensorValuesProvider)
		{
			var dataTabs = new List<DataTab>();
					
			dataTabs.Add(new DataTabDevice(context)
			             {
				             Caption = context.GetString(Resource.String.tab_title_device),
				             Icon = context.GetDrawable(Resource.Drawable.ic_perm_device_information_white_48dp)
			             });
					
			dataTabs.Add(new DataTabSystem(context)
			             {
				             Caption = context.GetString(Resource.String.tab_title_system),
				             Icon = context.GetDrawable(Resource.Drawable.ic_android_white_48dp)
			             });
					
			// The apps tab is the only one given a CheckboxCaption.
			dataTabs.Add(new DataTabApps(context)
			             {
				             Caption = context.GetString(Resource.String.tab_title_apps),
				             Icon = context.GetDrawable(Resource.Drawable.ic_apps_white_48dp),
				             CheckboxCaption = context.GetString(Resource.String.tab_checkbox_label_apps)
			             });
					
			dataTabs.Add(new DataTabCpu(context)
			             {
				             Caption = context.GetString(Resource.String.tab_title_cpu),
				             Icon = context.GetDrawable(Resource.Drawable.ic_memory_white_48dp)
			             });
					
			dataTabs.Add(new DataTabNetwork(context)
			             {
				             Caption = context.GetString(Resource.String.tab_title_network),
				             Icon = context.GetDrawable(Resource.Drawable.ic_wifi_white_48dp)
			             });
					
			dataTabs.Add(new DataTabCameras(context)
			             {
				             Caption = context.GetString(Resource.String.tab_title_cameras),
				             Icon = context.GetDrawable(Resource.Drawable.ic_camera_alt_white_48dp)
			             });
		
			dataTabs.Add(new DataTabBattery(context)
			             {
				             Caption = context.GetString(Resource.String.tab_title_battery),
				             Icon = context.GetDrawable(Resource.Drawable.ic_battery_charging_full_white_48dp)
			             });
			
			dataTabs.Add(new DataTabThermal(context)
			             {
				             Caption = context.GetString(Resource.String.tab_title_thermal),
				             Icon = context.GetDrawable(Resource.Drawable.ic_ac_unit_white_48dp)
			             });
					
			// The only tab built with the sensor provider; MainActivityFragment passes its
			// SensorListener here.
			dataTabs.Add(new DataTabSensors(context, sensorValuesProvider)
			             {
				             Caption = context.GetString(Resource.String.tab_title_sensors),
				             Icon = context.GetDrawable(Resource.Drawable.ic_track_changes_white_48dp)
			             });
					
			dataTabs.Add(new DataTabCodecs(context)
			             {
				             Caption = context.GetString(Resource.String.tab_title_codecs),
				             Icon = context.GetDrawable(Resource.Drawable.baseline_movie_note_white_48)
			             });
					
			dataTabs.Add(new DataTabDirectoriesAndFiles(context)
			             {
				             Caption = context.GetString(Resource.String.tab_title_directories_and_files),
				             Icon = context.GetDrawable(Resource.Drawable.baseline_movie_note_white_48)
			             }); 

			// Assigned only after every tab has been added, so a constructed catalog never exposes
			// a partly filled list.
			DataTabs = dataTabs;
		}
	}
}
