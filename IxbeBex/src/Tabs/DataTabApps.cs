/*
 * Lists installed apps as one collapsible table per app inside the tab's data view, ordered by app
 * name, with a search field and a switch for system apps. Each table starts with only a header row
 * and a placeholder row; the first expand swaps in a details row of section tables, and an async
 * provider call then fills their cells through FillAppDetailsUI and marks the section Filled.
 * Refresh compares installed packages with the shown sections by package name, adds and removes
 * tables, and reports the difference in a toast. Framework type labels from every filled app share
 * one map, so marking a type highlights it in all apps at once. For export, LoadForExport builds
 * every details row and gathers missing details into a dictionary that UpdateUiForExport later
 * writes into the views and then clears.
 */
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Net;
using Android.OS;
using Android.Views;
using Android.Widget;
using IxbeBex.Controls;
using IxbeBex.Export;
using IxbeBex.Export.Entites;
using IxbeBex.Layouts;
using IxbeBex.Utilities;
using AndroidUtilities.Utilities;
using NorvoNex.Extensions;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SystemInformation.DataProvider;
using SystemInformation.Entities;
using SystemInformation.Types;
using SystemInformation.Utilities;
using Uri = Android.Net.Uri;

namespace IxbeBex.Tabs
{
    public class DataTabApps : DataTab
    {
        /// <summary>
        /// View references for one signature block; FillAppDetailsSignatures writes the signature
        /// at index i of AppDetails.AppSignatures into the block at index i of
        /// AppSectionSignatures.
        /// </summary>
        private class AppSectionSignature
        {
            public TextView CellFormat;
            public TextView CellAlgorithm;
            public TextView CellSerial;
            public TextView CellValidFrom;
            public TextView CellValidTo;
            public TextView CellIssuer;
            public TextView CellSubject;
        }

        /// <summary>
        /// Per-app state: the cells written by FillAppDetailsUI, the app's table in DataView and
        /// the flags for the lazily built details row. The Cell members are fields, not properties,
        /// because C# only lets fields and variables be passed as the out arguments of
        /// DataTabTable.CreateDataRow.
        /// </summary>
        private class AppSection
        {
            public TextView CellVersion;
            public TextView CellSdkVersionMinimum;
            public TextView CellSdkVersionTarget;
            public TextView CellInstallTime;
            public TextView CellUpdateTime;
            public TextView CellCategory;
            public TextView CellApk;
            public TextView CellIsApk64Bit;
            public TextView CellDirSource;
            public TextView CellDirData;
            public TextView CellDirNativeLibraries;
            public TableRow RowFrameworks;
            public TextView CellLibraries;
            public TextView CellSharedLibraries;
            public TextView CellActivities;
            public TextView CellProviders;
            public TextView CellReceivers;
            public TextView CellServices;
            public TextView CellRequestedPermissions;
            public TextView CellRequestedFeatures;
            public TextView CellEngine;
            public ImageView CellEngineIcon;

            /// <summary>
            /// Also the identity of the section: Refresh, search and FillExportSection match
            /// sections by AppDetails.PackageName and sort them by AppDetails.Name.
            /// </summary>
            public AppInformation.AppDetails AppDetails { get; set; }
            public LinearLayout DetailsSectionContainer { get; set; }
            public TableLayout LayoutTable { get; set; }
            /// <summary>
            /// Turns true only at the end of FillAppDetailsUI; FillAppDetails and OnAppClick skip
            /// the load while it is set.
            /// </summary>
            public bool Filled { get; set; }
            public bool Expanded { get; set; }
            public TableRow IconHeaderRow { get; set; }
            /// <summary>
            /// Null until CreateAppDetailsRowOnDemand first runs for this section, from a click or
            /// from LoadForExport.
            /// </summary>
            public TableRow DetailsRow { get; set; }
            /// <summary>
            /// Holds the details row's slot in LayoutTable until the real row is built, then is set
            /// to null.
            /// </summary>
            public TableRow DetailsRowPlaceHolder { get; set; }

            /// <summary>
            /// Grows by one block for each signature beyond those already shown and never shrinks,
            /// so a later fill reuses the existing blocks.
            /// </summary>
            public List<AppSectionSignature> AppSectionSignatures { get; set; } = new List<AppSectionSignature>();
        }

        /// <summary>
        /// These two headings are shared by the section builders and FillExportSection, which finds
        /// the exported sections by title, so both sides must use the same constant.
        /// </summary>
        private const string TABLE_HEADING_DEVELOPMENT = "Development";
        private const string TABLE_HEADING_DIRECTORIES = "Directories";

        private AppInformation AppsInformation { get; set; }
        public int NumberOfApps
        {
            get
            {
                return AppSectionList.Count;
            }
        }
        public int NumberOfLoadedApps
        {
            get
            {
                // Sections filled in the UI plus export entries whose details have arrived.
                // Example: 10 sections, 3 filled, and 7 export entries of which 4 have data, gives
                // 3 + 4 = 7; with no export running the second term is 0.
                return AppSectionList.Count(o => o.Filled) + (LoadedAppDetailsForExport?.Where(o => o.Value != null).Count() ?? 0);
            }
        }
        public bool IsWaitingForExportLoad
        {
            get
            {
                // True while any section seeded by LoadForExport still waits for its callback;
                // false when no export dictionary exists.
                return LoadedAppDetailsForExport?.Any(o => o.Value == null) ?? false;
            }
        }
        /// <summary>
        /// Used only by Refresh to filter the list; the initial load adds every app AppsInformation
        /// returns.
        /// </summary>
        public bool IncludeSystemApps { get; set; } = false;

