// A small stand-in for iText 7 (iText.IO.Font.Constants) that hands the work to iTextSharp.LGPLv2.Core.
// The names are the PDF standard-14 font names, which iTextSharp's BaseFont uses as well.
namespace iText.IO.Font.Constants
{
    public sealed class StandardFonts
    {
        private StandardFonts() { }

        public const string COURIER = "Courier";
        public const string COURIER_BOLD = "Courier-Bold";
        public const string COURIER_OBLIQUE = "Courier-Oblique";
        public const string COURIER_BOLDOBLIQUE = "Courier-BoldOblique";
        public const string HELVETICA = "Helvetica";
        public const string HELVETICA_BOLD = "Helvetica-Bold";
        public const string HELVETICA_OBLIQUE = "Helvetica-Oblique";
        public const string HELVETICA_BOLDOBLIQUE = "Helvetica-BoldOblique";
        public const string TIMES_ROMAN = "Times-Roman";
        public const string TIMES_BOLD = "Times-Bold";
        public const string TIMES_ITALIC = "Times-Italic";
        public const string TIMES_BOLDITALIC = "Times-BoldItalic";
        public const string SYMBOL = "Symbol";
        public const string ZAPFDINGBATS = "ZapfDingbats";
    }
}
