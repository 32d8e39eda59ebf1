// A small stand-in for iText 7 (iText.Kernel.Geom) that hands the work to iTextSharp.LGPLv2.Core.
// Only the members the app calls are provided. Units are PDF points, origin bottom left.
namespace iText.Kernel.Geom
{
    public class Rectangle
    {
        protected float x, y, width, height;

        public Rectangle(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public virtual float GetX() => x;
        public virtual float GetY() => y;
        public virtual float GetWidth() => width;
        public virtual float GetHeight() => height;
        public virtual float GetRight() => x + width;

        internal iTextSharp.text.Rectangle ToSharp() => new iTextSharp.text.Rectangle(x, y, x + width, y + height);
    }

    public class PageSize : Rectangle
    {
        public static readonly PageSize A4 = new PageSize(595, 842);

        public PageSize(float width, float height) : base(0, 0, width, height) { }

        public PageSize(Rectangle box) : base(box.GetX(), box.GetY(), box.GetWidth(), box.GetHeight()) { }
    }
}