        /// <summary>
        /// Keyed by framework type across all apps, so one key holds labels from many sections;
        /// queues are created on first use and only grow as more apps are filled.
        /// </summary>
        private ConcurrentDictionary<AppFrameworkType, ConcurrentQueue<TextView>> AppFrameworkTypeLabels { get; set; } = new ConcurrentDictionary<AppFrameworkType, ConcurrentQueue<TextView>>();
        /// <summary>
        /// Type whose labels are shown selected; Unknown means none is marked.
        /// </summary>
        private AppFrameworkType CurrentMarkedAppFrameworkType;
        private List<AppSection> AppSectionList { get; } = new List<AppSection>();
        /// <summary>
        /// Null outside an export. Each key is a section that was unfilled when LoadForExport
        /// began, and its value stays null until the provider callback delivers the details.
        /// </summary>
        private ConcurrentDictionary<AppSection, AppInformation.AppDetails> LoadedAppDetailsForExport;

        public DataTabApps(Context context) : base(context)
        {
            AppsInformation = new AppInformation(context);
        }
        protected override void CreateView(bool blockThread)
        {
            // Wires the search field to OnSearchValueChange and the system-app switch to
            // OnIncludeSystemAppsChange.
            CreateContainer(true, OnSearchValueChange, OnIncludeSystemAppsChange);
            // blockThread is handed to the provider; the app tables appear only once
            // OnInitialDataLoaded is called back.
            AppsInformation.LoadInitialData(Context, blockThread, OnInitialDataLoaded);
        }
        private void OnInitialDataLoaded()
        {
            // The list is ordered once here, so each AddAppView call passes sort false and simply
            // appends the table at its list index.
            AppsInformation.InstalledApps.OrderBy(app => app.Name).ToList().ForEach(app => AddAppView(app, false));
            HasInitialDataLoaded = true;
        }
        public override void Refresh()
        {
            base.Refresh();
            // Only the visible tab reloads; base.Refresh runs either way.
            if (IsActive)
            {
                AppsInformation.Refresh(Context, IncludeSystemApps);
                // A lazy query, evaluated again by each Any and ToList below; it only reads
                // AppsInformation, so the section changes below do not alter it.
                IEnumerable<AppInformation.AppDetails> installApps = AppsInformation.InstalledApps.Where(o => (!o.IsSystemApp || IncludeSystemApps));
                // ToList fixes the set of new apps before AddAppView starts growing
                // AppSectionList.
                List<AppInformation.AppDetails> newApps = installApps.Where(app => (!AppSectionList.Any(tabapp => tabapp.AppDetails.PackageName == app.PackageName))).ToList();
                newApps.ForEach(o => AddAppView(o, true));
                // ToList is needed because RemoveAppView removes from AppSectionList, and removing
                // while Where is still enumerating that list would throw
                // InvalidOperationException.
                List<AppSection> removedAppSections = AppSectionList.Where(tabapp => !installApps.Any(app => (app.PackageName == tabapp.AppDetails.PackageName))).ToList();
                removedAppSections.ForEach(removedAppSection => RemoveAppView(removedAppSection));
                string toastMessage = "";
                if (newApps.Count >= 1)
                {
                    // Example: 2 new apps and 1 removed app give "2 new apps found", then a
                    // newline and "1 app removed"; the plural "s" is added only for counts of 2 or
                    // more.
                    toastMessage += string.Format("{0} new app{1} found", newApps.Count, newApps.Count >= 2 ? "s" : "");
                }
                if (removedAppSections.Count >= 1)
                {
                    toastMessage += (!string.IsNullOrEmpty(toastMessage) ? "\n" : "") + string.Format("{0} app{1} removed", removedAppSections.Count, removedAppSections.Count >= 2 ? "s" : "");
                }
                if (string.IsNullOrEmpty(toastMessage))
                {
                    toastMessage = "No changes";
                }
                Toast.MakeText(Context, toastMessage, ToastLength.Short).Show();
            }
        }
        /// <summary>
        /// Appends the section, optionally re-sorts by name, then inserts the table into DataView
        /// at the section's index in the list, so a new app lands between its alphabetical
        /// neighbours.
        /// </summary>
        private void AddAppView(AppInformation.AppDetails app, bool sort)
        {
            AppSection appSection = CreateAppView(app);
            AppSectionList.Add(appSection);
            if (sort)
            {
                // string.CompareTo compares with the current culture, the same ordering OrderBy
                // used in the initial load.
                AppSectionList.Sort((a, b) => (a.AppDetails.Name.CompareTo(b.AppDetails.Name)));
            }
            int insertIndex = AppSectionList.IndexOf(appSection);
            DataView.AddView(appSection.LayoutTable, insertIndex);
        }
        /// <summary>
        /// Drops the section from the list and its table from DataView; any labels it added to
        /// AppFrameworkTypeLabels stay in their queues.
        /// </summary>
        private void RemoveAppView(AppSection removedAppSection)
        {
            AppSectionList.Remove(removedAppSection);
            DataView.RemoveView(removedAppSection.LayoutTable);
        }
        private void OnSearchValueChange(string value)
        {
            // A blank value shows every table; otherwise a table stays visible when the value
            // occurs in its app name or package name, ignoring case. Example: "cam" keeps an app
            // named "Camera" and hides one named "Clock".
            AppSectionList.ForEach(appSection => appSection.LayoutTable.Visibility = string.IsNullOrWhiteSpace(value) || appSection.AppDetails.Name.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) >= 0 || (appSection.AppDetails.PackageName.IndexOf(value, StringComparison.CurrentCultureIgnoreCase) >= 0)
                ? ViewStates.Visible
                : ViewStates.Gone);
        }
        /// <summary>
        /// When the tab is not active, Refresh does nothing, so the switch then only stores the
        /// flag.
        /// </summary>
        private void OnIncludeSystemAppsChange(bool includeSystemApps)
        {
            IncludeSystemApps = includeSystemApps;
            Refresh();
        }
        private AppSection CreateAppView(AppInformation.AppDetails app)
        {
            // The gather generation goes to the header only when it is positive; otherwise null is
            // passed.
            TableRow iconHeaderRow = DataTabTable.CreateIconHeaderRow(Context, app.Icon, app.IconAsBitmap, app.Name, app.PackageName, app.IsSystemApp, app.GatherGeneration > 0 ? app.GatherGeneration : null);
            AppSection appSection = new AppSection()
            {
                AppDetails = app,
                Expanded = false,
                IconHeaderRow = iconHeaderRow
            };
            // An empty row holding the slot where CreateAppDetailsRowOnDemand later puts the
            // details row.
            appSection.DetailsRowPlaceHolder = new TableRow(Context);
            // The handler captures this section, so each header toggles only its own app.
            iconHeaderRow.Click += (sender, e) => OnAppClick(appSection);
            TableLayout appLayout = new TableLayout(Context);
            appLayout.SetColumnStretchable(1, true);
            appLayout.AddView(DataTabTable.CreateAppDividerTop(Context));
            appLayout.AddView(iconHeaderRow);
            // The placeholder sits at index 2, after the top divider and the header;
            // CreateAppDetailsRowOnDemand finds it by that index.
            appLayout.AddView(appSection.DetailsRowPlaceHolder);
            appLayout.AddView(DataTabTable.CreateAppDividerBottom(Context));
            appSection.LayoutTable = appLayout;
            return appSection;
        }
        /// <summary>
        /// Builds the details row with all thirteen fixed section tables in a vertical container;
        /// signature sections are appended later by CreateAppDetailsSignatures.
        /// </summary>
        private TableRow CreateAppDetailsView(AppSection appSection)
        {
            TableRow detailsRow = DataTabTable.CreateAppDetailsRow(Context);
            // Starts hidden so that the first toggle in OnAppClick makes it visible.
            detailsRow.Visibility = ViewStates.Gone;
            appSection.DetailsSectionContainer = new LinearLayout(Context).SetColSpan(2);
            appSection.DetailsSectionContainer.Orientation = Orientation.Vertical;
            List<TableLayout> appDetailSections = new List<TableLayout>();
            appDetailSections.Add(CreateAppDetailsOperations(appSection));
            appDetailSections.Add(CreateAppDetailsBasic(appSection));
            appDetailSections.Add(CreateAppDetailsEngine(appSection));
            appDetailSections.Add(CreateAppDetailsFrameworks(appSection));
            appDetailSections.Add(CreateAppDetailsDirectories(appSection));
            appDetailSections.Add(CreateAppDetailsLibraries(appSection));
            appDetailSections.Add(CreateAppDetailsSharedLibraries(appSection));
            appDetailSections.Add(CreateAppDetailsActivities(appSection));
            appDetailSections.Add(CreateAppDetailsProviders(appSection));
            appDetailSections.Add(CreateAppDetailsReceivers(appSection));
            appDetailSections.Add(CreateAppDetailsServices(appSection));
            appDetailSections.Add(CreateAppDetailsRequestedPermissions(appSection));
            appDetailSections.Add(CreateAppDetailsRequestedFeatures(appSection));
            // Puts a divider before every section except the first, so 13 sections get 12
            // dividers.
            for (int i = 0; i < appDetailSections.Count; i++)
            {
                if (i > 0)
                {
                    appSection.DetailsSectionContainer.AddView(DataTabTable.CreateAppDetailsSectionDivider(Context));
                }
                appSection.DetailsSectionContainer.AddView(appDetailSections[i]);
            }
            detailsRow.AddView(appSection.DetailsSectionContainer);
            return detailsRow;
        }
        /// <summary>
        /// One row of image buttons, each bound to this section: settings, uninstall (only below
        /// Android O), start, store page and manifest.
        /// </summary>
        private TableLayout CreateAppDetailsOperations(AppSection appSection)
        {
            TableLayout sectionTable = DataTabTable.CreateAppDetailsSectionTable(Context);
            TableRow operationsRow = new TableRow(Context);

            ImageButton buttonSettings = new ImageButton(Context);
            // The slate gray tint is only applied on Android N and later; older versions show the
            // drawable untinted.
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                buttonSettings.SetColorFilter(Color.SlateGray);
            }
            buttonSettings.SetImageResource(Resource.Drawable.ic_settings_applications_black_24dp);
            buttonSettings.Click += (sender, e) => OpenAppSettings(appSection);
            operationsRow.AddView(buttonSettings);

