/*
 * Builds a throwaway phone for tests: a unique temporary folder holding external storage with one
 * text file, a copy of the small APK with two extra archive entries, and a JSON device description
 * that callers can edit. Start writes that description to device.json and launches the app host
 * against it. StartLoaded also waits past the loading screen, and Dispose removes the whole
 * folder.
 */
using System;
using System.IO;
using System.IO.Compression;
using AndroidHost;
using Newtonsoft.Json.Linq;

namespace IxbeBex.Tests
{
    /// <summary>
    /// A phone written for one test run: a device file in a folder of its own, with a small APK,
    /// storage folders, and the app's files folder beside it.
    /// </summary>
    public sealed class TestPhone : IDisposable
    {
        /// <summary>
        /// A new GUID for each instance keeps concurrent or leftover phones from sharing a folder.
        /// </summary>
        public string Folder { get; } = Path.Combine(Path.GetTempPath(), "ixbebex-test-" + Guid.NewGuid().ToString("N"));
        public string FilesDir => Path.Combine(Folder, "files");
        public JObject Device { get; }

        /// <summary>
        /// The optional change callback runs after the default device is built, so a test can alter
        /// or remove any part of it before Start writes it out.
        /// </summary>
        public TestPhone(Action<JObject> change = null)
        {
            Directory.CreateDirectory(Path.Combine(Folder, "sdcard", "Download"));
            File.WriteAllText(Path.Combine(Folder, "sdcard", "Download", "todo.txt"), "buy milk");
            File.Copy(Path.Combine(AppContext.BaseDirectory, "Data", "small.apk"), Path.Combine(Folder, "small.apk"));
            // Only the copy is opened in Update mode, so the bundled test APK stays untouched; the
            // added entries are empty and are written when the archive is disposed.
            using (var zip = ZipFile.Open(Path.Combine(Folder, "small.apk"), ZipArchiveMode.Update))
            {
                zip.CreateEntry("assets/bin/Data/data.unity3d");
                zip.CreateEntry("lib/arm64-v8a/librealm-jni.so");
            }
            // Newtonsoft accepts the unquoted names and single-quoted strings here. The apk name
            // and the sdcard storage path match the file and folders created above, and the
            // doubled quotes around the configured SSID become literal quotes in the value.
            Device = JObject.Parse(@"{
              build: { model: 'Pixel 7', manufacturer: 'Google', brand: 'google', device: 'panther', supported64BitAbis: ['arm64-v8a'],
                version: { sdkInt: 33, release: '13', securityPatch: '2023-08-05' } },
              display: { widthPixels: 1080, heightPixels: 2400, densityDpi: 420, xdpi: 416, ydpi: 415 },
              memory: { total: 8589934592, available: 4294967296, threshold: 268435456 },
              permissions: [],
              environment: { root: 'system', data: 'data', downloadCache: 'cache', externalStorage: 'sdcard' },
              battery: { extras: { present: true, technology: 'Li-poly', level: 80, scale: 100, temperature: 250, voltage: 3900, status: 3, plugged: 0, health: 2 },
                properties: { ChargeCounter: 3100000, CurrentNow: -250000 } },
              sensors: [ { name: 'Test Accel Uncal', vendor: 'ACME', type: 35, stringType: 'android.sensor.accelerometer_uncalibrated', maximumRange: 78.4, resolution: 0.01,
                samples: [ [ 1, 2, 3, 0.1, 0.2, 0.3 ], [ 4, 5, 6, 0.1, 0.2, 0.3 ], [ 7, 8, 9, 0.1, 0.2, 0.3 ] ] } ],
              cameras: [ { id: '0', characteristics: { lensFacing: 1, sensorInfoPixelArraySize: '4000x3000', controlAeAvailableAntibandingModes: [ 1, 2 ] },
                parameters: { videoSnapshotSupported: true, jpegQuality: 93 } } ],
              codecs: [
                { name: 'test.vp8.decoder', types: { 'video/x-vnd.on2.vp8': { profileLevels: [ [ 1, 8 ] ], video: { widths: [ 2, 2048 ], heights: [ 2, 2048 ], frameRates: [ 0, 60 ] } } } },
                { name: 'test.vp9.decoder', types: { 'video/x-vnd.on2.vp9': { profileLevels: [ [ 4, 2048 ] ], video: { widths: [ 2, 4096 ], heights: [ 2, 4096 ], frameRates: [ 0, 60 ] } } } },
                { name: 'test.amrnb.decoder', types: { 'audio/3gpp': { audio: { bitrateRange: [ 4750, 12200 ], sampleRates: [ 8000 ] } } } },
                { name: 'test.opus.decoder', types: { 'audio/opus': { profileLevels: [ [ 1, 1 ] ], audio: { bitrateRange: [ 6000, 510000 ], sampleRateRanges: [ [ 8000, 48000 ] ] } } } } ],
              packages: [
                { packageName: 'com.example.small', label: 'Small App', versionName: '1.0', versionCode: 1, apk: 'small.apk', targetSdkVersion: 29, minSdkVersion: 21,
                  firstInstallTime: 1690000000000, requestedPermissions: [ 'android.permission.CAMERA' ] },
                { packageName: 'com.test.home', label: 'Test Home', versionName: '2', versionCode: 2, isSystem: true, isLauncher: true } ],
              connectivity: { networks: [ { type: 1, connected: true, linkProperties: { interfaceName: 'wlan-test', linkAddresses: [ '192.168.7.9/24' ] } } ] },
              wifi: { enabled: true, connectionInfo: { ssid: 'TestNet', bssid: 'b8:27:eb:00:00:01', frequency: 2437, rssi: -50, networkId: 1 },
                dhcpInfo: { ipAddress: '192.168.7.9', dns1: '192.168.7.1', dns2: '9.9.9.9', leaseDuration: 3600 },
                configuredNetworks: [ { ssid: '""TestNet""', networkId: 1, allowedKeyManagement: [ 1 ] } ] },
              telephony: { phoneType: 1, networkType: 13, line1Number: '+100200300', sims: [ { state: 5, carrierName: 'TestCarrier', mcc: '001', mnc: '01' } ] },
              bluetooth: { state: 12, scanMode: 21, name: 'Test Phone', bondedDevices: [ { name: 'Test Buds', address: '00:1b:63:00:00:02', bondState: 12, type: 1 } ] }
            }");
            change?.Invoke(Device);
        }

        public AppHost Start(string activity = "IxbeBex.MainActivity", string text = null)
        {
            var deviceFile = Path.Combine(Folder, "device.json");
            // The file is rewritten on each Start, so edits to Device made after construction
            // reach the next launch.
            File.WriteAllText(deviceFile, Device.ToString());
            // This class never creates the files folder; it only passes that path along with the
            // activity and the optional text.
            return AppHost.Start(deviceFile, FilesDir, activity, text);
        }

        /// <summary>MainActivity, past its loading screen.</summary>
        public AppHost StartLoaded()
        {
            var host = Start();
            // The wait command is sent before the host is returned, so callers get MainActivity
            // after its loading screen.
            host.Do("wait:1500");
            return host;
        }

        public void Dispose()
        {
            try
            {
                // The recursive delete removes the device file, APK and storage tree together. An
                // IOException, such as from a file still held open, is swallowed so disposal does
                // not fail the test, while other exceptions still propagate.
                Directory.Delete(Folder, true);
            }
            catch (IOException)
            {
            }
        }
    }
}
