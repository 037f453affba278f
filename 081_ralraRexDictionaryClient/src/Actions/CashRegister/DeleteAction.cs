/*
 * Grid action that asks for confirmation, then calls the business layer's Delete for the focused
 * cash register and reloads the grid; any exception is logged instead of propagating. It is
 * available only when the form's CatalogId is not -1, the row's DATE_DELETED reads as
 * DateTime.MinValue (not deleted), and, for a grid in position One, when the contractor view
 * action is enabled for the row selected in the form's first grid.
 */
using System;
using System.Collections.Generic;
using ralraRex.Dictionary.Client.Tools;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using System.Windows.Forms;
using ralraRex.Dictionary.Server;

namespace ralraRex.Dictionary.Client.Actions.CashRegister
{
    /// <summary>
    /// Удаляет текущую кассу
    /// </summary>
    public class DeleteAction : PluginAction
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
                // A null row or any answer other than Yes leaves the data untouched.
                if (row != null && Logger.Ask("Вы действительно хотите удалить текущую кассу?") == DialogResult.Yes)
                {
                    long cashIdFocusedRow = gridController.RowId(row);

                    //удалим кассу
                    CASH_REGISTER2_BL bl = new CASH_REGISTER2_BL();
                    // The flag true requests deletion; RestoreAction calls the same method with
                    // false.
                    bl.Delete(cashIdFocusedRow, true);

                    //обновим данные
                    gridController.RefreshData();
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
            // A CatalogId of -1 disables the action before any row is examined.
            if (gridController.PluginForm.CatalogId == -1)
            {
                return false;
            }

            // Only position One adds the parent-grid check; other positions go straight to the row
            // test.
            switch ( gridController.MetaGrid.GridPosition)
            {
                case EGridPosition.One:
                    IGridController gc = gridController.PluginForm.Grid(0);
                    ralraRex.Dictionary.Client.Contractor.Actions.EditFormAction ca = new Contractor.Actions.EditFormAction(ralraRex.Interfaces.EEditMode.View);
                    bool cr_can_del = ca.IsEnabled(gc, gc.SelectedRow());
                    if (!cr_can_del)
                        return false;
                    break;
            }

            // A DATE_DELETED equal to DateTime.MinValue counts as not deleted, so only live rows
            // can be deleted; RestoreAction uses the opposite test.
            return row != null  &&
                Utils.GetDate(row,"DATE_DELETED")==DateTime.MinValue;
        }

        #endregion
    }
}
