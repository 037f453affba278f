/*
 * Asks for a target XML file, proposes the selected row's text as the file name, and exports the
 * selected pricing model to that file.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Pricing.Client
{
    public class PricingModelExportAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            long params_id = gridController.RowId();

            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.AddExtension = true;
            fileDialog.DefaultExt = "xml";
            fileDialog.FileName = gridController.RowText();
            fileDialog.Filter = "XML файл (*.xml)|*.xml";

            // Cancelling the dialog returns before any export object is created.
            if (fileDialog.ShowDialog() != DialogResult.OK)
                return;

            // The export type, the chosen path and the row id go to the constructor, and the
            // created object is not stored.
            new PricingModelExportImport(EActionType.ExportXML, fileDialog.FileName, params_id);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return row != null;
        }

        #endregion
    }
}
