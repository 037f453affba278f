/*
 * Grid action that opens the MKB10 edit dialog in tree mode for the group currently selected in
 * the group tree, enabled for any selected non-root node.
 */
using System.Data;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.MKB10
{
    public class EditGroupAction : IPluginGridAction
    {
        #region IPluginGridAction Members

        public void Execute(IGridController gridController, DataRow row)
        {
            var gridPanel = MKB10TreeUtils.FindGroupPanel(gridController);
            // The grid row plays no part here; the panel's CatalogId alone names the group to
            // edit, and Load reads it through DataRowItem.Id.
            var item = new DataRowItem(gridPanel.CatalogId, System.Guid.Empty, string.Empty, string.Empty);
            var controller = new MKB10Controller(gridController, true);
            controller.EditDialog(item, EEditMode.Edit);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            var gridPanel = MKB10TreeUtils.FindGroupPanel(gridController);
            var x = (ralraRex.MetaData.Client.Component.ContractorGroupTreeControl)gridPanel.Control;
            var selectedNode = x.TreeView.SelectedNode;

            if (selectedNode == null)
                return false;

            // Same rule as deleting a group: root nodes are read-only, any deeper selected node is
            // editable.
            return selectedNode.Level != 0;
        }

        #endregion
    }
}
