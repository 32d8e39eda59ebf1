/*
 * Maps codec profile and level enum values to the readable names listed for this format by
 * switching on the integer value. Profiles are single bits from 1 to 1024, plus int.MaxValue.
 * Levels are single bits from 1 to 256. Anything unlisted prints as the prefix plus uppercase hex.
 */
using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    public static class CodecProfileDolbyVision
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            switch ((int)profileLevelType)
            {
                // Matching is exact. 16 returns the "Dvhe Dtr" name, while 3 (bits 1 and 2
                // together) is unlisted and returns the "(0x3)" fallback after the prefix.
                case 1: return "Dolby Vision Dvav Per";
                case 2: return "Dolby Vision Dvav Pen";
                case 4: return "Dolby Vision Dvhe Der";
                case 8: return "Dolby Vision Dvhe Den";
                case 16: return "Dolby Vision Dvhe Dtr";
                case 32: return "Dolby Vision Dvhe Stn";
                case 64: return "Dolby Vision Dvhe Dth";
                case 128: return "Dolby Vision Dvhe Dtb";
                case 256: return "Dolby Vision Dvhe St";
                case 512: return "Dolby Vision Dvav Se";
                case 1024: return "Dolby Vision Dvav 110";
                case int.MaxValue: return "Dolby Vision Max";
                default: return $"Dolby Vision (0x{(int)profileLevelType:X})";
            }
        }

        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            switch ((int)profileLevel)
            {
                // 256 is the highest listed level, so 512 gives "Unknown (0x200)".
                case 1: return "Level HD 24";
                case 2: return "Level HD 30";
                case 4: return "Level FHD 24";
                case 8: return "Level FHD 30";
                case 16: return "Level FHD 60";
                case 32: return "Level UHD 24";
                case 64: return "Level UHD 30";
                case 128: return "Level UHD 48";
                case 256: return "Level UHD 60";

                default: return $"Unknown (0x{(int)profileLevel:X})";
            }
        }
    }
}
