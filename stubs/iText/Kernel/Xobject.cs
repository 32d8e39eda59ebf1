// A small stand-in for iText 7 (iText.Kernel.Pdf.Xobject) that hands the work to iTextSharp.LGPLv2.Core.
// A form XObject is an iTextSharp PdfTemplate; it is written when the document closes, so it can be
// filled in late (e.g. with the total page count) and still show on every page that uses it.
using iText.Kernel.Geom;
using SharpPdf = iTextSharp.text.pdf;

namespace iText.Kernel.Pdf.Xobject
{
    public abstract class PdfXObject
    {
    }

    public class PdfFormXObject : PdfXObject
    {
        private readonly Rectangle bBox;
        private SharpPdf.PdfTemplate template;

        public PdfFormXObject(Rectangle bBox)
        {
            this.bBox = bBox;
        }

        /// <summary>The template is made on first use, because iTextSharp needs the writer for it.</summary>
        internal SharpPdf.PdfTemplate GetTemplate(PdfDocument pdf)
        {
            if (template == null)
            {
                template = SharpPdf.PdfTemplate.CreateTemplate(pdf.SharpWriter, bBox.GetWidth(), bBox.GetHeight());
                template.BoundingBox = bBox.ToSharp();
            }
            return template;
        }
    }
}
