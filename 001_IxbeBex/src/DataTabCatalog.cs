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
		public const int TAB_INDEX_FILES = 10;

		public List<DataTab> DataTabs { get; private set; }

		public DataTabCatalog(Context context, ISensorValuesProvider sensorValuesProvider)
		{
			CreateTabList(context, sensorValuesProvider);
		}

		private void CreateTabList(Context context, ISensorValuesProvider sensorValuesProvider)
		{
			var dataTabs = new List<DataTab>();
					
			// Adding, removing or reordering tabs here requires updating the TAB_INDEX constants
			// and the menu handlers that use them.
			dataTabs.Add(new DataTabDevice(context)
			             {
				             Caption = context.GetString(Resource.String.Device),
				             Icon = context.GetDrawable(Resource.Mipmap.kindle_fire_96)
			             });
					
			dataTabs.Add(new DataTabSystem(context)
			             {
				             Caption = context.GetString(Resource.String.System),
				             Icon = context.GetDrawable(Resource.Mipmap.android_96)
			             });
					
			dataTabs.Add(new DataTabApps(context)
			             {
				             Caption = context.GetString(Resource.String.Apps),
				             Icon = context.GetDrawable(Resource.Mipmap.apps_96),
				             CheckboxCaption = context.GetString(Resource.String.SorrowProtection)
			             });
					
			dataTabs.Add(new DataTabCpu(context)
			             {
				             Caption = context.GetString(Resource.String.Cpu),
				             Icon = context.GetDrawable(Resource.Mipmap.processor_96)
			             });
					
			dataTabs.Add(new DataTabNetwork(context)
			             {
				             Caption = context.GetString(Resource.String.Network),
				             Icon = context.GetDrawable(Resource.Mipmap.network_96)
			             });
					
			dataTabs.Add(new DataTabCameras(context)
			             {
				             Caption = context.GetString(Resource.String.Cameras),
				             Icon = context.GetDrawable(Resource.Mipmap.camera_96)
			             });
		
			dataTabs.Add(new DataTabBattery(context)
			             {
				             Caption = context.GetString(Resource.String.Battery),
				             Icon = context.GetDrawable(Resource.Mipmap.battery_96)
			             });
			
			dataTabs.Add(new DataTabThermal(context)
			             {
				             Caption = context.GetString(Resource.String.Thermal),
				             Icon = context.GetDrawable(Resource.Mipmap.thermometer_96)
			             });
					
			// Only the sensors tab receives the sensor provider, which is the retained fragment's
			// listener and keeps receiving events across recreation.
			dataTabs.Add(new DataTabSensors(context, sensorValuesProvider)
			             {
				             Caption = context.GetString(Resource.String.Sensors),
				             Icon = context.GetDrawable(Resource.Mipmap.sensor_96)
			             });
					
			dataTabs.Add(new DataTabCodecs(context)
			             {
				             Caption = context.GetString(Resource.String.Codecs),
				             Icon = context.GetDrawable(Resource.Mipmap.codec_96)
			             });
					
			// This tab reuses the codec icon.
			dataTabs.Add(new DataTabDirectoriesAndFiles(context)
			             {
				             Caption = context.GetString(Resource.String.Files),
				             Icon = context.GetDrawable(Resource.Mipmap.codec_96)
			             }); 

			// The list is assigned only when complete, so DataTabs is never seen partly filled.
			DataTabs = dataTabs;
		}
	}
}
