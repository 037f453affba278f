/*
 * Lets the user pick an XML file, imports a pricing model from it and refreshes the grid.
 */
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using System.Data;
using System.Windows.Forms;

namespace ralraRex.Pricing.Client
{
    public class PricingModelImportAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            OpenFileDialog fileDialog = new OpenFileDialog();
            fileDialog.AddExtension = true;
            fileDialog.DefaultExt = "xml";
            fileDialog.Filter = "XML файл (*.xml)|*.xml";

            // No row id is passed for an import, so the action does not depend on the selection
            // and is always enabled.
            if (fileDialog.ShowDialog() == DialogResult.OK)
                new PricingModelExportImport(EActionType.ImportXML, fileDialog.FileName, null);

            // The refresh also runs when the dialog is cancelled.
            gridController.RefreshData();

        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }

        #endregion
    }
}
