/*
 * Turns a codec MIME type into a codec family, then uses that family to pick the helper that
 * renders a profile mask or a profile level as readable text. MapMimeToProfileLevelType runs an
 * ordered chain of substring tests on the lower-cased MIME, and the first hit wins. It returns
 * null when nothing matches. GetProfileLevelTypeString and GetProfileLevelString take that result
 * and switch on it in the same way. Sixteen families have their own CodecProfile* class, and the
 * other fourteen go to CodecProfileGeneric with a short label. Null or Unknown falls to a hex
 * "Unknown" text built from the raw numbers.
 */
using Android.Media;
using System.ComponentModel;
using IxbeBex.Utilities.CodecProfileTypes;

namespace IxbeBex.Utilities
{
	/// <summary>
	/// Stateless helpers: every method works only from its arguments, so calls can come in any
	/// order.
	/// </summary>
	public static class CodecProfileLevelUtilities
	{
		/// <summary>
		/// Codec families recognised by the MIME mapper and dispatched on by both string methods.
		/// Each member other than Unknown has a case in both switches, so only null, Unknown or a
		/// value cast from an undefined number reaches a default branch.
		/// </summary>
		public enum ProfileLevelType
		{
            /// <summary>
            /// Explicit zero. The later members number on from here in declaration order, so Aac is
            /// 1 and Wmv is 30. This number is what a default branch prints when a null type is
            /// treated as Unknown.
            /// </summary>
            Unknown = 0,

            /// <summary>
            /// The Description texts are long display names. The switches below never read them;
            /// the generic cases pass their own short labels instead.
            /// </summary>
            [Description("AAC")]
            Aac,

            [Description("Dolby Digital (AC-3)")]
            Ac3,

            [Description("Dolby Digital (AC-4)")]
            Ac4,

            [Description("Dolby Digital Plus (E-AC-3)")]
            Eac3,

            [Description("AMR-NB")]
            AmrNb,

            [Description("AMR-WB (G.722.2)")]
            AmrWb,

            [Description("Monkey's Audio")]
            Ape,

            [Description("AV1")]
            Av1,

            [Description("AVC (H.264)")]
            Avc,

            [Description("AVS")]
            Avs,

            [Description("Dolby Vision")]
            DolbyVision,

            [Description("Flac")]
            Flac,

            [Description("G.711")]
            G711,

            [Description("GSM")]
            Gsm,

            [Description("H.263")]
            H263,

            [Description("HEVC (H.265)")]
            Hevc,

            [Description("IMA (Interactive Media Ads)")]
            Ima,

            [Description("MIDI")]
            Midi,

            [Description("MPEG-2")]
            Mpeg2,

            [Description("MPEG-4")]
            Mpeg4,

            [Description("MVC (MVC 3D)")]
            Mvc,

            [Description("Opus")]
            Opus,

            [Description("Raw")]
            Raw,

            [Description("VC-1")]
            Vc1,

            [Description("Vorbis")]
            Vorbis,

            [Description("VP6 (On2 TrueMotion VP6)")]
            Vp6,

            [Description("VP8")]
            Vp8,

            [Description("VP9")]
            Vp9,

            [Description("WMA (Microsoft Windows Media Audio)")]
            Wma,

            [Description("WMV (Microsoft Windows Media Video)")]
            Wmv,
		}

