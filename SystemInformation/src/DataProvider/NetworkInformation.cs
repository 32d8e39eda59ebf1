/*
 * Collects a snapshot of the device's network state and keeps it in one shared object. The
 * constructor fetches the Android system services. LoadInitialData then runs Fill, on the caller's
 * thread or on the thread pool. Fill reads the machine's interface list once and passes it to the
 * Wi-Fi, cellular and current-network readers, reads Bluetooth separately, swaps all four sections
 * in under lock(this), and then starts the Internet lookups, whose answers are written in later
 * under the same lock. Almost every platform read sits in its own try block, so a missing
 * permission or service leaves only that field at its default. Until the first load finishes,
 * GetAllNetworkInfo returns empty default sections.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

using Android.Bluetooth;
using Android.Content;
using Android.Net;
using Android.Net.Wifi;
using Android.Runtime;
using Android.Telephony;

using SystemInformation.Utilities;

using NetworkInterface = System.Net.NetworkInformation.NetworkInterface;
using NetworkInterfaceType = System.Net.NetworkInformation.NetworkInterfaceType;
using OperationalStatus = System.Net.NetworkInformation.OperationalStatus;
using NetUtilities = NorvoNex.Utilities.NetUtilities;

namespace SystemInformation.DataProvider
{
    /// <summary>
    /// Holds one AllNetworkInfo whose sections are replaced by each load and hands out copies under
    /// the same lock. Wi-Fi, cellular and Bluetooth come from the Android services; interfaces,
    /// addresses and byte counts from the machine's own network interfaces. The public IP and its
    /// geolocation are looked up on the Internet in the background and filled in when they answer,
    /// so a load never waits for them.
    /// </summary>
    public class NetworkInformation
    {
        /// <summary>
        /// How long an Internet lookup may take before its fields are left empty. A new lookup
        /// starts only once the previous requests have ended, so slow ones never pile up.
        /// </summary>
        private static readonly TimeSpan InternetLookupTimeout = TimeSpan.FromSeconds(5);

        /// <summary>
        /// When the caller passes no context, the constructor falls back to the application
        /// context; ReadSims also uses this context for the SubscriptionManager.
        /// </summary>
        private Context Context { get; set; }
        private ConnectivityManager ConnectivityManager { get; set; }
        private WifiManager WifiManager { get; set; }
        private TelephonyManager TelephonyManager { get; set; }
        /// <summary>
        /// The only state the loads and the lookups share. The reference never changes; its four
        /// sections are replaced by Fill and its geolocation fields are written by the lookup
        /// callbacks, always under lock(this).
        /// </summary>
        private AllNetworkInfo AllNetworkInfoInternal { get; } = new AllNetworkInfo();
        /// <summary>
        /// The public IP lookup currently running, or null before the first load.
        /// StartInternetLookups checks it to decide whether a new round may start.
        /// </summary>
        private Task PublicIpLookup { get; set; }
        /// <summary>
        /// The geolocation lookup, paired with PublicIpLookup. A new round starts only when both
        /// tasks have completed.
        /// </summary>
        private Task GeolocationLookup { get; set; }


        /// <summary>
        /// No service is required. If a lookup throws, its property stays null. Every later use of
        /// that property is inside a try block, so the resulting exception only leaves the matching
        /// fields at their defaults.
        /// </summary>
        public NetworkInformation(Context context)
        {
            // An explicit context wins; global::Android.App.Application.Context is used only when
            // the argument is null.
            Context = context ?? global::Android.App.Application.Context;

            // Each service is looked up on its own, so a missing one only empties its section.
            try
            {
                // The Wi-Fi and cellular readers use this for NativeNetworkInformationByType. If
                // it is null, the link data they need is missing.
                ConnectivityManager = Context.GetSystemService(Context.ConnectivityService).JavaCast<ConnectivityManager>();
            }
            catch (Exception) { }

            try
            {
                // ReadWifi and ReadWifiDhcp read enabled state, connection info, configurations
                // and the DHCP lease from this manager.
                WifiManager = Context.GetSystemService(Context.WifiService).JavaCast<WifiManager>();
            }
            catch (Exception) { }

            try
            {
                // ReadCellular and ReadSims read operator, numbers, SIM state and device ids from
                // this manager.
                TelephonyManager = Context.GetSystemService(Context.TelephonyService).JavaCast<TelephonyManager>();
            }
            catch (Exception) { }
        }


        /// <summary>
        /// Also the refresh: every call reads all sections again. OnComplete runs once the sections
        /// are in place; the Internet lookups it starts may still be running then.
        /// </summary>
        public async void LoadInitialData(bool blockThread, Action onComplete)
        {
            // With blockThread the whole load runs on the calling thread, including the UI thread
            // if that is where the call comes from, and onComplete follows directly.
            if (blockThread)
            {
                Fill();
            }
            else
            {
                // Otherwise Fill runs on a pool thread. The await resumes on the caller's
                // synchronization context when there is one, so onComplete then runs back on that
                // thread, for example the UI thread.
                await Task.Run(() =>
                {
                    Fill();
                });
            }

            // A null onComplete is allowed. The callback only signals that the sections are
            // swapped in; the public IP and geolocation may still arrive afterwards.
            onComplete?.Invoke();
        }


        /// <summary>
        /// Callers get their own deep copy, so they can keep, read or change it while later loads
        /// and lookups write into the internal object.
        /// </summary>
        public AllNetworkInfo GetAllNetworkInfo()
        {
            AllNetworkInfo info = null;
            // Taking the lock means the copy never catches a swap half done or a geolocation
            // answer half applied.
            lock (this)
            {
                // The copy constructors build new lists and section objects all the way down, so
                // no list inside the result is shared with AllNetworkInfoInternal.
                info = new AllNetworkInfo(AllNetworkInfoInternal);
            }
            return info;
        }


        /// <summary>
        /// The sections are read outside the lock and swapped in together, so a snapshot never
        /// mixes two loads. The public IP and geolocation fields are carried over from the previous
        /// load until the next lookup answers.
        /// </summary>
        private void Fill()
        {
            // Read once, so the Wi-Fi, cellular and current-network sections all describe the same
            // set of machine interfaces. GetMachineInterfaces returns an empty list rather than
            // null when enumeration fails.
            List<NetworkInterface> machineInterfaces = GetMachineInterfaces();

            WifiInformation wifi = ReadWifi(machineInterfaces);
            CellularInformation cellular = ReadCellular(machineInterfaces);
            CurrentNetworkInformation current = ReadCurrentNetwork(machineInterfaces);
            // Bluetooth does not depend on the interface list, so it is read without it.
            BluetoothInformation bluetooth = ReadBluetooth();

            // The swap is the only step that holds the lock during a load, so GetAllNetworkInfo
            // waits only for these few assignments.
            lock (this)
            {
                // On the first load this is the default empty object, so every carried-over field
                // is null. On later loads the values of the last completed lookup survive until
                // the new lookup answers.
                CurrentNetworkInformation previous = AllNetworkInfoInternal.CurrentNetworkInformation;
                current.PublicIP = previous.PublicIP;
                current.GeolocationIsp = previous.GeolocationIsp;
                current.GeolocationAsn = previous.GeolocationAsn;
                current.GeolocationLocation = previous.GeolocationLocation;
                current.GeolocationPositioning = previous.GeolocationPositioning;
                current.GeolocationLatitude = previous.GeolocationLatitude;
                current.GeolocationLongitude = previous.GeolocationLongitude;

                // All four assignments happen inside one lock, so a snapshot taken between loads
                // always shows sections from the same load.
                AllNetworkInfoInternal.WifiInformation = wifi;
                AllNetworkInfoInternal.CellularInformation = cellular;
                AllNetworkInfoInternal.CurrentNetworkInformation = current;
                AllNetworkInfoInternal.BluetoothInformation = bluetooth;
            }

            // Called outside the lock on every load. StartInternetLookups does nothing if the
            // previous round is still running.
            StartInternetLookups();
        }

        #region Wi-Fi

        /// <summary>
        /// Builds the Wi-Fi section field by field. Each getter sits in its own try block, so for
        /// example a SecurityException from one call leaves only that field empty.
        /// </summary>
        private WifiInformation ReadWifi(List<NetworkInterface> machineInterfaces)
        {
            WifiInformation wifi = new WifiInformation();
            NetworkUtilities.NativeNetworkInformation native = null;
            WifiInfo connection = null;

            try
            {
                // native bundles the NetworkInfo and LinkProperties that ReadWifi uses for
                // availability, the interface name, addresses and DNS.
                native = NetworkUtilities.NativeNetworkInformationByType(ConnectivityManager, ConnectivityType.Wifi);
            }
            catch (Exception) { }

            try
            {
                wifi.IsEnabled = WifiManager.IsWifiEnabled;
            }
            catch (Exception) { }

            try
            {
                // Without native information, both flags read false.
                wifi.IsAvailable = native?.NetworkInfo?.IsAvailable ?? false;
                wifi.IsConnected = native?.NetworkInfo?.IsConnected ?? false;
            }
            catch (Exception) { }

            try
            {
                // Connection info drives SSID, BSSID, signal, speed, frequency and the
                // configuration match. If it is null, those fields keep their defaults.
                connection = WifiManager.ConnectionInfo;
            }
            catch (Exception) { }

            try
            {
                // Android quotes an SSID that decodes as text and reports "<unknown ssid>" when
                // there is no connection.
                string ssid = connection?.SSID;
                // Null and Android's unknown-SSID marker both leave Ssid null, which also disables
                // the SSID match for the configuration below.
                if (ssid != null && ssid != WifiManager.UnknownSsid)
                {
                    // Example: "\"Home\"" becomes "Home". An unquoted value, or a single quote
                    // character of length 1, is kept as it is.
                    wifi.Ssid = ssid.Length >= 2 && ssid.StartsWith("\"") && ssid.EndsWith("\"") ? ssid.Substring(1, ssid.Length - 2) : ssid;
                }
            }
            catch (Exception) { }

            try
            {
                wifi.Bssid = connection?.BSSID;
            }
            catch (Exception) { }

            try
            {
                // False when there is no connection info.
                wifi.IsSsidHidden = connection?.HiddenSSID ?? false;
            }
            catch (Exception) { }

            try
            {
                // -127 dBm is Android's "no signal".
                int rssi = connection?.Rssi ?? -127;
                // Only values above -127 count, so with no connection or no signal both
                // SignalStrength and SignalStrengthLevel stay null.
                if (rssi > -127)
                {
                    wifi.SignalStrength = rssi;
                    // With 101 levels, CalculateSignalLevel returns 0 through 100, which is the
                    // percent scale SignalStrengthLevel promises.
                    wifi.SignalStrengthLevel = WifiManager.CalculateSignalLevel(rssi, 101);
                }
            }
            catch (Exception) { }

            try
            {
                int speed = connection?.LinkSpeed ?? -1;
                // Android gives a negative value when the speed is unknown. Zero or below becomes
                // null rather than a misleading speed.
                wifi.SpeedMbps = speed > 0 ? speed : (int?)null;
            }
            catch (Exception) { }

            try
            {
                int frequency = connection?.Frequency ?? -1;
                // A zero or negative frequency leaves both frequency and channel null. Otherwise
                // NetworkUtilities derives the channel from the frequency in MHz.
                if (frequency > 0)
                {
                    wifi.FrequencyMhz = frequency;
                    wifi.Channel = NetworkUtilities.Ieee80211FrequencyToChannel(frequency);
                }
            }
            catch (Exception) { }

            try
            {
                // The configuration of the current network, matched by id, else by SSID.
                IList<WifiConfiguration> configurations = WifiManager.ConfiguredNetworks;
                // Android uses a negative NetworkId when there is no network, so the id match
                // applies only to ids of 0 or more. The fallback compares the stored SSID with its
                // quotes trimmed against the already unquoted Ssid. Example: a configuration
                // "\"Home\"" matches Ssid "Home".
                WifiConfiguration configuration =
                    configurations?.FirstOrDefault(o => connection != null && connection.NetworkId >= 0 && o.NetworkId == connection.NetworkId)
                    ?? configurations?.FirstOrDefault(o => wifi.Ssid != null && o.Ssid?.Trim('"') == wifi.Ssid);
                // With no matching configuration, SecurityType stays null rather than guessing.
                wifi.SecurityType = configuration != null ? NetworkUtilities.GetSecurityType(configuration) : null;
            }
            catch (Exception) { }

            // Android names its Wi-Fi interface wlan0 when the link does not say otherwise.
            string interfaceName = "wlan0";
            try
            {
                // The link's name wins. "wlan0" is used only when the link gives none.
                interfaceName = native?.LinkProperties?.InterfaceName ?? interfaceName;
            }
            catch (Exception) { }

            // Matched without regard to case. If nothing matches, the addresses come from the link
            // and the byte counts stay null.
            NetworkInterface machineInterface = FindInterface(machineInterfaces, interfaceName);

            wifi.Addresses = ReadAddresses(interfaceName, machineInterface, native?.LinkProperties);
            // The machine interface gives no MAC when it is missing or its hardware address is
            // empty or all zeros. WifiInfo's MAC then fills the gap.
            if (wifi.Addresses.MacAddress == null)
            {
                try
                {
                    wifi.Addresses.MacAddress = connection?.MacAddress;
                }
                catch (Exception) { }
            }

            // The lease comes from WifiManager. The link adds the DNS servers and, if needed, the
            // netmask.
            wifi.DhcpInformation = ReadWifiDhcp(native?.LinkProperties);
            // Both counts stay null when there is no machine interface or its statistics cannot be
            // read.
            ReadByteCounts(machineInterface, out long? received, out long? sent);
            wifi.BytesReceived = received;
            wifi.BytesSent = sent;

            return wifi;
        }

        /// <summary>
        /// The lease from WifiManager's DhcpInfo (int addresses in network byte order), completed
        /// by the link's DNS servers. A zero address means not set.
        /// </summary>
        private DhcpInformation ReadWifiDhcp(LinkProperties linkProperties)
        {
            DhcpInformation dhcp = new DhcpInformation();
            DhcpInfo dhcpInfo = null;

            try
            {
                // Null when the manager is missing or the call throws. The lease fields then stay
                // empty, but the link's DNS servers and netmask are still added below.
                dhcpInfo = WifiManager.DhcpInfo;
            }
            catch (Exception) { }

            if (dhcpInfo != null)
            {
                try
                {
                    // IntToIpString turns 0 into null, so an unset server, client, gateway or mask
                    // stays null instead of showing 0.0.0.0.
                    dhcp.ServerIpv4Address = IntToIpString(dhcpInfo.ServerAddress);
                    dhcp.ClientIp4Address = IntToIpString(dhcpInfo.IpAddress);
                    dhcp.GatewayIpv4Address = IntToIpString(dhcpInfo.Gateway);
                    dhcp.NetMask = IntToIpString(dhcpInfo.Netmask);
                    // Taken as given from DhcpInfo, in seconds.
                    dhcp.LeaseSeconds = dhcpInfo.LeaseDuration;

                    // Zero entries are skipped, and a server given as both Dns1 and Dns2 is listed
                    // once.
                    foreach (int dns in new[] { dhcpInfo.Dns1, dhcpInfo.Dns2 })
                    {
                        string address = IntToIpString(dns);
                        if (address != null && !dhcp.DnsIpv4Addresses.Contains(address))
                        {
                            dhcp.DnsIpv4Addresses.Add(address);
                        }
                    }
                }
                catch (Exception) { }
            }

            // Link DNS servers are appended after the lease's own servers, and a string already in
            // the list is not added again.
            AddDnsServers(dhcp, linkProperties);

            try
            {
                // Newer Android versions leave the DHCP netmask at 0; the link's prefix gives it.
                if (dhcp.NetMask == null)
                {
                    int? prefix = linkProperties?.LinkAddresses?.FirstOrDefault(o => o.Address?.GetAddress()?.Length == 4)?.PrefixLength;
                    // A missing prefix compares false with > 0, as does 0, so NetMask then stays
                    // null.
                    dhcp.NetMask = prefix > 0 ? PrefixLengthToNetmask(prefix.Value) : null;
                }
            }
            catch (Exception) { }

            return dhcp;
        }

        #endregion Wi-Fi

        #region Cellular

        /// <summary>
        /// Same pattern as ReadWifi. The link type is Mobile, the telephony fields come from
        /// TelephonyManager, and the DHCP section carries only DNS servers.
        /// </summary>
        private CellularInformation ReadCellular(List<NetworkInterface> machineInterfaces)
        {
            CellularInformation cellular = new CellularInformation();
            NetworkUtilities.NativeNetworkInformation native = null;

            try
            {
                native = NetworkUtilities.NativeNetworkInformationByType(ConnectivityManager, ConnectivityType.Mobile);
            }
            catch (Exception) { }

            try
            {
                cellular.IsAvailable = native?.NetworkInfo?.IsAvailable ?? false;
                cellular.IsConnected = native?.NetworkInfo?.IsConnected ?? false;
                // These flags come from the NetworkInfo of the mobile network and read false when
                // it is missing.
                cellular.IsRoaming = native?.NetworkInfo?.IsRoaming ?? false;
                cellular.IsFailover = native?.NetworkInfo?.IsFailover ?? false;
                cellular.ExtraInfo = native?.NetworkInfo?.ExtraInfo;
            }
            catch (Exception) { }

            try
            {
                // Stored as int so the snapshot keeps the raw enum value. It stays null when the
                // manager is missing or the call throws.
                cellular.NetworkType = (int)TelephonyManager.NetworkType;
            }
            catch (Exception) { }

            try
            {
                cellular.PhoneType = (int)TelephonyManager.PhoneType;
            }
            catch (Exception) { }

            try
            {
                cellular.NetworkOperator = TelephonyManager.NetworkOperatorName;
            }
            catch (Exception) { }

            try
            {
                // The numeric operator code and the country ISO go to NetworkUtilities.ParsePlmn.
                // If the parse gives null, NetworkMccMnc stays null.
                cellular.NetworkMccMnc = NetworkUtilities.ParsePlmn(TelephonyManager.NetworkOperator, TelephonyManager.NetworkCountryIso)?.ToString();
            }
            catch (Exception) { }

            // The numbers, IMEI, MEID and the SIMs' subscriptions need READ_PHONE_STATE; without it
            // Android throws a SecurityException and the fields stay empty.
            try
            {
                // Throws without permission and is then left null. It can also be null or empty
                // when the SIM does not store the number.
                cellular.PhoneNumber = TelephonyManager.Line1Number;
            }
            catch (Exception) { }

            try
            {
                cellular.VoiceMailNumber = TelephonyManager.VoiceMailNumber;
            }
            catch (Exception) { }

            // The SIM list is built separately and is empty when the slot count cannot be read.
            cellular.Sims = ReadSims();

            // There is no default name here, unlike "wlan0" for Wi-Fi. Null makes FindInterface
            // return null, so ReadAddresses falls back to the link properties.
            string interfaceName = null;
            try
            {
                interfaceName = native?.LinkProperties?.InterfaceName;
            }
            catch (Exception) { }

            NetworkInterface machineInterface = FindInterface(machineInterfaces, interfaceName);

            cellular.Addresses = ReadAddresses(interfaceName, machineInterface, native?.LinkProperties);
            // A fresh DhcpInformation holding only the link's DNS servers. Lease, gateway and
            // netmask stay empty for cellular.
            cellular.DhcpInformation = new DhcpInformation();
            AddDnsServers(cellular.DhcpInformation, native?.LinkProperties);
            ReadByteCounts(machineInterface, out long? received, out long? sent);
            cellular.BytesReceived = received;
            cellular.BytesSent = sent;

            return cellular;
        }

        /// <summary>
        /// One entry per SIM slot. The operator of a slot comes from its active subscription, so a
        /// slot without a ready SIM, or without READ_PHONE_STATE, has none.
        /// </summary>
        private List<Sim> ReadSims()
        {
            // Empty when the slot count is 0 or cannot be read, so the loop below never runs.
            List<Sim> sims = new List<Sim>();
            int slots = 0;
            IList<SubscriptionInfo> subscriptions = null;

            try
            {
                // PhoneCount is the number of slots, so a dual-SIM phone yields two entries
                // whether or not both hold a SIM.
                slots = TelephonyManager.PhoneCount;
            }
            catch (Exception) { }

            try
            {
                // Null if the call throws, for example without READ_PHONE_STATE. Then no slot gets
                // an operator.
                subscriptions = SubscriptionManager.From(Context)?.ActiveSubscriptionInfoList;
            }
            catch (Exception) { }

            for (int slot = 0; slot < slots; slot++)
            {
                Sim sim = new Sim();

                try
                {
                    // Per-slot state. It stays at the Unknown default if the call throws.
                    sim.SimState = TelephonyManager.GetSimState(slot);
                }
                catch (Exception) { }

                try
                {
                    // Subscriptions are matched to slots by SimSlotIndex, not by their position in
                    // the list.
                    SubscriptionInfo subscription = subscriptions?.FirstOrDefault(o => o.SimSlotIndex == slot);
                    if (subscription != null)
                    {
                        sim.Operator = subscription.CarrierName;
                        // MCC and MNC are concatenated before parsing, so for example "123" and
                        // "45" are passed as "12345" together with the country ISO.
                        sim.MccMnc = NetworkUtilities.ParsePlmn(subscription.MccString + subscription.MncString, subscription.CountryIso)?.ToString();
                    }
                }
                catch (Exception) { }

                try
                {
                    // Fails without permission, and the field then stays null. The same holds for
                    // the MEID below.
                    sim.Imei = TelephonyManager.GetImei(slot);
                }
                catch (Exception) { }

                try
                {
                    sim.Meid = TelephonyManager.GetMeid(slot);
                }
                catch (Exception) { }

                // A Sim is added even when every read failed, so the list length always equals the
                // slot count.
                sims.Add(sim);
            }

            return sims;
        }

        #endregion Cellular

        #region Current network

        /// <summary>
        /// This machine's interfaces that are not down and hold an address, with their DNS servers
        /// and gateways, and the traffic of all but the loopback interface.
        /// </summary>
        private CurrentNetworkInformation ReadCurrentNetwork(List<NetworkInterface> machineInterfaces)
        {
            // Unlike the Wi-Fi and cellular sections, this covers every active machine interface
            // rather than one named link.
            CurrentNetworkInformation current = new CurrentNetworkInformation();
            long received = 0;
            long sent = 0;
            // Separates "no interface reported counts", which gives null, from a real total of 0.
            bool hasByteCounts = false;

            foreach (NetworkInterface networkInterface in machineInterfaces)
            {
                try
                {
                    // Only Down is skipped. Up, Unknown, Dormant and the other states are kept as
                    // long as the interface has an address.
                    if (networkInterface.OperationalStatus == OperationalStatus.Down)
                    {
                        continue;
                    }

                    // Passing null link properties limits this to what the machine itself reports
                    // for the interface.
                    NetworkAddresses addresses = ReadAddresses(networkInterface.Name, networkInterface, null);
                    // An interface without any IPv4 or IPv6 address is not listed, and its traffic
                    // is not counted.
                    if (addresses.IpV4Addresses.Count == 0 && addresses.IpV6Addresses.Count == 0)
                    {
                        continue;
                    }

                    current.Addresses.Add(addresses);
                    // Added right after its addresses in the same pass, so the same index in
                    // Addresses and DhcpInformations belongs to one interface. The list passed in
                    // holds only earlier interfaces.
                    current.DhcpInformations.Add(ReadMachineDhcp(networkInterface, current.DhcpInformations));

                    // Loopback traffic never leaves the device, so it stays out of the totals.
                    if (networkInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                    {
                        ReadByteCounts(networkInterface, out long? interfaceReceived, out long? interfaceSent);
                        received += interfaceReceived ?? 0;
                        sent += interfaceSent ?? 0;
                        // Example: interfaces reporting 100 and null received bytes give a total
                        // of 100 with hasByteCounts true. If both were null, the result stays
                        // null.
                        hasByteCounts |= interfaceReceived != null || interfaceSent != null;
                    }
                }
                catch (Exception) { }
            }

            // Null only when no counted interface reported statistics.
            current.BytesReceived = hasByteCounts ? received : (long?)null;
            current.BytesSent = hasByteCounts ? sent : (long?)null;

            return current;
        }

        /// <summary>
        /// The machine gives every interface the same resolver list, so a DNS server already listed
        /// for an earlier interface is not repeated.
        /// </summary>
        private static DhcpInformation ReadMachineDhcp(NetworkInterface networkInterface, List<DhcpInformation> earlier)
        {
            // Address, mask and gateway describe this one interface. The DNS lists hold only
            // servers not already listed for an earlier interface.
            DhcpInformation dhcp = new DhcpInformation();
            System.Net.NetworkInformation.IPInterfaceProperties properties = null;

            try
            {
                properties = networkInterface.GetIPProperties();
            }
            catch (Exception)
            {
                // Without IP properties, an empty entry is returned so the list still lines up
                // with Addresses.
                return dhcp;
            }

            try
            {
                // Only the first IPv4 unicast address is kept as the client address. IPv6
                // addresses appear only in the interface's NetworkAddresses.
                System.Net.NetworkInformation.UnicastIPAddressInformation ipv4 =
                    properties.UnicastAddresses.FirstOrDefault(o => o.Address.AddressFamily == AddressFamily.InterNetwork);
                dhcp.ClientIp4Address = ipv4?.Address.ToString();
                // Null when there is no IPv4 address or the platform gives no mask.
                dhcp.NetMask = ipv4?.IPv4Mask?.ToString();
            }
            catch (Exception) { }

            try
            {
                // The first IPv4 gateway. Null when the interface has none.
                dhcp.GatewayIpv4Address = properties.GatewayAddresses
                    .Select(o => o.Address)
                    .FirstOrDefault(o => o.AddressFamily == AddressFamily.InterNetwork)?.ToString();
            }
            catch (Exception) { }

            try
            {
                // Not every platform knows the DHCP server.
                dhcp.ServerIpv4Address = properties.DhcpServerAddresses
                    .FirstOrDefault(o => o.AddressFamily == AddressFamily.InterNetwork)?.ToString();
            }
            catch (Exception) { }

            try
            {
                // Each DNS address is formatted without a scope id by FormatIp, so the same server
                // reported on two interfaces compares equal as a string.
                foreach (IPAddress dns in properties.DnsAddresses)
                {
                    string address = FormatIp(dns);
                    bool isV4 = dns.AddressFamily == AddressFamily.InterNetwork;
                    if (earlier.Any(o => (isV4 ? o.DnsIpv4Addresses : o.DnsIpv6Addresses).Contains(address)))
                    {
                        continue;
                    }

                    List<string> list = isV4 ? dhcp.DnsIpv4Addresses : dhcp.DnsIpv6Addresses;
                    // This also removes duplicates within a single interface's own list.
                    if (!list.Contains(address))
                    {
                        list.Add(address);
                    }
                }
            }
            catch (Exception) { }

            return dhcp;
        }

        /// <summary>
        /// Starts the public IP and geolocation lookups unless earlier ones are still running. Each
        /// fills its fields when it answers; a failure or a timeout leaves them empty.
        /// </summary>
        private void StartInternetLookups()
        {
            // Locals keep the new tasks for the callbacks below, since the properties could in
            // principle be replaced by the time ApplyWhenAnswered runs.
            Task<NetUtilities.PublicIpResponse> publicIpLookup = null;
            Task<NetworkUtilities.GeoLocationResponse> geolocationLookup = null;

            lock (this)
            {
                // IsCompleted == false is true only for a task that exists and is still running. A
                // null task, before the first round, does not block the start.
                if (PublicIpLookup?.IsCompleted == false || GeolocationLookup?.IsCompleted == false)
                {
                    return;
                }

                // Task.Run, so that even the synchronous start of a request never runs on the
                // loading thread.
                PublicIpLookup = publicIpLookup = Task.Run(() => NetUtilities.GetPublicIp());
                // Both tasks are set in the same lock, so the running check above always sees the
                // pair as one round.
                GeolocationLookup = geolocationLookup = Task.Run(() => NetworkUtilities.GetGeolocation());
            }

            // Each callback runs under lock(this) inside ApplyWhenAnswered. It writes into
            // whichever CurrentNetworkInformation is in place when the answer arrives, which may
            // be one swapped in by a later Fill.
            ApplyWhenAnswered(publicIpLookup, response =>
            {
                // A failed or timed-out lookup passes null, which clears PublicIP instead of
                // keeping the carried-over value.
                AllNetworkInfoInternal.CurrentNetworkInformation.PublicIP = response?.IpAddress?.ToString();
            });

            ApplyWhenAnswered(geolocationLookup, response =>
            {
                NetworkUtilities.GeoLocation geolocation = response?.GeoLocation;
                // A response without a GeoLocation, or one whose Status is "fail", counts as no
                // answer, and every geolocation field is then set to null.
                bool success = geolocation != null && geolocation.Status != "fail";
                CurrentNetworkInformation current = AllNetworkInfoInternal.CurrentNetworkInformation;

                current.GeolocationIsp = success ? geolocation.ISP : null;
                current.GeolocationAsn = success ? geolocation.AS : null;
                // Blank parts are dropped before joining. Example: City "Springfield", an empty
                // RegionName and Country "Freedonia" give "Springfield, Freedonia".
                current.GeolocationLocation = success
                    ? string.Join(", ", new[] { geolocation.City, geolocation.RegionName, geolocation.Country }.Where(o => !string.IsNullOrWhiteSpace(o)))
                    : null;
                current.GeolocationLatitude = success ? geolocation.Latitude : null;
                current.GeolocationLongitude = success ? geolocation.Longitude : null;
                // Invariant formatting always uses "." as the decimal point, whatever the device's
                // culture. Example: 48.1 and 11.5 give "48.1, 11.5".
                current.GeolocationPositioning = success && geolocation.Latitude != null && geolocation.Longitude != null
                    ? FormattableString.Invariant($"{geolocation.Latitude}, {geolocation.Longitude}")
                    : null;
            });
        }

        /// <summary>
        /// Waits for the lookup in the background, up to the timeout, then applies its answer (null
        /// on failure or timeout) under the lock. Never throws.
        /// </summary>
        private async void ApplyWhenAnswered<T>(Task<T> lookup, Action<T> apply) where T : class
        {
            // Stays null when the lookup faults or times out, so apply receives null in both
            // cases.
            T response = null;

            try
            {
                // WaitAsync throws TimeoutException after five seconds but does not stop the
                // lookup. The task keeps running, which blocks new rounds until it ends.
                // ConfigureAwait(false) lets the rest continue on a pool thread.
                response = await lookup.WaitAsync(InternetLookupTimeout).ConfigureAwait(false);
            }
            catch (Exception)
            {
                // Observe a late failure too, so it never surfaces as an unobserved exception.
                _ = lookup.ContinueWith(o => o.Exception, TaskContinuationOptions.OnlyOnFaulted);
            }

            try
            {
                // The same lock as Fill and GetAllNetworkInfo, so a copy never shows half of the
                // geolocation fields updated.
                lock (this)
                {
                    apply(response);
                }
            }
            catch (Exception) { }
        }

        #endregion Current network

        #region Bluetooth

        /// <summary>
        /// Uses the default adapter only, with no context. Each property read is separate, so a
        /// missing permission leaves only that property at its default.
        /// </summary>
        private static BluetoothInformation ReadBluetooth()
        {
            BluetoothInformation bluetooth = new BluetoothInformation();
            BluetoothAdapter adapter = null;

            try
            {
                adapter = BluetoothAdapter.DefaultAdapter;
            }
            catch (Exception) { }

            // A device without an adapter reports IsSupported false and keeps every other default,
            // such as State.Off and ScanMode.None.
            bluetooth.IsSupported = adapter != null;
            if (adapter == null)
            {
                return bluetooth;
            }

            try
            {
                bluetooth.IsEnabled = adapter.IsEnabled;
            }
            catch (Exception) { }

            try
            {
                bluetooth.Name = adapter.Name;
            }
            catch (Exception) { }

            try
            {
                bluetooth.MacAddress = adapter.Address;
            }
            catch (Exception) { }

            try
            {
                bluetooth.ScanMode = adapter.ScanMode;
            }
            catch (Exception) { }

            try
            {
                bluetooth.State = adapter.State;
            }
            catch (Exception) { }

            try
            {
                // A null BondedDevices set counts as empty. If enumeration throws partway, the
                // devices added so far remain in the list.
                foreach (BluetoothDevice device in adapter.BondedDevices ?? new List<BluetoothDevice>())
                {
                    BluetoothKnownDevice knownDevice = new BluetoothKnownDevice();

                    // One try covers all of a device's fields, so a failure leaves the rest of
                    // that device at its defaults, but the device is still added.
                    try
                    {
                        knownDevice.Name = device.Name;
                        knownDevice.MacAddress = device.Address;
                        knownDevice.State = device.BondState;
                        knownDevice.DeviceType = device.Type;
                        // Null when the device reports no BluetoothClass.
                        knownDevice.DeviceClass = device.BluetoothClass?.DeviceClass;
                    }
                    catch (Exception) { }

                    bluetooth.BondedDevices.Add(knownDevice);
                }
            }
            catch (Exception) { }

            return bluetooth;
        }

        #endregion Bluetooth

        #region Helpers

        /// <summary>
        /// Called once per load. An empty list on failure means every section falls back to link
        /// data and reports no byte counts.
        /// </summary>
        private static List<NetworkInterface> GetMachineInterfaces()
        {
            try
            {
                return NetworkInterface.GetAllNetworkInterfaces().ToList();
            }
            catch (Exception)
            {
                return new List<NetworkInterface>();
            }
        }

        private static NetworkInterface FindInterface(List<NetworkInterface> machineInterfaces, string name)
        {
            // An empty or null name never matches, so the caller treats it the same as an
            // interface that does not exist.
            return string.IsNullOrEmpty(name)
                ? null
                : machineInterfaces.FirstOrDefault(o => string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Addresses of an interface: from the machine when it has an interface of that name,
        /// otherwise from the link the Android network reports.
        /// </summary>
        private static NetworkAddresses ReadAddresses(string name, NetworkInterface machineInterface, LinkProperties linkProperties)
        {
            // The name is kept even when no addresses can be read, so the entry always says which
            // interface it describes.
            NetworkAddresses addresses = new NetworkAddresses { Name = name };
            IEnumerable<IPAddress> ipAddresses = Enumerable.Empty<IPAddress>();

            try
            {
                if (machineInterface != null)
                {
                    // NetUtilities formats the hardware address bytes. The next line turns an
                    // empty result, or one of only zeros and colons, into null.
                    string mac = NetUtilities.FormatMacAddress(machineInterface.GetPhysicalAddress()?.GetAddressBytes());
                    // Loopback and tunnels have no hardware address (none, or all zeros).
                    addresses.MacAddress = string.IsNullOrEmpty(mac) || mac.All(o => o == '0' || o == ':') ? null : mac;
                    // ToList forces the enumeration inside the try block, so a failure there
                    // leaves the address list empty instead of throwing in the loop below.
                    ipAddresses = machineInterface.GetIPProperties().UnicastAddresses.Select(o => o.Address).ToList();
                }
                else if (linkProperties != null)
                {
                    // The raw bytes of each Java InetAddress become a .NET IPAddress. Four bytes
                    // give IPv4 and sixteen give IPv6.
                    ipAddresses = linkProperties.LinkAddresses.Select(o => new IPAddress(o.Address.GetAddress())).ToList();
                }
            }
            catch (Exception) { }

            // Each address is added in its own try block, so one that cannot be formatted drops
            // only itself.
            foreach (IPAddress ipAddress in ipAddresses)
            {
                try
                {
                    (ipAddress.AddressFamily == AddressFamily.InterNetwork ? addresses.IpV4Addresses : addresses.IpV6Addresses).Add(FormatIp(ipAddress));
                }
                catch (Exception) { }
            }

            return addresses;
        }

        /// <summary>
        /// Appends the link's DNS servers to the matching list, IPv4 or IPv6, skipping exact string
        /// duplicates. A null link adds nothing.
        /// </summary>
        private static void AddDnsServers(DhcpInformation dhcp, LinkProperties linkProperties)
        {
            try
            {
                foreach (Java.Net.InetAddress dns in linkProperties?.DnsServers ?? new List<Java.Net.InetAddress>())
                {
                    // The byte length decides the family: 4 bytes are IPv4, anything else goes to
                    // the IPv6 list.
                    byte[] bytes = dns.GetAddress();
                    List<string> list = bytes.Length == 4 ? dhcp.DnsIpv4Addresses : dhcp.DnsIpv6Addresses;
                    string address = NetUtilities.FormatIpAddress(bytes);
                    if (!list.Contains(address))
                    {
                        list.Add(address);
                    }
                }
            }
            catch (Exception) { }
        }

        /// <summary>Byte counts since the interface came up; null without a machine interface.</summary>
        private static void ReadByteCounts(NetworkInterface machineInterface, out long? received, out long? sent)
        {
            // Both counts start as null, so a missing interface or a throwing statistics call
            // yields null rather than 0.
            received = null;
            sent = null;

            try
            {
                if (machineInterface != null)
                {
                    // These are the counts the interface reports, taken together from one
                    // statistics object.
                    System.Net.NetworkInformation.IPInterfaceStatistics statistics = machineInterface.GetIPStatistics();
                    received = statistics.BytesReceived;
                    sent = statistics.BytesSent;
                }
            }
            catch (Exception) { }
        }

        /// <summary>Formats an address without an IPv6 scope id, as Android shows them.</summary>
        private static string FormatIp(IPAddress address) => NetUtilities.FormatIpAddress(address.GetAddressBytes());

        /// <summary>
        /// Zero stands for "not set" in DhcpInfo and becomes null. The cast to uint keeps all 32
        /// bits, so values that are negative as int still convert.
        /// </summary>
        private static string IntToIpString(int address) => address == 0 ? null : NetUtilities.IntToIp((uint)address).ToString();

        private static string PrefixLengthToNetmask(int prefixLength)
        {
            // C# uses only the low five bits of a shift count on uint, so shifting by 32 would act
            // as a shift by 0 and give mask 0. That is why 32 and above are handled first.
            // Example: 20 gives ~(0x00000FFF) = 0xFFFFF000, which is 255.255.240.0.
            uint mask = prefixLength >= 32 ? uint.MaxValue : ~(uint.MaxValue >> prefixLength);
            // The mask's bytes are taken from the highest byte down, in the order of dotted
            // notation.
            return new IPAddress(new[] { (byte)(mask >> 24), (byte)(mask >> 16), (byte)(mask >> 8), (byte)mask }).ToString();
        }

        #endregion Helpers

        #region Snapshot

        /// <summary>
        /// Holds the four sections of one snapshot. A new instance starts with an empty object in
        /// every section, never null.
        /// </summary>
        public class AllNetworkInfo
        {
            public WifiInformation WifiInformation { get; set; } = new WifiInformation();
            public CellularInformation CellularInformation { get; set; } = new CellularInformation();
            public CurrentNetworkInformation CurrentNetworkInformation { get; set; } = new CurrentNetworkInformation();
            public BluetoothInformation BluetoothInformation { get; set; } = new BluetoothInformation();

            public AllNetworkInfo() { }

            /// <summary>
            /// A deep copy. other and each of its sections must be non-null, since every section is
            /// passed to its own copy constructor.
            /// </summary>
            public AllNetworkInfo(AllNetworkInfo other)
            {
                WifiInformation = new WifiInformation(other.WifiInformation);
                CellularInformation = new CellularInformation(other.CellularInformation);
                CurrentNetworkInformation = new CurrentNetworkInformation(other.CurrentNetworkInformation);
                BluetoothInformation = new BluetoothInformation(other.BluetoothInformation);
            }
        }

        /// <summary>An interface's name, hardware address and IP addresses.</summary>
        public class NetworkAddresses
        {
            /// <summary>
            /// The interface name as the machine or link reports it. For Wi-Fi it may be the
            /// default "wlan0".
            /// </summary>
            public string Name { get; set; }
            public string MacAddress { get; set; }
            /// <summary>
            /// Formatted address strings. Both lists start empty and are never null after
            /// construction.
            /// </summary>
            public List<string> IpV4Addresses { get; set; } = new List<string>();
            public List<string> IpV6Addresses { get; set; } = new List<string>();

            public NetworkAddresses() { }

            public NetworkAddresses(NetworkAddresses other)
            {
                Name = other.Name;
                MacAddress = other.MacAddress;
                IpV4Addresses = new List<string>(other.IpV4Addresses);
                IpV6Addresses = new List<string>(other.IpV6Addresses);
            }
        }

        /// <summary>
        /// Shared by Wi-Fi, cellular and each current-network interface, which each fill a
        /// different subset of the fields.
        /// </summary>
        public class DhcpInformation
        {
            public string ServerIpv4Address { get; set; }
            public string ClientIp4Address { get; set; }
            public string GatewayIpv4Address { get; set; }
            public List<string> DnsIpv4Addresses { get; set; } = new List<string>();
            public List<string> DnsIpv6Addresses { get; set; } = new List<string>();
            public string NetMask { get; set; }
            /// <summary>
            /// Set only from the Wi-Fi DHCP lease. Cellular and machine interfaces leave it at 0.
            /// </summary>
            public int LeaseSeconds { get; set; }

            public DhcpInformation() { }

            public DhcpInformation(DhcpInformation other)
            {
                ServerIpv4Address = other.ServerIpv4Address;
                ClientIp4Address = other.ClientIp4Address;
                GatewayIpv4Address = other.GatewayIpv4Address;
                DnsIpv4Addresses = new List<string>(other.DnsIpv4Addresses);
                DnsIpv6Addresses = new List<string>(other.DnsIpv6Addresses);
                NetMask = other.NetMask;
                LeaseSeconds = other.LeaseSeconds;
            }
        }

        /// <summary>
        /// The Wi-Fi section. Nullable numbers stay null when the platform gives no usable value,
        /// rather than holding a placeholder.
        /// </summary>
        public class WifiInformation
        {
            public bool IsEnabled { get; set; }
            public bool IsAvailable { get; set; }
            public bool IsConnected { get; set; }
            public bool IsSsidHidden { get; set; }
            public string Ssid { get; set; }
            public string Bssid { get; set; }
            public string SecurityType { get; set; }
            /// <summary>
            /// Null whenever FrequencyMhz is null, because both are set together only for a
            /// positive frequency.
            /// </summary>
            public int? Channel { get; set; }
            /// <summary>dBm.</summary>
            public int? SignalStrength { get; set; }
            /// <summary>0 to 100 %.</summary>
            public int? SignalStrengthLevel { get; set; }
            public int? SpeedMbps { get; set; }
            public int? FrequencyMhz { get; set; }
            /// <summary>
            /// Never null: ReadWifi always assigns the result of ReadAddresses.
            /// </summary>
            public NetworkAddresses Addresses { get; set; } = new NetworkAddresses();
            public DhcpInformation DhcpInformation { get; set; } = new DhcpInformation();
            public long? BytesReceived { get; set; }
            public long? BytesSent { get; set; }

            public WifiInformation() { }

            public WifiInformation(WifiInformation other)
            {
                IsEnabled = other.IsEnabled;
                IsAvailable = other.IsAvailable;
                IsConnected = other.IsConnected;
                IsSsidHidden = other.IsSsidHidden;
                Ssid = other.Ssid;
                Bssid = other.Bssid;
                SecurityType = other.SecurityType;
                Channel = other.Channel;
                SignalStrength = other.SignalStrength;
                SignalStrengthLevel = other.SignalStrengthLevel;
                SpeedMbps = other.SpeedMbps;
                FrequencyMhz = other.FrequencyMhz;
                Addresses = new NetworkAddresses(other.Addresses);
                DhcpInformation = new DhcpInformation(other.DhcpInformation);
                BytesReceived = other.BytesReceived;
                BytesSent = other.BytesSent;
            }
        }

        /// <summary>
        /// One SIM slot. Its fields stay null when the slot has no subscription or the reads are
        /// refused.
        /// </summary>
        public class Sim
        {
            /// <summary>
            /// Unknown until GetSimState succeeds for the slot.
            /// </summary>
            public SimState SimState { get; set; } = SimState.Unknown;
            public string Operator { get; set; }
            public string MccMnc { get; set; }
            public string Imei { get; set; }
            public string Meid { get; set; }

            public Sim() { }

            public Sim(Sim other)
            {
                SimState = other.SimState;
                Operator = other.Operator;
                MccMnc = other.MccMnc;
                Imei = other.Imei;
                Meid = other.Meid;
            }
        }

        /// <summary>
        /// The cellular section. Addresses and DNS come from the mobile link, byte counts from the
        /// matching machine interface.
        /// </summary>
        public class CellularInformation
        {
            public bool IsAvailable { get; set; }
            public bool IsConnected { get; set; }
            public bool IsRoaming { get; set; }
            public bool IsFailover { get; set; }
            /// <summary>An Android.Telephony.NetworkType value.</summary>
            public int? NetworkType { get; set; }
            /// <summary>An Android.Telephony.PhoneType value.</summary>
            public int? PhoneType { get; set; }
            public string NetworkOperator { get; set; }
            public string NetworkMccMnc { get; set; }
            public string ExtraInfo { get; set; }
            public string PhoneNumber { get; set; }
            public string VoiceMailNumber { get; set; }
            /// <summary>
            /// One entry per slot, including empty slots. See ReadSims.
            /// </summary>
            public List<Sim> Sims { get; set; } = new List<Sim>();
            public NetworkAddresses Addresses { get; set; } = new NetworkAddresses();
            public DhcpInformation DhcpInformation { get; set; } = new DhcpInformation();
            public long? BytesReceived { get; set; }
            public long? BytesSent { get; set; }

            public CellularInformation() { }

            public CellularInformation(CellularInformation other)
            {
                IsAvailable = other.IsAvailable;
                IsConnected = other.IsConnected;
                IsRoaming = other.IsRoaming;
                IsFailover = other.IsFailover;
                NetworkType = other.NetworkType;
                PhoneType = other.PhoneType;
                NetworkOperator = other.NetworkOperator;
                NetworkMccMnc = other.NetworkMccMnc;
                ExtraInfo = other.ExtraInfo;
                PhoneNumber = other.PhoneNumber;
                VoiceMailNumber = other.VoiceMailNumber;
                // Each Sim is copied, so the copy's list shares no objects with the source.
                Sims = other.Sims.Select(o => new Sim(o)).ToList();
                Addresses = new NetworkAddresses(other.Addresses);
                DhcpInformation = new DhcpInformation(other.DhcpInformation);
                BytesReceived = other.BytesReceived;
                BytesSent = other.BytesSent;
            }
        }

        /// <summary>
        /// The machine-wide view: every active interface with addresses, totals of non-loopback
        /// traffic, and the Internet lookup results carried across loads.
        /// </summary>
        public class CurrentNetworkInformation
        {
            /// <summary>
            /// Written only by the public IP callback and carried over by Fill. Null before the
            /// first answer or after a failed lookup.
            /// </summary>
            public string PublicIP { get; set; }
            public string GeolocationIsp { get; set; }
            public string GeolocationAsn { get; set; }
            public string GeolocationLocation { get; set; }
            public string GeolocationPositioning { get; set; }
            /// <summary>
            /// Latitude and longitude are copied as given by the geolocation response.
            /// GeolocationPositioning combines them only when both are present.
            /// </summary>
            public float? GeolocationLatitude { get; set; }
            public float? GeolocationLongitude { get; set; }
            /// <summary>
            /// Paired by index with DhcpInformations. See ReadCurrentNetwork.
            /// </summary>
            public List<NetworkAddresses> Addresses { get; set; } = new List<NetworkAddresses>();
            public List<DhcpInformation> DhcpInformations { get; set; } = new List<DhcpInformation>();
            public long? BytesReceived { get; set; }
            public long? BytesSent { get; set; }

            public CurrentNetworkInformation() { }

            public CurrentNetworkInformation(CurrentNetworkInformation other)
            {
                PublicIP = other.PublicIP;
                GeolocationIsp = other.GeolocationIsp;
                GeolocationAsn = other.GeolocationAsn;
                GeolocationLocation = other.GeolocationLocation;
                GeolocationPositioning = other.GeolocationPositioning;
                GeolocationLatitude = other.GeolocationLatitude;
                GeolocationLongitude = other.GeolocationLongitude;
                // Both lists are rebuilt element by element, so the index pairing carries over to
                // the copy.
                Addresses = other.Addresses.Select(o => new NetworkAddresses(o)).ToList();
                DhcpInformations = other.DhcpInformations.Select(o => new DhcpInformation(o)).ToList();
                BytesReceived = other.BytesReceived;
                BytesSent = other.BytesSent;
            }
        }

        /// <summary>
        /// One bonded device. Its defaults, Bond.None and Unknown type, remain when its reads fail.
        /// </summary>
        public class BluetoothKnownDevice
        {
            public string Name { get; set; }
            public string MacAddress { get; set; }
            public Bond State { get; set; } = Bond.None;
            public BluetoothDeviceType DeviceType { get; set; } = BluetoothDeviceType.Unknown;
            /// <summary>
            /// Nullable, so "no class reported" is not confused with a real DeviceClass value.
            /// </summary>
            public DeviceClass? DeviceClass { get; set; }

            public BluetoothKnownDevice() { }

            public BluetoothKnownDevice(BluetoothKnownDevice other)
            {
                Name = other.Name;
                MacAddress = other.MacAddress;
                State = other.State;
                DeviceType = other.DeviceType;
                DeviceClass = other.DeviceClass;
            }
        }

        /// <summary>
        /// The Bluetooth section. IsSupported tells apart "no adapter" from "adapter off".
        /// </summary>
        public class BluetoothInformation
        {
            public bool IsSupported { get; set; }
            public bool IsEnabled { get; set; }
            public string Name { get; set; }
            public string MacAddress { get; set; }
            public ScanMode ScanMode { get; set; } = ScanMode.None;
            /// <summary>
            /// Starts at State.Off, which is also what a device without an adapter reports.
            /// </summary>
            public State State { get; set; } = State.Off;
            public List<BluetoothKnownDevice> BondedDevices { get; set; } = new List<BluetoothKnownDevice>();

            public BluetoothInformation() { }

            public BluetoothInformation(BluetoothInformation other)
            {
                IsSupported = other.IsSupported;
                IsEnabled = other.IsEnabled;
                Name = other.Name;
                MacAddress = other.MacAddress;
                ScanMode = other.ScanMode;
                State = other.State;
                // The bonded devices are copied one by one, so the copy shares no device objects
                // with the source.
                BondedDevices = other.BondedDevices.Select(o => new BluetoothKnownDevice(o)).ToList();
            }
        }

        #endregion Snapshot
    }
}
