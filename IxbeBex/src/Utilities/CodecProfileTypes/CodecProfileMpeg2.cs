/*
 * Maps codec profile and level enum values to readable Mpeg2 names. Both tables use consecutive
 * small integers starting at 0, not bit flags, with an uppercase hex fallback.
 */
using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    public static class CodecProfileMpeg2
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            switch ((int)profileLevelType)
            {
                case 0: return "Mpeg2 Simple";
                case 1: return "Mpeg2 Main";
                case 2: return "Mpeg2 422";
                case 3: return "Mpeg2 SNR";
                case 4: return "Mpeg2 Spatial";
                case 5: return "Mpeg2 High";
                // Besides the range 0 to 5, two values just below int.MaxValue, 0x7F000000 and
                // 0x7F000001, are matched, along with int.MaxValue itself.
                case 0x7F000000: return "Mpeg2 Renesas Mpeg1";
                case 0x7F000001: return "Mpeg2 Renesas ?";
                case int.MaxValue: return "Mpeg2 Max";
                default: return $"Mpeg2 (0x{(int)profileLevelType:X})";
            }
        }

        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            switch ((int)profileLevel)
            {
                // 0 is a real level here ("Level LL"). 5 gives "Unknown (0x5)".
                case 0: return "Level LL";
                case 1: return "Level ML";
                case 2: return "Level H14";
                case 3: return "Level HL";
                case 4: return "Level HP";
                default: return $"Unknown (0x{(int)profileLevel:X})";
            }
        }
    }
}
