using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.Gardelia;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Действие Редактировать Накладную
    /// </summary>
    public class EditInvoiceAction : InventorySessionLock
    {
        /// <summary>
        /// Менеджер накладной
        /// </summary>
        public InvoiceManager Manager { get; private set; }

        /// <summary>
        /// Исполнение действия
        /// </summary>
        /// <param name="gridController">контроллер представления</param>
        /// <param name="row">текущая строка</param>
        protected override void InnerExecute(IGridController gridController, DataRow row)
        {
            // Guid.Empty means no item gets focus when the editor opens.
            Execute(gridController, row, Guid.Empty);
        }

        /// <summary>
        /// Условие, когда действие должно быть доступно
        /// </summary>
        /// <param name="gridController">контроллер представления</param>
        /// <param name="row">текущая строка</param>
        /// <returns>доступность</returns>
        protected override bool InnerIsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        /// <summary>
        /// Редактирование с позиционированием на запись
        /// </summary>
        /// <param name="gridController"></param>
        /// <param name="row"></param>
        /// <param name="focusOnItem"></param>
        internal void Execute(IGridController gridController, DataRow row, Guid focusOnItem)
        {
            // A fresh manager is made each run and kept in the Manager property, so callers can
            // reach the editor's state after Execute returns.
            Manager = new InvoiceManager
                      {
                          XmlLoggerContext = ActionLogger.GetXmlContext(gridController.PluginForm.MetaPlugin.Mnemocode, SecurityContextEx.USER_GUID)
                      };
            // A cancelled edit raises OperationCanceledException, which is swallowed so cancelling
            // is not reported as an error.
            try
            {
                // The focusOnItem guid picks the item line on which the editor opens.
                Manager.Execute(gridController, row, EEditMode.EDIT, focusOnItem);
            }
            catch (OperationCanceledException)
            {
            }
        }
    }
}
