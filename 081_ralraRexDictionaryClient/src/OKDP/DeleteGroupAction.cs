using System;
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.OKDP
{
    /// <summary>
    /// Удаление выбранной группы дерева ОКДП (не корня); затем выбирается её родитель.
    /// </summary>
    public class DeleteGroupAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            OKDPGroupPanel gridPanel = OKDPTreeUtils.FindGroupPanel(gridController);
            var tree = (ContractorGroupTreeControl)gridPanel.Control;
            // Родитель берётся до удаления: после обновления дерева узла уже нет.
            long parentId = ((CatalogItem)tree.TreeView.SelectedNode.Tag).ParentId;
            new OKDP_BL().Delete(new DataRowItem(gridPanel.CatalogId, Guid.Empty, string.Empty, string.Empty));
            gridPanel.RefreshData();
            tree.SelectedNodeById(parentId);
        }

        /// <summary>
        /// Корень дерева (уровень 0) не удаляется.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            OKDPGroupPanel gridPanel = OKDPTreeUtils.FindGroupPanel(gridController);
            if (gridPanel == null)
                return false;
            TreeNode selectedNode = ((ContractorGroupTreeControl)gridPanel.Control).TreeView.SelectedNode;
            return selectedNode != null && selectedNode.Level != 0;
        }
    }
}
