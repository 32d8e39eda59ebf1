/*
 * Turns codec profile enum values into readable AAC text by switching on their integer value. An
 * unknown profile comes back as the prefix plus the number in uppercase hex, so 7 gives "AAC
 * (0x7)".
 */
using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    public static class CodecProfileAac
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            switch ((int)profileLevelType)
            {
                case 39: return "AAC ELD";
                case 17: return "AAC ERLC";
                case 20: return "AAC ER scalable";
                case 5: return "AAC HE";
                case 29: return "AAC HEPS";
                case 2: return "AAC LC";
                case 23: return "AAC LD";
                case 4: return "AAC LTP";
                case 1: return "AAC main";
                case 6: return "AAC scalable";
                case 3: return "AAC SSR";
                case 42: return "AAC XHE";

                default: return $"AAC (0x{(int)profileLevelType:X})";
            }
        }

        /// <summary>
        /// Only level 0 maps to null, so callers must allow a null result. Any other level, for
        /// example 3, gives "Unknown (0x3)".
        /// </summary>
        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            switch ((int)profileLevel)
            {
                case 0: return null;
                default: return $"Unknown (0x{(int)profileLevel:X})";
            }
        }
    }
}
