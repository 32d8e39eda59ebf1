/*
 * Checks the system-information library against fixed inputs. It covers decoding a compiled
 * manifest from a bundled APK, rejecting a plain-text manifest, the model and MAC vendor tables,
 * and battery temperature scaling.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using SystemInformation.DataProvider;
using SystemInformation.Entities;
using SystemInformation.Utilities;
using Xunit;

namespace IxbeBex.Tests
{
    /// <summary>
    /// Sharing the Device collection keeps these tests from running in parallel with other test
    /// classes in that collection.
    /// </summary>
    [Collection("Device")]
    public class SystemInformationTests
    {
        /// <summary>
        /// Test files are read from the Data folder under the test output directory, so they must
        /// be copied there by the build.
        /// </summary>
        private static string Data(string name) => Path.Combine(System.AppContext.BaseDirectory, "Data", name);

        [Fact]
        public void ManifestReaderDecodesAnAaptCompiledManifest()
        {
            Assert.True(ApkFile.ReadManifest(Data("small.apk"), out var text));
            var manifest = XElement.Parse(text);
            XNamespace android = "http://schemas.android.com/apk/res/android";
            Assert.Equal("manifest", manifest.Name.LocalName);
            Assert.Equal("com.example.small", (string)manifest.Attribute("package"));
            // The android attributes match only when qualified with the android namespace, while
            // the package attribute is unqualified.
            Assert.Equal("1", (string)manifest.Attribute(android + "versionCode"));
            Assert.Equal("android.permission.CAMERA", (string)manifest.Element("uses-permission").Attribute(android + "name"));
            Assert.Equal(".MainActivity", (string)manifest.Element("application").Element("activity").Attribute(android + "name"));
        }

        [Fact]
        public void ManifestReaderRejectsPlainXml()
        {
            // The reader is given the raw bytes of a text manifest, and any exception type counts
            // as a pass.
            Assert.ThrowsAny<System.Exception>(() => new AndroidManifestReader(File.ReadAllBytes(Data("small.AndroidManifest.xml"))));
        }

        [Fact]
        public void ModelAndMacVendorLookupsUseTheEmbeddedTables()
        {
            Assert.Equal("Google Pixel 7", DeviceUtilities.ModelToPopularName("Pixel 7"));
            // The model lookup is case-sensitive: the lowercase form of a known model finds no
            // entry.
            Assert.Null(DeviceUtilities.ModelToPopularName("pixel 7"));
            // Mixed dashes and colons and mixed letter case in the address still resolve to a
            // vendor.
            Assert.Equal("Raspberry Pi Foundation", MacVendorUtilities.MapMacAddressToVendor("b8-27-EB:12:34:56"));
            Assert.Null(MacVendorUtilities.MapMacAddressToVendor("3C5AB"));
        }

        [Fact]
        public void BatteryTemperatureIsKeptInDegreesCelsius()
        {
            var battery = new BatteryInformation(TestDevice.Use("{ battery: { extras: { temperature: 250 } } }"));
            battery.LoadInitialData(true, null);
            // The device reports 250 and the entity holds 25, so the raw value is read as tenths
            // of a degree.
            Assert.Equal(25f, battery.GetAllBatteryInformation().BatteryTemperatureCelsius);
        }
    }
}
