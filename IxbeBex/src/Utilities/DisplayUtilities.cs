/*
 * Converts Android UI mode enums into display names, returning null rather than a label for any
 * value that has no case.
 */
using Android.App;
using Android.Bluetooth;
using Android.Content.PM;
using Android.Content.Res;
using Android.Hardware;
using Android.Media;
using Android.Telephony;

namespace IxbeBex.Utilities;

public static class DisplayUtilities
{
    /// <summary>
    /// Custom is spelled out, while No, Auto and Yes use their enum names unchanged; any other
    /// value returns null.
    /// </summary>
    public static string? UiNightModeToString(UiNightMode uiNightMode)
    {
        switch (uiNightMode)
        {
            case UiNightMode.Custom:
                return "Custom";
            case UiNightMode.No:
            case UiNightMode.Auto:
            case UiNightMode.Yes:
                return uiNightMode.ToString();
        }

        return null;
    }

    /// <summary>
    /// A null mode passes straight through as null. Only an exact match to one of the listed type
    /// values is named, so a value carrying other mode bits as well returns null.
    /// </summary>
    public static string? UiModeToString(UiMode? uiMode)
    {
        if (uiMode == null)
        {
            return null;
        }

        switch (uiMode)
        {
            case UiMode.TypeNormal:
                return "Normal";
            case UiMode.TypeDesk:
                return "Desk";
            case UiMode.TypeCar:
                return "Car";
            case UiMode.TypeTelevision:
                return "Television";
            case UiMode.TypeAppliance:
                return "Appliance";
            case UiMode.TypeWatch:
                return "Watch";
            case UiMode.TypeVrHeadset:
                return "VR Headset";
        }

        return null;
    }
}
