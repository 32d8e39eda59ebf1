/*
 * Builds an A4 PDF report from an Entites.Document, with a logo and title first, then each Page's
 * H2 title and its Sections. Each section becomes a header table, a zebra-striped key/value table
 * and nested subsections. Pages and sections are chained through callbacks, each finished step
 * posting the next to an Android Handler after a short delay while status text goes out through
 * onStatusChange. After the last section of the last page, the total page count goes into the
 * Footer placeholder, the document closes and onDone runs.
 */
using IxbeBex.Export.Entites;
using IxbeBex.Export.Typography;
using IxbeBex.Export.Utilities;
using Android.Content;
using Android.Graphics;
using iText.IO.Image;
using iText.Kernel.Events;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Kernel.Pdf.Canvas;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace IxbeBex.Export
{
    public class Report
    {
        private Context Context { get; }

        public Report(Context context)
        {
            Context = context;
        }

        public void CreateAndSaveDocument(Context context, Entites.Document exportData, string filename, Action<string> onStatusChange, Action onDone)
        {
            PageSize pageSize = new PageSize(PageSize.A4);
            PdfWriter writer = new PdfWriter(filename);
            PdfDocument pdf = new PdfDocument(writer);
            iText.Layout.Document document = new iText.Layout.Document(pdf, pageSize);
            // The underlying output stream is closed together with the writer.
            writer.SetCloseStream(true);

            // Registered before the first page is added, so that page also gets the footer;
            // startPage 1 keeps physical numbering.
            Footer footerEventHandler = new Footer(pdf, document, 1) { Enabled = true };
            pdf.AddEventHandler(PdfDocumentEvent.START_PAGE, footerEventHandler);

            PdfCanvas canvas = new PdfCanvas(pdf.AddNewPage());
            iText.IO.Image.ImageData logo = ImageDataByResourceId(Resource.Raw.export_logo);
            // Top-right logo: x = page width - (logo width + left margin), y = page height - (logo
            // height + top margin) + 10, which puts it 10pt above the top margin line.
            canvas.AddImage(logo, pageSize.GetWidth() - (logo.GetWidth() + document.GetLeftMargin()), pageSize.GetHeight() - (logo.GetHeight() + document.GetTopMargin()) + 10, false);
            document.Add(TextElement.P(TextElement.TextType.H1, exportData.Title));

            // Pages are added asynchronously, so these finishing steps run only after the last
            // page is done. The total page number is written before Close, and the writer is
            // disposed after it.
            CreatePages(context, exportData, document, 0, onStatusChange, () =>
            {
                footerEventHandler.WriteTotalPageNumber(pdf, 0);
                document.Close();
                writer.Dispose();

                onDone.Invoke();
            });
        }

        /// <summary>
        /// Precondition: Pages holds at least one entry, since index 0 is read directly. Handles
        /// one page, then posts the call for pageIndex+1 500ms later through a Handler on the
        /// current thread's looper. Control therefore returns to the looper between pages instead
        /// of staying in one long call.
        /// </summary>
        public void CreatePages(Context context, Entites.Document exportData, iText.Layout.Document document, int pageIndex, Action<string> onStatusChange, Action onDone)
        {
            var page = exportData.Pages[pageIndex];
            var isLastPage = pageIndex >= exportData.Pages.Count - 1;

            CreatePage(document, page, isLastPage, (statusText) =>
            {
                // Each section status is prefixed with the localized tab text, where %tab% becomes
                // this page's title.
                onStatusChange.Invoke(context.Resources.GetString(Resource.String.export_status_creating_tab).Replace("%tab%", page.Title) + " " + statusText);
            },
            () =>
            {
                if (isLastPage) //Last page
                {
                    onDone.Invoke();
                }
                else
                {
                    // Announces the next page before its delayed start.
                    onStatusChange.Invoke(context.Resources.GetString(Resource.String.export_status_creating_tab).Replace("%tab%", exportData.Pages[pageIndex + 1].Title));

                    Android.OS.Handler handler = new Android.OS.Handler();
                    handler.PostDelayed(() =>
                    {
                        CreatePages(context, exportData, document, pageIndex + 1, onStatusChange, onDone);
                    }, 500);
                }
            });
        }

        /// <summary>
        /// A page with no sections adds only its H2 title and completes at once without an
        /// AreaBreak, so the next page's title follows on the same PDF page.
        /// </summary>
        private void CreatePage(iText.Layout.Document document, Page page, bool lastPage, Action<string> onStatusChange, Action onDone)
        {
            document.Add(TextElement.P(TextElement.TextType.H2, page.Title));

            if (page.Sections.Count >= 1)
            {
                CreatePage(document, page.Sections, lastPage, 0, onStatusChange, onDone);
            }
            else
            {
                onDone.Invoke();
            }
        }

        /// <summary>
        /// Adds one section, then schedules the next one 100ms later; onDone fires only after the
        /// last section in the list.
        /// </summary>
        private void CreatePage(iText.Layout.Document document, List<Section> sections, bool lastPage, int sectionIndex, Action<string> onStatusChange, Action onDone)
        {
            var section = sections[sectionIndex];
            var sectionContainer = CreateSection(section, 0);
            document.Add(sectionContainer);

            bool isLastSectionInPage = sectionIndex >= sections.Count - 1;
            // Every section is followed by a page break except the very last section of the last
            // page, which avoids a trailing blank page. Example with two pages of two sections
            // each: breaks follow sections 1, 2 and 3 but not 4.
            if (!lastPage || !isLastSectionInPage)
            {
                document.Add(new AreaBreak());
            }

            if (isLastSectionInPage)
            {
                onDone.Invoke();
            }
            else
            {
                // Reports how many sections are done, e.g. "1" after the first.
                onStatusChange.Invoke(string.Format("{0}", sectionIndex + 1));

                Android.OS.Handler handler = new Android.OS.Handler();
                handler.PostDelayed(() =>
                {
                    CreatePage(document, sections, lastPage, sectionIndex + 1, onStatusChange, onDone);
                }, 100);
            }
        }

        /// <summary>
        /// Returns a Div holding an optional header table, the entry table and each subsection
        /// built recursively with subLevel+1. section.Sections must be non-null because ForEach is
        /// called on it.
        /// </summary>
        private Div CreateSection(Section section, int subLevel)
        {
            Div container = new Div();

            bool hasIcon = section.IconResourceId != null || section.IconAsBitmap != null;
            bool hasTitle = !string.IsNullOrEmpty(section.Title);
            bool hasSubTitle = !string.IsNullOrEmpty(section.SubTitle);
            // A header is built only with an icon, title or subtitle; the table gets a second
            // column only when an icon exists.
            if (hasIcon || hasTitle || hasSubTitle)
            {
                Table sectionHeaderTable = new Table(hasIcon ? 2 : 1);
                Style clearTableBorderStyle = new Style();
                clearTableBorderStyle.SetBorder(Border.NO_BORDER);

                //Icon column
                if (hasIcon)
                {
                    iText.Layout.Element.Image icon = null;
                    if (section.IconResourceId != null)
                    {
                        icon = new iText.Layout.Element.Image(ImageDataByResourceId((int)section.IconResourceId));
                    }

                    // Checked after the resource id, so a bitmap replaces the resource icon when
                    // both are set.
                    if (section.IconAsBitmap != null)
                    {
                        icon = new iText.Layout.Element.Image(ImageDataByBitmap(section.IconAsBitmap));
                    }
                    icon = icon
                        .SetWidth(36)
                        .SetHeight(36);

                    sectionHeaderTable.AddCell(new Cell().Add(icon).AddStyle(clearTableBorderStyle));
                }

                //Right column
                Cell sectionHeaderCell = new Cell().AddStyle(clearTableBorderStyle);
                if (hasTitle)
                {
                    Style titleStyle = new Style();
                    // Pushes a lone title 10pt down beside the 36pt icon.
                    if (hasIcon && !hasSubTitle)
                    {
                        titleStyle.SetMarginTop(10);
                    }

                    // Top-level sections use H3, or H4 when a subtitle follows; nested sections
                    // use the data-table caption style, monospace if UseMonospaceFont.
                    sectionHeaderCell.Add(TextElement.P(subLevel == 0 ? (!hasSubTitle ? TextElement.TextType.H3 : TextElement.TextType.H4) : (section.UseMonospaceFont ? TextElement.TextType.DataTableCaptionMonospace : TextElement.TextType.DataTableCaption), section.Title).AddStyle(titleStyle));
                }

                if (hasSubTitle)
                {
                    sectionHeaderCell.Add(TextElement.P(TextElement.TextType.H4, section.SubTitle));
                }

                sectionHeaderTable.AddCell(sectionHeaderCell);

                container.Add(sectionHeaderTable);
            }

            var entryTable = CreateEntryTable(section);
            if (entryTable != null)
            {
                container.Add(entryTable);
            }

            section.Sections.ForEach((subSection) =>
            {
                var subSectionContainer = CreateSection(subSection, subLevel + 1);
                container.Add(subSectionContainer);
            });

            return container;
        }

        /// <summary>
        /// Returns null when Entries is null or empty, and CreateSection then adds no table.
        /// </summary>
        private Table CreateEntryTable(Section section)
        {
            Table table = null;
            if (section.Entries is { Count: >= 1 })
            {
                bool hasIconColumn = section.Entries.Any(o => o.IconAsBitmap != null);
                bool hasValueOrLabelColumn = section.Entries.Any(o => !string.IsNullOrEmpty(o.Value)) || section.Entries.Any(o => o.Labels?.Count >= 1);
                var gridSizes = new List<float>();
                if (hasIconColumn)
                {
                    gridSizes.Add(40);
                }
                // Widths in points: icon 40 if any entry has a bitmap. Key is 80 when
                // HasWideValueColumn, 400 when no entry has a value or labels, else 160. Value is
                // 400, 1 or 160 in the same cases. Example: no icons, some values, not wide gives
                // [160, 160].
                gridSizes.Add(section.HasWideValueColumn ? 80 : (!hasValueOrLabelColumn ? 400 : 160));
                gridSizes.Add(section.HasWideValueColumn ? 400 : (hasValueOrLabelColumn ? 160 : 1));
                List<Style> colAlignmentStyles = new List<Style>() {
                    new Style().SetTextAlignment(TextAlignment.LEFT),
                    new Style().SetTextAlignment(TextAlignment.LEFT),
                };
                Style rowStyle = new Style()
                    .SetBorder(Border.NO_BORDER)
                    .SetBorderBottom(new SolidBorder(Typography.Color.COLOR_DATATABLE_DIVIDER, 0.25f))
                    .SetHeight(17)
                    .SetVerticalAlignment(VerticalAlignment.MIDDLE);

                Style rowOddStyle = new Style()
                    .SetBackgroundColor(Typography.Color.COLOR_DATATABLE_ROW_ODD);
                Style rowEvenStyle = new Style();

                table = new Table(gridSizes.ToArray())
                    .SetMarginBottom(15);

                int row = 0;
                // Each entry adds one cell per column (2 or 3) in order, so the table fills row by
                // row; row%2==0 shades the first, third and later odd rows.
                section.Entries.ForEach(entry =>
                {
                    Cell keyCell;
                    Cell valueAndLabelCell;

                    if (hasIconColumn)
                    {
                        Cell iconCell = new Cell();
                        // Entries without a bitmap still get an empty icon cell so the columns
                        // stay aligned.
                        if (entry.IconAsBitmap != null)
                        {
                            var icon = new iText.Layout.Element.Image(ImageDataByBitmap(entry.IconAsBitmap))
                                .SetWidth(24)
                                .SetHeight(24);

                            iconCell.Add(icon);
                            iconCell
                                .SetHeight(30);
                        }

                        table.AddCell(iconCell
                            .AddStyle(colAlignmentStyles[0])
                            .AddStyle(rowStyle)
                            .AddStyle(row % 2 == 0 ? rowOddStyle : rowEvenStyle));
                    }

                    keyCell = TextElement.Td(TextElement.TextType.DataTableValue, entry.Key)
                        .AddStyle(colAlignmentStyles[0])
                        .AddStyle(rowStyle)
                        .AddStyle(row % 2 == 0 ? rowOddStyle : rowEvenStyle);

                    // Value and labels are joined with a space and trimmed: value "5 μs" with
                    // labels A and B gives "5 us A, B"; a null value leaves only the labels.
                    string valueAndLabel = (FixMissingFontCharacters(entry.Value) + " " +
                        string.Join(", ", entry.Labels ?? new List<string>())).Trim();
                    valueAndLabelCell = TextElement.Td(TextElement.TextType.DataTableValue, valueAndLabel)
                        .AddStyle(colAlignmentStyles[1])
                        .AddStyle(rowStyle)
                        .AddStyle(row % 2 == 0 ? rowOddStyle : rowEvenStyle);
                    if (valueAndLabel.Contains("\n"))
                    {
                        // Grows 12pt per line break: "a\nb\nc" has two, so the height is 36.
                        valueAndLabelCell.SetHeight(12 + (valueAndLabel.Count(c => c == '\n') * 12));
                    }

                    table.AddCell(keyCell);
                    table.AddCell(valueAndLabelCell);

                    row++;
                });
            }

            return table;
        }

        /// <summary>
        /// Reads the whole raw resource into memory and hands the bytes to
        /// BitmapUtilities.PngBytesToImageData; uses the Context given to the constructor.
        /// </summary>
        public iText.IO.Image.ImageData ImageDataByResourceId(int resourceId)
        {
            iText.IO.Image.ImageData imageData = null;
            using (Stream stream = Context.Resources.OpenRawResource(resourceId))
            {
                using (MemoryStream memoryStream = new MemoryStream())
                {
                    stream.CopyTo(memoryStream);
                    imageData = BitmapUtilities.PngBytesToImageData(memoryStream.ToArray());
                }
            }

            return imageData;
        }

        public iText.IO.Image.ImageData ImageDataByBitmap(Bitmap bitmap)
        {
            iText.IO.Image.ImageData imageData = null;
            using (MemoryStream memoryStream = new MemoryStream())
            {
                // PNG is lossless, so the quality argument 0 does not lower image quality.
                bitmap.Compress(Bitmap.CompressFormat.Png, 0, memoryStream);
                imageData = BitmapUtilities.PngBytesToImageData(memoryStream.ToArray());
            }

            return imageData;
        }

        /// <summary>
        /// Null becomes empty; μs and μm become us and um, and the single-character ℃ and ℉ become
        /// a degree sign plus the letter.
        /// </summary>
        private static string FixMissingFontCharacters(string s)
        {
            return (s ?? "")
                .Replace("μs", "us")
                .Replace("μm", "um")
                .Replace("℃", "°C")
                .Replace("℉", "°F");
        }
    }
}
