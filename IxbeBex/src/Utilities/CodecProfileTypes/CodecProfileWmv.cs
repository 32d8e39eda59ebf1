using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    /// <summary>
    /// Android defines no WMV profile or level codes, so every code shows in hex.
    /// </summary>
    public static class CodecProfileWmv
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            return $"WMV (0x{(int)profileLevelType:X})";
        }

        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            return $"Unknown (0x{(int)profileLevel:X})";
        }
    }
}
