using iText.IO.Font.Constants;
using iText.Kernel.Font;
using iText.Layout.Element;

namespace IxbeBex.Export.Typography
{
    /// <summary>
    /// The report's text styles: headings for the document, tabs and sections, and the smaller
    /// styles of the data tables. Every style uses the standard PDF fonts, so nothing is embedded.
    /// </summary>
    public static class TextElement
    {
        public enum TextType
        {
            H1,
            H2,
            H3,
            H4,
            DataTableCaption,
            DataTableCaptionMonospace,
            DataTableValue
        }

        /// <summary>
        /// A paragraph in the given style; a null text gives an empty paragraph.
        /// </summary>
        public static Paragraph P(TextType textType, string text)
        {
            return ApplyStyle(new Paragraph(text ?? ""), textType);
        }

        /// <summary>
        /// A table cell holding one paragraph in the given style. The paragraph has no margins of
        /// its own, so the cell's padding alone sets the spacing.
        /// </summary>
        public static Cell Td(TextType textType, string text)
        {
            return new Cell()
                .SetPadding(2)
                .Add(P(textType, text).SetMargin(0));
        }

        private static Paragraph ApplyStyle(Paragraph paragraph, TextType textType)
        {
            switch (textType)
            {
                case TextType.H1:
                    return paragraph.SetFontSize(22).SetBold().SetMarginBottom(12);
                case TextType.H2:
                    return paragraph.SetFontSize(18).SetBold().SetMarginBottom(8);
                case TextType.H3:
                    return paragraph.SetFontSize(14).SetBold();
                case TextType.H4:
                    return paragraph.SetFontSize(12).SetBold();
                case TextType.DataTableCaption:
                    return paragraph.SetFontSize(11).SetBold().SetMarginTop(6);
                case TextType.DataTableCaptionMonospace:
                    // A font belongs to one PDF document in iText 7, so a new one is made for every
                    // paragraph instead of sharing one across exports.
                    return paragraph.SetFont(PdfFontFactory.CreateFont(StandardFonts.COURIER)).SetFontSize(8).SetMarginTop(6);
                case TextType.DataTableValue:
                default:
                    return paragraph.SetFontSize(9);
            }
        }
    }
}
