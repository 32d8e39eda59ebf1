/*
 * Base class for a tab that builds its Android view lazily and then fills it with data.
 * CreateContainer is the only place TabView, DataView and ScrollView are assigned, because their
 * setters are private, so a subclass's CreateView has to call it. GetView runs CreateView and then
 * Update on the first call that finds TabView null. Export uses the same path so the data is
 * loaded before a page is produced.
 */
using System;
using Android.Content;
using Android.Graphics.Drawables;
using Android.Views;
using Android.Widget;
using IxbeBex.Export.Entites;
using IxbeBex.Tabs.Interfaces;

namespace IxbeBex.Tabs
{
    public abstract class DataTab : IDataTab
    {
        protected Context Context { get; private set; }
        protected ViewGroup TabView { get; private set; }
        protected ViewGroup DataView { get; private set; }
        protected ScrollView ScrollView { get; private set; }

        public string Caption { get; set; }
        public string CheckboxCaption { get; set; }
        public Drawable Icon { get; set; }
        public bool IsActive { get; set; }

        protected abstract void CreateView(bool blockThread);

        public abstract void Update(bool force);

        public bool HasInitialDataLoaded { get; set; }

        public DataTab(Context context)
        {
            this.Context = context;
        }

        /// <summary>
        /// TabView doubles as the "already built" flag. The flag is passed to CreateView as
        /// blockThread and to Update as force. Later calls return the cached view without updating
        /// it. If CreateView never calls CreateContainer, TabView stays null, null is returned, and
        /// creation repeats on every call.
        /// </summary>
        public ViewGroup GetView(bool forceUpdate)
        {
            if (this.TabView == null)
            {
                this.CreateView(forceUpdate);
                this.Update(forceUpdate);
            }

            return this.TabView;
        }

        /// <summary>
        /// The outer vertical layout holds the header view or views and then a ScrollView. The
        /// ScrollView wraps one inner vertical layout, exposed as DataView, because a ScrollView
        /// takes only one direct child. The two callbacks reach the header only when
        /// includeSearchBar is true.
        /// </summary>
        protected void CreateContainer(bool includeSearchBar = false, Action<string> onSearchValueChange = null, Action<bool> onCheckboxChanged = null)
        {
            var fullContent = new LinearLayout(this.Context)
            {
                Orientation = Orientation.Vertical,
            };

            if (includeSearchBar)
            {
                var header = Utilities.DataTabHeader.CreateHeaderWithCheckboxAndSearchBar(this.Context, this.Caption, this.CheckboxCaption, onSearchValueChange, onCheckboxChanged);
                header.ForEach(o => fullContent.AddView(o));
            }
            else
            {
                fullContent.AddView(Utilities.DataTabHeader.CreateHeader(this.Context, this.Caption));
            }

            var content = new LinearLayout(this.Context)
            {
                Orientation = Orientation.Vertical,
            };

            this.ScrollView = new ScrollView(this.Context);
            this.ScrollView.AddView(content);

            fullContent.AddView(this.ScrollView);

            this.DataView = content;
            // TabView is assigned last, so GetView treats the tab as built only once the whole
            // tree exists.
            this.TabView = fullContent;
        }

        public void ScrollToTop()
        {
            // Needs ScrollView, which is null until CreateContainer has run.
            ScrollView.FullScroll(FocusSearchDirection.Up);
        }

        public virtual void Refresh() { }

        /// <summary>
        /// Forces fresh data before export. A tab that was never built is built and updated through
        /// GetView(true); a built one gets Update(true). The base returns null, so an override can
        /// call this for the refresh and then return its own Page.
        /// </summary>
        public virtual Page Export()
        {
            if (this.TabView == null)
            {
                GetView(true);
            }
            else
            {
                Update(true);
            }

            return null;
        }

        /// <summary>
        /// Holds only an expanded or collapsed flag, which nothing in this class reads.
        /// </summary>
        public class ExpandableSection
        {
            public bool Expanded { get; set; }
        }
    }
}
