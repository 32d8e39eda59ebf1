/*
 * Queries Android's media codec list and builds a read-only model of every codec and of what it
 * can do for each MIME type it handles. LoadInitialData runs Fill either on the calling thread or
 * on a thread-pool task, then fires the completion callback. Fill is the only writer of Codecs,
 * and it assigns the finished list once at the end, so readers see either the previous value or a
 * complete list. Nearly every platform query sits in its own empty catch, so one failing call
 * leaves only that property null or default instead of aborting the scan. Static helpers append
 * feature, bitrate-mode and resolution entries, gated by the device's API level, and codecs and
 * types are kept only when their IsValid checks pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Android.Media;
using Android.OS;

using NorvoNex.Types;

namespace SystemInformation.DataProvider;

public class CodecInformation
{
    /// <summary>
    /// Fill sets Vendor or AndroidPlatform from the platform's vendor flag, and only on API 29 and
    /// above; Unknown is never assigned there, and below API 29 Provider stays null.
    /// </summary>
    public enum CodecProvider
    {
        Unknown = 0,
        AndroidPlatform,
        Vendor
    }

    /// <summary>
    /// Stays null until the first successful Fill. Fill replaces it with codecs sorted by name,
    /// keeping only those that pass Codec.IsValid.
    /// </summary>
    public IReadOnlyCollection<Codec> Codecs { get; internal set; }

    /// <summary>
    /// Callers cannot await this method, so OnComplete is the only completion signal. With
    /// blockThread true, Fill runs synchronously and OnComplete fires before the method returns.
    /// Otherwise the method returns at the await, and the callback runs later on whatever context
    /// the await resumes on. OnComplete may be null.
    /// </summary>
    public async void LoadInitialData(bool blockThread, Action OnComplete)
    {
        if (blockThread)
            Fill();
        else
            await Task.Run(Fill);

        // Also runs when Fill returned early because the codec list could not be read, so the
        // callback does not imply that Codecs was set.
        OnComplete?.Invoke();
    }

    /// <summary>
    /// A null IsSupported or IsRequired means that platform query threw. An entry exists at all
    /// only when the device met the feature's minimum API level.
    /// </summary>
    public class CodecSupportedTypeFeature
    {
        public CodecSupportedTypeFeatureType Type { get; set; }
        public bool? IsSupported { get; set; }
        public bool? IsRequired { get; set; }
    }

    /// <summary>
    /// IsSupported is null when the platform query threw; the entry is still listed.
    /// </summary>
    public class CodecSupportedBitrateMode
    {
        public BitrateMode Mode { get; set; }
        public bool? IsSupported { get; set; }
    }

    public class CodecSupportedTypeProfileLevel
    {
        public MediaCodecProfileType Type { get; set; }
        public MediaCodecProfileLevel Level { get; set; }
    }

    /// <summary>
    /// IsSupported stays false when the size query throws. The two frame-rate ranges are filled
    /// only for supported sizes, and only when the platform returned a range. IsMin and IsMax are
    /// set only on the extra entries Fill appends for the codec's reported size bounds.
    /// </summary>
    public class CodecVideoResolutionInfo
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public string Name { get; set; }
        public bool IsSupported { get; set; }
        public bool IsMax { get; set; }
        public bool IsMin { get; set; }
        public Range<int> SupportedFpsRange { get; set; }
        public Range<int> AchievableFpsRange { get; set; }
    }

    /// <summary>
    /// One entry per platform codec. Name, IsEncoder and the API 29 flags come straight from
    /// MediaCodecInfo, while audio/video classification is derived from the per-type entries.
    /// </summary>
    public class Codec
    {
        public string Name { get; internal set; }
        /// <summary>
        /// Set only when the platform marks the codec as an alias and its canonical name differs
        /// from Name; otherwise null.
        /// </summary>
        public string AliasForName { get; internal set; }
        public bool IsEncoder { get; internal set; }
        public bool? IsHardwareAccelerated { get; internal set; }
        public bool? IsSoftwareOnly { get; internal set; }
        public CodecProvider? Provider { get; internal set; }

        /// <summary>
        /// A null flag on a type counts as false here. A codec with both audio and video types
        /// reports true for both properties.
        /// </summary>
        public bool IsAudio => SupportedTypes.Any(o => o.IsAudio ?? false);
        public bool IsVideo => SupportedTypes.Any(o => o.IsVideo ?? false);

        /// <summary>
        /// Fill drops codecs that fail this check, so every published codec has a name and at least
        /// one supported type.
        /// </summary>
        public bool IsValid => !string.IsNullOrEmpty(Name) && SupportedTypes.Count >= 1;

        public List<CodecSupportedTypes> SupportedTypes { get; } = [];
    }

    public enum CodecSupportedTypeFeatureType
    {
        Unknown = 0,
        AdaptivePlayback,
        SecurePlayback,
        TunneledPlayback,
        IntraRefresh,
        PartialFrame,
        DynamicTimestamp,
        FrameParsing,
        MultipleFrames,
        LowLatency,
        QuantizationParameterBounds
    }

    /// <summary>
    /// Capabilities of one codec for one MIME type. Audio-only and video-only fields stay null for
    /// types of the other kind, and encoder fields stay null for decoders.
    /// </summary>
    public class CodecSupportedTypes
    {
        /// <summary>
        /// True when the platform returned audio capabilities for the type, false when it returned
        /// none, and null only when the check threw.
        /// </summary>
        public bool? IsAudio { get; internal set; }
        public bool? IsVideo { get; internal set; }
        public string MimeType { get; internal set; }
        /// <summary>
        /// Null when the query threw; otherwise the platform's reported maximum number of
        /// concurrent instances for this type.
        /// </summary>
        public int? SupportedInstancesMax { get; internal set; }

        public List<CodecSupportedTypeFeature> Features { get; } = [];
        /// <summary>
        /// Null when the platform returned no profile levels or the query threw.
        /// </summary>
        public List<CodecSupportedTypeProfileLevel> ProfileLevels { get; internal set; }

        /// <summary>
        /// Set only when the type has encoder capabilities; both ranges are assigned in the same
        /// try as the bitrate modes.
        /// </summary>
        public Range<int>? EncoderComplexityRange { get; internal set; }
        public Range<int>? EncoderQualityRange { get; internal set; }

        /// <summary>
        /// Filled from the type's default format, and null when that format has no quality key.
        /// </summary>
        public int? DefaultEncoderQuality { get; set; }
        public List<CodecSupportedBitrateMode> EncoderBitrates { get; } = [];
        public BitrateMode? DefaultEncoderBitrate { get; set; }

        public int? AudioInputChannelsSupportedMax { get; internal set; }

        public int? AudioBitrateMin { get; internal set; }
        public int? AudioBitrateMax { get; internal set; }

        /// <summary>
        /// Null for non-audio types. Discrete rates and rate ranges are queried separately, so a
        /// codec may report either or both.
        /// </summary>
        public List<int> AudioSampleRatesDiscreteValues { get; set; }
        public List<Range<int>> AudioSampleRatesRanges { get; set; }

        public int? VideoBitrateMin { get; internal set; }
        public int? VideoBitrateMax { get; internal set; }

        /// <summary>
        /// Values come straight from the platform video capabilities.
        /// </summary>
        public int? VideoWidthAlignment { get; internal set; }
        public int? VideoHeightAlignment { get; internal set; }

        public Range<int>? VideoSupportedFps { get; internal set; }
        public Range<int>? VideoSupportedWidths { get; internal set; }
        public Range<int>? VideoSupportedHeights { get; internal set; }

        /// <summary>
        /// Holds the fixed resolution ladder from Fill, followed by up to two extra entries for the
        /// reported minimum and maximum sizes.
        /// </summary>
        public List<CodecVideoResolutionInfo> VideoResolutionInfoList { get; } = [];

        /// <summary>
        /// Color format integers from the platform, cast to the enum without range checking. Null
        /// when the platform returned none.
        /// </summary>
        public List<MediaCodecCapabilities> VideoColorModes { get; internal set; }

        /// <summary>
        /// A type is kept when at least one of the audio/video checks completed, even if both came
        /// out false. It is dropped only when both checks threw.
        /// </summary>
        public bool IsValid => IsAudio != null || IsVideo != null;
    }

    /// <summary>
    /// Appends an entry only when the running SDK level is at least minimumVersion, so Features
    /// lists just the features the device can be asked about. For example, on API 26 the calls in
    /// Fill add five entries (minimums 19, 21, 21, 24, 26) and skip the rest.
    /// </summary>
    static void AddCapabilityFeature(List<CodecSupportedTypeFeature> codecSupportedTypeFeatureList, MediaCodecInfo.CodecCapabilities capabilities, CodecSupportedTypeFeatureType type, string feature, int minimumVersion)
    {
        if ((int)Build.VERSION.SdkInt >= minimumVersion)
        {
            CodecSupportedTypeFeature codecSupportedTypeFeature = new()
            {
                Type = type
            };

            // Supported and required are queried in separate trys, so a failure in one still
            // records the other.
            try
            {
                codecSupportedTypeFeature.IsSupported = capabilities.IsFeatureSupported(feature);
            }
            catch { }

            try
            {
                codecSupportedTypeFeature.IsRequired = capabilities.IsFeatureRequired(feature);
            }
            catch { }

            codecSupportedTypeFeatureList.Add(codecSupportedTypeFeature);
        }
    }

    /// <summary>
    /// Same API-level gating as AddCapabilityFeature. On API 30, Fill's four calls add Cq, Vbr and
    /// Cbr and skip CbrFd, which needs 31.
    /// </summary>
    static void AddEncoderBitrateMode(List<CodecSupportedBitrateMode> codecSupportedTypeBitrateList, MediaCodecInfo.EncoderCapabilities encoderCapabilities, BitrateMode mode, int minimumVersion)
    {
        if ((int)Build.VERSION.SdkInt >= minimumVersion)
        {
            CodecSupportedBitrateMode codecSupportedTypeBitrateMode = new()
            {
                Mode = mode
            };

            try
            {
                codecSupportedTypeBitrateMode.IsSupported = encoderCapabilities.IsBitrateModeSupported(mode);
            }
            catch { }

            codecSupportedTypeBitrateList.Add(codecSupportedTypeBitrateMode);
        }
    }

    /// <summary>
    /// Returns the entry it appended so the caller can flag it as the minimum or maximum
    /// afterwards. The entry is appended even when the size is unsupported or the query threw.
    /// </summary>
    static CodecVideoResolutionInfo AddVideoResolutionData(List<CodecVideoResolutionInfo> codecVideoResolutionInfoList, MediaCodecInfo.VideoCapabilities videoCapabilities, int width, int height, string name)
    {
        CodecVideoResolutionInfo codecVideoResolutionInfo = new()
        {
            Width = width,
            Height = height,
            Name = name
        };

        try
        {
            codecVideoResolutionInfo.IsSupported = videoCapabilities.IsSizeSupported(width, height);
        }
        catch { }

        // Frame-rate queries are made only for sizes the codec accepts, so the ranges of
        // unsupported sizes stay null.
        if (codecVideoResolutionInfo.IsSupported)
        {
            try
            {
                Android.Util.Range fpsRange = videoCapabilities.GetSupportedFrameRatesFor(width, height);

                if (fpsRange != null)
                    codecVideoResolutionInfo.SupportedFpsRange = new Range<int>((int)fpsRange.Lower, (int)fpsRange.Upper);
            }
            catch { }

            // Achievable rates are queried separately from supported rates, so one failing leaves
            // the other intact.
            try
            {
                Android.Util.Range fpsRange = videoCapabilities.GetAchievableFrameRatesFor(width, height);

                if (fpsRange != null)
                    codecVideoResolutionInfo.AchievableFpsRange = new Range<int>((int)fpsRange.Lower, (int)fpsRange.Upper);
            }
            catch { }
        }

        codecVideoResolutionInfoList.Add(codecVideoResolutionInfo);

        return codecVideoResolutionInfo;
    }

    /// <summary>
    /// Walks every codec, then every MIME type of each codec, filling one Codec per platform entry.
    /// It publishes the result only after the whole walk finishes.
    /// </summary>
    void Fill()
    {
        List<MediaCodecInfo> mediaCodecInfoList = null;

        try
        {
            using MediaCodecList mediaCodecList = new(MediaCodecListKind.AllCodecs);

            // The list is materialized inside the using block, before the MediaCodecList is
            // disposed. Sorting uses the default string comparer on codec names.
            mediaCodecInfoList = [.. mediaCodecList.GetCodecInfos().OrderBy(o => o.Name)];
        }
        catch { }

        // If the codec list could not be read, Codecs keeps its previous value.
        if (mediaCodecInfoList is null)
            return;

        List<Codec> codecs = [];

        foreach (MediaCodecInfo mediaCodec in mediaCodecInfoList)
        {
            Codec codec = new();

            // Name and IsEncoder share one try. If Name throws, the codec keeps a null name and
            // later fails IsValid.
            try
            {
                codec.Name = mediaCodec.Name;
                codec.IsEncoder = mediaCodec.IsEncoder;
            }
            catch { }

            // These four properties exist only from API 29. On older devices they stay null, and
            // so does AliasForName.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.Q)
            {
                try
                {
                    codec.IsHardwareAccelerated = mediaCodec.IsHardwareAccelerated;
                }
                catch { }

                try
                {
                    codec.IsSoftwareOnly = mediaCodec.IsSoftwareOnly;
                }
                catch { }

                try
                {
                    codec.Provider = mediaCodec.IsVendor ? CodecProvider.Vendor : CodecProvider.AndroidPlatform;
                }
                catch { }

                try
                {
                    string alias = mediaCodec.CanonicalName;

                    if (mediaCodec.IsAlias && alias != mediaCodec.Name)
                        codec.AliasForName = alias;
                }
                catch { }
            }

            string[] supportedTypeList = null;

            try
            {
                supportedTypeList = mediaCodec.GetSupportedTypes();
            }
            catch { }

            // A codec that reports no types never gains a SupportedTypes entry, so it fails
            // IsValid and is dropped.
            if (supportedTypeList != null && supportedTypeList.Length >= 1)
            {
                foreach (string supportedTypeItem in supportedTypeList)
                {
                    MediaCodecInfo.CodecCapabilities codecCapabilities = null;

                    try
                    {
                        codecCapabilities = mediaCodec.GetCapabilitiesForType(supportedTypeItem);
                    }
                    catch { }

                    // A type whose capabilities could not be obtained is skipped entirely rather
                    // than stored half-empty.
                    if (codecCapabilities is null)
                        continue;

                    CodecSupportedTypes codecSupportedType = new();

                    try
                    {
                        codecSupportedType.IsAudio = codecCapabilities.AudioCapabilities != null;
                    }
                    catch { }

                    try
                    {
                        codecSupportedType.IsVideo = codecCapabilities.VideoCapabilities != null;
                    }
                    catch { }

                    try
                    {
                        codecSupportedType.MimeType = codecCapabilities.MimeType;
                    }
                    catch { }

                    try
                    {
                        codecSupportedType.SupportedInstancesMax = codecCapabilities.MaxSupportedInstances;
                    }
                    catch { }

                    try
                    {
                        codecSupportedType.VideoColorModes = codecCapabilities.ColorFormats?.Select(o => (MediaCodecCapabilities)o).ToList();
                    }
                    catch { }

                    try
                    {
                        codecSupportedType.ProfileLevels = codecCapabilities.ProfileLevels?.Select(o =>
                            new CodecSupportedTypeProfileLevel()
                            {
                                Type = o.Profile,
                                Level = o.Level
                            }).ToList();
                    }
                    catch { }

                    // The minimum API level passed with each feature gates whether it is queried.
                    // The last four are passed as raw key strings instead of platform constants.
                    AddCapabilityFeature(codecSupportedType.Features, codecCapabilities, CodecSupportedTypeFeatureType.AdaptivePlayback, MediaCodecInfo.CodecCapabilities.FeatureAdaptivePlayback, 19);
                    AddCapabilityFeature(codecSupportedType.Features, codecCapabilities, CodecSupportedTypeFeatureType.SecurePlayback, MediaCodecInfo.CodecCapabilities.FeatureSecurePlayback, 21);
                    AddCapabilityFeature(codecSupportedType.Features, codecCapabilities, CodecSupportedTypeFeatureType.TunneledPlayback, MediaCodecInfo.CodecCapabilities.FeatureTunneledPlayback, 21);
                    AddCapabilityFeature(codecSupportedType.Features, codecCapabilities, CodecSupportedTypeFeatureType.IntraRefresh, MediaCodecInfo.CodecCapabilities.FeatureIntraRefresh, 24);
                    AddCapabilityFeature(codecSupportedType.Features, codecCapabilities, CodecSupportedTypeFeatureType.PartialFrame, MediaCodecInfo.CodecCapabilities.FeaturePartialFrame, 26);
                    AddCapabilityFeature(codecSupportedType.Features, codecCapabilities, CodecSupportedTypeFeatureType.DynamicTimestamp, "dynamic-timestamp", 29);
                    AddCapabilityFeature(codecSupportedType.Features, codecCapabilities, CodecSupportedTypeFeatureType.FrameParsing, "frame-parsing", 29);
                    AddCapabilityFeature(codecSupportedType.Features, codecCapabilities, CodecSupportedTypeFeatureType.MultipleFrames, "multiple-frames", 29);
                    AddCapabilityFeature(codecSupportedType.Features, codecCapabilities, CodecSupportedTypeFeatureType.LowLatency, MediaCodecInfo.CodecCapabilities.FeatureLowLatency, 30);
                    AddCapabilityFeature(codecSupportedType.Features, codecCapabilities, CodecSupportedTypeFeatureType.QuantizationParameterBounds, "qp-bounds", 31);

                    // One try covers all encoder data. If a range getter throws, the fields after
                    // it, including every bitrate mode, stay unset.
                    try
                    {
                        if (codecCapabilities.EncoderCapabilities != null)
                        {
                            codecSupportedType.EncoderComplexityRange = new Range<int>((int)codecCapabilities.EncoderCapabilities.ComplexityRange.Lower, (int)codecCapabilities.EncoderCapabilities.ComplexityRange.Upper);
                            codecSupportedType.EncoderQualityRange = new Range<int>((int)codecCapabilities.EncoderCapabilities.QualityRange.Lower, (int)codecCapabilities.EncoderCapabilities.QualityRange.Upper);

                            AddEncoderBitrateMode(codecSupportedType.EncoderBitrates, codecCapabilities.EncoderCapabilities, BitrateMode.Cq, 21);
                            AddEncoderBitrateMode(codecSupportedType.EncoderBitrates, codecCapabilities.EncoderCapabilities, BitrateMode.Vbr, 21);
                            AddEncoderBitrateMode(codecSupportedType.EncoderBitrates, codecCapabilities.EncoderCapabilities, BitrateMode.Cbr, 21);
                            // Constant bitrate with frame drops is queried only from API 31.
                            AddEncoderBitrateMode(codecSupportedType.EncoderBitrates, codecCapabilities.EncoderCapabilities, BitrateMode.CbrFd, 31);
                        }
                    }
                    catch { }

                    // The default format is read separately for quality and bitrate mode. An
                    // absent key gives null rather than a default number.
                    try
                    {
                        codecSupportedType.DefaultEncoderQuality = codecCapabilities.DefaultFormat.ContainsKey(MediaFormat.KeyQuality) ? codecCapabilities.DefaultFormat.GetInteger(MediaFormat.KeyQuality) : null;
                    }
                    catch { }

                    try
                    {
                        // The stored integer is cast to BitrateMode without checking that it
                        // matches a defined member.
                        codecSupportedType.DefaultEncoderBitrate = codecCapabilities.DefaultFormat.ContainsKey(MediaFormat.KeyBitrateMode) ? (BitrateMode)codecCapabilities.DefaultFormat.GetInteger(MediaFormat.KeyBitrateMode) : null;
                    }
                    catch { }

                    // All audio fields share one try, so an exception partway leaves the remaining
                    // audio fields null.
                    try
                    {
                        if (codecCapabilities.AudioCapabilities != null)
                        {
                            codecSupportedType.AudioBitrateMin = (int)codecCapabilities.AudioCapabilities.BitrateRange?.Lower;
                            codecSupportedType.AudioBitrateMax = (int)codecCapabilities.AudioCapabilities.BitrateRange?.Upper;

                            codecSupportedType.AudioInputChannelsSupportedMax = codecCapabilities.AudioCapabilities.MaxInputChannelCount;

                            codecSupportedType.AudioSampleRatesDiscreteValues = codecCapabilities.AudioCapabilities.GetSupportedSampleRates()?.ToList();

                            // Sample-rate ranges are converted to Range<int> and sorted by their
                            // lower bound.
                            codecSupportedType.AudioSampleRatesRanges = codecCapabilities.AudioCapabilities.GetSupportedSampleRateRanges()?.Select(o => new Range<int>((int)o.Lower, (int)o.Upper)).OrderBy(o => o.From).ToList();
                        }
                    }
                    catch { }

                    // All video fields share one try. An exception in the bitrate, alignment or
                    // range reads skips the resolution ladder and the min/max entries below.
                    try
                    {
                        if (codecCapabilities.VideoCapabilities != null)
                        {
                            codecSupportedType.VideoBitrateMin = (int)codecCapabilities.VideoCapabilities.BitrateRange?.Lower;
                            codecSupportedType.VideoBitrateMax = (int)codecCapabilities.VideoCapabilities.BitrateRange?.Upper;

                            codecSupportedType.VideoWidthAlignment = codecCapabilities.VideoCapabilities.WidthAlignment;
                            codecSupportedType.VideoHeightAlignment = codecCapabilities.VideoCapabilities.HeightAlignment;

                            codecSupportedType.VideoSupportedFps = new Range<int>((int)codecCapabilities.VideoCapabilities.SupportedFrameRates.Lower, (int)codecCapabilities.VideoCapabilities.SupportedFrameRates.Upper);
                            codecSupportedType.VideoSupportedWidths = new Range<int>((int)codecCapabilities.VideoCapabilities.SupportedWidths.Lower, (int)codecCapabilities.VideoCapabilities.SupportedWidths.Upper);
                            codecSupportedType.VideoSupportedHeights = new Range<int>((int)codecCapabilities.VideoCapabilities.SupportedHeights.Lower, (int)codecCapabilities.VideoCapabilities.SupportedHeights.Upper);

                            // Every rung of the ladder is recorded whether or not it is supported,
                            // so the list always starts with these 19 entries in this order.
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 176, 144, "144p");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 256, 144, "144p (YouTube)");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 320, 180, "180p (QnHD)");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 320, 240, "240p (SD)");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 426, 240, "240p (SD - Wide)");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 480, 360, "360p");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 640, 360, "360p (Wide)");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 640, 480, "480p");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 854, 480, "480p (Wide)");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 720, 576, "576p");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 1280, 720, "720p (HD)");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 1920, 1080, "1080p (Full HD)");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 2560, 1440, "QHD");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 3840, 2160, "4K");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 5120, 2880, "5K");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 7680, 4320, "8K");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 10240, 4320, "10K");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 12288, 6480, "12K");
                            AddVideoResolutionData(codecSupportedType.VideoResolutionInfoList, codecCapabilities.VideoCapabilities, 15360, 8640, "16K");

                            // The next steps decide whether to append extra entries for the
                            // codec's reported smallest and largest sizes. The extras are skipped
                            // only when width and height each have a single value and that exact
                            // size already appears as supported in the ladder.
                            bool hasEqualMinMaxWidth = codecSupportedType.VideoSupportedWidths?.From == codecSupportedType.VideoSupportedWidths?.To;
                            bool hasEqualMinMaxHeight = codecSupportedType.VideoSupportedHeights?.From == codecSupportedType.VideoSupportedHeights?.To;

                            // Both bounds must be at least 1 in each dimension before an extra
                            // entry is considered.
                            bool isMinValid = codecSupportedType.VideoSupportedWidths?.From >= 1 && codecSupportedType.VideoSupportedHeights?.From >= 1;
                            bool isMaxValid = codecSupportedType.VideoSupportedWidths?.To >= 1 && codecSupportedType.VideoSupportedHeights?.To >= 1;

                            bool isMinSupported = isMinValid && codecSupportedType.VideoResolutionInfoList.Any(o => o.IsSupported && o.Width == codecSupportedType.VideoSupportedWidths.Value.From && o.Height == codecSupportedType.VideoSupportedHeights.Value.From);
                            bool isMaxSupported = isMaxValid && codecSupportedType.VideoResolutionInfoList.Any(o => o.IsSupported && o.Width == codecSupportedType.VideoSupportedWidths.Value.To && o.Height == codecSupportedType.VideoSupportedHeights.Value.To);

                            // Trace: widths 176..4096 and heights 144..2304 are not equal, so both
                            // extras are added. For a fixed 1920x1080 codec, min and max match,
                            // and the supported 1080p rung already covers that size, so neither
                            // extra is added.
                            bool isMinValidAndSupportable = isMinValid && (!hasEqualMinMaxWidth || !hasEqualMinMaxHeight || !isMinSupported);
                            bool isMaxValidAndSupportable = isMaxValid && (!hasEqualMinMaxWidth || !hasEqualMinMaxHeight || !isMaxSupported);

                            // The entry is named only when both extras are added; if only one is
                            // added, its name is an empty string.
                            if (isMinValidAndSupportable)
                                AddVideoResolutionData(
                                    codecSupportedType.VideoResolutionInfoList,
                                    codecCapabilities.VideoCapabilities,
                                    codecSupportedType.VideoSupportedWidths.Value.From,
                                    codecSupportedType.VideoSupportedHeights.Value.From,
                                    isMaxValidAndSupportable ? "Minimum" : "").IsMin = true;

                            // When the codec has a single fixed size that is not on the ladder,
                            // both extras are added with the same dimensions, labelled Minimum and
                            // Maximum.
                            if (isMaxValidAndSupportable)
                                AddVideoResolutionData(
                                    codecSupportedType.VideoResolutionInfoList,
                                    codecCapabilities.VideoCapabilities,
                                    codecSupportedType.VideoSupportedWidths.Value.To,
                                    codecSupportedType.VideoSupportedHeights.Value.To,
                                    isMinValidAndSupportable ? "Maximum" : "").IsMax = true;
                        }
                    }
                    catch { }

                    // Types whose audio and video checks both threw are discarded here.
                    if (codecSupportedType.IsValid)
                        codec.SupportedTypes.Add(codecSupportedType);
                }
            }

            // Codecs without a name or without any kept type are left out of the published list.
            if (codec.IsValid)
                codecs.Add(codec);
        }

        // The list is assigned in one step, so a partially built list is never exposed through
        // Codecs.
        Codecs = codecs;
    }
}
