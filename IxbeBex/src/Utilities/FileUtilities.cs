/*
 * Builds the full path of a named file inside a "pdfs" folder under the app's private files
 * directory, creating that folder first when needed.
 */
using System;
using Android.Content;
using Java.IO;

namespace IxbeBex.Utilities;

public class FileUtilities
{
    /// <summary>
    /// Errors in either step are swallowed, and if building the path fails the result stays the
    /// empty string it starts as. Each Java File wrapper is disposed once its path has been read.
    /// </summary>
    public static string DataFilePath(Context context, string filename)
    {
        string filePath = "";
        File? filesDir = null;

        try
        {
            filesDir = new File(context.FilesDir, "pdfs");
            filesDir.Mkdirs();
        }
        catch (Exception)
        {
            // ignored
        }

        try
        {
            File dataFile = new File(filesDir, filename);

            filePath = dataFile.Path;

            dataFile.Dispose();
        }
        catch (Exception)
        {
            // ignored
        }

        filesDir?.Dispose();

        return filePath;
    }
}
