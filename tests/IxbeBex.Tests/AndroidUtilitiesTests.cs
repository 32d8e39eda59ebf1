/*
 * Checks the app's helper utilities against a simulated device. Each test builds a device from a
 * JSON description through TestDevice.Use, which also resets system services and loads the app's
 * resources. It then asserts on version strings, root detection, the launcher name, clipboard
 * contents, colour resources and drawable-to-bitmap conversion.
 */
using System.IO;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Runtime;
using AndroidUtilities.Utilities;
using Newtonsoft.Json.Linq;
using Xunit;

namespace IxbeBex.Tests
{
    /// <summary>The phone a test runs on: a device file, fresh services and the app's resources.</summary>
    internal static class TestDevice
    {
        /// <summary>
        /// The order of steps matters. The device JSON is set first. Services are then reset, so no
        /// manager built for an earlier device carries over. Resources are loaded last. The
        /// application context returned afterwards reflects all three steps.
        /// </summary>
        public static Context Use(string deviceJson = "{}")
        {
            HostDevice.Set(JObject.Parse(deviceJson));
            ContextWrapper.ResetServices();
            // The resource folder is found beside the assembly that holds MainActivity, so tests
            // read the same resource files the app is built with.
            var appDir = Path.GetDirectoryName(typeof(global::IxbeBex.MainActivity).Assembly.Location);
            Android.Content.Res.Resources.Instance.Load(Path.Combine(appDir, "Resources"), typeof(global::IxbeBex.Resource));
            return Android.App.Application.Context;
        }
    }

    /// <summary>
    /// The class shares the Device collection with ExportTests and JobTests. xUnit runs tests in
    /// one collection one at a time, and each test here overwrites the static device state.
    /// </summary>
    [Collection("Device")]
    public class AndroidUtilitiesTests
    {
        [Fact]
        public void AppVersionIsNameAndCodeAndNullForAMissingPackage()
        {
            // The second package carries the fallback name that the store-version helper tries
            // after its first name.
            var context = TestDevice.Use(@"{ packages: [
                { packageName: 'com.example.app', versionName: '1.2', versionCode: 42 },
                { packageName: 'com.sec.android.widgetapp.samsungapps', versionName: '4.5', versionCode: 7 } ] }");
            // The version text is the versionName followed by the versionCode in parentheses, so
            // '1.2' and 42 give "1.2 (42)".
            Assert.Equal("1.2 (42)", AppUtilities.GetAppVersion(context, "com.example.app"));
            // A package that is not installed yields null instead of throwing.
            Assert.Null(AppUtilities.GetAppVersion(context, "com.example.missing"));
            // Galaxy Store falls back to its second package name.
            Assert.Equal("4.5 (7)", SamsungUtilities.GetSamsungGalaxyStoreVersion(context));
        }

        [Fact]
        public void RootedWhenAListedSuperuserPackageIsInstalled()
        {
            // An ordinary package alone does not count as rooted.
            var context = TestDevice.Use(@"{ packages: [ { packageName: 'com.example.app' } ] }");
            Assert.False(OsUtilities.IsRootedDevice(context));
            // Each Use call builds a new device, so this context sees only the superuser-list
            // package and reports rooted.
            context = TestDevice.Use(@"{ packages: [ { packageName: 'eu.chainfire.supersu' } ] }");
            Assert.True(OsUtilities.IsRootedDevice(context));
        }

        [Fact]
        public void LauncherNameIsTheHomeAppsLabelOrElseItsPackage()
        {
            var context = TestDevice.Use(@"{ packages: [ { packageName: 'com.example.app', label: 'App' },
                { packageName: 'com.example.home', label: 'Pixel Launcher', isLauncher: true } ] }");
            // Only the package flagged isLauncher counts, so the label of the other package is
            // ignored.
            Assert.Equal("Pixel Launcher", OsUtilities.GetActiveLauncherName(context));
            // A label made only of whitespace counts as missing, so the package name is returned
            // instead.
            context = TestDevice.Use(@"{ packages: [ { packageName: 'com.example.home', label: ' ', isLauncher: true } ] }");
            Assert.Equal("com.example.home", OsUtilities.GetActiveLauncherName(context));
            context = TestDevice.Use(@"{ packages: [ { packageName: 'com.example.app' } ] }");
            // When no package is flagged as launcher, the result is null.
            Assert.Null(OsUtilities.GetActiveLauncherName(context));
        }

        [Fact]
        public void CopyToClipboardReplacesThePrimaryClip()
        {
            var context = TestDevice.Use();
            ClipboardUtilities.CopyStringToClipboard(context, "first", "one");
            // The second copy replaces the first, so only this label and text remain in the
            // primary clip.
            ClipboardUtilities.CopyStringToClipboard(context, "Model", "Pixel 7");
            var clip = ((ClipboardManager)context.GetSystemService(Context.ClipboardService)).PrimaryClip;
            Assert.Equal(("Model", "Pixel 7"), (clip.Label, clip.Text));
        }

        [Fact]
        public void ColorWrapperReadsTheColourResourceOnOldAndNewApiLevels()
        {
            // The same lookup runs under two SDK levels, set through build.version.sdkInt, and
            // each must return the identical value from the resource file.
            foreach (var sdk in new[] { 21, 30 })
            {
                var context = TestDevice.Use("{ build: { version: { sdkInt: " + sdk + " } } }");
                // unchecked is needed because the ARGB literal is larger than int.MaxValue.
                Assert.Equal(unchecked((int)0xFFD32F2F), context.GetColorWrapper(global::IxbeBex.Resource.Color.appDetailsSystem));
            }
        }

        [Fact]
        public void DrawableToBitmapScalesAndFallsBackToOnePixel()
        {
            var drawable = new BitmapDrawable(Bitmap.CreateBitmap(48, 24, Bitmap.Config.Argb8888));
            // The scale multiplies the intrinsic size, so 48×24 at 1.5 gives 72×36.
            var scaled = ImageUtilities.DrawableToBitmap(drawable, 1.5f);
            Assert.Equal((72, 36), (scaled.Width, scaled.Height));
            // A null scale keeps the intrinsic size unchanged.
            var plain = ImageUtilities.DrawableToBitmap(drawable, null);
            Assert.Equal((48, 24), (plain.Width, plain.Height));
            // A colour has no intrinsic size.
            var colorDrawable = new ColorDrawable(Color.White);
            // A ColorDrawable has no intrinsic width or height. The result is therefore 1×1
            // whatever the scale, and the drawable's bounds are left set to that same 1×1 area.
            var color = ImageUtilities.DrawableToBitmap(colorDrawable, 2f);
            Assert.Equal((1, 1), (color.Width, color.Height));
            Assert.Equal((1, 1), (colorDrawable.Bounds.Width(), colorDrawable.Bounds.Height()));
            // A null drawable gives null instead of an exception.
            Assert.Null(ImageUtilities.DrawableToBitmap(null, 1f));
        }
    }
}
