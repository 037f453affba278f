/*
 * Grid action that edits a cheque's correction sum. It loads the cheque through the business
 * layer, then locks it and shows the modal FrmCorrection seeded with the current CORRECTION_SUM.
 * On OK it saves the new sum and reloads the grid, and the finally block releases the lock even if
 * the form or the save throws.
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
    public class ChequeCorrection : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            long chequeId = gridController.RowId();
            CHEQUE2_BL bl = (CHEQUE2_BL)BLProviderEx.Instance.GetBL(typeof(CHEQUE2_BL));
            CHEQUE2 cheque = bl.Load(chequeId, false);

            // The lock key uses the passed row's guid, while the save below uses the grid's
            // current row guid.
            var lockObj = new MetaBindableLock("CHEQUE",
                                            gridController.RowGuid(row));
            lockObj.Lock();
            try
            {
                using (Cheque.Client.FrmCorrection correction = new Cheque.Client.FrmCorrection())
                {
                    correction.CorrectionSumm = cheque.CORRECTION_SUM;
                    if (correction.ShowDialog() == DialogResult.OK)
                    {
                        bl.SetCorrectionSum(gridController.RowGuid(), correction.CorrectionSumm);
                        gridController.RefreshData();
                    }
                }
            }
            finally { lockObj.Unlock(); }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            IGridController gridChildController = gridController.PluginForm.Grid("CHEQUE");
            string state = Utils.GetString(gridChildController.SelectedRow(), "DOCUMENT_STATE");
            // Enabling needs a non-null row and a SAVE state, read from the child CHEQUE grid's
            // selected row rather than from the passed row.
            return (row != null) && (state == "SAVE");
        }
        #endregion
    }
}
