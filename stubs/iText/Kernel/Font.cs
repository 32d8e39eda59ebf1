// A small stand-in for iText 7 (iText.Kernel.Font) that hands the work to iTextSharp.LGPLv2.Core.
// Only the standard-14 fonts (Helvetica, Courier, Times, ...) are supported.
using System.Collections.Generic;
using iTextSharp.text.pdf;

namespace iText.Kernel.Font
{
    public class PdfFont
    {
        // Bold is done by switching to the matching standard font.
        private static readonly Dictionary<string, string> BoldOf = new Dictionary<string, string>
        {
            ["Helvetica"] = "Helvetica-Bold", ["Helvetica-Oblique"] = "Helvetica-BoldOblique",
            ["Courier"] = "Courier-Bold", ["Courier-Oblique"] = "Courier-BoldOblique",
            ["Times-Roman"] = "Times-Bold", ["Times-Italic"] = "Times-BoldItalic",
        };

        internal readonly string Name;
        internal readonly BaseFont BaseFont;

        internal PdfFont(string name)
        {
            Name = name;
            BaseFont = BaseFont.CreateFont(name, BaseFont.WINANSI, BaseFont.NOT_EMBEDDED);
        }

        /// <summary>Width of the text in points at the given size.</summary>
        public virtual float GetWidth(string text, float fontSize) => BaseFont.GetWidthPoint(text ?? "", fontSize);

        /// <summary>The iTextSharp font to draw with, in its bold face if asked.</summary>
        internal iTextSharp.text.Font ToSharp(float size, bool bold)
        {
            string name = Name;
            int style = iTextSharp.text.Font.NORMAL;
            if (bold)
            {
                if (BoldOf.TryGetValue(name, out string b)) name = b; else style |= iTextSharp.text.Font.BOLD;
            }
            BaseFont face = name == Name ? BaseFont : PdfFontFactory.CreateFont(name).BaseFont;
            return new iTextSharp.text.Font(face, size, style, iTextSharp.text.BaseColor.Black);
        }
    }

    public sealed class PdfFontFactory
    {
        private PdfFontFactory() { }

        /// <summary>Helvetica, as in iText 7.</summary>
        public static PdfFont CreateFont() => CreateFont("Helvetica");

        /// <summary>A standard font by name, e.g. "Helvetica" or StandardFonts.COURIER.</summary>
        public static PdfFont CreateFont(string fontProgram) => new PdfFont(fontProgram);
    }
}
