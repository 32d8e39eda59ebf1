// The Android host's part: loads the app assembly, creates its [Application] class, starts an
// activity through its lifecycle, runs the UI queue on a clock, performs user actions and prints
// the screen as text. Used by Program.cs (the start command) and by the tests, in-process.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Runtime;
using Android.Views;
using Android.Widget;

namespace AndroidHost
{
    public class AppHost
    {
        public Activity Activity { get; private set; }
        public Assembly App { get; private set; }
        private readonly HashSet<string> printedFiles = new HashSet<string>();
        private int printedToasts, printedIntents;

        /// <summary>
        /// Starts the app on a device file: activity is a class name such as IxbeBex.MainActivity;
        /// intentText, when given, arrives as a text/plain send intent.
        /// </summary>
        public static AppHost Start(string deviceFile, string filesDir, string activity, string intentText = null)
        {
            var host = new AppHost();
            host.Launch(deviceFile, filesDir, activity, intentText);
            return host;
        }

        private void Launch(string deviceFile, string filesDir, string activityName, string intentText)
        {
            UiQueue.Reset();
            UiQueue.BecomeUiThread();
            ContextWrapper.ResetServices();
            HostLog.Clear();
            AlertDialog.Showing.Clear();
            PopupWindow.Showing.Clear();
            HostDevice.Load(deviceFile);
            HostDevice.FilesDir = Path.GetFullPath(filesDir);

            // Each start is a fresh process for the app, as on Android: its assemblies (and so their
            // static state) are loaded anew; the host's stand-ins are shared.
            var appDir = Path.GetDirectoryName(typeof(AppHost).Assembly.Location);
            App = new AppLoadContext(appDir).LoadFromAssemblyPath(Path.Combine(appDir, "IxbeBex.dll"));
            Android.Content.Res.Resources.Instance.Load(Path.Combine(appDir, "Resources"), App.GetType("IxbeBex.Resource"));
            HostDevice.LoadAppManifest(Path.Combine(appDir, "AndroidManifest.xml"));

            var applicationType = App.GetTypes().Single(t => t.GetCustomAttribute<ApplicationAttribute>() != null);
            var application = (Application)Activator.CreateInstance(applicationType, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public, null,
                new object[] { IntPtr.Zero, JniHandleOwnership.DoNotTransfer }, null);
            application.OnCreate();

            var activityType = App.GetTypes().FirstOrDefault(t => t.FullName == activityName || t.Name == activityName)
                ?? throw new ArgumentException("No activity " + activityName + " in the app");
            Activity = (Activity)Activator.CreateInstance(activityType);
            if (intentText != null)
            {
                Activity.Intent = new Intent(Intent.ActionSend).SetType("text/plain").PutExtra(Intent.ExtraText, intentText);
            }
            Activity.Lifecycle.Create(Activity, null);
            Activity.Lifecycle.Start(Activity);
            Activity.Lifecycle.Resume(Activity);
            UiQueue.Advance(0);
        }

        private class AppLoadContext : System.Runtime.Loader.AssemblyLoadContext
        {
            private static readonly string[] AppAssemblies = { "IxbeBex", "SystemInformation", "AndroidUtilities", "NorvoNex" };
            private readonly string directory;
            public AppLoadContext(string directory) { this.directory = directory; }

            protected override Assembly Load(AssemblyName name) =>
                AppAssemblies.Contains(name.Name) ? LoadFromAssemblyPath(Path.Combine(directory, name.Name + ".dll")) : null;
        }

