// Stand-in for Mono.Android's Android.Graphics: nothing is drawn. A bitmap keeps its size and,
// when it came from a PNG, that PNG; Compress writes it back (a blank PNG for made bitmaps).
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;

namespace Android.Graphics
{
    public struct Color
    {
        private readonly int argb;
        public Color(int argb) { this.argb = argb; }
        public int ToArgb() => argb;
        public byte A => (byte)(argb >> 24);
        public byte R => (byte)(argb >> 16);
        public byte G => (byte)(argb >> 8);
        public byte B => (byte)argb;
        public static Color Argb(int a, int r, int g, int b) => new Color((a << 24) | (r << 16) | (g << 8) | b);
        public static Color Rgb(int r, int g, int b) => Argb(255, r, g, b);
        public static Color White => new Color(unchecked((int)0xFFFFFFFF));
        public static Color Black => new Color(unchecked((int)0xFF000000));
        public static Color Gray => new Color(unchecked((int)0xFF888888));
        public static Color Red => new Color(unchecked((int)0xFFFF0000));
        public static Color SlateGray => new Color(unchecked((int)0xFF708090));

        /// <summary>#RGB, #ARGB, #RRGGBB or #AARRGGBB.</summary>
        public static Color ParseColor(string value)
        {
            var hex = value.TrimStart('#');
            if (hex.Length == 3 || hex.Length == 4)
            {
                hex = string.Concat(hex.Select(c => new string(c, 2)));
            }
            var v = Convert.ToUInt32(hex, 16);
            return new Color(unchecked((int)(hex.Length == 6 ? 0xFF000000 | v : v)));
        }

        public static implicit operator int(Color color) => color.argb;
        public override string ToString() => "#" + ((uint)argb).ToString("X8");
    }

    public enum ImageFormatType
    {
        Unknown = 0, Rgb565 = 4, Yv12 = 0x32315659, Y8 = 0x20203859, Nv16 = 16, Nv21 = 17, Yuy2 = 20, Jpeg = 256, DepthJpeg = 0x69656963,
        Yuv420888 = 35, Yuv422888 = 39, Yuv444888 = 40, FlexRgb888 = 41, FlexRgba8888 = 42, RawSensor = 32, RawPrivate = 36, Raw10 = 37, Raw12 = 38,
        Depth16 = 0x44363159, DepthPointCloud = 257, Private = 34, Heic = 0x48454946
    }

    public class Bitmap : Java.Lang.Object
    {
        public enum CompressFormat { Jpeg = 0, Png = 1, Webp = 2 }

        public sealed class Config : Java.Lang.Object
        {
            public static readonly Config Argb8888 = new Config();
        }

        public int Width { get; }
        public int Height { get; }
        internal byte[] Png { get; set; }

        internal Bitmap(int width, int height, byte[] png = null) { Width = width; Height = height; Png = png; }

        public static Bitmap CreateBitmap(int width, int height, Config config)
        {
            if (width <= 0 || height <= 0)
            {
                // Android throws IllegalArgumentException here, not a plain Java.Lang.Exception.
                throw new Java.Lang.Exception("width and height must be > 0");
            }
            return new Bitmap(width, height);
        }

        /// <summary>
        /// The new size is only recorded, and the source's PNG bytes are reused unscaled.
        /// </summary>
        public static Bitmap CreateScaledBitmap(Bitmap source, int width, int height, bool filter) => new Bitmap(width, height, source.Png);

        /// <summary>
        /// Format and quality are ignored: the stream always gets PNG bytes, and the result is
        /// always true.
        /// </summary>
        public bool Compress(CompressFormat format, int quality, Stream stream)
        {
            var bytes = Png ?? BlankPng(Width, Height);
            stream.Write(bytes, 0, bytes.Length);
            return true;
        }


        /// <summary>A transparent RGBA PNG of the given size.</summary>
        public static byte[] BlankPng(int width, int height)
        {
            using (var output = new MemoryStream())
            {
                output.Write(new byte[] { 137, 80, 78, 71, 13, 10, 26, 10 });
                var header = new byte[13];
                WriteInt(header, 0, width);
                WriteInt(header, 4, height);
                header[8] = 8;
                header[9] = 6;
                Chunk(output, "IHDR", header);
                using (var raw = new MemoryStream())
                {
                    using (var z = new ZLibStream(raw, CompressionLevel.Optimal, true))
                    {
                        var row = new byte[1 + width * 4];
                        for (var y = 0; y < height; y++) z.Write(row);
                    }
                    Chunk(output, "IDAT", raw.ToArray());
                }
                Chunk(output, "IEND", new byte[0]);
                return output.ToArray();
            }
        }

