/*
 * Grid action that opens the contract edit dialog in add mode with no source item. It stays
 * enabled whatever the selection, so it works with no row selected.
 */
namespace ralraRex.Dictionary.Client.MarketContract
{
    using System.Data;
    using ralraRex.MetaData.Core;

    /// <summary>
    /// Добавить договор
    /// </summary>
    public class MarketContractAdd : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            MarketContractController controller = new MarketContractController(gridController);
            controller.EditDialog(null, EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
