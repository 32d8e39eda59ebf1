// A small stand-in for iText 7 (iText.IO.Image) that hands the work to iTextSharp.LGPLv2.Core.
// Only the members the app calls are provided.
using System;

namespace iText.IO.Image
{
    /// <summary>Encoded image bytes (PNG, JPEG, ...). Width and height are in pixels.</summary>
    public class ImageData
    {
        private readonly byte[] bytes;
        private readonly float width;
        private readonly float height;

        internal ImageData(byte[] bytes)
        {
            this.bytes = bytes ?? throw new ArgumentNullException(nameof(bytes));
            iTextSharp.text.Image probe = iTextSharp.text.Image.GetInstance(bytes);
            width = probe.Width;
            height = probe.Height;
        }

        public float GetWidth() => width;

        public float GetHeight() => height;

        /// <summary>A fresh iTextSharp image each time, so scaling one use never changes another.</summary>
        internal iTextSharp.text.Image ToSharpImage() => iTextSharp.text.Image.GetInstance(bytes);
    }

    public static class ImageDataFactory
    {
        public static ImageData Create(byte[] bytes) => new ImageData(bytes);
    }
}
