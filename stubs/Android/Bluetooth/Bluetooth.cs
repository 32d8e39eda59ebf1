// Stand-in for Mono.Android's Android.Bluetooth: the adapter and its paired (bonded) devices, served
// from the "bluetooth" object of the device file. A device file without it is a phone without
// Bluetooth: DefaultAdapter is null, as on Android.
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Newtonsoft.Json.Linq;

namespace Android.Bluetooth
{
    public enum ScanMode { None = 20, Connectable = 21, ConnectableDiscoverable = 23 }

    /// <summary>Adapter power states (10-13) and connection states (0-3) share this enum, as in Mono.Android.</summary>
    public enum State { Disconnected = 0, Connecting = 1, Connected = 2, Disconnecting = 3, Off = 10, TurningOn = 11, On = 12, TurningOff = 13 }

    public enum Bond { None = 10, Bonding = 11, Bonded = 12 }

    public enum BluetoothDeviceType { Unknown = 0, Classic = 1, Le = 2, Dual = 3 }

    /// <summary>BluetoothClass.Device: major and minor class bits.</summary>
    public enum DeviceClass
    {
        ComputerUncategorized = 0x0100, ComputerDesktop = 0x0104, ComputerServer = 0x0108, ComputerLaptop = 0x010C,
        ComputerHandheldPcPda = 0x0110, ComputerPalmSizePcPda = 0x0114, ComputerWearable = 0x0118,
        PhoneUncategorized = 0x0200, PhoneCellular = 0x0204, PhoneCordless = 0x0208, PhoneSmart = 0x020C,
        PhoneModemOrGateway = 0x0210, PhoneIsdn = 0x0214,
        AudioVideoUncategorized = 0x0400, AudioVideoWearableHeadset = 0x0404, AudioVideoHandsFree = 0x0408,
        AudioVideoMicrophone = 0x0410, AudioVideoLoudspeaker = 0x0414, AudioVideoHeadphones = 0x0418,
        AudioVideoPortableAudio = 0x041C, AudioVideoCarAudio = 0x0420, AudioVideoSetTopBox = 0x0424,
        AudioVideoHifiAudio = 0x0428, AudioVideoVcr = 0x042C, AudioVideoVideoCamera = 0x0430, AudioVideoCamcorder = 0x0434,
        AudioVideoVideoMonitor = 0x0438, AudioVideoVideoDisplayAndLoudspeaker = 0x043C, AudioVideoVideoConferencing = 0x0440,
        AudioVideoVideoGamingToy = 0x0448,
        WearableUncategorized = 0x0700, WearableWristWatch = 0x0704, WearablePager = 0x0708, WearableJacket = 0x070C,
        WearableHelmet = 0x0710, WearableGlasses = 0x0714,
        ToyUncategorized = 0x0800, ToyRobot = 0x0804, ToyVehicle = 0x0808, ToyDollActionFigure = 0x080C,
        ToyController = 0x0810, ToyGame = 0x0814,
        HealthUncategorized = 0x0900, HealthBloodPressure = 0x0904, HealthThermometer = 0x0908, HealthWeighing = 0x090C,
        HealthGlucose = 0x0910, HealthPulseOximeter = 0x0914, HealthPulseRate = 0x0918, HealthDataDisplay = 0x091C
    }

    public class BluetoothClass : Java.Lang.Object
    {
        private readonly int value;
        internal BluetoothClass(int value) { this.value = value; }
        /// <summary>The major and minor bits of the class of device, as Android masks them (0x1FFC).</summary>
        public DeviceClass DeviceClass => (DeviceClass)(value & 0x1FFC);
    }

    public class BluetoothDevice : Java.Lang.Object
    {
        private readonly JObject source;
        internal BluetoothDevice(JObject source) { this.source = source; }
        public string Name => source.Get<string>("name");
        public string Address => source.Get<string>("address");
        public Bond BondState => (Bond)source.Get("bondState", (int)Bond.Bonded);
        public BluetoothDeviceType Type => (BluetoothDeviceType)source.Get<int>("type");
        public BluetoothClass BluetoothClass => source.Get<int?>("deviceClass") is int c ? new BluetoothClass(c) : null;
    }

    public class BluetoothAdapter : Java.Lang.Object
    {
        private static JObject Bluetooth => HostDevice.Token("bluetooth") as JObject;

        public static BluetoothAdapter DefaultAdapter => Bluetooth != null ? new BluetoothAdapter() : null;

        private BluetoothAdapter() { }

        public bool IsEnabled => State == State.On;
        public State State => (State)(Bluetooth ?? new JObject()).Get("state", (int)State.Off);
        /// <summary>Android reports no scan mode and no bonded devices while the adapter is not on.</summary>
        public ScanMode ScanMode => IsEnabled ? (ScanMode)Bluetooth.Get("scanMode", (int)ScanMode.Connectable) : ScanMode.None;
        public string Name => Bluetooth?.Get<string>("name");
        public string Address => (Bluetooth ?? new JObject()).Get("address", "02:00:00:00:00:00");
        public ICollection<BluetoothDevice> BondedDevices => IsEnabled ? HostDevice.List("bluetooth.bondedDevices").Select(o => new BluetoothDevice(o)).ToList() : new List<BluetoothDevice>();
    }
}
