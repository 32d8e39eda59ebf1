/*
 * Turns VP8 profile and level codes into display text. Each method casts the code to int and
 * matches it exactly, with no bit testing.
 */
using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    /// <summary>
    /// VP8 has a single profile; its levels are the bitstream versions 0 to 3, one bit each.
    /// </summary>
    public static class CodecProfileVp8
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            switch ((int)profileLevelType)
            {
                case 1: return "VP8 Main";
                case int.MaxValue: return "VP8 Max";
                // Any other profile code shows in upper-case hex, so 2 gives "VP8 (0x2)".
                default: return $"VP8 (0x{(int)profileLevelType:X})";
            }
        }

        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            switch ((int)profileLevel)
            {
                case 1: return "Version 0";
                case 2: return "Version 1";
                case 4: return "Version 2";
                case 8: return "Version 3";
                // A combined value such as 3 matches no case and gives "Unknown (0x3)".
                default: return $"Unknown (0x{(int)profileLevel:X})";
            }
        }
    }
}
