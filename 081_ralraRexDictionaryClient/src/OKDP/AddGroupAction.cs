/*
 * Adds a child group under the OKDP tree node selected in the group panel. The new group takes the
 * panel's CatalogId as its parent and is edited and saved by OKDPGroupForm. When the dialog closes
 * with OK, the tree is reloaded and the group is selected by its ID_OKDP. IsEnabled guards Execute
 * by requiring a group panel with a selected node.
 */
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.OKDP
{
    /// <summary>
    /// Новая группа ОКДП в выбранном узле дерева; после сохранения дерево перечитывается и новая
    /// группа выбирается.
    /// </summary>
    public class AddGroupAction : IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            // Execute assumes a panel was found; IsEnabled returns false when it is null.
            OKDPGroupPanel gridPanel = OKDPTreeUtils.FindGroupPanel(gridController);
            // The parent is the panel's current CatalogId, cast to int.
            var group = new OKDPObject { ID_PARENT = (int)gridPanel.CatalogId };
            using (var form = new OKDPGroupForm())
            {
                form.Group = group;
                // On Cancel nothing was saved, so the tree is left as it is.
                if (form.ShowDialog() != DialogResult.OK)
                    return;
            }
            // The tree is reloaded before selecting, so the node for the new group exists when
            // SelectedNodeById looks for it.
            gridPanel.RefreshData();
            ((ContractorGroupTreeControl)gridPanel.Control).SelectedNodeById(group.ID_OKDP);
        }

        /// <summary>
        /// Нужен выбранный узел дерева.
        /// </summary>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            OKDPGroupPanel gridPanel = OKDPTreeUtils.FindGroupPanel(gridController);
            return gridPanel != null && ((ContractorGroupTreeControl)gridPanel.Control).TreeView.SelectedNode != null;
        }
    }
}
