using Android.OS;

namespace IxbeBex.Utilities;

public static class BatteryUtilities
{
    /// <summary>
    /// Values outside the listed states, such as the -1 read when the extra is missing, give
    /// "Unknown".
    /// </summary>
    public static string BatteryHealthToString(BatteryHealth batteryHealth)
    {
        switch (batteryHealth)
        {
            case BatteryHealth.Good:
                return "Good";
            case BatteryHealth.Overheat:
                return "Overheat";
            case BatteryHealth.Dead:
                return "Dead";
            case BatteryHealth.OverVoltage:
                return "Over voltage";
            case BatteryHealth.UnspecifiedFailure:
                return "Unspecified failure";
            case BatteryHealth.Cold:
                return "Cold";
        }

        return "Unknown";
    }

    /// <summary>
    /// Values outside the listed states give "Unknown".
    /// </summary>
    public static string BatteryStatusToString(BatteryStatus batteryStatus)
    {
        switch (batteryStatus)
        {
            case BatteryStatus.Charging:
                return "Charging";
            case BatteryStatus.Discharging:
                return "Discharging";
            case BatteryStatus.NotCharging:
                return "Not charging";
            case BatteryStatus.Full:
                return "Full";
        }

        return "Unknown";
    }

    /// <summary>
    /// Zero means no charger is plugged in, so the phone runs on its battery; other values
    /// outside the listed sources give "Unknown".
    /// </summary>
    public static string BatteryPowerSourceToString(BatteryPlugged batteryPlugged)
    {
        switch (batteryPlugged)
        {
            case 0:
                return "Battery";
            case BatteryPlugged.Ac:
                return "AC";
            case BatteryPlugged.Usb:
                return "USB";
            case BatteryPlugged.Wireless:
                return "Wireless";
            case BatteryPlugged.Dock:
                return "Dock";
        }

        return "Unknown";
    }
}
