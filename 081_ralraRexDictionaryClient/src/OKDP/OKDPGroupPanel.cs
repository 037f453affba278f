/*
 * Shows the group tree as a plugin component on a form, loads it from OKDP_BL and reselects the
 * previously selected node after each full reload. Initialize must run first: it stores the form
 * and hooks the tree's events, and each action handler works on the form's grid 0. Selecting a
 * node updates the context menu and refreshes the form. While that happens, the nodeChanged flag
 * makes RefreshData skip reloading the tree. The panel also acts as a filter value source that
 * supplies the selected group id.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using ralraRex.Dictionary.Server;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Client.Component;
using ralraRex.MetaData.Core;

namespace ralraRex.Dictionary.Client.OKDP
{
	/// <summary>
	/// Панель с деревом групп.
	/// </summary>
	public class OKDPGroupPanel : IPluginComponent, IDataSourceFilterValues
	{
		#region Поля

        /// <summary>
        /// Редактор деревьев контрагентов.
        /// </summary>
		protected ContractorGroupTreeControl treeControl = new ContractorGroupTreeControl();
		/// <summary>
		/// Holds the table from the latest LoadTree call. It is replaced on every full reload.
		/// </summary>
		private DataTable treeTable;
		public IPluginForm pluginForm;
		public IGridController gridController;
		protected MetaComponent metaComponent;
		/// <summary>
		/// Set only for the duration of treeControl_TreeNodeChanged. RefreshData reads it to avoid
		/// rebuilding the tree mid-change.
		/// </summary>
		private bool nodeChanged;

		#endregion

        #region Конструктор

		public OKDPGroupPanel()
		{
			
		}

        #endregion

        #region Свойства

        /// <summary>
        /// Id выбранной группы.
        /// </summary>
        public long CatalogId
        {
			get { return treeControl.Id; }
		}

        #endregion

        #region Методы

        /// <summary>
        /// Отображаемый элемент управления.
        /// </summary>
        public Control Control
        {
			get { return treeControl; }
		}

        /// <summary>
        /// Изменение параметров элемента.
        /// </summary>
        public void EditParameters(MetaComponent metaComponent)
        {
		}

        /// <summary>
        /// Инициализация элемента отображения.
        /// </summary>
        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
		    this.pluginForm = pluginForm;
            this.metaComponent = metaComponent;
            treeControl.TreeNodeChanged += treeControl_TreeNodeChanged;
            // Add, edit and delete all act on the first selected row of grid 0, or on null when no
            // row is selected. They run without an IsEnabled check.
            treeControl.DeleteAction += ((param0, param1) => new DeleteGroupAction().Execute(pluginForm.Grid(0), pluginForm.Grid(0).SelectedRows().Count == 0 ? null : pluginForm.Grid(0).SelectedRows()[0]));
            treeControl.EditAction += ((param0, param1) => new EditGroupAction().Execute(pluginForm.Grid(0), pluginForm.Grid(0).SelectedRows().Count == 0 ? null : pluginForm.Grid(0).SelectedRows()[0]));
            treeControl.AddAction += ((param0, param1) => new AddGroupAction().Execute(pluginForm.Grid(0), pluginForm.Grid(0).SelectedRows().Count == 0 ? null : pluginForm.Grid(0).SelectedRows()[0]));
            treeControl.DoubleClick += ((param0, param1) =>
            {
                var editAction = new EditGroupAction();
                // Unlike the menu handlers, double-click first checks IsEnabled, with a null row,
                // and does nothing if editing is not allowed.
                if (!editAction.IsEnabled(pluginForm.Grid(0), null)) return;
                editAction.Execute(pluginForm.Grid(0), pluginForm.Grid(0).SelectedRows().Count == 0 ? null : pluginForm.Grid(0).SelectedRows()[0]);
            });
            
            // The flag is false here, so this performs the first full load of the tree.
            RefreshData();
		}

        /// <summary>
        /// Метаданные элемента управления.
        /// </summary>
        public MetaComponent MetaComponent
        {
			get { return metaComponent; }
		}

        /// <summary>
        /// Обновление данных.
        /// </summary>
        public void RefreshData()
        {
			// If this is reached from RefreshForm inside the node-change handler, the reload is
			// skipped and the user's current selection is kept.
			if (!nodeChanged)
				RefreshDataFull();
		}

        /// <summary>
        /// Используется ли минимальная дата.
        /// </summary>
        public bool UseMinDate
        {
			get { return false; }
		}

        /// <summary>
        /// Получение значений.
        /// </summary>
        public ArrayList GetValues(MetaFilter metaFilter)
        {
			// A single-element list holding the selected group id.
			return new ArrayList { treeControl.Id };
        }

        #endregion

        #region События

        /// <summary>
        /// Событие изменения состояния дерева.
        /// </summary>
		private void treeControl_TreeNodeChanged(object sender, TreeViewEventArgs e)
		{
		    try
		    {
		        nodeChanged = true;
		        // Each menu item's state comes from the matching action's IsEnabled for grid 0
		        // with a null row.
		        treeControl.SetContextMenuState(new AddGroupAction().IsEnabled(
		            pluginForm.Grid(0),null), new EditGroupAction().IsEnabled(
		                pluginForm.Grid(0), null), new DeleteGroupAction().IsEnabled(pluginForm.Grid(0), null));
		        pluginForm.RefreshForm();
		    }
		    finally
		    {
		        // Reset in finally so that an exception from the menu update or from RefreshForm
		        // cannot leave reloads disabled for good.
		        nodeChanged = false;
            }
        }

        #endregion

        #region Вспомогательные методы

        /// <summary>
        /// Полное обновление данных.
        /// </summary>
        private void RefreshDataFull()
        {
			// The id is read before Initialize rebuilds the tree so that the same node can be
			// selected again afterwards.
			long id = treeControl.Id;
            OKDP_BL retailSchemeServer = new OKDP_BL();
            treeTable = retailSchemeServer.LoadTree();
			treeControl.Initialize(treeTable);
			treeControl.SelectedNodeById(id);
        }

        #endregion
	}
}
