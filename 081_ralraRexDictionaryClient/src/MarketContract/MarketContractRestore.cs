/*
 * Grid action that passes the selected row, wrapped as a DataRowItem, to the contract controller
 * to restore it.
 */
namespace ralraRex.Dictionary.Client.MarketContract
{
    using CoreUtils = ralraRex.MetaData.Core.Utils;
    using System;
    using System.Data;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;

    /// <summary>
    /// Восстановить договор
    /// </summary>
    public class MarketContractRestore : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            MarketContractController controller = new MarketContractController(gridController);
            controller.Restore(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only when date_deleted holds a value other than DateTime.MinValue, which
            // marks the row as deleted. This is the mirror of the test in MarketContractDel.
            return (row != null) && (CoreUtils.GetDate(row, "date_deleted") != DateTime.MinValue);
        }
    }
}
