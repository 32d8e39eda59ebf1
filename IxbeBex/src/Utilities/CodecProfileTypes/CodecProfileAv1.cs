/*
 * Maps codec profile and level enum values to readable AV1 names by switching on their integer
 * values, which are single bits such as 1, 2 and 4096. Matching is exact, so a combined value is
 * not split into its bits: 3 prints "AV1 (0x3)" through the uppercase hex default.
 */
using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    public static class CodecProfileAv1
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            switch ((int)profileLevelType)
            {
                case 1: return "AV1 Main 8";
                case 2: return "AV1 Main 10";
                case 4096: return "AV1 Main 10 HDR 10";
                case 8192: return "AV1 Main 10 HDR 10+";
                // int.MaxValue is matched explicitly, so it gets a name instead of the hex
                // fallback "AV1 (0x7FFFFFFF)".
                case int.MaxValue: return "AV1 Max";

                default: return $"AV1 (0x{(int)profileLevelType:X})";
            }
        }

        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            // Each level is one bit and doubles per step. 1 is "Level 2", 16 is "Level 3", and
            // 8388608 (1 << 23) is the top entry, "Level 7.3".
            switch ((int)profileLevel)
            {
                case 1: return "Level 2";
                case 2: return "Level 2.1";
                case 4: return "Level 2.2";
                case 8: return "Level 2.3";
                case 16: return "Level 3";
                case 32: return "Level 3.1";
                case 64: return "Level 3.2";
                case 128: return "Level 3.3";
                case 256: return "Level 4";
                case 512: return "Level 4.1";
                case 1024: return "Level 4.2";
                case 2048: return "Level 4.3";
                case 4096: return "Level 5";
                case 8192: return "Level 5.1";
                case 16384: return "Level 5.2";
                case 32768: return "Level 5.3";
                case 65536: return "Level 6";
                case 131072: return "Level 6.1";
                case 262144: return "Level 6.2";
                case 524288: return "Level 6.3";
                case 1048576: return "Level 7";
                case 2097152: return "Level 7.1";
                case 4194304: return "Level 7.2";
                case 8388608: return "Level 7.3";

                // Any unlisted value, such as 16777216 (1 << 24), returns "Unknown (0x1000000)".
                default: return $"Unknown (0x{(int)profileLevel:X})";
            }
        }
    }
}
