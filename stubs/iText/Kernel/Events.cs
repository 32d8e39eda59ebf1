// A small stand-in for iText 7 (iText.Kernel.Events) that hands the work to iTextSharp.LGPLv2.Core.
// START_PAGE is raised from iTextSharp's OnStartPage.
using iText.Kernel.Pdf;

namespace iText.Kernel.Events
{
    public abstract class Event
    {
        protected string type;
    }

    public interface IEventHandler
    {
        void HandleEvent(Event @event);
    }

    public class PdfDocumentEvent : Event
    {
        public const string START_PAGE = "StartPdfPage";

        private readonly PdfPage page;

        internal PdfDocumentEvent(string type, PdfPage page)
        {
            this.type = type;
            this.page = page;
        }

        public virtual PdfDocument GetDocument() => page.Document;

        public virtual PdfPage GetPage() => page;
    }
}
