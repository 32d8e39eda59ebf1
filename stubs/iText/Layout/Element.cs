// A small stand-in for iText 7 (iText.Layout.Element) that hands the work to iTextSharp.LGPLv2.Core.
// Only the members the app calls are provided. See SharpLayout for how each element is drawn.
using System.Collections.Generic;
using iText.IO.Image;
using iText.Layout.Properties;

namespace iText.Layout.Element
{
    public interface IElement
    {
    }

    public interface IBlockElement : IElement
    {
    }

    public interface ILeafElement : IElement
    {
    }

    /// <summary>
    /// Adds styles. A property set on the element itself wins; otherwise the first added style
    /// that has it.
    /// </summary>
    public abstract class AbstractElement<T> : ElementPropertyContainer<T>, IElement where T : AbstractElement<T>
    {
        internal readonly List<IElement> Children = new List<IElement>();
        private readonly List<Style> styles = new List<Style>();

        public virtual T AddStyle(Style style)
        {
            styles.Add(style);
            return (T)this;
        }

        internal override bool TryGet(Prop prop, out object value)
        {
            if (base.TryGet(prop, out value))
            {
                return true;
            }
            foreach (Style style in styles)
            {
                if (style.TryGet(prop, out value))
                {
                    return true;
                }
            }
            return false;
        }
    }

    /// <summary>A run of text inside a Paragraph.</summary>
    public class Text : AbstractElement<Text>, ILeafElement
    {
        private readonly string text;

        public Text(string text)
        {
            this.text = text ?? "";
        }

        public virtual string GetText() => text;
    }

    /// <summary>Text with the default iText 7 look: 4 pt margin above and below, leading 1.35 x font size.</summary>
    public class Paragraph : AbstractElement<Paragraph>, IBlockElement
    {
        public Paragraph()
        {
        }

        public Paragraph(string text) => Add(text);

        public Paragraph(Text text) => Add(text);

        public virtual Paragraph Add(string text) => Add(new Text(text));

        /// <summary>A Text or an Image (drawn inline).</summary>
        public virtual Paragraph Add(ILeafElement element)
        {
            Children.Add(element);
            return this;
        }
    }

    /// <summary>A plain container; its children are laid out one after the other.</summary>
    public class Div : AbstractElement<Div>, IBlockElement
    {
        public virtual Div Add(IBlockElement element)
        {
            Children.Add(element);
            return this;
        }

        public virtual Div Add(Image element)
        {
            Children.Add(element);
            return this;
        }
    }

    /// <summary>
    /// A table filled row by row with AddCell. Column widths are relative and the table spans the
    /// available width unless SetWidth says otherwise.
    /// </summary>
    public class Table : AbstractElement<Table>, IBlockElement
    {
        internal readonly int NumberOfColumns;
        internal readonly float[] ColumnWidths;

        /// <summary>Widths follow the content: image-only columns as wide as their images, the others share the rest.</summary>
        public Table(int numColumns)
        {
            NumberOfColumns = numColumns;
        }

        /// <summary>Relative column widths, e.g. {1, 3} gives 25 % and 75 %.</summary>
        public Table(float[] columnWidths)
        {
            NumberOfColumns = columnWidths.Length;
            ColumnWidths = (float[])columnWidths.Clone();
        }

        /// <summary>Column widths as relative values (points and percents alike).</summary>
        public Table(UnitValue[] columnWidths)
        {
            NumberOfColumns = columnWidths.Length;
            ColumnWidths = new float[columnWidths.Length];
            for (int i = 0; i < columnWidths.Length; i++)
            {
                ColumnWidths[i] = columnWidths[i].GetValue();
            }
        }

        public virtual Table AddCell(Cell cell)
        {
            Children.Add(cell);
            return this;
        }
    }

    /// <summary>A table cell: 2 pt padding and a 0.5 pt black border unless set otherwise.</summary>
    public class Cell : AbstractElement<Cell>
    {
        public virtual Cell Add(IBlockElement element)
        {
            Children.Add(element);
            return this;
        }

        public virtual Cell Add(Image element)
        {
            Children.Add(element);
            return this;
        }
    }

    /// <summary>An image; SetWidth/SetHeight scale it (one of them keeps the aspect ratio).</summary>
    public class Image : AbstractElement<Image>, ILeafElement
    {
        internal readonly ImageData Data;

        public Image(ImageData img)
        {
            Data = img;
        }
    }

    /// <summary>Added to a Document, continues on a new page.</summary>
    public class AreaBreak : AbstractElement<AreaBreak>
    {
    }
}
