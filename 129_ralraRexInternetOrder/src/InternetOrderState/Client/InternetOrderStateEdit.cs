using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.InternetOrder.InternetOrderState.Client
{
    /// <summary>
    /// Действие в гриде "Изменить внутренний статус заказа"
    /// </summary>
    public class InternetOrderStateEdit : IPluginGridAction
    {
        /// <summary>
        /// Процедура выполнения действия
        /// </summary>
        /// <param name="gridController">Управление гридом</param>
        /// <param name="row">Выбранная строка грида</param>
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new InternetOrderStateController(gridController);
            // Editing works on the focused row only. IsEnabled guarantees the row is not null.
            controller.EditDialog(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        /// <summary>
        /// Булевая функция проверки доступности действия
        /// </summary>
        /// <param name="gridController">Управление гридом</param>
        /// <param name="row">Выбранная строка грида</param>
        /// <returns></returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Editing stays available for deleted rows. CanModifyObject in the controller decides
            // whether changes are allowed.
            return row != null;
        }
    }
}