        /// <summary>
        /// One user action: wait:MS, menu:ID, toolbar:ID, tap:ID-or-text, type:TEXT or
        /// type:ID=TEXT, press:BUTTON (a dialog's), grant, deny, back, pause, resume.
        /// </summary>
        public void Do(string action)
        {
            var colon = action.IndexOf(':');
            var verb = colon < 0 ? action : action.Substring(0, colon);
            var arg = colon < 0 ? null : action.Substring(colon + 1);
            switch (verb)
            {
                case "wait":
                    UiQueue.Advance(long.Parse(arg));
                    return;
                case "menu":
                    var item = Activity.OptionsMenu.FindItem(Id(arg)) ?? throw new ArgumentException("No options-menu item " + arg);
                    Activity.OnOptionsItemSelected(item);
                    break;
                case "toolbar":
                    var id = Id(arg);
                    var toolbar = Shown(Activity.ContentView).OfType<Toolbar>().FirstOrDefault(t => t.Menu.FindItem(id) != null) ?? throw new ArgumentException("No toolbar item " + arg);
                    toolbar.PerformMenuItemClick(id);
                    break;
                case "tap":
                    var view = Find(arg) ?? throw new ArgumentException("Nothing to tap: " + arg);
                    while (view != null && !view.HasClickListener && !(view is CompoundButton)) view = view.Parent;
                    if (view == null) throw new ArgumentException("Nothing clickable at " + arg);
                    view.PerformClick();
                    break;
                case "type":
                    var eq = arg.IndexOf('=');
                    // The whole text is set at once and raises a single change, whereas typing on
                    // a device changes the field one character at a time and notifies text
                    // watchers for each character.
                    var field = eq < 0 ? AllShown().OfType<EditText>().FirstOrDefault() : Find(arg.Substring(0, eq)) as EditText;
                    (field ?? throw new ArgumentException("No text field for " + arg)).Text = eq < 0 ? arg : arg.Substring(eq + 1);
                    break;
                case "press":
                    var dialog = AlertDialog.Showing.LastOrDefault() ?? throw new ArgumentException("No dialog open");
                    if (!dialog.Press(arg)) throw new ArgumentException("The dialog has no button " + arg);
                    break;
                case "grant":
                case "deny":
                    AnswerPermissions(verb == "grant");
                    break;
                case "back":
                    Activity.OnBackPressed();
                    break;
                case "pause":
                    Activity.Lifecycle.Pause(Activity);
                    break;
                case "resume":
                    Activity.Lifecycle.Resume(Activity);
                    break;
                default:
                    throw new ArgumentException("Unknown action " + action);
            }
            UiQueue.Advance(0);
        }

        private void AnswerPermissions(bool grant)
        {
            if (Activity.PendingPermissionRequests.Count == 0) throw new ArgumentException("No permission request is open");
            var (permissions, requestCode) = Activity.PendingPermissionRequests[0];
            Activity.PendingPermissionRequests.RemoveAt(0);
            // Every permission in the request gets the same answer, whereas Android's permission
            // dialog asks about each permission group separately and lets the user grant some and
            // deny others.
            foreach (var p in permissions)
            {
                if (grant) HostDevice.Grant(p); else HostDevice.Deny(p);
            }
            Activity.OnRequestPermissionsResult(requestCode, permissions, permissions.Select(_ => grant ? Permission.Granted : Permission.Denied).ToArray());
        }

        private int Id(string name)
        {
            var id = Android.Content.Res.Resources.Instance.IdOf("id", name);
            return id != 0 ? id : throw new ArgumentException("No id " + name);
        }

        /// <summary>The shown views of the screen, the open dialogs and popups, top first.</summary>
        private IEnumerable<View> AllShown() =>
            PopupWindow.Showing.AsEnumerable().Reverse().SelectMany(p => Shown(p.ContentView))
            .Concat(Shown(Activity.ContentView));

        /// <summary>A shown view by id name, else by its text or the first line of it, else an image by its drawable's name.</summary>
        public View Find(string idOrText)
        {
            var id = Android.Content.Res.Resources.Instance.IdOf("id", idOrText);
            return AllShown().FirstOrDefault(v => id != 0 && v.Id == id) ?? AllShown().FirstOrDefault(v => v is TextView t && (t.Text == idOrText || t.Text.Split('\n')[0] == idOrText))
                ?? AllShown().FirstOrDefault(v => v is ImageView i && i.Drawable?.ResourceName?.EndsWith("/" + idOrText) == true);
        }

        private static IEnumerable<View> Shown(View view)
        {
            if (view == null || view.Visibility != ViewStates.Visible) yield break;
            yield return view;
            foreach (var child in Children(view))
            {
                foreach (var v in Shown(child)) yield return v;
            }
        }

        /// <summary>A pager shows its current page only.</summary>
        private static IEnumerable<View> Children(View view)
        {
            if (view is Android.Support.V4.View.ViewPager pager)
            {
                return pager.CurrentPage == null ? Enumerable.Empty<View>() : new[] { pager.CurrentPage };
            }
            return (view as ViewGroup)?.Children ?? (IEnumerable<View>)new View[0];
        }

