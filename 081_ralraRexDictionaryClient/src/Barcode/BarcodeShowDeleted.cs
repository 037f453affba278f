/*
 * Flips the boolean @SHOW_DELETED grid parameter, renames its own toolbar button to name the next
 * toggle, then reloads the grid so the new filter applies.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.Barcode
{
    public class BarcodeShowDeleted : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // The parameter is read and negated, so each click alternates between showing and
            // hiding deleted rows.
            var oldValue = Utils.GetBool(gridController.GetParameterValue("@SHOW_DELETED"));
            gridController.SetParameterValue("@SHOW_DELETED", !oldValue);
            // The cast needs the concrete GridController; any other IGridController throws
            // InvalidCastException here.
            ToolStrip toolStrip = ((GridController)gridController).GridControlPanel.ToolStrip;
            string barcodeShowDeletedName = GetType().FullName;
            // The button is found by matching its tag's plugin type name against this class's full
            // name.
            foreach (ToolStripItem toolStripItem in toolStrip.Items)
            {
                if (toolStripItem.Tag != null && toolStripItem.Tag is MetaActionPluginGrid)
                {
                    string typeName = ((MetaActionPluginGrid)toolStripItem.Tag).NetType.TypeName;
                    if (!string.IsNullOrEmpty(typeName) && typeName.Equals(barcodeShowDeletedName))
                    {
                        // oldValue true means deleted rows were shown and are now hidden, so the
                        // button offers "show" again.
                        toolStripItem.Text = oldValue ? "Показать удаленные" : "Скрыть удаленные";
                        break;
                    }
                }
            }

            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            return true;
        }
    }
}
