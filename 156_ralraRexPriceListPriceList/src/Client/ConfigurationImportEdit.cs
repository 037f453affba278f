using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.PriceList.PriceList.Client
{
    /// <summary>
    /// Opens the selected order import setting (by the row's id).
    /// </summary>
    public class ConfigurationImportEdit : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            new ConfigurationImportController(gridController).Edit(new DataRowItem(gridController, row), EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }
    }
}
