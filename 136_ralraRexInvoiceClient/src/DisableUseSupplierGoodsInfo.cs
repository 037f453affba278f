/*
 * Grid action whose Execute does nothing and whose IsEnabled returns true for any input, so
 * running it has no effect and it is never disabled.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client
{
    /// <summary>
    /// Действие включения редактирования согласно прайс-листам
    /// </summary>
    public class DisableUseSupplierGoodsInfo : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        #endregion
    }
}
