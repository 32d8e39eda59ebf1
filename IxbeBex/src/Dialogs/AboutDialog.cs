using Android.App;
using AndroidUtilities.Utilities;

namespace IxbeBex.Dialogs
{
	/// <summary>
	/// The About box of the options menu: the app's name and version, then the about text.
	/// </summary>
	public static class AboutDialog
	{
		public static void ShowAboutDialog(Activity activity)
		{
			if (activity == null) return;

			// GetAppVersion gives "" when the version cannot be read; the name then stands alone.
			var version = AppUtilities.GetAppVersion(activity);
			var nameAndVersion = activity.GetString(Resource.String.app_name);
			if (!string.IsNullOrEmpty(version))
			{
				nameAndVersion += " " + version;
			}

			new AlertDialog.Builder(activity)
				.SetTitle(Resource.String.about_title)
				.SetMessage(nameAndVersion + "\n\n" + activity.GetString(Resource.String.about_message))
				.SetPositiveButton("OK", (sender, e) => { })
				.Show();
		}
	}
}
