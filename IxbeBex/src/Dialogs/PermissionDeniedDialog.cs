using Android.App;
using Android.Content;

namespace IxbeBex.Dialogs
{
	/// <summary>
	/// Tells the user that a permission was denied; the button only closes it.
	/// </summary>
	public static class PermissionDeniedDialog
	{
		public static void ShowPermissionDeniedDialog(Context context)
		{
			if (context == null) return;

			new AlertDialog.Builder(context)
				.SetTitle(Resource.String.permissiondenied_title)
				.SetMessage(Resource.String.permissiondenied_message)
				.SetPositiveButton("OK", (sender, e) => { })
				.Show();
		}
	}
}
