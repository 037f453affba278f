/*
 * Grid action that opens the modal ChangeLot form for the selected row of the child CHEQUE grid,
 * holding a CHEQUE lock on that row's global id until the form closes. It is enabled only when the
 * child grid's selected row is in state SAVE or PRINTED.
 */
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using System.Data;

namespace ralraRex.Client.Core
{
    public class ChequeChangeLot : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            IGridController gridChildController = gridController.PluginForm.Grid("CHEQUE");
            // The document id comes from the grid the action runs on and the item id comes from
            // the child grid; the passed row is not used.
            long idDocCHQ = gridController.RowId();
            long idItem = gridChildController.RowId();

            MetaBindableLock bindbleLock = new MetaBindableLock("CHEQUE", gridChildController.RowGuid());
            bindbleLock.Lock();
            try
            {
                ChangeLot form = new ChangeLot();
                form.InitForm(idDocCHQ, idItem);
                form.ShowDialog();

                if (form.DialogResult == DialogResult.OK)
                {
                    gridChildController.RefreshRow(gridChildController.RowId());
                }

            }
            finally { bindbleLock.Unlock(); }

        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            IGridController gridChildController = gridController.PluginForm.Grid("CHEQUE");
            string docState = Utils.GetString(gridChildController.SelectedRow(), "DOCUMENT_STATE");
            return docState == "SAVE" || docState == "PRINTED";
        }
        #endregion
    }
}
