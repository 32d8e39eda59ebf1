/*
 * Hosts the tab pager, its two toolbars and a text loading screen, and keeps the loaded tab data
 * in a retained fragment found by tag, so a re-created activity reattaches the existing adapter
 * instead of building the tabs again. Both menus send tab choices through ChangeTab, which moves
 * the pager and lets the fragment react when the same tab is chosen twice. Export is a chain of
 * Handler posts on the UI thread: each step updates the loading text, then posts the next step
 * after a delay so the text is drawn before the blocking work runs, ending with a PDF offered for
 * sharing.
 */
using System;
using System.Linq;
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Widget;
using IxbeBex.Dialogs;
using IxbeBex.Export.Entites;
using IxbeBex.Listeners;
using IxbeBex.Tabs;
using IxbeBex.Utilities;
using Fragment = Android.App.Fragment;

namespace IxbeBex
{
	// ConfigurationChanges.Orientation = 0x0080   
	// ConfigurationChanges.ScreenSize = 0x0400  
	// 0x0080 + 0x400 = 1152
	[Activity(Label = "Spymaster", MainLauncher = true, Icon = "@mipmap/iconv2", ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize)]
	public class MainActivity : Activity
	{
		/// <summary>
		/// The same tag is used for lookup and for adding the fragment; if they differed, every
		/// OnCreate would create a new fragment and build all tabs again.
		/// </summary>
		const string tagRetainedMainActivityFragment = "RetainedMainActivityFragment"; 
		public const bool SKIP_APP_EXPORT = true;

		private MainActivityFragment MainActivityFragment { get; set; }
		private ViewPager ViewPager { get; set; }
		private TextView LoadingScreen { get; set; }

		////////////////////////////////////////////////////////////////////////////////////
		// Event handlers

		protected override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			SetContentView(Resource.Layout.Main);
			
			var toolbarTop = FindViewById<Toolbar>(Resource.Id.toolbar);
			toolbarTop.Title = " " + Resources.GetString(Resource.String.app_name);
			toolbarTop.SetLogo(Resource.Mipmap.iconv2);
			try
			{
				// Any exception from setting this margin is caught and ignored, so setup continues
				// to SetActionBar.
				toolbarTop.TitleMarginStart = 75;
			}
			catch (Exception e)
			{	
			}
			SetActionBar(toolbarTop);
			
			var toolbarBottom = FindViewById<Toolbar>(Resource.Id.bottom_toolbar);
			toolbarBottom.InflateMenu(Resource.Menu.bottom_menus);
			toolbarBottom.MenuItemClick += OnBottomMenuItemClick;
			
			ViewPager = FindViewById<ViewPager>(Resource.Id.viewpager);

			LoadingScreen = FindViewById<TextView>(Resource.Id.loadingTextView);
			
			// Null on first creation; when the activity is re-created, the retained fragment is
			// found here, still holding its loaded adapter.
			MainActivityFragment = (MainActivityFragment) FragmentManager.FindFragmentByTag(tagRetainedMainActivityFragment);
			if (MainActivityFragment == null)
			{
				MainActivityFragment = new MainActivityFragment();		
				FragmentManager.BeginTransaction().Add(MainActivityFragment, tagRetainedMainActivityFragment).Commit();
				LoadFirstTime();
			}
			else
			{
				// Load returns at once when the fragment is already loaded, so this only attaches
				// the existing adapter to the new ViewPager.
				LoadAnyTime();
			}
		}
		
