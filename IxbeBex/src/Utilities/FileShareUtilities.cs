using Android.App;
using Android.Content;
using Android.Support.V4.Content;

namespace IxbeBex.Utilities;

/// <summary>
/// Hands a file of the app to another app through a send intent and Android's chooser.
/// </summary>
public static class FileShareUtilities
{
    /// <summary>
    /// The file must lie under a path that xml/file_paths declares (the exported PDFs lie in
    /// files/pdfs); the receiving app reads it through a content URI of the app's FileProvider.
    /// </summary>
    public static void ShareFile(Context context, string path, string title, string mime, string subject)
    {
        if (context == null || string.IsNullOrEmpty(path)) return;

        var uri = FileProvider.GetUriForFile(context, context.GetString(Resource.String.fileprovider_authority), new Java.IO.File(path));

        var intent = new Intent(Intent.ActionSend);
        intent.SetType(mime);
        intent.PutExtra(Intent.ExtraStream, uri);
        intent.PutExtra(Intent.ExtraSubject, subject);
        // Without this grant the receiving app cannot open the content URI.
        intent.AddFlags(ActivityFlags.GrantReadUriPermission);

        var chooser = Intent.CreateChooser(intent, title);
        // Outside an activity Android starts activities only in a new task.
        if (!(context is Activity))
        {
            chooser.AddFlags(ActivityFlags.NewTask);
        }
        context.StartActivity(chooser);
    }
}
