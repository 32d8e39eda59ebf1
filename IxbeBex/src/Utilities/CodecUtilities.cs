/*
 * Converts codec-related enum values into display labels, with the types resolved through
 * Android.Media or the using static import of CodecInformation. Each method is static, keeps no
 * state and needs no call order. The fallback for a value with no arm differs between methods. It
 * is null for the provider, "Unknown" for bitrate modes and features, and "Unknown" plus the
 * hexadecimal number for color formats.
 */
using Android.Media;

using static SystemInformation.DataProvider.CodecInformation;

namespace IxbeBex.Utilities
{
    public class CodecUtilities
    { 
        /// <summary>
        /// Unlike the other helpers, a null or unlisted provider yields null rather than a string,
        /// so a caller that concatenates or measures the result must allow for null.
        /// </summary>
        public static string CodecProviderToString(CodecProvider? codecProvider)
        {
            return codecProvider switch
            {
                CodecProvider.AndroidPlatform => "Android platform",
                CodecProvider.Vendor => "Vendor",
                _ => null
            };
        }

        /// <summary>
        /// Null and any mode without an arm fall to the discard and return "Unknown"; each listed
        /// mode shows its abbreviation followed by the expanded meaning, for example Cbr gives "CBR
        /// (Constant bitrate)".
        /// </summary>
        public static string BitrateModeToString(BitrateMode? bitrateMode) 
        { 
            return bitrateMode switch
            {
                BitrateMode.Cq => "CQ (Constant quality)",
                BitrateMode.Vbr => "VBR (Variable bitrate)",
                BitrateMode.Cbr => "CBR (Constant bitrate)",
                BitrateMode.CbrFd => "CBR FD (Constant bitrate with frame drops)",
                _ => "Unknown",
            };
        }

        /// <summary>
        /// Null or an unlisted feature returns "Unknown"; listed features get spaced, sentence-case
        /// labels such as "Low latency" for LowLatency.
        /// </summary>
        public static string CodecFeatureToString(CodecSupportedTypeFeatureType? feature)
        {
            return feature switch
            {
                CodecSupportedTypeFeatureType.AdaptivePlayback => "Adaptive playback",
                CodecSupportedTypeFeatureType.SecurePlayback => "Secure playback",
                CodecSupportedTypeFeatureType.TunneledPlayback => "Tunneled playback",
                CodecSupportedTypeFeatureType.IntraRefresh => "Intra refresh",
                CodecSupportedTypeFeatureType.PartialFrame => "Partial frame",
                CodecSupportedTypeFeatureType.DynamicTimestamp => "Dynamic timestamp",
                CodecSupportedTypeFeatureType.FrameParsing => "Frame parsing",
                CodecSupportedTypeFeatureType.MultipleFrames => "Multiple frames",
                CodecSupportedTypeFeatureType.LowLatency => "Low latency",
                CodecSupportedTypeFeatureType.QuantizationParameterBounds => "Quantization parameter bounds",
                _ => "Unknown",
            };
        }

