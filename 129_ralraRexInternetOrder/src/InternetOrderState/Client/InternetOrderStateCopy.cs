using System;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.InternetOrder.InternetOrderState.Client
{
    /// <summary>
    /// Действие в гриде "Копировать внутренний статус заказа"
    /// </summary>
    public class InternetOrderStateCopy : IPluginGridAction
    {
        /// <summary>
        /// Процедура выполнения действия
        /// </summary>
        /// <param name="gridController">Управление гридом</param>
        /// <param name="row">Выбранная строка грида</param>
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new InternetOrderStateController(gridController);
            // Copy mode makes the load pass the copy flag to the server.
            controller.EditDialog(new DataRowItem(gridController, row), EEditMode.Copy);
        }

        /// <summary>
        /// Булевая функция проверки доступности действия
        /// </summary>
        /// <param name="gridController">Управление гридом</param>
        /// <param name="row">Выбранная строка грида</param>
        /// <returns></returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Deleted rows, which have a nonzero DATE_DELETED, cannot be copied.
            return row != null && row.GetDate("DATE_DELETED") == DateTime.MinValue;
        }
    }
}
