using System.Collections.Generic;
using Android.Support.V4.View;
using Android.Widget;

namespace IxbeBex.Tabs
{
	/// <summary>
	/// The tabs of the IxbeBex activity: the app's DataTabCatalog shown as pages of the Main
	/// layout's view pager, picked with the bottom toolbar's tab items.
	/// </summary>
	public class DrawerTabController
	{
		const string tagMainActivityFragment = "DrawerTabControllerMainActivityFragment";

		/// <summary>The bottom toolbar's tab items (menu bottom_menus) and the tabs they show.</summary>
		private static readonly Dictionary<int, ManagedTabs.Tabs> TabsByMenuItemId = new Dictionary<int, ManagedTabs.Tabs>
		{
			[Resource.Id.menu_tab_device] = ManagedTabs.Tabs.Device,
			[Resource.Id.menu_tab_system] = ManagedTabs.Tabs.System,
			[Resource.Id.menu_tab_apps] = ManagedTabs.Tabs.Apps,
			[Resource.Id.menu_tab_cpu] = ManagedTabs.Tabs.Cpu,
			[Resource.Id.menu_tab_network] = ManagedTabs.Tabs.Network,
			[Resource.Id.menu_tab_cameras] = ManagedTabs.Tabs.Camera,
			[Resource.Id.menu_tab_battery] = ManagedTabs.Tabs.Battery,
			[Resource.Id.menu_tab_thermal] = ManagedTabs.Tabs.Thermal,
			[Resource.Id.menu_tab_sensors] = ManagedTabs.Tabs.Sensors,
			[Resource.Id.menu_tab_codecs] = ManagedTabs.Tabs.Codecs,
			[Resource.Id.menu_tab_directories_and_files] = ManagedTabs.Tabs.Files,
		};

		private readonly MainActivityFragment mainActivityFragment;
		private readonly ViewPager viewPager;
		private readonly Dictionary<ManagedTabs.Tabs, TabManager.Tab> tabs = new Dictionary<ManagedTabs.Tabs, TabManager.Tab>();

		public DrawerTabController(global::IxbeBex.IxbeBex activity)
		{
			viewPager = activity.findViewById<ViewPager>(Resource.Id.viewpager);

			// The same fragment MainActivity keeps: it holds the SensorListener (registered while
			// the activity is resumed), builds the DataTabCatalog and DataTabsAdapter in Load, and
			// runs the 1000 ms adapter update loop from then on.
			mainActivityFragment = (MainActivityFragment)activity.FragmentManager.FindFragmentByTag(tagMainActivityFragment);
			if (mainActivityFragment == null)
			{
				mainActivityFragment = new MainActivityFragment();
				activity.FragmentManager.BeginTransaction().Add(mainActivityFragment, tagMainActivityFragment).Commit();
				// The fragment's OnCreate makes the SensorListener that Load hands to the catalog.
				activity.FragmentManager.ExecutePendingTransactions();
			}
			// Load returns at once if the fragment has already loaded.
			mainActivityFragment.Load(activity.ApplicationContext);

			var bottomToolbar = activity.findViewById<Toolbar>(Resource.Id.bottom_toolbar);
			if (bottomToolbar != null)
			{
				bottomToolbar.InflateMenu(Resource.Menu.bottom_menus);
				bottomToolbar.MenuItemClick += (sender, e) =>
				{
					if (TabsByMenuItemId.TryGetValue(e.Item.ItemId, out var tab))
					{
						showTab(tab);
					}
				};
			}
		}

		/// <summary>
		/// Makes the tab a page of the view pager. The pager takes its pages from the adapter, which
		/// holds every tab of the catalog in TAB_INDEX order; it is given the adapter with the first
		/// tab created, and then shows that tab.
		/// </summary>
		public void createTab(ManagedTabs.Tabs tab)
		{
			if (tab < ManagedTabs.Tabs.__First || tab >= ManagedTabs.Tabs.__Last || tabs.ContainsKey(tab)) return;

			var dataTabsAdapter = mainActivityFragment.DataTabsAdapter;
			tabs[tab] = new TabManager.Tab(tab, dataTabsAdapter.DataTabCatalog.DataTabs[(int)tab]);

			if (viewPager != null && viewPager.Adapter == null)
			{
				viewPager.Adapter = dataTabsAdapter;
				viewPager.CurrentItem = (int)tab;
			}
		}

		/// <summary>The tab of the page shown, or null while the pager shows no created tab.</summary>
		public TabManager.Tab getCurrentStackingTab()
		{
			if (viewPager?.Adapter == null) return null;
			return tabs.TryGetValue((ManagedTabs.Tabs)viewPager.CurrentItem, out var tab) ? tab : null;
		}

		/// <summary>
		/// As MainActivity's tab buttons: shows the tab's page, and a press on the tab already shown
		/// scrolls it to the top.
		/// </summary>
		private void showTab(ManagedTabs.Tabs tab)
		{
			if (viewPager?.Adapter == null || !tabs.ContainsKey(tab)) return;

			int currentTab = viewPager.CurrentItem;
			viewPager.CurrentItem = (int)tab;
			mainActivityFragment.OnChangeTabByButton(currentTab, (int)tab);
		}
	}
}
