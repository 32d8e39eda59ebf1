/*
 * Turns nullable Android Camera2 enum values into short display labels, covering lens facing,
 * image format, 3A modes, hardware level, capabilities and processing modes. Every method is
 * static and stands alone, with no fields, no shared state and no required call order. Members
 * whose names run several words together get hand-written, spaced labels, while single-word
 * members reuse the enum's own ToString name. A null argument or an unlisted value yields an empty
 * string in every method except ImageFormatTypeToString, which answers "Unknown".
 */
using System;

using Android.Graphics;
using Android.Hardware.Camera2;

namespace IxbeBex.Utilities
{
    public class CameraUtilities
    {
        /// <summary>
        /// A null argument matches none of the constant arms and falls to the discard, so it
        /// returns an empty string, as does any value other than the three listed; for example
        /// LensFacing.External gives "External".
        /// </summary>
        public static string LensFacingToString(LensFacing? lensFacing)
        {
            return lensFacing switch
            {
                LensFacing.Back => "Back",
                LensFacing.Front => "Front",
                LensFacing.External => "External",
                _ => ""
            };
        }

        /// <summary>
        /// Null matches no constant arm, so it and any unlisted format reach the discard and return
        /// "Unknown" rather than the empty string the other helpers use; the result therefore does
        /// not tell null apart from an unlisted format.
        /// </summary>
        public static string ImageFormatTypeToString(ImageFormatType? imageFormatType)
        {
            // The Jpeg and Private arms print the enum name through ToString, so Jpeg becomes
            // "Jpeg"; every other listed format has a fixed label that adds the channel layout,
            // for example Nv21 gives "NV21 (Image YCrCb)".
            return imageFormatType switch
            {
                ImageFormatType.Nv16 => "NV16 (Video YCbCr)",
                ImageFormatType.Nv21 => "NV21 (Image YCrCb)",
                ImageFormatType.Yuy2 => "YUY2 (Image YCbCr)",
                ImageFormatType.RawSensor => "RAW sensor",
                ImageFormatType.Yuv420888 => "YUV 420 888 (Multi-plane YCbCr)",
                ImageFormatType.RawPrivate => "RAW private",
                ImageFormatType.Raw10 => "RAW 10bit",
                ImageFormatType.Raw12 => "RAW 12bit",
                ImageFormatType.Yuv422888 => "YUV 422 888 (Multi-plane YCbCr)",
                ImageFormatType.Yuv444888 => "YUV 444 888 (Multi-plane YCbCr)",
                ImageFormatType.FlexRgb888 => "Flex RGB 888 (Multi-plane RGB)",
                ImageFormatType.FlexRgba8888 => "Flex RGB 8888 (Multi-plane RGBA)",
                ImageFormatType.DepthPointCloud => "Depth point cloud",
                ImageFormatType.Yv12 => "YUV 12 (YCrCb)",
                ImageFormatType.Depth16 => "Depth 16",
                ImageFormatType.Rgb565 => "RGB 565",
                ImageFormatType.Jpeg => imageFormatType?.ToString() ?? "",
                ImageFormatType.Private => imageFormatType?.ToString() ?? "",
                _ => "Unknown",
            };
        }

        /// <summary>
        /// The two-word modes are checked first so they get spaced labels, then the single-word
        /// modes print their enum names; anything else, null included, leaves the initial empty
        /// string.
        /// </summary>
        public static string WhiteBalanceModeToString(ControlAwbMode? controlAwbMode)
        {
            // Starting empty lets null or an unlisted mode return "" without a final else branch;
            // the later helpers built the same way rely on this too.
            var retVal = "";
            if (controlAwbMode == ControlAwbMode.WarmFluorescent)
            {
                retVal = "Warm fluorescent";
            }
            else if (controlAwbMode == ControlAwbMode.CloudyDaylight)
            {
                retVal = "Cloudy daylight";
            }
            else if (controlAwbMode is ControlAwbMode.Off or
                ControlAwbMode.Auto or
                ControlAwbMode.Incandescent or
                ControlAwbMode.Fluorescent or
                ControlAwbMode.Daylight or
                ControlAwbMode.Twilight or
                ControlAwbMode.Shade)
            {
                // Reached only with a non-null value, because an is pattern of constants never
                // matches null, so ToString gives the member name; for example Daylight gives
                // "Daylight".
                retVal = controlAwbMode.ToString();
            }
            return retVal;
        }

