// Stand-in for the Android support library (Android.Support.V4): the view pager, and the permission
// and file-provider helpers, served by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;

namespace Android.Support.V4.View
{
    public abstract class PagerAdapter : Java.Lang.Object
    {
        public abstract int Count { get; }
        public abstract bool IsViewFromObject(Android.Views.View view, Java.Lang.Object obj);
        public virtual Java.Lang.Object InstantiateItem(ViewGroup container, int position) => throw new NotSupportedException();
        public virtual void DestroyItem(ViewGroup container, int position, Java.Lang.Object obj) => throw new NotSupportedException();
    }

    /// <summary>
    /// Keeps the shown page and one page on each side instantiated, as ViewPager's default
    /// offscreen limit does; pages further away are destroyed.
    /// </summary>
    public class ViewPager : ViewGroup
    {
        private PagerAdapter adapter;
        private int currentItem;
        private readonly Dictionary<int, Java.Lang.Object> pages = new Dictionary<int, Java.Lang.Object>();

        public ViewPager(Context context) : base(context) { }

        public PagerAdapter Adapter
        {
            get => adapter;
            set
            {
                foreach (var p in pages.ToList()) adapter?.DestroyItem(this, p.Key, p.Value);
                pages.Clear();
                adapter = value;
                currentItem = 0;
                Populate();
            }
        }

        public int CurrentItem
        {
            get => currentItem;
            set
            {
                currentItem = adapter == null ? 0 : Math.Max(0, Math.Min(value, adapter.Count - 1));
                Populate();
            }
        }

        /// <summary>The page view on screen.</summary>
        public Android.Views.View CurrentPage => pages.TryGetValue(currentItem, out var page) ? Children.FirstOrDefault(c => adapter.IsViewFromObject(c, page)) : null;

        /// <summary>
        /// The limit of one page on each side is fixed, and no startUpdate, setPrimaryItem or
        /// finishUpdate calls surround the changes, unlike ViewPager's populate.
        /// </summary>
        private void Populate()
        {
            if (adapter == null) return;
            foreach (var p in pages.Where(p => Math.Abs(p.Key - currentItem) > 1).ToList())
            {
                adapter.DestroyItem(this, p.Key, p.Value);
                pages.Remove(p.Key);
            }
            foreach (var position in new[] { currentItem, currentItem - 1, currentItem + 1 })
            {
                if (position >= 0 && position < adapter.Count && !pages.ContainsKey(position))
                {
                    pages[position] = adapter.InstantiateItem(this, position);
                }
            }
        }
    }
}

namespace Android.Support.V4.App
{
    public static class ActivityCompat
    {
        public static bool ShouldShowRequestPermissionRationale(Activity activity, string permission) => activity.ShouldShowRequestPermissionRationale(permission);
        public static void RequestPermissions(Activity activity, string[] permissions, int requestCode) => activity.RequestPermissions(permissions, requestCode);
    }
}

namespace Android.Support.V4.Content
{
    public static class ContextCompat
    {
        public static Permission CheckSelfPermission(Context context, string permission) => HostDevice.IsGranted(permission) ? Permission.Granted : Permission.Denied;
        public static int GetColor(Context context, int id) => context.GetColor(id);
        public static Android.Graphics.Drawables.Drawable GetDrawable(Context context, int id) => context.GetDrawable(id);
    }

    /// <summary>Hands out content URIs for files under the paths the app's xml/file_paths declares.</summary>
    public class FileProvider : Java.Lang.Object
    {
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            var filesDir = context.FilesDir.AbsolutePath.TrimEnd('/') + "/";
            var path = file.AbsolutePath;
            if (!path.StartsWith(filesDir))
            {
                throw new ArgumentException("Failed to find configured root that contains " + path);
            }
            return Android.Net.Uri.Parse("content://" + authority + "/" + path.Substring(filesDir.Length));
        }
    }
}
