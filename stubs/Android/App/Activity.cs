// Stand-in for Mono.Android's Android.App.Activity, Fragment and AlertDialog: the lifecycle, the
// content view, menus and permission requests are driven by the host.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;

namespace Android.App
{
    public class Activity : ContextWrapper
    {
        public Activity() { FragmentManager = new FragmentManager(this); }
        public Activity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { FragmentManager = new FragmentManager(this); }

        public Intent Intent { get; set; } = new Intent(Intent.ActionMain);
        public bool IsFinishing { get; private set; }
        public Application Application => Android.App.Application.Context as Application;
        public View ContentView { get; private set; }
        public Android.Widget.Toolbar ActionBarToolbar { get; private set; }
        public FragmentManager FragmentManager { get; }
        public MenuInflater MenuInflater => new MenuInflater(this);
        public Menu OptionsMenu { get; private set; }

        /// <summary>Permissions asked for and not yet answered by the user (the host answers them).</summary>
        public List<(string[] Permissions, int RequestCode)> PendingPermissionRequests { get; } = new List<(string[], int)>();

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        /// <summary>
        /// This only sets IsFinishing; on Android, Finish also goes on to pause, stop and destroy
        /// the activity.
        /// </summary>
        public virtual void Finish() { IsFinishing = true; }
        public virtual void OnBackPressed() { Finish(); }
        public virtual bool OnCreateOptionsMenu(IMenu menu) => true;
        public virtual bool OnOptionsItemSelected(IMenuItem item) => false;
        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, [GeneratedEnum] Permission[] grantResults) { }

        public void SetContentView(int layoutResId) { ContentView = LayoutInflater.From(this).Inflate(layoutResId, null); }
        public void SetContentView(View view) { ContentView = view; }
        public T FindViewById<T>(int id) where T : View => ContentView?.FindViewById<T>(id);
        public void SetActionBar(Android.Widget.Toolbar toolbar) { ActionBarToolbar = toolbar; }

        public void RequestPermissions(string[] permissions, int requestCode) => PendingPermissionRequests.Add((permissions, requestCode));
        public Permission CheckSelfPermission(string permission) => HostDevice.IsGranted(permission) ? Permission.Granted : Permission.Denied;
        public bool ShouldShowRequestPermissionRationale(string permission) => HostDevice.Get<string[]>("deniedPermissions", new string[0]).Contains(permission);

        /// <summary>The host's part of a lifecycle step: calls the protected callbacks and tells the application's listeners.</summary>
        public static class Lifecycle
        {
            private static IEnumerable<Application.IActivityLifecycleCallbacks> Callbacks(Activity a) => (Android.App.Application.Context as Application)?.LifecycleCallbacks ?? Enumerable.Empty<Application.IActivityLifecycleCallbacks>();

            public static void Create(Activity a, Bundle state)
            {
                a.OnCreate(state);
                foreach (var c in Callbacks(a)) c.OnActivityCreated(a, state);
                a.OptionsMenu = new Menu();
                a.OnCreateOptionsMenu(a.OptionsMenu);
            }

            public static void Start(Activity a)
            {
                a.OnStart();
                foreach (var c in Callbacks(a)) c.OnActivityStarted(a);
                a.FragmentManager.Dispatch(f => f.OnStart());
            }

            public static void Resume(Activity a)
            {
                a.OnResume();
                foreach (var c in Callbacks(a)) c.OnActivityResumed(a);
                a.FragmentManager.Dispatch(f => f.OnResume());
            }

