using iText.Kernel.Colors;

namespace IxbeBex.Export.Typography
{
    /// <summary>
    /// The report's colours, matching the app's details colours (appDetailsBackground and
    /// appDetailsSectionBackground).
    /// </summary>
    public static class Color
    {
        /// <summary>
        /// The line under every data table row.
        /// </summary>
        public static readonly iText.Kernel.Colors.Color COLOR_DATATABLE_DIVIDER = new DeviceRgb(0xE0, 0xE0, 0xE0);

        /// <summary>
        /// The shading of every other data table row, starting with the first.
        /// </summary>
        public static readonly iText.Kernel.Colors.Color COLOR_DATATABLE_ROW_ODD = new DeviceRgb(0xF5, 0xF5, 0xF5);
    }
}
