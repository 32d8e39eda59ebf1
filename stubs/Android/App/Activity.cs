// Stand-in for Mono.Android's Android.App.Activity: the lifecycle the host drives.
using System;
using Android.Content;
using Android.OS;
using Android.Runtime;

namespace Android.App
{
    public class Activity : ContextWrapper
    {
        public Activity() { }
        public Activity(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer) { }

        public Intent Intent { get; set; } = new Intent(Intent.ActionMain);
        public bool IsFinishing { get; private set; }
        public Application Application => Android.App.Application.Context as Application;

        protected virtual void OnCreate(Bundle savedInstanceState) { }
        protected virtual void OnStart() { }
        protected virtual void OnResume() { }
        protected virtual void OnPause() { }
        protected virtual void OnStop() { }
        protected virtual void OnDestroy() { }
        public virtual void Finish() { IsFinishing = true; }

        public void RunOnUiThread(Action action) => UiQueue.Post(action, 0);
    }
}
