// A small stand-in for iText 7 (iText.IO.Font.Constants) that hands the work to iTextSharp.LGPLv2.Core.
// The names are the PDF standard-14 font names, which iTextSharp's BaseFont uses as well.
namespace iText.IO.Font.Constants
{
    public sealed class StandardFonts
    {
        private StandardFonts() { }

        public const string COURIER = "Courier";
    }
}
