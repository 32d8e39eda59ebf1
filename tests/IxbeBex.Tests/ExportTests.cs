/*
 * Tests the export path, which reads the app's on-screen tables back into Page, Section and Entry
 * objects, and tests the Report class, which turns a Document into a PDF. The table tests build
 * views with the same DataTabTable factories the tabs use, so the readers meet real layout shapes.
 * These cover a plain key/value table, expandable sections with nested tables, and a tabbed page
 * of lists. The report test writes a PDF to the temp folder and advances the UI queue so the
 * queued steps run. It then extracts the PDF's text with the pdftotext tool and checks titles,
 * entries and footers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Android.Content;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using IxbeBex.Export;
using IxbeBex.Export.Entites;
using IxbeBex.Utilities;
using Xunit;

namespace IxbeBex.Tests
{
    [Collection("Device")]
    public class ExportTests
    {
        /// <summary>
        /// xUnit makes a new class instance for each test, so each test gets a freshly reset device
        /// through this field initializer.
        /// </summary>
        private readonly Context context = TestDevice.Use();

        [Fact]
        public void StandardTableReaderGivesBackEachKeyValueRow()
        {
            // The exporter takes a container holding the table, not the table itself.
            var dataView = new LinearLayout(context);
            var table = DataTabTable.CreateStandardTabTable(context);
            DataTabTable.AddDataRow(context, table, DataTabTable.CreateDataRow(context, "Model", "Pixel 7"));
            DataTabTable.AddDataRow(context, table, DataTabTable.CreateDataRow(context, "Build properties", "Show"));
            // The out overload builds a single-cell row; the reader must skip it.
            DataTabTable.AddDataRow(context, table, DataTabTable.CreateDataRow(context, "a message across both columns", out _));
            // This row's value is null, and the expectation shows it read back as an empty string.
            DataTabTable.AddDataRow(context, table, DataTabTable.CreateDataRow(context, "Serial", null), true);
            dataView.AddView(table);

            // The reader pairs the first and second cells of each two-cell row in order, giving
            // one section of entries under the given title.
            var page = DataExportUtilities.ExportStandardTable("Device", dataView);
            Assert.Equal("Device", page.Title);
            // A "Show" button caption is no value; one-cell rows and dividers are left out.
            Assert.Equal(new[] { ("Model", "Pixel 7"), ("Build properties", ""), ("Serial", "") },
                Assert.Single(page.Sections).Entries.Select(o => (o.Key, o.Value)));
            // A null view still gives exactly one section, with no entries, rather than none or an
            // exception.
            Assert.Empty(Assert.Single(DataExportUtilities.ExportStandardTable("Empty", null).Sections).Entries);
        }

        /// <summary>An expandable section as the tabs build it: divider, header, details row, divider.</summary>
        private TableLayout ExpandableSection(string name, string details, params TableLayout[] tables)
        {
            // The section is built in the shape the reader walks: top divider, header row with
            // name and details, details row, bottom divider.
            var section = new TableLayout(context);
            section.AddView(DataTabTable.CreateAppDividerTop(context));
            section.AddView(DataTabTable.CreateIconHeaderRow(context, null, name: name, details: details));
            var detailsRow = DataTabTable.CreateAppDetailsRow(context);
            // With no tables, the details row stays empty, as for the Light section in the
            // multi-table test.
            if (tables.Length > 0)
            {
                // The container spans both table columns so the nested tables fill the row.
                var container = DataTabTable.SetColSpan(new LinearLayout(context) { Orientation = Orientation.Vertical }, 2);
                for (var i = 0; i < tables.Length; i++)
                {
                    // Dividers go only between tables, never before the first one, and the reader
                    // must not turn them into empty subsections.
                    if (i > 0) container.AddView(DataTabTable.CreateAppDetailsSectionDivider(context));
                    container.AddView(tables[i]);
                }
                detailsRow.AddView(container);
            }
            section.AddView(detailsRow);
            section.AddView(DataTabTable.CreateAppDividerBottom(context));
            return section;
        }

        /// <summary>
        /// A null value adds a heading row instead of a key/value row, and the reader returns such
        /// rows with IsHeading set.
        /// </summary>
        private TableLayout SectionTable(string title, params (string Key, string Value)[] rows)
        {
            // The title passed here becomes the subsection title that the reader reports.
            var table = DataTabTable.CreateAppDetailsSectionTable(context, title, 1);
            foreach (var (key, value) in rows)
            {
                if (value == null) table.AddView(DataTabTable.CreateAppDetailsSectionHeading(context, key));
                else DataTabTable.AddDataRow(context, table, DataTabTable.CreateDataRow(context, key, value));
            }
            return table;
        }

        [Fact]
        public void MultiTableReadersGiveBackSectionsSubsectionsAndHeadings()
        {
            var dataView = new LinearLayout(context);
            // The accelerometer gets two subsections; the second begins with a heading row
            // followed by one value row.
            dataView.AddView(ExpandableSection("Accelerometer", "BMI160",
                SectionTable("Basic information", ("Vendor", "Bosch")),
                SectionTable("Values", ("Measured acceleration", null), ("X", "0.1000 m/s²"))));
            // A section with null details and no tables comes back with an empty SubTitle and no
            // subsections.
            dataView.AddView(ExpandableSection("Light", null));

            var page = DataExportUtilities.ExportMultiTable("Sensors", dataView);
            Assert.Equal(2, page.Sections.Count);
            var accelerometer = page.Sections[0];
            Assert.Equal(("Accelerometer", "BMI160"), (accelerometer.Title, accelerometer.SubTitle));
            // The gap between the two tables gives no empty subsection.
            Assert.Equal(new[] { "Basic information", "Values" }, accelerometer.Sections.Select(o => o.Title));
            Assert.Equal(("Vendor", "Bosch"), (accelerometer.Sections[0].Entries.Single().Key, accelerometer.Sections[0].Entries.Single().Value));
            var values = accelerometer.Sections[1].Entries;
            Assert.Equal(("Measured acceleration", true), (values[0].Key, values[0].IsHeading));
            Assert.Equal(("X", "0.1000 m/s²", false), (values[1].Key, values[1].Value, values[1].IsHeading));
            Assert.Equal(("Light", "", 0), (page.Sections[1].Title, page.Sections[1].SubTitle, page.Sections[1].Sections.Count));

            // The codecs tab: a selector first, then one list of sections per codec type, merged into one page.
            var tabs = new LinearLayout(context);
            // The first child is the selector row of buttons. The multi-tab reader must skip it
            // and read every later child as a list of expandable sections.
            var selector = new LinearLayout(context);
            selector.AddView(new Button(context) { Text = "Video" });
            selector.AddView(new Button(context) { Text = "Audio" });
            tabs.AddView(selector);
            foreach (var names in new[] { new[] { "c2.video.decoder" }, new[] { "c2.audio.aac", "c2.audio.opus" } })
            {
                var list = new LinearLayout(context);
                foreach (var name in names) list.AddView(ExpandableSection(name, null, SectionTable("Basic information", ("Name", name))));
                tabs.AddView(list);
            }
            var codecs = DataExportUtilities.ExportMultiTabAndMultiTable("Codecs", tabs);
            Assert.Equal("Codecs", codecs.Title);
            // Sections from all lists are joined in order: the single video codec first, then the
            // two audio codecs.
            Assert.Equal(new[] { "c2.video.decoder", "c2.audio.aac", "c2.audio.opus" }, codecs.Sections.Select(o => o.Title));
        }

        [Fact]
        public void ReportWritesTitleHeadingsEntriesAndPageFooters()
        {
            // The two-page document has one plain section and one section with a subtitle. That
            // section holds a nested section whose last entry has labels in place of a value.
            var document = new Document { Title = "IxbeBex report" };
            var device = new Page { Title = "Device" };
            var display = new Section { Title = "Display" };
            display.Entries.Add(new Entry { Key = "Model", Value = "Pixel 7" });
            // The PDF text is expected to show this value as "36.5 °C".
            display.Entries.Add(new Entry { Key = "Temperature", Value = "36.5 ℃" });
            device.Sections.Add(display);
            var sensors = new Page { Title = "Sensors" };
            var light = new Section { Title = "Light", SubTitle = "Ambient light sensor" };
            var lightValues = new Section { Title = "Values" };
            lightValues.Entries.Add(new Entry { Key = "Illuminance", Value = "120 lx" });
            // The labels are expected in the output joined by a comma and a space, "Ads, Misc".
            lightValues.Entries.Add(new Entry { Key = "Modes", Labels = { "Ads", "Misc" } });
            light.Sections.Add(lightValues);
            sensors.Sections.Add(light);
            document.Pages.Add(device);
            document.Pages.Add(sensors);

            // The process id in the file name keeps concurrent test processes from writing to the
            // same file.
            var file = Path.Combine(Path.GetTempPath(), "ixbebex-report-" + Environment.ProcessId + ".pdf");
            var statuses = new List<string>();
            var done = 0;
            // The queue is emptied first so that only the report's own queued steps run when it is
            // advanced.
            UiQueue.Reset();
            // Each progress message goes to statuses, and the completion callback increments done.
            new Report(context).CreateAndSaveDocument(context, document, file, statuses.Add, () => done++);
            // The next tab follows on the UI queue.
            UiQueue.Advance(2000);
            // done reaches 1 only if every queued page step finished within the 2000 ms advance,
            // and exactly once.
            Assert.Equal(1, done);
            Assert.Contains("Creating PDF: Sensors", statuses);

            var text = PdfText(file);
            // The file is deleted before the assertions, so a failing check does not leave it
            // behind.
            File.Delete(file);
            // The page titles, section titles, subtitle, keys and values from both pages must all
            // appear in the extracted text.
            foreach (var expected in new[] { "IxbeBex report", "Device", "Display", "Model", "Pixel 7", "36.5 °C", "Sensors", "Light", "Ambient light sensor", "Illuminance", "120 lx", "Ads, Misc" })
            {
                Assert.Contains(expected, text);
            }
            // The footer of every page counts the final total; pdftotext prints "1 / 2" as "1/2".
            Assert.Equal(new[] { "1/2", "2/2" }, Regex.Matches(text, @"(?m)^\s*(\d+)\s*/\s*(\d+)\s").Select(m => m.Groups[1].Value + "/" + m.Groups[2].Value));
        }

        private static string PdfText(string file)
        {
            // -layout keeps each footer on a line of its own, which lets the footer regex anchor
            // at the line start. The trailing "-" sends the text to standard output.
            var start = new ProcessStartInfo("pdftotext", $"-layout \"{file}\" -") { RedirectStandardOutput = true, UseShellExecute = false };
            using var process = Process.Start(start);
            var text = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            // A nonzero exit, such as an unreadable PDF, fails the test.
            Assert.Equal(0, process.ExitCode);
            return text;
        }
    }
}
