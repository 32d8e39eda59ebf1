/*
 * Converts Android telephony and Bluetooth enum values into display labels. Each method is an
 * independent switch that assigns a label and returns it, with no shared state. A value with no
 * case falls to default, which gives an empty string everywhere except NetworkTypeToString, where
 * it gives the enum name in upper case.
 */
using Android.Bluetooth;
using Android.Telephony;

namespace IxbeBex.Utilities;

public class NetUtilities
{
    /// <summary>
    /// Maps a network type to a label. Explicit cases cover types whose upper-cased enum name would
    /// read wrongly, or which get extra text. For example, Hspap would otherwise become HSPAP
    /// instead of HSPA+, and Lte gains the "(4G)" suffix. Any other type falls to default, so
    /// NetworkType.Edge returns EDGE.
    /// </summary>
    public static string NetworkTypeToString(NetworkType networkType)
    {
        var operatorNetworkType = "";

        switch (networkType)
        {
            // Unknown is mapped to an empty string on purpose; without this case, default would
            // return UNKNOWN and show it as a label.
            case NetworkType.Unknown:
                operatorNetworkType = "";
                break;
            case NetworkType.Lte:
                operatorNetworkType = "LTE (4G)";
                break;
            // The three EVDO revisions get readable names; by default Evdo0 would come out as
            // EVDO0.
            case NetworkType.Evdo0:
                operatorNetworkType = "EVDO rev. 0";
                break;
            case NetworkType.EvdoA:
                operatorNetworkType = "EVDO rev. A";
                break;
            case NetworkType.EvdoB:
                operatorNetworkType = "EVDO rev. B";
                break;
            // OneXrtt, Iden and TdScdma would otherwise upper-case to ONEXRTT, IDEN and TDSCDMA;
            // these cases give the usual spellings 1xRTT, iDen and TD-SCDMA.
            case NetworkType.OneXrtt:
                operatorNetworkType = "1xRTT";
                break;
            case NetworkType.Iden:
                operatorNetworkType = "iDen";
                break;
            case NetworkType.Ehrpd:
                operatorNetworkType = "eHRPD";
                break;
            case NetworkType.Hspap:
                operatorNetworkType = "HSPA+";
                break;
            case NetworkType.TdScdma:
                operatorNetworkType = "TD-SCDMA";
                break;
            default:
                // ToString gives the enum member name, so the label follows the enum's naming. A
                // numeric value with no named member would come out as its number in text.
                operatorNetworkType = networkType.ToString().ToUpper();
                break;
        }

        return operatorNetworkType;
    }

    /// <summary>
    /// Returns CDMA, GSM or SIP for those three phone types. None and any unlisted type both give
    /// an empty string, so the result cannot tell them apart.
    /// </summary>
    public static string PhoneTypeToString(PhoneType phoneType)
    {
        var operatorPhoneType = "";

        switch (phoneType)
        {
            case PhoneType.None:
                operatorPhoneType = "";
                break;
            case PhoneType.Cdma:
                operatorPhoneType = "CDMA";
                break;
            case PhoneType.Gsm:
                operatorPhoneType = "GSM";
                break;
            case PhoneType.Sip:
                operatorPhoneType = "SIP";
                break;
            default:
                operatorPhoneType = "";
                break;
        }

        return operatorPhoneType;
    }

    /// <summary>
    /// Maps a SIM state to a sentence-case label. Unknown and any state without a case both return
    /// an empty string, so an empty label does not by itself mean the state was Unknown.
    /// </summary>
    public static string SimStateToString(SimState simState)
    {
        var operatorSimState = "";

        switch (simState)
        {
            case SimState.Unknown:
                operatorSimState = "";
                break;
            case SimState.Absent:
                operatorSimState = "Absent";
                break;
            case SimState.PinRequired:
                operatorSimState = "Pin required";
                break;
            case SimState.PukRequired:
                operatorSimState = "Puk required";
                break;
            case SimState.NetworkLocked:
                operatorSimState = "Network locked";
                break;
            case SimState.Ready:
                operatorSimState = "Ready";
                break;
            case SimState.NotReady:
                operatorSimState = "Not ready";
                break;
            case SimState.CardIoError:
                operatorSimState = "Card IO Error";
                break;
            case SimState.CardRestricted:
                operatorSimState = "Card restricted";
                break;
            default:
                operatorSimState = "";
                break;
        }

        return operatorSimState;
    }

