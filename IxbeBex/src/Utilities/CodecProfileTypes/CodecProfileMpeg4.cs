/*
 * Maps codec profile and level enum values to readable Mpeg4 names by switching on integer values.
 * Anything unlisted falls back to the prefix plus uppercase hex.
 */
using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    public static class CodecProfileMpeg4
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            switch ((int)profileLevelType)
            {
                // Profiles are the single bits 1 through 32768 plus int.MaxValue. 65536 returns
                // "Mpeg4 (0x10000)".
                case 1: return "Mpeg4 Simple";
                case 2: return "Mpeg4 Simple scalable";
                case 4: return "Mpeg4 Core";
                case 8: return "Mpeg4 Main";
                case 16: return "Mpeg4 Nbit";
                case 32: return "Mpeg4 Scalable texture";
                case 64: return "Mpeg4 Simple face";
                case 128: return "Mpeg4 Simple FBA";
                case 256: return "Mpeg4 Basic animated";
                case 512: return "Mpeg4 Hybrid";
                case 1024: return "Mpeg4 Advanced realtime";
                case 2048: return "Mpeg4 Core scalable";
                case 4096: return "Mpeg4 Advanced coding";
                case 8192: return "Mpeg4 Advanced core";
                case 16384: return "Mpeg4 Advanced scalable";
                case 32768: return "Mpeg4 Sdvanced simple";
                case int.MaxValue: return "Mpeg4 Max";
                default: return $"Mpeg4 (0x{(int)profileLevelType:X})";
            }
        }

        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            switch ((int)profileLevel)
            {
                // Levels are bit values except 24, which is 8 | 16 matched as a value of its own
                // ("Level 3b"). Any other combination, such as 12, is unlisted and returns
                // "Unknown (0xC)".
                case 1: return "Level 0";
                case 2: return "Level 0b";
                case 4: return "Level 1";
                case 8: return "Level 2";
                case 16: return "Level 3";
                case 24: return "Level 3b";
                case 32: return "Level 4";
                case 64: return "Level 4a";
                case 128: return "Level 5";
                case 256: return "Level 6";
                default: return $"Unknown (0x{(int)profileLevel:X})";
            }
        }
    }
}
