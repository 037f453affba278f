/*
 * Edits the OKDP group selected in the group panel's tree. The group is loaded from OKDP_BL by the
 * panel's CatalogId and passed to OKDPGroupForm, which saves it on OK. The tree is then reloaded
 * and the same group selected again. IsEnabled enables the action only when a non-root node is
 * selected.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.OKDP
{
    /// <summary>
    /// Правка выбранной группы дерева ОКДП (не корня).
    /// </summary>
    public class EditGroupAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            OKDPGroupPanel gridPanel = OKDPTreeUtils.FindGroupPanel(gridController);
            // The group is read again from the server rather than taken from the tree, so the form
            // starts from stored values.
            var group = new OKDP_BL().Load((int)gridPanel.CatalogId);
            using (var form = new OKDPGroupForm())
            {
                form.Group = group;
                if (form.ShowDialog() != DialogResult.OK)
                    return;
            }
            // On OK the tree is reloaded to show the new name, then the edited group is selected
            // again by ID_OKDP.
            gridPanel.RefreshData();
            ((ContractorGroupTreeControl)gridPanel.Control).SelectedNodeById(group.ID_OKDP);
        }

        /// <summary>
        /// Корень дерева (уровень 0) не правится.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // With no group panel, the action is disabled.
            OKDPGroupPanel gridPanel = OKDPTreeUtils.FindGroupPanel(gridController);
            if (gridPanel == null)
                return false;
            TreeNode selectedNode = ((ContractorGroupTreeControl)gridPanel.Control).TreeView.SelectedNode;
            // With no selected node, the action is also disabled.
            return selectedNode != null && selectedNode.Level != 0;
        }
    }
}
