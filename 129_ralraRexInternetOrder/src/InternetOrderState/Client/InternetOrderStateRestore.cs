using System;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.InternetOrder.InternetOrderState.Client
{
    /// <summary>
    /// Действие в гриде "Восстановить ранее удаленные стандартные внутренние статусы заказа"
    /// </summary>
    public class InternetOrderStateRestore : IPluginGridAction
    {
        /// <summary>
        /// Процедура выполнения действия
        /// </summary>
        /// <param name="gridController">Управление гридом</param>
        /// <param name="row">Выбранная строка грида</param>
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new InternetOrderStateController(gridController);
            // This mirrors delete. Only selected rows that carry a deletion date are restored, one
            // by one.
            foreach (DataRow selectedRow in gridController.SelectedRows())
            {
                if (IsEnabled(selectedRow))
                {
                    controller.Restore(new DataRowItem(gridController, selectedRow));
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
            // This is the inverse of the delete test: any date other than MinValue marks the row
            // as deleted.
            return row != null && row.GetDate("DATE_DELETED") != DateTime.MinValue;
        }

        /// <summary>
        /// Булевая функция проверки доступности действия
        /// </summary>
        /// <param name="gridController">Управление гридом</param>
        /// <param name="row">Выбранная строка грида</param>
        /// <returns></returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // The action is enabled if any selected row is deleted.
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
