/*
 * Builds a tab that lists every camera from a CameraInformation snapshot as a collapsible table: a
 * header row that toggles a details row, which holds six labelled sub-tables of value cells.
 * CreateView starts the load, and OnInitialDataLoaded then builds one CameraSection per camera and
 * calls UpdateUI to fill the cells. Values come in two groups: one that is readable without the
 * camera permission and one that needs it. Per-section flags make each group fill only once, and
 * cells that need the permission ask for it when tapped. Update, Refresh, a header tap and Export
 * all reach RefreshInternal, which fetches a new snapshot and runs UpdateUI again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Hardware.Camera2;
using Android.Views;
using Android.Widget;
using IxbeBex.Export.Entites;
using IxbeBex.Extensions;
using IxbeBex.Utilities;
using AndroidUtilities.Utilities;
using NorvoNex.Types;
using SystemInformation.DataProvider;

namespace IxbeBex.Tabs
{
    /// <summary>
    /// Keeps the list of CameraSections and the latest snapshot as shared state. The builders write
    /// cell references into each section, and UpdateUI later matches sections to the snapshot by
    /// IxronixId and writes text into those cells.
    /// </summary>
    public class DataTabCameras : DataTab
    {
        /// <summary>
        /// Holds the views and fill state for one camera. Its cell fields stay null until the
        /// CreateCameraDetails* builders assign them through out parameters, so FillCameraValues
        /// and SetRequiresPermission depend on CreateCameraDetailsView having run first. Expanded
        /// comes from ExpandableSection and decides whether the details row starts visible.
        /// </summary>
        private class CameraSection : ExpandableSection
        {
            /// <summary>
            /// Each cell is the value view that DataTabTable.CreateDataRow hands back through out.
            /// The Basic and Advanced prefixes do not match the sub-tables: CellAdvancedFocalLength
            /// sits under "Advanced information", while CellAdvancedSensorSize and
            /// CellAdvancedCapabilitiesSupported sit under "Modes and capabilities".
            /// </summary>
            public TextView CellBasicImageResolution;
            public TextView CellBasicPixelSize;
            public TextView CellBasicIsRawSupported;
            public TextView CellBasicHardwareLevel;
            public TextView CellAdvancedImageResolutionSupported;
            public TextView CellAdvancedVideoResolutionSupported;
            public TextView CellAdvancedFocalLength;
            public TextView CellAdvancedFocalLengthSupported;
            public TextView CellAdvancedPictureFormat;
            public TextView CellAdvancedPictureFormatSupported;            
            public TextView CellAdvancedJpegQuality;
            public TextView CellAdvancedJpegThumbnailQuality;
            public TextView CellAdvancedJpegThumbnailSize;
            public TextView CellAdvancedJpegThumbnailSizeSupported;
            public TextView CellAdvancedPreviewFormat;
            public TextView CellAdvancedPreviewFormatSupported;
            public TextView CellAdvancedPreviewSize;
            public TextView CellAdvancedPreviewSizeSupported;
            public TextView CellAdvancedPreviewFrameRate;
            public TextView CellAdvancedPreviewFrameRateSupported;
            public TextView CellAdvancedPreviewFps;
            public TextView CellAdvancedPreviewFpsSupported;
            public TextView CellAdvancedPreviewVideoSize;
            public TextView CellAdvancedWhiteBalanceMode;
            public TextView CellAdvancedWhiteBalanceModeSupported;
            public TextView CellAdvancedSceneMode;
            public TextView CellAdvancedSceneModeSupported;
            public TextView CellAdvancedColorEffectMode;
            public TextView CellAdvancedColorEffectModeSupported;
            public TextView CellAdvancedAutoFocusMode;
            public TextView CellAdvancedAutoFocusModeSupported;
            public TextView CellAdvancedAutoExposureMode;
            public TextView CellAdvancedAutoExposureModeSupported;
            public TextView CellAdvancedAutoExposureAntibandingMode;
            public TextView CellAdvancedAutoExposureAntibandingModeSupported; 
            public TextView CellAdvancedZoomIsSupported;
            public TextView CellAdvancedZoomIsSmoothSupported;
            public TextView CellAdvancedZoom;
            public TextView CellAdvancedZoomSupported;
            public TextView CellAdvancedCapabilitiesSupported;
            public TextView CellAdvancedFaceDetectionIsSupported;
            public TextView CellAdvancedFaceCountMaximum;
            public TextView CellAdvancedFaceDetectionModeSupported;
            public TextView CellAdvancedNoiseReductionModeSupported;
            public TextView CellAdvancedEdgeModeSupported;
            public TextView CellAdvancedSensorSize;
            public TextView CellAdvancedSensorSensitivityRange;
            public TextView CellAdvancedLensApertureSupported;
            public TextView CellAdvancedHasOpticalImageStabilization;
            public TextView CellAdvancedIsVideoSnapshotSupported;
            public TextView CellAdvancedIsVideoStabilizationSupported;
            public TextView CellAdvancedIsVideoStabilizationEnabled;
            public TextView CellAdvancedIsAutoExposureLockSupported;
            public TextView CellAdvancedIsAutoExposureLocked;
            public TextView CellAdvancedIsAutoWhiteBalanceLockSupported;
            public TextView CellAdvancedIsAutoWhiteBalanceLocked;
            public TextView CellAdvancedIsExposureCompensationSupported;
            public TextView CellAdvancedExposureCompensationStepping;
            public TextView CellAdvancedExposureValue;
            public TextView CellAdvancedExposureRangeSupported;
            public TextView CellAdvancedFocusAreasMaximumSupported;
            public TextView CellAdvancedMeteringAreasMaximumSupported;
            public TextView CellAdvancedViewAngleHorizontal;
            public TextView CellAdvancedViewAngleVertical;

            /// <summary>
            /// Becomes true after FillCameraValues writes the permission-free group, so later
            /// snapshots never rewrite those cells.
            /// </summary>
            public bool HasFilledNoPermissionRequired { get; set; }
            /// <summary>
            /// Becomes true once the permission-dependent values are written. After that the whole
            /// permission branch in FillCameraValues is skipped, including the missing-permission
            /// marking.
            /// </summary>
            public bool HasFilledPermissionRequired { get; set; }
            /// <summary>
            /// Becomes true after the permission-dependent cells are marked as missing, so repeated
            /// updates without the permission do not mark them again. It does not block the later
            /// fill, because that branch checks only HasFilledPermissionRequired.
            /// </summary>
            public bool HasFilledPermissionRequiredMissing { get; set; }

            /// <summary>
            /// Filled by SetRequiresPermission with the 42 cells whose values depend on the camera
            /// permission. The tap handlers and the missing-permission marking in FillCameraValues
            /// both walk this list.
            /// </summary>
            public List<TextView> RequiresPermissionCells { get; } = new();

            /// <summary>
            /// Links the section to its entry in each new snapshot. It is set only by the
            /// constructor, so a section never switches to another camera.
            /// </summary>
            public Guid IxronixId { get; private set; }

            /// <summary>
            /// Both rows are stored so that OnCameraClick can change the details visibility and the
            /// header colour after the table is built.
            /// </summary>
            public TableRow HeaderRow { get; set; }
            public TableRow DetailsRow { get; set; }

            public CameraSection(Guid ixronixId)
            {
                IxronixId = ixronixId;
            }
        }

        /// <summary>
        /// Sections are added only in CreateCameraView, which runs only from OnInitialDataLoaded.
        /// The set of sections is therefore fixed by the first snapshot, and later snapshots can
        /// only refill them.
        /// </summary>
        private List<CameraSection> CameraSections { get; } = new();

        /// <summary>
        /// Set by Update the first time it sees the permission granted. Because it is never reset
        /// here, Update triggers at most one refresh for the life of the tab.
        /// </summary>
        private bool HasPermissionsChangedToAllow { get; set; }

        /// <summary>
        /// The data source. LoadInitialData, GetAllCamerasInformation and Update are all called on
        /// this one instance.
        /// </summary>
        private CameraInformation CameraInformation { get; set; }
        /// <summary>
        /// Replaced by OnInitialDataLoaded and by the RefreshInternal callback, and read by
        /// UpdateUI. It may be null, and every read goes through null-conditional access.
        /// </summary>
        private CameraInformation.AllCamerasInformation LatestAllCamerasInformation { get; set; }

        public DataTabCameras(Context context) : base(context)
        {
            // Created here so that CreateView can start loading as soon as the base class asks for
            // the view.
            CameraInformation = new CameraInformation(context);
        }

        /// <summary>
        /// Builds the container, then passes blockThread straight to LoadInitialData with
        /// OnInitialDataLoaded as the completion callback. No camera tables exist until that
        /// callback runs.
        /// </summary>
        protected override void CreateView(bool blockThread)
        {
            // The container is set up before loading starts, because the load callback adds camera
            // tables to DataView.
            CreateContainer();

            CameraInformation.LoadInitialData(blockThread, OnInitialDataLoaded);
        }

        /// <summary>
        /// The snapshot is taken once the initial data has arrived. Each section is keyed by
        /// IxronixId, so later snapshots can be matched back to the views built here.
        /// </summary>
        private void OnInitialDataLoaded()
        {
            // If the snapshot or its camera list is null, no sections are built. UpdateUI then
            // iterates an empty list, and the tab is still marked as loaded.
            LatestAllCamerasInformation = CameraInformation.GetAllCamerasInformation();
            // ToList makes ForEach available. Tables are added to DataView in the order the
            // snapshot lists the cameras, and each call also registers its section in
            // CameraSections.
            LatestAllCamerasInformation?.IndividualCameraInformations?.ToList().ForEach(camera =>
            {
                var cameraView = CreateCameraView(camera);
                DataView.AddView(cameraView);
            });

            // The first fill happens before HasInitialDataLoaded is set. Update, RefreshInternal
            // and Refresh all check that flag, so none of them can refresh before the sections
            // exist and hold their first values.
            UpdateUI();
            HasInitialDataLoaded = true;
        }

        /// <summary>
        /// Creates the section, its header and details rows and the header tap handler, then wraps
        /// them in a TableLayout between a top and a bottom divider. The table is returned for the
        /// caller to add to DataView.
        /// </summary>
        private View CreateCameraView(CameraInformation.IndividualCameraInformation camera)
        {
            var cameraSection = new CameraSection(camera.IxronixId);

            // A null LensFacing gives the title "Camera". Otherwise the mapped text gets " camera"
            // appended, so if LensFacingToString returns "Back" the title is "Back camera".
            string cameraFacing = camera.LensFacing != null ? CameraUtilities.LensFacingToString(camera.LensFacing) + " camera" : "Camera";
            cameraSection.HeaderRow = DataTabTable.CreateIconHeaderRow(Context, Context.GetDrawable(Resource.Drawable.ic_photo_camera_black_36dp), null, cameraFacing, null, false);
            // If the section starts expanded, the header gets the same details background that
            // OnCameraClick applies on expansion, so both paths look the same.
            if (cameraSection.Expanded)
            {
                cameraSection.HeaderRow.SetBackgroundColor(new Android.Graphics.Color(Context.GetColorWrapper(Resource.Color.appDetailsBackground)));
            }

            // The details row is built before the click handler is attached, because OnCameraClick
            // reads DetailsRow.
            cameraSection.DetailsRow = CreateCameraDetailsView(cameraSection, camera);

            cameraSection.HeaderRow.Click += (sender, e) =>
            {
                OnCameraClick(cameraSection);
            };

            var table = new TableLayout(Context);
            // Column index 1, the second column, is stretched to take the remaining width.
            table.SetColumnStretchable(1, true);
            table.AddView(DataTabTable.CreateAppDividerTop(Context));
            table.AddView(cameraSection.HeaderRow);
            table.AddView(cameraSection.DetailsRow);
            table.AddView(DataTabTable.CreateAppDividerBottom(Context));

            // The section is registered only after all its cells have been assigned, so UpdateUI
            // never meets a section with unset cells.
            CameraSections.Add(cameraSection);
            return table;
        }

        /// <summary>
        /// The row starts visible or gone to match Expanded. It holds a vertical LinearLayout
        /// spanning the table's columns, with the six sub-tables inside.
        /// </summary>
        private TableRow CreateCameraDetailsView(CameraSection cameraSection, CameraInformation.IndividualCameraInformation camera)
        {
            var tableRow = DataTabTable.CreateAppDetailsRow(Context);
            tableRow.Visibility = cameraSection.Expanded ? ViewStates.Visible : ViewStates.Gone;

            var tableRowContainer = DataTabTable.SetColSpan(new LinearLayout(Context));
            tableRowContainer.Orientation = Orientation.Vertical;
            // The list order is the display order. Each builder assigns its cells through out
            // parameters, so every cell field is set once this list is complete.
            var detailsTables = new List<TableLayout>
            {
                CreateCameraDetailsBasic(cameraSection, camera),
                CreateCameraDetailsAdvanced(cameraSection, camera),
                CreateCameraDetailsAdvancedFormatsAndSizes(cameraSection, camera),
                CreateCameraDetailsAdvancedZoom(cameraSection, camera),
                CreateCameraDetailsAdvancedFaceDetection(cameraSection, camera),
                CreateCameraDetailsAdvancedModes(cameraSection, camera)
            };
            
            // This call must follow the builders. Earlier, the cell fields would still be null,
            // the list would hold nulls, and attaching Click handlers would throw
            // NullReferenceException.
            SetRequiresPermission(cameraSection);

            // A divider goes before every table except the first, so the six tables are separated
            // by five dividers.
            for (var i = 0; i < detailsTables.Count; i++)
            {
                if (i > 0)
                {
                    tableRowContainer.AddView(DataTabTable.CreateAppDetailsSectionDivider(Context));
                }
                tableRowContainer.AddView(detailsTables[i]);
            }

            tableRow.AddView(tableRowContainer);
            return tableRow;
        }

		/// <summary>
		/// Only the lens facing row gets a value here. The other four cells start with null and are
		/// filled by the permission-free group in FillCameraValues.
		/// </summary>
		private TableLayout CreateCameraDetailsBasic(CameraSection cameraSection, CameraInformation.IndividualCameraInformation camera)
		{
			var table = DataTabTable.CreateAppDetailsSectionTable(Context, "Basic information", 1);

            // This cell is not kept in the section, so the text written at creation is never
            // updated by later snapshots.
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Lens facing", CameraUtilities.LensFacingToString(camera.LensFacing)));
			DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Image resolution", null, out cameraSection.CellBasicImageResolution));
			DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Pixel size", null, out cameraSection.CellBasicPixelSize));
			DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Hardware level", null, out cameraSection.CellBasicHardwareLevel));
			DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "RAW support", null, out cameraSection.CellBasicIsRawSupported));

            return table;
		}

		/// <summary>
		/// All four cells start empty. Focal length and both view angles need the permission, while
		/// the supported focal lengths belong to the permission-free group.
		/// </summary>
		private TableLayout CreateCameraDetailsAdvanced(CameraSection cameraSection, CameraInformation.IndividualCameraInformation camera)
        {
            var table = DataTabTable.CreateAppDetailsSectionTable(Context, "Advanced information", 1);
          
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Focal length", null, out cameraSection.CellAdvancedFocalLength));
            // Joining "Supported" and the rest with NewLine splits the label over two lines. The
            // same pattern recurs in the other tables.
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "focal lengths", null, out cameraSection.CellAdvancedFocalLengthSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "View angle, horizontal", null, out cameraSection.CellAdvancedViewAngleHorizontal));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "View angle, vertical", null, out cameraSection.CellAdvancedViewAngleVertical));

            return table;
        }
        
        /// <summary>
        /// Seventeen rows. Every cell here except CellAdvancedJpegThumbnailSizeSupported is in
        /// RequiresPermissionCells and is filled only once permission-dependent data is present.
        /// </summary>
        private TableLayout CreateCameraDetailsAdvancedFormatsAndSizes(CameraSection cameraSection, CameraInformation.IndividualCameraInformation camera)
        {
            var table = DataTabTable.CreateAppDetailsSectionTable(Context, "Formats, Sizes and Quality", 1);

            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Image format", null, out cameraSection.CellAdvancedPictureFormat));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "image formats", null, out cameraSection.CellAdvancedPictureFormatSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "image sizes", null, out cameraSection.CellAdvancedImageResolutionSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "video sizes", null, out cameraSection.CellAdvancedVideoResolutionSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Jpeg quality", null, out cameraSection.CellAdvancedJpegQuality));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Jpeg thumbnail quality", null, out cameraSection.CellAdvancedJpegThumbnailQuality));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Jpeg thumbnail size", null, out cameraSection.CellAdvancedJpegThumbnailSize));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "jpeg thumbnail sizes", null, out cameraSection.CellAdvancedJpegThumbnailSizeSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Preview format", null, out cameraSection.CellAdvancedPreviewFormat));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "preview formats", null, out cameraSection.CellAdvancedPreviewFormatSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Preview image size", null, out cameraSection.CellAdvancedPreviewSize));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "preview image sizes", null, out cameraSection.CellAdvancedPreviewSizeSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Preview video size", null, out cameraSection.CellAdvancedPreviewVideoSize));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Preview frame rate", null, out cameraSection.CellAdvancedPreviewFrameRate));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "preview frame rates", null, out cameraSection.CellAdvancedPreviewFrameRateSupported));           
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Preview fps range", null, out cameraSection.CellAdvancedPreviewFps));           
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "preview fps ranges", null, out cameraSection.CellAdvancedPreviewFpsSupported));
        
            return table;
        }       
        
        /// <summary>
        /// The two maximum area cells need the permission. The three face detection cells are
        /// filled with the permission-free group.
        /// </summary>
        private TableLayout CreateCameraDetailsAdvancedFaceDetection(CameraSection cameraSection, CameraInformation.IndividualCameraInformation camera)
        {
            var table = DataTabTable.CreateAppDetailsSectionTable(Context, "Focus and face detection", 1);

            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Maximum focus areas ", null, out cameraSection.CellAdvancedFocusAreasMaximumSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Maximum metering areas", null, out cameraSection.CellAdvancedMeteringAreasMaximumSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Has face detection?", null, out cameraSection.CellAdvancedFaceDetectionIsSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Maximum faces detected", null, out cameraSection.CellAdvancedFaceCountMaximum));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Face detection modes", null, out cameraSection.CellAdvancedFaceDetectionModeSupported));

            return table;
        }  
        
        /// <summary>
        /// All four zoom cells are in RequiresPermissionCells, so this sub-table stays unfilled
        /// until permission-dependent data arrives.
        /// </summary>
        private TableLayout CreateCameraDetailsAdvancedZoom(CameraSection cameraSection, CameraInformation.IndividualCameraInformation camera)
        {
            var table = DataTabTable.CreateAppDetailsSectionTable(Context, "Zoom", 1);

            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Has zoom?", null, out cameraSection.CellAdvancedZoomIsSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Has smooth zoom?", null, out cameraSection.CellAdvancedZoomIsSmoothSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Zoom", null, out cameraSection.CellAdvancedZoom));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported zooms", null, out cameraSection.CellAdvancedZoomSupported));       

            return table;
        }

        /// <summary>
        /// Current modes need the permission, while the supported mode lists, capabilities, noise
        /// reduction, edge, sensor, aperture and optical stabilization rows do not. The video, lock
        /// and exposure compensation rows all need the permission.
        /// </summary>
        private TableLayout CreateCameraDetailsAdvancedModes(CameraSection cameraSection, CameraInformation.IndividualCameraInformation camera)
        {
            var table = DataTabTable.CreateAppDetailsSectionTable(Context, "Modes and capabilities", 1);

            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "White balance mode", null, out cameraSection.CellAdvancedWhiteBalanceMode));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "white balance modes", null, out cameraSection.CellAdvancedWhiteBalanceModeSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Scene mode", null, out cameraSection.CellAdvancedSceneMode));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "scene modes", null, out cameraSection.CellAdvancedSceneModeSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Effect mode", null, out cameraSection.CellAdvancedColorEffectMode));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "effect modes", null, out cameraSection.CellAdvancedColorEffectModeSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Auto focus mode", null, out cameraSection.CellAdvancedAutoFocusMode));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "auto focus modes", null, out cameraSection.CellAdvancedAutoFocusModeSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Auto exposure mode", null, out cameraSection.CellAdvancedAutoExposureMode));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "auto exposure modes", null, out cameraSection.CellAdvancedAutoExposureModeSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Auto exposure" + System.Environment.NewLine + "antibanding mode", null, out cameraSection.CellAdvancedAutoExposureAntibandingMode));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "auto exposure" + System.Environment.NewLine + "antibanding modes", null, out cameraSection.CellAdvancedAutoExposureAntibandingModeSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Capabilities", null, out cameraSection.CellAdvancedCapabilitiesSupported));

            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "noise reduction modes", null, out cameraSection.CellAdvancedNoiseReductionModeSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "edge modes", null, out cameraSection.CellAdvancedEdgeModeSupported));

            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Sensor size", null, out cameraSection.CellAdvancedSensorSize));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Sensor sensitivity range", null, out cameraSection.CellAdvancedSensorSensitivityRange));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Supported" + System.Environment.NewLine + "lens apertures", null, out cameraSection.CellAdvancedLensApertureSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Has optical" + System.Environment.NewLine + "image stabilization?", null, out cameraSection.CellAdvancedHasOpticalImageStabilization));

            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Has video snapshot?", null, out cameraSection.CellAdvancedIsVideoSnapshotSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Has video" + System.Environment.NewLine + "stabilization?", null, out cameraSection.CellAdvancedIsVideoStabilizationSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Is video" + System.Environment.NewLine + "stabilization enabled", null, out cameraSection.CellAdvancedIsVideoStabilizationEnabled));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Has auto exposure lock?", null, out cameraSection.CellAdvancedIsAutoExposureLockSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Is auto exposure locked?", null, out cameraSection.CellAdvancedIsAutoExposureLocked));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Has white balance lock?", null, out cameraSection.CellAdvancedIsAutoWhiteBalanceLockSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Is white balance locked?", null, out cameraSection.CellAdvancedIsAutoWhiteBalanceLocked));
            // A hyphen plus NewLine breaks "compensation" across two lines of the label. The three
            // rows after this one use the same break.
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "has exposure compen-" + System.Environment.NewLine + "sation?", null, out cameraSection.CellAdvancedIsExposureCompensationSupported));

            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Exposure compen-" + System.Environment.NewLine + "sation (EV)", null, out cameraSection.CellAdvancedExposureValue));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Exposure compen-" + System.Environment.NewLine + "sation range", null, out cameraSection.CellAdvancedExposureRangeSupported));
            DataTabTable.AddDataRow(Context, table, DataTabTable.CreateDataRow(Context, "Exposure compen-" + System.Environment.NewLine + "sation stepping", null, out cameraSection.CellAdvancedExposureCompensationStepping));

            return table;
        }

        /// <summary>
        /// Collects the 42 permission-dependent cells and attaches one tap handler to each. Every
        /// cell added here must already be assigned by the builders.
        /// </summary>
        private void SetRequiresPermission(CameraSection cameraSection)
        {
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedPictureFormatSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedImageResolutionSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedVideoResolutionSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedPictureFormat);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedFocalLength);            
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedJpegQuality);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedJpegThumbnailQuality);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedJpegThumbnailSize);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedPreviewFormat);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedPreviewFormatSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedPreviewSize);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedPreviewSizeSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedPreviewVideoSize);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedPreviewFrameRate);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedPreviewFrameRateSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedPreviewFps);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedPreviewFpsSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedWhiteBalanceMode);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedSceneMode);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedColorEffectMode);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedAutoFocusMode);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedAutoExposureMode);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedAutoExposureAntibandingMode);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedZoomIsSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedZoomIsSmoothSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedZoom);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedZoomSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedFocusAreasMaximumSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedMeteringAreasMaximumSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedIsVideoSnapshotSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedIsVideoStabilizationSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedIsVideoStabilizationEnabled);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedIsAutoExposureLockSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedIsAutoExposureLocked);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedIsAutoWhiteBalanceLockSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedIsAutoWhiteBalanceLocked);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedIsExposureCompensationSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedExposureRangeSupported);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedExposureCompensationStepping);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedExposureValue);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedViewAngleHorizontal);
            cameraSection.RequiresPermissionCells.Add(cameraSection.CellAdvancedViewAngleVertical);

            // Each tap asks for the camera permission. The refresh that follows a grant goes
            // through Update, which checks HasPermission.
            cameraSection.RequiresPermissionCells.ForEach(cell =>
            {
                cell.Click += (sender, e) =>
                {
                    // The activity comes through a null-conditional chain, so null is passed when
                    // the Context is not a MainApplication or no current activity is known. The
                    // request code and the rationale string are the same for every cell.
                    PermissionUtilities.AskForPermission((Context as MainApplication)?.ActivityLifecycleHandler?.CurrentActivity, PermissionUtilities.REQUEST_CODE_PERMISSION_CAMERA, Android.Manifest.Permission.Camera, Context.Resources.GetString(Resource.String.permissionrationale_message));
                };
            });
        }

        /// <summary>
        /// Writes one snapshot entry into its section. Nothing happens unless the entry reports
        /// FilledNoPermissionRequired. If camera is null, that check reads false, so the cells keep
        /// their current text. The permission-free group is written once. The permission group is
        /// then written once when the data carries it; without the permission, its cells are marked
        /// once as missing.
        /// </summary>
        private void FillCameraValues(CameraSection cameraSection, CameraInformation.IndividualCameraInformation camera, bool hasCameraPermissions)
        {
            // Comparing to true handles both a null camera and a null flag, and either case skips
            // the whole method body.
            if (camera?.FilledNoPermissionRequired == true)
            {
                if (!cameraSection.HasFilledNoPermissionRequired)
                {
                    // Width, height and megapixels must all be above zero, because a lifted
                    // comparison with null is false. Otherwise the cell gets an empty string
                    // rather than null. With ResolutionMegaPixel 12.19, "f1" gives the suffix "
                    // (12.2 Megapixel)".
                    string cameraResolutionText = camera?.PictureSize?.Width > 0 && camera?.PictureSize?.Height > 0 && camera?.ResolutionMegaPixel > 0 ? camera.PictureSize.Value.ToStringX() + " (" + camera.ResolutionMegaPixel.Value.ToString("f1") + " Megapixel)" : "";
                    cameraSection.CellBasicImageResolution.SetValue(cameraResolutionText);
                    // Null or zero gives null. A value of 1.4 becomes "1.40 μm".
                    cameraSection.CellBasicPixelSize.SetValue(camera?.PixelSizeMicrometer > 0 ? camera?.PixelSizeMicrometer?.ToString("f2") + " μm" : null);
                    // Three outcomes: null RawCapable gives null, true gives the YES resource and
                    // false gives the NO resource. Every other yes/no cell uses the same pattern.
                    cameraSection.CellBasicIsRawSupported.SetValue(camera?.RawCapable != null ? camera.RawCapable.Value ? Context.Resources.GetString(Resource.String.YES) : Context.Resources.GetString(Resource.String.NO) : null);

                    cameraSection.CellBasicHardwareLevel.SetValue(CameraUtilities.HardwareLevelModeToString(camera?.HardwareLevel));

                    // Lists need at least one item or the cell gets null. The items are sorted
                    // ascending and written one per line, so [4.25, 2.2] becomes "2.20 mm", a line
                    // break and "4.25 mm".
                    cameraSection.CellAdvancedFocalLengthSupported.SetValue(camera?.SupportedLensFocalLengths?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedLensFocalLengths?.OrderBy(o => o).Select(o => o.ToString("f2") + " mm")) : null);
                    // Sizes with a zero width or height are dropped, and the rest are sorted by
                    // width, then height. If every size is dropped, string.Join over nothing
                    // yields an empty string, not null.
                    cameraSection.CellAdvancedJpegThumbnailSizeSupported.SetValue(camera?.SupportedJpegThumbnailSizes?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedJpegThumbnailSizes?.Where(o => o.Width > 0 && o.Height > 0).OrderBy(o => o.Width).ThenBy(o => o.Height).Select(o => o.ToStringX())) : null);
                    // Modes are converted to text first, entries that map to null or empty are
                    // dropped, and the rest are sorted alphabetically by their text, not by their
                    // numeric value. The mode lists that follow work the same way.
                    cameraSection.CellAdvancedWhiteBalanceModeSupported.SetValue(camera?.SupportedWhiteBalanceModes?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedWhiteBalanceModes?.Select(o => CameraUtilities.WhiteBalanceModeToString(o)).Where(o => !string.IsNullOrEmpty(o)).OrderBy(o => o)) : null);
                    cameraSection.CellAdvancedSceneModeSupported.SetValue(camera?.SupportedSceneModes?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedSceneModes?.Select(o => CameraUtilities.SceneModeToString(o)).Where(o => !string.IsNullOrEmpty(o)).OrderBy(o => o)) : null);
                    cameraSection.CellAdvancedColorEffectModeSupported.SetValue(camera?.SupportedColorEffectModes?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedColorEffectModes?.Select(o => CameraUtilities.ControlEffectModeToString(o)).Where(o => !string.IsNullOrEmpty(o)).OrderBy(o => o)) : null);
                    cameraSection.CellAdvancedAutoFocusModeSupported.SetValue(camera?.SupportedAutoFocusModes?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedAutoFocusModes?.Select(o => CameraUtilities.AutoFocusModeToString(o)).Where(o => !string.IsNullOrEmpty(o)).OrderBy(o => o)) : null);
                    cameraSection.CellAdvancedAutoExposureModeSupported.SetValue(camera?.SupportedAutoExposureModes?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedAutoExposureModes?.Select(o => CameraUtilities.AutoExposureModeToString(o)).Where(o => !string.IsNullOrEmpty(o)).OrderBy(o => o)) : null);
                    cameraSection.CellAdvancedAutoExposureAntibandingModeSupported.SetValue(camera?.SupportedAutoExposureAntibandingModes?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedAutoExposureAntibandingModes?.Select(o => CameraUtilities.AutoExposureAntibandingModeToString(o)).Where(o => !string.IsNullOrEmpty(o)).OrderBy(o => o)) : null);

                    cameraSection.CellAdvancedCapabilitiesSupported.SetValue(camera?.Capabilities?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.Capabilities?.Select(o => CameraUtilities.RequestAvailableCapabilityToString(o)).Where(o => !string.IsNullOrEmpty(o)).OrderBy(o => o)) : null);

                    // A null MaxFaceCount gives null, zero gives NO and a positive count gives
                    // YES. The count cell is filled only when the count is above zero, so zero
                    // leaves it null.
                    cameraSection.CellAdvancedFaceDetectionIsSupported.SetValue(camera?.MaxFaceCount != null ? camera.MaxFaceCount > 0 ? Context.Resources.GetString(Resource.String.YES) : Context.Resources.GetString(Resource.String.NO) : null);
                    cameraSection.CellAdvancedFaceCountMaximum.SetValue(camera?.MaxFaceCount > 0 ? camera?.MaxFaceCount.ToString() : null);
                    cameraSection.CellAdvancedFaceDetectionModeSupported.SetValue(camera?.SupportedFaceDetectionModes?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedFaceDetectionModes?.Select(o => CameraUtilities.FaceDetectionModeToString(o)).Where(o => !string.IsNullOrEmpty(o)).OrderBy(o => o)) : null);
                    cameraSection.CellAdvancedNoiseReductionModeSupported.SetValue(camera?.SupportedNoiseReductionModes?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedNoiseReductionModes?.Select(o => CameraUtilities.NoiseReductionModeToString(o)).Where(o => !string.IsNullOrEmpty(o)).OrderBy(o => o)) : null);
                    cameraSection.CellAdvancedEdgeModeSupported.SetValue(camera?.SupportedEdgeModes?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedEdgeModes?.Select(o => CameraUtilities.EdgeModeToString(o)).Where(o => !string.IsNullOrEmpty(o)).OrderBy(o => o)) : null);
                    cameraSection.CellAdvancedSensorSize.SetValue(camera?.SensorSize != null ? camera.SensorSize.Value.ToStringX(2, " mm") : null);
                    // The "+0.00;-0.00" format always shows a sign, and zero gets "+". A range
                    // from 100 to 3200 reads "+100.00 to +3200.00".
                    cameraSection.CellAdvancedSensorSensitivityRange.SetValue(camera?.SensorSensitivityRange != null ? camera?.SensorSensitivityRange?.From.ToString("+0.00;-0.00") + " to " + camera?.SensorSensitivityRange?.To.ToString("+0.00;-0.00") : null);
                    // Apertures are sorted ascending and written with two decimals and no unit,
                    // for example 1.8 as "1.80".
                    cameraSection.CellAdvancedLensApertureSupported.SetValue(camera?.SupportedLensApertures?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedLensApertures?.OrderBy(o => o).Select(o => o.ToString("f2"))) : null);
                    cameraSection.CellAdvancedHasOpticalImageStabilization.SetValue(camera?.HasOpticalImageStabilization != null ? camera.HasOpticalImageStabilization.Value ? Context.Resources.GetString(Resource.String.YES) : Context.Resources.GetString(Resource.String.NO) : null);
                    // Set only after every permission-free cell has been written. This group is
                    // never rewritten, even if a later snapshot differs.
                    cameraSection.HasFilledNoPermissionRequired = true;
                }

                // Once this group has been filled, neither branch below runs again.
                if (!cameraSection.HasFilledPermissionRequired)
                {
                    // The choice rests on whether the snapshot holds permission-dependent data,
                    // not on hasCameraPermissions. If data arrives, it is written whatever the
                    // flag passed in says.
                    if (camera?.FilledPermissionRequired == true)
                    {
                        // These cells are written through DataTabTable.SetValueCellValue rather
                        // than the SetValue extension used in the first group. The list formatting
                        // is the same: an empty list gives null, unmappable entries are dropped
                        // and the text is sorted.
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedPictureFormatSupported, camera?.SupportedPictureFormats?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedPictureFormats?.Select(o => CameraUtilities.ImageFormatTypeToString(o)).Where(o => !string.IsNullOrEmpty(o)).OrderBy(o => o)) : null);
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedImageResolutionSupported, camera?.SupportedPictureSizes?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedPictureSizes?.Where(o => o.Width > 0 && o.Height > 0).OrderBy(o => o.Width).ThenBy(o => o.Height).Select(o => o.ToStringX())) : null);
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedVideoResolutionSupported, camera?.SupportedVideoSizes?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedVideoSizes?.Where(o => o.Width > 0 && o.Height > 0).OrderBy(o => o.Width).ThenBy(o => o.Height).Select(o => o.ToStringX())) : null);
                        // The current format may be null. The mapped text, whatever
                        // ImageFormatTypeToString returns for that input, is written as it is.
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedPictureFormat, true, CameraUtilities.ImageFormatTypeToString(camera?.PictureFormat));
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedFocalLength, true, camera?.LensFocalLength > 0 ? camera?.LensFocalLength?.ToString("f2") + " mm" : null);                        
                        // Any non-null quality is shown with a percent sign, so 95 becomes "95%".
                        // The thumbnail quality on the next line follows the same rule.
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedJpegQuality, true, camera?.JpegQuality != null ? camera.JpegQuality + "%" : null);
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedJpegThumbnailQuality, true, camera?.JpegThumbnailQuality != null ? camera.JpegThumbnailQuality + "%" : null);
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedJpegThumbnailSize, true, camera?.JpegThumbnailSize?.ToStringX());
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedPreviewFormat, true, CameraUtilities.ImageFormatTypeToString(camera?.PreviewFormat));
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedPreviewFormatSupported, camera?.SupportedPreviewFormats?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedPreviewFormats?.Select(o => CameraUtilities.ImageFormatTypeToString(o)).Where(o => !string.IsNullOrEmpty(o)).OrderBy(o => o)) : null);
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedPreviewSize, true, camera?.PreviewSize?.ToStringX());
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedPreviewSizeSupported, camera?.SupportedPreviewSizes?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedPreviewSizes?.Where(o => o.Width > 0 && o.Height > 0).OrderBy(o => o.Width).ThenBy(o => o.Height).Select(o => o.ToStringX())) : null);
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedPreviewVideoSize, true, camera?.PreviewPreferredVideoSize?.ToStringX());
                        // The rate is concatenated as it is, so 30 becomes "30 fps".
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedPreviewFrameRate, true, camera?.PreviewFrameRate != null ? camera.PreviewFrameRate + " fps" : null);
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedPreviewFrameRateSupported, camera?.SupportedPreviewFrameRates?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedPreviewFrameRates?.OrderBy(o => o).Select(o => o + " fps")) : null);                        
                        // A range from 15 to 30 becomes "15.00 - 30.00 fps". The supported ranges
                        // on the next line are sorted by lower bound, then upper bound, one per
                        // line.
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedPreviewFps, true, camera?.PreviewFpsRange != null ? camera?.PreviewFpsRange?.From.ToString("f2") + " - " + camera?.PreviewFpsRange?.To.ToString("f2") + " fps" : null);
                        DataTabTable.SetValueCellValue(Context, DataTabTable.DataRow.EmptyCellTitlePlaceholder, cameraSection.CellAdvancedPreviewFpsSupported, camera?.SupportedPreviewFpsRanges?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.SupportedPreviewFpsRanges?.OrderBy(o => o.From).ThenBy(o => o.To).Select(o => o.From.ToString("f2") + " - " + o.To.ToString("f2") + " fps")) : null);
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedWhiteBalanceMode, true, CameraUtilities.WhiteBalanceModeToString(camera?.WhiteBalanceMode));
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedSceneMode, true, CameraUtilities.SceneModeToString(camera?.SceneMode));
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedColorEffectMode, true, CameraUtilities.ControlEffectModeToString(camera?.ColorEffectMode));
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedAutoFocusMode, true, CameraUtilities.AutoFocusModeToString(camera?.AutoFocusMode));
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedAutoExposureMode, true, CameraUtilities.AutoExposureModeToString(camera?.AutoExposureMode));
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedAutoExposureAntibandingMode, true, CameraUtilities.AutoExposureAntibandingModeToString(camera?.AutoExposureAntibandingMode));
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedZoomIsSupported, true, camera?.IsZoomSupported != null ? camera.IsZoomSupported.Value ? Context.Resources.GetString(Resource.String.YES) : Context.Resources.GetString(Resource.String.NO) : null);
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedZoomIsSmoothSupported, true, camera?.IsSmoothZoomSupported != null ? camera.IsSmoothZoomSupported.Value ? Context.Resources.GetString(Resource.String.YES) : Context.Resources.GetString(Resource.String.NO) : null);
                        // A zoom of 1.5 becomes "1.50 x". The ratios on the next line are sorted
                        // ascending and formatted the same way.
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedZoom, true, camera?.Zoom != null ? camera?.Zoom?.ToString("f2") + " x" : null);
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedZoomSupported, true, camera?.ZoomRatios?.Count > 0 ? string.Join(System.Environment.NewLine, camera?.ZoomRatios?.OrderBy(o => o).Select(o => o.ToString("f2") + " x")) : null);
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedIsVideoSnapshotSupported, true, camera?.IsVideoSnapshotSupported != null ? camera.IsVideoSnapshotSupported.Value ? Context.Resources.GetString(Resource.String.YES) : Context.Resources.GetString(Resource.String.NO) : null);
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedIsVideoStabilizationSupported, true, camera?.IsVideoStabilizationSupported != null ? camera.IsVideoStabilizationSupported.Value ? Context.Resources.GetString(Resource.String.YES) : Context.Resources.GetString(Resource.String.NO) : null);
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedIsVideoStabilizationEnabled, true, camera?.IsVideoStabilizationEnabled != null ? camera.IsVideoStabilizationEnabled.Value ? Context.Resources.GetString(Resource.String.YES) : Context.Resources.GetString(Resource.String.NO) : null);
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedIsAutoExposureLockSupported, true, camera?.IsAutoExposureLockSupported != null ? camera.IsAutoExposureLockSupported.Value ? Context.Resources.GetString(Resource.String.YES) : Context.Resources.GetString(Resource.String.NO) : null);
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedIsAutoExposureLocked, true, camera?.IsAutoExposureLocked != null ? camera.IsAutoExposureLocked.Value ? Context.Resources.GetString(Resource.String.YES) : Context.Resources.GetString(Resource.String.NO) : null);
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedIsAutoWhiteBalanceLockSupported, true, camera?.IsAutoWhiteBalanceLockSupported != null ? camera.IsAutoWhiteBalanceLockSupported.Value ? Context.Resources.GetString(Resource.String.YES) : Context.Resources.GetString(Resource.String.NO) : null);
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedIsAutoWhiteBalanceLocked, true, camera?.IsAutoWhiteBalanceLocked != null ? camera.IsAutoWhiteBalanceLocked.Value ? Context.Resources.GetString(Resource.String.YES) : Context.Resources.GetString(Resource.String.NO) : null);
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedIsExposureCompensationSupported, true, camera?.IsExposureCompensationSupported != null ? camera.IsExposureCompensationSupported.Value ? Context.Resources.GetString(Resource.String.YES) : Context.Resources.GetString(Resource.String.NO) : null);
                        // This uses the same signed format as the sensitivity range, so -2 to 2
                        // becomes "-2.00 to +2.00".
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedExposureRangeSupported, true, camera?.ExposureCompensationRangeSupported != null ? camera?.ExposureCompensationRangeSupported?.From.ToString("+0.00;-0.00") + " to " + camera?.ExposureCompensationRangeSupported?.To.ToString("+0.00;-0.00") : null);                                                
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedExposureCompensationStepping, true, camera?.ExposureCompensationStepping != null ? camera?.ExposureCompensationStepping?.ToString("f2") : null);
                        // Stepping and value are plain two-decimal numbers with no unit and no
                        // forced sign, so -0.5 becomes "-0.50".
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedExposureValue, true, camera?.ExposureCompensationValue != null ? camera?.ExposureCompensationValue?.ToString("f2") : null);
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedFocusAreasMaximumSupported, true, camera?.FocusAreasMaximumSupported != null ? camera.FocusAreasMaximumSupported?.ToString() : null);
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedMeteringAreasMaximumSupported, true, camera?.MeteringAreasMaximumSupported != null ? camera.MeteringAreasMaximumSupported?.ToString() : null);
                        // Both view angles get two decimals and a degree sign, so 65.5 becomes
                        // "65.50°".
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedViewAngleHorizontal, true, camera?.ViewAngleHorizontal != null ? camera.ViewAngleHorizontal?.ToString("f2") + "°" : null);
                        DataTabTable.SetValueCellValue(Context, cameraSection.CellAdvancedViewAngleVertical, true, camera?.ViewAngleVertical != null ? camera.ViewAngleVertical?.ToString("f2") + "°" : null);
                        // Set after the last permission-dependent cell, which closes the whole
                        // permission branch for this section.
                        cameraSection.HasFilledPermissionRequired = true;
                    }
                    else if (!hasCameraPermissions && !cameraSection.HasFilledPermissionRequiredMissing)
                    {
                        // Runs only when the snapshot lacks permission data and the permission is
                        // still denied. Every cell in the list receives the same call with false.
                        cameraSection.RequiresPermissionCells.ForEach(cell =>
                        {
                            DataTabTable.SetValueCellValue(Context, cell, false);
                        });

                        // This does not affect the later fill: once permission-dependent data
                        // arrives, the branch above still runs and overwrites these cells.
                        cameraSection.HasFilledPermissionRequiredMissing = true;
                    }
                }
            }
        }

        /// <summary>
        /// Reads the permission once for all sections. Each section is matched to the latest
        /// snapshot by IxronixId, and camera is null when that camera is no longer in the snapshot.
        /// </summary>
        private void UpdateUI()
        {
            // Read once per call and shared by all sections, so every section sees the same
            // permission state during one pass.
            var hasCameraPermissions = PermissionUtilities.HasPermission(Context, Android.Manifest.Permission.Camera);

            CameraSections.ForEach(cameraSection =>
            {
                // FirstOrDefault takes the first match if more than one camera has the same
                // IxronixId.
                var camera = LatestAllCamerasInformation?.IndividualCameraInformations?.FirstOrDefault(o => o.IxronixId == cameraSection.IxronixId);
                // Each call is a no-op for parts already filled, so repeated UpdateUI passes only
                // complete what is still missing.
                FillCameraValues(cameraSection, camera, hasCameraPermissions);
            });
        }

        /// <summary>
        /// All four conditions must hold: the data is loaded, the tab is active or forced, the
        /// permission is granted and no earlier pass has done this. Without force, an inactive tab
        /// is skipped.
        /// </summary>
        public override void Update(bool force)
        {
            if (HasInitialDataLoaded && (IsActive || force)
                && PermissionUtilities.HasPermission(Context, Android.Manifest.Permission.Camera)
                && !HasPermissionsChangedToAllow)
            {
                // The flag is set before refreshing, so a second Update while the refresh is in
                // progress does not start another one.
                HasPermissionsChangedToAllow = true;
                RefreshInternal(force);
            }
        }

        /// <summary>
        /// Reads the permission again and passes it, with force, to CameraInformation.Update. The
        /// callback swaps in the new snapshot and reruns UpdateUI. Before the initial data has
        /// loaded, the call does nothing.
        /// </summary>
        public void RefreshInternal(bool force)
        {
            if (HasInitialDataLoaded)
            {   
                var hasCameraPermissions = PermissionUtilities.HasPermission(Context, Android.Manifest.Permission.Camera);

                CameraInformation.Update(Context, force, hasCameraPermissions, () =>
                {
                    LatestAllCamerasInformation = CameraInformation.GetAllCamerasInformation();
                    UpdateUI();
                });
            }
        }

        /// <summary>
        /// The base refresh runs first. A camera reload follows only when the data is loaded and
        /// the tab is active, and it is never forced.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            if (HasInitialDataLoaded && IsActive)
            {
                RefreshInternal(false);
            }
        }

        /// <summary>
        /// Toggles Expanded, then sets the details visibility and the header colour to match: the
        /// details background when open, white when closed.
        /// </summary>
        private void OnCameraClick(CameraSection cameraSection)
        {
            cameraSection.Expanded = !cameraSection.Expanded;
            cameraSection.DetailsRow.Visibility = cameraSection.Expanded ? ViewStates.Visible : ViewStates.Gone;
            cameraSection.HeaderRow.SetBackgroundColor(cameraSection.Expanded ? new Android.Graphics.Color(Context.GetColorWrapper(Resource.Color.appDetailsBackground)) : Android.Graphics.Color.White);

            if (cameraSection.Expanded)
            {
                Refresh(); // refresh on opening UI section to reflect latest data
            }
        }

        /// <summary>
        /// Forces a camera refresh, then exports from DataView. The export captures whatever the
        /// cells hold at that point.
        /// </summary>
        public override Page Export()
        {
            base.Export();

            RefreshInternal(true);

            var page = DataExportUtilities.ExportMultiTable(Caption, DataView);
            // Every exported section gets the camera icon, no matter which camera it describes.
            page.Sections.ForEach(o => o.IconResourceId = Resource.Raw.ic_photo_camera_black_36dp);
            return page;
        }
    }
}
