/*
 * Tracks the activity currently in the foreground through application lifecycle callbacks:
 * resuming sets CurrentActivity, and pausing that same activity clears it. The other callbacks do
 * nothing, and the handler receives events only once it is registered with the application.
 */
using System;
using Android.App;
using Android.OS;

namespace AndroidUtilities.OS
{
    public class ActivityLifecycleHandler : Java.Lang.Object, Application.IActivityLifecycleCallbacks
    {
        /// <summary>
        /// Null before the first resume and whenever the tracked activity has paused.
        /// </summary>
        public Activity CurrentActivity { get; private set; }

        public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
        {
        }

        public void OnActivityDestroyed(Activity activity)
        {
        }

        public void OnActivityPaused(Activity activity)
        {
            // Only the tracked activity can clear the property, so a pause from an older activity
            // that arrives after a newer one resumed leaves the newer one in place.
            if (activity == CurrentActivity)
            {
                CurrentActivity = null;
            }
        }

        public void OnActivityResumed(Activity activity)
        {
            CurrentActivity = activity;
        }

        public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
        {
        }

        public void OnActivityStarted(Activity activity)
        {
        }

        public void OnActivityStopped(Activity activity)
        {
        }
    }
}
