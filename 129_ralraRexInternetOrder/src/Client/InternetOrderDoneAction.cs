/*
 * Moves an internet order in PRINTED, SENT or RETURN state to DONE after the user gives a reason
 * in a dialog, then refreshes that row.
 */
using System;
using System.Linq;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Выполнить Интернет-заказ
    /// </summary>
    public class InternetOrderDoneAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            FrmAscReasonOfSetDocStateDone frm = new FrmAscReasonOfSetDocStateDone();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The id is read only after OK. Closing the dialog any other way changes nothing.
                Guid idInternetOrderGlobal = gridController.RowGuid(row);                
                INTERNET_ORDER_BL BL = new INTERNET_ORDER_BL();
                BL.SetDocState_DONE(idInternetOrderGlobal, frm.ReasonText);
                gridController.RefreshRow(idInternetOrderGlobal);
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Completion is allowed only from these three states, and a null row disables it.
            return row == null ? false : new string[] { 
                "PRINTED", 
                "SENT", 
                "RETURN" }.Contains(Utils.GetString(row["DOCUMENT_STATE"]));
        }
    }
}
