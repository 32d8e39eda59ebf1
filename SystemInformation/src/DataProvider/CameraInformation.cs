/*
 * Collects camera specifications for every camera the device reports, in two stages.
 * LoadInitialData lists the camera ids through the Camera2 CameraManager and queues a minimal
 * record for each camera, holding the id and the lens facing. Update then fills each queued record
 * with Camera2 characteristics that need no permission. When the caller says camera permission is
 * granted, it also opens the camera through the deprecated Camera1 API and reads its current
 * settings. Two flags on each record let each stage run at most once, so Update can be called
 * again later, for example after permission is granted, and readers get deep copies made under the
 * same lock Update holds.
 */
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Hardware;
using Android.Hardware.Camera2;
using Android.Runtime;
using AndroidUtilities.Extensions;
using NorvoNex.Extensions;
using NorvoNex.Types;
using SystemInformation.Utilities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;

namespace SystemInformation.DataProvider
{
    public class CameraInformation
    {
        /// <summary>
        /// Set once in the constructor and stays null if the service lookup fails; Fill then finds
        /// no cameras, because the resulting exception is swallowed there.
        /// </summary>
        private CameraManager CameraManager { get; set; }
        /// <summary>
        /// The live store shared by Fill, UpdateInternal and GetAllCamerasInformation; Update
        /// changes its records in place, so outside code only ever receives copies of it.
        /// </summary>
        private AllCamerasInformation AllCameraInfo { get; } = new AllCamerasInformation();