        /// <summary>
        /// Returns the family for the first test that matches, so the order of the tests decides
        /// any overlap. A null mime becomes an empty string, which matches none of the tests, so
        /// the result is null. Only mime is inspected.
        /// </summary>
        public static ProfileLevelType? MapMimeToProfileLevelType(string? mime, string? name)
        {
            // Lower-casing once lets every test below use lower-case literals, so "Video/AVC"
            // matches the same way "video/avc" does.
            var mimeStr = mime?.ToLowerInvariant() ?? "";

            // Because "audio/mp4" is taken as AAC here, only other values ending in "mp4", such as
            // "video/mp4", can reach the EndsWith("mp4") test in the MPEG-4 branch.
            if (mimeStr.Contains("mp4a-latm") || mimeStr.Contains("/aac") || mimeStr.Contains("/aacp") || mimeStr.Contains("/aacp") || mimeStr.Contains("audio/mp4") || mimeStr.Contains("audio/mpeg4-generic"))
                return ProfileLevelType.Aac;

            if (mimeStr.Contains("/ac3"))
                return ProfileLevelType.Ac3;

            if (mimeStr.Contains("/ac4"))
                return ProfileLevelType.Ac4;

            // "audio/eac3" holds "/eac3" but not "/ac3", because the slash sits before the 'e'.
            // The slash in the AC-3 test is therefore what keeps E-AC-3 values out of that branch.
            if (mimeStr.Contains("/eac3"))
                return ProfileLevelType.Eac3;

            // Both AMR checks match on the subtype text, so they work whatever the top-level type
            // is; AMR-NB also has its own type "audio/3gpp", taken here before the H.263 check.
            if (mimeStr.Contains("amr-wb"))
                return ProfileLevelType.AmrWb;

            // The exact Equals means "audio/3gpp" with any added text is not caught here. Such a
            // value can still fall into the H.263 test, because that test looks only for "3gpp".
            if (mimeStr.Contains("amr-nb") || mimeStr.Equals("audio/3gpp"))
                return ProfileLevelType.AmrNb;

            if (mimeStr.Contains("av01"))
                return ProfileLevelType.Av1;

            // This matches "avc" anywhere in the string, not just as the subtype. For example,
            // "video/avc" returns Avc here.
            if (mimeStr.Contains("avc"))
                return ProfileLevelType.Avc;

            if (mimeStr.Contains("/x-ape"))
                return ProfileLevelType.Ape;

            // This comes after the AVC test, so a string containing both "avc" and "avs" is
            // reported as Avc.
            if (mimeStr.Contains("avs"))
                return ProfileLevelType.Avs;

            if (mimeStr.Contains("dolby-vision") || mimeStr.Contains("dolbyvision"))
                return ProfileLevelType.DolbyVision;

            // A "3gpp" value counts as H.263 only when it does not also mention "mpeg4". One that
            // mentions both skips this branch and is picked up by the MPEG-4 test below.
            // "video/3gpp" lands here because "audio/3gpp" was already taken as AMR-NB.
            if ((mimeStr.Contains("3gpp") && !mimeStr.Contains("mpeg4")) || mimeStr.Contains("sorenson") || mimeStr.Contains("flv"))
                return ProfileLevelType.H263;

            if (mimeStr.Contains("/flac"))
                return ProfileLevelType.Flac;

            if (mimeStr.Contains("/g711"))
                return ProfileLevelType.G711;

            if (mimeStr.Contains("/gsm"))
                return ProfileLevelType.Gsm;

            // HEIC and HEIF image types are folded into HEVC, so for example "image/heic" returns
            // Hevc.
            if (mimeStr.Contains("hevc") || mimeStr.Contains("heic") || mimeStr.Contains("heif"))
                return ProfileLevelType.Hevc;

            if (mimeStr.Contains("/x-ima"))
                return ProfileLevelType.Ima;

            // EndsWith("mpeg") takes both "video/mpeg" and "audio/mpeg" as MPEG-2. It runs before
            // the MPEG-4 test, so a string that contains "mpeg2" never reaches it.
            if (mimeStr.EndsWith("mpeg") || mimeStr.Contains("mpeg2"))
                return ProfileLevelType.Mpeg2;

            // Reached by "video/mp4v-es" and "video/mp4", for example. A value with both "3gpp"
            // and "mpeg4" also lands here, because the H.263 test above excluded it.
            if (mimeStr.Contains("mp4v-es") || mimeStr.Contains("divx") || mimeStr.Contains("xvid") || mimeStr.EndsWith("mp4") || (mimeStr.Contains("3gpp") && mimeStr.Contains("mpeg4")) || mimeStr.Contains("/mp43") || mimeStr.Contains("/mpeg-l"))
                return ProfileLevelType.Mpeg4;

            if (mimeStr.Contains("/midi") || mimeStr.Contains("/x-midi"))
                return ProfileLevelType.Midi;

            if (mimeStr.Contains("mvc"))
                return ProfileLevelType.Mvc;

            if (mimeStr.Contains("/opus"))
                return ProfileLevelType.Opus;

            // Exact match only. Any text after "audio/raw" makes this test fail, and unless a
            // later test matches, the method returns null.
            if (mimeStr.Equals("audio/raw"))
                return ProfileLevelType.Raw;

            // "asf" and a trailing "wmv9" are taken as VC-1 before the WMA and WMV tests run. So
            // "video/x-ms-asf" returns Vc1, while a value ending in "wmv9" never reaches the WMV
            // branch.
            if (mimeStr.Contains("vc1") || mimeStr.Contains("asf") || mimeStr.EndsWith("wmv9"))
                return ProfileLevelType.Vc1;

            // Any "audio/ogg" value counts as Vorbis, whatever its contents. "audio/opus" has
            // already returned Opus one test earlier.
            if (mimeStr.Contains("/vorbis") || mimeStr.Contains("audio/ogg"))
                return ProfileLevelType.Vorbis;

            if (mimeStr.Contains("vp6"))
                return ProfileLevelType.Vp6;

            if (mimeStr.Contains("vp8"))
                return ProfileLevelType.Vp8;

            if (mimeStr.Contains("vp9"))
                return ProfileLevelType.Vp9;

            // "audio/x-ms-wma" stops here. A plain "wmv" value without "wma" goes on to the next
            // test.
            if (mimeStr.Contains("wma"))
                return ProfileLevelType.Wma;

            if (mimeStr.Contains("wmv"))
                return ProfileLevelType.Wmv;

            // Returns null rather than Unknown. Both string methods send null to their default
            // branch, which prints 0 for the type.
            return null;
        }

