// Written for the build: the cash register's order list (044 FrmInternetOrders) uses this action
// and no file holds it. It moves an order with a deferred cheque (PROC) to SENT.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Передача интернет-заказа курьерской службе
    /// </summary>
    public class InternetOrderSentAction : IPluginGridAction
    {
        /// <summary>Состояния, из которых возможен перевод.</summary>
        private static readonly string[] AllowedStates = { "PROC" };

        public void Execute(IGridController gridController, DataRow row)
        {
            Guid idInternetOrderGlobal = gridController.RowGuid(row);
            ExecuteInner(idInternetOrderGlobal);
            gridController.RefreshRow(idInternetOrderGlobal);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null && IsEnabledInner(Utils.GetString(row["DOCUMENT_STATE"]));
        }

        public bool IsEnabledInner(string documentState)
        {
            return AllowedStates.Contains(documentState);
        }

        /// <summary>Спрашивает примечание и переводит заказ; без OK ничего не меняется.</summary>
        public void ExecuteInner(Guid idInternetOrderGlobal)
        {
            using (FrmAscReasonOfSetDocStateSent frm = new FrmAscReasonOfSetDocStateSent())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                    new INTERNET_ORDER_BL().SetDocState_SENT(idInternetOrderGlobal, frm.ReasonText);
            }
        }
    }
}
