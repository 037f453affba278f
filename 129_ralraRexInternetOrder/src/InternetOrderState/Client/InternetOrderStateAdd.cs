using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.InternetOrder.InternetOrderState.BusinessObjects;

namespace ralraRex.InternetOrder.InternetOrderState.Client
{ 
    /// <summary>
    /// Действие в гриде "Добавить внутренний статус заказа"
    /// </summary>
    public class InternetOrderStateAdd : IPluginGridAction
    {
        /// <summary>
        /// Процедура выполнения действия
        /// </summary>
        /// <param name="gridController">Управление гридом</param>
        /// <param name="row">Выбранная строка грида</param>
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new InternetOrderStateController(gridController);
            // In Insert mode the controller loads with an empty Guid, so the load procedure is
            // expected to return a blank template.
            var item = (BusinessObjects.InternetOrderState)controller.Load(null, EEditMode.Insert);

            // The new name is prefilled from the grid's filter text. This throws if the plugin
            // form has no such filter component.
            item.NAME = ((InternetOrderStateFilterComponent)((PluginFormView)gridController.PluginForm).FindControl(typeof(InternetOrderStateFilterComponent))).FilterName;

            DataRowItem dataRowItem;
            // The resulting row item is ignored. Refreshing the grid is left to the dialog.
            controller.ObjectEditDialog(item, EEditMode.Insert, out dataRowItem);
        }

        /// <summary>
        /// Булевая функция проверки доступности действия
        /// </summary>
        /// <param name="gridController">Управление гридом</param>
        /// <param name="row">Выбранная строка грида</param>
        /// <returns></returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
