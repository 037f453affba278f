using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Действие редактирования ГТД
    /// </summary>
    public class EditGtd : IPluginGridAction
    {
        #region IPluginGridAction Members

        /// <summary>
        /// Исполнение действия
        /// </summary>
        /// <param name="gridController"></param>
        /// <param name="row"></param>
        public void Execute(IGridController gridController, DataRow row)
        {
            // The customs declaration editor is built from the current row, so a row is required;
            // IsEnabled blocks a null row.
            var gtd = new GtdObj(row);
            var presenter = new EditGtdPresenter(gtd);
            presenter.Show();
        }

        /// <summary>
        /// Условие, когда действие должно быть доступно
        /// </summary>
        /// <param name="gridController"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Without a current row there is nothing to build the declaration object from.
            return row != null;
        }

        #endregion
    }
}
