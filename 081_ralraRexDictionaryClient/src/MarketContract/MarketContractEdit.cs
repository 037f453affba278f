/*
 * Grid action that opens the contract edit dialog in edit mode for the selected row, wrapped as a
 * DataRowItem.
 */
namespace ralraRex.Dictionary.Client.MarketContract
{
    using System.Data;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;

    /// <summary>
    /// Редактировать договор
    /// </summary>
    public class MarketContractEdit : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            MarketContractController controller = new MarketContractController(gridController);
            controller.EditDialog(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Disabled when no row is selected, because Execute wraps the row for the dialog to
            // edit.
            return row != null;
        }
    }
}
