// A small stand-in for iText 7 layout that hands the work to iTextSharp.LGPLv2.Core: this file turns
// the collected element properties into iTextSharp Paragraphs, PdfPTables and PdfPCells.
using System;
using System.Collections.Generic;
using System.Linq;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using Sharp = iTextSharp.text;
using SharpPdf = iTextSharp.text.pdf;

namespace iText.Layout
{
    /// <summary>The inherited text properties: font, size, bold and alignment.</summary>
    internal sealed class TextStyle
    {
        internal static readonly TextStyle Root = new TextStyle { Font = PdfFontFactory.CreateFont(), Size = 12 };

        internal PdfFont Font;
        internal float Size;
        internal bool Bold;
        internal TextAlignment? Align;

        internal TextStyle With(IProps element)
        {
            TextStyle s = (TextStyle)MemberwiseClone();
            if (element.TryGet(Prop.Font, out object v) && v is PdfFont font) s.Font = font;
            if (element.TryGet(Prop.FontSize, out v) && v is float size) s.Size = size;
            if (element.TryGet(Prop.Bold, out v) && v is bool bold) s.Bold = bold;
            if (element.TryGet(Prop.TextAlignment, out v) && v is TextAlignment align) s.Align = align;
            return s;
        }

        internal Sharp.Font ToSharp() => Font.ToSharp(Size, Bold);
    }

    internal static class SharpLayout
    {
        private const float DefaultCellPadding = 2;
        private const float DefaultCellBorder = 0.5f;
        private const float DefaultParagraphMargin = 4;
        private const float DefaultLeading = 1.35f;

        /// <summary>iTextSharp elements for one layout element; a Div gives its children.</summary>
        internal static IEnumerable<Sharp.IElement> Convert(IElement element, TextStyle parent, float availableWidth)
        {
            TextStyle style = parent.With((IProps)element);
            switch (element)
            {
                case Paragraph p:
                    yield return ToParagraph(p, style);
                    break;
                case Image image:
                    yield return ToImageParagraph(image, style);
                    break;
                case Table table:
                    yield return ToTable(table, style, availableWidth);
                    break;
                case Div div:
                    foreach (IElement child in div.Children)
                    {
                        foreach (Sharp.IElement sharp in Convert(child, style, availableWidth))
                        {
                            yield return sharp;
                        }
                    }
                    break;
            }
        }

        /// <summary>The runs of a paragraph, each Text with its own resolved font.</summary>
        internal static Sharp.Phrase ToPhrase(Paragraph p, TextStyle style)
        {
            Sharp.Phrase phrase = new Sharp.Phrase { Font = style.ToSharp() };
            foreach (IElement child in p.Children)
            {
                if (child is Text text)
                {
                    TextStyle textStyle = style.With(text);
                    Sharp.Chunk chunk = new Sharp.Chunk(text.GetText(), textStyle.ToSharp());
                    if (Get(text, Prop.BackgroundColor) is Color background)
                    {
                        chunk.SetBackground(background.ToSharp());
                    }
                    phrase.Add(chunk);
                }
                else if (child is Image image)
                {
                    phrase.Add(new Sharp.Chunk(ToSharpImage(image), 0, 0, true));
                }
            }
            return phrase;
        }

        private static Sharp.Paragraph ToParagraph(Paragraph p, TextStyle style)
        {
            // Only the font, size, bold, alignment, margins and paddings of the paragraph are used
            // here: a background colour or border set on the paragraph itself is never drawn,
            // unlike iText 7, which paints both around the paragraph box.
            Sharp.Paragraph para = new Sharp.Paragraph(ToPhrase(p, style));
            para.SetLeading(0, DefaultLeading);
            para.Alignment = ToSharp(style.Align);
            para.SpacingBefore = GetFloat(p, Prop.MarginTop, DefaultParagraphMargin) + GetFloat(p, Prop.PaddingTop, 0);
            para.SpacingAfter = GetFloat(p, Prop.MarginBottom, DefaultParagraphMargin) + GetFloat(p, Prop.PaddingBottom, 0);
            para.IndentationLeft = GetFloat(p, Prop.MarginLeft, 0) + GetFloat(p, Prop.PaddingLeft, 0);
            para.IndentationRight = GetFloat(p, Prop.MarginRight, 0) + GetFloat(p, Prop.PaddingRight, 0);
            return para;
        }

        private static Sharp.Image ToSharpImage(Image image)
        {
            Sharp.Image img = image.Data.ToSharpImage();
            // A percent width is read as points here, unlike iText 7, which takes it as a share of
            // the available width; SetWidth(50 percent) gives a 50 pt wide image.
            float? width = (Get(image, Prop.Width) as UnitValue)?.GetValue();
            float? height = Get(image, Prop.Height) as float?;
            if (width != null || height != null)
            {
                float w = width ?? img.Width * height.Value / img.Height;
                float h = height ?? img.Height * width.Value / img.Width;
                img.ScaleAbsolute(w, h);
            }
            return img;
        }

