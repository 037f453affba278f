/*
 * Opens the contractor group edit dialog in add or edit mode, then reloads the group tree and
 * reselects the saved group. Execute finds the ContractorGroupPanel among the plugin form's
 * components and takes the item id and parent id from the panel's CatalogId. It then initializes
 * and shows the modal form. On OK it refreshes the panel and walks the tree recursively with
 * TreeRunner to select the node whose CatalogItem Id equals the saved group's id. The mode is
 * fixed when the instance is constructed.
 */
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Client.Contractor.Actions;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;
using ralraRex.Common;
using System.Data;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.ContractorGroupTree.Actions
{
    /// <summary>
    /// Each instance works in one edit mode; the add and edit grid actions each create one with
    /// their own mode.
    /// </summary>
    class EditFormAction 
    {
        private EEditMode editMode;

        public EditFormAction(EEditMode editMode)
        {
            this.editMode = editMode;
        }

        /// <summary>
        /// Выполнение редактирования
        /// </summary>
        /// <param name="gridController">Контроллер грида</param>
        /// <param name="row">Текущая строка</param>
        public void Execute(IGridController gridController, DataRow row)
        {
            // The row argument is not passed on; the target group comes from the tree panel's
            // current CatalogId instead.
            Execute(gridController);
        }

        /// <summary>
        /// Выполнение редактирования
        /// </summary>
        /// <param name="gridController">Контроллер грида</param>
        public void Execute(IGridController gridController)
        {
            ContractorGroupPanel catalogTree = null;
            // All components are scanned, so if several ContractorGroupPanel instances are
            // present, the last one found is used.
            foreach (IPluginComponent component in gridController.PluginForm.ComponentList)
            {
                if (component is ContractorGroupPanel) catalogTree = (ContractorGroupPanel)component;
            }

            TreeNode selectedNode = catalogTree.TreeView.SelectedNode;
            using (ContractorGroup2Form EditForm = new ContractorGroup2Form())
            {
                long idItem;
                long idParentItem;
                switch (editMode)
                {
                    // In add mode the new group has id 0, and the currently selected group becomes
                    // its parent.
                    case EEditMode.Add:
                        idItem = 0;
                        idParentItem = catalogTree.CatalogId;
                        break;
                    default://Edit
                        // In edit mode the selected group itself is edited. A CatalogId of 0
                        // returns before any form is shown.
                        idItem = catalogTree.CatalogId;
                        if (idItem == 0) return;
                        CONTRACTOR_GROUP_BL bl =
                            (CONTRACTOR_GROUP_BL)BLProvider.Instance.GetBL(typeof (CONTRACTOR_GROUP_BL));
                        // The stored group is loaded only to read its parent id, which InitForm
                        // needs alongside the item id.
                        CONTRACTOR_GROUP currentContractoGrouprItem = bl.Load(idItem) as CONTRACTOR_GROUP;
                        idParentItem = currentContractoGrouprItem.ID_PARENT_GROUP;
                        break;
                }

                EditForm.InitForm(gridController, idItem, editMode, idParentItem);
                
                // если форма редактирования - дергаем метод контрола проверок разграничений доступа
                if (editMode == EEditMode.Edit)
                {
                    // Only edit mode passes the group edit permission to SetControlsState; add
                    // mode leaves the controls as InitForm set them.
                    EditForm.SetControlsState(ContractorSecurity.CanEditGroup(gridController));
                }

                EditForm.ShowDialog(gridController.PluginForm);

                if (EditForm.DialogResult == DialogResult.OK)
                {
                    if (catalogTree == null) return;
                    // After the full refresh, the selection is restored by searching the tree for
                    // the saved group's id rather than by reusing an earlier node.
                    catalogTree.RefreshDataFull();
                    TreeRunner(catalogTree, catalogTree.TreeView.Nodes, EditForm.EditItem.ID_CONTRACTOR_GROUP);
                }
            }
        }

        /// <summary>
        /// проходимся по всему дереву, и если находим node с указанным ID, то эту node ставим в качестве выделенной.
        /// </summary>
        /// <param name="id"> id node, которую надо сделать выделенной.</param>
        private bool TreeRunner(ContractorGroupPanel catalogTree, TreeNodeCollection nodes, long id)
        {
            if (nodes == null) return false;
            foreach (TreeNode node in nodes)
            {
                // Nodes whose Tag is not a CatalogItem are not matched, but their children are
                // still searched.
                CatalogItem tmp = node.Tag as CatalogItem;
                if (tmp != null && tmp.Id == id)
                {
                    // The search is depth-first: a node is tested before its children, and the
                    // first match stops it. The tree view is focused before the node is selected.
                    catalogTree.TreeView.Focus();
                    catalogTree.TreeView.SelectedNode = node;
                    return true;
                }
                if (node.Nodes.Count > 0)
                {
                    bool result = TreeRunner(catalogTree, node.Nodes, id);
                    if (result) return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Ищем node с переданным id
        /// </summary>
        /// <param name="id">id, который ищем</param>
        /// <returns>возвращаем node или null, если ничего не нашли</returns>
        private TreeNode SelectNode(ContractorGroupPanel catalogTree, TreeNodeCollection nodes, long id)
        {
            // Uses the same depth-first order as TreeRunner, but returns the matching node instead
            // of selecting it, or null when no node matches.
            foreach (TreeNode node in nodes)
            {
                CatalogItem tmp = node.Tag as CatalogItem;
                if (tmp != null && tmp.Id == id)
                {
                    return node;
                }

                if (node.Nodes.Count > 0)
                {
                    TreeNode result = SelectNode(catalogTree, node.Nodes, id);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }
            return null;
        }

    }
}
