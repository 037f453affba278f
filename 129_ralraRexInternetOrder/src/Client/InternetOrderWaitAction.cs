// Written for the build: the cash register's order list (044 FrmInternetOrders) uses this action
// and no file holds it. It moves a new or edited order to WAIT until the date given in the dialog.
using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.MetaData.Core;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Перевод интернет-заказа в ожидание
    /// </summary>
    public class InternetOrderWaitAction : IPluginGridAction
    {
        /// <summary>Состояния, из которых возможен перевод.</summary>
        private static readonly string[] AllowedStates = { "NEW", "NEW_AUTOLOCKED", "SAVE" };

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
            using (FrmAscReasonOfSetDocStateWait frm = new FrmAscReasonOfSetDocStateWait())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                    new INTERNET_ORDER_BL().SetDocState_WAIT(idInternetOrderGlobal, frm.ReasonText, frm.DateTo);
            }
        }
    }
}
