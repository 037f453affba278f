/*
 * Grid action that opens the contract edit dialog in copy mode, seeded from the selected row
 * wrapped as a DataRowItem.
 */
namespace ralraRex.Dictionary.Client.MarketContract
{
    using System.Data;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;

    /// <summary>
    /// Копировать договор
    /// </summary>
    public class MarketContractCopy : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            MarketContractController controller = new MarketContractController(gridController);
            controller.EditDialog(new DataRowItem(gridController, row), EEditMode.Copy);
        }

        /// <summary>
        /// Disabled when no row is selected, because Execute wraps the row as the copy source.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
