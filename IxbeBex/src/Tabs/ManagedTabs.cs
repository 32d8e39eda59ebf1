namespace IxbeBex.Tabs
{
	public static class ManagedTabs
	{
		/// <summary>
		/// The tabs in DataTabCatalog's order, each valued at its TAB_INDEX; __First is the first
		/// tab and __Last lies just after the last one.
		/// </summary>
		public enum Tabs
		{
			Device = DataTabCatalog.TAB_INDEX_DEVICE,
			System = DataTabCatalog.TAB_INDEX_SYSTEM,
			Apps = DataTabCatalog.TAB_INDEX_APPS,
			Cpu = DataTabCatalog.TAB_INDEX_CPU,
			Network = DataTabCatalog.TAB_INDEX_NETWORK,
			Camera = DataTabCatalog.TAB_INDEX_CAMERA,
			Battery = DataTabCatalog.TAB_INDEX_BATTERY,
			Thermal = DataTabCatalog.TAB_INDEX_THERMAL,
			Sensors = DataTabCatalog.TAB_INDEX_SENSORS,
			Codecs = DataTabCatalog.TAB_INDEX_CODECS,
			Files = DataTabCatalog.TAB_INDEX_FILES,
			__Last,
			__First = Device,
		}
	}
}
