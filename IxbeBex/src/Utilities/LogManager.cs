/*
 * Writes messages to the Android log under one fixed tag, mapping each LogType onto the matching
 * Android.Util.Log call.
 */
using System;
using System.Threading;
using Android.Util;

namespace IxbeBex.Utilities;

public static class LogManager
{
    public enum LogType
    {
        Info,
        Warning,
        Error,
        Debug,
        Wtf,
        Verbose
    }

    private const String LOG_TAG = "SPY";

    public static void Error(String message)
    {
        Log(message, LogType.Error);
    }

    /// <summary>
    /// Appends the managed thread id and the Java thread id before logging. For example, "Saved"
    /// logged on managed thread 1, whose Java thread id is 2, becomes "Saved (1 2)".
    /// </summary>
    public static void Log(String message, LogType logType = LogType.Info)
    {
        message = String.Format("{0} ({1} {2})",
            message,
            Thread.CurrentThread.ManagedThreadId,
            Java.Lang.Thread.CurrentThread().Id);

        switch (logType)
        {
            case LogType.Info:
                // The full Android.Util.Log name is needed because inside this class the bare name
                // Log refers to its own Log methods.
                Android.Util.Log.Info(LOG_TAG, message);
                break;
            case LogType.Warning:
                Android.Util.Log.Warn(LOG_TAG, message);
                break;
            case LogType.Error:
                Android.Util.Log.Error(LOG_TAG, message);
                break;
            case LogType.Debug:
                Android.Util.Log.Debug(LOG_TAG, message);
                break;
            case LogType.Wtf:
                Android.Util.Log.Wtf(LOG_TAG, message);
                break;
            case LogType.Verbose:
                Android.Util.Log.Verbose(LOG_TAG, message);
                break;
        }
    }

    /// <summary>
    /// Lets a caller keep a per-call flag; when the flag is false the message is neither formatted
    /// nor written.
    /// </summary>
    public static void Log(Boolean doLog, String message, LogType logType = LogType.Info)
    {
        if (doLog)
        {
            Log(message, logType);
        }
    }
}
