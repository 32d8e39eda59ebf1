// Stand-in for Mono.Android's Android.Media codec list: the codecs of the device file, with the
// capabilities each lists per supported type.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Newtonsoft.Json.Linq;

namespace Android.Media
{
    public enum MediaCodecListKind { RegularCodecs = 0, AllCodecs = 1 }
    public enum MediaCodecProfileType { }
    public enum MediaCodecProfileLevel { }
    public enum BitrateMode { Cq = 0, Vbr = 1, Cbr = 2, CbrFd = 3 }

    public enum MediaCodecCapabilities
    {
        Formatmonochrome = 1, Format8bitrgb332 = 2, Format12bitrgb444 = 3, Format16bitargb4444 = 4, Format16bitargb1555 = 5, Format16bitrgb565 = 6,
        Format16bitbgr565 = 7, Format18bitrgb666 = 8, Format18bitargb1665 = 9, Format19bitargb1666 = 10, Format24bitrgb888 = 11, Format24bitbgr888 = 12,
        Format24bitargb1887 = 13, Format25bitargb1888 = 14, Format32bitbgra8888 = 15, Format32bitargb8888 = 16, Formatyuv411planar = 17,
        Formatyuv411packedplanar = 18, Formatyuv420planar = 19, Formatyuv420packedplanar = 20, Formatyuv420semiplanar = 21, Formatyuv422planar = 22,
        Formatyuv422packedplanar = 23, Formatyuv422semiplanar = 24, Formatycbycr = 25, Formatycrycb = 26, Formatcbycry = 27, Formatcrycby = 28,
        Formatyuv444interleaved = 29, Formatrawbayer8bit = 30, Formatrawbayer10bit = 31, Formatrawbayer8bitcompressed = 32, Formatl2 = 33, Formatl4 = 34,
        Formatl8 = 35, Formatl16 = 36, Formatl24 = 37, Formatl32 = 38, Formatyuv420packedsemiplanar = 39, Formatyuv422packedsemiplanar = 40,
        Format18bitbgr666 = 41, Format24bitargb6666 = 42, Format24bitabgr6666 = 43, TiFormatyuv420packedsemiplanar = 0x7f000100,
        Formatsurface = 0x7f000789, Format32bitabgr8888 = 0x7f00a000, Formatrgbflexible = 0x7f36b888, Formatrgbaflexible = 0x7f36a888,
        Formatyuv420flexible = 0x7f420888, Formatyuv422flexible = 0x7f422888, Formatyuv444flexible = 0x7f444888, QcomFormatyuv420semiplanar = 0x7fa30c00
    }

    public class MediaCodecList : Java.Lang.Object
    {
        /// <summary>
        /// The kind is ignored and every codec in the device file is listed, unlike Android, where
        /// RegularCodecs leaves out codecs that are not suitable for regular buffer-to-buffer use.
        /// </summary>
        public MediaCodecList(MediaCodecListKind kind) { }
        public MediaCodecInfo[] GetCodecInfos() => HostDevice.List("codecs").Select(c => new MediaCodecInfo(c)).ToArray();
    }

    public class MediaFormat : Java.Lang.Object
    {
        public const string KeyQuality = "quality";
        public const string KeyBitrateMode = "bitrate-mode";
        private readonly JObject source;
        internal MediaFormat(JObject source) { this.source = source ?? new JObject(); }
        public bool ContainsKey(string name) => source[name] != null;
        public int GetInteger(string name) => source.Get<int>(name);
    }

    public class MediaCodecInfo : Java.Lang.Object
    {
        private readonly JObject source;
        internal MediaCodecInfo(JObject source) { this.source = source; }
        public string Name => source.Get<string>("name");
        public string CanonicalName => source.Get("canonicalName", Name);
        public bool IsAlias => source.Get<bool>("isAlias");
        public bool IsEncoder => source.Get<bool>("isEncoder");
        public bool IsHardwareAccelerated => source.Get<bool>("isHardwareAccelerated");
        public bool IsSoftwareOnly => source.Get<bool>("isSoftwareOnly");
        public bool IsVendor => source.Get<bool>("isVendor");
        public string[] GetSupportedTypes() => (source["types"] as JObject)?.Properties().Select(p => p.Name).ToArray() ?? new string[0];

        public CodecCapabilities GetCapabilitiesForType(string type)
        {
            var caps = source.Get<JObject>("types")?.Properties().FirstOrDefault(p => p.Name == type)?.Value as JObject;
            // An unsupported type throws System.ArgumentException here, unlike Android, where
            // getCapabilitiesForType throws IllegalArgumentException.
            return caps == null ? throw new ArgumentException("unsupported type " + type) : new CodecCapabilities(type, caps);
        }

        private static Android.Util.Range Range(JObject source, string key)
        {
            var r = source.Get<double[]>(key);
            return r == null ? null : new Android.Util.Range(new Java.Lang.Double(r[0]), new Java.Lang.Double(r[1]));
        }

        public class CodecProfileLevel : Java.Lang.Object
        {
            public MediaCodecProfileType Profile { get; set; }
            public MediaCodecProfileLevel Level { get; set; }
        }

