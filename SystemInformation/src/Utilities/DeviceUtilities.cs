/*
 * Looks up device facts from embedded binary resources and the Android runtime. DeviceUtilities
 * turns a model string into a branding and marketing name by scanning a resource of records and
 * caching each hit. It also reads the default display's density once under a lock and fetches the
 * device serial through an API-level switch. MacVendorUtilities normalizes a MAC address, loads a
 * prefix-to-vendor resource into memory on first need, finds the longest known prefix, and caches
 * each full address it resolves. Both resource readers expect a 32-bit count followed by
 * length-prefixed strings, and both swallow read errors.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Reflection;
using Android.App;
using Android.Views;
using Android.Util;
using Newtonsoft.Json;
using Android.OS;
using System.Net.NetworkInformation;
using Android.Content;
using Android.Provider;
using Android.Media;
using Android.Runtime;
using Android.Content.PM;
using AndroidUtilities;
using System.Collections.Concurrent;

namespace SystemInformation.Utilities
{
    public class DeviceUtilities
    {
        static readonly object DefaultScreenDensityCacheLock = new object();
        /// <summary>
        /// Holds only models that were found. A model missing from the resource is never cached, so
        /// each call for it reads the whole resource again. Access here is not under any lock.
        /// </summary>
        static readonly Dictionary<string, DeviceModel> DeviceModelCache = new Dictionary<string, DeviceModel>();

        /// <summary>
        /// Null means either not yet read or every attempt so far has thrown; once a value is
        /// stored it is never replaced.
        /// </summary>
        static DisplayMetricsDensity? DefaultScreenDensityCache = null;

        /// <summary>
        /// Returns branding, a space and the marketing name, dropping the branding and space when
        /// branding is blank. Returns null when model is null or blank, absent from the resource,
        /// or has a blank marketing name. Example: a record with branding B and marketing name M
        /// gives "B M".
        /// </summary>
        public static string ModelToPopularName(string model)
        {
            if ((!string.IsNullOrWhiteSpace(model)) && (!DeviceModelCache.ContainsKey(model)))
            {
                var assy = Assembly.GetExecutingAssembly();
                // Picks the first manifest resource whose name contains this text; if there is
                // none, opening the stream fails and the outer catch leaves the cache unchanged.
                var resource = assy.GetManifestResourceNames().FirstOrDefault(o => o.Contains("supported_devices"));

                try
                {
                    using (var stream = assy.GetManifestResourceStream(resource))
                    {
                        using (var reader = new BinaryReader(stream))
                        {
                            // Resource layout: a 32-bit record count, then for each record four
                            // length-prefixed strings in the order branding, marketing name,
                            // device, model.
                            var count = reader.ReadInt32();
                            for(var i = 0; i < count; i++)
                            {
                                // An exception while reading one record is swallowed, and the loop
                                // goes on to the next index up to count.
                                try
                                {
                                    var retailBranding = reader.ReadString();
                                    var marketingName = reader.ReadString();
                                    var device = reader.ReadString();
                                    var deviceModel = reader.ReadString();
                                    // Ordinal, case-sensitive comparison; the scan stops at the
                                    // first matching record, so later records with the same model
                                    // are ignored.
                                    if (deviceModel == model)
                                    {
                                        var supportedDevice = new DeviceModel { RetailBranding = retailBranding, MarketingName = marketingName, Device = device, Model = deviceModel };
                                        DeviceModelCache.Add(model, supportedDevice);
                                        break;
                                    }
                                }
                                catch(Exception)
                                {
                                }
                            }


                            reader.Close();
                        }
                    }
                }
                catch (Exception)
                {

                }
            }

            // Null is tested first because Dictionary lookups throw on a null key; a
            // whitespace-only model passes this test but is never cached, so it yields null.
            var cachedModel = (model != null && DeviceModelCache.ContainsKey(model)) ? DeviceModelCache[model] : null;

            if ((cachedModel == null) || (string.IsNullOrWhiteSpace(cachedModel.MarketingName)))
            {
                return null;
            }

            return (string.IsNullOrWhiteSpace(cachedModel.RetailBranding) ? "" : cachedModel.RetailBranding + " ") + cachedModel.MarketingName;
        }

        public static DisplayMetricsDensity? GetDefaultScreenDensity()
        {
            lock (DefaultScreenDensityCacheLock)
            {
                if (DefaultScreenDensityCache == null)
                {
                    try
                    {
                        IWindowManager windowManager = Application.Context.GetSystemService(Context.WindowService).JavaCast<IWindowManager>();
                        DisplayMetrics displayMetrics = new DisplayMetrics();
                        windowManager.DefaultDisplay.GetRealMetrics(displayMetrics);

                        DefaultScreenDensityCache = displayMetrics.DensityDpi;
                    }
                    catch (Exception) { }
                }
            }

            // Read outside the lock; null if the display query has not yet succeeded, in which
            // case the next call tries again.
            return DefaultScreenDensityCache;
        }

        public class DeviceModel
        {
            public string RetailBranding { get; set; }
            public string MarketingName { get; set; }
            public string Device { get; set; }
            public string Model { get; set; }
        }

        /// <summary>
        /// Uses the API-level-appropriate serial call and returns an empty string if that call
        /// throws.
        /// </summary>
        public static string GetSerial()
        {
            try
            {
                // Android 8.0 (API level 26) and higher  
                if (Build.VERSION.SdkInt >= BuildVersionCodes.O)
                    return Build.GetSerial();
                else
                    return Build.Serial;
            }
            catch { }

            return "";
        }

        public static int NumberOfKnownDeviceModels = 37310;
    }



    public class MacVendorUtilities
    {
        /// <summary>
        /// Null until the first cache miss loads it from the resource.
        /// </summary>
        static Dictionary<string, string> MacVendorMap = null;
        static readonly Dictionary<string, string> MacVendorMatches = new Dictionary<string, string>();



        public static string MapMacAddressToVendor(string macAddress)
        {
            string vendor = null;

            // Null becomes empty, and ':' and '-' separators are removed and letters uppercased,
            // so "aa:bb:cc" and "AA-BB-CC" share one cache key.
            var mac = (macAddress ?? "").Replace(":", "").Replace("-", "").ToUpper();

            // Only addresses that resolved to a vendor are stored, so an address with no vendor
            // repeats the prefix scan on every call.
            if (MacVendorMatches.ContainsKey(mac))
            {
                vendor = MacVendorMatches[mac];
            }
            else
            {
                // Loaded once. The reader never returns null, so a failed load leaves an empty or
                // partial map that is not retried.
                if (MacVendorMap == null)
                {
                    MacVendorMap = ReadMacVendorMapFromResource();    
                }

                // Tries the longest prefix first, down to six characters. Example: "AABBCCDDEEFF"
                // tries lengths 12, 11 and so on down to 6, ending at "AABBCC". Input shorter than
                // six characters skips the loop and returns null.
                for(var i = mac.Length; i >= 6; i--)
                {
                    var subMac = mac.Substring(0, i);
                    if (MacVendorMap.ContainsKey(subMac))
                    {
                        vendor = MacVendorMap[subMac];
                        MacVendorMatches[mac] = vendor;
                        break;
                    }
                }
            }

            return vendor;
        }



        static Dictionary<string, string> ReadMacVendorMapFromResource()
        {
            var map = new Dictionary<string, string>();

            try
            {
                var assy = Assembly.GetExecutingAssembly();
                var resource = assy.GetManifestResourceNames().FirstOrDefault(o => o.Contains("mac_vendor_map"));

                using (var stream = assy.GetManifestResourceStream(resource))
                {
                    using (var reader = new BinaryReader(stream))
                    {
                        // Resource layout: a 32-bit pair count, then for each pair a prefix string
                        // and a vendor string; the count also presizes the dictionary.
                        var count = reader.ReadInt32();

                        map = new Dictionary<string, string>(count);

                        for (var i = 0; i < count; i++)
                        {
                            try
                            {
                                var mac = reader.ReadString();
                                var vendor = reader.ReadString();

                                // Add throws on a repeated prefix, and the per-record catch skips
                                // it, so the first vendor seen for a prefix is the one kept.
                                map.Add(mac, vendor);
                            }
                            catch (Exception) { }
                        }
                    }
                }
            }
            catch (Exception) { }

            // Holds whatever pairs were read before any failure, or an empty map if the resource
            // could not be opened.
            return map;
        }

        public static int NumberOfKnownMacVendors = 46455;
    }
}
