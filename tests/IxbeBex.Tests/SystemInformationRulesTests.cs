/*
 * Pins the lookup and classification rules the system-information code uses. CPU names come from
 * implementer, part and variant numbers. App engines and frameworks are detected from APK entry
 * names, manifest entries and package names. Sensor values get section names, index names and
 * formatted text. Legacy camera parameter strings are converted to Camera2 enums. Most tests are
 * pure input-to-output checks. The APK test writes real zip files to a per-process temp folder
 * through WriteApk and scans them with ApkFile. The sensor formatting test switches the current
 * culture to invariant and restores it afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using Android.Hardware;
using Android.Hardware.Camera2;
using SystemInformation.Entities;
using SystemInformation.Types;
using SystemInformation.Utilities;
using Xunit;

namespace IxbeBex.Tests
{
    public class SystemInformationRulesTests
    {
        [Fact]
        public void CpuPartLookupMatchesVariantThenPartThenImplementer()
        {
            // Arguments are implementer, part, optional variant and the features text. Features
            // are handed back unchanged, and FullName puts the implementer name in front of the
            // model name.
            var m7 = CpuUtilities.GetCpuInfo(0x41, 0xC27, null, "thumb");
            Assert.Equal(("ARM Cortex-M7", "thumb"), (m7.FullName, m7.Features));
            Assert.Equal("Cortex-M0", CpuUtilities.GetCpuInfo(0x41, 0xC20, null, null).ModelName);
            // A variant entry wins for its variant only; others take the variant-free entry.
            Assert.Equal("ThunderX T88P1", CpuUtilities.GetCpuInfo(0x43, 0x0A1, 0, null).ModelName);
            // Variant 5 has no entry of its own for this part, so it falls back to the entry
            // without a variant.
            Assert.Equal("ThunderX T88", CpuUtilities.GetCpuInfo(0x43, 0x0A1, 5, null).ModelName);
            // Here a variant-specific entry exists for variant 4, while a null variant takes the
            // variant-free model.
            Assert.Equal("Exynos-M2", CpuUtilities.GetCpuInfo(0x53, 0x001, 4, null).ModelName);
            Assert.Equal("Exynos-M1", CpuUtilities.GetCpuInfo(0x53, 0x001, null, null).ModelName);
            // FullName is the implementer name, a space, then the model, so a model name can carry
            // its own suffix in parentheses.
            Assert.Equal("Apple A8 (Typhoon)", CpuUtilities.GetCpuInfo(0x67, 0x072, null, null).FullName);
            Assert.Equal("APM X-Gene 1", CpuUtilities.GetCpuInfo(0x50, 0x000, null, null).FullName);
            // An unknown part still names a known implementer; an unknown implementer gives nothing.
            Assert.Equal("ARM ", CpuUtilities.GetCpuInfo(0x41, 0xFFF, null, null).FullName);
            Assert.Null(CpuUtilities.GetCpuInfo(0x99, 0xC27, null, null));
        }

        [Fact]
        public void EngineFromFileNamesTellsDefiniteMatchesFromGuesses()
        {
            // The out parameter separates a definite match (returned) from a weaker hint. A
            // definite match leaves the hint null.
            Assert.Equal(AppEngine.Unity, AppEngineUtilities.GetEngineByFilename("assets/bin/Data/data.unity3d", out var guess));
            Assert.Null(guess);
            // The library alone only sets the guess; the return value stays Unknown.
            Assert.Equal(AppEngine.Unknown, AppEngineUtilities.GetEngineByFilename("lib/arm64-v8a/libunity.so", out guess));
            Assert.Equal(AppEngine.Unity, guess);
            Assert.Equal(AppEngine.Unknown, AppEngineUtilities.GetEngineByFilename("assets/index.android.bundle", out guess));
            Assert.Equal(AppEngine.ReactNative, guess);
            Assert.Equal(AppEngine.ReactNative, AppEngineUtilities.GetEngineByFilename("lib/x86/libreactnativejni.so", out _));
            // Upper-case LIBUE4.so still matches, so file name comparison ignores case.
            Assert.Equal(AppEngine.Unreal, AppEngineUtilities.GetEngineByFilename("lib/arm64-v8a/LIBUE4.so", out _));
            // Libraries need their folder, except YoYo's.
            Assert.Equal(AppEngine.Unknown, AppEngineUtilities.GetEngineByFilename("libmonodroid.so", out _));
            // The same bare-name form that fails for libmonodroid.so matches for libyoyo.so.
            Assert.Equal(AppEngine.YoYo, AppEngineUtilities.GetEngineByFilename("libyoyo.so", out _));
            Assert.Equal(AppEngine.Qt, AppEngineUtilities.GetEngineByFilename("lib/arm64-v8a/libQt5Core_arm64-v8a.so", out _));
            // An entry with no engine signal returns Unknown and also clears any guess left from
            // an earlier call, since the same variable is reused.
            Assert.Equal(AppEngine.Unknown, AppEngineUtilities.GetEngineByFilename("res/drawable/icon.png", out guess));
            Assert.Null(guess);
        }

        [Fact]
        public void EngineFromManifestEntriesAndPackageName()
        {
            // Manifest entries are fully qualified activity class names, and each known prefix
            // maps to one engine.
            Assert.Equal(AppEngine.Unity, AppEngineUtilities.GetEngineByManifestEntry("com.unity3d.player.UnityPlayerActivity"));
            Assert.Equal(AppEngine.Cocos2dx, AppEngineUtilities.GetEngineByManifestEntry("org.cocos2dx.lib.Cocos2dxActivity"));
            Assert.Equal(AppEngine.Marmalade, AppEngineUtilities.GetEngineByManifestEntry("com.ideaworks3d.marmalade.LoaderActivity"));
            Assert.Equal(AppEngine.Unknown, AppEngineUtilities.GetEngineByManifestEntry("com.example.MainActivity"));
            Assert.Equal(AppEngine.Andromo, AppEngineUtilities.GetEngineByPackage("com.andromo.dev123.app456"));
            // The package only counts when it has the expected layout, not when the word merely
            // appears at its end.
            Assert.Equal(AppEngine.Unknown, AppEngineUtilities.GetEngineByPackage("com.example.andromo"));
        }

        [Fact]
        public void FrameworksFromEntityNamesAndFilesFollowTheCheckOrder()
        {
            // The ads namespace maps to GoogleMobileAds, games to GooglePlayServices, but other
            // Play services namespaces such as location give Unknown.
            Assert.Equal(AppFramework.GoogleMobileAds, AppFrameworkUtilities.GetAppFrameworkByEntityName("com.google.android.gms.ads.AdActivity"));
            Assert.Equal(AppFramework.GooglePlayServices, AppFrameworkUtilities.GetAppFrameworkByEntityName("com.google.android.gms.games.X"));
            Assert.Equal(AppFramework.Unknown, AppFrameworkUtilities.GetAppFrameworkByEntityName("com.google.android.gms.location.X"));
            // The match is case-insensitive and can sit anywhere inside the name.
            Assert.Equal(AppFramework.Facebook, AppFrameworkUtilities.GetAppFrameworkByEntityName("x.COM.FACEBOOK.y"));
            // This name carries both fabric and crashlytics. Fabric is returned because it is
            // checked first, while the library name on the next line reaches Crashlytics.
            Assert.Equal(AppFramework.Fabric, AppFrameworkUtilities.GetAppFrameworkByEntityName("io.fabric.com.crashlytics"));
            Assert.Equal(AppFramework.Crashlytics, AppFrameworkUtilities.GetAppFrameworkByEntityName("libcrashlytics.so"));
            // Native libraries count by their bare file name only.
            Assert.Equal(AppFramework.AdColony, AppFrameworkUtilities.GetAppFrameworkByEntityName("libadcolony.so"));
            // The same library under a lib/ABI path is not recognised by entity name; file paths
            // go through GetAppFrameworkByFile instead.
            Assert.Equal(AppFramework.Unknown, AppFrameworkUtilities.GetAppFrameworkByEntityName("lib/armeabi/libadcolony.so"));
            // A name that only starts like a known one doesn't match, so the checks look for whole
            // name parts.
            Assert.Equal(AppFramework.Unknown, AppFrameworkUtilities.GetAppFrameworkByEntityName("com.heyzapper.Main"));
            Assert.Equal(AppFramework.Unknown, AppFrameworkUtilities.GetAppFrameworkByEntityName(""));

            // GetAppFrameworkByFile is the opposite case: the Realm library needs its lib/ABI
            // folder, and the bare file name gives Unknown.
            Assert.Equal(AppFramework.Realm, AppFrameworkUtilities.GetAppFrameworkByFile("lib/arm64-v8a/librealm-jni.so"));
            Assert.Equal(AppFramework.Unknown, AppFrameworkUtilities.GetAppFrameworkByFile("librealm-jni.so"));
            // Upper-case folder names still match, so path checks ignore case.
            Assert.Equal(AppFramework.AppsFlyer, AppFrameworkUtilities.GetAppFrameworkByFile("assets/COM/AppsFlyer/x"));
        }

        [Fact]
        public void FrameworkTypesAreSortedByEnumAndEmptyForUnknown()
        {
            // Categories come back in enum order, not the order they might be listed for each
            // framework.
            Assert.Equal(new[] { AppFrameworkType.Ads, AppFrameworkType.Social, AppFrameworkType.Misc }, AppFrameworkUtilities.GetAppFrameworkTypes(AppFramework.Facebook));
            Assert.Equal(new[] { AppFrameworkType.Ads, AppFrameworkType.Notifications, AppFrameworkType.Misc }, AppFrameworkUtilities.GetAppFrameworkTypes(AppFramework.Braze));
            Assert.Empty(AppFrameworkUtilities.GetAppFrameworkTypes(AppFramework.Unknown));
            // Every framework the detectors can report has categories.
            foreach (var framework in Enum.GetValues<AppFramework>().Where(o => o != AppFramework.Unknown))
            {
                Assert.NotEmpty(AppFrameworkUtilities.GetAppFrameworkTypes(framework));
            }
        }

        /// <summary>
        /// The process id in the name keeps separate test processes from writing into the same
        /// folder. The APK test deletes it once its scans are done.
        /// </summary>
        private static readonly string ApkDir = Path.Combine(Path.GetTempPath(), "ixbebex-rules-" + Environment.ProcessId);

        /// <summary>An APK needs no manifest to be scanned for engines and frameworks.</summary>
        private static string WriteApk(string name, params (string Entry, byte[] Data)[] entries)
        {
            // Creates the folder on first use and leaves it as is when it already exists.
            Directory.CreateDirectory(ApkDir);
            var path = Path.Combine(ApkDir, name);
            // ZipFile.Open in Create mode fails if the file already exists, so a leftover file
            // from an earlier run is removed first.
            File.Delete(path);
            using (var zip = ZipFile.Open(path, ZipArchiveMode.Create))
            {
                // Entries are written in the given order, which is the order the scanner meets
                // them in.
                foreach (var (entry, data) in entries)
                {
                    using var stream = zip.CreateEntry(entry).Open();
                    // A null payload becomes a single zero byte, so every entry has content even
                    // when only its name matters.
                    stream.Write(data ?? new byte[1]);
                }
            }
            return path;
        }

        [Fact]
        public void ApkScanFindsFrameworksOnceAndAConfirmedEngineWithItsVersion()
        {
            // A UnityFS header: signature, format, player version, then the engine version at byte 18.
            var unityData = Encoding.ASCII.GetBytes("UnityFS\0\0\0\0\u00065.x.x\02019.4.1f1\0").Concat(new byte[64]).ToArray();
            // Libraries alone would only guess Unity; the data.unity3d entry with a readable
            // header confirms it and supplies the engine version.
            var unity = new ApkFile(WriteApk("unity.apk",
                ("lib/arm64-v8a/libunity.so", null),
                ("lib/arm64-v8a/librealm-jni.so", null),
                ("assets/bin/Data/data.unity3d", unityData),
                ("com/appsflyer/a", null),
                ("assets/com/appsflyer/b", null)));
            Assert.Equal((AppEngine.Unity, "2019.4.1f1"), (unity.AppEngine, unity.AppEngineVersion));
            // AppsFlyer appears once even though two entries point to it, and the frameworks come
            // in the order their first entries were written.
            Assert.Equal(new[] { AppFramework.Realm, AppFramework.AppsFlyer }, unity.AppFrameworks);

            var guessOnly = new ApkFile(WriteApk("guess.apk", ("lib/armeabi-v7a/libunity.so", null), ("res/a.png", null)));
            // With only the library present, AppEngine stays Unknown and the hint shows up in
            // AppEngineGuess.
            Assert.Equal((AppEngine.Unknown, AppEngine.Unity), (guessOnly.AppEngine, guessOnly.AppEngineGuess));
            Assert.Empty(guessOnly.AppFrameworks);

            // Once an engine is confirmed, later entries don't change it.
            var cordova = new ApkFile(WriteApk("cordova.apk",
                ("assets/www/cordova.js", Encoding.UTF8.GetBytes("var PLATFORM_VERSION_BUILD_LABEL = '10.1.2';\n")),
                ("lib/x86/libmonodroid.so", null)));
            // The version comes from the PLATFORM_VERSION_BUILD_LABEL line in cordova.js; the
            // later native library entry doesn't replace the engine.
            Assert.Equal((AppEngine.Cordova, "10.1.2"), (cordova.AppEngine, cordova.AppEngineVersion));
            // Runs only after all three scans, removing the folder WriteApk created.
            Directory.Delete(ApkDir, true);
        }

        [Fact]
        public void SensorValuesAreNamedBySectionAndIndex()
        {
            // The uncalibrated accelerometer has six values: indices 0–2 belong to the first
            // section, 3–5 to the bias section.
            Assert.Equal(new[] { "Measured acceleration", "Measured acceleration", "Measured acceleration", "Estimated bias", "Estimated bias", "Estimated bias" },
                Enumerable.Range(0, 6).Select(i => SensorUtilities.GetSensorValueSectionName(SensorType.AccelerometerUncalibrated, i)));
            // For the uncalibrated magnetic field the section changes between indices 2 and 3, the
            // same three-plus-three split.
            Assert.Equal(("Geomagnetic field", "Iron bias estimation"),
                (SensorUtilities.GetSensorValueSectionName(SensorType.MagneticFieldUncalibrated, 2), SensorUtilities.GetSensorValueSectionName(SensorType.MagneticFieldUncalibrated, 3)));
            Assert.Equal(("Rotation rate", "Drift"),
                (SensorUtilities.GetSensorValueSectionName(SensorType.GyroscopeUncalibrated, 0), SensorUtilities.GetSensorValueSectionName(SensorType.GyroscopeUncalibrated, 5)));
            // A sensor without split sections falls back to a single "Values" section.
            Assert.Equal("Values", SensorUtilities.GetSensorValueSectionName(SensorType.Pose6dof, 0));

            // Axis names repeat every three indices, so index 3 is X again for the second section.
            Assert.Equal(new[] { "X", "Y", "Z", "X", "Y", "Z" },
                Enumerable.Range(0, 6).Select(i => SensorUtilities.GetSensorValueIndexName(SensorType.GyroscopeUncalibrated, i)));
            Assert.Equal("Accuracy", SensorUtilities.GetSensorValueIndexName(SensorType.RotationVector, 4));
            Assert.Equal("Azimuth", SensorUtilities.GetSensorValueIndexName(SensorType.Orientation, 0));
            Assert.Equal("Sequence", SensorUtilities.GetSensorValueIndexName(SensorType.Pose6dof, 14));
            // An index with no known name is shown as its number in brackets.
            Assert.Equal("[7]", SensorUtilities.GetSensorValueIndexName(SensorType.Accelerometer, 7));
        }

        [Fact]
        public void SensorValuesAreFormattedWithUnitsAndReadingsOnly()
        {
            var culture = CultureInfo.CurrentCulture;
            // Invariant culture makes the decimal point a dot, so the expected strings don't
            // depend on the machine. The finally block restores the original culture.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // Readings are printed with four decimals followed by the sensor's unit.
                Assert.Equal("1.5000 m/s²", SensorUtilities.GetSensorValueFormatted(SensorType.Accelerometer, 0, 1.5f, false));
                Assert.Equal("0.5000 rad", SensorUtilities.GetSensorValueFormatted(SensorType.RotationVector, 4, 0.5f, false));
                // Index 0 of the rotation vector has no unit, while index 4 carries "rad", so
                // units are chosen per index.
                Assert.Equal("0.5000", SensorUtilities.GetSensorValueFormatted(SensorType.RotationVector, 0, 0.5f, false));
                // Temperature is shown in both scales: 25 ℃ × 9 / 5 + 32 = 77 ℉.
                Assert.Equal("25.0000 ℃ / 77.0000 ℉", SensorUtilities.GetSensorValueFormatted(SensorType.AmbientTemperature, 0, 25f, false));
                // Heart beat confidence is a percentage, detectors say Yes/No, but not for a range or resolution.
                Assert.Equal("85.00%", SensorUtilities.GetSensorValueFormatted(SensorType.HeartBeat, 0, 0.85f, false));
                // With the last argument true and no index, 1 is printed as 1.00% without the ×100
                // step, and the detector below prints its number instead of Yes.
                Assert.Equal("1.00%", SensorUtilities.GetSensorValueFormatted(SensorType.HeartBeat, null, 1f, true));
                Assert.Equal(("Yes", "No"), (SensorUtilities.GetSensorValueFormatted(SensorType.StepDetector, 0, 1f, false), SensorUtilities.GetSensorValueFormatted(SensorType.MotionDetect, 0, 0f, false)));
                Assert.Equal("1", SensorUtilities.GetSensorValueFormatted(SensorType.StepDetector, null, 1f, true));
                // Step counts are printed as whole numbers with "steps", not with four decimals.
                Assert.Equal("1200 steps", SensorUtilities.GetSensorValueFormatted(SensorType.StepCounter, 0, 1200f, false));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            // Significant motion may report no values, while the step counter always is expected
            // to carry one.
            Assert.True(SensorUtilities.IsPossiblyEmptyValuesSensor(SensorType.SignificantMotion));
            Assert.False(SensorUtilities.IsPossiblyEmptyValuesSensor(SensorType.StepCounter));
        }

        [Fact]
        public void LegacyCameraParametersConvertToCamera2ValuesIgnoringCase()
        {
            // Each legacy string maps to one Camera2 enum value, and matching ignores case, as
            // "AUTO" shows.
            Assert.Equal(ControlAEAntibanding.N50hz, CameraUtilities.ConvertCamera1ToCamera2Antibanding("50hz"));
            Assert.Equal(ControlAEAntibanding.Auto, CameraUtilities.ConvertCamera1ToCamera2Antibanding("AUTO"));
            // Unknown strings and null both give null rather than throwing.
            Assert.Null(CameraUtilities.ConvertCamera1ToCamera2Antibanding("100hz"));
            Assert.Null(CameraUtilities.ConvertCamera1ToCamera2Antibanding(null));
            // Both infinity and fixed focus map to AF off, since neither has an autofocus mode of
            // its own.
            Assert.Equal((ControlAFMode?)ControlAFMode.Off, CameraUtilities.ConvertCamera1ToCamera2FocusMode("infinity"));
            Assert.Equal(ControlAFMode.Off, CameraUtilities.ConvertCamera1ToCamera2FocusMode("fixed"));
            Assert.Equal(ControlAFMode.ContinuousPicture, CameraUtilities.ConvertCamera1ToCamera2FocusMode("continuous-picture"));
            // Torch and on both mean the flash is always fired, so both map to OnAlwaysFlash.
            Assert.Equal(ControlAEMode.OnAlwaysFlash, CameraUtilities.ConvertCamera1ToCamera2FlashMode("torch"));
            Assert.Equal(ControlAEMode.OnAutoFlash, CameraUtilities.ConvertCamera1ToCamera2FlashMode("auto"));
            // Flash off keeps auto exposure on without flash, so it maps to On rather than an
            // AE-off value.
            Assert.Equal(ControlAEMode.On, CameraUtilities.ConvertCamera1ToCamera2FlashMode("off"));
            Assert.Equal(ControlAEMode.OnAlwaysFlash, CameraUtilities.ConvertCamera1ToCamera2FlashMode("on"));
            Assert.Equal(ControlEffectMode.Off, CameraUtilities.ConvertCamera1ToCamera2ColorEffect("none"));
            Assert.Equal(ControlAwbMode.WarmFluorescent, CameraUtilities.ConvertCamera1ToCamera2WhiteBalance("warm-fluorescent"));
            // The legacy auto scene means no scene mode, so it maps to Disabled.
            Assert.Equal(ControlSceneMode.Disabled, CameraUtilities.ConvertCamera1ToCamera2SceneMode("auto"));
            Assert.Equal(ControlSceneMode.NightPortrait, CameraUtilities.ConvertCamera1ToCamera2SceneMode("night-portrait"));
            // An empty string is treated like an unknown value and gives null.
            Assert.Null(CameraUtilities.ConvertCamera1ToCamera2SceneMode(""));
        }
    }
}
