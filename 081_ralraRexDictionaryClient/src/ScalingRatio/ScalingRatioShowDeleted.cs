/*
 * Toggles the @SHOW_DELETED grid parameter, relabels its own toolbar button to offer the opposite
 * action, then reloads the grid data.
 */
using System;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Client.ScalingRatio
{
    public class ScalingRatioShowDeleted : IPluginGridAction
    {
        public void Execute(IGridController gridController, System.Data.DataRow row)
        {
            // show holds the state before the toggle, so true means deleted rows were visible and
            // are now hidden.
            bool show = Utils.GetBool(gridController.GetParameterValue("@SHOW_DELETED"));
            gridController.SetParameterValue("@SHOW_DELETED", !show);

            ralraRex.MetaData.Client.GridController gridController2 = (ralraRex.MetaData.Client.GridController)gridController;

            ToolStrip ts = gridController2.GridControlPanel.ToolStrip;

            var typeFullName = this.GetType().FullName;

            // Locates this action's own button, whose tag metadata names this class's full type
            // name.
            foreach (ToolStripItem item in ts.Items)
            {
                if (item.Tag != null && item.Tag is MetaActionPluginGrid)
                {
                    var typeName = ((MetaActionPluginGrid)item.Tag).NetType.TypeName;

                    if (!String.IsNullOrEmpty(typeName) && typeName.Equals(typeFullName))
                    {
                        item.Text = show ? "Показать удаленные" : "Скрыть удаленные";
                        break;
                    }
                }
            }
            
            // The refresh comes after the parameter change so the query uses the new value.
            gridController.RefreshData();
        }

        public bool IsEnabled(IGridController gridController, System.Data.DataRow row)
        {
            return true;
        }
    }
}
