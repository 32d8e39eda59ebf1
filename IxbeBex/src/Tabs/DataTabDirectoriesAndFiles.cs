/*
 * Shows device directory paths and the contents of a set of files as collapsible sections on a
 * tab. CreateView builds the container and asks DirectoriesAndFilesInformation to load data. Its
 * callback, OnInitialDataLoaded, adds one directories section and then one section per known file
 * to DataView, and sets HasInitialDataLoaded. Each section keeps its expanded state in an
 * ExpandableSection object, and a header click toggles the details row and the header background.
 * A file's content is read the first time its section is expanded, while LoadAll (used by Refresh
 * and Export) rewrites every file's content cell from refreshed data.
 */
using IxbeBex.Export.Entites;
using IxbeBex.Utilities;
using AndroidUtilities.Utilities;
using Android.Content;
using Android.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using TextView = Android.Widget.TextView;
using TableRow = Android.Widget.TableRow;
using TableLayout = Android.Widget.TableLayout;
using LinearLayout = Android.Widget.LinearLayout;
using Orientation = Android.Widget.Orientation;
using ImageButton = Android.Widget.ImageButton;
using ImageView = Android.Widget.ImageView;
using Color = Android.Graphics.Color;
using Toast = Android.Widget.Toast;
using ToastLength = Android.Widget.ToastLength;
using Typeface = Android.Graphics.Typeface;
using SystemInformation.DataProvider;

namespace IxbeBex.Tabs
{
    /// <summary>
    /// Context, DataView, IsActive, HasInitialDataLoaded and Caption are not declared here, so they
    /// come from the DataTab base.
    /// </summary>
    public class DataTabDirectoriesAndFiles : DataTab
    {
        /// <summary>
        /// The single source of the directory paths, the file list and file contents; it is created
        /// in the constructor and shared by every method below.
        /// </summary>
        private DirectoriesAndFilesInformation FilesInformation { get; }
        /// <summary>
        /// Holds one entry per file, in the same order as the file views added to DataView; LoadAll
        /// walks this list, so it does nothing while the list is still empty before the initial
        /// load.
        /// </summary>
        private List<ExpandableSectionFile> ExpandableSectionFiles { get; } = new List<ExpandableSectionFile>();
        private ExpandableSection ExpandableSectionDirectories { get; } = new ExpandableSection();

        public DataTabDirectoriesAndFiles(Context context) : base(context)
        {
            FilesInformation = new DirectoriesAndFilesInformation();
        }

        /// <summary>
        /// The container has to exist before loading, because the load callback adds views to
        /// DataView.
        /// </summary>
        protected override void CreateView(bool blockThread)
        {
            CreateContainer();
            FilesInformation.LoadInitialData(blockThread, OnInitialDataLoaded);
        }

        /// <summary>
        /// The directories section is added before any file section, and Export depends on that
        /// order: page section 0 is treated as directories and every later section as a file.
        /// </summary>
        private void OnInitialDataLoaded()
        {
            // Create sections (files view).
            foreach (DirectoriesAndFilesInformation.FileInformation fileInformation in FilesInformation.AllFileInformation)
            {
                // Only the filename is copied here; content is not read yet, Filled starts false,
                // and Cell stays unset until CreateFileDetailsView assigns it.
                ExpandableSectionFiles.Add(new ExpandableSectionFile()
                    {
                        Filename = fileInformation.Filename
                    });
            }

            // Create directory section.
            View directoriesView = CreateDirectoriesView(ExpandableSectionDirectories);
            DataView.AddView(directoriesView);

            // Create rows (files view).
            foreach (ExpandableSectionFile expandableSectionFile in ExpandableSectionFiles)
            {
                View row = CreateFileView(expandableSectionFile);
                DataView.AddView(row);
            }
            // Update returns early until this flag is set.
            HasInitialDataLoaded = true;
        }

