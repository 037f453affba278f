/*
 * Plugin component that shows goods groups as a tree and passes the selected group id to the
 * plugin's data filter. It also lets the user reorganize groups and goods by drag and drop.
 * Initialize wires the tree's menu, double-click and drag events to the group actions and
 * handlers. RefreshDataFull reloads the tree from the server while keeping the selection. Dragging
 * a tree node moves that group under another one. A drop that did not start in the tree (dragGroup
 * null) offers to copy or move the grid's selected goods into the target group. The bl field is
 * created by RefreshDataFull and used by the drop and move handlers.
 */
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Client.Component
{
    public partial class GoodsGroupPanel : IPluginComponent, IDataSourceFilterValues
    {
        private System.Data.DataTable treeTable;
        #region Component Overriden Members
        protected MetaData.Core.IPluginForm pluginForm;
        protected MetaData.Core.MetaComponent metaComponent;

        #endregion //IPluginComponent Members

        /// <summary>
        /// Recomputes add, edit and delete menu availability for the new node, then refreshes the
        /// form. nodeChanged stays true meanwhile so that RefreshData skips the tree rebuild during
        /// that refresh; finally clears it even if the refresh throws.
        /// </summary>
        private void control_TreeNodeChanged(object sender, System.Windows.Forms.TreeViewEventArgs e)
        {
            try
            {
                nodeChanged = true;
                this.treeControl.SetContextMenuState(
                    new ralraRex.Dictionary.Client.GoodsGroup.Actions.AddAction().IsEnabled(pluginForm.Grid(), null),
                    new ralraRex.Dictionary.Client.GoodsGroup.Actions.EditAction().IsEnabled(pluginForm.Grid(), null),
                    new ralraRex.Dictionary.Client.GoodsGroup.Actions.DeleteAction().IsEnabled(pluginForm.Grid(), null));
                
                ((PluginFormView)pluginForm).RefreshForm(false);
            }
            finally
            {
                nodeChanged = false;
            }

        }

        /// <summary>
        /// Инициализация панели
        /// </summary>
        /// <param name="pluginForm">Окно плагина</param>
        /// <param name="metaComponent">Метаданные компонента</param>
        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            // Both references are kept so that later handlers and MetaComponent can reach them.
            this.pluginForm = pluginForm;
            this.metaComponent = metaComponent;

            // Each event builds a new action and passes the first selected grid row, or null when
            // no row is selected. Double-click and the edit menu item both run EditAction.
            treeControl.DeleteAction += (param0, param1) => new ralraRex.Dictionary.Client.GoodsGroup.Actions.DeleteAction().Execute(pluginForm.Grid(), pluginForm.Grid().SelectedRows().Count == 0 ? null : pluginForm.Grid().SelectedRows()[0]);
            treeControl.DoubleClick += (param0, param1) => new ralraRex.Dictionary.Client.GoodsGroup.Actions.EditAction().Execute(pluginForm.Grid(), pluginForm.Grid().SelectedRows().Count == 0 ? null : pluginForm.Grid().SelectedRows()[0]);
            treeControl.EditAction  += (param0, param1) => new ralraRex.Dictionary.Client.GoodsGroup.Actions.EditAction().Execute(pluginForm.Grid(), pluginForm.Grid().SelectedRows().Count == 0 ? null : pluginForm.Grid().SelectedRows()[0]);
            treeControl.AddAction   += (param0, param1) => new ralraRex.Dictionary.Client.GoodsGroup.Actions.AddAction().Execute(pluginForm.Grid(), pluginForm.Grid().SelectedRows().Count == 0 ? null : pluginForm.Grid().SelectedRows()[0]);
            treeControl.TreeNodeChanged += new System.Windows.Forms.TreeViewEventHandler(this.control_TreeNodeChanged);
            
            this.treeControl.TreeView.DragDrop += new System.Windows.Forms.DragEventHandler(this.TreeView_DragDrop);
            this.treeControl.TreeView.DragEnter += new System.Windows.Forms.DragEventHandler(this.TreeView_DragEnter);
            this.treeControl.TreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.TreeView_ItemDrag);
            
            // Dropping must be enabled on the tree for the drag-enter and drop handlers to receive
            // anything.
            this.treeControl.TreeView.AllowDrop = true;
            this.treeControl.FileName = ((MetaTypedObject)pluginForm.MetaPlugin).Name;
        }

        /// <summary>
        /// dragGroup holds the dragged node only while DoDragDrop runs. DoDragDrop returns only
        /// after the drop ends, so TreeView_DragDrop sees the node, and a null dragGroup marks a
        /// drop that came from outside the tree.
        /// </summary>
        private void TreeView_ItemDrag(object sender, System.Windows.Forms.ItemDragEventArgs e)
        {
            dragGroup = e.Item as System.Windows.Forms.TreeNode;
            this.treeControl.TreeView.DoDragDrop(e.Item, System.Windows.Forms.DragDropEffects.Copy);
            dragGroup = null;
            
            var treeId = this.treeControl.Id;
        }
        private ralraRex.Dictionary.Server.GOODS_GROUP_BL bl;
        public System.Windows.Forms.TreeView TreeView
        {
            get
            {
                return this.treeControl.TreeView;
            }
        }

        private void TreeView_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Every incoming drag is accepted as Copy, so both tree nodes and dragged goods can
            // land on the tree.
            e.Effect = System.Windows.Forms.DragDropEffects.Copy;
        }

        private void TreeView_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Drop coordinates arrive in screen space and are converted to tree client space to
            // find the node under the cursor.
            System.Drawing.Point point = this.treeControl.TreeView.PointToClient(new System.Drawing.Point(e.X, e.Y));
            System.Windows.Forms.TreeNode node = this.treeControl.TreeView.GetNodeAt(point);

            // External drop: goods are linked to the target group. No target, the currently
            // selected group, or a target for which Global.IsParent holds against the selection
            // ends the drop silently.
            if (dragGroup == null)
            {
                if (node == null) return;
                if (node == this.treeControl.TreeView.SelectedNode) return;
                if (Dictionary.Client.Actions.Goods.Global.IsParent(this.treeControl.TreeView.SelectedNode, node)) return;

                System.Windows.Forms.ContextMenuStrip strip = new System.Windows.Forms.ContextMenuStrip();
                // The target node is stored on the menu, and MoveGroup reads it back through the
                // clicked item's Owner.Tag.
                strip.Tag = node;
                if (SecurityContextEx.Context.TryPermission("898e573a-1c53-40af-9983-20dddeec3692", "", "5d5e0f14-d302-4eb9-ba46-095568dd155d")) //Право цеплять товар(ы) в группу
                {
                    strip.Items.Add("Копировать");
                    strip.Items[0].Click += new System.EventHandler(this.MoveGroup);
                }

                // Moving is offered only when the current group is not the general group (id 0);
                // copying has no such limit.
                if (this.treeControl.Id != 0 && SecurityContextEx.Context.TryPermission("898e573a-1c53-40af-9983-20dddeec3692", "", "896d320f-ce85-4cbf-afcb-418cc640180f")) //Право перемещать товар(ы) в группу
                {
                    strip.Items.Add("Переместить");
                    // The move item is the last one added, whether or not copy is present.
                    strip.Items[strip.Items.Count - 1].Click += new System.EventHandler(this.MoveGroup);
                }

                // If neither permission is granted, no menu appears and the drop does nothing.
                if (strip.Items.Count > 0)
                {
                    strip.Show(treeControl, point);
                }

                return;
            }
            
            // Tree-node drag: dropping on empty space or on the selected node does nothing.
            if (node != null && node != this.treeControl.TreeView.SelectedNode)
            {
                if(((MetaData.Core.CatalogItem)dragGroup.Tag).Id == 0)
                {
                    System.Windows.Forms.MessageBox.Show("Нельзя перемещать группу \" Общая\"", "Сообщение", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                // TabuGoodsGroup returns the ids the dragged group may not be moved into. A target
                // among them is refused with the subgroup message.
                var tabuIds = bl.TabuGoodsGroup(((MetaData.Core.CatalogItem)dragGroup.Tag).Id);
                if (tabuIds.Contains(((MetaData.Core.CatalogItem)node.Tag).Id))
                {
                    System.Windows.Forms.MessageBox.Show("Нельзя перемещать группу в ее подгруппу", "Сообщение", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                    return;
                }

                GroupMoveToGroup(node);
                dragGroup = null;
            }
        }

        /// <summary>
        /// Precondition: dragGroup holds the dragged node, as during a drop. The general group (id
        /// 0) is not loaded from the server; a local object named "Общая" stands in for it in the
        /// prompt. After confirmation the target node is selected first, so treeControl.Id becomes
        /// the new parent id. Example: dragging group 7 onto group 3 sets ID_PARENT_GROUP to 3,
        /// saves, calls GoodsToGroupMove(3, 7), reloads and selects 7.
        /// </summary>
        public void GroupMoveToGroup(System.Windows.Forms.TreeNode node)
        {
            var toGroup = new ralraRex.Dictionary.BusinessObjects.GOODS_GROUP();
            if (((MetaData.Core.CatalogItem)node.Tag).Id == 0)
            {
                toGroup.ID_GOODS_GROUP = 0;
                toGroup.NAME = "Общая";
            }
            else
            {
                toGroup = bl.Load(((MetaData.Core.CatalogItem)node.Tag).Id);
            }

            var fromGroup = bl.Load(((MetaData.Core.CatalogItem)dragGroup.Tag).Id);

            if (System.Windows.Forms.MessageBox.Show("Перенести группу " + fromGroup.NAME + " в группу " +
                                                     toGroup.NAME + " ?", "Подтверждение",
                System.Windows.Forms.MessageBoxButtons.YesNo,
                System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
            {
                this.treeControl.TreeView.SelectedNode = node;
                fromGroup.ID_PARENT_GROUP = this.treeControl.Id;
                bl.Save(fromGroup);
                bl.GoodsToGroupMove(this.treeControl.Id, fromGroup.ID_GOODS_GROUP);
                this.RefreshDataFull();
                this.treeControl.SelectedNodeById(fromGroup.ID_GOODS_GROUP);
            }

        }

        /// <summary>
        /// Handles both drop-menu items; the clicked item's text decides between copy and move. The
        /// source id and the selected grid rows are captured before the tree selection moves to the
        /// target. After the move, treeControl.Id is the target. Example: with current group 5 and
        /// target 9, Move saves (rows, 9, 5) and Copy saves (rows, 9, 0).
        /// </summary>
        public void MoveGroup(object sender, System.EventArgs e)
        {
            dragGroup = null;
            var selectedItem = sender as System.Windows.Forms.ToolStripItem;
            if (selectedItem == null) return;

            var toGroup = bl.Load(((MetaData.Core.CatalogItem)((System.Windows.Forms.TreeNode)selectedItem.Owner.Tag).Tag).Id);

            if (System.Windows.Forms.MessageBox.Show(selectedItem.Text + " выделенные товары в группу " + toGroup.NAME + " ?", "Подтверждение", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.Yes)
            {
                long groupfrom = this.treeControl.Id;
                System.Collections.Generic.List<System.Data.DataRow> rows = pluginForm.Grid().SelectedRows();
                this.treeControl.TreeView.SelectedNode = (System.Windows.Forms.TreeNode)selectedItem.Owner.Tag;

                ralraRex.Dictionary.Server.GOODS_2_GROUP_BL link = new ralraRex.Dictionary.Server.GOODS_2_GROUP_BL();

                // The copy item passes 0 as the source so the goods are only
                // linked; move passes the old group so they are taken out of it.
                link.Save(rows, this.treeControl.Id, (selectedItem.Text == "Копировать") ? 0 : groupfrom);
                pluginForm.Grid().RefreshData();
                this.RefreshDataFull();

                // The menu is disposed only after a confirmed action. Answering No leaves it in
                // place.
                selectedItem.Owner.Dispose();
            }
        }

        /// <summary>
        /// Each read builds a new BL object and replaces the cached treeTable with
        /// DataTableForTree. RefreshDataFull instead loads DataTableForTreeGoods(true).
        /// </summary>
        public System.Data.DataTable CatalogTable
        {
            get
            {
                var bl = new ralraRex.Dictionary.Server.GOODS_GROUP_BL();
                return treeTable = bl.DataTableForTree();
            }
        }

        /// <summary>
        /// This is the only place bl is assigned, so it must run before any drop or move handler
        /// uses bl. The current id is remembered before the reload and reselected afterwards.
        /// </summary>
        public void RefreshDataFull()
        {
            long currentId = this.treeControl.Id;
            bl = new ralraRex.Dictionary.Server.GOODS_GROUP_BL();
            treeTable = bl.DataTableForTreeGoods(true);
            this.treeControl.Initialize(treeTable);
            this.treeControl.SelectedNodeById(currentId);
        }

        /// <summary>
        /// Обновить данные
        /// </summary>
        public virtual void RefreshData()
        {
            // Skipped while a node change refreshes the form, so the tree is not rebuilt under the
            // user.
            if (!nodeChanged)
                RefreshDataFull();
        }

        public virtual void EditParameters(MetaComponent metaComponent) { }

        /// <summary>
        /// The id of the selected node. The group actions treat 0 as the general group and -1 as
        /// nothing usable.
        /// </summary>
        public long CatalogId
        {
            get { return treeControl.Id; }
        }

        protected ContractorGroupTreeControl treeControl = new ContractorGroupTreeControl();

        public System.Windows.Forms.Control Control
        {
            get
            {
                return treeControl;
            }
        }

        public MetaComponent MetaComponent
        {
            get
            {
                return this.metaComponent;
            }
        }

        private System.Windows.Forms.TreeNode dragGroup;

        #region IDataSourceFilterValues Members

        /// <summary>
        /// Always a single-element list holding the selected group id, whatever filter is passed.
        /// </summary>
        public System.Collections.ArrayList GetValues(MetaData.Core.MetaFilter metaFilter)
        {
            System.Collections.ArrayList list = new System.Collections.ArrayList();
            list.Add(treeControl.Id);
            return list;

        }

        #endregion

        /// <summary>
        /// Always false for this panel.
        /// </summary>
        public bool UseMinDate { get { return false; } }

        private bool nodeChanged = false;
    }
}
