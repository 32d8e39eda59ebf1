using AndroidUtilities.Utilities;
using NorvoNex.Helpers;
using Xunit;

namespace IxbeBex.Tests
{
    public class UtilityRulesTests
    {
        [Fact]
        public void InchesToMilimetersUsesTwentyFivePointFourPerInch()
        {
            Assert.Equal(0, MeasureUtilities.InchesToMilimeters(0));
            Assert.Equal(25.4, MeasureUtilities.InchesToMilimeters(1), 9);
            Assert.Equal(152.4, MeasureUtilities.InchesToMilimeters(6), 9);
        }

        [Fact]
        public void ApiVersionToCodenameNamesKnownLevelsAndGivesNullOtherwise()
        {
            Assert.Equal("Lollipop", OsUtilities.ApiVersionToCodename(21));
            Assert.Equal("Pie", OsUtilities.ApiVersionToCodename(28));
            Assert.Equal("Tiramisu", OsUtilities.ApiVersionToCodename((int?)33));
            Assert.Null(OsUtilities.ApiVersionToCodename(0));
            Assert.Null(OsUtilities.ApiVersionToCodename(99));
            Assert.Null(OsUtilities.ApiVersionToCodename((int?)null));
        }
    }
}