        public class CodecCapabilities : Java.Lang.Object
        {
            public const string FeatureAdaptivePlayback = "adaptive-playback";
            public const string FeatureSecurePlayback = "secure-playback";
            public const string FeatureTunneledPlayback = "tunneled-playback";
            public const string FeatureIntraRefresh = "intra-refresh";
            public const string FeaturePartialFrame = "partial-frame";
            public const string FeatureLowLatency = "low-latency";

            private readonly JObject source;
            internal CodecCapabilities(string type, JObject source) { MimeType = type; this.source = source; }

            public string MimeType { get; }
            public int MaxSupportedInstances => source.Get("maxSupportedInstances", 1);
            public IList<int> ColorFormats => source.Get<int[]>("colorFormats", new int[0]);
            public IList<CodecProfileLevel> ProfileLevels => source.Get<int[][]>("profileLevels", new int[0][])
                .Select(o => new CodecProfileLevel { Profile = (MediaCodecProfileType)o[0], Level = (MediaCodecProfileLevel)o[1] }).ToArray();
            public bool IsFeatureSupported(string name) => source.Get<string[]>("featuresSupported", new string[0]).Contains(name);
            public bool IsFeatureRequired(string name) => source.Get<string[]>("featuresRequired", new string[0]).Contains(name);
            public MediaFormat DefaultFormat => new MediaFormat(source.Get<JObject>("defaultFormat"));
            public AudioCapabilities AudioCapabilities => source["audio"] is JObject a ? new AudioCapabilities(a) : null;
            public VideoCapabilities VideoCapabilities => source["video"] is JObject v ? new VideoCapabilities(v) : null;
            public EncoderCapabilities EncoderCapabilities => source["encoder"] is JObject e ? new EncoderCapabilities(e) : null;
        }

        public class EncoderCapabilities : Java.Lang.Object
        {
            private readonly JObject source;
            internal EncoderCapabilities(JObject source) { this.source = source; }
            public Android.Util.Range ComplexityRange => Range(source, "complexityRange");
            public Android.Util.Range QualityRange => Range(source, "qualityRange");
            public bool IsBitrateModeSupported(BitrateMode mode) => source.Get<int[]>("bitrateModes", new int[0]).Contains((int)mode);
        }

        public class AudioCapabilities : Java.Lang.Object
        {
            private readonly JObject source;
            internal AudioCapabilities(JObject source) { this.source = source; }
            public Android.Util.Range BitrateRange => Range(source, "bitrateRange");
            public int MaxInputChannelCount => source.Get("maxInputChannelCount", 1);
            public int[] GetSupportedSampleRates() => source.Get<int[]>("sampleRates");
            public Android.Util.Range[] GetSupportedSampleRateRanges() => source.Get<double[][]>("sampleRateRanges")
                ?.Select(o => new Android.Util.Range(new Java.Lang.Double(o[0]), new Java.Lang.Double(o[1]))).ToArray();
        }

        /// <summary>A size is supported inside the width and height ranges, on the alignments, up to maxPixels.</summary>
        public class VideoCapabilities : Java.Lang.Object
        {
            private readonly JObject source;
            internal VideoCapabilities(JObject source) { this.source = source; }
            public Android.Util.Range BitrateRange => Range(source, "bitrateRange");
            public int WidthAlignment => source.Get("widthAlignment", 2);
            public int HeightAlignment => source.Get("heightAlignment", 2);
            public Android.Util.Range SupportedFrameRates => Range(source, "frameRates");
            public Android.Util.Range SupportedWidths => Range(source, "widths");
            public Android.Util.Range SupportedHeights => Range(source, "heights");

            public bool IsSizeSupported(int width, int height)
            {
                var w = source.Get<int[]>("widths");
                var h = source.Get<int[]>("heights");
                // Only the width and height ranges, the alignments and maxPixels are checked,
                // unlike Android, which also applies the codec's block-count and block-rate
                // limits, so some sizes pass here that a device would reject.
                return w != null && h != null && width >= w[0] && width <= w[1] && height >= h[0] && height <= h[1]
                    && width % WidthAlignment == 0 && height % HeightAlignment == 0
                    && (long)width * height <= source.Get("maxPixels", long.MaxValue);
            }

            public Android.Util.Range GetSupportedFrameRatesFor(int width, int height)
            {
                if (!IsSizeSupported(width, height))
                {
                    throw new ArgumentException("unsupported size");
                }
                // The same frame-rate range is returned for every supported size, unlike Android,
                // which narrows the range for larger sizes by the codec's block rate. An
                // unsupported size throws System.ArgumentException here, where Android throws
                // IllegalArgumentException.
                return SupportedFrameRates;
            }

            /// <summary>Null where the device file measured no rate for that size, as Android gives.</summary>
            public Android.Util.Range GetAchievableFrameRatesFor(int width, int height) =>
                source["achievableFrameRates"] is JObject rates ? Range(rates, width + "x" + height) : null;
        }
    }
}
