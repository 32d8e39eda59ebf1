/*
 * Requests Android runtime permissions and decides whether to show a denied dialog when the result
 * arrives. The four-argument AskForPermission records in the static ShowDeniedMessage whether the
 * request went straight to the system without a rationale. OnRequestPermissionResult, called from
 * the activity's permission result callback, reads that flag, so the two calls share state and
 * must pair up in that order.
 */
using System;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Support.V4.App;
using Android.Support.V4.Content;
using IxbeBex.Dialogs;
using Manifest = Android.Manifest;

namespace IxbeBex.Utilities;

internal class PermissionUtilities
{
    public const int REQUEST_CODE_PERMISSION_READ_PHONE_STATE = 1000;
    public const int REQUEST_CODE_PERMISSION_CAMERA = 1001;
        
    /// <summary>
    /// Reset at the start of every four-argument ask, and set to true only when no rationale dialog
    /// was shown for that ask.
    /// </summary>
    private static bool ShowDeniedMessage;

    public static void AskForPermission(Activity activity, int requestCode, String permission, String permissionRationaleMessage)
    {
        ShowDeniedMessage = false;

        // Nothing happens when the activity is null, the permission name is empty, or the
        // permission is already granted.
        if (activity != null && !string.IsNullOrEmpty(permission) && !HasPermission(activity, permission))
        {
            if (!string.IsNullOrEmpty(permissionRationaleMessage) && ActivityCompat.ShouldShowRequestPermissionRationale(activity, permission))
            {
                // After the rationale, the request goes through the three-argument overload, which
                // leaves ShowDeniedMessage false, so a denial that follows a rationale shows no
                // denied dialog.
                PermissionRationaleDialog.ShowPermissionRationaleDialog(activity, permissionRationaleMessage, () => { AskForPermission(activity, requestCode, permission); });
            }
            else
            {
                ShowDeniedMessage = true;
                AskForPermission(activity, requestCode, permission);
            }
        }
    }

    public static void AskForPermission(Activity activity, int requestCode, String permission)
    {
        if (activity != null && !string.IsNullOrEmpty(permission))
        {
            ActivityCompat.RequestPermissions(activity, new String[] { permission }, requestCode);
        }
    }

    public static bool HasPermission(Context context, String permission)
    {
        return context != null && !string.IsNullOrEmpty(permission) && ContextCompat.CheckSelfPermission(context, permission) == Permission.Granted;
    }

    public static void OnRequestPermissionResult(Context context, int requestCode, string[] permissions, Permission[] grantResult)
    {
        // Only the first result is checked; an empty result array counts as not granted.
        var permissionGranted = grantResult.Length >= 1 && grantResult[0] == Permission.Granted;
        var showPermissionDeniedDialog = false;

        // Only the phone-state request code can lead to the denied dialog; any other code,
        // including REQUEST_CODE_PERMISSION_CAMERA, leaves the flag false.
        if (requestCode == REQUEST_CODE_PERMISSION_READ_PHONE_STATE)
        {
            showPermissionDeniedDialog = !permissionGranted;
        }

        if (ShowDeniedMessage && showPermissionDeniedDialog)
        {
            PermissionDeniedDialog.ShowPermissionDeniedDialog(context);
        }
    }
}
