/*
 * Runs the whole app against a simulated phone. Each test creates a TestPhone and starts an
 * activity through its host. It drives the app with text commands such as toolbar:, tap:, type:,
 * menu:, press:, wait:, pause, resume, back, grant and deny. Afterwards it checks the text form of
 * the screen, where table rows read "key | value" and toasts, dialogs, popups, intents and
 * clipboard contents appear as marked lines. Device values come from the JSON in HostDevice.Data,
 * and tests change it between commands to simulate new readings. The phone is disposed by using,
 * and the class stays in the Device collection because that device state is global.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using Android.Runtime;
using Android.Widget;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IxbeBex.Tests
{
    /// <summary>One short test a job of the app, driven through the host as the start command drives it.</summary>
    [Collection("Device")]
    public class JobTests
    {
        [Fact]
        public void StartShowsTheLoadingTextThenTheTabs()
        {
            // Start shows the loading text at once. wait:2500 then advances time so loading
            // completes and the first tab replaces it.
            using var phone = new TestPhone();
            var host = phone.Start();
            Assert.Contains("Loading data", host.Screen());
            host.Do("wait:2500");
            var screen = host.Screen();
            Assert.DoesNotContain("Loading data", screen);
            // The first tab shows the device name and total RAM from the device JSON.
            Assert.Contains("Name | Google Pixel 7", screen);
            Assert.Contains("Ram Total | 8192 MB", screen);
        }

        /// <summary>
        /// Each row names a toolbar item, an optional section to expand by tapping its name, and a
        /// regex the screen must match after one second. Some patterns accept two outcomes, such as
        /// a frequency or "-" for a core, and values or "Access denied" for thermal.
        /// </summary>
        [Theory]
        [InlineData("menu_tab_system", null, @"Android Version \| 13 \(Tiramisu\)[\s\S]*Uptime \| \d")]
        [InlineData("menu_tab_apps", null, @"Small App \| com\.example\.small")]
        [InlineData("menu_tab_cpu", null, @"Core 1 \| (-|\d+ MHz)")]
        [InlineData("menu_tab_network", "Wifi", @"SSID \| TestNet")]
        [InlineData("menu_tab_cameras", null, @"Back camera")]
        [InlineData("menu_tab_battery", null, @"Current meter \| -250 mA")]
        [InlineData("menu_tab_thermal", null, @"Thermal\n  (Access denied|.* \| \d)")]
        [InlineData("menu_tab_sensors", "Test Accel Uncal", @"Estimated bias")]
        [InlineData("menu_tab_codecs", null, @"test\.vp9\.decoder")]
        [InlineData("menu_tab_directories_and_files", "Directories", @"Download \| .*sdcard/Download")]
        public void EachTabShowsTheDevicesValues(string tab, string expand, string expected)
        {
            using var phone = new TestPhone();
            // Unlike the first test, these tests begin with StartLoaded and never check for the
            // loading text.
            var host = phone.StartLoaded();
            host.Do("toolbar:" + tab);
            // The expand step runs only for tabs whose values sit inside a collapsed section.
            if (expand != null) host.Do("tap:" + expand);
            host.Do("wait:1000");
            Assert.Matches(expected, host.Screen());
        }

        [Fact]
        public void BatteryCountersAreShownInMilliUnitsAndUpdateWhileResumed()
        {
            using var phone = new TestPhone();
            var host = phone.StartLoaded();
            host.Do("toolbar:menu_tab_battery");
            var screen = host.Screen();
            // The battery counters are shown in milli-units, as mAh here.
            Assert.Contains("Remaining Capacity | 3100 mAh", screen);
            Assert.Contains("Level | 80.0% (Discharging)", screen);
            // Writing a new level into the device JSON changes what the app reads, and one second
            // later the tab shows 79 without any refresh command.
            HostDevice.Data["battery"]["extras"]["level"] = 79;
            host.Do("wait:1000");
            Assert.Contains("Level | 79.0% (Discharging)", host.Screen());
            // The update loop stops while paused and starts again on resume.
            host.Do("pause");
            HostDevice.Data["battery"]["extras"]["level"] = 78;
            // While paused, two seconds pass, yet the screen must still show the old level 79.
            host.Do("wait:2000");
            Assert.Contains("Level | 79.0% (Discharging)", host.Screen());
            host.Do("resume");
            // Resume refreshes the value at once, with no wait command needed.
            Assert.Contains("Level | 78.0% (Discharging)", host.Screen());
        }

        [Fact]
        public void TheShownTabsItemScrollsItToTheTopAndBackIsIgnored()
        {
            using var phone = new TestPhone();
            var host = phone.StartLoaded();
            host.Do("toolbar:menu_tab_battery");
            // The scroll view is found from the tab's title text: two parents up, then the second
            // child.
            var scroll = (ScrollView)host.Find("Battery").Parent.Parent.GetChildAt(1);
            scroll.ScrollTo(0, 400);
            // Selecting the tab that is already shown must scroll it back to the top, 0.
            host.Do("toolbar:menu_tab_battery");
            Assert.Equal(0, scroll.ScrollY);
            // Back must neither finish the activity nor change the shown tab.
            host.Do("back");
            Assert.False(host.Activity.IsFinishing);
            Assert.Contains("Health | Good", host.Screen());
        }

        [Fact]
        public void SensorValuesUpdateLive()
        {
            using var phone = new TestPhone();
            var host = phone.StartLoaded();
            host.Do("toolbar:menu_tab_sensors");
            host.Do("tap:Test Accel Uncal");
            host.Do("wait:1000");
            var first = host.Screen();
            host.Do("wait:1000");
            var second = host.Screen();
            // The first indented X row is the measured value, which changes between the two reads.
            // The bias row below it stays at 0.1000.
            string MeasuredX(string screen) => screen.Split('\n').First(line => line.StartsWith("  X | "));
            Assert.NotEqual(MeasuredX(first), MeasuredX(second));
            Assert.Contains("Estimated bias\n  X | 0.1000 m/s²", second);
        }

        [Fact]
        public void CodecsShowProfileAndLevelNames()
        {
            // An encoder is added to the codecs list before start. Its single bitrate mode must
            // appear as the CBR FD label in the expectation below.
            using var phone = new TestPhone(device => ((JArray)device["codecs"]).Add(JObject.Parse(
                @"{ name: 'test.avc.encoder', isEncoder: true, types: { 'video/avc': { encoder: { complexityRange: [ 0, 0 ], qualityRange: [ 0, 100 ], bitrateModes: [ 3 ] },
                    video: { widths: [ 2, 1920 ], heights: [ 2, 1080 ], frameRates: [ 0, 60 ] } } } }")));
            var host = phone.StartLoaded();
            host.Do("toolbar:menu_tab_codecs");
            // Each codec must be expanded by tapping its name before its profile and level rows
            // appear.
            host.Do("tap:test.vp8.decoder");
            host.Do("tap:test.vp9.decoder");
            host.Do("tap:test.avc.encoder");
            var video = host.Screen();
            Assert.Contains("VP8 Main : Version 3", video);
            Assert.Contains("VP9 Profile 2 : Level 6", video);
            Assert.Contains("Bit rate modes | CBR FD (Constant bitrate with frame drops)", video);
            // The audio list sits behind a selector button whose caption carries the count, 2.
            host.Do("tap:Audio codecs (2)");
            host.Do("tap:test.amrnb.decoder");
            host.Do("tap:test.opus.decoder");
            var audio = host.Screen();
            // An AMR-NB decoder is shown by its profile type, and its sample-rate range is shown
            // in kHz.
            Assert.Contains("Profile type | AMR-NB", audio);
            Assert.Contains("Sample rates | 8 - 48 kHz", audio);
            // The Opus profile has no name, so the hex fallback appears, as the label tests
            // expect.
            Assert.Contains("Opus (0x1)", audio);
        }

        [Fact]
        public void NetworkShowsWifiCellularBluetoothAndThisMachinesInterfaces()
        {
            using var phone = new TestPhone();
            var host = phone.StartLoaded();
            host.Do("toolbar:menu_tab_network");
            host.Do("tap:Wifi");
            host.Do("tap:Cellular");
            host.Do("tap:Bluetooth");
            var screen = host.Screen();
            Assert.Contains("Channel | 6", screen);
            // Both addresses appear on consecutive lines inside one value.
            Assert.Contains("192.168.7.1\n9.9.9.9", screen);
            Assert.Contains("Test Buds", screen);
            Assert.Contains("Interface | lo", screen);
            // Without the phone-state permission, the number shows "Permission needed" instead of
            // a value.
            Assert.Contains("Phone number | Permission needed", screen);
            // Changing the SSID in the device JSON must reach the open Wifi section within one
            // second.
            HostDevice.Data["wifi"]["connectionInfo"]["ssid"] = "OtherNet";
            host.Do("wait:1000");
            Assert.Contains("SSID | OtherNet", host.Screen());
        }

        [Fact]
        public void RefreshToastsNewAndRemovedApps()
        {
            using var phone = new TestPhone();
            var host = phone.StartLoaded();
            host.Do("toolbar:menu_tab_apps");
            var packages = (JArray)HostDevice.Data["packages"];
            // Removing the first package, the one labelled "Small App", and adding one new package
            // must produce one new and one removed app. The toast reports both counts on two
            // lines.
            packages.RemoveAt(0);
            packages.Add(JObject.Parse("{ packageName: 'com.example.fresh', label: 'Fresh App', versionName: '1', versionCode: 1 }"));
            // The refresh menu item reloads the list on the apps tab currently shown.
            host.Do("menu:menu_refresh");
            var screen = host.Screen();
            Assert.Contains("toast: 1 new app found\n1 app removed", screen);
            Assert.Contains("Fresh App", screen);
            Assert.DoesNotContain("Small App", screen);
        }

        [Fact]
        public void AboutShowsTheAppAndItsVersion()
        {
            using var phone = new TestPhone();
            var host = phone.StartLoaded();
            host.Do("menu:menu_about");
            // The about text uses the same "name (code)" version format as GetAppVersion.
            Assert.Contains("IxbeBex 1.0 (1)", host.Screen());
            host.Do("press:OK");
            // Pressing OK closes the dialog, so no dialog marker remains.
            Assert.DoesNotContain("== dialog", host.Screen());
        }

        [Fact]
        public void ExportWritesThePdfAndSharesIt()
        {
            using var phone = new TestPhone();
            var host = phone.StartLoaded();
            // Export first shows a "Preparing export" status while its steps are queued.
            host.Do("menu:menu_export");
            Assert.Contains("Exporting: Preparing export", host.Screen());
            // 60 seconds of simulated time lets every tab's page finish before the result is
            // checked.
            host.Do("wait:60000");
            // Single requires exactly one PDF in the app's pdfs folder.
            var pdf = Directory.GetFiles(Path.Combine(phone.FilesDir, "pdfs"), "*.pdf").Single();
            var screen = host.Screen();
            // Sharing appears as a SEND intent of PDF type whose data names the file under /pdfs/.
            Assert.Contains("action=android.intent.action.SEND, type=application/pdf", screen);
            Assert.Contains("/pdfs/" + Path.GetFileName(pdf), screen);
            // The PDF must hold values from more than one tab: the device name and the Wifi SSID.
            var text = PdfText(pdf);
            Assert.Contains("Google Pixel 7", text);
            Assert.Contains("TestNet", text);
        }

        [Fact]
        public void CameraValuesNeedThePermissionAndArriveWhenItIsGranted()
        {
            using var phone = new TestPhone();
            var host = phone.StartLoaded();
            host.Do("toolbar:menu_tab_cameras");
            host.Do("tap:Back camera");
            // Until the camera permission is granted, the value rows show "Permission needed".
            Assert.Contains("Has video snapshot? | Permission needed", host.Screen());
            // Tapping the "Permission needed" text starts the camera permission request.
            host.Do("tap:Permission needed");
            Assert.Contains("permission request: android.permission.CAMERA", host.Screen());
            host.Do("deny");
            // After a denial, tapping again shows the "Permission needed" dialog, which OK closes.
            host.Do("tap:Permission needed");
            Assert.Contains("== dialog: Permission needed ==", host.Screen());
            host.Do("press:OK");
            // After grant and one second, the real value replaces the placeholder text.
            host.Do("grant");
            host.Do("wait:1000");
            Assert.Contains("Has video snapshot? | Yes", host.Screen());
        }

        [Fact]
        public void ADeniedPhoneStatePermissionShowsTheDeniedDialog()
        {
            using var phone = new TestPhone();
            var host = phone.StartLoaded();
            host.Do("toolbar:menu_tab_network");
            host.Do("tap:Cellular");
            host.Do("tap:Permission needed");
            host.Do("deny");
            // Denying this request shows the "Permission denied" dialog, and the value stays
            // "Permission needed".
            Assert.Contains("== dialog: Permission denied ==", host.Screen());
            Assert.Contains("Phone number | Permission needed", host.Screen());
        }

        [Fact]
        public void AppsSearchSystemAppsDetailsAndManifest()
        {
            using var phone = new TestPhone();
            var host = phone.StartLoaded();
            host.Do("toolbar:menu_tab_apps");
            // A search term with no match hides every app, while "small" brings back Small App.
            host.Do("type:nothing-like-this");
            Assert.DoesNotContain("Small App", host.Screen());
            host.Do("type:small");
            Assert.Contains("Small App", host.Screen());
            // System apps stay hidden even when they match the search, until "Show system apps" is
            // tapped.
            Assert.DoesNotContain("Test Home", host.Screen());
            // An empty type: clears the search.
            host.Do("type:");
            host.Do("tap:Show system apps");
            Assert.Contains("Test Home | com.test.home", host.Screen());
            // The details view lists the engine, a detected library and requested permissions, so
            // a short wait lets it load.
            host.Do("tap:Small App");
            host.Do("wait:500");
            var details = host.Screen();
            Assert.Contains("Engine | Unity", details);
            Assert.Contains("Realm", details);
            Assert.Contains("android.permission.CAMERA", details);
            // Icons are tapped by their drawable name: one opens the manifest popup, which the
            // close button dismisses.
            host.Do("tap:manifest_48dp");
            Assert.Contains("package=\"com.example.small\"", host.Screen());
            host.Do("tap:popupwindow_btn_close");
            Assert.DoesNotContain("== popup", host.Screen());
            // The play icon launches the app through a MAIN intent.
            host.Do("tap:ic_play_circle_filled_white_48dp");
            Assert.Contains("intent: Intent(action=android.intent.action.MAIN", host.Screen());
        }

        [Fact]
        public void FilesTabCopiesAFileToTheClipboard()
        {
            using var phone = new TestPhone();
            var host = phone.StartLoaded();
            host.Do("toolbar:menu_tab_directories_and_files");
            // Tapping a file path loads its contents, which needs a short wait.
            host.Do("tap:/proc/meminfo");
            host.Do("wait:500");
            // The clipboard icon shows a toast, and the clipboard line shows the path followed by
            // the file's text.
            host.Do("tap:ic_clipboard_white_48dp");
            var screen = host.Screen();
            Assert.Contains("toast: Text copied to clipboard.", screen);
            Assert.Contains("clipboard: /proc/meminfo: MemTotal:", screen);
        }

        [Fact]
        public void APhoneWithoutCamerasShowsAnEmptyCamerasTab()
        {
            // Removing the cameras key before start gives a device with no cameras.
            using var phone = new TestPhone(device => device.Remove("cameras"));
            var host = phone.StartLoaded();
            host.Do("toolbar:menu_tab_cameras");
            host.Do("wait:1000");
            var screen = host.Screen();
            Assert.Contains("Cameras", screen);
            // The screen is lowercased so that no camera row appears in any letter case.
            Assert.DoesNotContain("camera |", screen.ToLowerInvariant());
        }

        /// <summary>
        /// Both the alias launcher and the external text viewer, given shared text, must show the
        /// toolbar and then work like the main screen.
        /// </summary>
        [Theory]
        [InlineData("IxbeBex.IxbeBex", null)]
        [InlineData("IxbeBex.ExternalTextViewerActivity", "a shared text")]
        public void TheSecondLauncherShowsTheToolbarAndTheTabs(string activity, string text)
        {
            using var phone = new TestPhone();
            var host = phone.Start(activity, text);
            host.Do("wait:1500");
            Assert.Contains("support action bar: #toolbar", host.Screen());
            Assert.Contains("Name | Google Pixel 7", host.Screen());
            host.Do("toolbar:menu_tab_battery");
            host.Do("wait:1000");
            Assert.Contains("Health | Good", host.Screen());
        }

        internal static string PdfText(string pdf)
        {
            // Unlike ExportTests.PdfText, this passes no -layout flag, so the text follows reading
            // order and the exit code is not checked.
            var process = Process.Start(new ProcessStartInfo("pdftotext", $"\"{pdf}\" -") { RedirectStandardOutput = true });
            var text = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            return text;
        }
    }
}
