// A small stand-in for iText 7 (iText.Kernel.Pdf) that hands the work to iTextSharp.LGPLv2.Core.
// Only the members the app calls are provided.
//
// An iText 7 PdfDocument maps onto an iTextSharp Document + PdfWriter pair. iTextSharp builds one
// page at a time, so only the current page can be drawn on; iText 7 page events are raised from
// iTextSharp's PdfPageEventHelper (OnStartPage).
using System;
using System.Collections.Generic;
using System.IO;
using iText.Kernel.Events;
using iText.Kernel.Geom;
using SharpPdf = iTextSharp.text.pdf;

namespace iText.Kernel.Pdf
{
    public class PdfWriter : IDisposable
    {
        internal readonly Stream Stream;
        internal bool CloseStream = true;
        internal PdfDocument Document;

        public PdfWriter(string filename)
        {
            Stream = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.Read);
        }

        /// <summary>Whether closing the document also closes the output file (default true).</summary>
        public void SetCloseStream(bool closeStream)
        {
            CloseStream = closeStream;
            if (Document != null)
            {
                Document.SharpWriter.CloseStream = closeStream;
            }
        }

        public void Dispose()
        {
            if (CloseStream)
            {
                Stream.Dispose();
            }
        }
    }

    public class PdfDocument
    {
        internal readonly iTextSharp.text.Document SharpDoc;
        internal readonly SharpPdf.PdfWriter SharpWriter;
        private readonly Dictionary<string, List<IEventHandler>> handlers = new Dictionary<string, List<IEventHandler>>();
        private PageSize defaultPageSize = PageSize.A4;
        private bool closing;

        public PdfDocument(PdfWriter writer)
        {
            SharpDoc = new iTextSharp.text.Document(defaultPageSize.ToSharp(), 36, 36, 36, 36);
            SharpWriter = SharpPdf.PdfWriter.GetInstance(SharpDoc, writer.Stream);
            SharpWriter.CloseStream = writer.CloseStream;
            SharpWriter.PageEvent = new PageEvents(this);
            writer.Document = this;
        }

        /// <summary>Handlers for PdfDocumentEvent.START_PAGE are called.</summary>
        public void AddEventHandler(string type, IEventHandler handler)
        {
            if (!handlers.TryGetValue(type, out List<IEventHandler> list))
            {
                handlers[type] = list = new List<IEventHandler>();
            }
            list.Add(handler);
        }

        /// <summary>Starts a new page (the first one opens the document) and returns it.</summary>
        public PdfPage AddNewPage()
        {
            if (!SharpDoc.IsOpen())
            {
                Open();
            }
            else
            {
                // iText 7 always adds a page, even after an empty one.
                SharpWriter.PageEmpty = false;
                SharpDoc.NewPage();
            }
            // Keeps the page at Close even if nothing is drawn on it, as iText 7 does.
            SharpWriter.PageEmpty = false;
            return CurrentPage;
        }

        public int GetNumberOfPages() => SharpDoc.IsOpen() ? SharpWriter.PageNumber : 0;

        public int GetPageNumber(PdfPage page) => page.Number;

        public void Close()
        {
            if (!SharpDoc.IsOpen())
            {
                Open();
            }
            // iTextSharp prepares one more page while closing; that page is never written, so it
            // gets no START_PAGE event.
            closing = true;
            SharpDoc.Close();
        }

        internal void SetDefaultPageSize(PageSize pageSize)
        {
            defaultPageSize = pageSize;
            SharpDoc.SetPageSize(pageSize.ToSharp());
        }

        internal void SetMargins(float top, float right, float bottom, float left) => SharpDoc.SetMargins(left, right, top, bottom);

        internal void EnsureOpen()
        {
            if (!SharpDoc.IsOpen())
            {
                Open();
            }
        }

        private void Open()
        {
            SharpDoc.Open();
        }

        internal PdfPage CurrentPage
        {
            get
            {
                iTextSharp.text.Rectangle size = SharpDoc.PageSize;
                return new PdfPage(this, SharpWriter.PageNumber, new Rectangle(size.Left, size.Bottom, size.Width, size.Height));
            }
        }

        /// <summary>The content of the page iTextSharp is building; earlier pages are already written.</summary>
        internal SharpPdf.PdfContentByte ContentOf(PdfPage page)
        {
            if (page.Document != this || !SharpDoc.IsOpen() || page.Number != SharpWriter.PageNumber)
            {
                throw new InvalidOperationException("This iText stand-in can only draw on the current page (page " + page.Number + " is not current).");
            }
            return SharpWriter.DirectContent;
        }

        private void Dispatch(string type)
        {
            if (handlers.TryGetValue(type, out List<IEventHandler> list))
            {
                PdfDocumentEvent ev = new PdfDocumentEvent(type, CurrentPage);
                foreach (IEventHandler handler in list.ToArray())
                {
                    handler.HandleEvent(ev);
                }
            }
        }

        private sealed class PageEvents : SharpPdf.PdfPageEventHelper
        {
            private readonly PdfDocument pdf;

            public PageEvents(PdfDocument pdf) => this.pdf = pdf;

            public override void OnStartPage(SharpPdf.PdfWriter writer, iTextSharp.text.Document document)
            {
                if (!pdf.closing)
                {
                    pdf.Dispatch(PdfDocumentEvent.START_PAGE);
                }
            }
        }
    }

    public class PdfPage
    {
        internal readonly PdfDocument Document;
        internal readonly int Number;
        private readonly Rectangle pageSize;

        internal PdfPage(PdfDocument document, int number, Rectangle pageSize)
        {
            Document = document;
            Number = number;
            this.pageSize = pageSize;
        }

        public Rectangle GetPageSize() => pageSize;

        public PdfStream GetLastContentStream() => new PdfStream(this);

        public PdfResources GetResources() => new PdfResources(this);
    }

    /// <summary>Stands for the content stream of a page; only usable to make a PdfCanvas.</summary>
    public class PdfStream
    {
        internal readonly PdfPage Page;

        internal PdfStream(PdfPage page) => Page = page;
    }

    /// <summary>Stands for the resources of a page; only usable to make a PdfCanvas.</summary>
    public class PdfResources
    {
        internal readonly PdfPage Page;

        internal PdfResources(PdfPage page) => Page = page;
    }
}