        private View CreateDirectoriesView(ExpandableSection expandableSection)
        {
            TableRow directoriesRow = DataTabTable.CreateIconHeaderRow(Context, Context.GetDrawable(Resource.Drawable.ic_folder_black_36dp), null,
                "Directories");
            // Colours the header to match the current expanded state, so a section built already
            // expanded looks the same as one expanded by a click.
            if (expandableSection.Expanded) directoriesRow.SetBackgroundColor(new Color(ColorUtilities.GetColorWrapper(Context, Resource.Color.appDetailsBackground)));
            TableRow directoriesDetailsRow = CreateDirectoriesDetailsView(expandableSection);

            // Map row click to expand input
            directoriesRow.Click += (sender, e) => OnSectionDirectoriesClick(expandableSection, directoriesRow, directoriesDetailsRow);

            TableLayout result = new TableLayout(Context);
            // Lets column 1 take the remaining width of the row.
            result.SetColumnStretchable(1, true);
            // The top and bottom dividers wrap the header and details rows as one block.
            result.AddView(DataTabTable.CreateAppDividerTop(Context));
            result.AddView(directoriesRow);
            result.AddView(directoriesDetailsRow);
            result.AddView(DataTabTable.CreateAppDividerBottom(Context));
            return result;
        }

        /// <summary>
        /// Builds the details row from two tables, System and External. Any directory missing from
        /// the dictionary, or mapped to null, shows "-". For example, if ExternalDcim has no entry,
        /// GetValueOrDefault returns null and the DCIM row reads "-".
        /// </summary>
        private TableRow CreateDirectoriesDetailsView(ExpandableSection expandableSection)
        {
            TableRow directoriesDetails = DataTabTable.CreateAppDetailsRow(Context);
            directoriesDetails.Visibility = expandableSection.Expanded ? ViewStates.Visible : ViewStates.Gone;
            // Spanning two columns lets the details use the full width under the header's columns.
            LinearLayout linearLayout = DataTabTable.SetColSpan(new LinearLayout(Context), 2);
            linearLayout.Orientation = Orientation.Vertical;
            List<TableLayout> orderedTables = new List<TableLayout>();
            IReadOnlyDictionary<DirectoriesAndFilesInformation.OSDirectory, string> allDirectoriesInformation = FilesInformation.AllDirectoriesInformation;

            TableLayout systemDirView = DataTabTable.CreateAppDetailsSectionTable(Context, "System", 1);
            DataTabTable.AddDataRow(Context, systemDirView, DataTabTable.CreateDataRow(Context, "Root",
                allDirectoriesInformation.GetValueOrDefault(DirectoriesAndFilesInformation.OSDirectory.Root) ?? "-"));
            DataTabTable.AddDataRow(Context, systemDirView, DataTabTable.CreateDataRow(Context, "Data",
                allDirectoriesInformation.GetValueOrDefault(DirectoriesAndFilesInformation.OSDirectory.Data) ?? "-"));
            DataTabTable.AddDataRow(Context, systemDirView, DataTabTable.CreateDataRow(Context, "Download cache",
                allDirectoriesInformation.GetValueOrDefault(DirectoriesAndFilesInformation.OSDirectory.DownloadCache) ?? "-"));
            orderedTables.Add(systemDirView);

            TableLayout externalDirView = DataTabTable.CreateAppDetailsSectionTable(Context, "External", 1);
            DataTabTable.AddDataRow(Context, externalDirView, DataTabTable.CreateDataRow(Context, "Storage",
                allDirectoriesInformation.GetValueOrDefault(DirectoriesAndFilesInformation.OSDirectory.ExternalStorage) ?? "-"));
            DataTabTable.AddDataRow(Context, externalDirView, DataTabTable.CreateDataRow(Context, "Alarms",
                allDirectoriesInformation.GetValueOrDefault(DirectoriesAndFilesInformation.OSDirectory.ExternalAlarms) ?? "-"));
            DataTabTable.AddDataRow(Context, externalDirView, DataTabTable.CreateDataRow(Context, "DCIM",
                allDirectoriesInformation.GetValueOrDefault(DirectoriesAndFilesInformation.OSDirectory.ExternalDcim) ?? "-"));
            DataTabTable.AddDataRow(Context, externalDirView, DataTabTable.CreateDataRow(Context, "Documents",
                allDirectoriesInformation.GetValueOrDefault(DirectoriesAndFilesInformation.OSDirectory.ExternalDocuments) ?? "-"));
            DataTabTable.AddDataRow(Context, externalDirView, DataTabTable.CreateDataRow(Context, "Download",
                allDirectoriesInformation.GetValueOrDefault(DirectoriesAndFilesInformation.OSDirectory.ExternalDownload) ?? "-"));
            DataTabTable.AddDataRow(Context, externalDirView, DataTabTable.CreateDataRow(Context, "Movies",
                allDirectoriesInformation.GetValueOrDefault(DirectoriesAndFilesInformation.OSDirectory.ExternalMovies) ?? "-"));
            DataTabTable.AddDataRow(Context, externalDirView, DataTabTable.CreateDataRow(Context, "Music",
                allDirectoriesInformation.GetValueOrDefault(DirectoriesAndFilesInformation.OSDirectory.ExternalMusic) ?? "-"));
            DataTabTable.AddDataRow(Context, externalDirView, DataTabTable.CreateDataRow(Context, "Notifications",
                allDirectoriesInformation.GetValueOrDefault(DirectoriesAndFilesInformation.OSDirectory.ExternalNotifications) ?? "-"));
            DataTabTable.AddDataRow(Context, externalDirView, DataTabTable.CreateDataRow(Context, "Pictures",
                allDirectoriesInformation.GetValueOrDefault(DirectoriesAndFilesInformation.OSDirectory.ExternalPictures) ?? "-"));
            DataTabTable.AddDataRow(Context, externalDirView, DataTabTable.CreateDataRow(Context, "Podcasts",
                allDirectoriesInformation.GetValueOrDefault(DirectoriesAndFilesInformation.OSDirectory.ExternalPodcasts) ?? "-"));
            DataTabTable.AddDataRow(Context, externalDirView, DataTabTable.CreateDataRow(Context, "Ringtones",
                allDirectoriesInformation.GetValueOrDefault(DirectoriesAndFilesInformation.OSDirectory.ExternalRingtones) ?? "-"));
            orderedTables.Add(externalDirView);

            // A divider goes only between tables, never before the first: with two tables the
            // order is System, divider, External.
            for (int i = 0; i < orderedTables.Count; i++)
            {
                if (i > 0) linearLayout.AddView(DataTabTable.CreateAppDetailsSectionDivider(Context));
                linearLayout.AddView(orderedTables[i]);
            }
            directoriesDetails.AddView(linearLayout);
            return directoriesDetails;
        }

