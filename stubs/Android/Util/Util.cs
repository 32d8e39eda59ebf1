// Stand-in for Mono.Android's Android.Util: sizes, ranges, display metrics (from the device file)
// and the log.
using System;
using Android.Runtime;

namespace Android.Util
{
    public class Size : Java.Lang.Object
    {
        public int Width { get; }
        public int Height { get; }
        public Size(int width, int height) { Width = width; Height = height; }
        public override string ToString() => Width + "x" + Height;
    }

    public class SizeF : Java.Lang.Object
    {
        public float Width { get; }
        public float Height { get; }
        public SizeF(float width, float height) { Width = width; Height = height; }
    }

    public class Range : Java.Lang.Object
    {
        public Java.Lang.Object Lower { get; }
        public Java.Lang.Object Upper { get; }
        public Range(Java.Lang.Object lower, Java.Lang.Object upper) { Lower = lower; Upper = upper; }
        public override string ToString() => "[" + Lower + ", " + Upper + "]";
    }

    public enum DisplayMetricsDensity
    {
        Low = 120, Medium = 160, Tv = 213, High = 240, N260 = 260, N280 = 280, N300 = 300, Xhigh = 320, N340 = 340, N360 = 360, N400 = 400, N420 = 420, N440 = 440,
        Xxhigh = 480, N560 = 560, N600 = 600, Xxxhigh = 640, Default = 160
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public int WidthPixels { get; set; }
        public int HeightPixels { get; set; }
        public float Xdpi { get; set; }
        public float Ydpi { get; set; }
        public float Density { get; set; } = 1;
        public float ScaledDensity { get; set; } = 1;
        public DisplayMetricsDensity DensityDpi { get; set; } = DisplayMetricsDensity.Medium;

        public static DisplayMetrics FromDevice()
        {
            var m = new DisplayMetrics();
            m.SetToDevice();
            return m;
        }

        internal void SetToDevice()
        {
            WidthPixels = HostDevice.Get("display.widthPixels", 1080);
            HeightPixels = HostDevice.Get("display.heightPixels", 1920);
            DensityDpi = (DisplayMetricsDensity)HostDevice.Get("display.densityDpi", 420);
            Density = (int)DensityDpi / 160f;
            ScaledDensity = Density * HostDevice.Get("display.fontScale", 1f);
            Xdpi = HostDevice.Get("display.xdpi", (float)(int)DensityDpi);
            Ydpi = HostDevice.Get("display.ydpi", (float)(int)DensityDpi);
        }
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2, Pt = 3, In = 4, Mm = 5 }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                case ComplexUnitType.Pt: return value * metrics.Xdpi / 72f;
                case ComplexUnitType.In: return value * metrics.Xdpi;
                case ComplexUnitType.Mm: return value * metrics.Xdpi / 25.4f;
                default: return value;
            }
        }
    }

    public static class Log
    {
        /// <summary>
        /// Debug, Info, Warn and Verbose print nothing here, and every method returns 0 where
        /// Android's Log returns the number of bytes written; only Error and Wtf reach standard
        /// error, and Wtf never ends the process.
        /// </summary>
        public static int Debug(string tag, string message) { return 0; }
        public static int Info(string tag, string message) { return 0; }
        public static int Warn(string tag, string message) { return 0; }
        public static int Error(string tag, string message) { Console.Error.WriteLine(tag + ": " + message); return 0; }
        public static int Verbose(string tag, string message) { return 0; }
        public static int Wtf(string tag, string message) { Console.Error.WriteLine(tag + ": " + message); return 0; }
    }
}
