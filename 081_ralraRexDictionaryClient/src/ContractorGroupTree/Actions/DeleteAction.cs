using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Client.Contractor.Actions;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;
using ralraRex.Common;
using System.Collections;
using Logger = ralraRex.MetaData.Core.Logger;

namespace ralraRex.Dictionary.Client.ContractorGroupTree.Actions
{
    /// <summary>
    /// Deletes the selected group with all its subgroups, unlinking their contractors first;
    /// predefined groups are refused.
    /// </summary>
    class DeleteAction : IPluginGridAction
    {
        /// <summary>
        /// Выполнить команду
        /// </summary>
        /// <param name="gridController">Грид</param>
        public void Execute(IGridController gridController, DataRow row)
        {
            Execute(gridController.PluginForm);
        }

        /// <summary>
        /// Выполнить команду
        /// </summary>
        private void Execute(IPluginForm pluginForm)
        {
            // A blank panel is the fallback when the form has none, so its CatalogId is expected
            // to be 0 and the method returns.
            ContractorGroupPanel catalogTree = new ContractorGroupPanel();
            foreach (IPluginComponent component in pluginForm.ComponentList)
            {
                if (component is ContractorGroupPanel) catalogTree = (ContractorGroupPanel)component;
            }

            // при 0 ID, дальше не идем.
            long id = catalogTree.CatalogId;
            if (id == 0) return;

            CONTRACTOR_GROUP_BL bl = (CONTRACTOR_GROUP_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_GROUP_BL));
            // CanDelete may ask the user through the callback; only OK in that OKCancel box counts
            // as consent.
            if (bl.CanDelete(id, true, str => MessageBox.Show(str, "Подтверждение", MessageBoxButtons.OKCancel) == DialogResult.OK))
            {
                CONTRACTOR_2_CONTRACTOR_GROUP_BL bl_c2g = (CONTRACTOR_2_CONTRACTOR_GROUP_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_2_CONTRACTOR_GROUP_BL));
                
                TreeNode currentNode = TreeRunner(catalogTree, catalogTree.TreeView.Nodes, id);
                // The parent id is saved before deletion so that the parent can be selected after
                // the tree is refreshed.
                long previousId = currentNode != null ? ((CatalogItem)(currentNode.Tag)).ParentId : 0;
                if (currentNode != null)
                {					
                    int nodesCnt = currentNode.Nodes.Count;
                    // The confirmation text depends on whether child groups will be deleted too.
                    switch (nodesCnt)
                    {
                        case 0:
                            if (Logger.Ask("Вы действительно хотите удалить текущую группу контрагентов?") != DialogResult.Yes) return;
                            break;
                        default:
                            if (Logger.Ask("Вы действительно хотите удалить текущую группу контрагентов включая все дочерние группы контрагентов?") != DialogResult.Yes) return;
                            break;
                    }
                    // Deletion goes by the nodes currently shown in the tree, not by a fresh query
                    // of subgroups.
                    TreeDeleter(currentNode, bl, bl_c2g);
                }

                catalogTree.RefreshDataFull();
                // Null when the parent is not found, e.g. a root group with parent 0, which leaves
                // nothing selected.
                catalogTree.TreeView.SelectedNode = TreeRunner(catalogTree, catalogTree.TreeView.Nodes, previousId);
            }
        }

        #region IPluginGridAction Members

        /// <summary>
        /// Выполнение проверки, можно ли выполнять команду
        /// </summary>
        /// <returns>Можно ли выполнять команду</returns>
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Both conditions are needed: the group must exist, not be deleted, and the user must
            // have delete rights.
            return IsEnabled(gridController.PluginForm) && ContractorSecurity.CanDelGroup(gridController);

        }

        /// <summary>
        /// Выполнение проверки, можно ли выполнять команду
        /// </summary>
        /// <returns>Можно ли выполнять команду</returns>
        public bool IsEnabled(IPluginForm pluginForm)
        {
            CONTRACTOR_GROUP_BL bl = (CONTRACTOR_GROUP_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_GROUP_BL));

            long id = 0;
            foreach (IPluginComponent component in pluginForm.ComponentList)
            {
                if (component is ContractorGroupPanel) id = ((ContractorGroupPanel)component).CatalogId;
            }

            // With no panel the id stays 0, and Load(0) is expected to return null, so the command
            // is disabled.
            CONTRACTOR_GROUP item = (CONTRACTOR_GROUP)bl.Load(id);
            if (item == null) return false;
            // MinValue in DATE_DELETED marks a group that is not deleted; a group already deleted
            // cannot be deleted again.
            if (item.DATE_DELETED == System.DateTime.MinValue) return true;

            return false;
        }
        /// <summary>
        /// проходимся по всему дереву, и если находим node с указанным ID, то эту node ставим в качестве выделенной.
        /// </summary>
        /// <param name="id"> id node, которую надо сделать выделенной.</param>
        private TreeNode TreeRunner(ContractorGroupPanel catalogTree, TreeNodeCollection nodes, long id)
        {
            foreach (TreeNode node in nodes)
            {
                CatalogItem tmp = node.Tag as CatalogItem;
                if (tmp != null && tmp.Id == id)
                {
                    return node;
                }
                if (node.Nodes.Count > 0)
                {
                    TreeNode result = TreeRunner(catalogTree, node.Nodes, id);
                    if (result != null) return result;
                }
            }
            return null;
        }

        /// <summary>
        /// Post-order: children are removed before their parent, so a parent is never deleted while
        /// a subgroup still refers to it.
        /// </summary>
        private void TreeDeleter(TreeNode node, CONTRACTOR_GROUP_BL blCG, CONTRACTOR_2_CONTRACTOR_GROUP_BL blC2G)
        {
            foreach (TreeNode node2 in node.Nodes)
            {
                if (node2.Nodes.Count > 0)
                {
                    TreeDeleter(node2, blCG, blC2G);
                }
                else
                {
                    TreeNodeDeleter(node2, blCG, blC2G);
                }
            }
            // If a child is predefined, its deletion is skipped with a message but the parent is
            // still attempted.
            TreeNodeDeleter(node, blCG, blC2G);
        }

        private void TreeNodeDeleter(TreeNode node, CONTRACTOR_GROUP_BL blCG, CONTRACTOR_2_CONTRACTOR_GROUP_BL blC2G)
        {
            if (node != null)
            {
                CatalogItem c = node.Tag as CatalogItem;

                // Predefined groups are never deleted; the check is made for each node, so a
                // message appears for each one met.
                if (((CONTRACTOR_GROUP)blCG.Load(c.Id)).IS_SYSTEM)
                {
                    Logger.ShowMessage("Нельзя удалять предопределенные группы", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // производим удаление всех записей из CONTRACTOR_2_CONTRACTOR_GROUP, т.е отвязка всех контрагентов от удаляемой группы.
                ArrayList contractor2GroupList = blC2G.List("ID_CONTRACTOR_GROUP =" + c.Id);
                // Links are removed before the group so that no contractor stays linked to a
                // deleted group.
                if (contractor2GroupList.Count > 0)
                {
                    foreach (CONTRACTOR_2_CONTRACTOR_GROUP delItem in contractor2GroupList)
                    {
                        blC2G.Delete(delItem.ID_CONTRACTOR_2_CONTRACTOR_GROUP);
                    }
                }

                blCG.Delete(c.Id);
            }
        }

        #endregion
    }
}