        /// <summary>
        /// The context argument is not used here; the camera service is looked up through
        /// Application.Context instead, and any failure leaves CameraManager null.
        /// </summary>
        public CameraInformation(Context context)
        {
            try
            {
                CameraManager = Application.Context.GetSystemService(Context.CameraService).JavaCast<CameraManager>();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Must run before Update, since Update only fills records that Fill has queued; with an
        /// empty queue Update does nothing. With blockThread true, Fill runs on the calling thread
        /// and OnComplete is invoked before this method returns; otherwise Fill runs on the thread
        /// pool and OnComplete follows once it finishes. Being async void, it cannot be awaited, so
        /// OnComplete is the only completion signal. A second call queues every camera again, since
        /// Fill does not check for existing ids.
        /// </summary>
        public async void LoadInitialData(bool blockThread, Action OnComplete)
        {
            if (blockThread)
            {
                Fill();
            }
            else
            {
                await Task.Run(() =>
                {
                    Fill();
                });
            }

            // When OnComplete is null, nothing is invoked.
            OnComplete?.Invoke();
        }

        /// <summary>
        /// Adds one minimal record per id. It does not take the lock used by UpdateInternal and
        /// GetAllCamerasInformation. If GetCameraIdList throws, including when CameraManager is
        /// null, the catch leaves the queue as it was.
        /// </summary>
        private void Fill()
        {
            try
            {
                // The order of the id list becomes the queue order, which every copy keeps.
                foreach (string cameraId in CameraManager.GetCameraIdList())
                {
                    // GetIndividualCameraInfoMinimum catches its own failures, so each id yields a
                    // record even when its characteristics cannot be read.
                    IndividualCameraInformation individualCameraInformation = GetIndividualCameraInfoMinimum(cameraId);
                    AllCameraInfo.IndividualCameraInformations.Enqueue(individualCameraInformation);
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Same threading and callback rules as LoadInitialData. hasCameraPermission only decides
        /// whether the Camera1 stage is attempted; its value is taken as given and not checked
        /// here.
        /// </summary>
        public async void Update(Context context, bool blockThread, bool hasCameraPermission, Action OnComplete)
        {
            if (blockThread)
            {
                UpdateInternal(context, hasCameraPermission);
            }
            else
            {
                await Task.Run(() =>
                {
                    UpdateInternal(context, hasCameraPermission);
                });
            }

            OnComplete?.Invoke();
        }

        private void UpdateInternal(Context context, bool hasCameraPermission)
        {
            // Holding the lock for the whole pass makes GetAllCamerasInformation wait until every
            // record has been processed, so a snapshot does not show a record halfway through an
            // update.
            lock (this)
            {
                foreach (IndividualCameraInformation individualCameraInformation in AllCameraInfo.IndividualCameraInformations)
                {
                    // Stages already done for a record are skipped by its flags inside
                    // FillIndividualCameraInfo, so repeated Updates only do what remains.
                    FillIndividualCameraInfo(individualCameraInformation, hasCameraPermission);
                }
            }
        }

        /// <summary>
        /// The copy is built under the lock, and each record and each of its queues is copied. The
        /// caller can therefore enumerate the result while later updates change the live records.
        /// </summary>
        public AllCamerasInformation GetAllCamerasInformation()
        {
            AllCamerasInformation allCamerasInformation = null;

            lock (this)
            {
                allCamerasInformation = new AllCamerasInformation(AllCameraInfo);
            }

            return allCamerasInformation;
        }

        /// <summary>
        /// Builds the record that Fill queues. Lens facing is read right away, so it is known
        /// before Update has run.
        /// </summary>
        private IndividualCameraInformation GetIndividualCameraInfoMinimum(string cameraId)
        {
            // The record's constructor gives it a fresh Guid.
            IndividualCameraInformation individualCameraInformation = new IndividualCameraInformation
            {
                AndroidId = cameraId
            };

            CameraCharacteristics cameraCharacteristics = null;
            try
            {
                cameraCharacteristics = CameraManager.GetCameraCharacteristics(cameraId);
            }
            catch (Exception)
            {
            }

            try
            {
                // Null when the characteristics could not be read or the key is absent; ToEnum
                // turns the raw integer into the LensFacing enum.
                individualCameraInformation.LensFacing = (cameraCharacteristics?.Get(CameraCharacteristics.LensFacing) as Java.Lang.Integer)?.IntValue().ToEnum<LensFacing>();
            }
            catch (Exception)
            {
            }

            return individualCameraInformation;
        }

        /// <summary>
        /// Runs up to two stages on one record. The first reads static Camera2 characteristics,
        /// which need no camera permission. The second opens the camera through Camera1 to read its
        /// current parameters and runs only when hasCameraPermission is true. Each stage sets its
        /// flag at its end whether or not its reads succeeded, so a later Update does not repeat a
        /// stage whose reads failed.
        /// </summary>
        private void FillIndividualCameraInfo(IndividualCameraInformation individualCameraInformation, bool hasCameraPermission)
        {
            if (!individualCameraInformation.FilledNoPermissionRequired)
            {
#pragma warning disable CA1416 // Nicht unter Android ...
                CameraCharacteristics cameraCharacteristics = null;
                try
                {
#pragma warning disable CA1416 // Nicht unter Android ...
                    // The characteristics are fetched again rather than kept from
                    // GetIndividualCameraInfoMinimum. If this fails, the reads below that use ?.
                    // yield null and the stage still completes.
                    cameraCharacteristics = CameraManager.GetCameraCharacteristics(individualCameraInformation.AndroidId);
#pragma warning restore CA1416 // Nicht unter Android ...
                }
                catch (Exception)
                {
                }

                try
                {
                    // HardwareLevel is read only in this stage, so it stays null until Update has
                    // run once.
                    individualCameraInformation.HardwareLevel = (cameraCharacteristics?.Get(CameraCharacteristics.InfoSupportedHardwareLevel) as Java.Lang.Integer)?.IntValue().ToEnum<InfoSupportedHardwareLevel>();
                }
                catch (Exception)
                {
                }

                try
                {
                    // Lens facing is only overwritten when a value was read, so the value found by
                    // GetIndividualCameraInfoMinimum survives a failed read here.
                    var lensFacing = (cameraCharacteristics?.Get(CameraCharacteristics.LensFacing) as Java.Lang.Integer)?.IntValue().ToEnum<LensFacing>();
                    if (lensFacing.HasValue)
                    {
                        individualCameraInformation.LensFacing = lensFacing;
                    }
                }
                catch (Exception)
                {
                }

                try
                {
                    Android.Util.Size size = cameraCharacteristics?.Get(CameraCharacteristics.SensorInfoPixelArraySize) as Android.Util.Size;
                    // The pixel array size becomes PictureSize, and through it
                    // ResolutionMegaPixel; a missing or zero-sized array leaves it null.
                    individualCameraInformation.PictureSize = (size?.Width > 0 && size?.Height > 0) ? size.ToDotNet() : null;
                }
                catch (Exception)
                {
                }

                try
                {
                    Android.Util.SizeF size = cameraCharacteristics?.Get(CameraCharacteristics.SensorInfoPhysicalSize) as Android.Util.SizeF;
                    // SensorInfoPhysicalSize is reported in millimeters, the unit
                    // PixelSizeMicrometer relies on.
                    individualCameraInformation.SensorSize = (size != null && size.Width > 0 && size.Height > 0) ? size.ToDotNet() : null;
                }
                catch (Exception)
                {
                }

                try
                {
                    // The range holds boxed Java integers, so both ends are unboxed separately; if
                    // either end cannot be read, the range stays null.
                    var range = cameraCharacteristics?.Get(CameraCharacteristics.SensorInfoSensitivityRange) as Android.Util.Range;

                    int? min = (range?.Lower as Java.Lang.Integer)?.IntValue();
                    int? max = (range?.Upper as Java.Lang.Integer)?.IntValue();

                    individualCameraInformation.SensorSensitivityRange = (min != null && max != null) ? new Range<int>(min.Value, max.Value) : null;
                }
                catch (Exception)
                {
                }

                try
                {
                    var capabilities = cameraCharacteristics?.Get(CameraCharacteristics.RequestAvailableCapabilities)?.ToArray<RequestAvailableCapabilities>();

                    // Values are appended to the record's existing queue rather than replacing it;
                    // because the flag stops this stage after one pass, each value is added once
                    // per record.
                    individualCameraInformation.Capabilities.AddRangeSafe(capabilities);
                    // RawCapable is derived from the queue's contents after the append.
                    individualCameraInformation.RawCapable = individualCameraInformation.Capabilities.Contains(RequestAvailableCapabilities.Raw);
                }
                catch (Exception)
                {
                }

                try
                {
                    var supportedLensApertures = cameraCharacteristics?.Get(CameraCharacteristics.LensInfoAvailableApertures)?.ToArray<float>();
                    individualCameraInformation.SupportedLensApertures.AddRangeSafe(supportedLensApertures);
                }
                catch (Exception)
                {
                }

                try
                {
                    var lensOpticalStabilizationModes = cameraCharacteristics?.Get(CameraCharacteristics.LensInfoAvailableOpticalStabilization)?.ToArray<LensOpticalStabilizationMode>();
                    // Null when the mode list could not be read; false when it was read but does
                    // not contain the On mode.
                    individualCameraInformation.HasOpticalImageStabilization = lensOpticalStabilizationModes?.Contains(LensOpticalStabilizationMode.On);
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.MaxFaceCount = (cameraCharacteristics?.Get(CameraCharacteristics.StatisticsInfoMaxFaceCount) as Java.Lang.Integer)?.IntValue();
                }
                catch (Exception)
                {
                }

                try
                {
                    var statisticsModes = cameraCharacteristics?.Get(CameraCharacteristics.StatisticsInfoAvailableFaceDetectModes)?.ToArray<StatisticsFaceDetectMode>();
                    individualCameraInformation.SupportedFaceDetectionModes.AddRangeSafe(statisticsModes);
                }
                catch (Exception)
                {
                }

                try
                {
                    var supportedLensFocalLengths = cameraCharacteristics?.Get(CameraCharacteristics.LensInfoAvailableFocalLengths)?.ToArray<float>();
                    individualCameraInformation.SupportedLensFocalLengths.AddRangeSafe(supportedLensFocalLengths);
                }
                catch (Exception)
                {
                }

                try
                {
                    var supportedAutoFocusModes = cameraCharacteristics?.Get(CameraCharacteristics.ControlAfAvailableModes)?.ToArray<ControlAFMode>();
                    individualCameraInformation.SupportedAutoFocusModes.AddRangeSafe(supportedAutoFocusModes);
                }
                catch (Exception)
                {
                }

                try
                {
                    var supportedAutoExposureModes = cameraCharacteristics?.Get(CameraCharacteristics.ControlAeAvailableModes)?.ToArray<ControlAEMode>();
                    individualCameraInformation.SupportedAutoExposureModes.AddRangeSafe(supportedAutoExposureModes);
                }
                catch (Exception)
                {
                }

                try
                {
                    var supportedColorEffectModes = cameraCharacteristics?.Get(CameraCharacteristics.ControlAvailableEffects)?.ToArray<ControlEffectMode>();
                    individualCameraInformation.SupportedColorEffectModes.AddRangeSafe(supportedColorEffectModes);
                }
                catch (Exception)
                {
                }

                try
                {
                    var supportedAutoExposureAntibandingModes = cameraCharacteristics?.Get(CameraCharacteristics.ControlAeAvailableAntibandingModes)?.ToArray<ControlAEAntibanding>();
                    individualCameraInformation.SupportedAutoExposureAntibandingModes.AddRangeSafe(supportedAutoExposureAntibandingModes);
                }
                catch (Exception)
                {
                }

                try
                {
                    var supportedNoiseReductionModes = cameraCharacteristics?.Get(CameraCharacteristics.NoiseReductionAvailableNoiseReductionModes)?.ToArray<NoiseReductionMode>();
                    individualCameraInformation.SupportedNoiseReductionModes.AddRangeSafe(supportedNoiseReductionModes);
                }
                catch (Exception)
                {
                }

                try
                {
                    var supportedEdgeModes = cameraCharacteristics?.Get(CameraCharacteristics.EdgeAvailableEdgeModes)?.ToArray<EdgeMode>();
                    individualCameraInformation.SupportedEdgeModes.AddRangeSafe(supportedEdgeModes);
                }
                catch (Exception)
                {
                }

                try
                {
                    var supportedWhiteBalanceModes = cameraCharacteristics?.Get(CameraCharacteristics.ControlAwbAvailableModes)?.ToArray<ControlAwbMode>();
                    individualCameraInformation.SupportedWhiteBalanceModes.AddRangeSafe(supportedWhiteBalanceModes);
                }
                catch (Exception)
                {
                }

                try
                {
                    var supportedSceneModes = cameraCharacteristics?.Get(CameraCharacteristics.ControlAvailableSceneModes)?.ToArray<ControlSceneMode>();
                    individualCameraInformation.SupportedSceneModes.AddRangeSafe(supportedSceneModes);
                }
                catch (Exception)
                {
                }
#pragma warning restore CA1416 // Nicht unter Android ...

                try
                {
                    var sizes = cameraCharacteristics?.Get(CameraCharacteristics.JpegAvailableThumbnailSizes).ToArray<Android.Util.Size>();
                    IEnumerable<Size> dotNetSizes = sizes?.Select(o => o.ToDotNet());
                    individualCameraInformation.SupportedJpegThumbnailSizes.AddRangeSafe(dotNetSizes);
                }
                catch (Exception)
                {
                }

                // Set after all reads, whatever their outcome, marking the permission-free stage
                // as done for this record.
                individualCameraInformation.FilledNoPermissionRequired = true;
            }

            // Needs both the caller's permission flag and an unfilled record, so calling Update
            // first without permission and later with it fills the remaining properties on the
            // later call.
            if (hasCameraPermission && !individualCameraInformation.FilledPermissionRequired)
            {
#pragma warning disable CS0618 // Typ oder Element ist veraltet
                global::Android.Hardware.Camera camera = null;
                global::Android.Hardware.Camera.Parameters parameters = null;
                try
                {
                    // Camera1 identifies cameras by integer index, so the Camera2 id string is
                    // parsed. A non-numeric id or a failed open leaves camera and parameters null,
                    // and the reads below then yield null or add nothing.
                    camera = Android.Hardware.Camera.Open(int.Parse(individualCameraInformation.AndroidId));
                    parameters = camera?.GetParameters();
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.PictureFormat = parameters?.PictureFormat;
                }
                catch (Exception)
                {
                }

                try
                {
                    // Each Java integer format goes through ToEnum; values with no matching
                    // ImageFormatType come back without a value and are dropped by the Where
                    // filter.
                    var supportedPictureFormats = parameters?.SupportedPictureFormats?.Select(o => o.IntValue().ToEnum<ImageFormatType>()).Where(o => o.HasValue).Select(o => o.Value);
                    individualCameraInformation.SupportedPictureFormats.AddRangeSafe(supportedPictureFormats);
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.JpegQuality = parameters?.JpegQuality;
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.JpegThumbnailQuality = parameters?.JpegThumbnailQuality;
                }
                catch (Exception)
                {
                }

                try
                {
                    global::Android.Hardware.Camera.Size size = parameters?.JpegThumbnailSize;
                    // The Camera1 size is copied into a System.Drawing.Size by width and height; a
                    // null size leaves the property null.
                    individualCameraInformation.JpegThumbnailSize = (size != null) ? new global::System.Drawing.Size(size.Width, size.Height) : null;
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.PreviewFormat = parameters?.PreviewFormat;
                }
                catch (Exception)
                {
                }

                try
                {
                    global::Android.Hardware.Camera.Size size = parameters?.PreviewSize;
                    individualCameraInformation.PreviewSize = (size != null) ? new global::System.Drawing.Size(size.Width, size.Height) : null;
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.PreviewFrameRate = parameters?.PreviewFrameRate;
                }
                catch (Exception)
                {
                }

                try
                {
                    global::Android.Hardware.Camera.Size size = parameters?.PreferredPreviewSizeForVideo;
                    individualCameraInformation.PreviewPreferredVideoSize = (size != null) ? new global::System.Drawing.Size(size.Width, size.Height) : null;
                }
                catch (Exception)
                {
                }

                try
                {
                    // Same conversion and filtering as for the supported picture formats.
                    var supportedPreviewFormats = parameters?.SupportedPreviewFormats?.Select(o => o.IntValue().ToEnum<ImageFormatType>()).Where(o => o.HasValue).Select(o => o.Value);
                    individualCameraInformation.SupportedPreviewFormats.AddRangeSafe(supportedPreviewFormats);
                }
                catch (Exception)
                {
                }

                try
                {
                    var supportedPreviewFrameRates = parameters?.SupportedPreviewFrameRates?.Select(o => o.IntValue());
                    individualCameraInformation.SupportedPreviewFrameRates.AddRangeSafe(supportedPreviewFrameRates);
                }
                catch (Exception)
                {
                }

                try
                {
                    var supportedPreviewSizes = parameters?.SupportedPreviewSizes?.Select(o => new System.Drawing.Size(o.Width, o.Height));
                    individualCameraInformation.SupportedPreviewSizes.AddRangeSafe(supportedPreviewSizes);
                }
                catch (Exception)
                {
                }

                try
                {
                    var supportedVideoSizes = parameters?.SupportedVideoSizes?.Select(o => new System.Drawing.Size(o.Width, o.Height));
                    individualCameraInformation.SupportedVideoSizes.AddRangeSafe(supportedVideoSizes);
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.IsVideoSnapshotSupported = parameters?.IsVideoSnapshotSupported;
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.IsVideoStabilizationSupported = parameters?.IsVideoStabilizationSupported;
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.IsVideoStabilizationEnabled = parameters?.VideoStabilization;
                }
                catch (Exception)
                {
                }

                try
                {
                    // Camera1 reports this setting as a string; the CameraUtilities converter maps
                    // it to the Camera2 enum type that the first stage uses for the matching
                    // supported list.
                    individualCameraInformation.AutoExposureAntibandingMode = CameraUtilities.ConvertCamera1ToCamera2Antibanding(parameters?.Antibanding);
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.AutoFocusMode = CameraUtilities.ConvertCamera1ToCamera2FocusMode(parameters?.FocusMode);
                }
                catch (Exception)
                {
                }

                try
                {
                    // The Camera1 flash mode string is what feeds AutoExposureMode here.
                    individualCameraInformation.AutoExposureMode = CameraUtilities.ConvertCamera1ToCamera2FlashMode(parameters?.FlashMode);
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.ColorEffectMode = CameraUtilities.ConvertCamera1ToCamera2ColorEffect(parameters?.ColorEffect);
                }
                catch (Exception)
                {
                }

                try
                {
                    var supportedPictureSizes = parameters?.SupportedPictureSizes?.Select(o => new System.Drawing.Size(o.Width, o.Height));
                    individualCameraInformation.SupportedPictureSizes.AddRangeSafe(supportedPictureSizes);
                }
                catch (Exception)
                {
                }

                // If parameters is null, the read throws and the range stays null (unread).
                int[] previewFpsRange;
                try
                {
                    previewFpsRange = new int[2];
                    // GetPreviewFpsRange writes into the array passed in: the minimum at index 0
                    // and the maximum at index 1.
                    parameters.GetPreviewFpsRange(previewFpsRange);

                    // Camera1 reports frame rates scaled by 1000, so {15000, 30000} becomes the
                    // range 15 to 30 frames per second.
                    individualCameraInformation.PreviewFpsRange = new Range<float>(previewFpsRange[0] / 1000f, previewFpsRange[1] / 1000f);
                }
                catch (Exception)
                {
                }

                try
                {
                    // Each supported range is a two-element int array in the same scaled units and
                    // is divided by 1000 the same way.
                    var supportedPreviewFpsRanges = parameters?.SupportedPreviewFpsRange?.Select(o => new Range<float>(o[0] / 1000f, o[1] / 1000f));
                    individualCameraInformation.SupportedPreviewFpsRanges.AddRangeSafe(supportedPreviewFpsRanges);
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.WhiteBalanceMode = CameraUtilities.ConvertCamera1ToCamera2WhiteBalance(parameters?.WhiteBalance);
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.ViewAngleHorizontal = parameters?.HorizontalViewAngle;
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.ViewAngleVertical = parameters?.VerticalViewAngle;
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.SceneMode = CameraUtilities.ConvertCamera1ToCamera2SceneMode(parameters?.SceneMode);
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.IsZoomSupported = parameters?.IsZoomSupported;
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.IsSmoothZoomSupported = parameters?.IsSmoothZoomSupported;
                }
                catch (Exception)
                {
                }

                try
                {
                    // ZoomIndex is a position in ZoomRatios, not a ratio; the Zoom property does
                    // the lookup.
                    individualCameraInformation.ZoomIndex = parameters?.Zoom;
                }
                catch (Exception)
                {
                }

                try
                {
                    // Camera1 gives zoom ratios in hundredths, so 100 becomes 1.0 and 320 becomes
                    // 3.2.
                    var zoomRatios = parameters?.ZoomRatios.Select(o => o.IntValue() / 100f);
                    individualCameraInformation.ZoomRatios.AddRangeSafe(zoomRatios);
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.IsAutoExposureLockSupported = parameters?.IsAutoExposureLockSupported;
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.IsAutoExposureLocked = parameters?.AutoExposureLock;
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.IsAutoWhiteBalanceLockSupported = parameters?.IsAutoWhiteBalanceLockSupported;
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.IsAutoWhiteBalanceLocked = parameters?.AutoWhiteBalanceLock;
                }
                catch (Exception)
                {
                }

                try
                {
                    // Camera1 reports both bounds as 0 when exposure compensation is not
                    // supported, so any nonzero bound counts as support; a null parameters object
                    // gives false.
                    individualCameraInformation.IsExposureCompensationSupported = parameters != null && (parameters.MinExposureCompensation != 0 || parameters.MaxExposureCompensation != 0);
                }
                catch (Exception)
                {
                }

                try
                {
                    // The explicit == true is needed because the flag is nullable; the step is
                    // kept only when support was detected, and otherwise the range and current
                    // value stay unset.
                    individualCameraInformation.ExposureCompensationStepping = individualCameraInformation.IsExposureCompensationSupported == true ? parameters?.ExposureCompensationStep : null;
                    if (individualCameraInformation.ExposureCompensationStepping != null)
                    {
                        // Bounds and current value are integer step counts, multiplied by the step
                        // to get EV. For example, min -12, max 12 and step 1/6 give the range -2
                        // to 2, and a current value of 3 gives 0.5.
                        individualCameraInformation.ExposureCompensationRangeSupported = new Range<float>(parameters.MinExposureCompensation * individualCameraInformation.ExposureCompensationStepping.Value, parameters.MaxExposureCompensation * individualCameraInformation.ExposureCompensationStepping.Value);
                        individualCameraInformation.ExposureCompensationValue = parameters.ExposureCompensation * individualCameraInformation.ExposureCompensationStepping.Value;
                    }
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.FocusAreasMaximumSupported = parameters?.MaxNumFocusAreas;
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.MeteringAreasMaximumSupported = parameters?.MaxNumMeteringAreas;
                }
                catch (Exception)
                {
                }

                try
                {
                    individualCameraInformation.LensFocalLength = parameters?.FocalLength;
                }
                catch (Exception)
                {
                }

                try
                {
                    // Releases the camera opened above so it can be opened again; skipped when the
                    // open failed.
                    camera?.Release();
                }
                catch (Exception)
                {
                }
#pragma warning restore CS0618 // Typ oder Element ist veraltet

                // As in the first stage, this is set even if opening the camera failed.
                individualCameraInformation.FilledPermissionRequired = true;
            }
        }

        /// <summary>
        /// One camera's data. Nullable scalars stay null until the stage that reads them has run
        /// and the read has succeeded; list data lives in ConcurrentQueue collections that the
        /// filling code appends to.
        /// </summary>
        public class IndividualCameraInformation
        {
            /// <summary>
            /// Created by the default constructor and carried over by the copy constructor, so
            /// every snapshot of the same camera keeps the same id.
            /// </summary>
            public Guid IxronixId { get; private set; }
            /// <summary>
            /// The Camera2 id string, which the Camera1 stage also parses as an integer camera
            /// index.
            /// </summary>
            public string AndroidId { get; set; }

            /// <summary>
            /// Set once the permission-free Camera2 stage has run for this record.
            /// </summary>
            public bool FilledNoPermissionRequired { get; set; }
            /// <summary>
            /// Set once the Camera1 stage has run, which only happens when Update is told
            /// permission is granted.
            /// </summary>
            public bool FilledPermissionRequired { get; set; }

            public InfoSupportedHardwareLevel? HardwareLevel { get; set; }
            public LensFacing? LensFacing { get; set; }
            public bool? RawCapable { get; set; }
            public ConcurrentQueue<RequestAvailableCapabilities> Capabilities { get; } = new ConcurrentQueue<RequestAvailableCapabilities>();
            public SizeF? SensorSize { get; set; }
            public Range<int>? SensorSensitivityRange { get; set; }

            public ConcurrentQueue<float> SupportedLensApertures { get; } = new ConcurrentQueue<float>();
            public bool? HasOpticalImageStabilization { get; set; }

            public int? MaxFaceCount { get; set; }
            public ConcurrentQueue<StatisticsFaceDetectMode> SupportedFaceDetectionModes { get; } = new ConcurrentQueue<StatisticsFaceDetectMode>();

            public float? LensFocalLength { get; set; }
            public ConcurrentQueue<float> SupportedLensFocalLengths { get; } = new ConcurrentQueue<float>();

            public ControlAFMode? AutoFocusMode { get; set; }
            public ConcurrentQueue<ControlAFMode> SupportedAutoFocusModes { get; } = new ConcurrentQueue<ControlAFMode>();

            public ControlAEMode? AutoExposureMode { get; set; }
            public ConcurrentQueue<ControlAEMode> SupportedAutoExposureModes { get; } = new ConcurrentQueue<ControlAEMode>();

            public ControlAEAntibanding? AutoExposureAntibandingMode { get; set; }
            public ConcurrentQueue<ControlAEAntibanding> SupportedAutoExposureAntibandingModes { get; } = new ConcurrentQueue<ControlAEAntibanding>();

            public ControlEffectMode? ColorEffectMode { get; set; }
            public ConcurrentQueue<ControlEffectMode> SupportedColorEffectModes { get; } = new ConcurrentQueue<ControlEffectMode>();

            public ConcurrentQueue<NoiseReductionMode> SupportedNoiseReductionModes { get; } = new ConcurrentQueue<NoiseReductionMode>();

            public ConcurrentQueue<EdgeMode> SupportedEdgeModes { get; } = new ConcurrentQueue<EdgeMode>();

            public ImageFormatType? PictureFormat { get; set; }
            public ConcurrentQueue<ImageFormatType> SupportedPictureFormats { get; } = new ConcurrentQueue<ImageFormatType>();

            public int? JpegQuality { get; set; }

            public int? JpegThumbnailQuality { get; set; }
            public System.Drawing.Size? JpegThumbnailSize { get; set; }
            public ConcurrentQueue<System.Drawing.Size> SupportedJpegThumbnailSizes { get; } = new ConcurrentQueue<System.Drawing.Size>();

            public ImageFormatType? PreviewFormat { get; set; }
            public int? PreviewFrameRate { get; set; }
            public System.Drawing.Size? PreviewSize { get; set; }
            public System.Drawing.Size? PictureSize { get; set; }
            public System.Drawing.Size? PreviewPreferredVideoSize { get; set; }
            public ConcurrentQueue<ImageFormatType> SupportedPreviewFormats { get; } = new ConcurrentQueue<ImageFormatType>();
            public ConcurrentQueue<int> SupportedPreviewFrameRates { get; } = new ConcurrentQueue<int>();
            public ConcurrentQueue<System.Drawing.Size> SupportedPreviewSizes { get; } = new ConcurrentQueue<System.Drawing.Size>();
            public ConcurrentQueue<System.Drawing.Size> SupportedPictureSizes { get; } = new ConcurrentQueue<System.Drawing.Size>();
            public ConcurrentQueue<System.Drawing.Size> SupportedVideoSizes { get; } = new ConcurrentQueue<System.Drawing.Size>();
            public bool? IsVideoSnapshotSupported { get; set; }
            public bool? IsVideoStabilizationSupported { get; set; }
            public bool? IsVideoStabilizationEnabled { get; set; }

            public Range<float>? PreviewFpsRange { get; set; }
            public ConcurrentQueue<Range<float>> SupportedPreviewFpsRanges { get; } = new ConcurrentQueue<Range<float>>();

            public ControlAwbMode? WhiteBalanceMode { get; set; }
            public ConcurrentQueue<ControlAwbMode> SupportedWhiteBalanceModes { get; } = new ConcurrentQueue<ControlAwbMode>();

            public float? ViewAngleHorizontal { get; set; }
            public float? ViewAngleVertical { get; set; }

            public ControlSceneMode? SceneMode { get; set; }
            public ConcurrentQueue<ControlSceneMode> SupportedSceneModes { get; } = new ConcurrentQueue<ControlSceneMode>();

            /// <summary>
            /// The raw Camera1 zoom index; callers see it only through Zoom.
            /// </summary>
            internal int? ZoomIndex { get; set; }
            public bool? IsZoomSupported { get; set; }
            public bool? IsSmoothZoomSupported { get; set; }
            /// <summary>
            /// Looks up the zoom ratio at ZoomIndex. With ratios [1.0, 1.5, 2.0], index 2 gives
            /// 2.0, while index 3 or a null index fails the range check and gives null.
            /// </summary>
            public float? Zoom
            {
                get
                {
                    if (ZoomIndex >= 0 && ZoomIndex < ZoomRatios.Count)
                    {
                        // ElementAt walks the queue in insertion order, which follows the order of
                        // the Camera1 ratio list.
                        return ZoomRatios.ElementAt(ZoomIndex.Value);
                    }

                    return null;
                }
            }
            public ConcurrentQueue<float> ZoomRatios { get; } = new ConcurrentQueue<float>();


            public bool? IsAutoExposureLockSupported { get; set; }
            public bool? IsAutoExposureLocked { get; set; }
            public bool? IsAutoWhiteBalanceLockSupported { get; set; }
            public bool? IsAutoWhiteBalanceLocked { get; set; }
            public bool? IsExposureCompensationSupported { get; set; }

            public float? ExposureCompensationStepping { get; set; }
            public float? ExposureCompensationValue { get; set; }
            public Range<float>? ExposureCompensationRangeSupported { get; set; }
            public int? FocusAreasMaximumSupported { get; set; }
            public int? MeteringAreasMaximumSupported { get; set; }


            /// <summary>
            /// Pixel count in millions: a 4000 x 3000 PictureSize gives 12,000,000 / 1,000,000 =
            /// 12.0. Null when either side is missing or zero.
            /// </summary>
            public float? ResolutionMegaPixel
            {
                get
                {
                    if (PictureSize?.Width > 0 && PictureSize?.Height > 0)
                    {
                        return (PictureSize?.Width * PictureSize?.Height) / 1000000f;
                    }

                    return null;
                }
            }

            /// <summary>
            /// Sensor millimeters per pixel, averaged over both axes and multiplied by 1000 to give
            /// micrometers. For example, 6.4 mm over 4000 pixels and 4.8 mm over 3000 pixels both
            /// give 0.0016 mm, which becomes 1.6. Null unless both axes can be computed.
            /// </summary>
            public float? PixelSizeMicrometer
            {
                get
                {
                    float? pixelSizeHorizontal = (PictureSize?.Width > 0 && SensorSize?.Width > 0) ? SensorSize?.Width / (float?)PictureSize?.Width : null;
                    float? pixelSizeVertical = (PictureSize?.Height > 0 && SensorSize?.Height > 0) ? SensorSize?.Height / (float?)PictureSize?.Height : null;

                    if (pixelSizeHorizontal > 0 && pixelSizeVertical > 0)
                    {
                        return ((pixelSizeHorizontal + pixelSizeVertical) / 2f) * 1000;
                    }

                    return null;
                }
            }

            public IndividualCameraInformation()
            {
                IxronixId = Guid.NewGuid();
            }

            /// <summary>
            /// Scalars are copied by assignment. Each queue is rebuilt from a ToList snapshot, so
            /// the copy does not share a queue with the source and can be read while the source
            /// keeps changing.
            /// </summary>
            public IndividualCameraInformation(IndividualCameraInformation cameraInformation)
            {
                IxronixId = cameraInformation.IxronixId;
                AndroidId = cameraInformation.AndroidId;

                FilledNoPermissionRequired = cameraInformation.FilledNoPermissionRequired;
                FilledPermissionRequired = cameraInformation.FilledPermissionRequired;

                HardwareLevel = cameraInformation.HardwareLevel;
                LensFacing = cameraInformation.LensFacing;
                RawCapable = cameraInformation.RawCapable;
                SensorSize = cameraInformation.SensorSize;
                SensorSensitivityRange = cameraInformation.SensorSensitivityRange;
                // A null queue in the source gives a null queue in the copy rather than an empty
                // one.
                Capabilities = (cameraInformation.Capabilities != null) ? new ConcurrentQueue<RequestAvailableCapabilities>(cameraInformation.Capabilities.ToList()) : null;
                SupportedLensApertures = (cameraInformation.SupportedLensApertures != null) ? new ConcurrentQueue<float>(cameraInformation.SupportedLensApertures.ToList()) : null;
                HasOpticalImageStabilization = cameraInformation.HasOpticalImageStabilization;
                MaxFaceCount = cameraInformation.MaxFaceCount;
                SupportedFaceDetectionModes = (cameraInformation.SupportedFaceDetectionModes != null) ? new ConcurrentQueue<StatisticsFaceDetectMode>(cameraInformation.SupportedFaceDetectionModes.ToList()) : null;
                LensFocalLength = cameraInformation.LensFocalLength;
                SupportedLensFocalLengths = (cameraInformation.SupportedLensFocalLengths != null) ? new ConcurrentQueue<float>(cameraInformation.SupportedLensFocalLengths.ToList()) : null;
                AutoFocusMode = cameraInformation.AutoFocusMode;
                SupportedAutoFocusModes = (cameraInformation.SupportedAutoFocusModes != null) ? new ConcurrentQueue<ControlAFMode>(cameraInformation.SupportedAutoFocusModes.ToList()) : null;
                AutoExposureMode = cameraInformation.AutoExposureMode;
                SupportedAutoExposureModes = (cameraInformation.SupportedAutoExposureModes != null) ? new ConcurrentQueue<ControlAEMode>(cameraInformation.SupportedAutoExposureModes.ToList()) : null;
                AutoExposureAntibandingMode = cameraInformation.AutoExposureAntibandingMode;
                SupportedAutoExposureAntibandingModes = (cameraInformation.SupportedAutoExposureAntibandingModes != null) ? new ConcurrentQueue<ControlAEAntibanding>(cameraInformation.SupportedAutoExposureAntibandingModes.ToList()) : null;
                ColorEffectMode = cameraInformation.ColorEffectMode;
                SupportedColorEffectModes = (cameraInformation.SupportedColorEffectModes != null) ? new ConcurrentQueue<ControlEffectMode>(cameraInformation.SupportedColorEffectModes.ToList()) : null;
                SupportedNoiseReductionModes = (cameraInformation.SupportedNoiseReductionModes != null) ? new ConcurrentQueue<NoiseReductionMode>(cameraInformation.SupportedNoiseReductionModes.ToList()) : null;
                SupportedEdgeModes = (cameraInformation.SupportedEdgeModes != null) ? new ConcurrentQueue<EdgeMode>(cameraInformation.SupportedEdgeModes.ToList()) : null;
                PictureFormat = cameraInformation.PictureFormat;
                SupportedPictureFormats = (cameraInformation.SupportedPictureFormats != null) ? new ConcurrentQueue<ImageFormatType>(cameraInformation.SupportedPictureFormats.ToList()) : null;
                JpegQuality = cameraInformation.JpegQuality;
                JpegThumbnailQuality = cameraInformation.JpegThumbnailQuality;
                JpegThumbnailSize = cameraInformation.JpegThumbnailSize;
                SupportedJpegThumbnailSizes = (cameraInformation.SupportedJpegThumbnailSizes != null) ? new ConcurrentQueue<System.Drawing.Size>(cameraInformation.SupportedJpegThumbnailSizes.ToList()) : null;
                PreviewFormat = cameraInformation.PreviewFormat;
                PreviewSize = cameraInformation.PreviewSize;
                PreviewFrameRate = cameraInformation.PreviewFrameRate;
                PreviewPreferredVideoSize = cameraInformation.PreviewPreferredVideoSize;
                SupportedPreviewFormats = (cameraInformation.SupportedPreviewFormats != null) ? new ConcurrentQueue<ImageFormatType>(cameraInformation.SupportedPreviewFormats.ToList()) : null;
                SupportedPreviewFrameRates = (cameraInformation.SupportedPreviewFrameRates != null) ? new ConcurrentQueue<int>(cameraInformation.SupportedPreviewFrameRates.ToList()) : null;
                SupportedPreviewSizes = (cameraInformation.SupportedPreviewSizes != null) ? new ConcurrentQueue<System.Drawing.Size>(cameraInformation.SupportedPreviewSizes.ToList()) : null;
                PictureSize = cameraInformation.PictureSize;
                SupportedPictureSizes = (cameraInformation.SupportedPictureSizes != null) ? new ConcurrentQueue<System.Drawing.Size>(cameraInformation.SupportedPictureSizes.ToList()) : null;
                SupportedVideoSizes = (cameraInformation.SupportedVideoSizes != null) ? new ConcurrentQueue<System.Drawing.Size>(cameraInformation.SupportedVideoSizes.ToList()) : null;
                IsVideoSnapshotSupported = cameraInformation.IsVideoSnapshotSupported;
                IsVideoStabilizationSupported = cameraInformation.IsVideoStabilizationSupported;
                IsVideoStabilizationEnabled = cameraInformation.IsVideoStabilizationEnabled;
                PreviewFpsRange = cameraInformation.PreviewFpsRange;
                SupportedPreviewFpsRanges = (cameraInformation.SupportedPreviewFpsRanges != null) ? new ConcurrentQueue<Range<float>>(cameraInformation.SupportedPreviewFpsRanges.ToList()) : null;
                WhiteBalanceMode = cameraInformation.WhiteBalanceMode;
                SupportedWhiteBalanceModes = (cameraInformation.SupportedWhiteBalanceModes != null) ? new ConcurrentQueue<ControlAwbMode>(cameraInformation.SupportedWhiteBalanceModes.ToList()) : null;
                ViewAngleHorizontal = cameraInformation.ViewAngleHorizontal;
                ViewAngleVertical = cameraInformation.ViewAngleVertical;
                SceneMode = cameraInformation.SceneMode;
                SupportedSceneModes = (cameraInformation.SupportedSceneModes != null) ? new ConcurrentQueue<ControlSceneMode>(cameraInformation.SupportedSceneModes.ToList()) : null;
                ZoomIndex = cameraInformation.ZoomIndex;
                IsZoomSupported = cameraInformation.IsZoomSupported;
                IsSmoothZoomSupported = cameraInformation.IsSmoothZoomSupported;
                ZoomRatios = (cameraInformation.ZoomRatios != null) ? new ConcurrentQueue<float>(cameraInformation.ZoomRatios.ToList()) : null;
                IsAutoExposureLockSupported = cameraInformation.IsAutoExposureLockSupported;
                IsAutoExposureLocked = cameraInformation.IsAutoExposureLocked;
                IsAutoWhiteBalanceLockSupported = cameraInformation.IsAutoWhiteBalanceLockSupported;
                IsAutoWhiteBalanceLocked = cameraInformation.IsAutoWhiteBalanceLocked;
                IsExposureCompensationSupported = cameraInformation.IsExposureCompensationSupported;
                ExposureCompensationStepping = cameraInformation.ExposureCompensationStepping;
                ExposureCompensationValue = cameraInformation.ExposureCompensationValue;
                ExposureCompensationRangeSupported = cameraInformation.ExposureCompensationRangeSupported;
                FocusAreasMaximumSupported = cameraInformation.FocusAreasMaximumSupported;
                MeteringAreasMaximumSupported = cameraInformation.MeteringAreasMaximumSupported;
            }
        }

        /// <summary>
        /// Holds all camera records. The live instance is filled by Fill and Update, and
        /// GetAllCamerasInformation hands out copies made by the copy constructor below.
        /// </summary>
        public class AllCamerasInformation
        {
            public ConcurrentQueue<IndividualCameraInformation> IndividualCameraInformations { get; } = new ConcurrentQueue<IndividualCameraInformation>();

            public AllCamerasInformation()
            {

            }

            /// <summary>
            /// Deep copy in which every record goes through the IndividualCameraInformation copy
            /// constructor; a null source or an empty queue gives an empty result.
            /// </summary>
            public AllCamerasInformation(AllCamerasInformation allCameraInformation)
            {
                IndividualCameraInformations = new ConcurrentQueue<IndividualCameraInformation>();

                if (allCameraInformation?.IndividualCameraInformations != null)
                {
                    IndividualCameraInformations = new ConcurrentQueue<IndividualCameraInformation>();
                    if (allCameraInformation?.IndividualCameraInformations?.Count > 0)
                    {
                        // Records are copied in queue order, so the copy lists cameras in the same
                        // order as the live store.
                        foreach (IndividualCameraInformation individualCameraInformation in allCameraInformation?.IndividualCameraInformations?.ToList())
                        {
                            IndividualCameraInformations.Enqueue(new IndividualCameraInformation(individualCameraInformation));
                        }
                    }
                }
            }
        }
    }
}