        /// <summary>iTextSharp's columns (and so cells) only take text, lists and tables, so an image goes into a paragraph.</summary>
        private static Sharp.Paragraph ToImageParagraph(Image image, TextStyle style)
        {
            Sharp.Paragraph para = new Sharp.Paragraph(new Sharp.Chunk(ToSharpImage(image), 0, 0, true));
            para.SetLeading(0, 1);
            para.Alignment = ToSharp(style.Align);
            para.SpacingBefore = GetFloat(image, Prop.MarginTop, 0);
            para.SpacingAfter = GetFloat(image, Prop.MarginBottom, 0);
            para.IndentationLeft = GetFloat(image, Prop.MarginLeft, 0);
            para.IndentationRight = GetFloat(image, Prop.MarginRight, 0);
            return para;
        }

        private static SharpPdf.PdfPTable ToTable(Table table, TextStyle style, float availableWidth)
        {
            int columns = table.NumberOfColumns;
            List<Cell> cells = table.Children.OfType<Cell>().ToList();
            UnitValue width = Get(table, Prop.Width) as UnitValue;
            float[] widths = table.ColumnWidths ?? AutoColumnWidths(columns, cells, availableWidth, ref width);

            SharpPdf.PdfPTable pdfTable = new SharpPdf.PdfPTable(widths);
            float tableWidth;
            if (width != null && width.IsPointValue())
            {
                pdfTable.TotalWidth = tableWidth = width.GetValue();
                pdfTable.LockedWidth = true;
            }
            else
            {
                pdfTable.WidthPercentage = width?.GetValue() ?? 100;
                tableWidth = availableWidth * pdfTable.WidthPercentage / 100;
            }
            // The table is always left aligned and its left and right margins are never read,
            // unlike iText 7, which applies SetMarginLeft and SetMarginRight to a table.
            pdfTable.HorizontalAlignment = Sharp.Element.ALIGN_LEFT;
            pdfTable.SpacingBefore = GetFloat(table, Prop.MarginTop, 0);
            pdfTable.SpacingAfter = GetFloat(table, Prop.MarginBottom, 0);
            pdfTable.DefaultCell.Border = Sharp.Rectangle.NO_BORDER;

            float sum = widths.Sum();
            for (int i = 0; i < cells.Count; i++)
            {
                pdfTable.AddCell(ToCell(cells[i], style, tableWidth * widths[i % columns] / sum));
            }
            // iTextSharp leaves out an unfinished last row; iText 7 draws it.
            pdfTable.CompleteRow();
            return pdfTable;
        }

        /// <summary>
        /// A rough stand-in for iText 7's automatic layout: a column holding only sized images is
        /// as wide as its widest image plus padding; the other columns share the rest equally.
        /// </summary>
        private static float[] AutoColumnWidths(int columns, List<Cell> cells, float availableWidth, ref UnitValue width)
        {
            float?[] fixedWidths = new float?[columns];
            bool[] flexible = new bool[columns];
            for (int i = 0; i < cells.Count; i++)
            {
                int col = i % columns;
                Cell cell = cells[i];
                float padding = GetFloat(cell, Prop.PaddingLeft, DefaultCellPadding) + GetFloat(cell, Prop.PaddingRight, DefaultCellPadding);
                bool imagesOnly = cell.Children.Count > 0 && cell.Children.All(c => c is Image image && Get(image, Prop.Width) is UnitValue);
                if (imagesOnly)
                {
                    float w = cell.Children.Max(c => ((UnitValue)Get((Image)c, Prop.Width)).GetValue()) + padding;
                    fixedWidths[col] = Math.Max(fixedWidths[col] ?? 0, w);
                }
                else
                {
                    // Text is never measured. A column holding any text gets an equal share
                    // however long or short its content is, unlike iText 7's automatic layout,
                    // which sizes columns from the minimum and maximum widths of their content.
                    flexible[col] = true;
                }
            }

            // Columns without cells count as flexible too.
            bool[] isFixed = Enumerable.Range(0, columns).Select(c => !flexible[c] && fixedWidths[c] != null).ToArray();
            int flexibleCount = isFixed.Count(f => !f);
            float fixedSum = Enumerable.Range(0, columns).Where(c => isFixed[c]).Sum(c => fixedWidths[c].Value);
            float share = flexibleCount > 0 ? Math.Max(availableWidth - fixedSum, 1) / flexibleCount : 0;
            float[] widths = new float[columns];
            for (int c = 0; c < columns; c++)
            {
                widths[c] = isFixed[c] ? fixedWidths[c].Value : share;
            }
            if (flexibleCount == 0 && width == null)
            {
                // Only images: the table is just as wide as they are.
                width = UnitValue.CreatePointValue(fixedSum);
            }
            return widths;
        }