    /// <summary>
    /// Describes a Bluetooth scan mode by what other devices can do: connect, discover, or both.
    /// Only values outside the three modes give an empty string.
    /// </summary>
    public static string BluetoothScanModeToString(ScanMode scanMode)
    {
        var btScanMode = "";

        switch (scanMode)
        {
            // None is spelled out as a full phrase rather than left empty, unlike the None and
            // Unknown cases of the other methods here.
            case ScanMode.None:
                btScanMode = "Not connectable and not discoverable";
                break;
            case ScanMode.Connectable:
                btScanMode = "Connectable but not discoverable";
                break;
            case ScanMode.ConnectableDiscoverable:
                btScanMode = "Connectable and discoverable";
                break;
            default:
                btScanMode = "";
                break;
        }

        return btScanMode;
    }

    /// <summary>
    /// Covers both adapter power states (Off, On, TurningOff, TurningOn) and connection states
    /// (Connected, Connecting, Disconnected, Disconnecting) in one switch. Any other value returns
    /// an empty string.
    /// </summary>
    public static string BluetoothStateToString(State state)
    {
        var btState = "";

        switch (state)
        {
            case State.Connected:
                btState = "Connected";
                break;
            case State.Connecting:
                btState = "Connecting";
                break;
            case State.Disconnected:
                btState = "Disconnected";
                break;
            case State.Disconnecting:
                btState = "Disconnecting";
                break;
            case State.Off:
                btState = "Off";
                break;
            case State.On:
                btState = "On";
                break;
            case State.TurningOff:
                btState = "Turning off";
                break;
            case State.TurningOn:
                btState = "Turning on";
                break;
            default:
                btState = "";
                break;
        }

        return btState;
    }

    /// <summary>
    /// Only the in-progress and completed pairing states get text. Bond.None and any other value
    /// fall to default and return an empty string, so an unpaired device shows no label at all.
    /// </summary>
    public static string BluetoothBondToString(Bond bond)
    {
        var btBond = "";

        switch (bond)
        {
            case Bond.Bonding:
                btBond = "Pairing";
                break;
            case Bond.Bonded:
                btBond = "Paired";
                break;
            default:
                btBond = "";
                break;
        }

        return btBond;
    }

    /// <summary>
    /// Classic, Le and Dual get labels, with Le written as "Low energy"; any other device type
    /// returns an empty string.
    /// </summary>
    public static string BluetoothDeviceTypeToString(BluetoothDeviceType bluetoothDeviceType)
    {
        var btDeviceType = "";

        switch (bluetoothDeviceType)
        {
            case BluetoothDeviceType.Classic:
                btDeviceType = "Classic";
                break;
            case BluetoothDeviceType.Le:
                btDeviceType = "Low energy";
                break;
            case BluetoothDeviceType.Dual:
                btDeviceType = "Dual";
                break;
            default:
                btDeviceType = "";
                break;
        }

        return btDeviceType;
    }

