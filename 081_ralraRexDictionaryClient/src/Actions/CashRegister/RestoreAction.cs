/*
 * Grid action that undoes a cash register's deletion: after a Yes answer it calls the business
 * layer's Delete with the flag false for the focused row and refreshes only that row, logging any
 * exception. Availability mirrors DeleteAction: CatalogId must not be -1, and a grid in position
 * One needs the contractor view action enabled for the selected row of the form's first grid. The
 * row itself must carry a DATE_DELETED other than DateTime.MinValue.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.Dictionary.Client.Tools;
using System.Windows.Forms;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.Actions.CashRegister
{
    /// <summary>
    /// Восстанавливает кассу, если она была удалена
    /// </summary>
    public class RestoreAction : PluginAction
    {
        #region PluginAction Interface Members

        /// <summary>
        /// Выполняет активность плагина
        /// </summary>
        /// <param name="gridController">контроллер грида</param>
        /// <param name="row">строка</param>
        public override void Execute(IGridController gridController, System.Data.DataRow row)
        {
            try
            {
                // Without a row or a Yes answer nothing is changed.
                if (row != null && Logger.Ask("Вы действительно хотите восстановить текущую кассу?") == DialogResult.Yes)
                {
                    long cashIdFocusedRow = gridController.RowId(row);

                    //Одна из касс восстановлена
                    CASH_REGISTER2_BL bl = new CASH_REGISTER2_BL();
                    // Same call DeleteAction makes, with false instead of true, to reverse the
                    // deletion.
                    bl.Delete(cashIdFocusedRow, false);

                    //обновим данные
                    gridController.RefreshRow(cashIdFocusedRow);
                }
            }
            catch (Exception e)
            {
                Logger.Exception(e);
            }
        }

        /// <summary>
        /// Проверяет доступность активности
        /// </summary>
        /// <param name="gridController">контроллер грида</param>
        /// <param name="row">строка</param>
        public override bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            // A CatalogId of -1 disables restoring outright.
            if (gridController.PluginForm.CatalogId == -1)
            {
                return false;
            }

            switch (gridController.MetaGrid.GridPosition)
            {
                // The first grid's selected row must pass the contractor view action's check,
                // otherwise restoring is blocked.
                case EGridPosition.One:
                    IGridController gc = gridController.PluginForm.Grid(0);
                    ralraRex.Dictionary.Client.Contractor.Actions.EditFormAction ca = new Contractor.Actions.EditFormAction(ralraRex.Interfaces.EEditMode.View);
                    bool cr_can_del = ca.IsEnabled(gc, gc.SelectedRow());
                    if (!cr_can_del)
                        return false;
                    break;
            }

            //Признак удаления не равен нулю, т.е. строка удалена
            return
                    row != null &&
                    Utils.GetDate(row, "DATE_DELETED") != DateTime.MinValue;
        }

        #endregion
    }
}
