/*
 * Network helpers for display. Two lookups walk ConnectivityManager's networks and bundle a
 * match's Network, NetworkInfo and LinkProperties. Small pure functions turn Wi-Fi configuration,
 * radio frequencies and PLMN codes into text. GetGeolocation asks a public IP geolocation service
 * where the device's public address is and maps the JSON onto GeoLocation. Failures are mostly
 * swallowed and show up as null fields or null results rather than exceptions.
 */
using System;
using System.Net;
using System.Threading.Tasks;

using Android.Net;
using Android.Net.Wifi;

using Newtonsoft.Json;

using Boolean = Java.Lang.Boolean;

namespace SystemInformation.Utilities
{
	public class NetworkUtilities
	{
		public class NativeNetworkInformation
		{
			public Network                  Network           { get; set; } = null;
			public NetworkInfo              NetworkInfo       { get; set; } = null;
			public LinkProperties           LinkProperties    { get; set; } = null;
		}

		public class GeoLocationResponse
		{
			public object        RequestId          { get; set; }         = default;
			public GeoLocation   GeoLocation        { get; set; }         = null;
		}

		public class GeoLocation
		{
			/// <summary>
			/// The JsonProperty names map the service's camelCase JSON keys onto these properties;
			/// Latitude and Longitude are nullable so absent coordinates stay null.
			/// </summary>
			[JsonProperty( PropertyName = "as" )]
			public string AS                { get; set; } = null;

			[JsonProperty( PropertyName = "city" )]
			public string City              { get; set; } = null;

			[JsonProperty( PropertyName = "country" )]
			public string Country           { get; set; } = null;

			[JsonProperty( PropertyName = "countryCode" )]
			public string CountryCode       { get; set; } = null;

			[JsonProperty( PropertyName = "isp" )]
			public string ISP               { get; set; } = null;

			[JsonProperty( PropertyName = "lat" )]
			public float?  Latitude         { get; set; } = null;

			[JsonProperty( PropertyName = "lon" )]
			public float?  Longitude        { get; set; } = null;

			[JsonProperty( PropertyName = "org" )]
			public string Organization      { get; set; } = null;

			[JsonProperty( PropertyName = "query" )]
			public string Query             { get; set; } = null;

			[JsonProperty( PropertyName = "region" )]
			public string Region            { get; set; } = null;

			[JsonProperty( PropertyName = "regionName" )]
			public string RegionName        { get; set; } = null;

			[JsonProperty( PropertyName = "status" )]
			public string Status            { get; set; } = null;

			[JsonProperty( PropertyName = "timezone" )]
			public string Timezone          { get; set; } = null;

			[JsonProperty( PropertyName = "zip" )]
			public string ZipCode           { get; set; } = null;
		}

		/// <summary>
		/// Returns the first network whose NetworkInfo type equals connectivityType, or null when
		/// none does. LinkProperties are fetched in their own try, so a failure there still returns
		/// the match, with LinkProperties left null.
		/// </summary>
		public static NativeNetworkInformation NativeNetworkInformationByType( ConnectivityManager connectivityManager, ConnectivityType connectivityType )
		{
			foreach( var network in connectivityManager.GetAllNetworks() )
			{
				var info = connectivityManager.GetNetworkInfo( network );

				if( info.Type == connectivityType )
				{
					var result = new NativeNetworkInformation()
					{
						Network = network,
						NetworkInfo = info
					};

					try
					{
						result.LinkProperties = connectivityManager.GetLinkProperties( network );
					}
					catch( Exception exc )
					{
					}

					return result;
				}
			}

			return null;
		}

		/// <summary>
		/// Matches on the LinkProperties interface name, ignoring case. Each network sits in its
		/// own try, so one that throws is skipped and the scan goes on. The outer try covers
		/// GetAllNetworks itself.
		/// </summary>
		public static NativeNetworkInformation NativeNetworkInformationByInterface( ConnectivityManager connectivityManager, string interfaceName )
		{
			try
			{
				foreach( var network in connectivityManager.GetAllNetworks() )
				{
					try
					{
						var info = connectivityManager.GetNetworkInfo( network );
						var link = connectivityManager.GetLinkProperties( network );

						if( string.Equals( link.InterfaceName, interfaceName, StringComparison.InvariantCultureIgnoreCase ) )
						{
							return new NativeNetworkInformation()
							{
								Network = network,
								NetworkInfo = info,
								LinkProperties = link
							};
						}
					}
					catch( Exception exc )
					{
					}
				}
			}
			catch( Exception exc )
			{
			}

			return null;
		}

