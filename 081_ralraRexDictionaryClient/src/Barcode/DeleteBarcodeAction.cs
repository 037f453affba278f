/*
 * Deletes the barcode of the clicked row through BAR_CODE2_BL, reloads the grid and selects the
 * same id again.
 */
using System.Data;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Barcode
{
    public class DeleteBarcodeAction : PluginAction
    {
        public override void Execute(IGridController gridController, DataRow row)
        {
            if (row == null)
            {
                return;
            }

            // The id is read once, before the delete and refresh, and used for both.
            long idRow = gridController.RowId(row);

            BAR_CODE2_BL barCodeBl = new BAR_CODE2_BL();
            barCodeBl.Delete(idRow);
            gridController.RefreshData();
            gridController.SelectRowById(idRow);
        }

        public override bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Needs a clicked row; Execute repeats the check.
            return row != null;
        }
    }
}