        /// <summary>
        /// The parameter is not nullable, so there is no null case; a value matching no arm is cast
        /// to int and printed in uppercase hex, so 4660 gives "Unknown (0x1234)" and -1 gives
        /// "Unknown (0xFFFFFFFF)", which keeps unlisted values distinguishable.
        /// </summary>
        public static string MediaCodecCapabilityToString(MediaCodecCapabilities mediaCodecCapabilities)
        {
            // Every listed member has a hand-written label because the member names run words and
            // digits together, so Formatyuv420semiplanar is shown as "YUV 420 Semi Planar"; the TI
            // and Qcom prefixed members keep their prefix in the label.
            return mediaCodecCapabilities switch
            {
                MediaCodecCapabilities.Formatmonochrome => "Monochrome",
                MediaCodecCapabilities.Format8bitrgb332 => "8 Bit Rgb 332",
                MediaCodecCapabilities.Format12bitrgb444 => "12 Bit RGB 444",
                MediaCodecCapabilities.Format16bitargb4444 => "16 Bit ARGB 4444",
                MediaCodecCapabilities.Format16bitargb1555 => "16 Bit ARGB 1555",
                MediaCodecCapabilities.Format16bitrgb565 => "16 Bit RGB 565",
                MediaCodecCapabilities.Format16bitbgr565 => "16 Bit BGR 565",
                MediaCodecCapabilities.Format18bitrgb666 => "18 Bit RGB 666",
                MediaCodecCapabilities.Format18bitargb1665 => "18 Bit ARGB 1665",
                MediaCodecCapabilities.Format19bitargb1666 => "19 Bit ARGB 1666",
                MediaCodecCapabilities.Format24bitrgb888 => "24 Bit RGB 888",
                MediaCodecCapabilities.Format24bitbgr888 => "24 Bit BGR 888",
                MediaCodecCapabilities.Format24bitargb1887 => "24 Bit ARGB 1887",
                MediaCodecCapabilities.Format25bitargb1888 => "25 Bit ARGB 1888",
                MediaCodecCapabilities.Format32bitbgra8888 => "32 Bit BGRA 8888",
                MediaCodecCapabilities.Format32bitargb8888 => "32 Bit ARGB 8888",
                MediaCodecCapabilities.Formatyuv411planar => "YUV 411 planar",
                MediaCodecCapabilities.Formatyuv411packedplanar => "YUV 411 packed Planar",
                MediaCodecCapabilities.Formatyuv420planar => "YUV 420 Planar",
                MediaCodecCapabilities.Formatyuv420packedplanar => "YUV 420 Packed Planar",
                MediaCodecCapabilities.Formatyuv420semiplanar => "YUV 420 Semi Planar",
                MediaCodecCapabilities.Formatyuv422planar => "YUV 422 Planar",
                MediaCodecCapabilities.Formatyuv422packedplanar => "YUV 422 Packed Planar",
                MediaCodecCapabilities.Formatyuv422semiplanar => "YUV 422 Semi Planar",
                MediaCodecCapabilities.Formatycbycr => "YCb YCr",
                MediaCodecCapabilities.Formatycrycb => "YCr YCb",
                MediaCodecCapabilities.Formatcbycry => "CbY CrY",
                MediaCodecCapabilities.Formatcrycby => "CrY CbY",
                MediaCodecCapabilities.Formatyuv444interleaved => "YUV 444 Interleaved",
                MediaCodecCapabilities.Formatrawbayer8bit => "Raw Bayer 8 bit",
                MediaCodecCapabilities.Formatrawbayer10bit => "Raw Bayer 10 bit",
                MediaCodecCapabilities.Formatrawbayer8bitcompressed => "Raw Bayer 8 Bit Compressed",
                MediaCodecCapabilities.Formatl2 => "L2",
                MediaCodecCapabilities.Formatl4 => "L4",
                MediaCodecCapabilities.Formatl8 => "L8",
                MediaCodecCapabilities.Formatl16 => "L16",
                MediaCodecCapabilities.Formatl24 => "L24",
                MediaCodecCapabilities.Formatl32 => "L32",
                MediaCodecCapabilities.Formatyuv420packedsemiplanar => "YUV 420 Packed Semi Planar",
                MediaCodecCapabilities.Formatyuv422packedsemiplanar => "YUV 422 Packed Semi Planar",
                MediaCodecCapabilities.Format18bitbgr666 => "18 Bit BGR 666",
                MediaCodecCapabilities.Format24bitargb6666 => "24 Bit ARGB 6666",
                MediaCodecCapabilities.Format24bitabgr6666 => "24 Bit ABGR 6666",
                MediaCodecCapabilities.TiFormatyuv420packedsemiplanar => "TI YUV 420 Packed Semi Planar",
                MediaCodecCapabilities.Formatsurface => "Surface",
                MediaCodecCapabilities.Format32bitabgr8888 => "32 Bit ABGR 8888",
                MediaCodecCapabilities.Formatrgbaflexible => "RGBA Flexible",
                MediaCodecCapabilities.Formatrgbflexible => "RGB Flexible",
                MediaCodecCapabilities.Formatyuv420flexible => "YUV 420 Flexible",
                MediaCodecCapabilities.Formatyuv422flexible => "YUV 422 Flexible",
                MediaCodecCapabilities.Formatyuv444flexible => "YUV 444 Flexible",
                MediaCodecCapabilities.QcomFormatyuv420semiplanar => "Qcom YUV 420 Semi Planar",
                _ => string.Format("Unknown (0x{0:X})", (int)mediaCodecCapabilities)
            };
        }
    }
}
