/*
 * Opens the internet-order form with no existing order, then reloads the grid and moves the
 * selection to the order the form reports, if any. It overrides InnerExecute and InnerIsEnabled of
 * the InventorySessionLock base, like the edit action.
 */
using System;
using ralraRex.Kiz.Extensions;
using ralraRex.MetaData.Core;
using System.Data;
using ralraRex.InternetOrder.BusinessLogic;
using ralraRex.InternetOrder.BusinessObjects;
using ralraRex.Gardelia;

namespace ralraRex.InternetOrder.Client
{
    /// <summary>
    /// Добавление Интернет-заказа
    /// </summary>
    public class InternetOrderAddAction : InventorySessionLock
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
                // Guid.Empty is passed where the edit action passes the selected row's id.
                frm.InitForm(Guid.Empty);
                frm.ShowDialog();
                // Read after ShowDialog returns; a Guid.Empty result skips the selection step
                // below.
                Guid newId = frm.IdInternetOrderGlobal;

                // The reload runs before the selection so that the new row is already in the grid
                // data when SelectRowByGuid looks for it.
                gridController.RefreshData();
                if (newId != Guid.Empty)
                    ((ralraRex.MetaData.Client.GridController)gridController).SelectRowByGuid(newId);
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
            // Always true from this override.
            return true;
        }
    }
}
