/*
 * Maps codec profile enum values to readable VP6 names by integer value. Levels have no table and
 * always get the generic unknown text.
 */
using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    public static class CodecProfileVp6
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            switch ((int)profileLevelType)
            {
                // Only 1 to 3 and int.MaxValue are named. 0 gives "VP6 (0x0)".
                case 1: return "VP6 Simple";
                case 2: return "VP6 Advanced";
                case 3: return "VP6 Heightened sharpness";
                case int.MaxValue: return "VP6 Max";
                default: return $"VP6 (0x{(int)profileLevelType:X})";
            }
        }

        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            // Every level returns the generic text with its hex value. For example, 16 gives
            // "Unknown (0x10)".
            return $"Unknown (0x{(int)profileLevel:X})";
        }
    }
}
