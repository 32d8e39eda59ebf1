using Android.Content.Res;
using Android.Views;
using AndroidX.AppCompat.App;

namespace AndroidUtilities
{
    /// <summary>
    /// An AppCompat activity that also answers to the Java-style names (findViewById,
    /// setSupportActionBar, getResources), each forwarding to its .NET member.
    /// </summary>
    public class AppCompatActivityV7 : AppCompatActivity
    {
        public T findViewById<T>(int id) where T : View
        {
            return FindViewById<T>(id);
        }

        public void setSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar)
        {
            SetSupportActionBar(toolbar);
        }

        public Resources getResources()
        {
            return Resources;
        }

        /// <summary>
        /// This activity has no toolbar of its own; an activity that shows one sets it up in its
        /// own createToolbar.
        /// </summary>
        protected void createToolbar()
        {
        }
    }
}
