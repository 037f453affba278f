/*
 * Restores a deleted or cancelled internet order to SAVE state after a Yes confirmation. Prepaid
 * orders are always refused with a warning and are never restored.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Восстановить удаленный интернет-заказ
    /// </summary>
    public class InternetOrderRestoreAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // The prepayment check comes before the confirmation, so a prepaid order is refused
            // without being asked about.
            bool isPrepayment = Utils.GetBool(row["INTERNET_ORDER_PREPAYMENT"]);

            if (isPrepayment)
            {
                MessageBox.Show($@"Заказы с онлайн-оплатой восстанавливать запрещено, при удалении деньги были возвращены клиенту", 
                    $@"Запрет восстановления", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            if (MessageBox.Show(@"Вы уверены, что хотите восстановить выбранный документ?", @"Подтверждение", 
                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                Guid idInternetOrderGlobal = gridController.RowGuid(row);

                INTERNET_ORDER_BL BL = new INTERNET_ORDER_BL();
                // The order always returns to SAVE, whatever state it had before it was deleted or
                // cancelled.
                BL.SetDocState_SAVE(idInternetOrderGlobal, null);
                gridController.RefreshRow(idInternetOrderGlobal);
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Offered only for DELETE and CANCEL rows. A null row disables it.
            return row == null ? false : new string[] { 
                "DELETE",               
                "CANCEL" }.Contains(Utils.GetString(row["DOCUMENT_STATE"]));
        }
    }
}
