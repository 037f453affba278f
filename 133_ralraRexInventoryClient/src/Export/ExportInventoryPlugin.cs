/*
 * Plugin entry point that shows the export options dialog modally and disposes it once it closes.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.Inventory.Client.Export
{
    /// <summary>
    /// Плагин экспорта карточек склада
    /// </summary>
    public class ExportInventoryPlugin : IPluginModule
    {
        public void Execute()
        {
            using (ExportOptionsForm form = new ExportOptionsForm())
            {
                form.ShowDialog();
            }
        }
    }
}
