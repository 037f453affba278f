/*
 * Shows the МКБ-10 groups as a tree loaded two levels deep. The selected node's id is both
 * CatalogId and the single filter value for the data source. Initialize stores the form and
 * component, wires the tree's add, edit, delete and double-click events to group actions run
 * against the form's first grid, and then loads the tree. A node change updates which context-menu
 * items are enabled and refreshes the form. The nodeChanged flag keeps RefreshData from rebuilding
 * the tree while that refresh runs.
 */
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;
using System.Windows.Forms;
using System.Data;
using ralraRex.Common;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Client.MKB10
{
    /// <summary>
    /// Группировка - МКБ учебник
    /// </summary>
    public class MKB10GroupPanel : IPluginComponent, IDataSourceFilterValues
    {
        /// <summary>
        /// Tree depth passed to the server LoadTree call, so groups below this level are not
        /// loaded.
        /// </summary>
        const int MAX_LEVEL = 2;

        /// <summary>
        /// ID выбранной группы
        /// </summary>
        public long CatalogId
        {
            get { return this.treeControl.Id; }
        }
        protected ContractorGroupTreeControl treeControl = new ContractorGroupTreeControl();
        System.Data.DataTable treeTable = null;
        public IPluginForm pluginForm;
        public IGridController gridController;
        protected MetaComponent metaComponent;
        bool nodeChanged = false;

        public Control Control
        {
            get { return this.treeControl; }
        }

        public void EditParameters(MetaComponent metaComponent)
        {
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.pluginForm = pluginForm;
            this.metaComponent = metaComponent;

            this.treeControl.TreeNodeChanged += new TreeViewEventHandler(treeControl_TreeNodeChanged);

            // Each tree action gets the first grid's first selected row, or null when no row is
            // selected.
            treeControl.DeleteAction += (s, a) => new DeleteGroupAction().Execute(this.pluginForm.Grid(0), this.pluginForm.Grid(0).SelectedRows().Count == 0 ? null : this.pluginForm.Grid(0).SelectedRows()[0]);
            treeControl.EditAction += (s, a) => new EditGroupAction().Execute(this.pluginForm.Grid(0), this.pluginForm.Grid(0).SelectedRows().Count == 0 ? null : this.pluginForm.Grid(0).SelectedRows()[0]);
            treeControl.AddAction += (s, a) => new AddGroupAction().Execute(this.pluginForm.Grid(0), this.pluginForm.Grid(0).SelectedRows().Count == 0 ? null : this.pluginForm.Grid(0).SelectedRows()[0]);
            treeControl.DoubleClick += (s, a) =>
            {
                EditGroupAction editAction = new EditGroupAction();
                // A double-click opens the edit only if the edit action reports itself enabled for
                // the grid. Enablement is checked with a null row, not with the selected one.
                if (!editAction.IsEnabled(this.pluginForm.Grid(0), null)) return;
                editAction.Execute(this.pluginForm.Grid(0), this.pluginForm.Grid(0).SelectedRows().Count == 0 ? null : this.pluginForm.Grid(0).SelectedRows()[0]);
            };

            RefreshData();
        }

        public MetaComponent MetaComponent
        {
            get { return this.metaComponent; }
        }

        public void RefreshData()
        {
            // The flag is set only inside treeControl_TreeNodeChanged. This skip stops a reload
            // from rebuilding the tree under the node change being handled.
            if (nodeChanged) return;
            RefreshDataFull();
        }
        void RefreshDataFull()
        {
            // The selected id is read before the tree is rebuilt, so the same node can be selected
            // again in the new data.
            long id = this.treeControl.Id;
            Server.MKB10_BL catalog = new Server.MKB10_BL();
            treeTable = catalog.LoadTree(MAX_LEVEL);
            treeControl.Initialize(treeTable);
            treeControl.SelectedNodeById(id);
        }

        public bool UseMinDate
        {
            get { return false; }
        }

        public System.Collections.ArrayList GetValues(MetaFilter metaFilter)
        {
            // The filter always gets exactly one value, the id of the selected tree node.
            return new System.Collections.ArrayList { this.treeControl.Id };
        }

        private void treeControl_TreeNodeChanged(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The finally block clears the flag even when the menu update or the form refresh
                // throws, so later RefreshData calls still reload the tree.
                nodeChanged = true;
                this.treeControl.SetContextMenuState(new AddGroupAction().IsEnabled(pluginForm.Grid(0), null),
                                                    new EditGroupAction().IsEnabled(pluginForm.Grid(0), null),
                                                    new DeleteGroupAction().IsEnabled(pluginForm.Grid(0), null));
                pluginForm.RefreshForm();
            }
            finally { nodeChanged = false; }
        }

    }
}
