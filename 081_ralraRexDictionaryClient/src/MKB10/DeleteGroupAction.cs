/*
 * Grid action that deletes the group selected in the MKB10 group tree, then reloads the tree and
 * moves the selection to the deleted group's parent.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MKB10
{
    public class DeleteGroupAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            MKB10GroupPanel gridPanel = MKB10TreeUtils.FindGroupPanel(gridController);
            // The parent id is read from the node's CatalogItem before deleting, so the selection
            // can return to it after RefreshData rebuilds the tree.
            long parentId = ((CatalogItem)((ralraRex.MetaData.Client.Component.ContractorGroupTreeControl)gridPanel.Control).TreeView.SelectedNode.Tag).ParentId;

            // The group is identified only by the panel's CatalogId; the grid row is ignored and
            // the guid and strings are left empty.
            var item = new DataRowItem(gridPanel.CatalogId, System.Guid.Empty, string.Empty, string.Empty);

            var controller = new MKB10Controller(gridController, true);
            controller.Delete(item);

            gridPanel.RefreshData();
            ((ralraRex.MetaData.Client.Component.ContractorGroupTreeControl)gridPanel.Control).SelectedNodeById(parentId);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {

            var gridPanel = MKB10TreeUtils.FindGroupPanel(gridController);

            var x = (ralraRex.MetaData.Client.Component.ContractorGroupTreeControl)gridPanel.Control;
            var selectedNode = x.TreeView.SelectedNode;

            if (selectedNode == null)
                return false;

            // Root (level 0) nodes cannot be deleted; any deeper selected node can.
            return selectedNode.Level != 0;
        }
    }
}
