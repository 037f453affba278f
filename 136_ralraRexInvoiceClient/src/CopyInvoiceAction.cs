using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Действие Копировать Накладную
    /// </summary>
    public class CopyInvoiceAction : InventorySessionLock
    {
        /// <summary>
        /// Исполнение действия
        /// </summary>
        /// <param name="gridController">контроллер представления</param>
        /// <param name="row">текущая строка</param>
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            // The logger context is keyed by the plugin mnemocode and the current user, so copy
            // actions are logged per form and user.
            var invoiceManager = new InvoiceManager
            {
                XmlLoggerContext = ActionLogger.GetXmlContext(gridController.PluginForm.MetaPlugin.Mnemocode, SecurityContextEx.USER_GUID)
            };

            // Cancelling the editor raises OperationCanceledException, which is swallowed so a
            // user cancel ends the copy quietly instead of showing an error.
            try
            {
                invoiceManager.Execute(gridController, EEditMode.COPY);
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Условие, когда действие должно быть доступно
        /// </summary>
        /// <param name="gridController">контроллер представления</param>
        /// <param name="row">текущая строка</param>
        /// <returns>доступность</returns>
        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            // Copying needs a source row, so the action is disabled when the grid has no current
            // row.
            return row != null;
        }
    }
}
