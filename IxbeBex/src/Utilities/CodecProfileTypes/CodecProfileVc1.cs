/*
 * Maps codec profile enum values to readable VC1 names by integer value. Every level maps to the
 * generic unknown text.
 */
using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    public static class CodecProfileVc1
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            switch ((int)profileLevelType)
            {
                // Profiles 1, 2 and 3 are consecutive integers, while the next three are the bits
                // 8, 16 and 32. 4 falls through to "VC1 (0x4)".
                case 1: return "VC1 Simple";
                case 2: return "VC1 Main";
                case 3: return "VC1 Advanced";
                case 8: return "VC1 WMV 9 simple";
                case 16: return "VC1 WMV 9 main";
                case 32: return "VC1 WMV 9 complex";
                case int.MaxValue: return "VC1 max";
                default: return $"VC1 (0x{(int)profileLevelType:X})";
            }
        }

        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            // With only a default branch, every level, 0 included, returns the generic text with
            // its hex value. For example, 2 gives "Unknown (0x2)".
            switch (profileLevel)
            {
                default: return $"Unknown (0x{(int)profileLevel:X})";
            }
        }
    }
}
