// Written for the build: the cash register's order list (044 FrmInternetOrders) uses this action
// and no file holds it. It takes a SENT order back to its deferred cheque (PROC).
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Отмена передачи интернет-заказа курьерской службе
    /// </summary>
    public class InternetOrderSentBackAction : IPluginGridAction
    {
        /// <summary>Состояния, из которых возможен перевод.</summary>
        private static readonly string[] AllowedStates = { "SENT" };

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
            using (FrmAscReasonOfSetDocStateSentBack frm = new FrmAscReasonOfSetDocStateSentBack())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                    new INTERNET_ORDER_BL().SetDocState_SENT_BACK(idInternetOrderGlobal, frm.ReasonText);
            }
        }
    }
}
