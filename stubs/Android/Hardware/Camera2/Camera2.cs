// Stand-in for Mono.Android's Android.Hardware.Camera2: the camera manager lists the cameras of the
// device file; their characteristics are its "characteristics" object, keyed by the key's name.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Newtonsoft.Json.Linq;

namespace Android.Hardware.Camera2
{
    public enum LensFacing { Front = 0, Back = 1, External = 2 }
    public enum InfoSupportedHardwareLevel { Limited = 0, Full = 1, Legacy = 2, Level3 = 3, External = 4 }
    public enum RequestAvailableCapabilities
    {
        BackwardCompatible = 0, ManualSensor = 1, ManualPostProcessing = 2, Raw = 3, PrivateReprocessing = 4, ReadSensorSettings = 5, BurstCapture = 6,
        YuvReprocessing = 7, DepthOutput = 8, ConstrainedHighSpeedVideo = 9, MotionTracking = 10, LogicalMultiCamera = 11, Monochrome = 12
    }
    public enum LensOpticalStabilizationMode { Off = 0, On = 1 }
    public enum StatisticsFaceDetectMode { Off = 0, Simple = 1, Full = 2 }
    public enum ControlAFMode { Off = 0, Auto = 1, Macro = 2, ContinuousVideo = 3, ContinuousPicture = 4, Edof = 5 }
    public enum ControlAEMode { Off = 0, On = 1, OnAutoFlash = 2, OnAlwaysFlash = 3, OnAutoFlashRedeye = 4, OnExternalFlash = 5 }
    public enum ControlAEAntibanding { Off = 0, N50hz = 1, N60hz = 2, Auto = 3 }
    public enum ControlEffectMode { Off = 0, Mono = 1, Negative = 2, Solarize = 3, Sepia = 4, Posterize = 5, Whiteboard = 6, Blackboard = 7, Aqua = 8 }
    public enum ControlAwbMode { Off = 0, Auto = 1, Incandescent = 2, Fluorescent = 3, WarmFluorescent = 4, Daylight = 5, CloudyDaylight = 6, Twilight = 7, Shade = 8 }
    public enum ControlSceneMode
    {
        Disabled = 0, FacePriority = 1, Action = 2, Portrait = 3, Landscape = 4, Night = 5, NightPortrait = 6, Theatre = 7, Beach = 8, Snow = 9, Sunset = 10,
        Steadyphoto = 11, Fireworks = 12, Sports = 13, Party = 14, Candlelight = 15, Barcode = 16, HighSpeedVideo = 17, Hdr = 18
    }
    public enum EdgeMode { Off = 0, Fast = 1, HighQuality = 2, ZeroShutterLag = 3 }
    public enum NoiseReductionMode { Off = 0, Fast = 1, HighQuality = 2, Minimal = 3, ZeroShutterLag = 4 }

    public class CameraAccessException : Java.Lang.Exception
    {
        public CameraAccessException(string message) : base(message) { }
    }

    public class CameraManager : Java.Lang.Object
    {
        public string[] GetCameraIdList() => HostDevice.List("cameras").Select(c => c.Get<string>("id")).ToArray();

        public CameraCharacteristics GetCameraCharacteristics(string cameraId)
        {
            var camera = HostDevice.List("cameras").FirstOrDefault(c => c.Get<string>("id") == cameraId);
            // An unknown id throws System.ArgumentException here, unlike Android, where
            // getCameraCharacteristics throws IllegalArgumentException, so a catch for
            // Java.Lang.IllegalArgumentException misses it.
            return camera == null ? throw new ArgumentException("No such camera: " + cameraId) : new CameraCharacteristics(camera["characteristics"] as JObject ?? new JObject());
        }
    }

    public class CameraCharacteristics : Java.Lang.Object
    {
        internal enum Kind { Int, IntArray, FloatArray, Size, SizeF, IntRange, SizeArray }

        public sealed class Key : Java.Lang.Object
        {
            internal string Name { get; }
            internal Kind Kind { get; }
            internal Key(string name, Kind kind) { Name = name; Kind = kind; }
            public override string ToString() => Name;
        }

