/*
 * Deletes an internet order. A prepaid order first needs a Yes to a warning whose text depends on
 * whether a Cancel API address exists for it, and then every order needs a reason from a dialog.
 * Next comes the same site-cancel step as the cancel action: for a prepaid order under the
 * licensed InternetOrders module with no DELETE or CANCEL entry yet in the status log, it sends a
 * cancel request to the site and logs the attempt and its result. The order moves to DELETE unless
 * that call fails. A failure logs "Ошибка удаления" and keeps the state.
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
    /// Удалить Интернет-заказ
    /// </summary>
    public class InternetOrderDeleteAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            Guid idInternetOrderGlobal = gridController.RowGuid(row);
            // Read before any dialog because the prepayment flag chooses whether the confirmation
            // below is shown.
            bool isPrepayment = Utils.GetBool(row["INTERNET_ORDER_PREPAYMENT"]);

            if (isPrepayment)
            {
                // The Cancel address from GetApiAddress only picks the warning text. With an
                // address the refund is described as automatic to the card; with a null or empty
                // one, as done by the payment agent. The site call further down depends on the
                // license, not on this address.
                string apiCancel = new INTERNET_ORDER_BL().GetApiAddress(idInternetOrderGlobal).Cancel;
                bool isExistsApi = !string.IsNullOrEmpty(apiCancel);
                string msgText = isExistsApi ?
                    "Внимание! Удаляется заказ с ОНЛАЙН оплатой. Денежные средства будут автоматически возвращены на карту клиента. Восстановление заказа будет невозможно."
                    : "Внимание! Удаляется заказ с ОНЛАЙН оплатой. Возврат денежных средств будет проведён платёжным агентом. Продолжить?";

                // Any answer other than Yes, including closing the box, ends the action before the
                // reason dialog opens.
                if (MessageBox.Show(msgText, "Подтверждение удаления", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
                {
                    return;
                }
            }

            FrmAscReasonOfSetDocStateDelete frm = new FrmAscReasonOfSetDocStateDelete();
            if (frm.ShowDialog() == DialogResult.OK)
            {
                bool isSentApi = false;
                bool hasModuleGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.InternetOrders);
                INTERNET_ORDER_BL BL = new INTERNET_ORDER_BL();
                // True when a DELETE or CANCEL entry is already logged. The site call is then
                // skipped and deletion proceeds, as in the cancel action.
                bool sendedCancelInternetOrderLog = BL.IsInternetOrderStatusInLogExisted(
                    idInternetOrderGlobal,
                    " AND (DOCUMENT_STATE = ''DELETE'' OR DOCUMENT_STATE = ''CANCEL'') ");
                var docState = row["DOCUMENT_STATE"].ToString();

                // The site is called only for prepaid orders under the licensed module, and only
                // if no earlier DELETE or CANCEL entry exists.
                if (isPrepayment && hasModuleGardelia && !sendedCancelInternetOrderLog)
                {
                    var gardeliaAquiringRequests = new InternetOrderGardeliaAquiringCancel();

                    Logger.Info($"Отправляем запрос на сайт на отмену интернет-заказа ID_INTERNET_ORDER_GLOBAL = {idInternetOrderGlobal}");
                    // Logged before the call, so the attempt is recorded even when Cancel returns
                    // false.
                    BL.AddLogStatusErrorCancelOrDelete(idInternetOrderGlobal, docState, docState, $"Отправка запроса на отмену интернет-заказа на сайте");

                    isSentApi = gardeliaAquiringRequests.Cancel(idInternetOrderGlobal);
                }

                // Example: an order that is not prepaid always passes. A prepaid, licensed order
                // passes only if Cancel returned true or an earlier entry existed.
                if (!hasModuleGardelia || !isPrepayment || isSentApi || sendedCancelInternetOrderLog)
                {
                    if(isSentApi)
                    {
                        BL.AddLogStatusErrorCancelOrDelete(idInternetOrderGlobal, docState, docState, $"Успешная отмена интернет-заказа на сайте");
                        Logger.Info($"Отмена интернет-заказа на сайте ID_INTERNET_ORDER_GLOBAL = {idInternetOrderGlobal} успешно выполнена");
                    }
                    // The reason typed in the delete dialog goes with the state change.
                    BL.SetDocState_DELETE(idInternetOrderGlobal, frm.ReasonText, false);
                    gridController.RefreshRow(idInternetOrderGlobal);
                }
                else if (isPrepayment)
                {
                    if (hasModuleGardelia && !isSentApi)
                    {
                        Logger.Info($"Произошла ошибка отмены на сайте интернет-заказа ID_INTERNET_ORDER_GLOBAL = {idInternetOrderGlobal}");
                        BL.AddLogStatusErrorCancelOrDelete(idInternetOrderGlobal, docState, docState, $"Ошибка удаления");
                        gridController.RefreshRow(idInternetOrderGlobal);
                    }
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Delete uses the same set of states as cancel. A null row disables it.
            return row == null ? false : new string[] { 
                "NEW", 
                "NEW_AUTOLOCKED",
                "SAVE", 
                "WAIT",
                "WAIT_HUB"
            }.Contains(Utils.GetString(row["DOCUMENT_STATE"]));
        }
    }
}
