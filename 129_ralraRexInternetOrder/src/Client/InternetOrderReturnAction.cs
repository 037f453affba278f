/*
 * Moves an internet order in SENT or DONE state to RETURN after the user gives a reason in a
 * dialog, then refreshes that row.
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
    /// Возврат Интернет-заказа
    /// </summary>
    public class InternetOrderReturnAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            FrmAscReasonOfSetDocStateReturn frm = new FrmAscReasonOfSetDocStateReturn();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                // The id is read only after OK. Closing the dialog any other way changes nothing.
                Guid idInternetOrderGlobal = gridController.RowGuid(row);                
                INTERNET_ORDER_BL BL = new INTERNET_ORDER_BL();
                BL.SetDocState_RETURN(idInternetOrderGlobal, frm.ReasonText);
                gridController.RefreshRow(idInternetOrderGlobal);
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // A returned order can later be completed, because the done action accepts RETURN.
            return row == null ? false : new string[] {
                "SENT", 
                "DONE" }.Contains(Utils.GetString(row["DOCUMENT_STATE"]));
        }
    }
}