        public static readonly Key LensFacing = new Key("lensFacing", Kind.Int);
        public static readonly Key InfoSupportedHardwareLevel = new Key("infoSupportedHardwareLevel", Kind.Int);
        public static readonly Key SensorInfoPixelArraySize = new Key("sensorInfoPixelArraySize", Kind.Size);
        public static readonly Key SensorInfoPhysicalSize = new Key("sensorInfoPhysicalSize", Kind.SizeF);
        public static readonly Key SensorInfoSensitivityRange = new Key("sensorInfoSensitivityRange", Kind.IntRange);
        public static readonly Key RequestAvailableCapabilities = new Key("requestAvailableCapabilities", Kind.IntArray);
        public static readonly Key LensInfoAvailableApertures = new Key("lensInfoAvailableApertures", Kind.FloatArray);
        public static readonly Key LensInfoAvailableOpticalStabilization = new Key("lensInfoAvailableOpticalStabilization", Kind.IntArray);
        public static readonly Key StatisticsInfoMaxFaceCount = new Key("statisticsInfoMaxFaceCount", Kind.Int);
        public static readonly Key StatisticsInfoAvailableFaceDetectModes = new Key("statisticsInfoAvailableFaceDetectModes", Kind.IntArray);
        public static readonly Key LensInfoAvailableFocalLengths = new Key("lensInfoAvailableFocalLengths", Kind.FloatArray);
        public static readonly Key ControlAfAvailableModes = new Key("controlAfAvailableModes", Kind.IntArray);
        public static readonly Key ControlAeAvailableModes = new Key("controlAeAvailableModes", Kind.IntArray);
        public static readonly Key ControlAvailableEffects = new Key("controlAvailableEffects", Kind.IntArray);
        public static readonly Key ControlAeAvailableAntibandingModes = new Key("controlAeAvailableAntibandingModes", Kind.IntArray);
        public static readonly Key NoiseReductionAvailableNoiseReductionModes = new Key("noiseReductionAvailableNoiseReductionModes", Kind.IntArray);
        public static readonly Key EdgeAvailableEdgeModes = new Key("edgeAvailableEdgeModes", Kind.IntArray);
        public static readonly Key ControlAwbAvailableModes = new Key("controlAwbAvailableModes", Kind.IntArray);
        public static readonly Key ControlAvailableSceneModes = new Key("controlAvailableSceneModes", Kind.IntArray);
        public static readonly Key JpegAvailableThumbnailSizes = new Key("jpegAvailableThumbnailSizes", Kind.SizeArray);

        private readonly JObject source;
        internal CameraCharacteristics(JObject source) { this.source = source; }

        private static Android.Util.Size ToSize(string value)
        {
            var parts = value.Split('x');
            return new Android.Util.Size(int.Parse(parts[0]), int.Parse(parts[1]));
        }

        /// <summary>Null where the camera does not report the key, as on Android.</summary>
        public Java.Lang.Object Get(Key key)
        {
            var token = source.Get<JToken>(key.Name);
            if (token == null)
            {
                return null;
            }
            switch (key.Kind)
            {
                case Kind.Int: return new Java.Lang.Integer(token.Value<int>());
                case Kind.IntArray: return new Java.Lang.JavaArray(token.ToObject<int[]>());
                case Kind.FloatArray: return new Java.Lang.JavaArray(token.ToObject<float[]>());
                case Kind.Size: return ToSize(token.Value<string>());
                case Kind.SizeF:
                    var f = token.ToObject<float[]>();
                    return new Android.Util.SizeF(f[0], f[1]);
                case Kind.IntRange:
                    var r = token.ToObject<int[]>();
                    return new Android.Util.Range(new Java.Lang.Integer(r[0]), new Java.Lang.Integer(r[1]));
                default: return new Java.Lang.JavaArray(token.ToObject<string[]>().Select(ToSize));
            }
        }
    }
}
