using iText.IO.Image;

namespace IxbeBex.Export.Utilities
{
    public static class BitmapUtilities
    {
        /// <summary>
        /// Wraps PNG bytes (an app icon or a raw resource) as an image the report can place.
        /// </summary>
        public static ImageData PngBytesToImageData(byte[] pngBytes)
        {
            return ImageDataFactory.Create(pngBytes);
        }
    }
}
