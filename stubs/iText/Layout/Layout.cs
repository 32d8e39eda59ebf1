// A small stand-in for iText 7 (iText.Layout) that hands the work to iTextSharp.LGPLv2.Core.
// Only the members the app calls are provided. Elements only collect properties; SharpLayout turns
// them into iTextSharp elements when they are added to a Document.
using System.Collections.Generic;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Xobject;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;

namespace iText.Layout
{
    internal enum Prop
    {
        Font, FontSize, Bold, BackgroundColor,
        TextAlignment, VerticalAlignment,
        Border, BorderBottom,
        MarginTop, MarginRight, MarginBottom, MarginLeft,
        PaddingTop, PaddingRight, PaddingBottom, PaddingLeft,
        Width, Height
    }

    /// <summary>Read access to properties for SharpLayout, whatever the element type.</summary>
    internal interface IProps
    {
        bool TryGet(Prop prop, out object value);
    }

    /// <summary>
    /// The fluent setters shared by elements, styles and root elements. Each returns the object
    /// itself typed as T, as in iText 7.
    /// </summary>
    public abstract class ElementPropertyContainer<T> : IProps where T : ElementPropertyContainer<T>
    {
        private readonly Dictionary<Prop, object> properties = new Dictionary<Prop, object>();

        internal T Set(Prop prop, object value)
        {
            properties[prop] = value;
            return (T)this;
        }

        internal virtual bool TryGet(Prop prop, out object value) => properties.TryGetValue(prop, out value);

        bool IProps.TryGet(Prop prop, out object value) => TryGet(prop, out value);

        public virtual T SetFont(PdfFont font) => Set(Prop.Font, font);
        public virtual T SetFontSize(float fontSize) => Set(Prop.FontSize, fontSize);
        public virtual T SetBold() => Set(Prop.Bold, true);
        public virtual T SetBackgroundColor(Color backgroundColor) => Set(Prop.BackgroundColor, backgroundColor);
        public virtual T SetTextAlignment(TextAlignment? alignment) => Set(Prop.TextAlignment, alignment);
        public virtual T SetVerticalAlignment(VerticalAlignment? verticalAlignment) => Set(Prop.VerticalAlignment, verticalAlignment);

        /// <summary>All four sides; SetBorderBottom wins over this for the bottom.</summary>
        public virtual T SetBorder(Border border) => Set(Prop.Border, border);
        public virtual T SetBorderBottom(Border border) => Set(Prop.BorderBottom, border);

        public virtual T SetMargin(float margin) => SetMargins(margin, margin, margin, margin);
        public virtual T SetMargins(float marginTop, float marginRight, float marginBottom, float marginLeft) =>
            SetMarginTop(marginTop).SetMarginRight(marginRight).SetMarginBottom(marginBottom).SetMarginLeft(marginLeft);
        public virtual T SetMarginTop(float value) => Set(Prop.MarginTop, value);
        public virtual T SetMarginRight(float value) => Set(Prop.MarginRight, value);
        public virtual T SetMarginBottom(float value) => Set(Prop.MarginBottom, value);
        public virtual T SetMarginLeft(float value) => Set(Prop.MarginLeft, value);

        public virtual T SetPadding(float padding) => SetPaddings(padding, padding, padding, padding);
        public virtual T SetPaddings(float paddingTop, float paddingRight, float paddingBottom, float paddingLeft) =>
            SetPaddingTop(paddingTop).SetPaddingRight(paddingRight).SetPaddingBottom(paddingBottom).SetPaddingLeft(paddingLeft);
        public virtual T SetPaddingTop(float value) => Set(Prop.PaddingTop, value);
        public virtual T SetPaddingRight(float value) => Set(Prop.PaddingRight, value);
        public virtual T SetPaddingBottom(float value) => Set(Prop.PaddingBottom, value);
        public virtual T SetPaddingLeft(float value) => Set(Prop.PaddingLeft, value);

        /// <summary>Used by Image (scaled size) and Table (table width).</summary>
        public virtual T SetWidth(float width) => Set(Prop.Width, UnitValue.CreatePointValue(width));
        public virtual T SetWidth(UnitValue width) => Set(Prop.Width, width);

        /// <summary>Image: scaled height. Cell: minimum row height (content is never cut off).</summary>
        public virtual T SetHeight(float height) => Set(Prop.Height, height);
    }

    /// <summary>A reusable set of properties, applied with AddStyle.</summary>
    public class Style : ElementPropertyContainer<Style>
    {
    }

    /// <summary>
    /// Flowing layout over a PdfDocument. Added elements are turned into iTextSharp elements and
    /// added to the iTextSharp Document right away.
    /// </summary>
    public class Document : ElementPropertyContainer<Document>
    {
        private readonly PdfDocument pdfDocument;
        private readonly PageSize pageSize;
        private readonly float topMargin = 36, rightMargin = 36, bottomMargin = 36, leftMargin = 36;

        public Document(PdfDocument pdfDoc, PageSize pageSize)
        {
            pdfDocument = pdfDoc;
            this.pageSize = pageSize;
            pdfDoc.SetDefaultPageSize(pageSize);
            pdfDoc.SetMargins(topMargin, rightMargin, bottomMargin, leftMargin);
        }

        public float GetTopMargin() => topMargin;
        public float GetRightMargin() => rightMargin;
        public float GetBottomMargin() => bottomMargin;
        public float GetLeftMargin() => leftMargin;

        public Document Add(IBlockElement element) => AddElement(element);

        public Document Add(Image image) => AddElement(image);

        /// <summary>Continues on a new page.</summary>
        public Document Add(AreaBreak areaBreak)
        {
            pdfDocument.AddNewPage();
            return this;
        }

        public void Close() => pdfDocument.Close();

        private Document AddElement(IElement element)
        {
            pdfDocument.EnsureOpen();
            float width = pageSize.GetWidth() - leftMargin - rightMargin;
            foreach (iTextSharp.text.IElement sharp in SharpLayout.Convert(element, TextStyle.Root.With(this), width))
            {
                pdfDocument.SharpDoc.Add(sharp);
            }
            return this;
        }
    }

    /// <summary>Draws on a page canvas or into a form XObject at given positions.</summary>
    public class Canvas : ElementPropertyContainer<Canvas>
    {
        private readonly iTextSharp.text.pdf.PdfContentByte content;

        public Canvas(Kernel.Pdf.Canvas.PdfCanvas pdfCanvas, PdfDocument pdfDocument, Rectangle rootArea)
        {
            content = pdfCanvas.Content;
        }

        public Canvas(PdfFormXObject formXObject, PdfDocument pdfDocument)
        {
            content = formXObject.GetTemplate(pdfDocument);
        }

        /// <summary>
        /// One line of text; x is the left, centre or right end by textAlign, y is the bottom of
        /// the line (the baseline sits the font's descent above it).
        /// </summary>
        public Canvas ShowTextAligned(Paragraph p, float x, float y, TextAlignment? textAlign)
        {
            TextStyle style = TextStyle.Root.With(this).With(p);
            iTextSharp.text.Phrase phrase = SharpLayout.ToPhrase(p, style);
            float descent = -style.Font.BaseFont.GetFontDescriptor(iTextSharp.text.pdf.BaseFont.DESCENT, style.Size);
            iTextSharp.text.pdf.ColumnText.ShowTextAligned(content, SharpLayout.ToSharp(textAlign), phrase, x, y + descent, 0);
            return this;
        }
    }
}
