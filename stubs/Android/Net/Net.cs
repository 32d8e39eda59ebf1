// Stand-in for Mono.Android's Android.Net: URIs, and the connectivity manager answering from the
// "connectivity" networks of the device file.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Newtonsoft.Json.Linq;

namespace Android.Net
{
    public class Uri : Java.Lang.Object, Android.OS.IParcelable
    {
        private readonly string value;
        private Uri(string value) { this.value = value; }
        public static Uri Parse(string value) => new Uri(value);
        /// <summary>
        /// Unlike Android, which strips the query and fragment and decodes percent escapes, this
        /// stub keeps everything after the authority's first slash as it stands, and gives null for
        /// any text without "://".
        /// </summary>
        public string Path => value.Contains("://") ? value.Substring(value.IndexOf('/', value.IndexOf("://") + 3)) : null;
        public override string ToString() => value;
    }

    public enum ConnectivityType { Mobile = 0, Wifi = 1, MobileMms = 2, MobileSupl = 3, MobileDun = 4, MobileHipri = 5, Wimax = 6, Bluetooth = 7, Dummy = 8, Ethernet = 9, Vpn = 17 }

    public class Network : Java.Lang.Object
    {
        internal JObject Source { get; }
        internal Network(JObject source) { Source = source; }
    }

    public class NetworkInfo : Java.Lang.Object
    {
        private readonly JObject source;
        internal NetworkInfo(JObject source) { this.source = source; }
        public ConnectivityType Type => (ConnectivityType)source.Get<int>("type");
        public string TypeName => source.Get("typeName", Type.ToString().ToUpperInvariant());
        public bool IsAvailable => source.Get("available", true);
        public bool IsConnected => source.Get<bool>("connected");
        public bool IsRoaming => source.Get<bool>("roaming");
        public bool IsFailover => source.Get<bool>("failover");
        public string ExtraInfo => source.Get<string>("extraInfo");
    }

    public class LinkAddress : Java.Lang.Object
    {
        public Java.Net.InetAddress Address { get; }
        public int PrefixLength { get; }
        internal LinkAddress(string value)
        {
            var parts = value.Split('/');
            Address = new Java.Net.InetAddress(System.Net.IPAddress.Parse(parts[0]));
            // Android's LinkAddress rejects text without a "/prefix" part, while this stub takes
            // it and sets the prefix to 0.
            PrefixLength = parts.Length > 1 ? int.Parse(parts[1]) : 0;
        }
        public override string ToString() => Address.HostAddress + "/" + PrefixLength;
    }

    public class LinkProperties : Java.Lang.Object
    {
        private readonly JObject source;
        internal LinkProperties(JObject source) { this.source = source; }
        public string InterfaceName => source.Get<string>("interfaceName");
        public IList<LinkAddress> LinkAddresses => source.Get<string[]>("linkAddresses", new string[0]).Select(o => new LinkAddress(o)).ToList();
        public IList<Java.Net.InetAddress> DnsServers => source.Get<string[]>("dnsServers", new string[0]).Select(o => new Java.Net.InetAddress(System.Net.IPAddress.Parse(o))).ToList();
    }

    public class ConnectivityManager : Java.Lang.Object
    {
        private static IEnumerable<JObject> Networks => HostDevice.List("connectivity.networks");

        public Network[] GetAllNetworks() => Networks.Select(n => new Network(n)).ToArray();
        public NetworkInfo GetNetworkInfo(Network network) => new NetworkInfo(network.Source);
        public LinkProperties GetLinkProperties(Network network) => network.Source["linkProperties"] is JObject link ? new LinkProperties(link) : null;
        public NetworkInfo GetNetworkInfo(ConnectivityType type) => Networks.Where(n => n.Get<int>("type") == (int)type).Select(n => new NetworkInfo(n)).FirstOrDefault();
    }
}

namespace Java.Net
{
    public class InetAddress : Java.Lang.Object
    {
        private readonly System.Net.IPAddress address;
        public InetAddress(System.Net.IPAddress address) { this.address = address; }
        public string HostAddress => address.ToString();
        public byte[] GetAddress() => address.GetAddressBytes();
        /// <summary>
        /// Java puts a known host name before the slash, but this stub never has one, so the text
        /// is always "/" plus the address.
        /// </summary>
        public override string ToString() => "/" + HostAddress;
    }

    public class Inet4Address : InetAddress
    {
        public Inet4Address(System.Net.IPAddress address) : base(address) { }
    }

    public class Inet6Address : InetAddress
    {
        public Inet6Address(System.Net.IPAddress address) : base(address) { }
    }
}