        /// <summary>
        /// Follows the white balance scheme: four modes get written labels, with Hdr shown as
        /// "HDR", and the listed single-word modes print their enum names.
        /// </summary>
        public static string SceneModeToString(ControlSceneMode? controlSceneMode)
        {
            var retVal = "";
            if (controlSceneMode == ControlSceneMode.FacePriority)
            {
                retVal = "Face priority";
            }
            else if (controlSceneMode == ControlSceneMode.NightPortrait)
            {
                retVal = "Night portrait";
            }
            else if (controlSceneMode == ControlSceneMode.HighSpeedVideo)
            {
                retVal = "High speed video";
            }
            else if (controlSceneMode == ControlSceneMode.Hdr)
            {
                retVal = "HDR";
            }
            else if (controlSceneMode is ControlSceneMode.Disabled or
                ControlSceneMode.Action or
                ControlSceneMode.Portrait or
                ControlSceneMode.Landscape or
                ControlSceneMode.Night or
                ControlSceneMode.Theatre or
                ControlSceneMode.Beach or
                ControlSceneMode.Snow or
                ControlSceneMode.Sunset or
                ControlSceneMode.Steadyphoto or
                ControlSceneMode.Fireworks or
                ControlSceneMode.Sports or
                ControlSceneMode.Party or
                ControlSceneMode.Candlelight or
                ControlSceneMode.Barcode)
            {
                // ToString yields names exactly as declared, for example "Steadyphoto" without a
                // space.
                retVal = controlSceneMode.ToString();
            }
            // Null or any scene mode not named in the chain above returns "".
            return retVal;
        }

        /// <summary>
        /// Every recognized effect is a single word, so all of them use ToString directly; for
        /// example Sepia gives "Sepia", while null or an unlisted effect gives "".
        /// </summary>
        public static string ControlEffectModeToString(ControlEffectMode? controlEffectMode)
        {
            var retVal = "";
            if (controlEffectMode is ControlEffectMode.Aqua or
                ControlEffectMode.Blackboard or
                ControlEffectMode.Mono or
                ControlEffectMode.Negative or
                ControlEffectMode.Off or
                ControlEffectMode.Posterize or
                ControlEffectMode.Sepia or
                ControlEffectMode.Solarize or
                ControlEffectMode.Whiteboard)
            {
                retVal = controlEffectMode.ToString();
            }
            return retVal;
        }

        /// <summary>
        /// Edof is expanded to "Extended depth of focus (EDOF)" and the two continuous modes get
        /// spaced labels; Off, Auto and Macro print their names.
        /// </summary>
        public static string AutoFocusModeToString(ControlAFMode? controlAFMode)
        {
            var retVal = "";
            if (controlAFMode == ControlAFMode.ContinuousVideo)
            {
                retVal = "Continuous video";
            }
            else if (controlAFMode == ControlAFMode.ContinuousPicture)
            {
                retVal = "Continuous picture";
            }
            else if (controlAFMode == ControlAFMode.Edof)
            {
                retVal = "Extended depth of focus (EDOF)";
            }
            else if (controlAFMode is ControlAFMode.Off or
                ControlAFMode.Auto or
                ControlAFMode.Macro)
            {
                retVal = controlAFMode.ToString();
            }
            return retVal;
        }

        /// <summary>
        /// On and Off print their names, and each flash variant is written as "On - " followed by
        /// the flash behaviour; for example OnAutoFlashRedeye gives "On - Auto flash redeye".
        /// </summary>
        public static string AutoExposureModeToString(ControlAEMode? controlAEMode)
        {
            var retVal = "";
            if (controlAEMode is ControlAEMode.On or 
                ControlAEMode.Off)
            {
                retVal = controlAEMode.ToString();
            }
            else if (controlAEMode == ControlAEMode.OnAutoFlash)
            {
                retVal = "On - Auto flash";
            }
            else if (controlAEMode == ControlAEMode.OnAlwaysFlash)
            {
                retVal = "On - Always flash";
            }
            else if (controlAEMode == ControlAEMode.OnAutoFlashRedeye)
            {
                retVal = "On - Auto flash redeye";
            }
            else if (controlAEMode == ControlAEMode.OnExternalFlash)
            {
                retVal = "On - External flash";
            }
            return retVal;
        }

        /// <summary>
        /// The 50 and 60 hz labels are written out because the member names carry an "N" prefix
        /// that should not be shown.
        /// </summary>
        public static string AutoExposureAntibandingModeToString(ControlAEAntibanding? controlAEAntibanding)
        {
            // Null or any value outside the four arms reaches the discard and returns an empty
            // string.
            return controlAEAntibanding switch
            {
                ControlAEAntibanding.Off => "Off",
                ControlAEAntibanding.N50hz => "50 hz",
                ControlAEAntibanding.N60hz => "60 hz",
                ControlAEAntibanding.Auto => "Auto",
                _ => "",
            };
        }

