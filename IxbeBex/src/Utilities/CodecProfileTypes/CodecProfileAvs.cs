/*
 * Maps codec profile and level enum values to readable AVS names. Unlike the bit-flag tables,
 * these values are small consecutive integers.
 */
using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    public static class CodecProfileAvs
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            switch ((int)profileLevelType)
            {
                // Profile 0 has a name here, and int.MaxValue is the only other listed profile. 1
                // goes to the hex default.
                case 0: return "AVS Jizhun";
                case int.MaxValue: return "AVS Max";
                default: return $"AVS (0x{(int)profileLevelType:X})";
            }
        }

        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            switch ((int)profileLevel)
            {
                // Level 0 is a real level, "Level 2.0", not an empty value. Levels run 0 to 4, and
                // 5 or more goes to the hex default.
                case 0: return "Level 2.0";
                case 1: return "Level 4.0";
                case 2: return "Level 4.2";
                case 3: return "Level 6.0";
                case 4: return "Level 6.2";

                default: return $"Unknown  (0x{(int)profileLevel:X})";
            }
        }
    }
}