        private View CreateFileView(ExpandableSectionFile expandableSectionFile)
        {
            // Same layout as the directories header, but the title is the file's name.
            TableRow fileRow = DataTabTable.CreateIconHeaderRow(Context, Context.GetDrawable(Resource.Drawable.ic_baseline_insert_drive_file_black_36dp), null,
                expandableSectionFile.Filename);
            if (expandableSectionFile.Expanded) fileRow.SetBackgroundColor(new Color(ColorUtilities.GetColorWrapper(Context, Resource.Color.appDetailsBackground)));
            TableRow fileDetailsRow = CreateFileDetailsView(expandableSectionFile);

            // Map row click to expand input
            fileRow.Click += (sender, e) => OnSectionFileClick(expandableSectionFile, fileRow, fileDetailsRow);

            TableLayout result = new TableLayout(Context);
            result.SetColumnStretchable(1, true);
            result.AddView(DataTabTable.CreateAppDividerTop(Context));
            result.AddView(fileRow);
            result.AddView(fileDetailsRow);
            result.AddView(DataTabTable.CreateAppDividerBottom(Context));
            return result;
        }

        /// <summary>
        /// The operations table with the copy button comes first, then the content table. The out
        /// argument stores the content TextView in Cell. FillFileDetails, LoadAll and
        /// CopyToClipboard all use that cell later, so this method must have run for a section
        /// before any of them.
        /// </summary>
        private TableRow CreateFileDetailsView(ExpandableSectionFile expandableSectionFile)
        {
            TableRow fileDetails = DataTabTable.CreateAppDetailsRow(Context);
            fileDetails.Visibility = expandableSectionFile.Expanded ? ViewStates.Visible : ViewStates.Gone;
            LinearLayout linearLayout = DataTabTable.SetColSpan(new LinearLayout(Context), 2);
            linearLayout.Orientation = Orientation.Vertical;
            List<TableLayout> orderedTables = new List<TableLayout>()
            {
                    CreateFileDetailsOperations(expandableSectionFile)
            };

            TableLayout contentView = DataTabTable.CreateAppDetailsSectionTable(Context);
            DataTabTable.AddDataRow(Context, contentView, DataTabTable.CreateDataRow(Context, Context.Resources.GetString(Resource.String.content), out expandableSectionFile.Cell));
            // A monospace font keeps file text aligned; Export sets UseMonospaceFont on file
            // sections to match.
            expandableSectionFile.Cell.SetTypeface(Typeface.Monospace, Android.Graphics.TypefaceStyle.Normal);
            orderedTables.Add(contentView);

            for (int i = 0; i < orderedTables.Count; i++)
            {
                if (i > 0) linearLayout.AddView(DataTabTable.CreateAppDetailsSectionDivider(Context));
                linearLayout.AddView(orderedTables[i]);
            }

            fileDetails.AddView(linearLayout);
            return fileDetails;
        }

