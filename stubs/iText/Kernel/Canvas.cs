// A small stand-in for iText 7 (iText.Kernel.Pdf.Canvas) that hands the work to iTextSharp.LGPLv2.Core.
// A PdfCanvas draws on the page iTextSharp is currently building.
using iText.IO.Image;
using iText.Kernel.Pdf.Xobject;
using SharpPdf = iTextSharp.text.pdf;

namespace iText.Kernel.Pdf.Canvas
{
    public class PdfCanvas
    {
        internal readonly SharpPdf.PdfContentByte Content;
        internal readonly PdfDocument Document;

        public PdfCanvas(PdfPage page) : this(page.Document, page)
        {
        }

        public PdfCanvas(PdfStream contentStream, PdfResources resources, PdfDocument document) : this(document, contentStream.Page)
        {
        }

        private PdfCanvas(PdfDocument document, PdfPage page)
        {
            Document = document;
            Content = document.ContentOf(page);
        }

        /// <summary>Draws the image at its own size (1 pixel = 1 point) with its lower left corner at x, y.</summary>
        public void AddImage(ImageData image, float x, float y, bool asInline)
        {
            iTextSharp.text.Image img = image.ToSharpImage();
            img.SetAbsolutePosition(x, y);
            Content.AddImage(img, asInline);
        }

        /// <summary>Draws a form XObject with its origin at x, y.</summary>
        public PdfCanvas AddXObject(PdfXObject xObject, float x, float y)
        {
            if (xObject is PdfFormXObject form)
            {
                Content.AddTemplate(form.GetTemplate(Document), x, y);
            }
            return this;
        }

        /// <summary>Nothing to free; iTextSharp writes the page content itself.</summary>
        public void Release()
        {
        }
    }
}
