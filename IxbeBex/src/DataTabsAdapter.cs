/*
 * Pager adapter over the catalog's tab list: the page count is the list length, and each page is
 * the tab's own view, added to and removed from the pager here. IsActive is set true when a page
 * is created and false when it is destroyed. Update and Refresh pass through to every tab, whether
 * or not its page exists.
 */
using Android.Content;
using Android.Runtime;
using Android.Support.V4.View;
using Android.Views;
using Java.Lang;

namespace IxbeBex
{
	public class DataTabsAdapter : PagerAdapter
	{
		private Context context { get; set; }
		public DataTabCatalog DataTabCatalog { get; }

		public DataTabsAdapter(Context context, DataTabCatalog dataTabCatalog)
		{
			this.context = context;
			DataTabCatalog = dataTabCatalog;
		}

		public override int Count => DataTabCatalog.DataTabs.Count;

		public override bool IsViewFromObject(View view, Object obj)
		{
			// The object returned by InstantiateItem is the view itself, so identity is the match.
			return view == obj;
		}

		public override Object InstantiateItem(ViewGroup container, int position)
		{
			var dataTab = DataTabCatalog.DataTabs[position];
			
			ViewGroup dataView = dataTab.GetView(false);

			var viewPager = container.JavaCast<ViewPager>();
			viewPager.AddView(dataView);

			// Marked after the view is in the pager; DestroyItem clears the flag for the same
			// position.
			dataTab.IsActive = true;
			return dataView;
		}

		public override void DestroyItem(ViewGroup container, int position, Object view)
		{
			var viewPager = container.JavaCast<ViewPager>();
			var viewToBeDestroyed = view as View;
			viewPager.RemoveView(viewToBeDestroyed);
			
			DataTabCatalog.DataTabs[position].IsActive = false;
		}

		public void ScrollToTop(int tabIndex)
		{
			DataTabCatalog.DataTabs[tabIndex].ScrollToTop();
		}
		
		public void Update()
		{
			DataTabCatalog.DataTabs.ForEach(dataTab => { dataTab.Update(false); });
		}
		
		public void Refresh()
		{
			// Refresh first runs the same Update that the periodic loop runs, then calls Refresh
			// on each tab.
			Update();
			
			DataTabCatalog.DataTabs.ForEach(dataTab => { dataTab.Refresh(); });
		}
	}
}
