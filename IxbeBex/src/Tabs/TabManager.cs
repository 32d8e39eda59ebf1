using Android.Views;
using IxbeBex.Utilities;

namespace IxbeBex.Tabs
{
	public static class TabManager
	{
		/// <summary>
		/// One tab of the IxbeBex activity: the catalog's DataTab shown as a page of the pager.
		/// </summary>
		public class Tab
		{
			public ManagedTabs.Tabs Id { get; }
			public DataTab DataTab { get; }

			public Tab(ManagedTabs.Tabs id, DataTab dataTab)
			{
				Id = id;
				DataTab = dataTab;
			}

			/// <summary>
			/// Shows the text in the popup the apps tab uses for manifests, over the given view or,
			/// without one, over this tab's page. That popup always fills the window, so
			/// forceFullsize asks for nothing more.
			/// </summary>
			public void showPopup(Java.Lang.String headline, Java.Lang.String text, View view, bool forceFullsize)
			{
				PopupTextDialog.ShowTextPopup(view ?? DataTab.GetView(false), headline?.ToString(), text?.ToString());
			}
		}
	}
}