        /// <summary>
        /// A one-row table holding a clipboard button; the slate-gray filter tints the white icon
        /// so it shows on a light background.
        /// </summary>
        private TableLayout CreateFileDetailsOperations(ExpandableSectionFile expandableSectionFile)
        {
            TableLayout result = DataTabTable.CreateAppDetailsSectionTable(Context);
            TableRow tableRow = new TableRow(Context);
            ImageButton copyButton = new ImageButton(Context);
            copyButton.SetColorFilter(Color.SlateGray);
            copyButton.SetImageResource(Resource.Drawable.ic_clipboard_white_48dp);
            // Copies whatever the content cell shows at the moment of the click.
            copyButton.Click += (sender, e) => CopyToClipboard(expandableSectionFile);
            tableRow.AddView(copyButton);
            result.AddView(tableRow);
            return result;
        }

        /// <summary>
        /// Toggles the section and loads content only when expanding. The header colour is set
        /// after the await, so it changes once that load call returns.
        /// </summary>
        private async void OnSectionFileClick(ExpandableSectionFile expandableSection, View headerRow, View detailsSection)
        {
            expandableSection.Expanded = !expandableSection.Expanded;
            detailsSection.Visibility = expandableSection.Expanded ? ViewStates.Visible : ViewStates.Gone;
            // Passes false for blockThread when loading in response to a click.
            if (expandableSection.Expanded) await FillFileDetails(false, expandableSection);
            headerRow.SetBackgroundColor(expandableSection.Expanded ? new Color(ColorUtilities.GetColorWrapper(Context, Resource.Color.appDetailsBackground)) : Color.White);
        }

        /// <summary>
        /// Same toggle as for files but without loading; the directory paths were already written
        /// into the rows when the section was built.
        /// </summary>
        private void OnSectionDirectoriesClick(ExpandableSection expandableSection, View headerRow, View detailsSection)
        {
            expandableSection.Expanded = !expandableSection.Expanded;
            detailsSection.Visibility = expandableSection.Expanded ? ViewStates.Visible : ViewStates.Gone;
            headerRow.SetBackgroundColor(expandableSection.Expanded ? new Color(ColorUtilities.GetColorWrapper(Context, Resource.Color.appDetailsBackground)) : Color.White);
        }

