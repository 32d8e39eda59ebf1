using System;
using Android.App;

namespace IxbeBex.Dialogs
{
	/// <summary>
	/// Tells the user why a permission is asked for before Android's own request appears.
	/// </summary>
	public static class PermissionRationaleDialog
	{
		/// <summary>
		/// onContinue runs when the user presses the button, and only then; it is what asks for
		/// the permission.
		/// </summary>
		public static void ShowPermissionRationaleDialog(Activity activity, string message, Action onContinue)
		{
			if (activity == null) return;

			new AlertDialog.Builder(activity)
				.SetTitle(Resource.String.permissionrationale_title)
				.SetMessage(message)
				// Not cancelable: the only way out is the button, so the request always follows.
				.SetCancelable(false)
				.SetPositiveButton("OK", (sender, e) => { onContinue?.Invoke(); })
				.Show();
		}
	}
}
