/*
 * Opens the store-place dialog in insert mode with no source row, enabled only when the filter's
 * own contractor equals the selected contractor.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.StorePlace.StorePlaceActions
{
    /// <summary>
    /// Добавить
    /// </summary>
    public class ActionStorePlaceAdd : IPluginGridAction
    {
        public void Execute(IGridController grid, DataRow row)
        {
            var control = new StorePlaceController(grid);
            control.EditDialog(null, EEditMode.modeInsert);
        }

        public bool IsEnabled(IGridController grid, DataRow row)
        {
            bool result = false;
            // Scans every component; if several filter components exist the last one decides, and
            // with none the action stays disabled.
            foreach (IPluginComponent pc in grid.PluginForm.ComponentList)
            {
                if (pc is StorePlaceFilterComponent)
                {
                    long idContractorSelf = ((StorePlaceFilterComponent) pc).IdContractorSelf;
                    long idContractor = ((StorePlaceFilterComponent) pc).IdContractor;
                    result = idContractorSelf == idContractor;
                }
            }
            return result;
        }
    }
}
