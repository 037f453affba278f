/*
 * Opens the internet-order form for the selected order. While the OK button is handled, an order
 * in WAIT_HUB state is moved back to SAVE. After an OK close, if the order is ready for
 * processing, a parent order moves to PROC with its recalculated discount. Without the licensed
 * InternetOrders module, an order linked to NortaVel documents also has its state reported. The
 * grid is reloaded however the form closes.
 */
using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;
using ralraRex.NortaVel.UI.Actions;

namespace ralraRex.InternetOrder.Client
{    
    public class InternetOrderEditAction : InventorySessionLock
    {
        /// <summary>
        /// Выполнение действия
        /// </summary>
        /// <param name="gridController">Контроллер грида</param>
        /// <param name="row">Текущая строка</param>
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {            
            using (FrmInternetOrder frm = new FrmInternetOrder())
            {
                Guid locIdInternetOrder = gridController.RowGuid(row);
                INTERNET_ORDER_BL orderBl = new INTERNET_ORDER_BL();

                frm.InitForm(locIdInternetOrder);
                // Runs inside the dialog, before ShowDialog returns. The state is read fresh
                // through the business layer rather than from the grid row, which may be out of
                // date.
                frm.ButtonOkClickEvent += (sender, e) =>
                {
                    string orderState = orderBl.GetInternetOrderState(locIdInternetOrder);
                    if(orderState == EDocState.WAIT_HUB.ToString())
                    {
                        orderBl.SetDocState_SAVE(locIdInternetOrder, null);
                    }
                };

                DialogResult dr = frm.ShowDialog();

                // Readiness is checked after the form closes, so it reflects whatever the user
                // saved.
                if (dr == DialogResult.OK && 
                    orderBl.IsInternetOrderReadyForProcess(locIdInternetOrder))
                {
                    INTERNET_ORDER orderTmp = orderBl.Load(locIdInternetOrder);

                    // Only parent orders move to PROC here. Child orders still reach the
                    // linked-document check below.
                    if(orderTmp.IsParent)
                        orderBl.SetDocState_PROC(gridController.RowGuid(row), orderBl.CalcDiscount(orderTmp), null);

                    bool hasModuleGardelia = LicenseChecker.TryModuleLicensed(LicensedModules.InternetOrders);
                    // Without the licensed module, orders linked to NortaVel documents are
                    // reported to that service with state code 5.
                    if (!hasModuleGardelia && orderBl.AnyDocumentNortavel(orderTmp.ID_INTERNET_ORDER_GLOBAL))
                    {
                        var zorderSend = new OrderSendAction();
                        zorderSend.UpdateOrderStateTask(orderTmp.NUMBER_DOC, 5, "Редактирование интернет-заказа:");
                    }
                }

                // The whole grid is reloaded rather than one row, and this happens whether the
                // dialog returned OK or not.
                gridController.RefreshData();
            }
        }

        /// <summary>
        /// Проверяем доступность действия
        /// </summary>
        /// <param name="gridController">Контроллер грида</param>
        /// <param name="row">Текущая строка</param>
        /// <returns>Доступно/нет</returns>
        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
