/*
 * Draws a footer on each PDF page as it starts. The footer holds a left-aligned "n / " counter
 * followed by a shared placeholder image, and a right-aligned timestamp. HandleEvent places the
 * same form XObject on every page, and WriteTotalPageNumber later writes the total into that one
 * XObject, so every page shows the same total.
 */
using iText.Kernel.Events;
using iText.Kernel.Font;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Kernel.Pdf.Xobject;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Properties;
using System;

namespace IxbeBex.Export
{
    public class Footer : IEventHandler
    {
        private readonly Document doc;
        /// <summary>
        /// One 20x20 form XObject reused on every page; it stays empty until WriteTotalPageNumber
        /// fills it.
        /// </summary>
        private readonly PdfFormXObject placeholder;
        private readonly PdfFont font = PdfFontFactory.CreateFont("Helvetica");
        private readonly float fontSize = 6;
        private readonly float bottomMargin = 23;
        private readonly int startPage = 1;
        public bool Enabled { get; set; } = true;

        public Footer(PdfDocument pdf, Document doc, int startPage)
        {
            this.doc = doc;
            this.startPage = startPage;
            placeholder = new PdfFormXObject(new Rectangle(0, 0, 20, 20));
        }

        public void HandleEvent(Event @event)
        {
            PdfDocumentEvent docEvent = (PdfDocumentEvent)@event;
            PdfDocument pdf = docEvent.GetDocument();
            PdfPage page = docEvent.GetPage();
            // Counts from startPage: with startPage 3, physical page 5 shows as 3.
            int pageNumber = pdf.GetPageNumber(page) - (startPage - 1);

            if (Enabled)
            {
                Rectangle pageSize = page.GetPageSize();
                PdfCanvas pdfCanvas = new PdfCanvas(page.GetLastContentStream(), page.GetResources(), pdf);
                Canvas canvas = new Canvas(pdfCanvas, pdf, pageSize);
                float coordX = doc.GetLeftMargin();
                // Sits 23pt below the body's bottom margin; with iText's default 36pt margins, y =
                // 13.
                float coordY = doc.GetBottomMargin() - bottomMargin;
                string showText = string.Format("{0} / ", pageNumber);
                // This is the width of "n / " in 6pt Helvetica, so the placeholder is drawn right
                // after the slash.
                float textWidth = font.GetWidth(showText, fontSize);
                Paragraph paragraph = new Paragraph().Add(showText).SetFont(font).SetFontSize(fontSize);
                canvas.ShowTextAligned(paragraph, coordX, coordY, TextAlignment.LEFT);
                pdfCanvas.AddXObject(placeholder, coordX + textWidth, coordY);

                // Taken when each page starts, so pages can carry different times; format G
                // follows the current culture.
                string showTextCurrentTime = string.Format("{0:G}", DateTime.Now);
                Paragraph currentTimeParagraph = new Paragraph().Add(showTextCurrentTime).SetFont(font).SetFontSize(fontSize);
                canvas.ShowTextAligned(currentTimeParagraph, pageSize.GetRight() - doc.GetRightMargin(), coordY, TextAlignment.RIGHT);

                pdfCanvas.Release();
            }
        }

        /// <summary>
        /// Reads GetNumberOfPages at call time, so it belongs after the last page is added;
        /// subtract removes pages from the shown total.
        /// </summary>
        public void WriteTotalPageNumber(PdfDocument pdf, int subtract)
        {
            Canvas canvas = new Canvas(placeholder, pdf);
            Paragraph p = new Paragraph()
            .Add(string.Format("{0}", pdf.GetNumberOfPages() - subtract))
            .SetFont(font)
            .SetFontSize(fontSize);
            canvas.ShowTextAligned(p, 0, 0, TextAlignment.LEFT);
        }
    }
}