        private static void WriteInt(byte[] buffer, int offset, int value)
        {
            buffer[offset] = (byte)(value >> 24);
            buffer[offset + 1] = (byte)(value >> 16);
            buffer[offset + 2] = (byte)(value >> 8);
            buffer[offset + 3] = (byte)value;
        }

        private static void Chunk(Stream output, string type, byte[] data)
        {
            var head = new byte[8];
            WriteInt(head, 0, data.Length);
            System.Text.Encoding.ASCII.GetBytes(type).CopyTo(head, 4);
            output.Write(head);
            output.Write(data);
            var crcInput = head.Skip(4).Concat(data).ToArray();
            var crc = new byte[4];
            WriteInt(crc, 0, (int)Crc32(crcInput));
            output.Write(crc);
        }

        private static uint Crc32(byte[] data)
        {
            var crc = 0xFFFFFFFFu;
            foreach (var b in data)
            {
                crc ^= b;
                for (var k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return ~crc;
        }
    }

    public static class BitmapFactory
    {
        /// <summary>Reads the size from a PNG header and keeps the file's bytes; null for anything else.</summary>
        public static Bitmap DecodeByteArray(byte[] data, int offset, int length)
        {
            // Only PNG is recognised; Android also decodes JPEG, WebP and other formats, which
            // give null here.
            var bytes = data.Skip(offset).Take(length).ToArray();
            if (bytes.Length < 24 || bytes[0] != 137 || bytes[1] != 80)
            {
                return null;
            }
            int Read(int at) => (bytes[at] << 24) | (bytes[at + 1] << 16) | (bytes[at + 2] << 8) | bytes[at + 3];
            return new Bitmap(Read(16), Read(20), bytes);
        }

        public static Bitmap DecodeFile(string path)
        {
            // A missing or unreadable file throws here, whereas Android's DecodeFile returns null.
            var bytes = File.ReadAllBytes(path);
            return DecodeByteArray(bytes, 0, bytes.Length);
        }

    }

    public class Canvas : Java.Lang.Object
    {
        public Bitmap Bitmap { get; }
        public Canvas(Bitmap bitmap) { Bitmap = bitmap; }
    }

    public class Typeface : Java.Lang.Object
    {
        public string Family { get; }
        public TypefaceStyle Style { get; }
        private Typeface(string family, TypefaceStyle style) { Family = family; Style = style; }
        public static Typeface Default { get; } = new Typeface("sans-serif", TypefaceStyle.Normal);
        public static Typeface Monospace { get; } = new Typeface("monospace", TypefaceStyle.Normal);
        public static Typeface Create(Typeface family, TypefaceStyle style) => new Typeface(family?.Family ?? "sans-serif", style);
        public static Typeface Create(string family, TypefaceStyle style) => new Typeface(family, style);
    }

    [Flags]
    public enum TypefaceStyle { Normal = 0, Bold = 1, Italic = 2, BoldItalic = 3 }
}

namespace Android.Graphics.Drawables
{
    public class Drawable : Java.Lang.Object
    {
        public virtual int IntrinsicWidth => -1;
        public virtual int IntrinsicHeight => -1;
        public Rect Bounds { get; private set; } = new Rect();
        public void SetBounds(int left, int top, int right, int bottom) { Bounds = new Rect(left, top, right, bottom); }
        public virtual void Draw(Canvas canvas) { }
        public string ResourceName { get; set; }
        public override string ToString() => ResourceName ?? GetType().Name;
    }

    public class BitmapDrawable : Drawable
    {
        public Bitmap Bitmap { get; }
        public BitmapDrawable(Bitmap bitmap) { Bitmap = bitmap; }
        public BitmapDrawable(int size) { Bitmap = new Bitmap(size, size); }
        public BitmapDrawable(Android.Content.Res.Resources resources, Bitmap bitmap) { Bitmap = bitmap; }
        public override int IntrinsicWidth => Bitmap?.Width ?? -1;
        public override int IntrinsicHeight => Bitmap?.Height ?? -1;
        public override void Draw(Canvas canvas)
        {
            if (canvas.Bitmap != null && Bitmap?.Png != null)
            {
                canvas.Bitmap.Png = Bitmap.Png;
            }
        }
    }

    public class ColorDrawable : Drawable
    {
        public Color Color { get; set; }
        public ColorDrawable(Color color) { Color = color; }
    }
}

namespace Android.Graphics
{
    public class Rect : Java.Lang.Object
    {
        public int Left, Top, Right, Bottom;
        public Rect() { }
        public Rect(int left, int top, int right, int bottom) { Left = left; Top = top; Right = right; Bottom = bottom; }
        public int Width() => Right - Left;
        public int Height() => Bottom - Top;
    }
}
