// Stand-in for Mono.Android's Android.Net.Wifi: Wi-Fi state, the current connection, its DHCP lease
// and the configured networks, from the "wifi" object of the device file.
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Newtonsoft.Json.Linq;

namespace Android.Net.Wifi
{
    public enum KeyManagementType { None = 0, WpaPsk = 1, WpaEap = 2, Ieee8021x = 3 }
    public enum ProtocolType { Wpa = 0, Rsn = 1 }

    public class WifiConfiguration : Java.Lang.Object
    {
        private readonly JObject source;
        internal WifiConfiguration(JObject source) { this.source = source; }
        public string Ssid => source.Get<string>("ssid");
        public string Bssid => source.Get<string>("bssid");
        public int NetworkId => source.Get<int>("networkId");
        public Java.Util.BitSet AllowedKeyManagement => new Java.Util.BitSet(source.Get<int[]>("allowedKeyManagement", new int[0]));
        public Java.Util.BitSet AllowedProtocols => new Java.Util.BitSet(source.Get<int[]>("allowedProtocols", new int[0]));
        public IList<string> WepKeys => source.Get<string[]>("wepKeys", new string[4]);
    }

    /// <summary>The connection as Android reports it: the SSID in quotes, and -1/-127 when there is none.</summary>
    public class WifiInfo : Java.Lang.Object
    {
        private readonly JObject source;
        internal WifiInfo(JObject source) { this.source = source ?? new JObject(); }
        public string SSID => source.Get<string>("ssid") is string ssid ? "\"" + ssid + "\"" : WifiManager.UnknownSsid;
        public string BSSID => source.Get<string>("bssid");
        public bool HiddenSSID => source.Get<bool>("hiddenSsid");
        public int Rssi => source.Get("rssi", -127);
        public int LinkSpeed => source.Get("linkSpeed", -1);
        public int Frequency => source.Get("frequency", -1);
        public int NetworkId => source.Get("networkId", -1);
        public string MacAddress => source.Get("macAddress", "02:00:00:00:00:00");
    }

    /// <summary>
    /// The DHCP lease. Android gives addresses as ints in network byte order (the first octet in the
    /// lowest byte); the device file writes them dotted.
    /// </summary>
    public class DhcpInfo : Java.Lang.Object
    {
        private readonly JObject source;
        internal DhcpInfo(JObject source) { this.source = source ?? new JObject(); }
        public int IpAddress => ToInt(source.Get<string>("ipAddress"));
        public int Gateway => ToInt(source.Get<string>("gateway"));
        public int Netmask => ToInt(source.Get<string>("netmask"));
        public int Dns1 => ToInt(source.Get<string>("dns1"));
        public int Dns2 => ToInt(source.Get<string>("dns2"));
        public int ServerAddress => ToInt(source.Get<string>("serverAddress"));
        public int LeaseDuration => source.Get<int>("leaseDuration");

        internal static int ToInt(string address)
        {
            if (!System.Net.IPAddress.TryParse(address ?? "", out var ip) || ip.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork)
            {
                return 0;
            }
            var b = ip.GetAddressBytes();
            return b[0] | (b[1] << 8) | (b[2] << 16) | (b[3] << 24);
        }
    }

    public class WifiManager : Java.Lang.Object
    {
        public const string UnknownSsid = "<unknown ssid>";
        private static JObject Wifi => HostDevice.Token("wifi") as JObject ?? new JObject();

        public bool IsWifiEnabled => Wifi.Get<bool>("enabled");
        /// <summary>With Wi-Fi off, Android reports no connection and an empty lease.</summary>
        public WifiInfo ConnectionInfo => new WifiInfo(IsWifiEnabled ? Wifi["connectionInfo"] as JObject : null);
        public DhcpInfo DhcpInfo => new DhcpInfo(IsWifiEnabled ? Wifi["dhcpInfo"] as JObject : null);
        public IList<WifiConfiguration> ConfiguredNetworks => HostDevice.List("wifi.configuredNetworks").Select(o => new WifiConfiguration(o)).ToList();

        /// <summary>Android's own scale: -100 dBm and below is level 0, -55 dBm and above the top level.</summary>
        public static int CalculateSignalLevel(int rssi, int numLevels)
        {
            const int MinRssi = -100, MaxRssi = -55;
            if (rssi <= MinRssi) return 0;
            if (rssi >= MaxRssi) return numLevels - 1;
            return (rssi - MinRssi) * (numLevels - 1) / (MaxRssi - MinRssi);
        }
    }
}
