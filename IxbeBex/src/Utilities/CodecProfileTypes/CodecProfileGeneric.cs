using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    /// <summary>
    /// For families with no named profiles: the code shows in hex after the caller's label, and a
    /// zero level (as audio codecs report) gives no level text.
    /// </summary>
    public static class CodecProfileGeneric
    {
        public static string MapProfileLevelTypeToString(string label, MediaCodecProfileType profileLevelType)
        {
            return $"{label} (0x{(int)profileLevelType:X})";
        }

        public static string MapProfileLevelToString(string label, MediaCodecProfileLevel profileLevel)
        {
            switch ((int)profileLevel)
            {
                case 0: return null;
                default: return $"{label} level (0x{(int)profileLevel:X})";
            }
        }
    }
}
