/*
 * Turns the app's data tabs into an export Document of Pages, Sections and Entries by reading
 * values back out of the on-screen view hierarchy. The apps tab is handled on its own through
 * PreloadDataForExport and UpdateUiForExport. GatherDataForExport walks every other tab in catalog
 * order, calling each tab's Export and chaining the next tab through a delayed Handler post, so a
 * status message can be reported between tabs. The public Export* methods each build one Page from
 * a view tree of a specific shape, pull key/value text through ParseDataTableRow, and skip views
 * that do not match that shape.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Views;
using Android.Widget;
using IxbeBex.Export.Entites;
using IxbeBex.Tabs;
using NorvoNex.Extensions;

namespace IxbeBex.Utilities;

public class DataExportUtilities
{
    /// <summary>
    /// The catalog must contain a DataTabApps; otherwise FirstOrDefault yields null and the call
    /// throws. The apps tab is left out of GatherDataForExport, so this method and
    /// UpdateUiForExport are its only export steps here.
    /// </summary>
    public static void PreloadDataForExport(DataTabCatalog dataTabCatalog)
    {
        ((dataTabCatalog.DataTabs.FirstOrDefault(o => o is DataTabApps)) as DataTabApps).LoadForExport();
    }

    /// <summary>
    /// Same lookup and precondition as PreloadDataForExport.
    /// </summary>
    public static void UpdateUiForExport(DataTabCatalog dataTabCatalog)
    {
        ((dataTabCatalog.DataTabs.FirstOrDefault(o => o is DataTabApps)) as DataTabApps).UpdateUiForExport();
    }

    /// <summary>
    /// Starts the export chain at index 0 over every tab except the apps tab, keeping catalog
    /// order. The catalog needs at least one such tab, because the first step indexes the list
    /// directly. onDone receives the finished Document, and onStatusChange is called between tabs
    /// but not after the last one.
    /// </summary>
    public static void GatherDataForExport(Context context, DataTabCatalog dataTabCatalog, Action<string> onStatusChange, Action<Document> onDone)
    {
        Document doc = new Document();
        List<DataTab> dataTabs = dataTabCatalog.DataTabs.Where(o => !(o is DataTabApps)).ToList();

        GatherDataForExport(context, doc, dataTabs, 0, onStatusChange, onDone);
    }

    /// <summary>
    /// Exports one tab per call and then either finishes or schedules itself for index + 1. Example
    /// with three tabs: tab 0 is exported and its caption reported, tab 1 follows 500 ms later, and
    /// tab 2 another 500 ms later, after which onDone fires. That makes two status messages in all,
    /// each naming the tab just exported.
    /// </summary>
    private static void GatherDataForExport(Context context, Document doc, List<DataTab> dataTabs, int index, Action<string> onStatusChange, Action<Document> onDone)
    {
        DataTab dataTab = dataTabs[index];
        Page page = dataTab.Export();

        doc.Pages.Add(page);

        if (index == dataTabs.Count - 1)
        {
            onDone(doc);
        }
        else
        {
            onStatusChange(context.Resources.GetString(Resource.String.export_tab).Replace("%tab%", dataTab.Caption));

            // A Handler built without a Looper binds to the calling thread's looper, so the
            // starting thread must have one, and every later step runs on that same thread.
            // Posting hands control back to the looper between tabs, so the reported status can be
            // drawn.
            Handler handler = new Handler();

            handler.PostDelayed(() =>
            {
                GatherDataForExport(context, doc, dataTabs, index + 1, onStatusChange, onDone);
            }, 500);
        }
    }

    /// <summary>
    /// Reads a row whose first two children are TextViews: the first gives the key and the second
    /// the value. A value whose text is exactly "Show" is exported as an empty string; every other
    /// value is kept as is.
    /// </summary>
    private static Entry ParseDataTableRow(DataTableRow row)
    {
        var entry = new Entry
        {
            Key = (row.GetChildAt(0) as TextView).Text,
            Value = (row.GetChildAt(1) as TextView).Text
        };

        entry.Value = entry.Value switch
        {
            "Show" => "",
            _ => entry.Value
        };

        return entry;
    }

    /// <summary>
    /// Builds a page with exactly one section from the TableLayout that must be dataView's first
    /// child. Each DataTableRow becomes an entry and other rows are skipped. With a null dataView,
    /// or a first child that is not a TableLayout, ChildCount is null, j &lt; null is false, and
    /// the page keeps one empty section.
    /// </summary>
    public static Page ExportStandardTable(string title, ViewGroup? dataView)
    {
        var page = new Page
        {
            Title = title
        };
        var section = page.Sections.AddAndGet(new Section());
        var tableLayout = dataView?.GetChildAt(0) as TableLayout;

        for (var j = 0; j < tableLayout?.ChildCount; j++)
        {
            if (tableLayout != null)
            {
                if (tableLayout.GetChildAt(j) is DataTableRow row)
                {
                    var entry = ParseDataTableRow(row);
                    section.Entries.Add(entry);
                }
            }
        }
        
        return page;
    }

    /// <summary>
    /// Reads each child of dataView as a table block and gives it its own section, in order. A
    /// block is read only when it is a TableLayout with exactly four children, and of those only
    /// the second (header row) and third (data row) are used. A block that does not match still
    /// leaves its empty section on the page.
    /// </summary>
    public static Page ExportMultiTable(string title, ViewGroup? dataView)
    {
        var page = new Page
        {
            Title = title
        };

        for (var i = 0; i < dataView?.ChildCount; i++)
        {
            var section = page.Sections.AddAndGet(new Section());
            
            if (dataView?.GetChildAt(i) is TableLayout table && table.ChildCount == 4)
            {
                var tableRowHeader = table?.GetChildAt(1) as TableRow;
                var tableRowData = table?.GetChildAt(2) as TableRow;

                if (tableRowHeader is { ChildCount: 2 })
                {
                    var tableLayoutHeader = tableRowHeader.GetChildAt(1) as ViewGroup;

                    // The header's second cell is a group whose first TextView gives the section
                    // title and whose optional second TextView gives the subtitle, which defaults
                    // to an empty string.
                    section.Title = (tableLayoutHeader?.GetChildAt(0) as TextView)?.Text;
                    section.SubTitle = tableLayoutHeader is { ChildCount: >= 2 } 
                        ? (tableLayoutHeader.GetChildAt(1) as TextView)?.Text 
                        : "";
                }

                if (tableRowData is { ChildCount: 1 })
                {
                    // The data row's single child holds one group per sub-table, and each of those
                    // groups becomes a subsection.
                    var viewGroupData = tableRowData.GetChildAt(0) as ViewGroup;

                    for (var j = 0; j < viewGroupData?.ChildCount; j++)
                    {
                        var subSection = section.Sections.AddAndGet(new Section());
                        var viewGroupTable = viewGroupData.GetChildAt(j) as ViewGroup;

                        for (var k = 0; k < viewGroupTable?.ChildCount; k++)
                        {
                            if (viewGroupTable.GetChildAt(k) is DataTableRow row)
                            {
                                var entry = ParseDataTableRow(row);
                                subSection.Entries.Add(entry);
                            }
                            else
                            {
                                // A child that is not a DataTableRow is read only if it is a group
                                // with exactly one child. A TextView there becomes the subsection
                                // title when it comes first and a heading entry otherwise; any
                                // other single child is read as a TableLayout of framework rows.
                                var viewGroup = viewGroupTable.GetChildAt(k) as ViewGroup;

                                if (viewGroup is { ChildCount: 1 })
                                {
                                    if (viewGroup.GetChildAt(0) is TextView)
                                    {
                                        if (k == 0)
                                        {
                                            subSection.Title = (viewGroup.GetChildAt(0) as TextView)?.Text;
                                        }
                                        else
                                        {
                                            var entry = subSection.Entries.AddAndGet(new Entry());
                                            entry.Key = (viewGroup.GetChildAt(0) as TextView)?.Text;
                                            entry.IsHeading = true;
                                        }
                                    }
                                    else
                                    {
                                        var tableLayout = viewGroup.GetChildAt(0) as TableLayout;

                                        for (var l = 0; l < tableLayout?.ChildCount; l++)
                                        {
                                            var view = tableLayout.GetChildAt(l) as TableRow;

                                            if (view is { ChildCount: 2 })
                                            {
                                                // A framework row needs exactly two cells. The first
                                                // holds, nested one level deeper, the name TextView
                                                // and a group of label TextViews. The second is an
                                                // ImageView whose bitmap is kept only when its
                                                // drawable is a BitmapDrawable.
                                                var entry = subSection.Entries.AddAndGet(new Entry());
                                                entry.IsFramework = true;
                                                entry.Key = ((((view.GetChildAt(0) as ViewGroup)?.GetChildAt(0) as ViewGroup)?.GetChildAt(0) as TextView))?.Text;
                                                entry.IconAsBitmap = ((view.GetChildAt(1) as ImageView)?.Drawable as BitmapDrawable)?.Bitmap;

                                                var viewGroupFrameworkData = (view.GetChildAt(0) as ViewGroup)?.GetChildAt(1) as ViewGroup;

                                                for (var m = 0; m < viewGroupFrameworkData?.ChildCount; m++)
                                                {
                                                    // A label child that is not a TextView adds a null
                                                    // label rather than being skipped.
                                                    entry.Labels.Add((viewGroupFrameworkData.GetChildAt(m) as TextView)?.Text);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }

                        // Runs after every sub-table, dropping subsections that have no title, no
                        // entries and no nested sections, including the one just built.
                        section.Sections.RemoveAll(o => string.IsNullOrEmpty(o.Title) && o.Entries.Count == 0 && o.Sections.Count == 0);
                    }
                }
            }
        }

        return page;
    }

    /// <summary>
    /// Skips dataView's first child, exports each later child with ExportMultiTable, then appends
    /// the sections of every later page to the first page, which is returned with its title.
    /// Example: children [header, A, B] give pages from A and B, and the result holds A's sections
    /// followed by B's. dataView needs at least two children, because pages[0] is read without a
    /// check.
    /// </summary>
    public static Page ExportMultiTabAndMultiTable(string title, ViewGroup? dataView)
    {
        List<Page> pages = new List<Page>();
        Page firstPage;

        for (var i = 1; i < dataView?.ChildCount; i++)
        {
            ViewGroup? itemView = dataView?.GetChildAt(i) as ViewGroup;
            Page page = ExportMultiTable(title, itemView);

            pages.Add(page);
        }

        firstPage = pages[0];

        for (var i = 1; i < pages.Count; i++)
        {
            firstPage.Sections.AddRange(pages[i].Sections);
        }

        return firstPage;
    }
}