        private static SharpPdf.PdfPCell ToCell(Cell cell, TextStyle parent, float width)
        {
            TextStyle style = parent.With(cell);

            SharpPdf.PdfPCell pdfCell = new SharpPdf.PdfPCell
            {
                Border = Sharp.Rectangle.NO_BORDER,
                UseVariableBorders = true,
                UseAscender = true,
                UseDescender = true,
            };
            Border border = BorderOf(cell, Prop.Border);
            SetBorder(pdfCell, border, Sharp.Rectangle.TOP_BORDER);
            SetBorder(pdfCell, border, Sharp.Rectangle.RIGHT_BORDER);
            SetBorder(pdfCell, BorderOf(cell, Prop.BorderBottom), Sharp.Rectangle.BOTTOM_BORDER);
            SetBorder(pdfCell, border, Sharp.Rectangle.LEFT_BORDER);

            if (Get(cell, Prop.BackgroundColor) is Color background)
            {
                pdfCell.BackgroundColor = background.ToSharp();
            }

            // Cell margins are added to the padding.
            pdfCell.PaddingTop = GetFloat(cell, Prop.PaddingTop, DefaultCellPadding) + GetFloat(cell, Prop.MarginTop, 0);
            pdfCell.PaddingRight = GetFloat(cell, Prop.PaddingRight, DefaultCellPadding) + GetFloat(cell, Prop.MarginRight, 0);
            pdfCell.PaddingBottom = GetFloat(cell, Prop.PaddingBottom, DefaultCellPadding) + GetFloat(cell, Prop.MarginBottom, 0);
            pdfCell.PaddingLeft = GetFloat(cell, Prop.PaddingLeft, DefaultCellPadding) + GetFloat(cell, Prop.MarginLeft, 0);

            float minHeight = GetFloat(cell, Prop.Height, 0);
            if (minHeight > 0)
            {
                pdfCell.MinimumHeight = minHeight;
            }

            VerticalAlignment? vertical = Get(cell, Prop.VerticalAlignment) as VerticalAlignment?;
            pdfCell.VerticalAlignment = vertical == VerticalAlignment.MIDDLE ? Sharp.Element.ALIGN_MIDDLE
                : vertical == VerticalAlignment.BOTTOM ? Sharp.Element.ALIGN_BOTTOM : Sharp.Element.ALIGN_TOP;

            float innerWidth = Math.Max(width - pdfCell.PaddingLeft - pdfCell.PaddingRight, 1);
            List<Sharp.IElement> content = cell.Children.SelectMany(child => Convert(child, style, innerWidth)).ToList();
            if (content.Count > 0)
            {
                // iTextSharp drops the space before the first element of a cell; iText 7 keeps it.
                if (content[0] is Sharp.Paragraph first)
                {
                    pdfCell.PaddingTop += first.SpacingBefore;
                    first.SpacingBefore = 0;
                }
                else if (content[0] is SharpPdf.PdfPTable firstTable)
                {
                    pdfCell.PaddingTop += firstTable.SpacingBefore;
                    firstTable.SpacingBefore = 0;
                }
            }
            foreach (Sharp.IElement element in content)
            {
                pdfCell.AddElement(element);
            }
            return pdfCell;
        }

        /// <summary>The bottom set on its own wins over SetBorder, which wins over the 0.5 pt black default.</summary>
        private static Border BorderOf(Cell cell, Prop side)
        {
            if (((IProps)cell).TryGet(side, out object v) || ((IProps)cell).TryGet(Prop.Border, out v))
            {
                return v as Border;
            }
            return new SolidBorder(DefaultCellBorder);
        }

        private static void SetBorder(SharpPdf.PdfPCell cell, Border border, int side)
        {
            if (border == null || border.GetWidth() <= 0)
            {
                return;
            }
            cell.Border |= side;
            Sharp.BaseColor color = border.GetColor()?.ToSharp();
            switch (side)
            {
                case Sharp.Rectangle.TOP_BORDER: cell.BorderWidthTop = border.GetWidth(); cell.BorderColorTop = color; break;
                case Sharp.Rectangle.RIGHT_BORDER: cell.BorderWidthRight = border.GetWidth(); cell.BorderColorRight = color; break;
                case Sharp.Rectangle.BOTTOM_BORDER: cell.BorderWidthBottom = border.GetWidth(); cell.BorderColorBottom = color; break;
                case Sharp.Rectangle.LEFT_BORDER: cell.BorderWidthLeft = border.GetWidth(); cell.BorderColorLeft = color; break;
            }
        }

        internal static int ToSharp(TextAlignment? align) => align switch
        {
            TextAlignment.CENTER => Sharp.Element.ALIGN_CENTER,
            TextAlignment.RIGHT => Sharp.Element.ALIGN_RIGHT,
            TextAlignment.JUSTIFIED => Sharp.Element.ALIGN_JUSTIFIED,
            TextAlignment.JUSTIFIED_ALL => Sharp.Element.ALIGN_JUSTIFIED_ALL,
            _ => Sharp.Element.ALIGN_LEFT,
        };

        private static object Get(IElement element, Prop prop) => ((IProps)element).TryGet(prop, out object v) ? v : null;

        private static float GetFloat(IElement element, Prop prop, float fallback) => Get(element, prop) is float f ? f : fallback;
    }
}
