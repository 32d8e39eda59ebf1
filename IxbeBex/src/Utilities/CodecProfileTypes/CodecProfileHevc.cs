/*
 * Maps codec profile and level enum values to readable HEVC names by switching on integer values,
 * with an uppercase hex fallback. Level bits come in pairs. For each level, an even power of two
 * (1, 4, 16, ...) is the main tier, and the next bit up is the high tier.
 */
using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    public static class CodecProfileHevc
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            switch ((int)profileLevelType)
            {
                // Profiles 4096 and 8192 are the HDR forms of Main 10. An unlisted bit such as 8
                // gives "HEVC (0x8)".
                case 1: return "HEVC Main";
                case 2: return "HEVC Main 10";
                case 4: return "HEVC Main still";
                case 4096: return "HEVC Main 10 HDR 10";
                case 8192: return "HEVC Main 10 HDR 10+";
                case int.MaxValue: return "HEVC Max";
                default: return $"HEVC (0x{(int)profileLevelType:X})";
            }
        }

        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            switch ((int)profileLevel)
            {
                // For example, 1024 is "Main tier level 4" and 2048 is "High tier level 4".
                // 33554432 (1 << 25) is the top entry, so 1 << 26 gives "Unknown (0x4000000)".
                case 1: return "Main tier level 1";
                case 2: return "High tier level 1";
                case 4: return "Main tier level 2";
                case 8: return "High tier level 2";
                case 16: return "Main tier level 2.1";
                case 32: return "High tier level 2.1";
                case 64: return "Main tier level 3";
                case 128: return "High tier level 3";
                case 256: return "Main tier level 3.1";
                case 512: return "High tier level 3.1";
                case 1024: return "Main tier level 4";
                case 2048: return "High tier level 4";
                case 4096: return "Main tier level 4.1";
                case 8192: return "High tier level 4.1";
                case 16384: return "Main tier level  5";
                case 32768: return "High tier level 5";
                case 65536: return "Main tier level 5.1";
                case 131072: return "High tier level 5.1";
                case 262144: return "Main tier level  5.2";
                case 524288: return "High tier level 5.2";
                case 1048576: return "Main tier level 6";
                case 2097152: return "High tier level 6";
                case 4194304: return "Main tier level 6.1";
                case 8388608: return "High tier level 6.1";
                case 16777216: return "Main tier level 6.2";
                case 33554432: return "High tier level 6.2";

                default: return $"Unknown (0x{(int)profileLevel:X})";
            }
        }
    }
}
