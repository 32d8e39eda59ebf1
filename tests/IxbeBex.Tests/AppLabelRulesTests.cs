/*
 * Tests the app's label helpers without any device set up. It covers how MIME types map to codec
 * profile families and how profile and level codes become display text, including hex fallbacks.
 * It also covers how camera2 enum values become readable strings. The alias Type stands for
 * CodecProfileLevelUtilities.ProfileLevelType to keep the expectations short.
 */
using Android.Graphics;
using Android.Hardware.Camera2;
using Android.Media;
using IxbeBex.Utilities;
using Xunit;
using Type = IxbeBex.Utilities.CodecProfileLevelUtilities.ProfileLevelType;

namespace IxbeBex.Tests
{
    /// <summary>The app's own labels for codec profiles and camera values.</summary>
    public class AppLabelRulesTests
    {
        /// <summary>
        /// Null is passed as the second argument, so the mapping here depends on the MIME string
        /// alone.
        /// </summary>
        private static Type? Map(string mime) => CodecProfileLevelUtilities.MapMimeToProfileLevelType(mime, null);

        [Fact]
        public void MimeTypesMapToProfileFamiliesInCheckOrder()
        {
            // Several MIME strings can reach one family: both the latm type and the plain mp4
            // audio type give AAC.
            Assert.Equal(Type.Aac, Map("audio/mp4a-latm"));
            Assert.Equal(Type.Aac, Map("audio/mp4"));
            Assert.Equal(Type.AmrNb, Map("audio/3gpp"));
            Assert.Equal(Type.AmrWb, Map("audio/amr-wb"));
            Assert.Equal(Type.H263, Map("video/3gpp"));
            Assert.Equal(Type.Av1, Map("video/av01"));
            // Upper-case input still maps, so the comparison ignores case.
            Assert.Equal(Type.Avc, Map("VIDEO/AVC"));
            // An image MIME can land in a video family: the HEIC type maps to HEVC.
            Assert.Equal(Type.Hevc, Map("image/vnd.android.heic"));
            // audio/mpeg maps to Mpeg2, not to an audio-only family.
            Assert.Equal(Type.Mpeg2, Map("audio/mpeg"));
            Assert.Equal(Type.Mpeg4, Map("video/mp4v-es"));
            Assert.Equal(Type.Vc1, Map("video/wmv9"));
            Assert.Equal(Type.Raw, Map("audio/raw"));
            Assert.Equal(Type.Vorbis, Map("audio/vorbis"));
            Assert.Equal(Type.Vp9, Map("video/x-vnd.on2.vp9"));
            // Both an unmatched MIME and a null MIME give null rather than a default family.
            Assert.Null(Map("audio/x-unknown"));
            Assert.Null(Map(null));
        }

        [Fact]
        public void ProfileAndLevelTextsComeFromTheFamilyOrShowTheCodeInHex()
        {
            // The helper joins the profile text and the level text. When level 0 produces no level
            // text, no " : " appears, as "AAC LC" shows, so the separator must come from the level
            // string.
            string Text(Type? type, int profile, int level) =>
                CodecProfileLevelUtilities.GetProfileLevelTypeString(type, (MediaCodecProfileType)profile) +
                CodecProfileLevelUtilities.GetProfileLevelString(type, (MediaCodecProfileLevel)level);

            // Known codes become names: profile 8 with level 4096 gives "AVC High" plus " : Level
            // 4.1".
            Assert.Equal("AVC High : Level 4.1", Text(Type.Avc, 8, 4096));
            // Unknown codes keep the family name and show the code in hex, so profile 128 prints
            // as "AVC (0x80)" and level 0x400000 as "Unknown (0x400000)".
            Assert.Equal("AVC (0x80) : Unknown (0x400000)", Text(Type.Avc, 128, 0x400000));
            Assert.Equal("VP9 Profile 2 HDR : Level 5", Text(Type.Vp9, 4096, 256));
            Assert.Equal("H263 Baseline : Level 45", Text(Type.H263, 1, 16));
            // Audio codecs report level 0, which leaves no level text.
            Assert.Equal("AAC LC", Text(Type.Aac, 2, 0));
            // An unrecognised AAC profile, 7, falls back to the family name with the hex code.
            Assert.Equal("AAC (0x7)", Text(Type.Aac, 7, 0));
            Assert.Equal("Opus (0x1)", Text(Type.Opus, 1, 0));
            // AMR NB has its own wording for an unknown level, "AMR NB level", in place of
            // "Unknown".
            Assert.Equal("AMR NB (0x2) : AMR NB level (0x4)", Text(Type.AmrNb, 2, 4));
            // With no family, the profile text shows both codes, profile then level, so 8 and 16
            // appear as 0x8 and 0x10, and the level adds its own unknown text.
            Assert.Equal("Unknown (0x0 : 0x8) : Unknown (0x10)", Text(null, 8, 16));
        }

        [Fact]
        public void CameraValuesGetReadableLabels()
        {
            Assert.Equal("Back", CameraUtilities.LensFacingToString(LensFacing.Back));
            // The helpers differ on null: a null lens facing gives an empty string, while a null
            // image format gives "Unknown".
            Assert.Equal("", CameraUtilities.LensFacingToString(null));
            Assert.Equal("YUV 420 888 (Multi-plane YCbCr)", CameraUtilities.ImageFormatTypeToString(ImageFormatType.Yuv420888));
            Assert.Equal("Jpeg", CameraUtilities.ImageFormatTypeToString(ImageFormatType.Jpeg));
            Assert.Equal("Unknown", CameraUtilities.ImageFormatTypeToString(null));
            Assert.Equal(("Cloudy daylight", "Daylight", ""), (CameraUtilities.WhiteBalanceModeToString(ControlAwbMode.CloudyDaylight), CameraUtilities.WhiteBalanceModeToString(ControlAwbMode.Daylight), CameraUtilities.WhiteBalanceModeToString(null)));
            Assert.Equal(("HDR", "Face priority", "Steadyphoto"), (CameraUtilities.SceneModeToString(ControlSceneMode.Hdr), CameraUtilities.SceneModeToString(ControlSceneMode.FacePriority), CameraUtilities.SceneModeToString(ControlSceneMode.Steadyphoto)));
            Assert.Equal("Extended depth of focus (EDOF)", CameraUtilities.AutoFocusModeToString(ControlAFMode.Edof));
            Assert.Equal("On - Auto flash redeye", CameraUtilities.AutoExposureModeToString(ControlAEMode.OnAutoFlashRedeye));
            Assert.Equal("50 hz", CameraUtilities.AutoExposureAntibandingModeToString(ControlAEAntibanding.N50hz));
            Assert.Equal(("Level 3", "Legacy"), (CameraUtilities.HardwareLevelModeToString(InfoSupportedHardwareLevel.Level3), CameraUtilities.HardwareLevelModeToString(InfoSupportedHardwareLevel.Legacy)));
            Assert.Equal("RAW support", CameraUtilities.RequestAvailableCapabilityToString(RequestAvailableCapabilities.Raw));
            // EdgeMode 7 has no label, so it yields an empty string, just as a null white-balance
            // mode does.
            Assert.Equal(("Zero shutter lag", "Minimal", ""), (CameraUtilities.NoiseReductionModeToString(NoiseReductionMode.ZeroShutterLag), CameraUtilities.NoiseReductionModeToString(NoiseReductionMode.Minimal), CameraUtilities.EdgeModeToString((EdgeMode)7)));
        }
    }
}
