/*
 * Checks that the network provider builds its Wi-Fi, Bluetooth, cellular and interface data from a
 * device description given as JSON. Load runs a fixed sequence: replace the device description,
 * optionally grant READ_PHONE_STATE, reset services, then create a provider, load it and read back
 * the combined result. Both tests go through Load, so each call starts again from a fresh
 * description. Loopback addresses come from the machine running the tests, not from the JSON.
 */
using System.Diagnostics;
using System.Linq;
using Android.Bluetooth;
using Android.Content;
using Android.Runtime;
using Newtonsoft.Json.Linq;
using SystemInformation.DataProvider;
using Xunit;

namespace IxbeBex.Tests
{
    /// <summary>
    /// xUnit runs tests in the same collection one after another, which matters because HostDevice
    /// is set through static calls that every test in this class relies on.
    /// </summary>
    [Collection("Device")]
    public class NetworkInformationTests
    {
        private static NetworkInformation.AllNetworkInfo Load(bool phoneState)
        {
            // The expected values in the tests are traced from these fields, for example Wi-Fi
            // frequency 5180 MHz maps to channel 36 (5000 + 5 × 36).
            HostDevice.Set(JObject.Parse(@"{
                permissions: [],
                connectivity: { networks: [ { type: 1, connected: true, linkProperties: { interfaceName: 'wlan-test', linkAddresses: [ '192.168.1.23/24' ] } } ] },
                wifi: { enabled: true,
                    connectionInfo: { ssid: 'HomeNet', frequency: 5180, rssi: -60, networkId: 3 },
                    dhcpInfo: { ipAddress: '192.168.1.23', gateway: '192.168.1.1', leaseDuration: 86400 },
                    configuredNetworks: [ { ssid: '""HomeNet""', networkId: 3, allowedKeyManagement: [ 1 ], allowedProtocols: [ 1 ] } ] },
                telephony: { phoneType: 1, sims: [ { state: 5, carrierName: 'Telekom.de', mcc: '262', mnc: '01' } ] },
                bluetooth: { state: 12, bondedDevices: [ { name: 'Headphones', address: '00:11:22:33:44:55', type: 1, deviceClass: 1048 } ] }
            }"));
            // Granted only after Set, so each Load either grants the permission or leaves the list
            // from the JSON empty.
            if (phoneState) HostDevice.Grant(Android.Manifest.Permission.ReadPhoneState);
            // Called after the description and permissions are in place and before the provider is
            // created, so the provider works against this call's state.
            ContextWrapper.ResetServices();

            var provider = new NetworkInformation(Android.App.Application.Context);
            var watch = Stopwatch.StartNew();
            provider.LoadInitialData(true, null);
            // The public IP and geolocation lookups run in the background and never hold the load.
            Assert.True(watch.ElapsedMilliseconds < 3000);
            // GetAllNetworkInfo is read only after LoadInitialData has returned.
            return provider.GetAllNetworkInfo();
        }

        [Fact]
        public void WifiBluetoothAndMachineInterfacesComeFromTheDeviceFileAndTheMachine()
        {
            var info = Load(false);
            Assert.Equal("HomeNet", info.WifiInformation.Ssid);
            Assert.Equal(36, info.WifiInformation.Channel);
            // The configured network matching networkId 3, with its single key-management and
            // protocol entry, is expected to read as WPA2-PSK.
            Assert.Equal("WPA2-PSK", info.WifiInformation.SecurityType);
            Assert.Equal("192.168.1.23", info.WifiInformation.DhcpInformation.ClientIp4Address);
            Assert.Equal(new[] { "192.168.1.23" }, info.WifiInformation.Addresses.IpV4Addresses);
            var device = Assert.Single(info.BluetoothInformation.BondedDevices);
            Assert.Equal(("Headphones", Bond.Bonded, DeviceClass.AudioVideoHeadphones), (device.Name, device.State, device.DeviceClass.Value));
            Assert.Contains("127.0.0.1", info.CurrentNetworkInformation.Addresses.Single(o => o.Name == "lo").IpV4Addresses);
        }

        [Fact]
        public void SimOperatorNeedsReadPhoneState()
        {
            // Without the permission the SIM is still listed but Operator stays null. With it, the
            // carrier name from the JSON shows through.
            Assert.Null(Assert.Single(Load(false).CellularInformation.Sims).Operator);
            Assert.Equal("Telekom.de", Assert.Single(Load(true).CellularInformation.Sims).Operator);
        }
    }
}