            // The uninstall button is only created below Android O, so newer versions show four
            // buttons instead of five.
            if (Build.VERSION.SdkInt < BuildVersionCodes.O)
            {
                ImageButton buttonUninstall = new ImageButton(Context);
                if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
                {
                    buttonUninstall.SetColorFilter(Color.SlateGray);
                }
                buttonUninstall.SetImageResource(Resource.Drawable.ic_delete_forever_white_48dp);
                buttonUninstall.Click += (sender, e) => UninstallApp(appSection);
                operationsRow.AddView(buttonUninstall);
            }

            ImageButton buttonStart = new ImageButton(Context);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                buttonStart.SetColorFilter(Color.SlateGray);
            }
            buttonStart.SetImageResource(Resource.Drawable.ic_play_circle_filled_white_48dp);
            buttonStart.Click += (sender, e) => StartApp(appSection);
            operationsRow.AddView(buttonStart);

            ImageButton buttonOpenPlaystore = new ImageButton(Context);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                buttonOpenPlaystore.SetColorFilter(Color.SlateGray);
            }
            buttonOpenPlaystore.SetImageResource(Resource.Drawable.playstore_icon);
            buttonOpenPlaystore.Click += (sender, e) => OpenPlayStore(appSection);
            operationsRow.AddView(buttonOpenPlaystore);

            ImageButton buttonShowManifest = new ImageButton(Context);
            if (Build.VERSION.SdkInt >= BuildVersionCodes.N)
            {
                buttonShowManifest.SetColorFilter(Color.SlateGray);
            }
            buttonShowManifest.SetImageResource(Resource.Drawable.manifest_48dp);
            buttonShowManifest.Click += (sender, e) => ShowManifest(appSection);
            operationsRow.AddView(buttonShowManifest);

            sectionTable.AddView(operationsRow);

            return sectionTable;
        }
        private TableLayout CreateAppDetailsBasic(AppSection appSection)
        {
            TableLayout sectionTable = DataTabTable.CreateAppDetailsSectionTable(Context, "Basic information", 1);


            // Every value starts empty; FillAppDetailsUI writes the real text once details are
            // loaded.
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Version", "", out appSection.CellVersion));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "SDK Target", "", out appSection.CellSdkVersionTarget));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "SDK Minimum", "", out appSection.CellSdkVersionMinimum));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Installed", "", out appSection.CellInstallTime));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Updated", "", out appSection.CellUpdateTime));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Category", "", out appSection.CellCategory));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Apk", "", out appSection.CellApk));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "64 bit", "", out appSection.CellIsApk64Bit), true);
            return sectionTable;
        }
        private TableLayout CreateAppDetailsEngine(AppSection appSection)
        {
            TableLayout sectionTable = DataTabTable.CreateAppDetailsSectionTable(Context, TABLE_HEADING_DEVELOPMENT, 1);
            // The engine row carries a third view, the engine icon, which FillAppDetailsUI sets
            // and FillExportSection reads back as a bitmap.
            TableRow engineRow = DataTabTable.CreateDataRow(Context, "Engine", "", out appSection.CellEngine);
            appSection.CellEngineIcon = new ImageView(Context);
            // Right padding of 48 and bottom padding of 16 set the icon apart from the text
            // column.
            appSection.CellEngineIcon.SetPadding(0, 0, 48, 16);
            appSection.CellEngineIcon.SetGravity(GravityFlags.Right);
            engineRow.AddView(appSection.CellEngineIcon);
            DataTabTable.AddDataRow(Context, sectionTable, engineRow, true);
            return sectionTable;
        }
        private TableLayout CreateAppDetailsFrameworks(AppSection appSection)
        {
            TableLayout sectionTable = DataTabTable.CreateAppDetailsSectionTable(Context, "Frameworks Detected", 1);
            // Left empty here; FillAppDetailsFrameworks adds either a framework table or an empty
            // value cell.
            appSection.RowFrameworks = new TableRow(Context);
            sectionTable.AddView(appSection.RowFrameworks);
            return sectionTable;
        }
        private TableLayout CreateAppDetailsDirectories(AppSection appSection)
        {
            TableLayout sectionTable = DataTabTable.CreateAppDetailsSectionTable(Context, TABLE_HEADING_DIRECTORIES, 1);
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Source", "", out appSection.CellDirSource));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Data", "", out appSection.CellDirData));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Libraries", "", out appSection.CellDirNativeLibraries), true);
            return sectionTable;
        }
        private TableLayout CreateAppDetailsLibraries(AppSection appSection)
        {
            TableLayout sectionTable = DataTabTable.CreateAppDetailsSectionTable(Context, "Libraries", 0);
            // The caption-less CreateDataRow overload yields a row with only a value cell, which
            // holds the whole sorted list.
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "", out appSection.CellLibraries), true);
            return sectionTable;
        }
        private TableLayout CreateAppDetailsSharedLibraries(AppSection appSection)
        {
            TableLayout sectionTable = DataTabTable.CreateAppDetailsSectionTable(Context, "Shared Libraries", 0);
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "", out appSection.CellSharedLibraries), true);
            return sectionTable;
        }
        private TableLayout CreateAppDetailsActivities(AppSection appSection)
        {
            TableLayout sectionTable = DataTabTable.CreateAppDetailsSectionTable(Context, "Activities", 0);
            TableRow row = DataTabTable.CreateDataRow(Context, "", out appSection.CellActivities);
            DataTabTable.AddDataRow(Context, sectionTable, row, true);
            return sectionTable;
        }
        private TableLayout CreateAppDetailsReceivers(AppSection appSection)
        {
            TableLayout sectionTable = DataTabTable.CreateAppDetailsSectionTable(Context, "Receivers", 0);
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "", out appSection.CellReceivers), true);
            return sectionTable;
        }
        private TableLayout CreateAppDetailsProviders(AppSection appSection)
        {
            TableLayout sectionTable = DataTabTable.CreateAppDetailsSectionTable(Context, "Providers", 0);
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "", out appSection.CellProviders), true);
            return sectionTable;
        }
        private TableLayout CreateAppDetailsServices(AppSection appSection)
        {
            TableLayout sectionTable = DataTabTable.CreateAppDetailsSectionTable(Context, "Services", 0);
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "", out appSection.CellServices), true);
            return sectionTable;
        }
        private TableLayout CreateAppDetailsRequestedPermissions(AppSection appSection)
        {
            TableLayout sectionTable = DataTabTable.CreateAppDetailsSectionTable(Context, "Requested Permissions", 0);
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "", out appSection.CellRequestedPermissions), true);
            return sectionTable;
        }
        private TableLayout CreateAppDetailsRequestedFeatures(AppSection appSection)
        {
            TableLayout sectionTable = DataTabTable.CreateAppDetailsSectionTable(Context, "Requested Features", 0);
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "", out appSection.CellRequestedFeatures), true);
            return sectionTable;
        }
        /// <summary>
        /// Adds one more signature block; it appends straight to DetailsSectionContainer, so it can
        /// only run after CreateAppDetailsView has built that container.
        /// </summary>
        private void CreateAppDetailsSignatures(AppSection appSection)
        {
            TableLayout sectionTable = DataTabTable.CreateAppDetailsSectionTable(Context, "Signature", 1);
            AppSectionSignature appSectionSignature = new AppSectionSignature();
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Format", "", out appSectionSignature.CellFormat));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Algorithm", "", out appSectionSignature.CellAlgorithm));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Serial", "", out appSectionSignature.CellSerial));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Issuer", "", out appSectionSignature.CellIssuer));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Subject", "", out appSectionSignature.CellSubject));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Issued", "", out appSectionSignature.CellValidFrom));
            DataTabTable.AddDataRow(Context, sectionTable, DataTabTable.CreateDataRow(Context, "Expires", "", out appSectionSignature.CellValidTo));
            // Added before the views so the block's index matches the signature index
            // FillAppDetailsSignatures is working on.
            appSection.AppSectionSignatures.Add(appSectionSignature);
            appSection.DetailsSectionContainer.AddView(DataTabTable.CreateAppDetailsSectionDivider(Context));
            appSection.DetailsSectionContainer.AddView(sectionTable);
        }
        private void CreateAppDetailsRowOnDemand(AppSection appSection)
        {
            // The null check keeps this idempotent, so clicks and LoadForExport can both call it
            // without building a second row.
            if (appSection.DetailsRow == null)
            {
                appSection.DetailsRow = CreateAppDetailsView(appSection);
                // The placeholder's parent is the app's own LayoutTable built in CreateAppView.
                ViewGroup appDetailsRowPlaceHolderParentTable = (appSection.DetailsRowPlaceHolder.Parent as ViewGroup);
                int appDetailsRowPlaceholderIndex = appDetailsRowPlaceHolderParentTable.IndexOfChild(appSection.DetailsRowPlaceHolder);
                appDetailsRowPlaceHolderParentTable.RemoveView(appSection.DetailsRowPlaceHolder);
                // Inserting at the placeholder's index keeps the details row between the header
                // and the bottom divider.
                appDetailsRowPlaceHolderParentTable.AddView(appSection.DetailsRow, appDetailsRowPlaceholderIndex);
                appSection.DetailsRowPlaceHolder = null;
            }
        }
        /// <summary>
        /// An async void click handler: it builds the details row if needed, flips visibility and
        /// header colour, and on the first expand awaits the detail load.
        /// </summary>
        private async void OnAppClick(AppSection appSection)
        {
            CreateAppDetailsRowOnDemand(appSection);
            // Visibility is taken from the old Expanded value before it is flipped, so a collapsed
            // section becomes visible and an expanded one becomes Gone.
            appSection.DetailsRow.Visibility = appSection.Expanded ? ViewStates.Gone : ViewStates.Visible;
            appSection.Expanded = !appSection.Expanded;
            appSection.IconHeaderRow.SetBackgroundColor(appSection.Expanded ? new Color(ColorUtilities.GetColorWrapper(Context, Resource.Color.appDetailsBackground)) : Color.White);
            // Details load only when expanding a section not yet Filled; collapsing never loads.
            if (appSection.Expanded && !appSection.Filled)
            {
                await FillAppDetails(false, appSection);
            }
        }
        private void OnFrameworkTypeLabelboxClick(AppFrameworkType appFrameworkType)
        {
            SetFrameworkTypeLabelboxState(appFrameworkType, false);
        }
        /// <summary>
        /// With reApply false this is a toggle: it clears the labels of the marked type, marks the
        /// labels of the clicked type unless it was already marked, and stores the new mark, where
        /// a second click on the same type gives Unknown. With reApply true it only re-marks the
        /// current type's labels, which covers labels just created for a newly filled app. Unknown is
        /// never used as a key, because no labels are stored under it.
        /// </summary>
        private void SetFrameworkTypeLabelboxState(AppFrameworkType appFrameworkType, bool reApply)
        {
            // Example with reApply false: nothing marked, click type A marks A's labels and stores
            // A; click A again clears A and stores Unknown; click B while A is marked clears A,
            // marks B and stores B. The dictionary key always exists here, because a marked type
            // comes from a clicked label that was queued before its handler was attached.
            if (!reApply && CurrentMarkedAppFrameworkType != AppFrameworkType.Unknown)
            {
                foreach (TextView labelButton in AppFrameworkTypeLabels[CurrentMarkedAppFrameworkType])
                {
                    labelButton.SetLabelBoxSelected(false);
                }
            }
            if (reApply || (CurrentMarkedAppFrameworkType != appFrameworkType))
            {
                if (appFrameworkType != AppFrameworkType.Unknown)
                {
                    foreach (TextView labelButton in AppFrameworkTypeLabels[appFrameworkType])
                    {
                        labelButton.SetLabelBoxSelected(true);
                    }
                }
            }
            if (!reApply)
            {
                CurrentMarkedAppFrameworkType = (CurrentMarkedAppFrameworkType == appFrameworkType) ? AppFrameworkType.Unknown : appFrameworkType;
            }
        }
        /// <summary>
        /// blockThread false from clicks; the provider calls FillAppDetailsUI with the loaded
        /// details.
        /// </summary>
        private async Task FillAppDetails(bool blockThread, AppSection appSection)
        {
            if (!appSection.Filled)
            {
                await SystemInformation.DataProvider.AppInformation.FillDetails(blockThread, Context, appSection.AppDetails, app => FillAppDetailsUI(appSection, app));
            }
        }
        private void FillAppDetailsUI(AppSection appSection, AppInformation.AppDetails app)
        {

            string appSdkVersionTargetCodename = OsUtilities.ApiVersionToCodename(app.SdkVersionTarget);
            string appSdkVersionMinimumCodename = OsUtilities.ApiVersionToCodename(app.SdkVersionMinimum);
            // Example: version name "1.2" and code 12 give "1.2 (12)"; a null code leaves empty
            // parentheses.
            appSection.CellVersion.Text = app.VersionName + " (" + app.VersionCode?.ToString() + ")";
            // ' ' + "(" concatenates a char with a string, giving " (". Example: target 33 with a
            // codename shows "33 (codename)", without one just "33"; a missing value shows "-".
            appSection.CellSdkVersionTarget.Text = app.SdkVersionTarget.HasValue ? string.Format("{0}{1}", app.SdkVersionTarget.Value, !string.IsNullOrEmpty(appSdkVersionTargetCodename) ? ' ' + "(" + appSdkVersionTargetCodename + ")" : "") : "-";
            appSection.CellSdkVersionMinimum.Text = app.SdkVersionMinimum.HasValue ? string.Format("{0}{1}", app.SdkVersionMinimum.Value, !string.IsNullOrEmpty(appSdkVersionMinimumCodename) ? ' ' + "(" + appSdkVersionMinimumCodename + ")" : "") : "-";
            appSection.CellInstallTime.Text = !app.InstallTime.HasValue ? "-" : DateTimeUtilties.UnixTimeStampToDateTime(app.InstallTime.Value).ToString();
            // An update time equal to the install time shows "-", so only a later update is
            // listed.
            appSection.CellUpdateTime.Text = (!app.UpdateTime.HasValue || (app.UpdateTime == app.InstallTime)) ? "-" : DateTimeUtilties.UnixTimeStampToDateTime(app.UpdateTime.Value).ToString();
            appSection.CellCategory.Text = AppCategoryUtilities.AppCategoryToString(app.Category) ?? "-";
            // Sizes are bytes divided by 1048576 with two decimals; 5242880 bytes shows "5.00
            // MB.". Several APKs are separated by a blank line.
            appSection.CellApk.Text = app.Apks.Count >= 1 ? string.Join(System.Environment.NewLine + System.Environment.NewLine, app.Apks.Select((AppInformation.AppDetailsApk appApk) => appApk.ApkName + " (" + (appApk.ApkSize / 1048576f).ToString("f2") + " MB.)")) : "-";
            // The 64 bit answer comes from the first APK only.
            appSection.CellIsApk64Bit.Text = app.Apks.Count >= 1 ? (app.Apks.First().IsApk64Bit ? "Yes" : "No") : "-";
            appSection.CellDirSource.Text = app.Apks.Count >= 1 ? string.Join(System.Environment.NewLine + System.Environment.NewLine, app.Apks.Select((AppInformation.AppDetailsApk appApk) => appApk.DirectoryPublicSource)) : "-";
            appSection.CellDirData.Text = app.DirectoryData ?? "-";
            appSection.CellDirNativeLibraries.Text = app.DirectoryNativeLibrary ?? "-";
            // Each list is sorted and put one item per line; a null or empty list shows "-".
            appSection.CellLibraries.Text = app.Libraries != null && app.Libraries.Count >= 1 ? string.Join(System.Environment.NewLine, app.Libraries.OrderBy(o => o)) : "-";
            appSection.CellSharedLibraries.Text = app.SharedLibraries != null && app.SharedLibraries.Count >= 1 ? string.Join(System.Environment.NewLine, app.SharedLibraries.OrderBy(o => o)) : "-";
            appSection.CellActivities.Text = app.Activities != null && app.Activities.Count >= 1 ? string.Join(System.Environment.NewLine, app.Activities.OrderBy(o => o)) : "-";
            appSection.CellReceivers.Text = app.Receivers != null && app.Receivers.Count >= 1 ? string.Join(System.Environment.NewLine, app.Receivers.OrderBy(o => o)) : "-";
            appSection.CellProviders.Text = app.Providers != null && app.Providers.Count >= 1 ? string.Join(System.Environment.NewLine, app.Providers.OrderBy(o => o)) : "-";
            appSection.CellServices.Text = app.Services != null && app.Services.Count >= 1 ? string.Join(System.Environment.NewLine, app.Services.OrderBy(o => o)) : "-";
            appSection.CellRequestedPermissions.Text = app.RequestedPermissions != null && app.RequestedPermissions.Count >= 1 ? string.Join(System.Environment.NewLine, app.RequestedPermissions.OrderBy(o => o)) : "-";
            appSection.CellRequestedFeatures.Text = app.RequestedFeatures != null && app.RequestedFeatures.Count >= 1 ? string.Join(System.Environment.NewLine, app.RequestedFeatures.OrderBy(o => o)) : "-";
            // With an unknown engine the engine cell keeps the empty text set at creation and no
            // icon is shown.
            if (app.AppEngine != AppEngine.Unknown)
            {
                appSection.CellEngine.Text = app.AppEngine.Description() + (!string.IsNullOrWhiteSpace(app.AppEngineVersion) ? " (" + app.AppEngineVersion + ")" : "");
                appSection.CellEngineIcon.SetImageDrawable(Utilities.AppEngineUtilities.GetEngineIcon(Context, app.AppEngine));
            }
            FillAppDetailsFrameworks(appSection);
            FillAppDetailsSignatures(appSection);
            // Set last, after frameworks and signatures have been written.
            appSection.Filled = true;
        }
        /// <summary>
        /// Builds one row per detected framework, sorted by description: the caption, a flow of
        /// clickable type labels and an icon column. Labels are registered in
        /// AppFrameworkTypeLabels so the shared mark can reach them.
        /// </summary>
        private void FillAppDetailsFrameworks(AppSection appSection)
        {
            if (appSection.AppDetails.AppFrameworks != null && appSection.AppDetails.AppFrameworks.Any())
            {
                TableLayout frameworkTable = new TableLayout(Context);
                frameworkTable.SetColumnStretchable(0, true);
                frameworkTable.SetWeight(1);
                List<AppFramework> appFrameworks = appSection.AppDetails.AppFrameworks.OrderBy(o => o.Description()).ToList();
                for (int frameworkIndex = 0; frameworkIndex < appFrameworks.Count; frameworkIndex++)
                {
                    AppFramework appFramework = appFrameworks[frameworkIndex];
                    List<AppFrameworkType> appFrameworkTypes = SystemInformation.Utilities.AppFrameworkUtilities.GetAppFrameworkTypes(appFramework);
                    Drawable appFrameworkIcon = global::IxbeBex.Utilities.AppFrameworkUtilities.GetAppFrameworkIcon(Context, appFramework);
                    TableRow dataRow = new TableRow(Context);
                    LinearLayout linearLayout = new LinearLayout(Context);
                    linearLayout.Orientation = Orientation.Vertical;
                    linearLayout.SetPadding(16, 0, 0, 0);
                    TextView cellCaption = DataTabTable.CreateValueCell(Context, appFramework.Description());
                    // Left padding goes to zero because the enclosing vertical layout already
                    // indents by 16.
                    cellCaption.SetPadding(0, cellCaption.PaddingTop, cellCaption.PaddingRight, cellCaption.PaddingBottom);
                    // The export reads the name from the first group of the left cell, so the
                    // caption sits in a group of its own.
                    LinearLayout captionLayout = new LinearLayout(Context);
                    captionLayout.AddView(cellCaption);
                    linearLayout.AddView(captionLayout);
                    IxronixFlowLayout.LayoutParams ixronixFlowLayoutParams = new IxronixFlowLayout.LayoutParams(16, 16);
                    IxronixFlowLayout tagFlowLayout = new IxronixFlowLayout(Context);
                    foreach (AppFrameworkType frameworkType in appFrameworkTypes)
                    {
                        TextView cellFrameworkTypeLabel = DataTabTable.CreateLabelBox(Context, frameworkType.Description(), ixronixFlowLayoutParams);
                        // TryAdd creates the queue only for the first label of a type; TryGetValue
                        // then returns that same queue for every label.
                        AppFrameworkTypeLabels.TryAdd(frameworkType, new ConcurrentQueue<TextView>());
                        AppFrameworkTypeLabels.TryGetValue(frameworkType, out ConcurrentQueue<TextView> cellFrameworkTypeLabelList);
                        cellFrameworkTypeLabelList.Enqueue(cellFrameworkTypeLabel);
                        // The foreach variable is a fresh copy for each iteration, so each label
                        // reports its own type.
                        cellFrameworkTypeLabel.Click += (sender, e) => OnFrameworkTypeLabelboxClick(frameworkType);
                        tagFlowLayout.AddView(cellFrameworkTypeLabel);
                    }
                    linearLayout.AddView(tagFlowLayout);
                    // An ImageView is added even without an icon, so every row keeps two columns.
                    ImageView imageView = new ImageView(Context);
                    if (appFrameworkIcon != null)
                    {
                        imageView.SetImageDrawable(appFrameworkIcon);
                        imageView.SetPadding(0, 16, 48, 16);
                        imageView.SetGravity(GravityFlags.Right);
                    }
                    dataRow.AddView(linearLayout);
                    dataRow.AddView(imageView);
                    // True only for the last framework row.
                    DataTabTable.AddDataRow(Context, frameworkTable, dataRow, frameworkIndex == appFrameworks.Count - 1);
                }
                // Re-marks the current type so the labels just created match the highlight already
                // shown elsewhere.
                SetFrameworkTypeLabelboxState(CurrentMarkedAppFrameworkType, true);
                appSection.RowFrameworks.AddView(frameworkTable);
            }
            else
            {
                // With no frameworks the row still gets an empty value cell.
                appSection.RowFrameworks.AddView(DataTabTable.CreateValueCell(Context, ""));
            }
        }
        private void FillAppDetailsSignatures(AppSection appSection)
        {
            // A null list gives a null count, and null >= 1 is false, so nothing is written.
            if (appSection.AppDetails.AppSignatures?.Count >= 1)
            {
                for (int signatureIndex = 0; signatureIndex < appSection.AppDetails.AppSignatures.Count; signatureIndex++)
                {
                    // Builds blocks only for signatures that have none yet; existing blocks are
                    // overwritten.
                    if (signatureIndex >= appSection.AppSectionSignatures.Count)
                    {
                        CreateAppDetailsSignatures(appSection);
                    }
                    SecurityUtilities.AppSignature appSignature = appSection.AppDetails.AppSignatures[signatureIndex];
                    AppSectionSignature appSectionSignature = appSection.AppSectionSignatures[signatureIndex];
                    appSectionSignature.CellFormat.SetValueCellValue(appSignature.Format);
                    appSectionSignature.CellAlgorithm.SetValueCellValue(appSignature.KeyAlgorithm);
                    appSectionSignature.CellSerial.SetValueCellValue(appSignature.Serial);
                    appSectionSignature.CellValidFrom.SetValueCellValue(appSignature.ValidFrom);
                    appSectionSignature.CellValidTo.SetValueCellValue(appSignature.Expires);
                    appSectionSignature.CellIssuer.SetValueCellValue(appSignature.Issuer);
                    appSectionSignature.CellSubject.SetValueCellValue(appSignature.Subject);
                }
            }
        }
        /// <summary>
        /// Opens the system app details screen for the package through a "package:" URI; any
        /// exception from the launch is caught and nothing is shown.
        /// </summary>
        private void OpenAppSettings(AppSection appSection)
        {
            try
            {
                using (Intent intent = new Intent())
                {
                    intent.SetAction(global::Android.Provider.Settings.ActionApplicationDetailsSettings);
                    intent.AddCategory(Intent.CategoryDefault);
                    intent.SetData(Uri.Parse("package:" + appSection.AppDetails.PackageName));
                    // Starting an activity from a Context that is not an Activity requires
                    // NewTask; NoHistory and ExcludeFromRecents keep the settings screen out of
                    // the back stack and recents list.
                    intent.AddFlags(ActivityFlags.NewTask);
                    intent.AddFlags(ActivityFlags.NoHistory);
                    intent.AddFlags(ActivityFlags.ExcludeFromRecents);
                    Context.StartActivity(intent);
                }
            }
            catch (System.Exception e)
            {
            }
        }
        /// <summary>
        /// Tries the store app URI first and the web page second; the break after a successful
        /// StartActivity skips the second try, while an exception moves on to it.
        /// </summary>
        private void OpenPlayStore(AppSection appSection)
        {
            string[] uriData = new string[]
            {
                "market://details?id=" + appSection.AppDetails.PackageName,
                "https://play.google.com/store/apps/details?id=" + appSection.AppDetails.PackageName
            };
            foreach (string uriString in uriData)
            {
                try
                {
                    using (Intent intent = new Intent())
                    {
                        intent.SetAction(global::Android.Content.Intent.ActionView);
                        intent.SetData(Uri.Parse(uriString));
                        intent.SetFlags(ActivityFlags.NewTask);
                        Context.StartActivity(intent);
                        break;
                    }
                }
                catch (System.Exception e)
                {
                }
            }
        }
        private void ShowManifest(AppSection appSection)
        {
            string outManifest = null;
            // Stops at the first APK whose source path yields a manifest.
            foreach (AppInformation.AppDetailsApk appApk in appSection.AppDetails.Apks)
            {
                // Get manifest from first apk available
                if (ApkFile.ReadManifest(appApk.DirectoryPublicSource, out outManifest))
                {
                    break;
                }
            }
            // When no APK gives a manifest, a toast reports that the file was not found and no
            // popup opens.
            if (string.IsNullOrEmpty(outManifest))
            {
                Toast.MakeText(Context, Resource.String.file_not_found, ToastLength.Short).Show();
                return;
            }
            PopupTextDialog.ShowTextPopup(TabView, "AndroidManifest.xml", outManifest);
        }
        private void StartApp(AppSection appSection)
        {
            try
            {
                // GetLaunchIntentForPackage returns null for packages without a launcher activity;
                // StartActivity then throws and the catch drops the exception, so the button does
                // nothing.
                Intent intent = Context.PackageManager.GetLaunchIntentForPackage(appSection.AppDetails.PackageName);
                Context.StartActivity(intent);
            }
            catch (System.Exception e)
            {
            }
        }
        private void UninstallApp(AppSection appSection)
        {
            try
            {
                using (Intent intent = new Intent())
                {
                    // ActionDelete with the "package:" URI asks the system to uninstall this
                    // package.
                    intent.SetAction(global::Android.Content.Intent.ActionDelete);
                    intent.SetFlags(ActivityFlags.NewTask);
                    intent.SetData(Uri.Parse("package:" + appSection.AppDetails.PackageName));
                    Context.StartActivity(intent);
                }
            }
            catch (System.Exception e)
            {
            }
        }

        /// <summary>
        /// Prepares every app for export without expanding anything: builds all details rows so
        /// each cell exists, then starts a detail load for each unfilled section. The dictionary
        /// links the calls: this method seeds it, the callbacks fill it, IsWaitingForExportLoad and
        /// NumberOfLoadedApps read it, and UpdateUiForExport applies and clears it.
        /// </summary>
        public void LoadForExport()
        {
            base.Export();
            // Create ui elements
            AppSectionList.ForEach(app => CreateAppDetailsRowOnDemand(app));
            // Load data
            List<AppSection> unfilledAppSectionList = AppSectionList.Where(o => !o.Filled).ToList();
            // A new dictionary replaces any earlier one, so entries from a previous export are
            // dropped.
            LoadedAppDetailsForExport = new ConcurrentDictionary<AppSection, AppInformation.AppDetails>();

            // All keys are seeded with null before any load starts, so IsWaitingForExportLoad is
            // true from the first check on.
            foreach (AppSection appSection in unfilledAppSectionList)
            {
                LoadedAppDetailsForExport.TryAdd(appSection, null);
            }
            foreach (AppSection appSection in unfilledAppSectionList)
            {
                // The returned task is not awaited; each callback only stores data and leaves
                // writing the views to UpdateUiForExport.
                AppInformation.FillDetails(false, Context, appSection.AppDetails, app =>
                {
                    // Update data; a callback that comes after UpdateUiForExport ended the
                    // export finds no dictionary and records nothing.
                    LoadedAppDetailsForExport?.TryUpdate(appSection, app, null);
                });
            }
        }
        /// <summary>
        /// Writes every delivered result into its section through FillAppDetailsUI, which also sets
        /// Filled; sections still null are skipped and stay unfilled.
        /// </summary>
        public void UpdateUiForExport()
        {
            if (LoadedAppDetailsForExport != null)
            {
                foreach (KeyValuePair<AppSection, AppInformation.AppDetails> appUpdate in LoadedAppDetailsForExport)
                {
                    // Update ui
                    if (appUpdate.Value != null)
                    {
                        FillAppDetailsUI(appUpdate.Key, appUpdate.Value);
                    }
                }
            }
            LoadedAppDetailsForExport = null;
        }
        public override void Update(bool force)
        {
            if (HasInitialDataLoaded && (IsActive || force))
            {
                // Do nothing now!
            }
        }
        public override global::IxbeBex.Export.Entites.Page Export()
        {
            return null;
        }
        /// <summary>
        /// Enriches an export section for one app, matched by comparing its SubTitle with package
        /// names while ignoring case; an unmatched section is left as it is.
        /// </summary>
        private void FillExportSection(Section pdfSectionApp)
        {
            AppSection appSection = AppSectionList.FirstOrDefault(o => o.AppDetails.PackageName.Equals(pdfSectionApp.SubTitle, StringComparison.InvariantCultureIgnoreCase));
            if (appSection != null)
            {
                // The app icon is copied onto the exported section.
                pdfSectionApp.IconAsBitmap = appSection.AppDetails?.IconAsBitmap;
                Section developmentSection = pdfSectionApp.Sections.FirstOrDefault(subsection => subsection.Title == TABLE_HEADING_DEVELOPMENT);
                // The Development table holds exactly one entry, the engine row, which receives
                // the engine icon bitmap.
                if (developmentSection != null && developmentSection.Entries?.Count == 1)
                {
                    // The icon becomes null when no drawable is set or when the drawable is not a
                    // BitmapDrawable.
                    developmentSection.Entries[0].IconAsBitmap = (appSection.CellEngineIcon?.Drawable as BitmapDrawable)?.Bitmap;
                }
                Section directoriesSection = pdfSectionApp.Sections.FirstOrDefault(subsection => subsection.Title == TABLE_HEADING_DIRECTORIES);
                // Directory paths are long, so any Directories section with entries gets a wide
                // value column.
                if (directoriesSection != null && directoriesSection.Entries?.Count >= 1)
                {
                    directoriesSection.HasWideValueColumn = true;
                }
            }
        }
    }
}
