/*
 * Maps codec profile and level enum values to readable MVC names by switching on integer values.
 * Unlisted values come back as the prefix plus uppercase hex.
 */
using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    public static class CodecProfileMvc
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            switch ((int)profileLevelType)
            {
                // Only 1, 2 and int.MaxValue have profile names. 4 gives "MVC (0x4)".
                case 1: return "MVC Stereo high";
                case 2: return "MVC Multi view high";
                case int.MaxValue: return "MVC Max";
                default: return $"MVC (0x{(int)profileLevelType:X})";
            }
        }

        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            switch ((int)profileLevel)
            {
                // Levels are single bits doubling from 1 to 32768, with 2 as "Level 1b" between
                // "Level 1" and "Level 1.1". 65536 is unlisted and gives "Unknown (0x10000)".
                case 1: return "Level 1";
                case 2: return "Level 1b";
                case 4: return "Level 1.1";
                case 8: return "Level 1.2";
                case 16: return "Level 1.3";
                case 32: return "Level 2";
                case 64: return "Level 2.1";
                case 128: return "Level 2.2";
                case 256: return "Level 3";
                case 512: return "Level 3.1";
                case 1024: return "Level 3.2";
                case 2048: return "Level 4";
                case 4096: return "Level 4.1";
                case 8192: return "Level 4.2";
                case 16384: return "Level 5";
                case 32768: return "Level 5.1";

                default: return $"Unknown (0x{(int)profileLevel:X})";
            }
        }
    }
}
