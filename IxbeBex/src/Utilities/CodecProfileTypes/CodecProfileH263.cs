/*
 * Maps codec profile and level enum values to readable H263 names by switching on the integer
 * value. Anything unlisted falls back to the prefix plus uppercase hex.
 */
using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    public static class CodecProfileH263
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            switch ((int)profileLevelType)
            {
                // Profiles are the bits 1 through 256 plus int.MaxValue. 512 returns "H263
                // (0x200)".
                case 1: return "H263 Baseline";
                case 2: return "H263 320 Coding";
                case 4: return "H263 Backwards compatible";
                case 8: return "H263 ISWV2";
                case 16: return "H263 ISWV3";
                case 32: return "H263 High compression";
                case 64: return "H263 Internet";
                case 128: return "H263 Interlace";
                case 256: return "H263 High latency";
                case int.MaxValue: return "H263 Max";
                default: return $"H263 (0x{(int)profileLevelType:X})";
            }
        }

        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            switch ((int)profileLevel)
            {
                // Levels are single bits, but the level numbers in the names do not follow the
                // bit: 1 is "Level 10", 16 is "Level 45" and 128 is "Level 70".
                case 1: return "Level 10";
                case 2: return "Level 20";
                case 4: return "Level 30";
                case 8: return "Level 40";
                case 16: return "Level 45";
                case 32: return "Level 50";
                case 64: return "Level 60";
                case 128: return "Level 70";
                default: return $"Unknown (0x{(int)profileLevel:X})";
            }
        }
    }
}
