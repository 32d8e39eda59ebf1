// Stand-in for Mono.Android's legacy Android.Hardware.Camera: opening a camera needs the CAMERA
// permission; its parameters are the "parameters" object of the camera in the device file.
using System.Collections.Generic;
using System.Linq;
using Android.Runtime;
using Newtonsoft.Json.Linq;

namespace Android.Hardware
{
    public class Camera : Java.Lang.Object
    {
        private readonly JObject source;
        private Camera(JObject source) { this.source = source; }

        public static Camera Open(int cameraId)
        {
            if (!HostDevice.IsGranted("android.permission.CAMERA"))
            {
                // This throws Java.Lang.Exception for a missing permission and for an unknown id,
                // unlike Android's Camera.open, which throws a RuntimeException in both cases, so
                // code that catches Java.Lang.RuntimeException does not catch these here.
                throw new Java.Lang.Exception("Fail to connect to camera service");
            }
            var camera = HostDevice.List("cameras").FirstOrDefault(c => c.Get<string>("id") == cameraId.ToString());
            return camera == null ? throw new Java.Lang.Exception("Unknown camera ID " + cameraId) : new Camera(camera);
        }

        public Parameters GetParameters() => new Parameters(source["parameters"] as JObject ?? new JObject());
        /// <summary>
        /// Release does nothing and Open keeps no record of an open camera, so opening the same id
        /// twice succeeds here, unlike Android, where a second open fails until the first camera is
        /// released.
        /// </summary>
        public void Release() { }

        public class Size : Java.Lang.Object
        {
            public int Width { get; set; }
            public int Height { get; set; }
            public Size(int width, int height) { Width = width; Height = height; }
        }

        public class Parameters : Java.Lang.Object
        {
            private readonly JObject p;
            internal Parameters(JObject source) { p = source; }

            private static Size ToSize(string value)
            {
                if (value == null) return null;
                var parts = value.Split('x');
                return new Size(int.Parse(parts[0]), int.Parse(parts[1]));
            }

            private IList<Size> Sizes(string key) => p.Get<string[]>(key)?.Select(ToSize).ToList();
            private IList<Java.Lang.Integer> Integers(string key) => p.Get<int[]>(key)?.Select(o => new Java.Lang.Integer(o)).ToList();

            public Android.Graphics.ImageFormatType PictureFormat => (Android.Graphics.ImageFormatType)p.Get<int>("pictureFormat");
            public IList<Java.Lang.Integer> SupportedPictureFormats => Integers("supportedPictureFormats");
            public int JpegQuality => p.Get<int>("jpegQuality");
            public int JpegThumbnailQuality => p.Get<int>("jpegThumbnailQuality");
            public Size JpegThumbnailSize => ToSize(p.Get<string>("jpegThumbnailSize"));
            public Android.Graphics.ImageFormatType PreviewFormat => (Android.Graphics.ImageFormatType)p.Get<int>("previewFormat");
            public Size PreviewSize => ToSize(p.Get<string>("previewSize"));
            public int PreviewFrameRate => p.Get<int>("previewFrameRate");
            public Size PreferredPreviewSizeForVideo => ToSize(p.Get<string>("preferredPreviewSizeForVideo"));
            public IList<Java.Lang.Integer> SupportedPreviewFormats => Integers("supportedPreviewFormats");
            public IList<Java.Lang.Integer> SupportedPreviewFrameRates => Integers("supportedPreviewFrameRates");
            public IList<Size> SupportedPreviewSizes => Sizes("supportedPreviewSizes");
            public IList<Size> SupportedVideoSizes => Sizes("supportedVideoSizes");
            public IList<Size> SupportedPictureSizes => Sizes("supportedPictureSizes");
            public bool IsVideoSnapshotSupported => p.Get<bool>("videoSnapshotSupported");
            public bool IsVideoStabilizationSupported => p.Get<bool>("videoStabilizationSupported");
            public bool VideoStabilization => p.Get<bool>("videoStabilization");
            public string Antibanding => p.Get<string>("antibanding");
            public string FocusMode => p.Get<string>("focusMode");
            public string FlashMode => p.Get<string>("flashMode");
            public string ColorEffect => p.Get<string>("colorEffect");
            public string WhiteBalance => p.Get<string>("whiteBalance");
            public string SceneMode => p.Get<string>("sceneMode");

            public void GetPreviewFpsRange(int[] range)
            {
                var r = p.Get<int[]>("previewFpsRange", new int[2]);
                range[0] = r[0];
                range[1] = r[1];
            }

            public IList<int[]> SupportedPreviewFpsRange => p.Get<int[][]>("supportedPreviewFpsRange")?.ToList();
            public float HorizontalViewAngle => p.Get<float>("horizontalViewAngle");
            public float VerticalViewAngle => p.Get<float>("verticalViewAngle");
            public bool IsZoomSupported => p.Get<bool>("zoomSupported");
            public bool IsSmoothZoomSupported => p.Get<bool>("smoothZoomSupported");
            public int Zoom => p.Get<int>("zoom");
            public IList<Java.Lang.Integer> ZoomRatios => Integers("zoomRatios");
            public bool IsAutoExposureLockSupported => p.Get<bool>("autoExposureLockSupported");
            public bool AutoExposureLock => p.Get<bool>("autoExposureLock");
            public bool IsAutoWhiteBalanceLockSupported => p.Get<bool>("autoWhiteBalanceLockSupported");
            public bool AutoWhiteBalanceLock => p.Get<bool>("autoWhiteBalanceLock");
            public int MinExposureCompensation => p.Get<int>("minExposureCompensation");
            public int MaxExposureCompensation => p.Get<int>("maxExposureCompensation");
            public float ExposureCompensationStep => p.Get<float>("exposureCompensationStep");
            public int ExposureCompensation => p.Get<int>("exposureCompensation");
            public int MaxNumFocusAreas => p.Get<int>("maxNumFocusAreas");
            public int MaxNumMeteringAreas => p.Get<int>("maxNumMeteringAreas");
            public float FocalLength => p.Get<float>("focalLength");
        }
    }
}
