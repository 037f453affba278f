/*
 * Moves an internet order to PROC. It loads the order, warns about items whose lot is
 * undetermined, sets the state with the discount from CalcDiscount, and, without the licensed
 * InternetOrders module, reports orders linked to NortaVel documents with state code 5. A
 * SqlException from these steps is shown in a message box, and the row is refreshed afterwards
 * either way.
 */
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using ralraRex.NortaVel.UI.Actions;

namespace ralraRex.InternetOrder.Client
{
    //Вставка интернет-заказа в накладные АРМ-Магазин.
    public class InternetOrderProcAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            INTERNET_ORDER_BL BL = new INTERNET_ORDER_BL();

            // Loaded outside the try block, so a SqlException here is not caught by the handler
            // below.
            INTERNET_ORDER order = BL.Load(gridController.RowGuid(row));
            try
            {
                // The warnings are informational only. The state change follows whatever the user
                // answers.
                ShowWarning(order);
                BL.SetDocState_PROC(gridController.RowGuid(row), BL.CalcDiscount(order), null);

                bool hasModuleGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.InternetOrders);
                // Without the licensed module, linked NortaVel documents get state code 5 with a
                // processing note.
                if (!hasModuleGardelia && BL.AnyDocumentNortavel(order.ID_INTERNET_ORDER_GLOBAL))
                {
                    var zorderSend = new OrderSendAction();
                    zorderSend.UpdateOrderStateTask(order.NUMBER_DOC, 5, "Создание отложенного чека по интернет-заказу (отработка интернет-заказа):");
                }
            }
            catch (SqlException e)
            {
                MessageBox.Show(e.Message, "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            gridController.RefreshRow(gridController.RowGuid(row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // All state and parent rules for this action are in IsCanInternetOrderProc.
            return row != null && InternetOrderValidation.IsCanInternetOrderProc(row);
        }

        /// <summary>
        /// Показ предупреждения о позициях интернет-заказа без определённой партии
        /// </summary>
        /// <param name="internetOrder">Загружанный интернет-заказ</param>
        private static void ShowWarning(INTERNET_ORDER internetOrder)
        {                        
            bool internetOrderHasIncomeSource = InternetOrderValidation.IsExistsIncomeSourceNotEmpty(internetOrder.Items);
            bool internetOrderHasEmptyIncomeSource = InternetOrderValidation.IsExistsIncomeSourceEmpty(internetOrder.Items);
            // No warning is shown when every item lacks a lot. Warnings appear only for a mix of
            // items with and without lots.
            if (!InternetOrderValidation.AllLotEmpty(internetOrder.Items))
            {
                // If no item has an income source, one general warning is shown when any item
                // lacks a lot.
                if (!internetOrderHasIncomeSource)
                {
                    if (InternetOrderValidation.IsExistsEmptyLot(internetOrder.Items))
                    {
                        MessageBox.Show("В интернет заказе есть позиции по которым партия не определена", "Предупреждение",
                            MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                else
                {
                    // Both checks in this branch can fire for the same order. Example: item A has
                    // no source and no lot, and item B has a source and a lot. Only this first
                    // message appears, because B has a lot.
                    if (internetOrderHasEmptyIncomeSource && InternetOrderValidation.AllLotEmptyForIncomeSourceEmpty(internetOrder.Items))
                    {
                        MessageBox.Show("В интернет заказе для всех позиций c пустым источником партия не определена.", 
                            "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }

                    // The second message appears when every item that has a source lacks a lot.
                    if (internetOrderHasIncomeSource && InternetOrderValidation.AllLotEmptyForIncomeSourceNotEmpty(internetOrder.Items))
                    {
                        MessageBox.Show("В интернет заказе для всех позиций с непустым источником партия не определена.", 
                            "Предупреждение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
            }
        }
    }
}
