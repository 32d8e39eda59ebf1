/*
 * Maps codec profile and level enum values to readable AVC names by switching on their integer
 * values. Both tables use single-bit values and match exactly. A value with several bits set, or a
 * bit with no case, falls to the default and is printed in uppercase hex.
 */
using Android.Media;

namespace IxbeBex.Utilities.CodecProfileTypes
{
    public static class CodecProfileAvc
    {
        public static string MapProfileLevelTypeToString(MediaCodecProfileType profileLevelType)
        {
            switch ((int)profileLevelType)
            {
                case 1: return "AVC Baseline";
                case 2: return "AVC Main";
                case 4: return "AVC Extended";
                case 8: return "AVC High";
                case 16: return "AVC High 10";
                case 32: return "AVC High 422";
                case 64: return "AVC High 444";

                // Bit 128 has no case, so 128 yields "AVC (0x80)".
                case 256: return "AVC High ultra";
                case 512: return "AVC High 422 ultra";
                case 1024: return "AVC High 444 ultra";
                case 2048: return "AVC High 444 ultra CAVLC";
                case 4096: return "AVC High 444 predictive";
                case 8192: return "AVC Baseline scalable";
                case 16384: return "AVC High scalable";
                case 32768: return "AVC High intra";
                // The last two profiles skip ahead: 65536 is bit 16 and 524288 is bit 19. Bits 17
                // and 18 fall to the default.
                case 65536: return "AVC Constrained baseline";
                case 524288: return "AVC Constrained high";

                default: return $"AVC (0x{(int)profileLevelType:X})";
            }
        }

        public static string MapProfileLevelToString(MediaCodecProfileLevel profileLevel)
        {
            switch ((int)profileLevel)
            {
                // Level bits double in order, with "Level 1b" at 2 sitting between "Level 1" and
                // "Level 1.1". 131072 (1 << 17) is "Level 6".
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
                case 65536: return "Level 5.2";
                case 131072: return "Level 6";
                case 262144: return "Level 6.1";
                case 524288: return "Level 6.2";

                // For example, 48 (bits 16 and 32 together) returns "Unknown (0x30)".
                default: return $"Unknown (0x{(int)profileLevel:X})";
            }
        }
    }
}
