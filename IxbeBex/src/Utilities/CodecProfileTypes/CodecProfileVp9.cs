/*
 * Turns VP9 profile and level codes into display text by exact match on the int value, so a code
 * with more than one bit set falls to the hex default. The two methods share no state.
 */
using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    /// <summary>
    /// VP9 profile and level codes, each a single bit; the HDR profiles sit at bits 4096 and up.
    /// </summary>
    public static class CodecProfileVp9
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            switch ((int)profileLevelType)
            {
                case 1: return "VP9 Profile 0";
                case 2: return "VP9 Profile 1";
                case 4: return "VP9 Profile 2";
                case 8: return "VP9 Profile 3";
                // The HDR codes sit well above 1 to 8, so an unlisted code in between reaches the
                // default; 16, for example, gives "VP9 (0x10)".
                case 4096: return "VP9 Profile 2 HDR";
                case 8192: return "VP9 Profile 3 HDR";
                case 16384: return "VP9 Profile 2 HDR 10+";
                case 32768: return "VP9 Profile 3 HDR 10+";
                case int.MaxValue: return "VP9 Max";
                default: return $"VP9 (0x{(int)profileLevelType:X})";
            }
        }

        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            switch ((int)profileLevel)
            {
                case 1: return "Level 1";
                case 2: return "Level 1.1";
                case 4: return "Level 2";
                case 8: return "Level 2.1";
                case 16: return "Level 3";
                case 32: return "Level 3.1";
                case 64: return "Level 4";
                case 128: return "Level 4.1";
                case 256: return "Level 5";
                case 512: return "Level 5.1";
                case 1024: return "Level 5.2";
                case 2048: return "Level 6";
                // Level codes double at each step, from 1 for Level 1 to 8192 for Level 6.2. The
                // values 4096 and 8192 mean different things here than in the profile switch.
                case 4096: return "Level 6.1";
                case 8192: return "Level 6.2";
                default: return $"Unknown (0x{(int)profileLevel:X})";
            }
        }
    }
}