        /// <summary>
        /// Picks the family's helper and returns whatever text it gives for the profile mask. The
        /// mask is passed through untouched, and this method adds nothing to the text except in the
        /// default branch.
        /// </summary>
        public static string GetProfileLevelTypeString(ProfileLevelType? profileLevelType, MediaCodecProfileType mediaCodecProfileTypeMask)
        {
            var result = "";

            // A null type matches no case label, so it ends up in default just like Unknown.
            switch (profileLevelType)
            {
                // Families that have their own CodecProfile* class call it with just the mask.
                // Each class holds its own profile names.
                case ProfileLevelType.Aac:
                    result = CodecProfileAac.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Av1:
                    result = CodecProfileAv1.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Avc:
                    result = CodecProfileAvc.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Avs:
                    result = CodecProfileAvs.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.DolbyVision:
                    result = CodecProfileDolbyVision.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.H263:
                    result = CodecProfileH263.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Hevc:
                    result = CodecProfileHevc.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Mpeg2:
                    result = CodecProfileMpeg2.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Mpeg4:
                    result = CodecProfileMpeg4.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Mvc:
                    result = CodecProfileMvc.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Vc1:
                    result = CodecProfileVc1.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Vp6:
                    result = CodecProfileVp6.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Vp8:
                    result = CodecProfileVp8.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Vp9:
                    result = CodecProfileVp9.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Wma:
                    result = CodecProfileWma.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Wmv:
                    result = CodecProfileWmv.MapProfileLevelTypeToString(mediaCodecProfileTypeMask);
                    break;

                // The remaining families share CodecProfileGeneric, which is given a short label
                // in place of a class of its own. These labels differ from the Description texts
                // on the enum, such as "AC3" here against "Dolby Digital (AC-3)".
                case ProfileLevelType.Ac3:
                    result = CodecProfileGeneric.MapProfileLevelTypeToString("AC3", mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Ac4:
                    result = CodecProfileGeneric.MapProfileLevelTypeToString("AC4", mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Eac3:
                    result = CodecProfileGeneric.MapProfileLevelTypeToString("EAC3", mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.AmrNb:
                    result = CodecProfileGeneric.MapProfileLevelTypeToString("AMR NB", mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.AmrWb:
                    result = CodecProfileGeneric.MapProfileLevelTypeToString("AMR WB", mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Ape:
                    result = CodecProfileGeneric.MapProfileLevelTypeToString("APE", mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Flac:
                    result = CodecProfileGeneric.MapProfileLevelTypeToString("Flac", mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.G711:
                    result = CodecProfileGeneric.MapProfileLevelTypeToString("G711", mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Gsm:
                    result = CodecProfileGeneric.MapProfileLevelTypeToString("GSM", mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Ima:
                    result = CodecProfileGeneric.MapProfileLevelTypeToString("IMA", mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Midi:
                    result = CodecProfileGeneric.MapProfileLevelTypeToString("Midi", mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Opus:
                    result = CodecProfileGeneric.MapProfileLevelTypeToString("Opus", mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Raw:
                    result = CodecProfileGeneric.MapProfileLevelTypeToString("Raw", mediaCodecProfileTypeMask);
                    break;

                case ProfileLevelType.Vorbis:
                    result = CodecProfileGeneric.MapProfileLevelTypeToString("Vorbis", mediaCodecProfileTypeMask);
                    break;

                default:
                    // Formats both numbers as unpadded upper-case hex. For example, a null type
                    // with mask 2 gives "Unknown (0x0 : 0x2)", since null is first turned into
                    // Unknown, which is 0.
                    result = string.Format("Unknown (0x{0:X} : 0x{1:X})", (int)(profileLevelType ?? ProfileLevelType.Unknown), (int)mediaCodecProfileTypeMask);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Returns a suffix rather than a whole label: either an empty string or " : " followed by
        /// the level text from the family's helper.
        /// </summary>
        public static string GetProfileLevelString(ProfileLevelType? profileLevelType, MediaCodecProfileLevel mediaCodecProfileLevel)
        {
            var result = "";

            var levelString = "";

            // Same dispatch as GetProfileLevelTypeString, but it passes the level value instead of
            // the profile mask.
            switch (profileLevelType)
            {
                case ProfileLevelType.Aac:
                    levelString = CodecProfileAac.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Av1:
                    levelString = CodecProfileAv1.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Avc:
                    levelString = CodecProfileAvc.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Avs:
                    levelString = CodecProfileAvs.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.DolbyVision:
                    levelString = CodecProfileDolbyVision.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.H263:
                    levelString = CodecProfileH263.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Hevc:
                    levelString = CodecProfileHevc.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Mpeg2:
                    levelString = CodecProfileMpeg2.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Mpeg4:
                    levelString = CodecProfileMpeg4.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Mvc:
                    levelString = CodecProfileMvc.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Vc1:
                    levelString = CodecProfileVc1.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Vp6:
                    levelString = CodecProfileVp6.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Vp8:
                    levelString = CodecProfileVp8.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Vp9:
                    levelString = CodecProfileVp9.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Wma:
                    levelString = CodecProfileWma.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Wmv:
                    levelString = CodecProfileWmv.MapProfileLevelToString(mediaCodecProfileLevel);
                    break;

                // The generic families pass the same short labels as in the profile-type switch.
                case ProfileLevelType.Ac3:
                    levelString = CodecProfileGeneric.MapProfileLevelToString("AC3", mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Ac4:
                    levelString = CodecProfileGeneric.MapProfileLevelToString("AC4", mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Eac3:
                    levelString = CodecProfileGeneric.MapProfileLevelToString("EAC3", mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.AmrNb:
                    levelString = CodecProfileGeneric.MapProfileLevelToString("AMR NB", mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.AmrWb:
                    levelString = CodecProfileGeneric.MapProfileLevelToString("AMR WB", mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Ape:
                    levelString = CodecProfileGeneric.MapProfileLevelToString("APE", mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Flac:
                    levelString = CodecProfileGeneric.MapProfileLevelToString("Flac", mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.G711:
                    levelString = CodecProfileGeneric.MapProfileLevelToString("G711", mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Gsm:
                    levelString = CodecProfileGeneric.MapProfileLevelToString("GSM", mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Ima:
                    levelString = CodecProfileGeneric.MapProfileLevelToString("IMA", mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Midi:
                    levelString = CodecProfileGeneric.MapProfileLevelToString("Midi", mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Opus:
                    levelString = CodecProfileGeneric.MapProfileLevelToString("Opus", mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Raw:
                    levelString = CodecProfileGeneric.MapProfileLevelToString("Raw", mediaCodecProfileLevel);
                    break;

                case ProfileLevelType.Vorbis:
                    levelString = CodecProfileGeneric.MapProfileLevelToString("Vorbis", mediaCodecProfileLevel);
                    break;

                default:
                    // Only the level is printed here, not the type. For example, a null type with
                    // level 16 gives " : Unknown (0x10)" once the prefix below is added.
                    levelString = string.Format("Unknown (0x{0:X})", (int)mediaCodecProfileLevel);
                    break;
            }

            // string.IsNullOrEmpty covers both an empty and a null return from a helper, so either
            // one produces an empty suffix with no dangling " : ".
            if (!string.IsNullOrEmpty(levelString))
            {
                result = " : " + levelString;
            }

            // Stays "" when no level text was produced, so a caller appending this suffix adds
            // nothing.
            return result;
        }
    }
}
