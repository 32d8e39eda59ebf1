/*
 * Converts raw numbers and bytes into IP and MAC address forms, and finds the machine's public
 * address by downloading text from a web service and parsing it.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace NorvoNex.Utilities
{
    public class NetUtilities
    {
        /// <summary>
        /// The value is read lowest byte first, so 0x0100007F becomes 127.0.0.1.
        /// </summary>
        public static IPAddress IntToIp(uint ipAddress)
        {
            return new IPAddress(ipAddress);
        }

        public static string FormatMacAddress(byte[] macAddress)
        {
            if (macAddress == null)
            {
                return null;
            }

            // Each byte becomes two lowercase hex digits, so {0x0A, 0xFF} gives "0a:ff", and an
            // empty array gives an empty string.
            return string.Join(":", macAddress.Select(o => o.ToString("x2")));
        }

        public static string FormatIpAddress(byte[] ipAddressAsBytes)
        {
            return new IPAddress(ipAddressAsBytes).ToString();
        }

        public class PublicIpResponse
        {
            public object RequestId { get; set; }

            public IPAddress IpAddress { get; set; }
        }

        public static async Task<PublicIpResponse> GetPublicIp(object requestId = null)
        {
            PublicIpResponse ret = new PublicIpResponse
            {
                RequestId = requestId
            };

            string publicIp = await LoadStringFromUrl("https://api.ipify.org");
            // If the response does not parse as an address, IpAddress stays null while RequestId
            // is still returned.
            if (IPAddress.TryParse(publicIp, out IPAddress o))
            {
                ret.IpAddress = o;
            }

            return ret;
        }

        public static async Task<string> LoadStringFromUrl(string url)
        {
            using (HttpClient httpClient = new HttpClient())
            {
                return await httpClient.GetStringAsync(url);
            }
        }
    }
}