    /// <summary>
    /// Maps a full Bluetooth device class to a label, with cases grouped below by major category:
    /// computer, phone, audio/video, wearable, toy and health. Matching is on the exact DeviceClass
    /// value, so any class not listed here returns an empty string.
    /// </summary>
    public static string BluetoothDeviceClassToString(DeviceClass deviceClass)
    {
        var btDeviceClass = "";

        switch (deviceClass)
        {
            // Labels in the computer, toy and health groups mostly keep a category prefix, while
            // specific phone, audio/video and wearable classes mostly use the device name alone,
            // such as Laptop or Headphones.
            case DeviceClass.ComputerUncategorized:
                btDeviceClass = "Computer, uncategorized";
                break;
            case DeviceClass.ComputerDesktop:
                btDeviceClass = "Desktop computer";
                break;
            case DeviceClass.ComputerServer:
                btDeviceClass = "Computer, server";
                break;
            case DeviceClass.ComputerLaptop:
                btDeviceClass = "Laptop";
                break;
            case DeviceClass.ComputerHandheldPcPda:
                btDeviceClass = "Computer, handheld PC/PDA";
                break;
            case DeviceClass.ComputerPalmSizePcPda:
                btDeviceClass = "Computer, palm PC/PDA";
                break;
            case DeviceClass.ComputerWearable:
                btDeviceClass = "Computer, wearable";
                break;

            case DeviceClass.PhoneUncategorized:
                btDeviceClass = "Phone, uncategorized";
                break;
            case DeviceClass.PhoneCellular:
                btDeviceClass = "Cellular phone";
                break;
            case DeviceClass.PhoneCordless:
                btDeviceClass = "Cordless phone";
                break;
            case DeviceClass.PhoneSmart:
                btDeviceClass = "Smart phone";
                break;
            case DeviceClass.PhoneModemOrGateway:
                btDeviceClass = "Phone, Modem/Gateway";
                break;
            case DeviceClass.PhoneIsdn:
                btDeviceClass = "Phone, ISDN";
                break;

            case DeviceClass.AudioVideoUncategorized:
                btDeviceClass = "Audio/Video, uncategorized";
                break;
            case DeviceClass.AudioVideoWearableHeadset:
                btDeviceClass = "Wearable headset";
                break;
            case DeviceClass.AudioVideoHandsFree:
                btDeviceClass = "Hands free";
                break;
            case DeviceClass.AudioVideoMicrophone:
                btDeviceClass = "Microphone";
                break;
            case DeviceClass.AudioVideoLoudspeaker:
                btDeviceClass = "Loudspeaker";
                break;
            case DeviceClass.AudioVideoHeadphones:
                btDeviceClass = "Headphones";
                break;
            case DeviceClass.AudioVideoPortableAudio:
                btDeviceClass = "Portable audio";
                break;
            case DeviceClass.AudioVideoCarAudio:
                btDeviceClass = "Car audio";
                break;
            case DeviceClass.AudioVideoSetTopBox:
                btDeviceClass = "Set top box";
                break;
            case DeviceClass.AudioVideoHifiAudio:
                btDeviceClass = "Hifi";
                break;
            case DeviceClass.AudioVideoVcr:
                btDeviceClass = "VCR";
                break;
            case DeviceClass.AudioVideoVideoCamera:
                btDeviceClass = "Video camera";
                break;
            case DeviceClass.AudioVideoCamcorder:
                btDeviceClass = "Camcorder";
                break;
            case DeviceClass.AudioVideoVideoMonitor:
                btDeviceClass = "Monitor";
                break;
            case DeviceClass.AudioVideoVideoDisplayAndLoudspeaker:
                btDeviceClass = "Video display and loadspeaker";
                break;
            case DeviceClass.AudioVideoVideoConferencing:
                btDeviceClass = "Video conferencing";
                break;
            case DeviceClass.AudioVideoVideoGamingToy:
                btDeviceClass = "Video gaming toy";
                break;

            case DeviceClass.WearableUncategorized:
                btDeviceClass = "Wearable, uncategorized";
                break;
            case DeviceClass.WearableWristWatch:
                btDeviceClass = "Wrist watch";
                break;
            case DeviceClass.WearablePager:
                btDeviceClass = "Pager";
                break;
            case DeviceClass.WearableJacket:
                btDeviceClass = "Jacket";
                break;
            case DeviceClass.WearableHelmet:
                btDeviceClass = "Helmet";
                break;
            case DeviceClass.WearableGlasses:
                btDeviceClass = "Glasses";
                break;

            case DeviceClass.ToyUncategorized:
                btDeviceClass = "Toy, uncategorized";
                break;
            case DeviceClass.ToyRobot:
                btDeviceClass = "Toy, robot";
                break;
            case DeviceClass.ToyVehicle:
                btDeviceClass = "Toy, vehicle";
                break;
            case DeviceClass.ToyDollActionFigure:
                btDeviceClass = "Toy, doll/action figure";
                break;
            case DeviceClass.ToyController:
                btDeviceClass = "Toy, controller";
                break;
            case DeviceClass.ToyGame:
                btDeviceClass = "Toy, game";
                break;

            case DeviceClass.HealthUncategorized:
                btDeviceClass = "Health, uncategorized";
                break;
            case DeviceClass.HealthBloodPressure:
                btDeviceClass = "Health, blood pressure";
                break;
            case DeviceClass.HealthThermometer:
                btDeviceClass = "Health, thermometer";
                break;
            case DeviceClass.HealthWeighing:
                btDeviceClass = "Health, weighing";
                break;
            case DeviceClass.HealthGlucose:
                btDeviceClass = "Health, Glucose";
                break;
            case DeviceClass.HealthPulseOximeter:
                btDeviceClass = "Health, Oximeter";
                break;
            case DeviceClass.HealthPulseRate:
                btDeviceClass = "Health, Pulse rate";
                break;
            case DeviceClass.HealthDataDisplay:
                btDeviceClass = "Health, data display";
                break;
            default:
                btDeviceClass = "";
                break;
        }

        return btDeviceClass;
    }
}