		/// <summary>
		/// Reads four flags, each in its own try, so one failing read leaves only that flag false;
		/// a null config leaves all four false and returns null. PSK outranks EAP, which outranks
		/// WEP. For example, PSK plus RSN gives "WPA2-PSK", PSK plus EAP gives "WPA-EAP-PSK", and
		/// EAP alone gives "WPA-EAP".
		/// </summary>
		public static string GetSecurityType( WifiConfiguration config )
		{
			var supportPSK = false;
			var support8021x = false;
			var supportWEP = false;
			var supportWPA2 = false;

			try
			{
				supportPSK = config?.AllowedKeyManagement.Get( (int) KeyManagementType.WpaPsk ) ?? false;
			}
			catch( Exception exc )
			{
			}

			try
			{
				support8021x = ( config?.AllowedKeyManagement.Get( (int) KeyManagementType.WpaEap ) == true ||
				                 ( config?.AllowedKeyManagement.Get( (int) KeyManagementType.Ieee8021x ) ?? false ) );
			}
			catch( Exception exc )
			{
			}

			try
			{
				// WEP counts only when at least one key slot exists and the first slot is
				// non-null.
				supportWEP = config?.WepKeys?.Count >= 1 && config.WepKeys[0] != null;
			}
			catch( Exception exc )
			{
			}

			try
			{
				// An RSN protocol flag marks WPA2, which adds a "2" to the PSK label.
				supportWPA2 = config?.AllowedProtocols.Get( (int) ProtocolType.Rsn ) ?? false;
			}
			catch( Exception exc )
			{
			}

			if( supportPSK )
			{
				return "WPA" + 
					   ( supportWPA2
						? "2"
						: "" ) +
				       ( support8021x
					    ? "-EAP"
					    : "" ) +
				       "-PSK";
			}
			else if( support8021x )
			{
				return "WPA-EAP";
			}
			else if( supportWEP )
			{
				return "WEP";
			}

			return null;
		}

		/// <summary>
		/// Converts an 802.11 centre frequency in MHz to a channel number. 2412 gives (2412-2407)/5
		/// = 1, the special case 2484 gives 14, and 5180 gives 5180/5-1000 = 36. Results of zero or
		/// below, as for 0 or 5000 MHz, return null.
		/// </summary>
		public static int? Ieee80211FrequencyToChannel( int freq )
		{
			int channel = 0;

			if( freq == 2484 )
			{
				channel = 14;
			}
			else if( freq < 2484 )
			{
				channel = ( freq - 2407 ) / 5;
			}
			else
			{
				channel = freq / 5 - 1000;
			}

			return channel > 0 ? (int?) channel : null;
		}

		public class Plmn
		{
			public string Mcc      { get; set; } = null;
			public string Mnc      { get; set; } = null;
			public string Country  { get; set; } = null;

			public override string ToString()
			{
				// Mcc 310 and Mnc 260 with a blank Country render as "310/260"; a non-blank
				// Country is appended in brackets.
				return Mcc + "/" + Mnc + ( !string.IsNullOrWhiteSpace( Country ) ? " (" + Country + ")" : "" );
			}
		}

		/// <summary>
		/// Accepts only 5- or 6-character codes and splits them after the third character. "310260"
		/// gives MCC 310 and MNC 260, and "26201" gives 262 and 01. Other lengths and empty input
		/// give null.
		/// </summary>
		public static Plmn ParsePlmn( string plmn, string country )
		{
			Plmn result = null;

			if( !string.IsNullOrEmpty( plmn ) && ( plmn.Length == 5 || plmn.Length == 6 ) )
			{
				result = new Plmn()
				{
					Mcc     = plmn.Substring( 0, 3 ),
					Mnc     = plmn.Substring( 3 ),
					Country = country
				};
			}

			return result;
		}

		/// <summary>
		/// Null, zero or negative input gives "-", and a positive value outside the listed bands
		/// shows as the bare number, so 900 gives "900". A null value also fails every range test,
		/// because lifted comparisons with null are false.
		/// </summary>
		public static string BeautifyFrequency( int? frequency )
		{
			var ret = frequency > 0 ? frequency?.ToString() : "-";

			if( frequency >= 2400 && frequency <= 2500 )
			{
				ret = "2.4 GHz (802.11b/g/n)";
			}
			
			else if( frequency >= 3600 && frequency <= 3700 )
			{
				ret = "3.65 GHz (802.11y)";
			}
			
			else if( frequency >= 4900 && frequency <= 4990 )
			{
				ret = "4.9 GHz (802.11j)";
			}
			
			else if( frequency >= 5000 && frequency <= 5999 )
			{
				ret = "5 GHz (802.11a/h/j/n/ac/ax)";
			}

			return ret;
		}

		/// <summary>
		/// Always returns a response carrying requestId. GeoLocation stays null when the download
		/// throws, the body is blank or the JSON cannot be parsed.
		/// </summary>
		public static async Task<GeoLocationResponse> GetGeolocation( object requestId = null )
		{
			var ret = new GeoLocationResponse()
			{
				RequestId = requestId
			};

			try
			{
				using( var webClient = new WebClient() )
				{
					var json = await webClient.DownloadStringTaskAsync( new System.Uri( "http://ip-api.com/json" ) );

					if( !string.IsNullOrWhiteSpace( json ) )
					{
						try
						{
							ret.GeoLocation = JsonConvert.DeserializeObject<GeoLocation>( json );
						}
						catch( Exception exc )
						{
						}
					}
				}
			}
			catch( Exception exc )
			{
			}
			return ret;
		}
	}
}
