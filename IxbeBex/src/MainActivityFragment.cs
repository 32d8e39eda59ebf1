using Android.App;
using Android.Content;
using Android.OS;
using IxbeBex.Listeners;

namespace IxbeBex
{
	/// Retained fragment that will maintain activity state on orientation changes
	public class MainActivityFragment : Fragment
	{
		/// <summary>
		/// Set only at the end of Load; MainActivity checks it before touching the adapter.
		/// </summary>
		public bool IsLoaded { get; private set; }
		private SensorListener SensorListener { get; set; }
		public DataTabsAdapter DataTabsAdapter { get; set; }
		private Handler DataTabsAdapterUpdateHandler { get; set; }

		public override void OnCreate(Bundle savedInstanceState)
		{
			base.OnCreate(savedInstanceState);
			// Keeps this instance, and with it the adapter and sensor listener, across activity
			// recreation.
			RetainInstance = true;
			
			// Event handler for sensors
			SensorListener = new SensorListener();
			
			// Start sensor events
			SensorListener.RegisterForSensorEvents();
		}

		public override void OnResume()
		{
			// Enable sensor events
			SensorListener.RegisterForSensorEvents();
			// Restart the update loop that OnPause stopped
			if (IsLoaded) OnDataTabsAdapterUpdateHandlerMessage();
			base.OnResume();
		}
		
		public override void OnPause()
		{
			// Disable sensor events
			SensorListener.UnregisterForSensorEvents();
			// Stop the update loop while the activity is not in front
			DataTabsAdapterUpdateHandler?.RemoveCallbacks(OnDataTabsAdapterUpdateHandlerMessage);
			base.OnPause();
		}

		/// <summary>
		/// Re-posts itself every 1000 ms, so once Load starts it the refresh loop runs until OnPause
		/// removes it; OnResume starts it again.
		/// </summary>
		public void OnDataTabsAdapterUpdateHandlerMessage()
		{
			// Periodically update adapter, but only what is necessary and what is currently viewable
			DataTabsAdapter.Update();
			
			// Continue to repeat
			DataTabsAdapterUpdateHandler = new Handler();
			DataTabsAdapterUpdateHandler.PostDelayed(OnDataTabsAdapterUpdateHandlerMessage, 1000);
		}

		public void Load(Context context)
		{
			// Guards against a second Load starting a second update loop and replacing the
			// adapter.
			if (IsLoaded) return;
			
			var dataTabCatalog = new DataTabCatalog(context, SensorListener);
			DataTabsAdapter = new DataTabsAdapter(context, dataTabCatalog);

			OnDataTabsAdapterUpdateHandlerMessage();

			IsLoaded = true;
		}

		public void Refresh()
		{
			DataTabsAdapter.Refresh();
		}

		public void OnChangeTabByButton(int currentIndex, int newIndex)
		{
			// If same tab clicked, scroll to top of same tab by index
			if (currentIndex == newIndex)
			{
				// Only a tap on the already visible tab scrolls it; switching tabs keeps each
				// tab's scroll position.
				DataTabsAdapter.ScrollToTop(newIndex);
			}
		}
	}
}
