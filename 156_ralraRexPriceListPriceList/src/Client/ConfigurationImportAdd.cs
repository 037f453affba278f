/*
 * Grid action that opens the import-settings editor for a new setting and is always enabled.
 */
using System.Data;
using ralraRex.MetaData.Core;

namespace ralraRex.PriceList.PriceList.Client
{
    /// <summary>
    /// Opens a new order import setting.
    /// </summary>
    public class ConfigurationImportAdd : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // No row item is passed, so the controller starts from a new, empty setting.
            new ConfigurationImportController(gridController).Edit(null, EEditMode.emNew);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Creating a setting does not depend on the selected row.
            return true;
        }
    }
}
