/*
 * Grid action that edits the correction sum of one cheque item. It loads the item by the current
 * row id and takes a CHEQUE lock on the current row of the plugin form's first grid. It then shows
 * FrmCorrection seeded with the item's CORRECTION_SUM and, on OK, saves the new sum and reloads
 * the grid.
 */
using ralraRex.Cheque.Server;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Data;

namespace ralraRex.Client.Core
{
    public class ChequeItemCorrection : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            IGridController gridChildController = gridController.PluginForm.Grid(0);
            long idItem = gridController.RowId();
            CHEQUE2_BL bl = (CHEQUE2_BL)BLProviderEx.Instance.GetBL(typeof(CHEQUE2_BL));
            CHEQUE2_ITEM cequeItem = bl.LoadItem(idItem);

            // The lock guid comes from grid 0, while the item id and the guid used for saving come
            // from the grid this action runs on.
            var lockObj = new MetaBindableLock("CHEQUE",
                                            gridChildController.RowGuid());
            lockObj.Lock();
            try
            {
                using (Cheque.Client.FrmCorrection correction = new Cheque.Client.FrmCorrection())
                {
                    correction.CorrectionSumm = cequeItem.CORRECTION_SUM;
                    if (correction.ShowDialog() == DialogResult.OK)
                    {
                        bl.SetChequeItemCorrectionSum(gridController.RowGuid(), correction.CorrectionSumm);
                        gridController.RefreshData();
                    }
                }
            }
            finally { lockObj.Unlock(); }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            string state = Utils.GetString(row, "DOCUMENT_STATE");
            return (row != null) && (state == "SAVE");
        }
        #endregion
    }
}
