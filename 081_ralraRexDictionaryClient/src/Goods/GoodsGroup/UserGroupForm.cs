/*
 * Shows the goods-group tree in a ContractorGroupTreeControl and lets the user add, edit, delete
 * and re-parent groups through GOODS_GROUP_BL, or, when built with false, pick a group by
 * double-click. Callers construct the form and then call Init, which loads the tree and, in
 * directory mode only, attaches the tree's add/edit/delete actions and drag-and-drop. Every change
 * is followed by RefreshDataFull, which reloads and sorts the whole table and reselects a node by
 * id. Id 0 is the root group: it cannot be edited, deleted or moved, and SelectedItem never
 * returns it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Dictionary.Server;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client.Goods.GoodsGroup;
using EEditMode = ralraRex.Interfaces.EEditMode;

namespace ralraRex.Dictionary.Client.Goods.GoodsGroup
{
    public partial class UserGroupForm : Form
    {
        /// <summary>
        /// Sorted copy of the table loaded by the latest RefreshDataFull, replaced on every
        /// refresh.
        /// </summary>
        System.Data.DataTable treeTable;
        /// <summary>
        /// Node taken by the latest ItemDrag; DragDrop and MoveToGroup read its Tag as the
        /// CatalogItem of the group being moved.
        /// </summary>
        TreeNode dragGroup;
        /// <summary>
        /// Business-layer object recreated by every RefreshDataFull and reused by the drop checks
        /// and the move; it stays null until the first refresh.
        /// </summary>
        GOODS_GROUP_BL bl;
        /// <summary>
        /// True keeps directory mode; false, set through the bool constructor, turns the form into
        /// a picker that closes on double-click.
        /// </summary>
        private bool isDir = true;
        public UserGroupForm()
        {
            InitializeComponent();
        }

        public UserGroupForm(bool m)
            : this()
        {
            isDir = m;
        }

        /// <summary>
        /// Loads the tree before attaching handlers; each call attaches every handler again.
        /// </summary>
        public void Init()
        {
            RefreshDataFull();
            if (isDir)
            {
                treeControl.AddAction += new EventHandler(AddAction);
                treeControl.EditAction += new EventHandler(EditAction);
                treeControl.DeleteAction += new EventHandler(DeleteAction);
                treeControl.TreeView.DragDrop += new DragEventHandler(treeControl_DragDrop);
                treeControl.TreeView.DragEnter += new DragEventHandler(treeControl_DragEnter);
                treeControl.TreeView.ItemDrag += new ItemDragEventHandler(TreeView_ItemDrag);
                treeControl.TreeView.AllowDrop = true;
            }
            // Attached in both modes, but the handler acts only when isDir is false.
            treeControl.TreeView.DoubleClick += new EventHandler(TreeView_DoubleClick);
        }

        public CatalogItem SelectedItem
        {
            get
            {
                // A CatalogItem with Id 0 is the root group, so a picker can never hand it back.
                if (((CatalogItem)treeControl.TreeView.SelectedNode.Tag).Id == 0)
                {
                    return null;
                }
                return (CatalogItem)treeControl.TreeView.SelectedNode.Tag;
            }
        }

        void TreeView_DoubleClick(object sender, EventArgs e)
        {
            if (!isDir)
            {
                if (SelectedItem != null)
                {
                    DialogResult = DialogResult.OK;
                    Close();
                }
            }
        }

        void TreeView_ItemDrag(object sender, ItemDragEventArgs e)
        {
            // Stored before DoDragDrop, which blocks until the drop ends, because the drop handler
            // runs inside that call and reads dragGroup.
            dragGroup = e.Item as TreeNode;
            treeControl.TreeView.DoDragDrop(e.Item, DragDropEffects.Copy);
            var groupId = this.treeControl.Id;
        }

        public void RefreshDataFull()
        {
            // The current id is read before the reload so the same group can be reselected after
            // Initialize rebuilds the tree.
            long groupId = treeControl.Id;
            bl = new GOODS_GROUP_BL();
            treeTable = bl.DataTableForTree();
            // Rows are ordered by the third column ascending; ToTable copies them in view order,
            // so Initialize receives them already sorted.
            string name = treeTable.Columns[2].ColumnName;
            treeTable.DefaultView.Sort = string.Format("{0} ASC", name);
            treeTable = treeTable.DefaultView.ToTable();
            treeControl.Initialize(treeTable);
            treeControl.SelectedNodeById(groupId);
        }

        void treeControl_DragDrop(object sender, DragEventArgs e)
        {
            // DragEventArgs gives screen coordinates, which must be turned into tree coordinates
            // before GetNodeAt.
            var pt = treeControl.TreeView.PointToClient(new System.Drawing.Point(e.X, e.Y));
            TreeNode node = treeControl.TreeView.GetNodeAt(pt);
            // Drops outside any node, or onto the node that is currently selected, are ignored.
            if (node == null ||
                node == treeControl.TreeView.SelectedNode)
            {
                return;
            }
            if (((CatalogItem)dragGroup.Tag).Id == 0)
            {
                MessageBox.Show("Нельзя перемещать группу \" Общая\"", "Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // If the target's id is in the list returned for the dragged group, the move is
            // refused with the subgroup warning.
            List<long> tabuGoodsGroup = bl.TabuGoodsGroup(((CatalogItem)dragGroup.Tag).Id);
            if (tabuGoodsGroup.Contains(((CatalogItem)node.Tag).Id))
            {
                MessageBox.Show("Нельзя перемещать группу в ее подгруппу", "Сообщение", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            MoveToGroup(node);
        }

        public void MoveToGroup(TreeNode node)
        {
            GOODS_GROUP o_c_gr = new GOODS_GROUP();
            // The root is not loaded through bl.Load; an object with only id 0 and its display
            // name is built here for the prompt.
            if (((CatalogItem)node.Tag).Id == 0)
            {
                o_c_gr.ID_GOODS_GROUP = 0;
                o_c_gr.NAME = "Общая";
            }
            else
            {
                o_c_gr = bl.Load(((CatalogItem)node.Tag).Id);
            }
            if (MessageBox.Show("Перенести группу " + dragGroup.Text + " в группу " + o_c_gr.NAME + " ?", "Подтверждение", MessageBoxButtons.YesNo,
                MessageBoxIcon.Warning) != DialogResult.Yes)
            {
                return;
            }
            // The target is selected first because treeControl.Id is read as the new parent id in
            // the next three lines.
            treeControl.TreeView.SelectedNode = node;
            GOODS_GROUP newGroup = bl.Load(((CatalogItem)dragGroup.Tag).Id);
            newGroup.ID_PARENT_GROUP = treeControl.Id;
            bl.Save(newGroup);
            // After the group itself is saved, its goods are moved as well, taking the target id
            // and the dragged group's id.
            bl.GoodsToGroupMove(treeControl.Id, ((CatalogItem)dragGroup.Tag).Id);
            RefreshDataFull();
            treeControl.SelectedNodeById(((CatalogItem)dragGroup.Tag).Id);
        }


        void treeControl_DragEnter(object sender, DragEventArgs e)
        {
            // Every drag is accepted here; the real checks happen in treeControl_DragDrop.
            e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Toolbar buttons pass null sender and args; the action handlers do not read them.
        /// </summary>
        private void tSBAdd_Click(object sender, EventArgs e)
        {
            AddAction(null, null);
        }

        private void tSBEdit_Click(object sender, EventArgs e)
        {
            EditAction(null, null);
        }

        private void tSBRemove_Click(object sender, EventArgs e)
        {
            DeleteAction(null, null);
        }

        private void AddAction(object sender, EventArgs e)
        {
            using (var manageForm = new GoodsGroupForm())
            {
                // Id 0 with ADD mode creates a new group whose parent is the node now selected.
                long groupId = 0;
                long parentId = this.treeControl.Id;
                manageForm.InitForm(groupId, parentId, EEditMode.ADD);
                manageForm.ShowDialog();
                if (manageForm.DialogResult == DialogResult.OK)
                {
                    if (this.treeControl == null)
                        return;
                    this.RefreshDataFull();
                    // The dialog's EditItem supplies the id, so the new group is selected after
                    // the reload.
                    this.treeControl.SelectedNodeById(manageForm.EditItem.ID_GOODS_GROUP);
                }
            }
        }

        private void EditAction(object sender, EventArgs e)
        {
            using (var manageForm = new GoodsGroupForm())
            {
                long groupId = this.treeControl.Id;
                long parentId = 0;
                if (groupId == 0)
                {
                    MessageBox.Show("Нельзя редактировать \"Общую группу\" !", "Ошибка", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }
                manageForm.InitForm(groupId, parentId, EEditMode.EDIT);
                manageForm.ShowDialog();
                if (manageForm.DialogResult == DialogResult.OK)
                {
                    if (this.treeControl == null)
                        return;
                    this.RefreshDataFull();
                    this.treeControl.SelectedNodeById(manageForm.EditItem.ID_GOODS_GROUP);
                }
            }
        }


        private void DeleteAction(object sender, EventArgs e)
        {
            // Does nothing with no selection or with the root selected.
            if (this.treeControl == null || this.treeControl.TreeView.SelectedNode == null || this.treeControl.Id == 0)
                return;
            // The parent id is captured before deletion so the selection can move to the parent
            // once the node is gone.
            long groupParentId = ((CatalogItem)this.treeControl.TreeView.SelectedNode.Tag).ParentId;

            // The child count only chooses the prompt wording; the second prompt states that child
            // groups are deleted too.
            int count = this.treeControl.TreeView.SelectedNode.Nodes.Count;
            if (count == 0)
            {
                if (Logger.Ask("Вы действительно хотите удалить текущую группу товаров?") != DialogResult.Yes)
                {
                    return;
                }
            }
            else
            {
                if (Logger.Ask("Вы действительно хотите удалить текущую группу товаров включая все дочерние группы товаров?") != DialogResult.Yes)
                {
                    return;
                }
            }
            GOODS_GROUP_BL goodsGroupBl = new GOODS_GROUP_BL();
            goodsGroupBl.Delete(this.treeControl.Id);
            this.RefreshDataFull();
            this.treeControl.SelectedNodeById(groupParentId);
        }

        private void tSBRefresh_Click(object sender, EventArgs e)
        {
            this.RefreshDataFull();
        }
    }
}
