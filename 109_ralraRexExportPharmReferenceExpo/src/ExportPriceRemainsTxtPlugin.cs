/*
 * Plugin entry point: Execute opens the export form as a modal dialog and disposes it once the
 * dialog closes.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.Export.PharmReferenceExport.Client
{
    /// <summary>
    /// Выгрузка сырых данных.
    /// </summary>
    public class ExportPriceRemainsTxtPlugin : IPluginModule
    {
        #region IPluginModule Members

        /// <summary>
        /// Выгрузка.
        /// </summary>
        public void Execute()
        {
            using (FrmPriceRemainsTxt form = new FrmPriceRemainsTxt())
            {
                form.ShowDialog();
            }
        }

        #endregion
    }

}