        /// <summary>
        /// Filled is set before the await, so expanding again while a load is pending does not
        /// start a second load. Filled is never reset, so later expansions keep the existing text,
        /// and only LoadAll rewrites it.
        /// </summary>
        private async Task FillFileDetails(bool blockThread, ExpandableSectionFile expandableSection)
        {
            if (!expandableSection.Filled)
            {
                expandableSection.Filled = true;
                await FilesInformation.LoadFileDetails(blockThread, expandableSection.Filename, fileInformation =>
                {
                    // A null result or a file that does not exist shows the file-not-found string
                    // instead of content.
                    expandableSection.Cell.Text = fileInformation != null && fileInformation.Exists ? fileInformation.Content : Context.Resources.GetString(Resource.String.file_not_found);
                });
            }
        }

        /// <summary>
        /// The filename is the clip label and the cell text is the clip content. Any exception is
        /// swallowed, and because the toast comes after the copy, no toast appears when copying
        /// fails.
        /// </summary>
        private void CopyToClipboard(ExpandableSectionFile expandableSectionFile)
        {
            try
            {
                ClipboardUtilities.CopyStringToClipboard(Context,
                    expandableSectionFile.Filename, expandableSectionFile.Cell.Text);
                Toast.MakeText(Context, Context.Resources.GetString(Resource.String.text_copied_to_clipboard), ToastLength.Short).Show();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Refreshes the data, then matches each section to the new data by Filename. With
        /// duplicate names, FirstOrDefault takes the first match. A section whose name is no longer
        /// listed shows file-not-found. Filled is not set here, so a later first expansion still
        /// calls LoadFileDetails once.
        /// </summary>
        public void LoadAll()
        {
            FilesInformation.Refresh();
            IReadOnlyCollection<DirectoriesAndFilesInformation.FileInformation> allFileInformation = FilesInformation.AllFileInformation;
            foreach (ExpandableSectionFile expandableSectionFile in ExpandableSectionFiles)
            {
                DirectoriesAndFilesInformation.FileInformation fileInformation = allFileInformation.FirstOrDefault(o => o.Filename == expandableSectionFile.Filename);
                expandableSectionFile.Cell.Text = fileInformation != null && fileInformation.Exists ? fileInformation.Content : Context.Resources.GetString(Resource.String.file_not_found);
            }
        }

        /// <summary>
        /// Only the two guard checks run; nothing happens after them.
        /// </summary>
        public override void Update(bool force)
        {
            if (!HasInitialDataLoaded) return;
            if (!IsActive && !force) return;
        }

        /// <summary>
        /// The file contents are reloaded only while the tab is active.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();

            if (IsActive)
            {
                LoadAll();
            }
        }

        /// <summary>
        /// LoadAll runs first, so unexpanded file cells also hold current content before DataView
        /// is exported.
        /// </summary>
        public override Page Export()
        {
            base.Export();
            LoadAll();
            Page page = DataExportUtilities.ExportMultiTable(Caption, DataView);
            // Section 0 is the directories block, because OnInitialDataLoaded adds it before the
            // files.
            page.Sections[0].IconResourceId = Resource.Raw.ic_folder_black_36dp;
            foreach (Section fileSection in page.Sections.Skip(1))
            {
                fileSection.IconResourceId = Resource.Raw.ic_baseline_insert_drive_file_black_36dp;
                // Marks the first subsection of each file section to use a monospace font.
                fileSection.Sections[0].UseMonospaceFont = true;
            }
            return page;
        }

        /// <summary>
        /// Per-file state: Cell is the content TextView, and Filled records that content has
        /// already been requested once.
        /// </summary>
        private class ExpandableSectionFile : ExpandableSection
        {
            /// <summary>
            /// A field rather than a property, because it is passed as an out argument when the
            /// content row is created, and C# does not allow a property there.
            /// </summary>
            public TextView Cell;
            public string Filename { get; set; }
            public bool Filled { get; set; }
        }
    }
}
