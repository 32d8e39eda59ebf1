using Android.Content;
using Android.Widget;

namespace IxbeBex.Utilities;

/// <summary>
/// A key/value row of a data table. Child 0 is the key TextView and child 1 the value TextView;
/// DataExportUtilities reads them back by these positions. A row may get further children after
/// those two (an icon, for example), which the export leaves out.
/// </summary>
public class DataTableRow : TableRow
{
    public DataTableRow(Context context, TextView keyCell, TextView valueCell) : base(context)
    {
        AddView(keyCell);
        AddView(valueCell);
    }
}
