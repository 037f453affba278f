/*
 * Grid action that opens the act-return export dialog modally; the selected row is not used.
 */
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using DevExpress.XtraGrid.Columns;

namespace ralraRex.ActReturn.Client
{
    public class Export : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var actReturnExport = new ActReturnExport();

            actReturnExport.ShowDialog();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The cast needs the concrete GridController; the action is enabled only while the
            // view shows at least one row.
            var gc = (GridController)gridController;
            return gc.GridView.RowCount > 0;
        }
    }
}
