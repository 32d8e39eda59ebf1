using Android.Graphics.Drawables;
using Android.Views;
using IxbeBex.Export.Entites;

namespace IxbeBex.Tabs.Interfaces
{
    /// <summary>
    /// What the tab catalog, the tab adapter and the export see of a tab.
    /// </summary>
    public interface IDataTab
    {
        string Caption { get; set; }
        string CheckboxCaption { get; set; }
        Drawable Icon { get; set; }
        bool IsActive { get; set; }
        bool HasInitialDataLoaded { get; set; }

        /// <summary>
        /// Builds and fills the view on the first call and hands back the same view afterwards.
        /// </summary>
        ViewGroup GetView(bool forceUpdate);

        void Update(bool force);
        void Refresh();
        void ScrollToTop();

        /// <summary>
        /// The tab's content as an export page, read from what the tab shows.
        /// </summary>
        Page Export();
    }
}