            public static void Pause(Activity a)
            {
                a.FragmentManager.Dispatch(f => f.OnPause());
                a.OnPause();
                foreach (var c in Callbacks(a)) c.OnActivityPaused(a);
            }
        }
    }

    public class Fragment : Java.Lang.Object
    {
        public bool RetainInstance { get; set; }
        public Activity Activity { get; internal set; }
        public string Tag { get; internal set; }
        public virtual void OnCreate(Bundle savedInstanceState) { }
        public virtual void OnStart() { }
        public virtual void OnResume() { }
        public virtual void OnPause() { }
    }

    public class FragmentManager : Java.Lang.Object
    {
        private readonly Activity activity;
        private readonly List<Fragment> fragments = new List<Fragment>();
        internal FragmentManager(Activity activity) { this.activity = activity; }

        public Fragment FindFragmentByTag(string tag) => fragments.FirstOrDefault(f => f.Tag == tag);
        public FragmentTransaction BeginTransaction() => new FragmentTransaction(this);
        /// <summary>Commit already adds the fragments at once in the stand-in, so nothing is pending.</summary>
        public bool ExecutePendingTransactions() => false;

        /// <summary>An added fragment is created, then follows the activity's state.</summary>
        internal void Attach(Fragment fragment, string tag)
        {
            fragment.Tag = tag;
            fragment.Activity = activity;
            fragments.Add(fragment);
            fragment.OnCreate(null);
        }

        internal void Dispatch(Action<Fragment> step) => fragments.ToList().ForEach(step);
    }

    public class FragmentTransaction : Java.Lang.Object
    {
        private readonly FragmentManager manager;
        private readonly List<(Fragment, string)> added = new List<(Fragment, string)>();
        internal FragmentTransaction(FragmentManager manager) { this.manager = manager; }
        public FragmentTransaction Add(Fragment fragment, string tag) { added.Add((fragment, tag)); return this; }
        /// <summary>
        /// Fragments are attached at once here and 0 is returned; Android schedules the commit and
        /// returns a negative number when nothing was added to the back stack.
        /// </summary>
        public int Commit()
        {
            foreach (var (fragment, tag) in added) manager.Attach(fragment, tag);
            return 0;
        }
    }

    /// <summary>A dialog: the host lists the shown ones with their texts and presses their buttons.</summary>
    public class AlertDialog : Java.Lang.Object, IDialogInterface
    {
        public static List<AlertDialog> Showing { get; } = new List<AlertDialog>();

        public string Title { get; private set; }
        public string Message { get; private set; }
        public Dictionary<string, (string Text, EventHandler<DialogClickEventArgs> Handler)> Buttons { get; } = new Dictionary<string, (string, EventHandler<DialogClickEventArgs>)>();
        public bool IsShowing => Showing.Contains(this);

        public void Show() { if (!IsShowing) Showing.Add(this); }
        public void Dismiss() => Showing.Remove(this);
        public void Cancel() => Dismiss();

        /// <summary>Presses the button with that text: its handler runs and the dialog closes.</summary>
        public bool Press(string text)
        {
            var button = Buttons.Values.FirstOrDefault(b => string.Equals(b.Text, text, StringComparison.OrdinalIgnoreCase));
            if (button.Text == null)
            {
                return false;
            }
            Dismiss();
            // Which is 0 for every button here; Android passes -1 for the positive button and -2
            // for the negative one.
            button.Handler?.Invoke(this, new DialogClickEventArgs(0));
            return true;
        }

        public class Builder : Java.Lang.Object
        {
            private readonly Context context;
            private readonly AlertDialog dialog = new AlertDialog();
            public Builder(Context context) { this.context = context; }
            public Builder SetTitle(string title) { dialog.Title = title; return this; }
            public Builder SetTitle(int resId) => SetTitle(context.GetString(resId));
            public Builder SetMessage(string message) { dialog.Message = message; return this; }
            public Builder SetMessage(int resId) => SetMessage(context.GetString(resId));
            /// <summary>
            /// The flag is ignored here; on Android, false stops the back key from cancelling the
            /// dialog.
            /// </summary>
            public Builder SetCancelable(bool cancelable) => this;
            public Builder SetPositiveButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons["positive"] = (text, handler); return this; }
            public Builder SetPositiveButton(int resId, EventHandler<DialogClickEventArgs> handler) => SetPositiveButton(context.GetString(resId), handler);
            public Builder SetNegativeButton(string text, EventHandler<DialogClickEventArgs> handler) { dialog.Buttons["negative"] = (text, handler); return this; }
            public Builder SetNegativeButton(int resId, EventHandler<DialogClickEventArgs> handler) => SetNegativeButton(context.GetString(resId), handler);
            public AlertDialog Create() => dialog;
            public AlertDialog Show() { dialog.Show(); return dialog; }
        }
    }
}

namespace Android.Content
{
    public interface IDialogInterface : IJavaObject
    {
        void Dismiss();
        void Cancel();
    }

    public class DialogClickEventArgs : EventArgs
    {
        public int Which { get; }
        public DialogClickEventArgs(int which) { Which = which; }
    }
}
