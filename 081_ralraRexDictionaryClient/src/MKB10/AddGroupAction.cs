/*
 * Grid action that opens the MKB10 edit dialog in tree mode to add a group, enabled only when the
 * group tree has a suitable node selected.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MKB10
{
    public class AddGroupAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            var controller = new MKB10Controller(gridController, true);
            controller.EditDialog(null, EEditMode.Add);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            var gridPanel = MKB10TreeUtils.FindGroupPanel(gridController);
            var x = (ralraRex.MetaData.Client.Component.ContractorGroupTreeControl)gridPanel.Control;
            var selectedNode = x.TreeView.SelectedNode;

            if (selectedNode == null)
                return false;

            // Only level 0 or level 1 nodes allow adding; in tree mode Load gives the new group
            // LEVEL 1 under the panel's CatalogId when that id is non-zero.
            return selectedNode.Level < 2;
        }
    }
}
