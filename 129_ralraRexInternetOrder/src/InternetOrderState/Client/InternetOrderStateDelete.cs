using System;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.InternetOrder.InternetOrderState.Client
{
    /// <summary>
    /// Действие в гриде "Удалить внутренних статус заказа"
    /// </summary>
    public class InternetOrderStateDelete : IPluginGridAction
    {
        /// <summary>
        /// Процедура выполнения действия
        /// </summary>
        /// <param name="gridController">Управление гридом</param>
        /// <param name="row">Выбранная строка грида</param>
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new InternetOrderStateController(gridController);
            // This acts on every selected row, not just the row passed in. Rows already deleted
            // are skipped, so a mixed selection deletes only the live ones.
            foreach (DataRow selectedRow in gridController.SelectedRows())
            {
                if (IsEnabled(selectedRow))
                {
                    // Each row is locked, deleted and refreshed on its own. A failure partway
                    // leaves the earlier rows deleted.
                    controller.Delete(new DataRowItem(gridController, selectedRow));
                }
            }
        }

        /// <summary>
        /// Функция проверки доступности действия
        /// </summary>
        /// <param name="row">Выбранная строка грида</param>
        /// <returns>True - доступно,
        /// False - не доступно
        /// </returns>
        private bool IsEnabled(DataRow row)
        {
            // A row counts as live when DATE_DELETED is MinValue.
            return row != null && row.GetDate("DATE_DELETED") == DateTime.MinValue;
        }

        /// <summary>
        /// Булевая функция проверки доступности действия
        /// </summary>
        /// <param name="gridController">Управление гридом</param>
        /// <param name="row">Выбранная строка грида</param>
        /// <returns></returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The action is enabled when at least one selected row can be deleted. An empty
            // selection disables it.
            foreach (DataRow selectedRow in gridController.SelectedRows())
            {
                if (IsEnabled(selectedRow))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
