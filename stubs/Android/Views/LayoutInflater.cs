// Stand-in for Mono.Android's LayoutInflater: builds the view tree of a layout/*.xml resource from
// the element names and the android:id, text, orientation and visibility attributes.
using System;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Widget;

namespace Android.Views
{
    public class LayoutInflater : Java.Lang.Object
    {
        private static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";
        private readonly Context context;
        private LayoutInflater(Context context) { this.context = context; }

        public static LayoutInflater From(Context context) => new LayoutInflater(context);

        public View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);

        /// <summary>
        /// Layout attributes such as layout_width are never read, so inflated views get no
        /// LayoutParameters even when root is given, whereas Android builds them from root; here
        /// root is only used for attaching.
        /// </summary>
        public View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            var view = Build(context.Resources.GetXml(resource).Root);
            if (root != null && attachToRoot)
            {
                root.AddView(view);
                return root;
            }
            return view;
        }

        /// <summary>"@+id/name" or "@id/name" to the designer's id; 0 where none.</summary>
        internal static int IdOf(Context context, string value)
        {
            if (string.IsNullOrEmpty(value)) return 0;
            return context.Resources.IdOf("id", value.Substring(value.IndexOf('/') + 1));
        }

        /// <summary>"@string/name" to its text; plain text stays as it is.</summary>
        internal static string TextOf(Context context, string value)
        {
            if (value != null && value.StartsWith("@string/"))
            {
                return context.Resources.GetString(context.Resources.IdOf("string", value.Substring(8)));
            }
            return value;
        }

        private View Create(string name)
        {
            switch (name.Split('.').Last())
            {
                case "LinearLayout": return new LinearLayout(context);
                case "FrameLayout": return new FrameLayout(context);
                case "ScrollView": return new ScrollView(context);
                case "TableLayout": return new TableLayout(context);
                case "TableRow": return new TableRow(context);
                case "TextView": return new TextView(context);
                case "EditText": return new EditText(context);
                case "Button": return new Button(context);
                case "CheckBox": return new CheckBox(context);
                case "ImageView": return new ImageView(context);
                case "ImageButton": return new ImageButton(context);
                case "Toolbar": return new Toolbar(context);
                case "MaterialToolbar": return new Google.Android.Material.AppBar.MaterialToolbar(context);
                case "ViewPager": return new Android.Support.V4.View.ViewPager(context);
                default: throw new InvalidOperationException("The stand-in cannot inflate <" + name + ">");
            }
        }

        private View Build(XElement element)
        {
            var view = Create(element.Name.LocalName);
            var id = IdOf(context, (string)element.Attribute(AndroidNs + "id"));
            if (id != 0) view.Id = id;
            switch ((string)element.Attribute(AndroidNs + "visibility"))
            {
                case "gone": view.Visibility = ViewStates.Gone; break;
                case "invisible": view.Visibility = ViewStates.Invisible; break;
            }
            if (view is TextView textView && element.Attribute(AndroidNs + "text") != null)
            {
                textView.Text = TextOf(context, (string)element.Attribute(AndroidNs + "text"));
            }
            if (view is LinearLayout linear && (string)element.Attribute(AndroidNs + "orientation") == "vertical")
            {
                linear.Orientation = Orientation.Vertical;
            }
            if (view is ViewGroup group)
            {
                foreach (var child in element.Elements())
                {
                    group.AddView(Build(child));
                }
            }
            return view;
        }
    }
}
