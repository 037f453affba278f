/*
 * Cancels an internet order after the user picks or types a reason. For a prepaid order with the
 * InternetOrders module licensed, it first sends a cancel request to the site, unless the status
 * log already holds a DELETE or CANCEL entry, and it logs the attempt and its result. The local
 * state becomes CANCEL only when no site call was needed, the call succeeded, or such an entry
 * already existed. After a failed call the state is kept and an "Ошибка отмены" entry is logged,
 * the same text InternetOrderDrawCellAction looks for in LAST_REASON_FOR_CHANGE_DOCUMENT_STATE.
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
    /// Отмена Интернет-заказа
    /// </summary>
    public class InternetOrderCancelAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            bool isSentApi = false;
            FrmAscReasonOrderCancel frm = new FrmAscReasonOrderCancel();            

            if (frm.ShowDialog() == DialogResult.OK)
            {
                // Read only after the dialog returns OK. Any other result leaves the order and the
                // log untouched.
                Guid idInternetOrderGlobal = gridController.RowGuid(row);

                bool hasModuleGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.InternetOrders);
                INTERNET_ORDER_BL BL = new INTERNET_ORDER_BL();
                bool isPrepayment = Utils.GetBool(row["INTERNET_ORDER_PREPAYMENT"]);
                // True when the log already holds a DELETE or CANCEL entry for this order. It then
                // both skips the site call and lets the local cancel go ahead.
                bool sendedCancelInternetOrderLog = BL.IsInternetOrderStatusInLogExisted(
                    idInternetOrderGlobal,
                    " AND (DOCUMENT_STATE = ''DELETE'' OR DOCUMENT_STATE = ''CANCEL'') ");
                // The state as shown in the grid row is passed twice to every log call below.
                var docState = row["DOCUMENT_STATE"].ToString();

                // The site is called only for prepaid orders under the licensed module, and only
                // once per order, because a logged DELETE or CANCEL blocks a repeat.
                if (isPrepayment && hasModuleGardelia && !sendedCancelInternetOrderLog )
                {
                    var gardeliaAquiringRequests = new InternetOrderGardeliaAquiringCancel();

                    Logger.Info($"Отправляем запрос на сайт на отмену интернет-заказа ID_INTERNET_ORDER_GLOBAL = {idInternetOrderGlobal}");
                    // The attempt is logged before the call, so it is on record even if Cancel
                    // returns false.
                    BL.AddLogStatusErrorCancelOrDelete(idInternetOrderGlobal, docState, docState, $"Отправка запроса на отмену интернет-заказа на сайте");

                    isSentApi = gardeliaAquiringRequests.Cancel(idInternetOrderGlobal);
                }

                // Example: a prepaid, licensed order with no earlier log entry whose Cancel
                // returned false makes all four terms false and goes to the else branch. An order
                // that is not prepaid always passes here.
                if (!hasModuleGardelia || !isPrepayment || isSentApi || sendedCancelInternetOrderLog)
                {
                    if (isSentApi)
                    {
                        BL.AddLogStatusErrorCancelOrDelete(idInternetOrderGlobal, docState, docState, $"Успешная отмена интернет-заказа на сайте");
                        Logger.Info($"Отмена интернет-заказа на сайте ID_INTERNET_ORDER_GLOBAL = {idInternetOrderGlobal} успешно выполнена");
                    }
                    // A Guid.Empty reason id means the user typed a reason, so TextReason is
                    // stored. Otherwise the chosen reason's NAME is stored.
                    string reasonText = frm.InternetOrderReasonCancel.ID_INTERNET_ORDER_REASON_CANCEL_GLOBAL == Guid.Empty ?
                        frm.TextReason : frm.InternetOrderReasonCancel.NAME;

                    BL.SetDocState_CANCEL(idInternetOrderGlobal, reasonText, frm.InternetOrderReasonCancel.ID_INTERNET_ORDER_REASON_CANCEL_GLOBAL);
                    gridController.RefreshRow(idInternetOrderGlobal);
                }
                else if (isPrepayment)
                {
                    if (hasModuleGardelia && !isSentApi)
                    {
                        Logger.Info($"Произошла ошибка отмены на сайте интернет-заказа ID_INTERNET_ORDER_GLOBAL = {idInternetOrderGlobal}");
                        BL.AddLogStatusErrorCancelOrDelete(idInternetOrderGlobal, docState, docState, $"Ошибка отмены");
                        gridController.RefreshRow(idInternetOrderGlobal);
                    }
                }
            }
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Cancel is offered only in the listed states. A null row disables it.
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
