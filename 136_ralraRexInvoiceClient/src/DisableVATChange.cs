using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Действие включения режима редактирования ставки НДС, если это ручная накладная
    /// </summary>
    public class DisableVATChange : IPluginGridAction
    {
        #region IPluginGridAction Members

        /// <summary>
        /// Исполнение действия
        /// </summary>
        /// <param name="gridController"></param>
        /// <param name="row"></param>
        public void Execute(IGridController gridController, DataRow row)
        {
        }

        /// <summary>
        /// Условие, когда действие должно быть доступно
        /// </summary>
        /// <param name="gridController"></param>
        /// <param name="row"></param>
        /// <returns></returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Always enabled, even without a selected row, because Execute does nothing and never
            // touches the row.
            return true;
        }

        #endregion
    }
}