        public string Screen()
        {
            var sb = new StringBuilder();
            sb.AppendLine("== " + Activity.GetType().FullName + " ==");
            if (Activity.ActionBarToolbar != null) sb.AppendLine("action bar: " + Activity.ActionBarToolbar.Title);
            if ((Activity as AndroidX.AppCompat.App.AppCompatActivity)?.SupportActionBar != null) sb.AppendLine("support action bar: #" + Android.Content.Res.Resources.Instance.GetResourceEntryName(((AndroidX.AppCompat.App.AppCompatActivity)Activity).SupportActionBar.Id));
            Print(sb, Activity.ContentView, 0);
            foreach (var dialog in AlertDialog.Showing)
            {
                sb.AppendLine("== dialog: " + dialog.Title + " ==");
                if (dialog.Message != null) sb.AppendLine(dialog.Message);
                sb.AppendLine("buttons: " + string.Join(" | ", dialog.Buttons.Values.Select(b => "[" + b.Text + "]")));
            }
            foreach (var popup in PopupWindow.Showing)
            {
                sb.AppendLine("== popup ==");
                Print(sb, popup.ContentView, 1);
            }
            foreach (var request in Activity.PendingPermissionRequests)
            {
                sb.AppendLine("== permission request: " + string.Join(", ", request.Permissions) + " ==");
            }
            lock (HostLog.Toasts)
            {
                foreach (var toast in HostLog.Toasts.Skip(printedToasts)) sb.AppendLine("toast: " + toast);
                printedToasts = HostLog.Toasts.Count;
            }
            foreach (var intent in HostLog.StartedIntents.Skip(printedIntents)) sb.AppendLine("intent: " + intent);
            printedIntents = HostLog.StartedIntents.Count;
            var clip = (Activity.GetSystemService(Context.ClipboardService) as ClipboardManager)?.PrimaryClip;
            if (clip != null) sb.AppendLine("clipboard: " + clip);
            if (Directory.Exists(HostDevice.FilesDir))
            {
                foreach (var file in Directory.GetFiles(HostDevice.FilesDir, "*", SearchOption.AllDirectories).Where(printedFiles.Add))
                {
                    sb.AppendLine("file written: " + file + " (" + new FileInfo(file).Length + " bytes)");
                }
            }
            return sb.ToString();
        }

        /// <summary>One line a view; a group of plain texts prints as one line, its texts joined by " | ".</summary>
        private static void Print(StringBuilder sb, View view, int depth)
        {
            if (view == null || view.Visibility != ViewStates.Visible) return;
            var children = Children(view).Where(c => c.Visibility == ViewStates.Visible).ToList();
            var indent = new string(' ', depth * 2);
            if (view is ViewGroup && !(view is Toolbar) && children.Count > 0 && children.All(c => c is TextView || (c is ImageView && !(c is ImageButton))) && children.Any(c => c is TextView))
            {
                sb.AppendLine(indent + string.Join(" | ", children.OfType<TextView>().Select(Describe)));
                return;
            }
            var line = Describe(view);
            if (line != null) sb.AppendLine(indent + line);
            foreach (var child in children) Print(sb, child, line != null ? depth + 1 : depth);
        }

        private static string Describe(View view)
        {
            var name = view.Id > 0 ? "#" + Android.Content.Res.Resources.Instance.GetResourceEntryName(view.Id) : "";
            switch (view)
            {
                case CompoundButton box: return "[" + (box.Checked ? "x" : " ") + "] " + box.Text + name;
                case EditText edit: return "<edit" + name + ": " + edit.Text + (edit.Hint != null ? " (" + edit.Hint + ")" : "") + ">";
                case Button button: return "<button" + name + ": " + button.Text + ">";
                case TextView text: return text.Text + (name != "" ? " " + name : "");
                case Toolbar toolbar: return "toolbar" + name + ": " + toolbar.Title + (toolbar.Menu.Size() > 0 ? " [" + string.Join(", ", toolbar.Menu.Items.Select(i => i.TitleFormatted)) + "]" : "");
                case ImageButton imageButton: return "<image button" + name + (imageButton.Drawable != null ? ": " + imageButton.Drawable : "") + ">";
                default: return name != "" ? view.GetType().Name + name : null;
            }
        }
    }
}
