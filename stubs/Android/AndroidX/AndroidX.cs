// Stand-in for AndroidX AppCompat and Material: the compat activity and the toolbars (one class
// line in this stand-in: MaterialToolbar is an AppCompat toolbar is a platform toolbar).
using Android.Content;

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity
    {
        public AndroidX.AppCompat.Widget.Toolbar SupportActionBar { get; private set; }
        public void SetSupportActionBar(AndroidX.AppCompat.Widget.Toolbar toolbar) { SupportActionBar = toolbar; }
    }
}

namespace AndroidX.AppCompat.Widget
{
    public class Toolbar : Android.Widget.Toolbar
    {
        public Toolbar(Context context) : base(context) { }
    }
}

namespace Google.Android.Material.AppBar
{
    public class MaterialToolbar : AndroidX.AppCompat.Widget.Toolbar
    {
        public MaterialToolbar(Context context) : base(context) { }
    }
}