        /// <summary>
        /// Level3 is relabelled "Level 3" with a space and External is written out, while Limited,
        /// Full and Legacy print their names; null or other levels give "".
        /// </summary>
        public static string HardwareLevelModeToString(InfoSupportedHardwareLevel? infoSupportedHardwareLevel)
        {
            var retVal = "";
            if (infoSupportedHardwareLevel == InfoSupportedHardwareLevel.Level3)
            {
                retVal = "Level 3";
            }
            else if (infoSupportedHardwareLevel == InfoSupportedHardwareLevel.External)
            {
                retVal = "External";
            }
            else if (infoSupportedHardwareLevel is InfoSupportedHardwareLevel.Limited or 
                InfoSupportedHardwareLevel.Full or 
                InfoSupportedHardwareLevel.Legacy)
            {
                retVal = infoSupportedHardwareLevel.ToString();
            }
            return retVal;
        }

        /// <summary>
        /// Takes a single capability, so converting a list of capabilities needs one call per
        /// entry; null or a capability not listed returns "".
        /// </summary>
        public static string RequestAvailableCapabilityToString(RequestAvailableCapabilities? requestAvailableCapabilities)
        {
            return requestAvailableCapabilities switch
            {
                RequestAvailableCapabilities.BackwardCompatible => "Backward compatible",
                RequestAvailableCapabilities.ManualSensor => "Manual sensor",
                RequestAvailableCapabilities.ManualPostProcessing => "Manual post processing",
                RequestAvailableCapabilities.Raw => "RAW support",
                RequestAvailableCapabilities.PrivateReprocessing => "private reprocessing",
                RequestAvailableCapabilities.ReadSensorSettings => "Read sensor settings",
                RequestAvailableCapabilities.BurstCapture => "Burst capture",
                RequestAvailableCapabilities.YuvReprocessing => "YUV reprocessing",
                RequestAvailableCapabilities.DepthOutput => "Depth output",
                RequestAvailableCapabilities.ConstrainedHighSpeedVideo => "Constrained high speed video",
                RequestAvailableCapabilities.MotionTracking => "Motion tracking",
                RequestAvailableCapabilities.LogicalMultiCamera => "Logical multi camera",
                _ => "",
            };
        }

        /// <summary>
        /// All three face detect modes are single words, so they print their enum names; null or
        /// another value returns "".
        /// </summary>
        public static string FaceDetectionModeToString(StatisticsFaceDetectMode? statisticsFaceDetectMode)
        {
            var retVal = "";
            if (statisticsFaceDetectMode is StatisticsFaceDetectMode.Full or 
                StatisticsFaceDetectMode.Off or
                StatisticsFaceDetectMode.Simple)
            {
                retVal = statisticsFaceDetectMode.ToString();
            }
            return retVal;
        }

        /// <summary>
        /// HighQuality and ZeroShutterLag get spaced labels, while Off, Fast and Minimal print
        /// their names; null or others give "".
        /// </summary>
        public static string NoiseReductionModeToString(NoiseReductionMode? noiseReductionMode)
        {
            var retVal = "";

            if (noiseReductionMode == NoiseReductionMode.HighQuality)
            {
                retVal = "High quality";
            }
            else if (noiseReductionMode == NoiseReductionMode.ZeroShutterLag)
            {
                retVal = "Zero shutter lag";
            }
            else if (noiseReductionMode is NoiseReductionMode.Off or
                NoiseReductionMode.Fast or
                NoiseReductionMode.Minimal)
            {
                retVal = noiseReductionMode.ToString();
            }
            return retVal;
        }

        /// <summary>
        /// Uses the same labels as the noise reduction helper for HighQuality and ZeroShutterLag;
        /// only Off and Fast print their names.
        /// </summary>
        public static string EdgeModeToString(EdgeMode? edgeMode)
        {
            var retVal = "";
            if (edgeMode == EdgeMode.HighQuality)
            {
                retVal = "High quality";
            }
            else if (edgeMode == EdgeMode.ZeroShutterLag)
            {
                retVal = "Zero shutter lag";
            }
            else if (edgeMode is EdgeMode.Off or 
                EdgeMode.Fast)
            {
                retVal = edgeMode.ToString();
            }
            return retVal;
        }
    }
}
