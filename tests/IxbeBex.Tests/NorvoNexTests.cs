/*
 * Exercises the shared helper library through small input-to-output cases: range text, byte sizes,
 * int-to-enum conversion, enum descriptions, invariant text parsing, null-tolerant collection
 * helpers, and MAC and IP formatting. Each test stands alone, but two of them change the current
 * culture. ToTypeParsesInvariantTextAndFallsBackToTheDefault restores it in a finally block.
 * BytesToStringPicksTheUnitAndRoundsToOneDecimal fixes the UI culture so the expected unit text
 * doesn't vary by machine.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using NorvoNex.Extensions;
using NorvoNex.Types;
using NorvoNex.Utilities;
using Xunit;

namespace IxbeBex.Tests
{
    public class NorvoNexTests
    {
        /// <summary>
        /// A flags enum, so 3 (Read | Write) is a valid combination. Plain below has the same
        /// numbers but no flags attribute.
        /// </summary>
        [Flags]
        private enum Access { Read = 1, Write = 2 }

        private enum Plain { One = 1, Two = 2 }

        [Fact]
        public void RangeStringShowsOneEndWhenBothAgreeAndHonoursTheEmptyCheck()
        {
            // When both ends are equal, only one value is printed before the unit. With 3 and 7
            // both ends are joined by " - ".
            Assert.Equal("5 kg", new Range<int>(5, 5).ToRangeString(unit: "kg"));
            Assert.Equal("3 - 7 kg", new Range<int>(3, 7).ToRangeString(unit: "kg"));
            Assert.Equal("1.50 - 2.00", new Range<double>(1.5, 2).ToRangeString(format: "0.00"));
            // With doEmptyCheck a 0–0 range gives an empty string; without it the same range
            // prints "0".
            Assert.Equal("", new Range<int>(0, 0).ToRangeString(doEmptyCheck: true));
            Assert.Equal("0", new Range<int>(0, 0).ToRangeString());
        }

        [Fact]
        public void BytesToStringPicksTheUnitAndRoundsToOneDecimal()
        {
            CultureInfo.CurrentUICulture = CultureInfo.InvariantCulture;
            // A negative size is shown as zero bytes; note "b" carries no trailing dot, unlike the
            // larger units.
            Assert.Equal("0 b", NumberUtilities.BytesToString(-5));
            // 1536 / 1024 = 1.5, so the value lands in kilobytes with one decimal.
            Assert.Equal("1.5 kb.", NumberUtilities.BytesToString(1536));
            // 3 × 1024³ divides to exactly 3 gigabytes, and no ".0" is printed for a whole number.
            Assert.Equal("3 gb.", NumberUtilities.BytesToString(3L * 1024 * 1024 * 1024));
        }

        [Fact]
        public void IntToEnumAcceptsCombinationsOnlyForFlags()
        {
            Assert.Equal(Plain.Two, IntUtilities.IntToEnum(typeof(Plain), 2));
            // 3 is not a defined Plain value and Plain has no flags attribute, so the result is
            // null rather than an undefined enum value.
            Assert.Null(IntUtilities.IntToEnum(typeof(Plain), 3));
            Assert.Equal(Access.Read | Access.Write, IntUtilities.IntToEnum(typeof(Access), 3));
            // The extension the camera provider reads Camera2 integers with gives null, not a throw.
            Assert.Equal(Plain.Two, 2.ToEnum<Plain>());
            Assert.Null(3.ToEnum<Plain>());
            Assert.Equal(Access.Read | Access.Write, 3.ToEnum<Access>());
        }

        [Fact]
        public void DescriptionPrefersTheAttributeAndFallsBackToTheName()
        {
            Assert.Equal("Bug reporting", SystemInformation.Types.AppFrameworkType.BugReporting.Description());
            Assert.Equal("Ads", SystemInformation.Types.AppFrameworkType.Ads.Description());
            // A flag combination without its own description is shown as its member names joined
            // by ", ".
            Assert.Equal("Read, Write", (Access.Read | Access.Write).Description());
            Assert.Equal("AVC (H.264)", global::IxbeBex.Utilities.CodecProfileLevelUtilities.ProfileLevelType.Avc.Description());
        }

        [Fact]
        public void ToTypeParsesInvariantTextAndFallsBackToTheDefault()
        {
            var culture = CultureInfo.CurrentCulture;
            try
            {
                // A culture with a decimal comma must not change how sysfs text is read.
                CultureInfo.CurrentCulture = new CultureInfo("de-DE");
                // Under de-DE the comma is the decimal separator, so parsing "1.5" with the
                // current culture would go wrong. The expected 1.5f shows ToType parses with the
                // invariant culture.
                Assert.Equal(1.5f, "1.5".ToType(0f));
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            Assert.Equal(3, "3".ToType(-1));
            // Text that doesn't parse and null text both fall back to the given default instead of
            // throwing.
            Assert.Equal(-1, "x".ToType(-1));
            Assert.Equal(-1, ((string)null).ToType(-1));
            // The overload that takes a culture and a nullable default gives null for text that
            // doesn't parse.
            Assert.Null("abc".ToType(CultureInfo.InvariantCulture, (int?)null));
        }

        [Fact]
        public void CollectionHelpersSkipNullsAndKeepExistingItems()
        {
            // Providers chain AddRangeSafe over lists that may be missing.
            var list = new List<string> { "a" };
            // AddRangeSafe returns the same list instance, which is what lets calls be chained,
            // and a null range adds nothing.
            Assert.Same(list, list.AddRangeSafe(null).AddRangeSafe(new[] { "b" }));
            Assert.Equal(new[] { "a", "b" }, list);
            var queue = new ConcurrentQueue<int>();
            // The same helper works on a ConcurrentQueue, keeping the order items were added.
            queue.AddRangeSafe(null).AddRangeSafe(new[] { 1, 2 });
            Assert.Equal(new[] { 1, 2 }, queue);

            // The sensors tab keeps the first section for a sensor id.
            var map = new Dictionary<int, string> { [1] = "first" };
            // AddOrGet leaves an existing key's value in place and returns it; only a missing key
            // gets the new value.
            Assert.Equal("first", map.AddOrGet(1, "second"));
            Assert.Equal("new", map.AddOrGet(2, "new"));
        }

        [Fact]
        public void MacAndIpAddressesAreFormatted()
        {
            // Each byte becomes two lowercase hex digits, including a leading zero, joined by
            // colons. A null array gives null.
            Assert.Equal("0a:1b:ff:00:02:03", NetUtilities.FormatMacAddress(new byte[] { 0x0a, 0x1b, 0xff, 0, 2, 3 }));
            Assert.Null(NetUtilities.FormatMacAddress(null));
            Assert.Equal("192.168.1.20", NetUtilities.FormatIpAddress(new byte[] { 192, 168, 1, 20 }));
            // BitConverter reads the four bytes in machine byte order, so IntToIp must take the
            // integer's lowest byte as the first octet to return 192.168.1.20.
            Assert.Equal("192.168.1.20", NetUtilities.IntToIp(BitConverter.ToUInt32(new byte[] { 192, 168, 1, 20 }, 0)).ToString());
        }
    }
}
