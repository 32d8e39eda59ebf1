// Stand-in for Mono.Android's Android.Net.Wifi: Wi-Fi state and configured networks from the "wifi"
// object of the device file.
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
}