		public override void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults)
		{
			PermissionUtilities.OnRequestPermissionResult(this, requestCode, permissions, grantResults);
		}

		public void OnBottomMenuItemClick(object sender, Toolbar.MenuItemClickEventArgs e)
		{
			if (ViewPager == null) return;
			// IsLoaded becomes true only at the end of Load, so taps that arrive before the tabs
			// exist are ignored.
			if (!MainActivityFragment.IsLoaded) return;
			
			switch (e.Item.ItemId)
			{
				case Resource.Id.menu_tab_device: ChangeTab(DataTabCatalog.TAB_INDEX_DEVICE); break;
				case Resource.Id.menu_tab_system: ChangeTab(DataTabCatalog.TAB_INDEX_SYSTEM); break;
				case Resource.Id.menu_tab_apps: ChangeTab(DataTabCatalog.TAB_INDEX_APPS); break;
				case Resource.Id.menu_tab_cpu: ChangeTab(DataTabCatalog.TAB_INDEX_CPU); break;
				case Resource.Id.menu_tab_network: ChangeTab(DataTabCatalog.TAB_INDEX_NETWORK); break;
				case Resource.Id.menu_tab_cameras: ChangeTab(DataTabCatalog.TAB_INDEX_CAMERA); break;
				case Resource.Id.menu_tab_battery: ChangeTab(DataTabCatalog.TAB_INDEX_BATTERY); break;
				case Resource.Id.menu_tab_thermal: ChangeTab(DataTabCatalog.TAB_INDEX_THERMAL); break;
				case Resource.Id.menu_tab_sensors: ChangeTab(DataTabCatalog.TAB_INDEX_SENSORS); break;
				case Resource.Id.menu_tab_codecs: ChangeTab(DataTabCatalog.TAB_INDEX_CODECS); break;
				case Resource.Id.menu_tab_directories_and_files: ChangeTab(DataTabCatalog.TAB_INDEX_FILES); break;
			}
		}

		/// <summary>
		/// The old position is read before CurrentItem changes so the fragment can compare the two:
		/// if tab 3 is showing and CPU (index 3) is chosen, 3 == 3, and the fragment scrolls tab 3
		/// to the top.
		/// </summary>
		private void ChangeTab(int tabNumber)
		{
			if (ViewPager == null) return;
			if (!MainActivityFragment.IsLoaded) return;
			
			int currentTab = ViewPager.CurrentItem;
			ViewPager.CurrentItem = tabNumber;
			MainActivityFragment.OnChangeTabByButton(currentTab, tabNumber);
		}
		
		public override bool OnCreateOptionsMenu(Android.Views.IMenu menu)
		{
			MenuInflater.Inflate(Resource.Menu.top_menus, menu);

			// Added subgroup separators by API level
			if (Build.VERSION.SdkInt >= BuildVersionCodes.P)
			{
				// SetGroupDividerEnabled exists only from API level 28 (P), hence the version
				// check.
				menu.SetGroupDividerEnabled(true);
			}
			
			return base.OnCreateOptionsMenu(menu);
		}

		public override bool OnOptionsItemSelected(Android.Views.IMenuItem item)
		{
			switch (item.ItemId)
			{
				case Resource.Id.menu_about: AboutDialog.ShowAboutDialog(this); break;
				case Resource.Id.menu_refresh: MainActivityFragment.Refresh(); break;
				case Resource.Id.menu_export: InitializeExport(); break;
				case Resource.Id.topmenu_tab_device: ChangeTab(DataTabCatalog.TAB_INDEX_DEVICE); break;
				case Resource.Id.topmenu_tab_system: ChangeTab(DataTabCatalog.TAB_INDEX_SYSTEM); break;
				case Resource.Id.topmenu_tab_apps: ChangeTab(DataTabCatalog.TAB_INDEX_APPS); break;
				case Resource.Id.topmenu_tab_cpu: ChangeTab(DataTabCatalog.TAB_INDEX_CPU); break;
				case Resource.Id.topmenu_tab_network: ChangeTab(DataTabCatalog.TAB_INDEX_NETWORK); break;
				case Resource.Id.topmenu_tab_cameras: ChangeTab(DataTabCatalog.TAB_INDEX_CAMERA); break;
				case Resource.Id.topmenu_tab_battery: ChangeTab(DataTabCatalog.TAB_INDEX_BATTERY); break;
				case Resource.Id.topmenu_tab_thermal: ChangeTab(DataTabCatalog.TAB_INDEX_THERMAL); break;
				case Resource.Id.topmenu_tab_sensors: ChangeTab(DataTabCatalog.TAB_INDEX_SENSORS); break;
				case Resource.Id.topmenu_tab_codecs: ChangeTab(DataTabCatalog.TAB_INDEX_CODECS); break;
				case Resource.Id.topmenu_tab_directories_and_files: ChangeTab(DataTabCatalog.TAB_INDEX_FILES); break;
			}

			// Handled items still reach the base implementation, whose result is returned.
			return base.OnOptionsItemSelected(item);
		}

		/// <summary>
		/// Base is not called, so pressing back does not finish the activity.
		/// </summary>
		public override void OnBackPressed()
		{
			// No back button
		}
		
		
		////////////////////////////////////////////////////////////////////////////////////
		// Loading screen show/hide

		private void ShowLoadingScreen(string text)
		{
			LoadingScreen.Text = text;
			// Gone rather than Invisible, so the pager takes no layout space while the text is
			// shown.
			ViewPager.Visibility = Android.Views.ViewStates.Gone;
			LoadingScreen.Visibility = Android.Views.ViewStates.Visible;
		}

		private void HideLoadingScreen()
		{
			ViewPager.Visibility = Android.Views.ViewStates.Visible;
			LoadingScreen.Visibility = Android.Views.ViewStates.Gone;
		}


		////////////////////////////////////////////////////////////////////////////////////
		// Loading interface for first time load

		private void LoadFirstTime()
		{
			// Show loading screen
			ShowLoadingScreen(Resources.GetString(Resource.String.loading_text));
			
			// Load interface on new UI thread event, after showing loading screen
			var handler = new Handler();
			// A Handler created on the UI thread posts to that thread's looper, so LoadAnyTime
			// runs there about 1000 ms later, after the loading text has had a chance to draw;
			// Load then blocks the thread while the tabs are built.
			handler.PostDelayed(LoadAnyTime, 1000);
		}

		private void LoadAnyTime()
		{
			MainActivityFragment.Load(ApplicationContext);
			// Must follow Load, which creates DataTabsAdapter; before Load the property is null.
			ViewPager.Adapter = MainActivityFragment.DataTabsAdapter;
		
			// Hide loading screen and show interface
			HideLoadingScreen();
		}

		
		////////////////////////////////////////////////////////////////////////////////////
		// Export PDF

		private void InitializeExport()
		{
			// Show loading screen
			string statusText = Resources.GetString(Resource.String.exporting_text).Replace("%message%", Resources.GetString(Resource.String.export_status_preparing));
			ShowLoadingScreen(statusText);

			// Retry export on another UI thread event, after showing loading screen
			var handler = new Handler();
			// This 2000 ms wait and the two 500 ms waits after it put about 3000 ms between
			// choosing export and gathering the data.
			handler.PostDelayed(ExportPreload, 2000);
		}

		private void ExportPreload()
		{
			ExportWaitForPreloads();
		}
		
		private void ExportWaitForPreloads()
		{
			var dataTab = MainActivityFragment.DataTabsAdapter.DataTabCatalog.DataTabs.FirstOrDefault(o => o is DataTabApps) as DataTabApps;
			string statusText = Resources.GetString(Resource.String.exporting_text).Replace("%message%", Resources.GetString(Resource.String.export_status_calculating));
			
			// Update UI thread again and wait 500 ms - to be sure UI is updated
			var handler = new Handler();
			// The post runs only after this method returns, so the status text set below is shown
			// before ExportWaitForPreloadUI runs.
			handler.PostDelayed(ExportWaitForPreloadUI, 500);

			ShowLoadingScreen(statusText);
		}
		
		private void ExportWaitForPreloadUI()
		{
			// Update UI thread again and wait 500 ms - to be sure UI is updated
			var handler = new Handler();
			handler.PostDelayed(ExportGatherData, 500);
		}

		private void ExportGatherData()
		{
			// The first callback reports progress as loading text; the second receives the
			// finished Document.
			DataExportUtilities.GatherDataForExport(this, MainActivityFragment.DataTabsAdapter.DataTabCatalog, (statusText) =>
			{
				string statusTextFull = Resources.GetString(Resource.String.exporting_text).Replace("%message%", statusText);
				ShowLoadingScreen(statusTextFull);
			}, (exportData) =>
			{
				// Data ready to export
				
				// Show another message: PDF export started
				string statusText = Resources.GetString(Resource.String.exporting_text).Replace("%message%", Resources.GetString(Resource.String.export_status_creating));
				ShowLoadingScreen(statusText);
				
				// Update UI thread again and wait 500 ms
				var handler = new Handler();
				// Deferred so the "creating" message is drawn before PDF generation starts.
				handler.PostDelayed(() =>
				{
					ExportCreatePdf(exportData);
				}, 500);
				
			});
		}

		private void ExportCreatePdf(Document exportData)
		{
			// Generate PDF
			exportData.Title = Resources.GetString(Resource.String.export_document_title);
			
			// Write PDF to local file
			var pdfFileLocal = FileUtilities.DataFilePath(this, Resources.GetString(Resource.String.app_name).ToLower() + "_export_" + DateTime.UtcNow.Ticks + ".pdf");
			
			// Build export document
			global::IxbeBex.Export.Report report = new Export.Report(this);
			// The file name is the lowercased app name plus the current UTC tick count, giving a
			// fresh name for each export; the first callback shows progress, and the second runs
			// once the file is saved.
			report.CreateAndSaveDocument(this, exportData, pdfFileLocal, (statusText) =>
			{
				string statusTextFull = Resources.GetString(Resource.String.exporting_text).Replace("%message%", statusText);
				ShowLoadingScreen(statusTextFull);
			}, () =>
			{
				// Report file created success
				
				// Show share file intent
				HideLoadingScreen();
				// The pager is made visible again before the saved file is offered for sharing as
				// application/pdf.
				FileShareUtilities.ShareFile(this, pdfFileLocal, 
					Resources.GetString(Resource.String.export),
					"application/pdf",
					Resources.GetString(Resource.String.export_subject));
			});
		}
	}
}
