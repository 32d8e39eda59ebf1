/*
 * Registers ActivityLifecycleHandler in the constructor, before OnCreate runs, so it receives
 * callbacks for every activity the application starts.
 */
using System;
using Android.App;
using Android.Runtime;
using AndroidUtilities.OS;

namespace IxbeBex
{
	[global::Android.App.Application]
	public class MainApplication : Application
	{
		public ActivityLifecycleHandler ActivityLifecycleHandler { get; } = new ActivityLifecycleHandler();

		protected MainApplication(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
			RegisterActivityLifecycleCallbacks(ActivityLifecycleHandler);
		}

		public override void OnCreate()
		{
			base.OnCreate();
		}
	}
}
