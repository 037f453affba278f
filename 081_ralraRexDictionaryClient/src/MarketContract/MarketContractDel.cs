/*
 * Grid action that passes the selected row, wrapped as a DataRowItem, to the contract controller
 * for deletion.
 */
namespace ralraRex.Dictionary.Client.MarketContract
{
    using CoreUtils = ralraRex.MetaData.Core.Utils;
    using System;
    using System.Data;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;

    /// <summary>
    /// Удалить договор
    /// </summary>
    public class MarketContractDel : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            MarketContractController controller = new MarketContractController(gridController);
            controller.Delete(new DataRowItem(gridController, row));
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled only for a selected row whose date_deleted reads as DateTime.MinValue, which
            // this check treats as not yet deleted. MarketContractRestore uses the opposite test,
            // so for any selected row only one of the two is enabled.
            return (row != null) && (CoreUtils.GetDate(row, "date_deleted") == DateTime.MinValue);
        }
    }
}
