using Android.Graphics;
using Android.Graphics.Drawables;
using System;

namespace AndroidUtilities.Utilities
{
    public class ImageUtilities
    {
        /// <summary>
        /// Returns null if drawing fails, including for a null drawable.
        /// </summary>
        public static Bitmap DrawableToBitmap(Drawable drawable, float? scale)
        {
            try
            {
                // A null scale means 1. For example, a 48x24 drawable at scale 1.5 gives 72x36,
                // with fractions truncated.
                var width = (int)(drawable.IntrinsicWidth * (scale ?? 1));
                var height = (int)(drawable.IntrinsicHeight * (scale ?? 1));
                Bitmap bitmap;

                // Drawables without an intrinsic size, such as plain colors, report -1.
                // CreateBitmap rejects sizes of zero or less, so a 1x1 bitmap is used instead,
                // and the drawable is drawn over the bitmap's own size.
                if (drawable.IntrinsicWidth <= 0 || drawable.IntrinsicHeight <= 0)
                {
                    bitmap = Bitmap.CreateBitmap(1, 1, Bitmap.Config.Argb8888); 
                }
                else
                {
                    bitmap = Bitmap.CreateBitmap(width, height, Bitmap.Config.Argb8888);
                }
                
                var canvas = new Canvas(bitmap);
                drawable.SetBounds(0, 0, bitmap.Width, bitmap.Height);
                drawable.Draw(canvas);

                return bitmap;
            }
            catch (Exception)
            {
            }

            return null;
        }
    }
}
