/*
 * Shows a tree of contractor groups beside a plugin form's first grid, and offers the selected
 * group id as a filter value. Initialize stores the form, hooks the tree's menu, double-click and
 * node-change events, and then loads the tree. A node change refreshes the whole form. Group rows
 * come from the contractor-group business logic and are kept in treeTable for the system-group
 * lookups.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Data;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.Client.Contractor.Actions;
using ralraRex.Dictionary.Client.ContractorGroupTree.Actions;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Client.Component;
using ralraRex.Dictionary.Server;
using ralraRex.Common;
using System.Collections;
using AddAction = ralraRex.Dictionary.Client.ContractorGroupTree.Actions.AddAction;
using EditAction = ralraRex.Dictionary.Client.ContractorGroupTree.Actions.EditAction;
using DeleteAction = ralraRex.Dictionary.Client.ContractorGroupTree.Actions.DeleteAction;

namespace ralraRex.MetaData.Client.Component
{
    /// <summary>
    /// Панель групп контрагентов.
    /// </summary>
    public class ContractorGroupPanel : IPluginComponent, IDataSourceFilterValues 
    {
        /// <summary>
        /// Дерево групп.
        /// </summary>
        protected ContractorGroupTreeControl treeControl = new ContractorGroupTreeControl();
        /// <summary>
        /// Holds the rows last loaded by RefreshDataFull. SelectedSystemGroup and
        /// SelectedSystemGroupId search this table by the selected id, so a load must have run
        /// before they are read.
        /// </summary>
        private DataTable treeTable;

        /// <summary>
        /// Полнач форма.
        /// </summary>
        public IPluginForm pluginForm;
        /// <summary>
        /// Контрлллер грида контрагентов.
        /// </summary>
        public IGridController gridController;
        /// <summary>
        /// Компонент.
        /// </summary>
        protected MetaComponent metaComponent;
        /// <summary>
        /// True only inside RefreshPlugin's try block. While it is set, RefreshData skips reloading
        /// the tree.
        /// </summary>
        private bool nodeChanged;

        public void SetSelectedGroupByName(string groupName)
        {
            treeControl.SelectedNodeByName(groupName);
        }

        /// <summary>
        /// Обновление дерева.
        /// </summary>
        public void RefreshPlugin()
        {
            try
            {
                nodeChanged = true;
                ((PluginFormView)pluginForm).RefreshForm(false);
                // The first and third flags come from the security helper's add and delete checks.
                // The second flag is true only when the helper reports a group id above zero.
                treeControl.SetContextMenuState(ContractorSecurity.CanAddGroup(gridController), ContractorSecurity.SelectedGroup(gridController) > 0, ContractorSecurity.CanDelGroup(gridController));
            }
            finally
            {
                // Resetting in finally clears the flag even if the form refresh throws, so later
                // RefreshData calls are not blocked.
                nodeChanged = false;
            }
        }

        private void control_TreeNodeChanged(object sender, TreeViewEventArgs e)
        {
            RefreshPlugin();
        }

        /// <summary>
        /// Инициализация.
        /// </summary>
        /// <param name="pluginForm">Полная форма.</param>
        /// <param name="metaComponent">Компонент.</param>
        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.pluginForm = pluginForm;
            this.metaComponent = metaComponent;

            gridController = pluginForm.Grid(0);

            // Each tree event creates a new action and runs it on the first grid only when
            // IsEnabled allows it. Double-click uses the same edit action as the menu.
            treeControl.AddAction += delegate
            {
                IPluginGridAction action = new AddAction();
                if (action.IsEnabled(pluginForm.Grid(0), null))
                {
                    action.Execute(pluginForm.Grid(0), null);
                }
            };

            treeControl.EditAction += delegate
            {
                IPluginGridAction action = new EditAction();
                if (action.IsEnabled(pluginForm.Grid(0), null))
                {
                    action.Execute(pluginForm.Grid(0), null);
                }
            };

            treeControl.DoubleClick += delegate
            {
                IPluginGridAction action = new EditAction();
                if (action.IsEnabled(pluginForm.Grid(0), null))
                {
                    action.Execute(pluginForm.Grid(0), null);
                }
            };

            treeControl.DeleteAction += delegate
            {
                IPluginGridAction action = new DeleteAction();
                if (action.IsEnabled(pluginForm.Grid(0), null))
                {
                    action.Execute(pluginForm.Grid(0), null);
                }
            };

            treeControl.TreeNodeChanged += new TreeViewEventHandler(control_TreeNodeChanged);

            treeControl.TreeView.DragDrop += new DragEventHandler(TreeView_DragDrop);
            // Any data dragged over the tree is marked as a copy, which lets the tree take the
            // drop.
            treeControl.TreeView.DragEnter += new DragEventHandler(TreeView_DragEnter);
            treeControl.TreeView.AllowDrop = true;

            treeControl.FileName = pluginForm.MetaPlugin.Name;
            // This first load goes through RefreshData. nodeChanged is still false here, so the
            // full reload always runs.
            RefreshData();
        }

        /// <summary>
        /// Дерево групп.
        /// </summary>
        public TreeView TreeView
        {
            get { return treeControl.TreeView; }
        }

        void TreeView_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Copy;
        }

        void TreeView_DragDrop(object sender, DragEventArgs e)
        {
        }


        /// <summary>
        /// Обновление данных во всей панели полностью
        /// </summary>
        public void RefreshDataFull()
        {
            // The current selection is read before reloading, so it can be restored by id
            // afterwards.
            long id = treeControl.Id;
            CONTRACTOR_GROUP_BL bl = (CONTRACTOR_GROUP_BL)BLProvider.Instance.GetBL(typeof(CONTRACTOR_GROUP_BL));
            treeTable = bl.ContractorGroupTableForPanel;
            // The change handler is detached while the tree is rebuilt and reselected. Otherwise
            // those selection changes would each call RefreshPlugin. It is attached again at the
            // end.
            treeControl.TreeNodeChanged -= control_TreeNodeChanged;
            treeControl.Initialize(treeTable);
            // If the old group is no longer in the reloaded table, the handler is called once by
            // hand so the form still refreshes for whatever is selected now. The event args are
            // passed as null, which control_TreeNodeChanged never reads.
            if (!treeControl.SelectedNodeById(id))
                control_TreeNodeChanged(treeControl, null);
            treeControl.TreeNodeChanged += control_TreeNodeChanged;
        }

        /// <summary>
        /// Обновление данных.
        /// </summary>
        public virtual void RefreshData()
        {
            if(!nodeChanged)
                RefreshDataFull();
        }


        /// <summary>
        /// Редактировать параметры.
        /// </summary>
        /// <param name="metaComponent">Компонент, который нужно отредактировать.</param>
        public void EditParameters(MetaComponent metaComponent)
        {
        }

        /// <summary>
        /// Идентификатор выбранной группы.
        /// </summary>
        public long CatalogId
        {
            // The same id is used for the row lookups below and returned by GetValues.
            get { return treeControl.Id; }
        }
        /// <summary>
        /// Идентификатор выбранного узла
        /// </summary>
        public long[] Children
        {
            get { return treeControl.Children; }
        }

        /// <summary>
        /// Компонент интерфейса.
        /// </summary>
        public Control Control
        {
            get { return treeControl; }
        }

        /// <summary>
        /// Компонент.
        /// </summary>
        public MetaComponent MetaComponent
        {
            get { return metaComponent; }
        }

        /// <summary>
        /// Системная группа выбранного интервала.
        /// </summary>
        public ContractorSystemGroup SelectedSystemGroup
        {
            get 
            {
                // Finds the row whose ID_CONTRACTOR_GROUP equals the selected id. Indexing with
                // [0] requires that row to exist. IsDefined is case-sensitive, so a
                // SYSTEM_MNEMOCODE that differs from a member name only by case, or that matches
                // no member, gives Custom.
                string coeffType=Utils.GetString(treeTable.Select(string.Format("ID_CONTRACTOR_GROUP={0}",CatalogId))[0],"SYSTEM_MNEMOCODE");
                if (Enum.IsDefined(typeof(ContractorSystemGroup), coeffType))
                    return (ContractorSystemGroup)Enum.Parse(typeof(ContractorSystemGroup), coeffType, true);
                else
                    return ContractorSystemGroup.Custom;
            }
        }

        public long SelectedSystemGroupId
        {
            get
            {
                // Uses the same row lookup as SelectedSystemGroup and reads SYSTEM_GROUP_ID from
                // it.
                return Utils.GetLong(treeTable.Select(string.Format("ID_CONTRACTOR_GROUP={0}", CatalogId))[0], "SYSTEM_GROUP_ID");
            }
        }

        public System.Collections.ArrayList GetValues(ralraRex.MetaData.Core.MetaFilter metaFilter)
        {
            // The filter receives a one-element list holding the selected group id. The Children
            // ids are not included.
            return new ArrayList() { treeControl.Id };
        }

        public bool UseMinDate
        {
            get { return false; }
        }
    }
}
